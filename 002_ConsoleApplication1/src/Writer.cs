/*
 * Records every value received on input_stampa as one line in fileName, after a header line. It
 * flushes after each write, so the file stays current during a run. The model never schedules an
 * internal event.
 */
using DEVSsharp;
using System;
using System.IO;

namespace ConsoleApplication1
{
    class Writer:Atomic
    {
        StreamWriter sw;
        public string fileName;
        public InputPort input_stampa;
        public Writer(string name, TimeUnit tu, string fileName) :base(name, tu)
        {
            
            this.fileName = fileName;
            input_stampa = AddIP("input_stampa");
            init();
            
        }
        public override bool delta_x(PortValue x)
        {
            if (x.port==input_stampa)
            {
                double data =(double)x.value;
                
                sw.WriteLine(data);
                sw.Flush();
               
            }
            // Returns false for every input, whether or not it was written.
            return false;
        }
        public override void delta_y(ref PortValue y)
        {
        }
        public override void init()
        {
            // Closes the previous writer before reopening. Because a new StreamWriter on a path
            // overwrites the file, each init starts the file over with only the header.
            if (sw != null)
                sw.Close();
            sw = new StreamWriter(fileName);
            sw.WriteLine("Izlaz treceg nerouna");
            sw.Flush();
        }
        public override double tau()
        {
            return Double.MaxValue;
        }
    }
}
