/*
 * Weighted link between models: each input value is multiplied by w and sent on at zero delay as a
 * (previous, current) tuple, which a receiving Neuron uses to replace this link's old contribution
 * in its sum.
 */
using DEVSsharp;

namespace NorsaRix
{
    class Veza : Atomic
    {
        private double w;
        public InputPort inp;
        public OutputPort outp;
        private PortValue v;
        private double lastSig;
        private bool send;
        
        public Veza(string name, TimeUnit tu, double w) : base(name, tu)
        {
            inp = AddIP("in");
            outp = AddOP("out");
            this.w = w;
        }

        public override bool delta_x(PortValue x)
        {
            // The input must be a plain double, as the neurons send.
            double val = w * (double)x.value;
            // With w = -1, inputs 0.5 then 0.7 go out as (0, -0.5) and then (-0.5, -0.7).
            v = new PortValue(outp, (lastSig, val));
            lastSig = val;
            send = true;
            return true;
        }

        public override void delta_y(ref PortValue y)
        {
            if (send)
            {
                y = v;
                send = false;
            }
            
        }

        public override void init()
        {
            send = false;
            lastSig = 0;
        }

        public override double tau()
        {
            if (send)
                return 0;
            else
                return double.MaxValue;
        }

        public override string Get_s()
        {
            return lastSig.ToString();
        }
    }
}
