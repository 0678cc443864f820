/*
 * Checks Coordsk.xyfila, which converts a point from one numbered coordinate system to another.
 * System 11 takes longitude and latitude in degrees here, and system 1 is the stations' S-JTSK, as
 * Stations.Write uses it.
 */
using System;
using System.Reflection;
using Xunit;

namespace CorrectionDensity.Tests
{
    public class CoordskTests
    {
        /// <summary>Fills a correction table, which the stand-in leaves at zero, with one value.</summary>
        static void Fill(Coordsk csk, string table, double value)
        {
            // Reaches the table by reflection, so the field must stay a non-public instance
            // double[,] with the name passed; any other name makes GetField return null and the
            // call fails.
            double[,] t = (double[,])typeof(Coordsk).GetField(table, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(csk);
            for (int i = 0; i < t.GetLength(0); i++)
                for (int j = 0; j < t.GetLength(1); j++)
                    t[i, j] = value;
        }

        [Fact]
        public void EveryPairAgreesWithTheDirectConversion()
        {
            // With corrections in the tables, every route must apply them alike.
            Coordsk csk = new Coordsk();
            Fill(csk, "jtskdfi", 1e-4);
            Fill(csk, "jtskdla", 2e-4);
            Fill(csk, "s42dfi", 3e-4);
            Fill(csk, "s42dla", -1e-4);
            // Row s holds the point in system s, for rows 1 to 11; row 0 is unused. Row 11 is the
            // geographic start: longitude 19.0, latitude 48.5.
            double[,] p = new double[12, 2];
            p[11, 0] = 19.0;
            p[11, 1] = 48.5;
            for (int s = 1; s <= 10; s++)
                csk.xyfila(19.0, 48.5, ref p[s, 0], ref p[s, 1], 11, s);
            for (int s = 1; s <= 11; s++)
            {
                for (int t = 1; t <= 11; t++)
                {
                    if (s == t)
                        continue;
                    double c = 0, d = 0;
                    csk.xyfila(p[s, 0], p[s, 1], ref c, ref d, s, t);
                    // Every ordered pair of systems must reproduce the direct result from system
                    // 11, so a route between two projected systems may add no more than 0.02 for
                    // targets 1 to 8 or 1e-6 for targets 9 to 11.
                    double tol = t <= 8 ? 0.02 : 1e-6;
                    Assert.True(Math.Abs(c - p[t, 0]) < tol && Math.Abs(d - p[t, 1]) < tol,
                        string.Format("{0} -> {1}: ({2}, {3}), expected ({4}, {5})", s, t, c, d, p[t, 0], p[t, 1]));
                }
            }
        }

        [Fact]
        public void LongitudesBeyond90DegreesKeepTheirSide()
        {
            double c = 0, d = 0;
            // Longitudes past 90 degrees east or west must come back on their own side with their
            // sign: 120 stays near 120 and -100 stays near -100.
            new Coordsk().xyfila(120, 50, ref c, ref d, 10, 11);
            Assert.InRange(c, 119.99, 120.01);
            new Coordsk().xyfila(-100, 50, ref c, ref d, 11, 9);
            Assert.InRange(c, -100.02, -99.98);
        }

        [Fact]
        public void SameSystemLeavesTheOutputAsPassed()
        {
            double c = 7, d = 8;
            // When source and target are equal, c and d keep the values the caller passed in, 7
            // and 8, not the input point.
            new Coordsk().xyfila(19.0, 48.5, ref c, ref d, 11, 11);
            Assert.Equal(7, c);
            Assert.Equal(8, d);
        }
    }
}
