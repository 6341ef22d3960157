/*
 * Logs the third-layer neuron's output to a semicolon-separated file. delta_x stores the incoming
 * Receptor and sets stigla_poruka, which makes tau return 0. delta_y then writes one line with the
 * current time and that Receptor's output stimulus, and clears the flag.
 */
using System;
using DEVSsharp;
using System.IO;

namespace ElteTra
{
    class Stampanje : Atomic
    {
        private bool stigla_poruka = false;

        StreamWriter writer;
        string file_name;

        Receptor receptor;

        public InputPort input_neuron_writer;

        public Stampanje(string file_name, string name, TimeUnit tu)
            : base(name, tu)
        {
            this.file_name = file_name;

            input_neuron_writer = AddIP("input_neuron_writer");

            init();
        }

        public override void init()
        {
            if (writer != null)
            {
                writer.Close();
            }

            // StreamWriter creates or overwrites the file, so each init starts a fresh log with
            // its header.
            writer = new StreamWriter(file_name);

            writer.WriteLine("Vreme [s];Intenzitet izlaznog signala");
            writer.Flush();
        }

        public override bool delta_x(PortValue x)
        {
            if (x.port == input_neuron_writer)
            {
                receptor = (Receptor)x.value;

                stigla_poruka = true;

                return true;
            }

            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            writer.WriteLine(string.Format("{0};{1}", Devs.TimeCurrent, receptor.izlazni_stimulans));
            // Flushing after each line keeps the file up to date while the simulation runs.
            writer.Flush();
            stigla_poruka = false;
        }

        public override double tau()
        {
            if (stigla_poruka)
            {
                return 0.0;
            }

            return Double.MaxValue;
        }
    }
}
