// Stand-in for the DEVSsharp library, which no registry serves: a classic-DEVS simulator of one
// coupled model of atomic components, driven from a console menu. Written from what the three
// programs call; it runs as fast as it can, with no wall-clock pacing.
using System;
using System.Collections.Generic;

namespace DEVSsharp
{
    /// <summary>
    /// Asked by "inject" for the event to send into the model; an empty PortValue sends nothing.
    /// </summary>
    public delegate PortValue Callback(Devs model);

    public class SRTEngine
    {
        Coupled model;
        double ending_time;
        Callback callback;
        List<double> sledeci = new List<double>();

        public SRTEngine(Devs model, double ending_time, Callback callback)
        {
            this.model = (Coupled)model;
            this.ending_time = ending_time;
            this.callback = callback;

            Devs.TimeCurrent = 0;
            foreach (Atomic a in this.model.komponente)
                a.init();
            foreach (Atomic a in this.model.komponente)
                sledeci.Add(Devs.TimeCurrent + a.tau());
        }

        public void RunConsoleMenu()
        {
            Console.WriteLine("Commands: run, inject, print, exit");
            string komanda;
            while ((komanda = Console.ReadLine()?.Trim()) != null && komanda != "exit")
            {
                switch (komanda)
                {
                    case "run":
                        Run();
                        Console.WriteLine("Time: " + Devs.TimeCurrent);
                        break;
                    case "inject":
                        if (callback != null)
                            Posalji(callback(model));
                        break;
                    case "print":
                        foreach (Atomic a in model.komponente)
                            Console.WriteLine(a.Name + ": " + a.Get_s());
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + komanda);
                        break;
                }
            }
        }

        void Run()
        {
            while (true)
            {
                // The earliest next event; on a tie the component taken in first.
                int i = 0;
                for (int j = 1; j < sledeci.Count; j++)
                    if (sledeci[j] < sledeci[i])
                        i = j;
                if (sledeci.Count == 0 || sledeci[i] > ending_time)
                    return;

                Atomic imminent = model.komponente[i];
                Devs.TimeCurrent = sledeci[i];
                PortValue y = default(PortValue);
                imminent.delta_y(ref y);
                sledeci[i] = Devs.TimeCurrent + imminent.tau();
                Posalji(y);
            }
        }

        /// <summary>
        /// Delivers y along every coupling from its port, at the current time.
        /// </summary>
        void Posalji(PortValue y)
        {
            if (y.port == null || !model.spojevi.TryGetValue(y.port, out List<InputPort> ciljevi))
                return;

            foreach (InputPort cilj in ciljevi)
            {
                Atomic primalac = cilj.Owner as Atomic;
                int k = model.komponente.IndexOf(primalac);
                if (k < 0)
                    continue;
                if (primalac.delta_x(new PortValue(cilj, y.value)))
                    sledeci[k] = Devs.TimeCurrent + primalac.tau();
            }
        }
    }
}
