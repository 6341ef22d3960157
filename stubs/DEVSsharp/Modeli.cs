// Stand-in for the DEVSsharp library, which no registry serves: atomic and coupled DEVS models.
// Written from what the three programs call.
using System.Collections.Generic;

namespace DEVSsharp
{
    public abstract class Devs
    {
        /// <summary>
        /// The simulation clock, shared by every model.
        /// </summary>
        public static double TimeCurrent { get; internal set; }

        public string Name { get; }

        protected Devs(string name)
        {
            Name = name;
        }

        public InputPort AddIP(string name)
        {
            return new InputPort(name, this);
        }

        public OutputPort AddOP(string name)
        {
            return new OutputPort(name, this);
        }
    }

    public abstract class Atomic : Devs
    {
        protected Atomic(string name, TimeUnit tu) : base(name)
        {
        }

        public abstract void init();

        /// <summary>
        /// Takes an external event; true asks the simulator to reschedule the model with tau().
        /// </summary>
        public abstract bool delta_x(PortValue x);

        /// <summary>
        /// The internal step of an imminent model: sets y to the event it sends, if any.
        /// </summary>
        public abstract void delta_y(ref PortValue y);

        /// <summary>
        /// Time to the next internal step; double.MaxValue means passive.
        /// </summary>
        public abstract double tau();

        public virtual string Get_s()
        {
            return "";
        }
    }

    public class Coupled : Devs
    {
        internal List<Atomic> komponente = new List<Atomic>();
        internal Dictionary<Port, List<InputPort>> spojevi = new Dictionary<Port, List<InputPort>>();

        public Coupled(string name) : base(name)
        {
        }

        public void AddModel(Atomic model)
        {
            if (!komponente.Contains(model))
                komponente.Add(model);
        }

        /// <summary>
        /// Couples a port to an input port. A component that owns either port is taken in as a
        /// component, so a coupling alone adds the model.
        /// </summary>
        public void AddCP(Port from, InputPort to)
        {
            if (from.Owner is Atomic a)
                AddModel(a);
            if (to.Owner is Atomic b)
                AddModel(b);

            if (!spojevi.TryGetValue(from, out List<InputPort> ciljevi))
            {
                ciljevi = new List<InputPort>();
                spojevi.Add(from, ciljevi);
            }
            ciljevi.Add(to);
        }
    }
}
