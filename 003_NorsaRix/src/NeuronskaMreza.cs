/*
 * Builds a 2-10-1 network of Neuron models as a coupled DEVS model. Each neuron is linked to each
 * neuron of the next layer, every link being its own Veza model with weight 1, and an
 * AutonomniNeuron emitting 1 is linked to each of the ten second-layer neurons. The InputReader's
 * two columns feed the two first-layer neurons, and the single output neuron writes to an
 * OutputWriter.
 */
using System.Collections.Generic;
using DEVSsharp;

namespace NorsaRix
{
    class NeuronskaMreza : Coupled
    {
        List<List<AbstractNeuron>> slojevi;

        public NeuronskaMreza(string name) : base(name)
        {
            slojevi = new List<List<AbstractNeuron>>();
            KreirajSloj(2, "sloj1");
            KreirajSloj(10, "sloj2");
            KreirajSloj(1, "sloj3");
            // Layers must exist before linking, and the slojevi[0], [1] and [2] lookups below rely
            // on the order in which the three layers were added.
            PoveziSlojeve(slojevi);
            AutonomniNeuron an = new AutonomniNeuron("autonomni", TimeUnit.mSec, 1);
            AddModel(an);
            foreach(AbstractNeuron n in slojevi[1])
            {
                Povezi(an, n, "autonomna veza -- "+n.Name, 1);
            }

            InputReader ir = new InputReader("input_reader", TimeUnit.mSec, @"Test1.csv");
            AddModel(ir);
            AddCP(ir.outp1, slojevi[0][0].inp);
            AddCP(ir.outp2, slojevi[0][1].inp);

            OutputWriter ow = new OutputWriter("output_writer", TimeUnit.mSec, @"TestOut.csv");
            AddModel(ow);
            AddCP(slojevi[2][0].outp, ow.inp);
        }

        void Povezi(AbstractNeuron a, AbstractNeuron b, string imeVeze, double multiplikator)
        {
            Veza v = new Veza(imeVeze, TimeUnit.mSec, multiplikator);
            AddModel(v);
            AddCP(a.outp,v.inp);
            AddCP(v.outp, b.inp);
        }

        void KreirajSloj(int br, string imeSloja)
        {
            List<AbstractNeuron> lista = new List<AbstractNeuron>();
            for (int i = 0; i < br; i++)
            {
                Neuron n = new Neuron(imeSloja+"-neuron-"+i, TimeUnit.mSec, 0, 0);
                AddModel(n);
                lista.Add(n);
            }
            slojevi.Add(lista);
        }

        void PoveziSloj(List<AbstractNeuron> a, List<AbstractNeuron> b)
        {
            foreach(Neuron n in a)
            {
                foreach(Neuron nn in b)
                {
                    Povezi(n, nn, "Veza "+n.Name+" -- "+nn.Name, 1);
                }
            }
        }

        void PoveziSlojeve(List<List<AbstractNeuron>> l)
        {
            // Links layer i to layer i+1, so three layers give 2x10 plus 10x1 = 30 links; with
            // fewer than two layers nothing is linked.
            for(int i = 0; i < l.Count-1; i++)
            {
                PoveziSloj(l[i], l[i + 1]);
            }
        }
    }
}
