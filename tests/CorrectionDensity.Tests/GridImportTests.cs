/*
 * Tests GridImport's readers against the grids Grids.Write produces in each format. Types matches
 * each entry of Grids.Formats by position with the gridtype LoadGrid must report, so both arrays
 * must stay in the same order; both Geosoft layouts report gtGeosoft. The written nodes lie on
 * Grids.Plane, so bilinear interpolation must reproduce the plane exactly, and every value is
 * checked against Plane within 1e-5. LoadGrid reads a whole file, while LoadWindowGrid reads only
 * the nodes around a rectangle plus a border.
 */
using System;
using System.IO;
using Xunit;

namespace CorrectionDensity.Tests
{
    public class GridImportTests
    {
        static readonly GridImport.GridType[] Types = { GridImport.GridType.gtSurfer7, GridImport.GridType.gtSurferGSBin,
            GridImport.GridType.gtGeosoft, GridImport.GridType.gtGeosoft, GridImport.GridType.gtSurferASCII, GridImport.GridType.gtEsriASCII };

        static void Near(double expected, double actual, string what)
        {
            Assert.True(Math.Abs(expected - actual) < 1e-5, string.Format("{0}: {1}, expected {2}", what, actual, expected));
        }

        [Fact]
        public void LoadGridReadsEveryFormat()
        {
            string dir = Grids.Dir();
            for (int f = 0; f < Grids.Formats.Length; f++)
            {
                string format = Grids.Formats[f];
                double dy = Grids.StepY(format);
                // One blank node, in the top right corner.
                string path = Grids.Write(dir, format, (i, j) => i == 4 && j == 3 ? Grids.Blank : Grids.Plane(100 + 10 * i, 200 + dy * j));
                GridImport gi = new GridImport();
                // A second load of the same file must not count its blanks twice; the file may be
                // open for reading elsewhere.
                Assert.True(gi.LoadGrid(path, false, false), format);
                using (new StreamReader(path))
                    Assert.True(gi.LoadGrid(path, false, false), format);
                Assert.Equal(Types[f], gi.gridtype);
                // Grids.Write always writes 5 columns by 4 rows.
                Assert.Equal(5u, gi.nx);
                Assert.Equal(4u, gi.ny);
                Near(100, gi.xlo, format + " xlo");
                Near(200, gi.ylo, format + " ylo");
                Near(10, gi.xstp, format + " xstp");
                Near(dy, gi.ystp, format + " ystp");
                // The point (115, 200 + 1.5 dy) is the middle of the cell whose lower left node is
                // (110, 200 + dy), away from the blank.
                Near(Grids.Plane(115, 200 + 1.5 * dy), gi.BilinearInterpol(115, 200 + 1.5 * dy, false), format + " inner point");
                Near(Grids.Plane(120, 200 + dy), gi.BilinearInterpol(120, 200 + dy, false), format + " node");
                // This cell has the blank node at its top right corner, so the result must be the
                // blank mark (1e38 or more), not a value mixed from the other corners.
                Assert.True(gi.BilinearInterpol(135, 200 + 2.5 * dy, false) >= 1e38, format + " cell at the blank");
                Assert.Equal(1, gi.nblanks);
                // The plane rises in x and y, so its lowest node is the lower left one. Its
                // highest node is the blank at the top right, which is left out, so zhi is the
                // larger of the blank's two neighbours.
                Near(Grids.Plane(100, 200), gi.zlo, format + " zlo");
                Near(Math.Max(Grids.Plane(140, 200 + 2 * dy), Grids.Plane(130, 200 + 3 * dy)), gi.zhi, format + " zhi");
            }
        }

        [Fact]
        public void PointsWestAndSouthTakeTheNearestEdgeCell()
        {
            // 0 everywhere but 10 in the last column and the last row.
            string path = Grids.Write(Grids.Dir(), "esri", (i, j) => i == 4 || j == 3 ? 10 : 0);
            GridImport gi = new GridImport();
            Assert.True(gi.LoadGrid(path, false, false));
            // A point west of the grid (x 95) or south of it (y 195) in projected mode takes the
            // nearest edge cell. That cell is 0 at these heights.
            Assert.Equal(0, gi.BilinearInterpol(95, 205, false), 6);
            Assert.Equal(0, gi.BilinearInterpol(115, 195, false), 6);
            // Geographic points (degrees) on the last column or row, or west of the grid.
            Assert.Equal(10, gi.BilinearInterpol(140, 205, true), 6);
            Assert.Equal(10, gi.BilinearInterpol(115, 230, true), 6);
            Assert.Equal(0, gi.BilinearInterpol(95, 205, true), 6);
        }

        [Fact]
        public void LoadGridRefusesWhatIsNoGrid()
        {
            string path = Path.Combine(Grids.Dir(), "notes.txt");
            File.WriteAllText(path, "This is a text file\nand no grid at all.\n");
            GridImport gi = new GridImport();
            // An empty path and a plain text file both make LoadGrid return false rather than
            // throw.
            Assert.False(gi.LoadGrid("", false, false));
            Assert.False(gi.LoadGrid(path, false, false));
        }

        [Fact]
        public void LoadWindowGridReadsEveryFormat()
        {
            string dir = Grids.Dir();
            foreach (string format in Grids.Formats)
            {
                double dy = Grids.StepY(format);
                string path = Grids.Write(dir, format, (i, j) => Grids.Plane(100 + 10 * i, 200 + dy * j));
                for (uint lem = 0; lem <= 1; lem++)
                {
                    string what = format + " lem " + lem;
                    GridImport gi = new GridImport();
                    // The window's nodes are x 120 to 130 and y 200 + dy to 200 + 2 dy, plus lem on
                    // each side; with lem = 1 it reaches the top right node.
                    Assert.True(gi.LoadWindowGrid(path, 122, 128, 202 + dy, 198 + 2 * dy, lem), what);
                    Assert.Equal(2 + 2 * lem, gi.nx);
                    Assert.Equal(2 + 2 * lem, gi.ny);
                    Near(120 - 10 * lem, gi.xlo, what + " xlo");
                    Near(200 + dy * (1 - lem), gi.ylo, what + " ylo");
                    Near(130 + 10 * lem, gi.xhi, what + " xhi");
                    Near(200 + dy * (2 + lem), gi.yhi, what + " yhi");
                    for (int i = 0; i < gi.nx; i++)
                        for (int j = 0; j < gi.ny; j++)
                            Near(Grids.Plane(gi.xlo + 10 * i, gi.ylo + dy * j), gi.fpoints[i, j], what + " node " + i + "," + j);
                    Near(Grids.Plane(125, 200 + 1.5 * dy), gi.BilinearInterpol(125, 200 + 1.5 * dy, false), what + " inner point");
                }
                // Geosoft grids skip the corner windows; GeosoftWindowPastTheGridThrows covers
                // windows that reach past their edge.
                if (format.StartsWith("geosoft")) continue;
                // Windows at the corners, whose border of 1 reaches past the grid, end at its edge.
                GridImport gc = new GridImport();
                // The border would need nodes at x 90 and y 200 - dy, which lie outside the grid.
                // The window is cut to 3 x 3 and starts at the grid's first node, (100, 200).
                Assert.True(gc.LoadWindowGrid(path, 102, 108, 202, 208, 1), format + " lower left");
                Assert.Equal(3u, gc.nx);
                Assert.Equal(3u, gc.ny);
                Near(Grids.Plane(100, 200), gc.fpoints[0, 0], format + " lower left node");
                // This mirrors the lower left case at the opposite corner: the nodes at x 140 and
                // y 200 + 3 dy are the last ones, so the top right node lands at [2, 2].
                Assert.True(gc.LoadWindowGrid(path, 132, 138, 202 + 2 * dy, 198 + 3 * dy, 1), format + " upper right");
                Assert.Equal(3u, gc.nx);
                Assert.Equal(3u, gc.ny);
                Near(Grids.Plane(140, 200 + 3 * dy), gc.fpoints[2, 2], format + " upper right node");
            }
        }

        [Fact]
        public void GeosoftWindowPastTheGridThrows()
        {
            string dir = Grids.Dir();
            foreach (string format in new[] { "geosoft", "geosoft-kx" })
            {
                string path = Grids.Write(dir, format, (i, j) => Grids.Plane(100 + 10 * i, 200 + 20 * j));
                // x 95 lies west of the first column at 100, and x 141 east of the last at 140.
                // For both Geosoft layouts, either case raises MyException rather than cutting the
                // window.
                Assert.Throws<MyException>(() => new GridImport().LoadWindowGrid(path, 95, 128, 222, 238));
                Assert.Throws<MyException>(() => new GridImport().LoadWindowGrid(path, 112, 141, 222, 238));
            }
        }
    }
}
