/*
 * Emits its constant z once and then stays passive, ignoring all input; the network feeds it
 * through weight-1 links into each second-layer neuron.
 */
using DEVSsharp;

namespace NorsaRix
{
    class AutonomniNeuron : AbstractNeuron
    {
        private double z;
        private bool sent;
        public AutonomniNeuron(string name, TimeUnit tu, double z) : base(name, tu)
        {
            this.z = z;
        }

        public override bool delta_x(PortValue x)
        {
            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            y = new PortValue(outp, z);
        }

        public override string Get_s()
        {
            return z.ToString();
        }

        public override void init()
        {
            sent = false;
        }
        /// <summary>
        /// The first call returns 0 and marks z as sent, so delta_y fires once; every later call
        /// returns double.MaxValue until init clears the flag.
        /// </summary>
        public override double tau()
        {
            if (sent)
                return double.MaxValue;
            else
            {
                sent = true;
                return 0;
            }
        }

        public override string ToString() { return z.ToString(); }
    }
}
