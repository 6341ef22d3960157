/*
 * Collects the Receptors sent by one layer's neurons into a list and forwards that list. Each
 * accepted Receptor sets dodat_receptor, which makes tau return 0. delta_y then clears the flag
 * and queues the whole list, and a second zero wait sends it. So each accepted arrival produces
 * one output of the list gathered so far.
 */
using System;
using System.Collections.Generic;
using DEVSsharp;

namespace ElteTra
{
    class SakupiReceptore : Atomic
    {
        List<PortValue> msg_buffer;
        List<Receptor> receptori;

        public InputPort input_ulazni_receptor;
        public OutputPort output_niz_receptora;

        int broj_receptora_sloja;
        bool dodat_receptor;


        public SakupiReceptore(int broj_receptora_sloja, string name, TimeUnit tu)
            : base(name, tu)
        {
            this.broj_receptora_sloja = broj_receptora_sloja;

            input_ulazni_receptor = AddIP("input_ulazni_receptor");

            output_niz_receptora = AddOP("output_niz_receptora");

            init();
        }

        public override bool delta_x(PortValue x)
        {
            if (x.port == input_ulazni_receptor)
            {
                // Once the list holds broj_receptora_sloja items, further arrivals are refused
                // until init runs again; e.g. with capacity 2 the third arrival is ignored.
                if (receptori.Count != broj_receptora_sloja)
                {
                    receptori.Add((Receptor)x.value);
                    dodat_receptor = true;
                    return true;
                }
            }

            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            if (msg_buffer.Count > 0)
            {
                y = msg_buffer[0];
                msg_buffer.RemoveAt(0);
            }
            else
            {
                dodat_receptor = false;

                // Sends the whole list gathered so far, even if it has not yet reached capacity.
                msg_buffer.Add(new PortValue(output_niz_receptora, receptori));
            }
        }

        public override void init()
        {
            receptori = new List<Receptor>();

            dodat_receptor = false;

            msg_buffer = new List<PortValue>();
        }

        public override double tau()
        {
            if (msg_buffer.Count > 0)
            {
                return 0.0;
            }
            else if (dodat_receptor)
            {
                return 0.0;
            }

            return Double.MaxValue;
        }
    }
}
