/*
 * Atomic DEVS base giving every neuron model one input port "in" and one output port "out".
 */
using System;
using DEVSsharp;

namespace NorsaRix
{
    abstract class AbstractNeuron : Atomic
    {
        public InputPort inp;
        public OutputPort outp;

        public AbstractNeuron(String name, TimeUnit tu)
            : base(name, tu)
        {
            inp = AddIP("in");
            outp = AddOP("out");
        }
    }
}
