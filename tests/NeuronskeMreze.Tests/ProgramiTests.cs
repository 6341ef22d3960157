using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using DEVSsharp;
using Xunit;

namespace NeuronskeMreze.Tests
{
    /// <summary>
    /// Each program is started through its own Main, as its own process (the simulation clock is
    /// static), in a scratch working directory holding the input file the test writes.
    /// </summary>
    public class ProgramiTests
    {
        static double Sigmoid(double z)
        {
            return 1 / (1 + Math.Exp(-z));
        }

        static string Pokreni(string program, string dir, string komande, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                WorkingDirectory = dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            psi.Environment["DOTNET_SYSTEM_GLOBALIZATION_INVARIANT"] = "1";
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program + ".dll"));
            foreach (string a in args)
                psi.ArgumentList.Add(a);

            using Process p = Process.Start(psi);
            p.StandardInput.Write(komande);
            p.StandardInput.Close();
            string izlaz = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000));
            Assert.Equal(0, p.ExitCode);
            return izlaz;
        }

        /// <summary>
        /// What each "print" showed for the component, in order.
        /// </summary>
        static List<string> Stanja(string izlaz, string ime)
        {
            return izlaz.Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => l.StartsWith(ime + ": ")).Select(l => l.Substring(ime.Length + 2)).ToList();
        }

        static string NoviDir(string ulaz, string sadrzaj)
        {
            string dir = Directory.CreateTempSubdirectory("neuronske-mreze-").FullName;
            File.WriteAllText(Path.Combine(dir, ulaz), sadrzaj);
            return dir;
        }

        [Fact]
        public void ElteTra_PisaIzlazIPamtiStimulansIznadPraga()
        {
            string dir = NoviDir("Ulaz.csv", "1;0.5;0.7\n3;0.05;2\n");

            string izlaz = Pokreni("ElteTra", dir, "run\nprint\nexit\n");

            string[] linije = File.ReadAllLines(Path.Combine(dir, "Izlaz.csv"));
            Assert.Equal("Vreme [s];Intenzitet izlaznog signala", linije[0]);
            Assert.Contains(linije.Skip(1), l =>
            {
                double v = double.Parse(l.Split(';')[1], CultureInfo.InvariantCulture);
                return v > 0.5 && v <= 1;
            });
            // 0.05 is at or below the threshold 0.1, so the neuron keeps 0.5 and sigmoid(0.5).
            string[] stanje = Stanja(izlaz, "prvi_sloj_neuron_1").Single().Split(',');
            Assert.Equal("Neuron,PRVI_SLOJ,0.5", string.Join(",", stanje.Take(3)));
            Assert.Equal(Sigmoid(0.5), double.Parse(stanje[3], CultureInfo.InvariantCulture), 12);
            Assert.StartsWith("Neuron,TRECI_SLOJ,", Stanja(izlaz, "treci_sloj_neuron").Single());
        }

        [Fact]
        public void ConsoleApplication1_ObeKoloneStizuDoUlaznihNeurona()
        {
            // Values at or below the input threshold 2 are dropped: 2 for neuron0, 0.5 and 1 for neuron1.
            string dir = NoviDir("Ulaz.csv", "1;3;0.5\n4;2.5;1\n6;2;2.5\n");

            string izlaz = Pokreni("ConsoleApplication1", dir, "run\nprint\nexit\n");

            Assert.Equal("Izlaz treceg nerouna", File.ReadLines(Path.Combine(dir, "izlaz.csv")).First());
            Assert.Equal(Sigmoid(3 + 2.5), double.Parse(Stanja(izlaz, "neuron0").Single().Substring("signal:".Length), CultureInfo.InvariantCulture), 12);
            Assert.Equal(Sigmoid(2.5), double.Parse(Stanja(izlaz, "neuron1").Single().Substring("signal:".Length), CultureInfo.InvariantCulture), 12);
        }

        [Fact]
        public void ConsoleApplication1_VezaMnoziUlazSlucajnomTezinom()
        {
            Atomic veza = (Atomic)Activator.CreateInstance(Type.GetType("ConsoleApplication1.VezaIzmedjuNeurona, ConsoleApplication1"), "veza", TimeUnit.S);
            InputPort ulaz = (InputPort)veza.GetType().GetField("input_neuron_veza").GetValue(veza);

            Assert.True(veza.delta_x(new PortValue(ulaz, -1.0)));
            PortValue y = default(PortValue);
            veza.delta_y(ref y);

            // A weight in [0, 1) keeps the sign of the input.
            Assert.InRange((double)y.value, -1.0, 0.0);
        }

        const string Test1 = "time,value1,value2\n0,0.5,1\n100,2,-1\n250,-0.5,0.3\n";

        [Fact]
        public void NorsaRix_LanacPrenosiVrednostiIUbacenuVrednost()
        {
            string dir = NoviDir("Test1.csv", Test1);

            string izlaz = Pokreni("NorsaRix", dir, "run\nprint\ninject\n2\nrun\nprint\nexit\n");

            List<string> n1 = Stanja(izlaz, "n1");
            List<string> n3 = Stanja(izlaz, "n3");
            // Each row replaces the previous one in n1's sum; the link to n2 has weight -1.
            Assert.StartsWith("-0.5; out: ", n1[0]);
            Assert.Equal(Sigmoid(-Sigmoid(-0.5)), double.Parse(n3[0].Split(';')[0], CultureInfo.InvariantCulture), 12);
            // The injected value comes as (0, 2), so it is added beside -0.5.
            Assert.StartsWith("1.5; out: ", n1[1]);
            Assert.Equal(Sigmoid(-Sigmoid(1.5)), double.Parse(n3[1].Split(';')[0], CultureInfo.InvariantCulture), 12);
            Assert.False(File.Exists(Path.Combine(dir, "TestOut.csv")));
        }

        [Fact]
        public void NorsaRix_MrezaPisaIzlazTrecegSloja()
        {
            string dir = NoviDir("Test1.csv", Test1);

            Pokreni("NorsaRix", dir, "run\nexit\n", "mreza");

            string[] linije = File.ReadAllLines(Path.Combine(dir, "TestOut.csv"));
            Assert.Equal("Neuron output", linije[0]);
            double ocekivano = Sigmoid(10 * Sigmoid(1 + Sigmoid(-0.5) + Sigmoid(0.3)));
            Assert.Equal(ocekivano, double.Parse(linije[^1], CultureInfo.InvariantCulture), 12);

            // Both values of a row go out at its time, even when the next row lies past the ending
            // time of 1000000 ms.
            dir = NoviDir("Test1.csv", "time,value1,value2\n0,0.5,1\n2000000,2,-1\n");
            string izlaz = Pokreni("NorsaRix", dir, "run\nprint\nexit\n", "mreza");
            Assert.StartsWith("1; out: ", Stanja(izlaz, "sloj1-neuron-1").Single());
        }
    }
}
