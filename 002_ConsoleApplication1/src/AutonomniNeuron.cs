/*
 * Emits its fixed value za roughly every two time units and takes no input. When the buffer is
 * empty, tau returns 2. The internal step that follows only queues za. The next tau is 0, so the
 * queued value goes out at once and the two-unit wait starts again.
 */
using DEVSsharp;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class AutonomniNeuron:Atomic
    {
        public double za;
        public List<PortValue> msg_buf;
        public OutputPort output_aneuron_veza;
        public AutonomniNeuron(string name, TimeUnit tu, double za) : base(name, tu)
        {
            this.za = za;
            output_aneuron_veza = AddOP("output_aneuron_veza");
            init();
        }

        public override bool delta_x(PortValue x)
        {
            return false;
        }
        public override void delta_y(ref PortValue y)
        {
            // On the waiting step, the else branch leaves y untouched and only fills the buffer.
            // The actual output happens on the zero-delay step after it.
            if (msg_buf.Count > 0)
            {
                y = msg_buf[0];
                msg_buf.RemoveAt(0);
            }
            else
                msg_buf.Add(new PortValue(output_aneuron_veza, za));
        }
        public override void init()
        {
            msg_buf = new List<PortValue>();
        }
        public override double tau()
        {
            if (msg_buf.Count > 0)
            {
                return 0;
            }
            else
                return 2; 
        }
    }
}
