/*
 * Models a neuron whose output is the sigmoid of the sum of its latest inputs. Each input is a
 * (previous, current) tuple; delta_x replaces the previous value with the current one in values,
 * recomputes the sum and queues sigmoid(sum) in buff unless the sum equals epsilon. tau then
 * schedules the queued outputs, which delta_y sends one per step.
 */
using System;
using System.Collections.Generic;
using DEVSsharp;

namespace NorsaRix
{
    class Neuron : AbstractNeuron
    {
        private double epsilon;
        private double tauKasnjenje;
        private double kumulativnoKasnjenje;
        private double originalSignalTime;
        private List<PortValue> buff;
        private List<double> values;
        private List<double> kasnjenja;

        /// <summary>
        /// Logistic function, mapping any sum into (0, 1); e.g. 0 gives 0.5 and 2 gives about
        /// 0.881.
        /// </summary>
        private double sigmoid(double z)
        {
            return 1.0 / (1.0 + Math.Exp(-z));
        }

        public Neuron(string name, TimeUnit tu, double tauKasnjenje, double epsilon) : base(name, tu)
        {
            this.tauKasnjenje = tauKasnjenje;
            this.epsilon = epsilon;
        }

        public override bool delta_x(PortValue x)
        {
            var pair = ((double, double))x.value;
            double prev = pair.Item1;
            double next = pair.Item2;

            // Only the sum matters, so removing whichever entry equals prev is enough; a prev that
            // is not in the list, such as an initial 0.0, is ignored and the new value is simply
            // added.
            values.Remove(prev);
            values.Add(next);

            double sum = 0;
            foreach (double d in values)
                sum += d;

            // Sums within 1e-10 of epsilon produce no output and no reschedule; with epsilon 100,
            // a sum of exactly 100 stays silent.
            if (Math.Abs(sum - epsilon) > 0.0000000001)
            {
                buff.Add(new PortValue(outp, sigmoid(sum)));
                return true;
            }
            return false;
        }

        public override void delta_y(ref PortValue y)
        {
            if (buff.Count > 0)
            {
                PortValue pv = buff[0];
                buff.RemoveAt(0);
                y = pv;
            }
        }

        public override void init()
        {
            buff = new List<PortValue>();
            values = new List<double>();
            kasnjenja = new List<double>();
        }

        public override double tau()
        {
            if (buff.Count > 0)
            {
                double retVal = tauKasnjenje;
                if (kasnjenja.Count > 0)
                {
                    retVal = kasnjenja[0];
                    kasnjenja.RemoveAt(0);
                    double temp = Devs.TimeCurrent - originalSignalTime - kumulativnoKasnjenje;
                    kumulativnoKasnjenje += temp;
                    kasnjenja.Add(temp);
                    retVal = temp;
                }
                else
                {
                    originalSignalTime = Devs.TimeCurrent;
                    kumulativnoKasnjenje = 0;
                }
                return retVal;
            }
            else
                return double.MaxValue;
        }

        public override string Get_s()
        {
            double sum = 0;
            foreach (double d in values)
                sum += d;
            return sum.ToString() + "; out: " + sigmoid(sum);
        }
    }
}
