/*
 * A neuron model for the DEVS simulation that, unlike Neuron, fires on its own when no input
 * arrives. It accepts a stimulus in one of three forms: a raw number, one upstream Receptor, or a
 * list of them. It keeps the stimulus only when it exceeds preciznost_stimulansa and stores it in
 * its own Receptor. delta_y and tau share msg_buffer: while the buffer holds a message, tau
 * returns 0 and delta_y sends it at once. When the buffer is empty, tau waits a random time, and
 * delta_y then runs the activation and queues the Receptor for output.
 */
using System;
using System.Collections.Generic;
using DEVSsharp;

namespace ElteTra
{
    class AutonomniNeuron : Atomic
    {
        /// <summary>
        /// Outgoing messages in FIFO order; delta_y always sends index 0 first.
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
        /// Set by an accepted input and cleared at the next firing; it picks the shorter random
        /// wait in tau and tells delta_y whether to keep the received stimulus.
        /// </summary>
        bool stimuliran_neuron;
        double preciznost_stimulansa;
        /// <summary>
        /// Stimulus the neuron feeds itself when it fires with no accepted input since its last
        /// firing.
        /// </summary>
        double intenzitet_signala;

        Receptor receptor_neurona;

        public AutonomniNeuron(double preciznost_stimulansa, int sloj, double intenzitet_signala, string name, TimeUnit tu)
            : base(name, tu)
        {
            this.preciznost_stimulansa = preciznost_stimulansa;

            // Any sloj other than 1, 2 or 3 leaves the field at its enum default, PRVI_SLOJ.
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

            this.intenzitet_signala = intenzitet_signala;

            // The ports must exist before init runs, because init queues a message on
            // output_sloj_neurona.
            init();
        }

        public override void init()
        {
            receptor_neurona = new Receptor();

            //1. inicijalizacija bafera poruka koje ce se slati na izlaz
            msg_buffer = new List<PortValue>();
            // Queued first, so the neuron's first output is this layer tag, sent with no delay,
            // rather than a Receptor.
            msg_buffer.Add(new PortValue(output_sloj_neurona, sloj_neurona));
        }

        public override bool delta_x(PortValue x)
        {
            if (x.port == input_ulazni_stimulans)
            {
                // The cast needs a boxed double; a value at or below the threshold is dropped,
                // returns false and changes nothing.
                double val = (double)x.value;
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
                // Weighted strength of the upstream output, e.g. 0.5 * 4 = 2.0; an accepted value
                // replaces the stored stimulus rather than adding to it.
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

                // Only contributions above the threshold are summed: with threshold 0.1,
                // contributions 2.0 and 0.03 give 2.0; an empty list, or one with nothing above
                // it, is ignored.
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
                // With no accepted input since the last firing, the neuron stimulates itself with
                // intenzitet_signala, so it keeps firing even with no upstream activity.
                if (stimuliran_neuron)
                {
                    stimuliran_neuron = false;
                }
                else
                {
                    receptor_neurona.ulazni_stimulans = intenzitet_signala;
                }

                // The activation runs on every firing, e.g. a self-stimulus of 5 gives an output
                // of about 0.993.
                receptor_neurona.AktivacionaFunkcija();

                // Only the third layer sends to the writer port; other layers send the Receptor on
                // to the next collector.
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
            if (msg_buffer.Count > 0)
            {
                return 0.0;
            }

            // The wait is random: in [0, 1) after an accepted input, in [1, 2) otherwise.
            Random rand = new Random();

            double result;

            if(stimuliran_neuron)
            {
                result = rand.NextDouble();
            }
            else
            {
                result = rand.NextDouble() + 1;
            }

            return result;
        }

        public override string Get_s()
        {
            // Builds a comma-separated state line: type, layer, last input stimulus and last
            // output stimulus.
            string result = "";

            //vraca se sva bitna informacija u zavisnosti od atomika iz kog je pozvana ova metoda
            result = string.Format("Autonomni Neuron,{0},{1},{2}", sloj_neurona, receptor_neurona.ulazni_stimulans, receptor_neurona.izlazni_stimulans);

            return result;
        }
    }
}
