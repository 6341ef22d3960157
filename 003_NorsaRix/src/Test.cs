/*
 * Builds a test chain n1, link with weight -1, n2, link with weight 1, n3, fed by column 1 of
 * Test1.csv and by the input_console port; e.g. an input of 2 gives n1 about 0.881, n2 about 0.293
 * and n3 about 0.573.
 */
using DEVSsharp;
using System.Diagnostics;

namespace NorsaRix
{
    class Test : Coupled
    {
        public InputPort input_console;

        public Test(string name) : base(name)
        {
            Debug.WriteLine(double.Parse("0"));
            Neuron n1 = new Neuron("n1", TimeUnit.mSec, 0, 0);
            AddModel(n1);
            // n2's epsilon of 100 silences it only when its input sum is exactly 100.
            Neuron n2 = new Neuron("n2", TimeUnit.mSec, 0, 100);
            AddModel(n2);
            Neuron n3 = new Neuron("n3", TimeUnit.mSec, 0, 0);
            AddModel(n3);
            Veza v1 = new Veza("veza", TimeUnit.mSec, -1);
            AddModel(v1);
            Veza v2 = new Veza("veza2", TimeUnit.mSec, 1);
            AddModel(v2);

            AddCP(n1.outp, v1.inp);
            AddCP(v1.outp, n2.inp);
            AddCP(n2.outp, v2.inp);
            AddCP(v2.outp, n3.inp);

            InputReader ir = new InputReader("input_reader", TimeUnit.mSec, @"Test1.csv");
            AddModel(ir);
            AddCP(ir.outp1, n1.inp);

            input_console = AddIP("input_console");
            AddCP(input_console, n1.inp);
        }
    }
}
