/*
 * Models a link between neurons. Each value arriving on the input is multiplied by a freshly drawn
 * random weight and queued. While the queue is non-empty, tau is 0, so the weighted values leave
 * one by one in arrival order. Otherwise the link stays passive until its next input.
 */
using DEVSsharp;
using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class VezaIzmedjuNeurona:Atomic
    {
        public List<PortValue> msg_buf;
        public OutputPort output_veza_neuron;
        public InputPort input_neuron_veza;

        double ulaz;
        double izlaz;
        double w;
        
        /// <summary>
        /// Recreated in init, so each initialisation starts a new generator.
        /// </summary>
        Random r;


        public VezaIzmedjuNeurona( string name, TimeUnit tu) : base(name, tu)
        {
           

            output_veza_neuron = AddOP("output_veza_neuron");
            input_neuron_veza = AddIP("input_neuron_veza");

            init();

        }

        public override bool delta_x(PortValue x)
        {
            if (x.port==input_neuron_veza)
            {
                ulaz = (double)x.value;
                // The weight is a random value in [0, 1), so 0.5 gives at most 0.5 and a negative
                // input keeps its sign.
                w = r.NextDouble();
                izlaz = ulaz * w;
                msg_buf.Add(new PortValue(output_veza_neuron, izlaz));
                // A new weight is drawn for every message, so identical inputs generally leave
                // with different values.
                return true;
            }
                return false;
           
        }
        public override void delta_y(ref PortValue y)
        {
            if (msg_buf.Count > 0)
            {
                y = msg_buf[0];
                msg_buf.RemoveAt(0);
            }

        }
        public override void init()
        {
            r = new Random();
            msg_buf = new List<PortValue>();

        }
        public override double tau()
        {
            if (msg_buf.Count > 0)
            {
                return 0;
            }
            else
                return Double.MaxValue;

           
        }




    }
}
