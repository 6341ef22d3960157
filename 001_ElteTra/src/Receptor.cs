/*
 * Holds one neuron's input and output stimulus and a random output weight in [0, 10); the
 * activation maps the input through the sigmoid, e.g. 0 gives 0.5.
 */
using System;

namespace ElteTra
{
    class Receptor
    {
        private static readonly Random random = new Random();

        public double ulazni_stimulans;
        public double izlazni_stimulans;
        public double izlazni_tezinski_koeficijent;

        public Receptor()
        {
            izlazni_tezinski_koeficijent = random.NextDouble() * 10;
        }

        public void AktivacionaFunkcija()
        {
            izlazni_stimulans = 1 / (1 + Math.Exp(-ulazni_stimulans));
        }
    }
}
