// Stand-in for the DEVSsharp library, which no registry serves: time units, ports and the
// port-value events that the models exchange. Written from what the three programs call.
namespace DEVSsharp
{
    /// <summary>
    /// A tag of the unit the model's times are counted in; the simulator does not convert them.
    /// </summary>
    public enum TimeUnit
    {
        Seconds,
        S,
        mSec
    }

    /// <summary>
    /// A port is known by reference; its name only labels it where it is made.
    /// </summary>
    public abstract class Port
    {
        internal Devs Owner { get; }

        protected Port(string name, Devs owner)
        {
            Owner = owner;
        }
    }

    public class InputPort : Port
    {
        internal InputPort(string name, Devs owner) : base(name, owner)
        {
        }
    }

    public class OutputPort : Port
    {
        internal OutputPort(string name, Devs owner) : base(name, owner)
        {
        }
    }

    /// <summary>
    /// One event: a value on a port. The empty value (port null) means "no event".
    /// </summary>
    public struct PortValue
    {
        public Port port;
        public object value;

        public PortValue(Port port, object value)
        {
            this.port = port;
            this.value = value;
        }

        public void Set(Port port, object value)
        {
            this.port = port;
            this.value = value;
        }
    }
}
