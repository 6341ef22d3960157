using System;
using DEVSsharp;

namespace NorsaRix
{
    class Program
    {
        static void Main(string[] args)
        {
            // "dotnet run -- mreza" runs the 2-10-1 network instead of the Test chain.
            Coupled t = args.Length > 0 && args[0] == "mreza" ? new NeuronskaMreza("mreza") : new Test("test");
            SRTEngine te = new SRTEngine(t, 1000000, new Callback(callb));
            te.RunConsoleMenu();
        }

        /// <summary>
        /// Console input is sent as a (0.0, value) pair, so the receiving neuron treats every entry
        /// as replacing a zero contribution.
        /// </summary>
        private static PortValue callb(Devs model)
        {
            Test m = model as Test;
            if (m != null)
            {
                string s = Console.ReadLine();
                // Anything that is not a number sends nothing.
                return double.TryParse(s, out double v) ? new PortValue(m.input_console, (0.0, v)) : default(PortValue);
            }
            else
                return default(PortValue);

        }
    }
}
