/*
 * Runs the Sistem model under SRTEngine's console menu, with a callback that supplies only an
 * empty PortValue.
 */
using DEVSsharp;

namespace ElteTra
{
    class Program
    {
        static void Main(string[] args)
        {
            SRTEngine simulator = new SRTEngine(new Sistem("Sistem"), 1000, new Callback(UnosSistema));

            simulator.RunConsoleMenu();
        }

        static PortValue UnosSistema(Devs model)
        {
            PortValue next_event = new PortValue(null, null);

            return next_event;
        }
    }
}
