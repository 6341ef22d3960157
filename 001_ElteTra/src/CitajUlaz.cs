/*
 * Replays a semicolon-separated input file as timed events. Each line gives an absolute time and
 * two stimulus values, which are sent on the two outputs when that time comes. tau reads the next
 * line and schedules it, and delta_y queues both values. Two zero-length waits then send them one
 * at a time through msg_buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DEVSsharp;

namespace ElteTra
{
    class CitajUlaz : Atomic
    {
        List<PortValue> msg_buffer;

        StreamReader reader;
        string file_name;

        public OutputPort output_pocetne_vrednosti_neurona1;
        public OutputPort output_pocetne_vrednosti_neurona2;

        double intenzitet_neurona1;
        double intenzitet_neurona2;

        public CitajUlaz(string file_name,string name, TimeUnit tu)
            : base(name, tu)
        {
            this.file_name = file_name;

            output_pocetne_vrednosti_neurona1 = AddOP("output_pocetne_vrednosti_neurona1");
            output_pocetne_vrednosti_neurona2 = AddOP("output_pocetne_vrednosti_neurona2");

            init();
        }

        public override bool delta_x(PortValue x)
        {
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
                msg_buffer.Add(new PortValue(output_pocetne_vrednosti_neurona1, intenzitet_neurona1));
                msg_buffer.Add(new PortValue(output_pocetne_vrednosti_neurona2, intenzitet_neurona2));
            }
        }

        public override void init()
        {
            if (reader != null)
            {
                reader.Close();
            }
            // Reopens the file from its start, so a re-initialised run replays it from the first
            // line.
            reader = new StreamReader(file_name);

            msg_buffer = new List<PortValue>();
        }

        public override double tau()
        {
            double result = Double.MaxValue;

            if (msg_buffer.Count > 0)
            {
                return 0.0;
            }

            // A line is read only when the buffer is empty, that is after both values of the
            // previous line have been sent.
            string line_read = reader.ReadLine();

            if (line_read == null)
            {
                reader.Close();
                return result;
            }

            string[] data = line_read.Split(';');

            intenzitet_neurona1 =  Double.Parse(data[1]);
            intenzitet_neurona2 = Double.Parse(data[2]);

            result = (Double.Parse(data[0]) - Devs.TimeCurrent);

            return result;
        }
    }
}
