/*
 * Replays a CSV file on two output ports: after the header, column 0 of each row is the time the
 * row is sent, and columns 1 and 2 go out on outp1 and outp2. Values leave as (previous, current)
 * tuples so a receiving Neuron can swap the old value for the new one in its sum. One row at a
 * time is buffered, and tau alternates between waiting for the row's time and draining the buffer
 * at zero delay.
 */
using System;
using System.Collections.Generic;
using DEVSsharp;
using System.Diagnostics;
using System.IO;

namespace NorsaRix
{
    class InputReader : Atomic
    {
        public OutputPort outp1;
        public OutputPort outp2;

        private StreamReader st;
        private String[] line;
        private bool wait;
        private List<PortValue> buff;
        private double last1;
        private double last2;

        public InputReader(String name, TimeUnit tu, String path) : base(name, tu)
        {
            outp1 = AddOP("reader_out1");
            outp2 = AddOP("reader_out2");

            st = new StreamReader(path);
        }

        public override bool delta_x(PortValue x)
        {
            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            string str;
            // With two or more buffered values one is sent per zero-delay step; the last one goes
            // out on the step that reads the next row or finds the end of the file.
            if (buff.Count > 0 && buff.Count != 1)
            {
                PortValue pv = buff[0];
                buff.RemoveAt(0);
                y = pv;
            }
            else if ((str = st.ReadLine()) != null)
            {
                Debug.WriteLine(str);
                if (buff.Count == 1)
                {
                    y = buff[0];
                    buff.RemoveAt(0);
                }
                line = str.Split(",");
                // The tuple pairs the value from the previous row with this row's value, e.g. (2,
                // 3.5) when column 1 goes from 2 to 3.5.
                buff.Add(new PortValue(outp1, (last1, double.Parse(line[1]))));
                buff.Add(new PortValue(outp2, (last2, double.Parse(line[2]))));
                last1=double.Parse(line[1]);
                last2=double.Parse(line[2]);
                wait = true;
            }
            else if(buff.Count==1 && str==null)
            {
                PortValue pv = buff[0];
                buff.RemoveAt(0);
                y = pv;
                st.Close();
            }
        }

        public override string Get_s()
        {
            return "";
        }

        public override void init()
        {
            // Reads past the header row; its fields are not used.
            st.ReadLine().Split(",");
            buff = new List<PortValue>();
            string str;
            if ((str = st.ReadLine()) != null)
            {
                Debug.WriteLine(str);
                line = str.Split(",");
                // The first row has no earlier value, so 0.0 is used as the previous value in both
                // tuples.
                buff.Add(new PortValue(outp1, (0.0, double.Parse(line[1]))));
                buff.Add(new PortValue(outp2, (0.0, double.Parse(line[2]))));
                last1 = double.Parse(line[1]);
                last2 = double.Parse(line[2]);
                wait = true;
            }
        }

        public override double tau()
        {
            if (wait)
            {
                wait = false;
                // Column 0 is an absolute time, so the delay is that time minus now: a row stamped
                // 5 that is read at time 2 waits 3.
                return double.Parse(line[0]) - Devs.TimeCurrent;
            }
            else
            {
                if (buff.Count > 0)
                    return 0;
            }
            return double.MaxValue;
        }
    }
}
