/*
 * Writes the grid files that GridImport must read. Write samples the caller's z(i, j) over the 5 x
 * 4 nodes and first finds the z range of the non-blank nodes. It then writes one of six layouts,
 * two as text and four as binary, and names the file .asc for esri and .grd otherwise. Any z of
 * 1e38 or more counts as blank: it is written unchanged in the Surfer and DSAA layouts, as -9999
 * in ESRI and as -32767 in Geosoft.
 */
using System;
using System.IO;
using System.Text;

namespace CorrectionDensity.Tests
{
    /// <summary>
    /// Writes small 5 x 4 grids in the five formats that GridImport reads, with nodes at
    /// x = 100 + i * dx and y = 200 + j * dy.
    /// </summary>
    static class Grids
    {
        public const double Blank = 1.70141E+38;
        public static readonly string[] Formats = { "surfer7", "surfer6", "geosoft", "geosoft-kx", "dsaa", "esri" };

        public static double Plane(double x, double y)
        {
            // A plane, so bilinear interpolation of its nodes gives its exact value anywhere; for
            // example, Plane(115, 230) = 2 + 0.115 + 0.46 = 2.575.
            return 2 + 0.001 * x + 0.002 * y;
        }

        /// <summary>ESRI grids have one cell size, so they get y steps of 10.</summary>
        public static double StepY(string format)
        {
            return format == "esri" ? 10 : 20;
        }

        public static string Dir()
        {
            // A new directory named by a GUID under the temp path, so tests never share files.
            string dir = Path.Combine(Path.GetTempPath(), "cdtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string format, Func<int, int, double> z)
        {
            double dx = 10, dy = StepY(format);
            // The range starts inverted, so the first non-blank value sets both ends. If every
            // node were blank, zlo would stay 1e38 and zhi -1e38.
            double zlo = 1e38, zhi = -1e38;
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 4; j++)
                    if (z(i, j) < 1e38) { zlo = Math.Min(zlo, z(i, j)); zhi = Math.Max(zhi, z(i, j)); }
            string path = Path.Combine(dir, format + (format == "esri" ? ".asc" : ".grd"));
            if (format == "dsaa" || format == "esri")
            {
                StringBuilder sb = new StringBuilder();
                // The DSAA header holds the node counts and then the x, y and z ranges, with x and
                // y given by their first and last nodes.
                if (format == "dsaa")
                    sb.AppendFormat("DSAA\n5 4\n100 {0}\n200 {1}\n{2:R} {3:R}\n", 100 + 4 * dx, 200 + 3 * dy, zlo, zhi);
                else
                    sb.AppendFormat("ncols 5\nnrows 4\nxllcorner 100\nyllcorner 200\ncellsize {0}\nNODATA_value -9999\n", dx);
                for (int r = 0; r < 4; r++)
                {
                    // Surfer rows go up from ylo and wrap after three values; ESRI rows go down from the top.
                    int j = format == "dsaa" ? r : 3 - r;
                    for (int i = 0; i < 5; i++)
                    {
                        // ESRI declares a NODATA value of -9999 in its header, so blanks become
                        // -9999 there; DSAA keeps the raw blank.
                        double v = z(i, j) >= 1e38 && format == "esri" ? -9999 : z(i, j);
                        // DSAA breaks a row after every third value, so a row of 5 fills two lines
                        // (3 + 2), and each row is followed by an empty line.
                        sb.Append(v.ToString("R")).Append(format == "dsaa" && i % 3 == 2 ? "\n" : " ");
                    }
                    sb.Append(format == "dsaa" ? "\n\n" : "\n");
                }
                File.WriteAllText(path, sb.ToString());
                return path;
            }
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                if (format == "surfer7")
                {
                    w.Write(0x42525344); w.Write(4); w.Write(2);
                    // The grid section is 72 bytes: two Int32 counts (rows 4, then columns 5) and
                    // eight doubles, 8 + 64.
                    w.Write(0x44495247); w.Write(72); w.Write(4); w.Write(5);
                    foreach (double d in new[] { 100, 200, dx, dy, zlo, zhi, 0, Blank })
                        w.Write(d);
                    // The data section holds 5 * 4 doubles, 160 bytes, row by row from the lowest
                    // y, with x increasing within each row.
                    w.Write(0x41544144); w.Write(5 * 4 * 8);
                    for (int j = 0; j < 4; j++)
                        for (int i = 0; i < 5; i++)
                            w.Write(z(i, j));
                }
                else if (format == "surfer6")
                {
                    // The Surfer 6 binary layout has Int16 node counts, then the x, y and z ranges
                    // as doubles, then the nodes as Single in the same row order.
                    w.Write(Encoding.ASCII.GetBytes("DSBB")); w.Write((short)5); w.Write((short)4);
                    foreach (double d in new[] { 100, 100 + 4 * dx, 200, 200 + 3 * dy, zlo, zhi })
                        w.Write(d);
                    for (int j = 0; j < 4; j++)
                        for (int i = 0; i < 5; i++)
                            w.Write((float)z(i, j));
                }
                else
                {
                    // KX = 1 stores rows along x (elements NE = 5, vectors NV = 4); KX = -1 stores
                    // columns along y. Values are z * 10000 as Int16, -32767 for a blank.
                    int kx = format == "geosoft" ? 1 : -1;
                    int ne = kx == 1 ? 5 : 4, nv = kx == 1 ? 4 : 5;
                    w.Write(2); w.Write(2); w.Write(ne); w.Write(nv); w.Write(kx);
                    // The header doubles are the element and vector spacings, the origin (100,
                    // 200), two zeros, and 10000, the factor applied to z below.
                    foreach (double d in new[] { kx == 1 ? dx : dy, kx == 1 ? dy : dx, 100, 200, 0, 0, 10000 })
                        w.Write(d);
                    // Zero padding brings the header to 512 bytes: 5 Int32 (20) + 7 doubles (56) +
                    // 436.
                    w.Write(new byte[436]);
                    for (int v = 0; v < nv; v++)
                        for (int e = 0; e < ne; e++)
                        {
                            // With KX = 1 the element e is the x index and the vector v is the y
                            // index; with KX = -1 they swap.
                            double val = kx == 1 ? z(e, v) : z(v, e);
                            // Math.Round keeps products such as 2.51 * 10000, which may come out
                            // just under 25100, at 25100 instead of cutting them to 25099.
                            w.Write(val >= 1e38 ? (short)-32767 : (short)Math.Round(val * 10000));
                        }
                }
            }
            return path;
        }
    }
}
