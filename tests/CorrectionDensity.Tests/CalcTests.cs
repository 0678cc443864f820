/*
 * End-to-end tests of the density calculation. Each test writes synthetic stations of a known
 * density, points Form1's controls at them, runs Calc, and reads the results file back through
 * Stations.Results. Column 4 of each row is the station's density. Calc is the shared entry point,
 * and MapTests uses it too. Every call writes into its own new temporary directory, so two calls
 * in one test never see each other's files. The tests expect method indices 0 and 3 to recover the
 * true density, and methods 1 and 2 to keep the density the data was made with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CorrectionDensity.Tests
{
    public class CalcTests
    {
        /// <summary>
        /// The exact first line of the results file. The column indexes used below follow it: r[1]
        /// and r[2] are X and Y, r[4] is CD, and r[9] is Interpol.
        /// </summary>
        const string Header = "     Point         X[m]         Y[m]     H[m.a.s]   CD[g.cm-3]    CBA[mGal]    Radius[m]            N    CBA(2.67) Interpol";

        /// <summary>Runs Calc on stations of the given density and returns the results file.</summary>
        internal static string Calc(Form1 form, double density, int method, string from, string to, string step)
        {
            // A new directory for each call, so a second Calc in the same test cannot pick up an
            // earlier survey.dat or out.dat.
            string dir = Grids.Dir();
            Ui.Text(form, "txt_input", Stations.Write(dir, density));
            Ui.Get<ComboBox>(form, "cb_method").SelectedIndex = method;
            // The output path is set after the input and the method, because changing either of
            // them rewrites txt_output (see OutputNameFollowsMethodAndRadius).
            Ui.Text(form, "txt_output", Path.Combine(dir, "out.dat"));
            Ui.Text(form, "txt_densFrom", from);
            Ui.Text(form, "txt_densTo", to);
            Ui.Text(form, "txt_densStep", step);
            Ui.Calc(form);
            return Path.Combine(dir, "out.dat");
        }

        static double MedianDensity(string results)
        {
            // Stations.Median averages the two middle values when the count is even, so for 400
            // rows it is the mean of the 200th and 201st sorted densities.
            return Stations.Median(Stations.Results(results).Select(r => r[4]));
        }

        [Fact]
        public void NettletonFindsTheDensity()
        {
            Ui.WithForm(form =>
            {
                // The true density 2.40 lies inside the scanned range 2.0 to 3.0 at step 0.05, and
                // 20 x 20 stations give 400 result rows.
                string results = Calc(form, 2.40, 0, "2.0", "3.0", "0.05");
                Assert.Equal(Header, File.ReadLines(results).First());
                Assert.Equal(400, Stations.Results(results).Count);
                Assert.InRange(MedianDensity(results), 2.35, 2.45);
            });
        }

        [Fact]
        public void RepeatStationAtTheSameSpotIsKept()
        {
            Ui.WithForm(form =>
            {
                string dir = Grids.Dir();
                string input = Stations.Write(dir, 2.40);
                // Appends a copy of the first station line, so two stations share one position;
                // both must appear in the results, 401 rows.
                File.AppendAllText(input, File.ReadLines(input).First() + "\n");
                Ui.Text(form, "txt_input", input);
                Ui.Text(form, "txt_output", Path.Combine(dir, "out.dat"));
                // No method or density range is set here, so the form's own values apply.
                Ui.Calc(form);
                Assert.Equal(401, Stations.Results(Path.Combine(dir, "out.dat")).Count);
            });
        }

        [Fact]
        public void JungParasnisAndParasnisParasnisKeepTheAssumedDensity()
        {
            Ui.WithForm(form =>
            {
                // The stations are generated at 2.67, so a median within 0.02 of it shows that
                // methods 1 and 2 return the density the gravity was built with.
                Assert.InRange(MedianDensity(Calc(form, 2.67, 1, "2.0", "3.0", "0.05")), 2.65, 2.69);
                Assert.InRange(MedianDensity(Calc(form, 2.67, 2, "2.0", "3.0", "0.05")), 2.65, 2.69);
            });
        }

        [Fact]
        public void NettletonMultipleRegressionFindsTheDensity()
        {
            Ui.WithForm(form => Assert.InRange(MedianDensity(Calc(form, 2.40, 3, "2.0", "3.0", "0.05")), 2.35, 2.45));
        }

        [Fact]
        public void MultipleCorrelationOfAnExactFitIsOne()
        {
            Ui.WithForm(form =>
            {
                // A fixed seed keeps the 30 points the same on every run.
                Random rnd = new Random(3);
                List<double> x = new List<double>(), y = new List<double>(), h = new List<double>(), u = new List<double>();
                for (int i = 0; i < 30; i++)
                {
                    x.Add(1000 * rnd.NextDouble());
                    y.Add(1000 * rnd.NextDouble());
                    h.Add(300 + 100 * rnd.NextDouble());
                    // u is an exact linear function of x, y and h with no noise, so the multiple
                    // correlation of u on them must be 1 to six decimals.
                    u.Add(5 + 0.002 * x[i] - 0.001 * y[i] + 0.03 * h[i]);
                }
                // PearsnMultiple gets the three predictors x, y and h first and the dependent u
                // last.
                Assert.Equal(1, (double)Ui.Call(form, "PearsnMultiple", x, y, h, u), 6);
            });
        }

        [Fact]
        public void TheLastDensityOfTheRangeIsScanned()
        {
            Ui.WithForm(form =>
            {
                // Steps of 0.1 from 2.0 give 2.0, 2.1, 2.2 and 2.3, four entries in cb_dens.
                // Because 0.1 has no exact binary value, the last density is the case being
                // tested; the true 2.3 must be found.
                Assert.Equal(2.3, MedianDensity(Calc(form, 2.3, 0, "2.0", "2.3", "0.1")), 3);
                Assert.Equal(4, Ui.Get<ComboBox>(form, "cb_dens").Items.Count);
            });
        }

        [Fact]
        public void DensityAtTheRangeEndComesFromTheGrid()
        {
            // A plane over the stations, in S-JTSK like them.
            string grid = Path.Combine(Grids.Dir(), "density.grd");
            // A Surfer text (DSAA) grid of 3 x 3 nodes 3000 m apart. It covers all stations, x
            // -430000 to -425250 and y -1250000 to -1245250. The nodes take the values of a plane,
            // so bilinear interpolation between them is exact.
            File.WriteAllText(grid, "DSAA\n3 3\n-430500 -424500\n-1250500 -1244500\n2.6 2.78\n" +
                string.Join("\n", Enumerable.Range(0, 3).Select(j => string.Join(" ", Enumerable.Range(0, 3).Select(i => DensityGrid(-430500 + 3000 * i, -1250500 + 3000 * j))))));
            Ui.InDomain(DensityAtTheRangeEnd, "densgrid", grid, "denscoord", "0");
        }

        static double DensityGrid(double x, double y)
        {
            // Worked values: at the lower left node (-430500, -1250500) it gives 2.6, and at the
            // upper right (-424500, -1244500) 2.6 + 0.06 + 0.12 = 2.78, the z range written in the
            // grid header.
            return 2.6 + 1e-5 * (x + 430500) + 2e-5 * (y + 1250500);
        }

        static void DensityAtTheRangeEnd()
        {
            Ui.WithForm(form =>
            {
                // True density 2.30 lies below the range, so every station hits its lower end.
                foreach (double[] r in Stations.Results(Calc(form, 2.30, 0, "2.5", "3.0", "0.1")))
                {
                    // Where the scan stops at the range end, the reported CD must equal the grid's
                    // plane at the station's X and Y within 0.001, and Interpol must be 1.
                    Assert.InRange(r[4], DensityGrid(r[1], r[2]) - 0.001, DensityGrid(r[1], r[2]) + 0.001);
                    Assert.Equal(1, r[9]);
                }
            });
        }

        [Fact]
        public void OutputNameFollowsMethodAndRadius()
        {
            Ui.WithForm(form =>
            {
                string dir = Grids.Dir();
                Ui.Text(form, "txt_input", Path.Combine(dir, "survey.dat"));
                Ui.Get<ComboBox>(form, "cb_method").SelectedIndex = 1;
                // The name is the input's base name plus _R=, the radius, _cd_ and a tag for the
                // method (jp for index 1). Changing txt_search alone renames the output too.
                Assert.Equal(dir + "\\survey_R=1000_cd_jp.dat", Ui.Get<TextBox>(form, "txt_output").Text);
                Ui.Text(form, "txt_search", "1500");
                Assert.Equal(dir + "\\survey_R=1500_cd_jp.dat", Ui.Get<TextBox>(form, "txt_output").Text);
            });
        }

        [Fact]
        public void EmptyInputNameWritesNothing()
        {
            Ui.WithForm(form =>
            {
                // txt_input is left empty, so Calc must not create out.dat.
                string output = Path.Combine(Grids.Dir(), "out.dat");
                Ui.Text(form, "txt_output", output);
                Ui.Calc(form);
                Assert.False(File.Exists(output));
            });
        }
    }
}
