/*
 * Sink model that writes the header "Neuron output" when constructed and then one line per
 * received double; it never schedules an event of its own.
 */
using DEVSsharp;
using System.IO;

namespace NorsaRix
{
    class OutputWriter : Atomic
    {
        StreamWriter sw;
        public InputPort inp;

        public OutputWriter(string name, TimeUnit tu, string path) : base(name, tu)
        {
            inp = AddIP("input_writer");
            sw = new StreamWriter(path);
            sw.WriteLine("Neuron output");
        }

        public override bool delta_x(PortValue x)
        {
            double val = (double)x.value;
            sw.WriteLine(val.ToString());
            // Flushing after each value keeps the file current while the simulation is still
            // running.
            sw.Flush();
            return false;
        }

        public override void delta_y(ref PortValue y)
        {
        }

        public override void init()
        {
        }

        public override double tau()
        {
            return double.MaxValue;
        }
    }
}
