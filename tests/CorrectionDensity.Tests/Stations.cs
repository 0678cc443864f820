using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CorrectionDensity.Tests
{
    /// <summary>
    /// Writes a station file of 20 x 20 stations 250 m apart in S-JTSK (the program's default
    /// input system), at random heights from 300 to 400 m, with terrain corrections that rise
    /// with height. The gravity is made so that the anomaly at the true density is a flat 5 mGal
    /// plus noise of up to 0.025 mGal.
    /// </summary>
    static class Stations
    {
        public static string Write(string dir, double density)
        {
            Coordsk csk = new Coordsk();
            Random rnd = new Random(7);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 20; i++)
                for (int j = 0; j < 20; j++)
                {
                    double x = -430000 + 250 * i, y = -1250000 + 250 * j, lon = 0, lat = 0;
                    csk.xyfila(x, y, ref lon, ref lat, 1, 11);
                    double h = Math.Round(300 + 100 * rnd.NextDouble(), 3);
                    double t1 = Math.Round(0.3 + 0.01 * (h - 100), 4);
                    double g = NormalAndBouguer(lat, h, density) - t1 * density + 5 + 0.05 * (rnd.NextDouble() - 0.5);
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4:R} {5} 0 0\n", x, y, 20 * i + j + 1, h, g, t1);
                }
            string path = Path.Combine(dir, "survey.dat");
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        /// <summary>
        /// Normal gravity at the station's height and the Bouguer term for density, in mGal: the
        /// formulas of the program's results file, which removes them.
        /// </summary>
        static double NormalAndBouguer(double lat, double h, double density)
        {
            double a = 6378137.0, b = 6356752.3, mf = 0.003352811, md = 7.292115E-5;
            double sin2 = Math.Pow(Math.Sin(lat * Math.PI / 180), 2), cos2 = 1 - sin2;
            double G = (a * 9.7803268 * cos2 + b * 9.8321864 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
            double K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
            double T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
            double TT = 0.0419251 * h * (1 + Math.Sin(0.013085121253) - h * 20.11602813 / (a + h) + h * h * 16.256814401 / ((a + h) * (a + h)));
            return (G + K * h + 0.5 * T3 * h * h) * 100000 + TT * density + 0.887 - 5.13E-05 * h;
        }

        /// <summary>The rows of a results file after its header, split into numbers.</summary>
        public static List<double[]> Results(string path)
        {
            return File.ReadAllLines(path).Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToList();
        }

        public static double Median(IEnumerable<double> values)
        {
            double[] v = values.OrderBy(d => d).ToArray();
            return (v[(v.Length - 1) / 2] + v[v.Length / 2]) / 2;
        }
    }
}
