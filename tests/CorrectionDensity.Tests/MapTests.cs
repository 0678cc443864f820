/*
 * Tests the station map of Form1 (pb_xy) and the H-CBA graph (pb_hcba) by passing synthetic mouse
 * and paint events to their named handlers, after CalcTests.Calc has filled the form with results.
 * Pixel repeats the map's world-to-pixel mapping so a test can aim at a station, and it must
 * change whenever pb_xy_Paint's margins or rounding change. Painted renders a handler into an
 * off-screen bitmap and collects the colours in a rectangle, so colour checks need no visible
 * window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CorrectionDensity.Tests
{
    public class MapTests
    {
        /// <summary>The pixel of a point on the station map, by pb_xy_Paint's mapping.</summary>
        static Point Pixel(Form1 form, double x, double y)
        {
            Size s = Ui.Get<PictureBox>(form, "pb_xy").Size;
            double xmin = Ui.Get<double>(form, "xmin"), xmax = Ui.Get<double>(form, "xmax");
            double ymin = Ui.Get<double>(form, "ymin"), ymax = Ui.Get<double>(form, "ymax");
            // The plot spans 80% of the width after a 15% left margin, and 75% of the height
            // upward from 85% of it, so y grows upward. On a 400 x 300 box, xmin maps to pixel 60
            // and ymin to pixel 255.
            return new Point((int)Math.Floor((x - xmin) * Math.Floor(0.8 * s.Width) / (xmax - xmin) + 0.5) + (int)Math.Floor(0.15 * s.Width),
                (int)Math.Floor(0.85 * s.Height) - (int)Math.Floor((y - ymin) * Math.Floor(0.75 * s.Height) / (ymax - ymin) + 0.5));
        }

        static MouseEventArgs Mouse(Point p)
        {
            // Left button, one click, no wheel delta. The same event serves for moves, so they
            // report the button held down.
            return new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
        }

        [Fact]
        public void ClickSelectsTheStationAndWritesIt()
        {
            Ui.WithForm(form =>
            {
                // Stations.Write put survey.dat in the same new directory as the results, so its
                // path follows from the results path.
                string input = Path.Combine(Path.GetDirectoryName(CalcTests.Calc(form, 2.40, 0, "2.0", "2.3", "0.1")), "survey.dat");
                Ui.Get<CheckBox>(form, "chb_point").Checked = true;
                // Station 211 is row 210, at the middle of the map.
                Ui.Call(form, "pb_xy_MouseClick", form, Mouse(Pixel(form, -427500, -1247500)));
                Assert.Equal(210, Ui.Get<int>(form, "gii"));
                // One correlation for each density from 2.0 to 2.3.
                int densities = Ui.Get<ComboBox>(form, "cb_dens").Items.Count;
                Assert.Equal(4, densities);
                Assert.Equal(densities, Ui.Get<List<double>>(form, "rr").Count);

                // The click writes survey_<row>.dat beside the input. Its header has X, Y and H,
                // then one column per density with two decimals.
                string[] lines = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(input), "survey_210.dat"));
                Assert.Equal("      X[m]       Y[m]   H[m.a.s]" + "      2.00      2.10      2.20      2.30", lines[0]);
                Assert.Equal(Ui.Get<List<double>>(form, "hh").Count / densities, lines.Length - 1);
                // Each data line holds X, Y, H and one value per density: 3 + 4 = 7 fields.
                Assert.All(lines.Skip(1), l => Assert.Equal(3 + densities, l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length));
            });
        }

        /// <summary>The colours a paint handler draws, painted into a bitmap of the box's size.</summary>
        static HashSet<Color> Painted(Form1 form, string box, Rectangle area)
        {
            Size s = Ui.Get<PictureBox>(form, box).Size;
            using (Bitmap b = new Bitmap(s.Width, s.Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                    Ui.Call(form, box + "_Paint", form, new PaintEventArgs(g, new Rectangle(Point.Empty, s)));
                // Each pixel goes through ToArgb and FromArgb, so it compares by value with
                // Colortbl entries converted the same way; a named Color never equals an ARGB
                // Color, even with the same components.
                return new HashSet<Color>(Enumerable.Range(area.X, area.Width).SelectMany(x => Enumerable.Range(area.Y, area.Height).Select(y => Color.FromArgb(b.GetPixel(x, y).ToArgb()))));
            }
        }

        [Fact]
        public void DensityAtTheTopOfTheRangeTakesTheTopColour()
        {
            Ui.WithForm(form =>
            {
                // Takes the station nearest the map centre (-427500, -1247500) among those whose
                // CD is exactly 2.3, the top of the 2.0 to 2.3 range.
                double[] top = Stations.Results(CalcTests.Calc(form, 2.30, 0, "2.0", "2.3", "0.1"))
                    .Where(r => r[4] == 2.3).OrderBy(r => Math.Abs(r[1] + 427500) + Math.Abs(r[2] + 1247500)).First();
                // The top density must be painted in entry 38 of Colortbl, converted like the
                // pixels from Painted.
                Color topColour = Color.FromArgb(Ui.Get<Color[]>(form, "Colortbl")[38].ToArgb());
                Point p = Pixel(form, top[1], top[2]);
                // A 4 x 4 square starting one pixel up and left of the station's pixel, so a
                // marker drawn a pixel off is still found.
                Assert.Contains(topColour, Painted(form, "pb_xy", new Rectangle(p.X - 1, p.Y - 1, 4, 4)));

                // A click there: the H-CBA graph of all densities shows the top density's series too.
                Ui.Get<CheckBox>(form, "chb_alldens").Checked = true;
                Ui.Call(form, "pb_xy_MouseClick", form, Mouse(p));
                Assert.Contains(topColour, Painted(form, "pb_hcba", new Rectangle(Point.Empty, Ui.Get<PictureBox>(form, "pb_hcba").Size)));
            });
        }

        [Fact]
        public void DragZoomsToTheRectangleAndOriginalViewRestores()
        {
            Ui.WithForm(form =>
            {
                CalcTests.Calc(form, 2.40, 0, "2.0", "2.3", "0.1");
                Ui.Get<RadioButton>(form, "rb2").Checked = true;
                Size s = Ui.Get<PictureBox>(form, "pb_xy").Size;
                // The stations span 4750 m (19 gaps of 250 m), which the plot area shows across
                // Math.Floor(0.8 * width) pixels. The tolerance is two pixels' worth of metres on
                // each axis.
                double tx = 2 * 4750 / Math.Floor(0.8 * s.Width), ty = 2 * 4750 / Math.Floor(0.75 * s.Height);
                // From the top right station to the bottom left one, then back the other way.
                double[][] drags = { new double[] { -426500, -1247000, -429000, -1249000 }, new double[] { -429000, -1249000, -426500, -1247000 } };
                foreach (double[] d in drags)
                {
                    Point from = Pixel(form, d[0], d[1]), to = Pixel(form, d[2], d[3]);
                    // The moves go from the start through the midpoint to the end, and then the
                    // button is released at the end.
                    foreach (Point p in new[] { from, new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2), to })
                        Ui.Call(form, "pb_xy_MouseMove", form, Mouse(p));
                    Ui.Call(form, "pb_xy_MouseUp", form, Mouse(to));
                    // The new view must match the dragged rectangle, whichever corner the drag
                    // starts from.
                    Assert.InRange(Ui.Get<double>(form, "xmin"), -429000 - tx, -429000 + tx);
                    Assert.InRange(Ui.Get<double>(form, "xmax"), -426500 - tx, -426500 + tx);
                    Assert.InRange(Ui.Get<double>(form, "ymin"), -1249000 - ty, -1249000 + ty);
                    Assert.InRange(Ui.Get<double>(form, "ymax"), -1247000 - ty, -1247000 + ty);

                    // The original view is the exact extent of the stations, with no margin.
                    // Pending messages are processed before the extent is read.
                    Ui.Call(form, "btn_orig_Click", form, EventArgs.Empty);
                    Application.DoEvents();
                    Assert.Equal(new[] { -430000.0, -425250, -1250000, -1245250 },
                        new[] { "xmin", "xmax", "ymin", "ymax" }.Select(f => Ui.Get<double>(form, f)));
                }
            });
        }
    }
}
