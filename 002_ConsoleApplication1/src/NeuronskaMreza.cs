/*
 * Builds a three-layer network. A Reader sends two values per file line to two input neurons with
 * threshold 2. Those neurons and an autonomous neuron emitting 0.2 all feed one connection model,
 * v1. The output of v1 goes to ten hidden neurons with threshold 0.2, whose outputs feed v2. The
 * output of v2 reaches neuron12, whose signals the Writer logs to izlaz.csv.
 */
using DEVSsharp;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class NeuronskaMreza : Coupled
    {
		public double brojNeurona;
        List<OutputPort> output1;
        List<OutputPort> output2;
        List<OutputPort> output3;
        List<InputPort> input1;
        List<InputPort> input2;
        List<InputPort> input3;

        public InputPort input_n1;
        public InputPort input_n2;
        
        public NeuronskaMreza(string name,  double brojNeurona) : base(name)
        {
            output1 = new List<OutputPort>();
            output2 = new List<OutputPort>();
            output3 = new List<OutputPort>();
            input1 = new List<InputPort>();
            input2 = new List<InputPort>();
            input3 = new List<InputPort>();

            this.brojNeurona = brojNeurona;
            Writer st=new Writer("stampac", TimeUnit.S, "izlaz.csv");
            AddModel(st);
           
            for(int i=0; i<2; i++)
            {
                Neuron n = new Neuron("neuron" + i, TimeUnit.S, 2);
                output1.Add(n.output_neuron_veza);
                input1.Add(n.input_neuron);
                AddModel(n);
            }


            // Added to output1 only and never to input1, so it sends into v1 but receives nothing.
            AutonomniNeuron autoNeuron = new AutonomniNeuron("auto",   TimeUnit.S, 0.2);
            output1.Add(autoNeuron.output_aneuron_veza);        
             AddModel(autoNeuron);

            Reader rd = new Reader("ulaz", TimeUnit.S, "Ulaz.csv");

            AddModel(rd);

            // input1[0] and input1[1] are the two neurons from the first loop, so the two file
            // columns go to neuron0 and neuron1 respectively.
            AddCP(rd.output_n1, input1[0]);
            AddCP(rd.output_n2, input1[1]);

            // Indices 2 to 11 create ten hidden neurons, named neuron2 to neuron11.
            for (int i=2; i<12; i++)
            {
                Neuron n = new Neuron("neuron" + i, TimeUnit.S, 0.2);
                output2.Add(n.output_neuron_veza);
                input2.Add(n.input_neuron);
                AddModel(n);
            }

            Neuron n12 = new Neuron("neuron" + 12, TimeUnit.S, 0.2);
            input3.Add(n12.input_neuron);
            AddModel(n12);


            VezaIzmedjuNeurona v1 = new VezaIzmedjuNeurona("veza1",  TimeUnit.S);
            VezaIzmedjuNeurona v2 = new VezaIzmedjuNeurona("veza2",  TimeUnit.S);

            AddModel(v1);
            AddModel(v2);

            // All first-layer outputs share v1's single input. Each message is therefore weighted
            // once, and that same weighted value reaches every hidden neuron through the couplings
            // below.
            foreach (OutputPort op in output1)
            {
                AddCP(op, v1.input_neuron_veza);
            }
            foreach (InputPort ip in input2)
            {
                AddCP(v1.output_veza_neuron, ip);
            }

            foreach (OutputPort op in output2)
            {
                AddCP(op, v2.input_neuron_veza);
            }
            foreach (InputPort ip in input3)
            {
                AddCP(v2.output_veza_neuron, ip);
            }

            // Only neuron12's output is recorded.
            AddCP(n12.output_neuron_veza, st.input_stampa);

        }
    }
}
