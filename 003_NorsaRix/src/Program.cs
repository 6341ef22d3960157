using System;
using DEVSsharp;

namespace NorsaRix
{
    class Program
    {
        static void Main(string[] args)
        {
            Test t = new Test("test");
            SRTEngine te = new SRTEngine(t, 1000000, new Callback(callb));
            te.RunConsoleMenu();
        }

        /// <summary>
        /// Console input is sent as a (0.0, value) pair, so the receiving neuron treats every entry
        /// as replacing a zero contribution.
        /// </summary>
        private static PortValue callb(Devs model)
        {
            Test m = (Test)model;
            if (m != null)
            {
                string s = Console.ReadLine();
                return new PortValue(m.input_console, (0.0, double.Parse(s)));
            }
            else
                return default(PortValue);

        }
    }
}
