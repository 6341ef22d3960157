/*
 * Builds the three-layer network as a coupled DEVS model and wires it. Values read from Ulaz.csv
 * stimulate the two first-layer neurons. A collector gathers their Receptors into one list, and
 * that list goes to each of the ten second-layer neurons. A second collector gathers the ten
 * second-layer Receptors, and its list stimulates the single third-layer neuron, whose output is
 * written to Izlaz.csv. Both file names are relative paths, so they resolve against the working
 * directory.
 */
using DEVSsharp;

namespace ElteTra
{
    class Sistem : Coupled
    {
        public InputPort input_ulazni_stimulans;
        public InputPort input_izlaz_receptor_neurona;
        public InputPort input_izlaz_receptora_neurona;
        public InputPort input_ulazni_receptor;

        public Sistem(string name) : base(name)
        {
            //komponente sistema
            //-----------------------------------------------------------------------
            CitajUlaz reader = new CitajUlaz("Ulaz.csv", "citajUlaz", TimeUnit.Seconds);
            // Writes one line for each third-layer firing.
            Stampanje stampanje = new Stampanje("Izlaz.csv", "stampanje", TimeUnit.Seconds);

            // Capacity 2 matches the two first-layer neurons that feed it.
            SakupiReceptore sakupiReceptorePrvogSloja = new SakupiReceptore(2, 
                "sakupiReceptorePrvogSloja", TimeUnit.Seconds);
            // Capacity 10 matches the ten second-layer neurons that feed it.
            SakupiReceptore sakupiReceptoreDrugogSloja = new SakupiReceptore(10,
                "sakupiReceptoreDrugogSloja", TimeUnit.Seconds);

            // Threshold 0.1: it fires only on file values above 0.1.
            Neuron prvi1 = new Neuron(0.1, 1, "prvi_sloj_neuron_1", TimeUnit.Seconds);
            // Same threshold, plus a self-stimulus of 5 used whenever it fires without input, so
            // it fires after waits of 1 to 2 even with no file values.
            AutonomniNeuron prvi2 = new AutonomniNeuron(0.1, 1, 5, "prvi_sloj_neuron_2", TimeUnit.Seconds);

            // The second-layer threshold of 0.05 applies to each weighted contribution, e.g. 0.5
            // times a weight of 0.05 gives 0.025, which is ignored.
            Neuron drugi1 = new Neuron(0.05, 2, "drugi_sloj_neuron_1", TimeUnit.Seconds);
            Neuron drugi2 = new Neuron(0.05, 2, "drugi_sloj_neuron_2", TimeUnit.Seconds);
            Neuron drugi3 = new Neuron(0.05, 2, "drugi_sloj_neuron_3", TimeUnit.Seconds);
            Neuron drugi4 = new Neuron(0.05, 2, "drugi_sloj_neuron_4", TimeUnit.Seconds);
            Neuron drugi5 = new Neuron(0.05, 2, "drugi_sloj_neuron_5", TimeUnit.Seconds);
            Neuron drugi6 = new Neuron(0.05, 2, "drugi_sloj_neuron_6", TimeUnit.Seconds);
            Neuron drugi7 = new Neuron(0.05, 2, "drugi_sloj_neuron_7", TimeUnit.Seconds);
            Neuron drugi8 = new Neuron(0.05, 2, "drugi_sloj_neuron_8", TimeUnit.Seconds);
            Neuron drugi9 = new Neuron(0.05, 2, "drugi_sloj_neuron_9", TimeUnit.Seconds);
            Neuron drugi10 = new Neuron(0.05, 2, "drugi_sloj_neuron_10", TimeUnit.Seconds);

            // The only third-layer neuron, so the only one whose output reaches the writer.
            Neuron treci = new Neuron(0.1, 3, "treci_sloj_neuron", TimeUnit.Seconds);
            //-----------------------------------------------------------------------

            //spoljasnji ulazi sistema
            //-----------------------------------------------------------------------
            input_ulazni_stimulans = AddIP("input_ulazni_stimulans");
            input_izlaz_receptor_neurona = AddIP("input_izlaz_receptor_neurona");
            input_izlaz_receptora_neurona = AddIP("input_izlaz_receptora_neurona");
            input_ulazni_receptor = AddIP("input_ulazni_receptor");
            //-----------------------------------------------------------------------

            //interna spajanja
            //-----------------------------------------------------------------------
            AddCP(reader.output_pocetne_vrednosti_neurona1, prvi1.input_ulazni_stimulans);
            // The third column of each input line feeds prvi2, as the second column feeds prvi1.
            AddCP(reader.output_pocetne_vrednosti_neurona2, prvi2.input_ulazni_stimulans);

            // Both first-layer neurons send into the same collector port, so its list grows to
            // two.
            AddCP(prvi1.output_ulaz_receptor_neurona, sakupiReceptorePrvogSloja.input_ulazni_receptor);
            AddCP(prvi2.output_ulaz_receptor_neurona, sakupiReceptorePrvogSloja.input_ulazni_receptor);

            // Every second-layer neuron receives the same list message and sums the contributions
            // above its threshold.
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi1.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi2.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi3.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi4.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi5.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi6.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi7.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi8.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi9.input_izlaz_receptora_neurona);
            AddCP(sakupiReceptorePrvogSloja.output_niz_receptora, drugi10.input_izlaz_receptora_neurona);

            // The ten second-layer outputs converge on one collector, so the third-layer neuron
            // sees lists that grow up to ten entries.
            AddCP(drugi1.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi2.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi3.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi4.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi5.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi6.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi7.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi8.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi9.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);
            AddCP(drugi10.output_ulaz_receptor_neurona, sakupiReceptoreDrugogSloja.input_ulazni_receptor);

            // The third-layer neuron receives lists, so it uses the summing input port.
            AddCP(sakupiReceptoreDrugogSloja.output_niz_receptora, treci.input_izlaz_receptora_neurona);

            // Third-layer firings are the only output coupled to the writer.
            AddCP(treci.output_neuron_writer, stampanje.input_neuron_writer);

            //-----------------------------------------------------------------------
        }
    }
}
