/*
 * A neuron model that fires only after it gets a stimulus above its threshold. Inputs come as a
 * raw number, a single upstream Receptor, or a list of Receptors. An accepted input is written
 * into the neuron's own Receptor and marks the neuron as stimulated. tau then schedules a firing
 * after a random delay below one time unit, and delta_y applies the sigmoid activation and queues
 * the Receptor. Zero-length waits then empty msg_buffer, one message per delta_y. With no
 * stimulus, the neuron waits indefinitely.
 */
using System;
using System.Collections.Generic;
using DEVSsharp;

namespace ElteTra
{
    class Neuron : Atomic
    {
        /// <summary>
        /// FIFO of pending outputs; tau returns 0 while it is non-empty.
        /// </summary>
        List<PortValue> msg_buffer;

        SLOJ_NEURONA sloj_neurona;

        public InputPort input_ulazni_stimulans;
        public InputPort input_izlaz_receptor_neurona;
        public InputPort input_izlaz_receptora_neurona;
        public OutputPort output_sloj_neurona;
        public OutputPort output_ulaz_receptor_neurona;
        public OutputPort output_neuron_writer;

        /// <summary>
        /// True from an accepted input until the next firing.
        /// </summary>
        bool stimuliran_neuron;
        double preciznost_stimulansa;

        Receptor receptor_neurona;

        public Neuron(double preciznost_stimulansa, int sloj, string name, TimeUnit tu)
            : base(name, tu)
        {
            this.preciznost_stimulansa = preciznost_stimulansa;

            // A sloj outside 1 to 3 leaves the field at its enum default, PRVI_SLOJ.
            if (sloj == 1)
                sloj_neurona = SLOJ_NEURONA.PRVI_SLOJ;
            else if (sloj == 2)
                sloj_neurona = SLOJ_NEURONA.DRUGI_SLOJ;
            else if (sloj == 3)
                sloj_neurona = SLOJ_NEURONA.TRECI_SLOJ;

            input_ulazni_stimulans = AddIP("input_ulazni_stimulans");
            input_izlaz_receptor_neurona = AddIP("input_izlaz_receptor_neurona");
            input_izlaz_receptora_neurona = AddIP("input_izlaz_receptora_neurona");

            output_ulaz_receptor_neurona = AddOP("output_ulaz_receptor_neurona");
            output_sloj_neurona = AddOP("output_sloj_neurona");
            output_neuron_writer = AddOP("output_neuron_writer");

            init();
        }

        public override void init()
        {
            receptor_neurona = new Receptor();

            //1. inicijalizacija bafera poruka koje ce se slati na izlaz
            msg_buffer = new List<PortValue>();
            // Queued first, so the layer tag is the neuron's first output and is sent without
            // delay.
            msg_buffer.Add(new PortValue(output_sloj_neurona, sloj_neurona));
        }

        public override bool delta_x(PortValue x)
        {
            if (x.port == input_ulazni_stimulans)
            {
                double val = (double)x.value;
                // Inputs at or below the threshold are dropped and return false; an accepted input
                // overwrites the stored stimulus rather than adding to it.
                if (val > preciznost_stimulansa)
                {
                    receptor_neurona.ulazni_stimulans = val;
                    stimuliran_neuron = true;
                    return true;
                }
            }
            else if (x.port == input_izlaz_receptor_neurona)
            {
                Receptor val = (Receptor)x.value;
                // E.g. output 0.5 with weight 4 gives 2.0, which passes a threshold of 0.1.
                double exciter = val.izlazni_stimulans * val.izlazni_tezinski_koeficijent;
                if (exciter > preciznost_stimulansa)
                {
                    receptor_neurona.ulazni_stimulans = exciter;
                    stimuliran_neuron = true;
                    return true;
                }
            }
            else if (x.port == input_izlaz_receptora_neurona)
            {
                List<Receptor> val = (List<Receptor>)x.value;
                bool aktivan = false;
                double exciter = 0;

                // Contributions above the threshold are summed and the rest ignored: with
                // threshold 0.05, contributions 2.0, 0.3 and 0.01 give 2.3.
                foreach (Receptor receptor in val)
                {
                    double rec_ex = receptor.izlazni_stimulans * receptor.izlazni_tezinski_koeficijent;
                    if (rec_ex > preciznost_stimulansa)
                    {
                        aktivan = true;
                        exciter += rec_ex;
                    }
                }

                if (aktivan)
                {
                    receptor_neurona.ulazni_stimulans = exciter;
                    stimuliran_neuron = true;
                    return true;
                }
            }

            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            //3. u slucaju da ima poruka u baferu, oslobodi se najstariji element
            if (msg_buffer.Count > 0)
            {
                y = msg_buffer[0];
                msg_buffer.RemoveAt(0);
            }
            else
            {
                // Applies the sigmoid to the stimulus stored by delta_x, then clears the flag so
                // tau goes back to waiting indefinitely after the output is sent.
                if (stimuliran_neuron)
                {
                    receptor_neurona.AktivacionaFunkcija();
                    stimuliran_neuron = false;
                }

                // Third-layer output goes to the writer port; the others feed the next collector.
                if (sloj_neurona == SLOJ_NEURONA.TRECI_SLOJ)
                {
                    msg_buffer.Add(new PortValue(output_neuron_writer, receptor_neurona));
                }
                else
                {
                    msg_buffer.Add(new PortValue(output_ulaz_receptor_neurona, receptor_neurona));
                }
            }
        }

        public override double tau()
        {
            double result = Double.MaxValue;

            if (msg_buffer.Count > 0)
            {
                return 0.0;
            }

            // If not stimulated, no firing is scheduled (Double.MaxValue); if stimulated, the wait
            // is random in [0, 1).
            if (stimuliran_neuron)
            {
                Random rand = new Random();
                result = rand.NextDouble();
            }

            return result;
        }

        public override string Get_s()
        {
            // Comma-separated state: type, layer, last input stimulus and last output stimulus.
            string result = "";

            //vraca se sva bitna informacija u zavisnosti od atomika iz kog je pozvana ova metoda
            result = string.Format("Neuron,{0},{1},{2}", sloj_neurona, receptor_neurona.ulazni_stimulans, receptor_neurona.izlazni_stimulans);

            return result;
        }
    }
}
