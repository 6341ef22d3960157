/*
 * Implements a neuron that keeps a running sum of its inputs and emits the sigmoid of that sum.
 * Inputs at or below the threshold epsZ are ignored. Each accepted input queues one output, and
 * tau returns 0 while anything is queued, so outputs go out in arrival order with no delay. With
 * the buffer empty, tau returns a random wait after which delta_y emits nothing.
 */
using DEVSsharp;
using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class Neuron:Atomic
    {
       

        /// <summary>
        /// Starts at 0 in init and only grows by inputs above epsZ, so the output is cumulative
        /// over all accepted inputs.
        /// </summary>
        double zbirUlaza;
        double izlazniSignal;
        double noviSignal;
        double epsZ;
        double min = 1;
        double max = 5;


        Random r;

        public List<PortValue> msg_buf;
        
        public OutputPort output_neuron_veza;
        public InputPort input_neuron;

        public Neuron(string name, TimeUnit tu, double epsZ) : base(name, tu)
        {
            

            this.epsZ = epsZ;
            output_neuron_veza=AddOP("output_neruon_veza");
            input_neuron=AddIP("input_neuron");
            init();

        }

        public override bool delta_x(PortValue x)
        {
            if (x.port==input_neuron)
            {
                noviSignal = (double)x.value;
                
                if (noviSignal > epsZ)
                {
                    zbirUlaza += noviSignal;
                    // Logistic function of the whole sum. With epsZ 2 and a first input of 3, the
                    // sum is 3 and the output is 1/(1+e^-3) ≈ 0.953.
                    izlazniSignal = 1 / (1 + Math.Pow(Math.E, -1*zbirUlaza));
                    
                    // prebacivanje na brige pollove
                    msg_buf.Add(new PortValue(output_neuron_veza,izlazniSignal));


                    return true;
                }
                else
                    return false;
            }
            else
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
            zbirUlaza = 0;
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
            {
                // Uniform in [min, max), that is [1, 5). A NextDouble of 0.5 gives 1 + 0.5·4 = 3.
                double timeadvance = min + r.NextDouble() * (max - min);
                return timeadvance;
            }
        }
        public override string Get_s()
        {
            // Reports the last emitted signal, which is 0 until an input passes the threshold.
            return "signal:"+izlazniSignal;
        }




    }
}
