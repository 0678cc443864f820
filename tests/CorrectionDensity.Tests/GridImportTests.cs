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
                // A second load of the same file must not count its blanks twice.
                Assert.True(gi.LoadGrid(path, false, false), format);
                Assert.True(gi.LoadGrid(path, false, false), format);
                Assert.Equal(Types[f], gi.gridtype);
                Assert.Equal(5u, gi.nx);
                Assert.Equal(4u, gi.ny);
                Near(100, gi.xlo, format + " xlo");
                Near(200, gi.ylo, format + " ylo");
                Near(10, gi.xstp, format + " xstp");
                Near(dy, gi.ystp, format + " ystp");
                Near(Grids.Plane(115, 200 + 1.5 * dy), gi.BilinearInterpol(115, 200 + 1.5 * dy, false), format + " inner point");
                Near(Grids.Plane(120, 200 + dy), gi.BilinearInterpol(120, 200 + dy, false), format + " node");
                Assert.True(gi.BilinearInterpol(135, 200 + 2.5 * dy, false) >= 1e38, format + " cell at the blank");
                Assert.Equal(1, gi.nblanks);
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
            Assert.Equal(0, gi.BilinearInterpol(95, 205, false), 6);
            Assert.Equal(0, gi.BilinearInterpol(115, 195, false), 6);
        }

        [Fact]
        public void LoadGridRefusesWhatIsNoGrid()
        {
            string path = Path.Combine(Grids.Dir(), "notes.txt");
            File.WriteAllText(path, "This is a text file\nand no grid at all.\n");
            GridImport gi = new GridImport();
            Assert.False(gi.LoadGrid("", false, false));
            Assert.False(gi.LoadGrid(path, false, false));
        }
    }
}
