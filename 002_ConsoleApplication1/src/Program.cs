/*
 * Builds the network model and hands it to an SRTEngine, which then runs its console menu.
 */
using DEVSsharp;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            NeuronskaMreza mreza = new NeuronskaMreza("Sistem",  3);
            SRTEngine engine_srt = new SRTEngine(mreza, 1000, null);
            engine_srt.RunConsoleMenu();
        }
    }
}
