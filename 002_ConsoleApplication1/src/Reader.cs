using DEVSsharp;
using System;
using System.Collections.Generic;
using System.IO;

namespace ConsoleApplication1
{
    /// <summary>
    /// Replays rows of time;n1;n2 from a semicolon-separated file.
    /// </summary>
    class Reader:Atomic
    {
        public string fajl;
        private StreamReader reader;
        public List<PortValue> msg_buf;
        
        public OutputPort output_n1;
        public OutputPort output_n2;
        
        double t;
        double n1;
        double n2;

        public Reader(string name, TimeUnit tu, string fajl) : base(name, tu)
        {
            this.fajl = fajl;
            output_n1 = AddOP("output_n1");
            output_n2 = AddOP("output_n2");
            init();
        }

        public override bool delta_x(PortValue x)
        {
            return false;
        }
        public override void delta_y(ref PortValue y)
        {
            // n1 goes out now, n2 on the next step with zero delay.
            if (msg_buf.Count > 0)
            {
                y = msg_buf[0];
                msg_buf.RemoveAt(0);
            }
            else
            {
                y.Set(output_n1, n1);
                msg_buf.Add(new PortValue(output_n2, n2));
            }
            
        }
        public override void init()
        {
            if (reader != null)
            {
                reader.Close();
            }
            reader = new StreamReader(fajl);
            msg_buf = new List<PortValue>();
        }
        /// <summary>
        /// With n2 still queued it returns 0; otherwise it reads a line on each call, so calling tau
        /// advances the file; end of file makes the reader passive.
        /// </summary>
        public override double tau()
        {
            if (msg_buf.Count > 0)
                return 0;

            string data = reader.ReadLine();
            if (data == null)
            {
                reader.Close();
                return Double.MaxValue;
            }
            else
            {
                string[] citani_podaci = data.Split(';');
                // Fields that fail to parse become 0; a row with fewer than three fields throws.
                double.TryParse(citani_podaci[0], out t);
                double.TryParse(citani_podaci[1], out n1);
                double.TryParse(citani_podaci[2], out n2);
               
                // The row time is absolute, so the wait is its gap from now; e.g. row time 5 at
                // time 3 waits 2.
                return t - Devs.TimeCurrent;
            }




        }

        
    }
}
