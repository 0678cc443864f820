/*
 * Converts coordinates between plane and geographic forms and looks up gridded corrections. A
 * transverse Mercator projection with zone-prefixed eastings runs forward and back on an ellipsoid
 * described by the koef series. Helmert moves latitude and longitude between WGS84, Bessel and
 * Krasovski through Cartesian coordinates. A WGS84 UTM pair works through LLtoUTM, UTMtoLL and
 * UTMLetterDesignator, and four bilinear lookups read two pairs of correction grids. The methods
 * read class state (koef, deg2rad, rad2deg, wsec and the grid origins, steps, counts and arrays)
 * that must be filled before any call. They return results through ref parameters or return
 * values.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CorrectionDensity
{
    public partial class Coordsk
    {
        /// <summary>
        /// Inverts the projection: x is the distance along the meridian, y the zone-prefixed
        /// easting, and llo the central meridian in degrees; fi and la come back in degrees. It
        /// first solves for the footpoint latitude whose meridian arc equals x, then applies series
        /// in powers of the reduced easting. Krasovski_to_GK with the same llo goes the other way.
        /// </summary>
        private void GK_to_Krasovski(double x, double y, ref double fi, ref double la, int llo)
        {
            double a;
            double b;
            double c;
            double d;
            double e;
            double f;
            double g;
            double h;
            double i;
            double j;
            double k;
            double l;
            // c is the zone's false easting, assuming llo = 6n − 3: for llo = 21, c = (3.5 + 1) ×
            // 1e6 = 4,500,000, which is the zone number 4 plus a 500 km offset.
            c = (((double)llo / 6.0) + 1.0) * 1e6;
            y -= c;
            // Krasovski_to_GK builds the arc as koef[14] times latitude in degrees plus sine
            // terms. So x / koef[14] is a first latitude guess, and the other coefficients divided
            // by koef[14] and converted to radians can be subtracted from it directly.
            d = x / koef[14] * deg2rad;
            e = koef[15] / koef[14] * deg2rad;
            f = koef[16] / koef[14] * deg2rad;
            g = koef[17] / koef[14] * deg2rad;
            // Three fixed-point passes invert the arc series, each adding one more harmonic and
            // re-evaluating the sines at the newer h; no convergence test is made. h ends as the
            // footpoint latitude in radians.
            h = d - e * Math.Sin(2.0 * d);
            h = d - e * Math.Sin(2.0 * h) - f * Math.Sin(4.0 * h);
            h = d - e * Math.Sin(2.0 * h) - f * Math.Sin(4.0 * h) - g * Math.Sin(6.0 * h);
            // i is tan² and j is koef[13]·cos² at the footpoint; a and b then act as the
            // transverse and meridian radii of curvature scaling the easting in both series.
            i = Math.Tan(h) * Math.Tan(h);
            j = koef[13] * Math.Cos(h) * Math.Cos(h);
            a = koef[12] / Math.Sqrt(1.0 + j);
            b = a / (1.0 + j);
            k = rad2deg;
            // l first holds the latitude correction series in (y/a)² and is then reused for the
            // longitude series; fi subtracts the tan·y²/(2ab) term from the footpoint latitude, in
            // degrees via k.
            l = 1.0 - y / a * (y / a) / 12.0 * (5.0 + 3.0 * i + j - 9.0 * j * i);
            l += Math.Pow(y / a, 4.0) / 360.0 * (61.0 + 90.0 * i + 45 * i * i);
            fi = h * k - l * Math.Tan(h) * k * y * y / (2.0 * b * a);
            l = 1.0 - y / a * (y / a) / 6.0 * (1.0 + 2.0 * i + j);
            l += Math.Pow(y / a, 4.0) / 120.0 * (5.0 + 28.0 * i + 24.0 * i * i + 6.0 * j + 8.0 * j * i);
            la = llo + l * k * y / (a * Math.Cos(h));
        }

        /// <summary>
        /// Forward projection with fi, la and llo in degrees. x is the meridian arc plus a term in
        /// the squared longitude offset; y is the offset series scaled by b plus the same zone
        /// false easting that GK_to_Krasovski removes.
        /// </summary>
        private void Krasovski_to_GK(double fi, double la, ref double x, ref double y, int llo)
        {
            double a;
            double b;
            double c;
            double d;
            double e;
            double f;
            double g;
            double h;
            double i;
            double j;
            c = fi * deg2rad;
            d = koef[13] * Math.Cos(c) * Math.Cos(c);
            e = Math.Tan(c) * Math.Tan(c);
            b = koef[12] / Math.Sqrt(1.0 + d);
            // f is the longitude offset from the central meridian in degrees; h is that offset in
            // radians times cos latitude, the small quantity both series are built on.
            f = la - llo;
            g = rad2deg;
            // a is the meridian arc from the equator, with koef[14] applied to latitude in degrees
            // and the harmonic coefficients to sines of the latitude in radians.
            a = koef[14] * fi + koef[15] * Math.Sin(2.0 * c) +
                koef[16] * Math.Sin(4.0 * c) + koef[17] * Math.Sin(6.0 * c);
            h = f / g * Math.Cos(c);
            i = 1.0 + h * h / 12.0 * (5.0 - e + 9.0 * d + 4.0 * d * d);
            i += h * h * h * h / 360.0 * (61.0 - 58.0 * e + e * e + 270.0 * d - 330.0 * d * e);
            // On the central meridian f = 0, so x equals the arc a exactly and y below equals the
            // false easting.
            x = i * (f * deg2rad) * (f * deg2rad) / 2.0 * b * Math.Sin(c) * Math.Cos(c) + a;
            j = 1.0 + h * h / 6.0 * (1.0 - e + d) + h * h * h * h / 120.0 * (5.0 - 18.0 * e + e * e + 14.0 * d - 58.0 * d * e);
            y = j * h * b + (((double)llo / 6.0) + 1.0) * 1e6;
        }

        /// <summary>
        /// Moves a point in degrees (la1 longitude, fi1 latitude) from ellipsoid e1 to e2. The
        /// point is placed on e1 at zero height as Cartesian X, Y, Z, then shifted and rotated.
        /// Finally it is turned back into longitude and latitude on e2.
        /// </summary>
        private void Helmert(double la1, double fi1, Coordsk.CoordType e1, Coordsk.CoordType e2, ref double la2, ref double fi2)
        {
            double a = 0, a1, b1, e, f, p = 0;
            double dX = 0.0, dY = 0.0, dZ = 0.0;
            double w1 = 0.0, w2 = 0.0, w3 = 0.0;
            double m1, m2, m3, m12, m22, m32;
            // Angles are held in arcseconds; wsec scales them to the radians that Math.Sin and
            // Math.Cos take.
            double s1 = fi1 * 3600.0;
            double d1 = la1 * 3600.0;
            double dlt1;

            switch (e1)
            {
                case CoordType.WGS84:

                    a = 6378137.0;
                    p = 0.003352810681182319;
                    break;
                case CoordType.BESSEL:

                    a = 6377397.155;
                    p = 0.0033427731531220613;
                    break;
                case CoordType.KRASOVSKI:

                    a = 6378245.0;
                    p = 1.0d / 298.3;
                    break;
            }

            // p is the flattening and f = p(2 − p) the squared eccentricity: p = 1/298.3 gives f ≈
            // 0.0066934. e is the prime-vertical radius at the latitude.
            f = p * (2 - p);
            e = a / Math.Sqrt(1.0 - f * Math.Sin(wsec * s1) * Math.Sin(wsec * s1));
            m1 = e * Math.Cos(wsec * s1) * Math.Cos(wsec * d1);
            m2 = e * Math.Cos(wsec * s1) * Math.Sin(wsec * d1);
            m3 = e * (1.0 - f) * Math.Sin(wsec * s1);

            // Only these four ordered pairs set shift and rotation values; for any other pair,
            // including e1 equal to e2, they stay zero and only the change of ellipsoid applies.
            if ((e1 == Coordsk.CoordType.WGS84) && (e2 == Coordsk.CoordType.BESSEL))
            {

                dX = -485.014055;
                dY = -169.473618;
                dZ = -483.842943;
                w1 = 3.7748827207451e-05;
                w2 = 2.132069425712758e-05;
                w3 = 1.9889427889532426e-05;
            }

            if ((e1 == Coordsk.CoordType.BESSEL) && (e2 == Coordsk.CoordType.WGS84))
            {

                dX = 485.021;
                dY = 169.465;
                dZ = 483.839;
                w1 = -3.774925127397787e-05;
                w2 = -2.1319943426179647e-05;
                w3 = -1.9890232728724436e-05;
            }


            if ((e1 == Coordsk.CoordType.WGS84) && (e2 == Coordsk.CoordType.KRASOVSKI))
            {

                dX = 66.150824;
                dY = 24.062835;
                dZ = 83.771402;
                w1 = 1.4219495818818527e-05;
                w2 = 1.1241803787031855e-05;
                w3 = -9.725658033958665e-06;
            }

            if ((e1 == Coordsk.CoordType.KRASOVSKI) && (e2 == Coordsk.CoordType.WGS84))
            {

                dX = -66.152;
                dY = -24.061;
                dZ = -83.771;
                w2 = -1.1241943995148433e-05;
                w1 = -1.4219386493333435e-05;
                w3 = 9.725498190888004e-06;
            }

            // Translation by dX..dZ plus a small-angle rotation in which w1..w3 act as radians,
            // since they multiply metres directly; there is no scale term.
            m12 = dX + (m1 + w3 * m2 - w2 * m3);
            m22 = dY + (-w3 * m1 + m2 + w1 * m3);
            m32 = dZ + (w2 * m1 - w1 * m2 + m3);
            // Atan2 keeps the quadrant, so longitudes beyond ±90 degrees come out whole.
            d1 = Math.Atan2(m22, m12);

            switch (e2)
            {
                case CoordType.WGS84:

                    a = 6378137.0;
                    p = 0.003352810681182319;
                    break;
                case CoordType.BESSEL:

                    a = 6377397.155;
                    p = 0.0033427731531220613;
                    break;
                case CoordType.KRASOVSKI:

                    a = 6378245.0;
                    p = 1.0d / 298.3;
                    break;
            }

            f = p * (2 - p);

            // dlt1 is the starting latitude from Z and the equatorial distance r; a1 is the
            // prime-vertical radius and b1 the ellipsoidal height implied by that latitude.
            dlt1 = Math.Atan(m32 / (Math.Sqrt(m12 * m12 + m22 * m22) * (1.0 / (1.0 - f))));
            a1 = a / Math.Sqrt(1.0 - f * Math.Sin(dlt1) * Math.Sin(dlt1));

            b1 = Math.Sqrt(m12 * m12 + m22 * m22) / Math.Cos(dlt1) - a1;
            // The next latitude comes from tan φ = (Z/r)·(N+h)/(N+h − e²N). The loop repeats this
            // until two successive values differ by at most 1e-15 radians. The height in b1 is not
            // returned.
            s1 = Math.Atan(m32 / Math.Sqrt(m12 * m12 + m22 * m22) *
                                (((a1 + b1)) / ((a1 + b1) - f * a1)));

            while (Math.Abs(s1 - dlt1) > 1.0E-015)
            {

                dlt1 = s1;
                a1 = a / Math.Sqrt(1.0 - f * Math.Sin(dlt1) * Math.Sin(dlt1));
                b1 = Math.Sqrt(m12 * m12 + m22 * m22) / Math.Cos(dlt1) - a1;
                s1 = Math.Atan(m32 / Math.Sqrt(m12 * m12 + m22 * m22) *
                                 (((a1 + b1)) / ((a1 + b1) - f * a1)));

            }

            // d1 was reused: it now holds radians from Atan2 rather than arcseconds, and both
            // results are turned into degrees.
            la2 = d1 * 180.0 / 3.141592653589793;
            fi2 = s1 * 180.0 / 3.141592653589793;

        }

        /// <summary>
        /// Reorders arguments for LLtoUTM. utmXZone is read as well as written: 0 picks the zone
        /// from the longitude, and any other value forces that zone.
        /// </summary>
        private void LatLonToUtmWGS84(ref int utmXZone, ref char utmYZone, ref double easting, ref
        double northing, double lat, double lon)
        {
            LLtoUTM(lat, lon, ref northing, ref easting, ref utmXZone, ref utmYZone);

        }

        private void UtmToLatLonWGS84(int utmXZone, char utmYZone, double easting, double
        northing, ref double lat, ref double lon)
        {

            // Reorders arguments for UTMtoLL; the band letter only decides the hemisphere there.
            UTMtoLL(northing, easting, utmXZone, utmYZone, ref lat, ref lon);

        }

        private void LLtoUTM(double Lat, double Long, ref double
            UTMNorthing, ref double UTMEasting, ref int UTMXZone, ref char UTMYZone)
        {
/*------------------------------------------------
//converts lat/long to UTM coords.  Equations from USGS Bulletin 1532 
//East Longitudes are positive, West longitudes are negative. 
//North latitudes are positive, South latitudes are negative
//Lat and Long are in decimal degrees. 
------------------------------------------------*/
//---WGS84 parameters-----------------
            double a = 6378137;
            double eccSquared = 0.00669438;
            double k0 = 0.9996;
            double LongOrigin;
            double eccPrimeSquared;
            double N, T, C, A, M;
            double LatRad;
            double LongRad;
            double LongOriginRad;
            int ZoneNumber;
//Determine the correct zone number for 'normal' zones
            double lon;
            // Folds longitudes past 180 back into range: Long = 190 gives 370 − 360 − 180 = −170.
            // Because the cast truncates toward zero, values from −180 up to 180 pass unchanged.
            lon = Long + 180 - (int)((Long + 180) / 360) * 360 - 180;

            LatRad = Lat * deg2rad;
            LongRad = lon * deg2rad;
            ZoneNumber = 0;

            if (UTMXZone == 0)
            {
                // Zones are six degrees wide from −180: lon = 21 gives (int)(201 / 6) + 1 = 34.
                // LongOrigin below is then 33·6 − 180 + 3 = 21, the zone centre.
                ZoneNumber = (int)((lon + 180) / 6) + 1;
            }
            else
            {
                ZoneNumber = UTMXZone;
            }
//Compute the UTM Zone from the latitude and longitude
            LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;
            LongOriginRad = LongOrigin * deg2rad;
            UTMXZone = ZoneNumber;
            // The band letter uses the unwrapped Lat; beyond −80..84 it comes back as 'Z'.
            UTMYZone = UTMLetterDesignator(Lat);
            // N is the transverse radius, T is tan², C is the second eccentricity squared times
            // cos², and A is the longitude offset in radians times cos latitude. M is the meridian
            // arc from the equator.
            eccPrimeSquared = (eccSquared) / (1 - eccSquared);
            N = a / Math.Sqrt(1 - eccSquared * Math.Sin(LatRad) * Math.Sin(LatRad));
            T = Math.Tan(LatRad) * Math.Tan(LatRad);
            C = eccPrimeSquared * Math.Cos(LatRad) * Math.Cos(LatRad);
            A = Math.Cos(LatRad) * (LongRad - LongOriginRad);

            M = a * ((1 - eccSquared / 4 - 3 * eccSquared * eccSquared /
            64 - 5 * eccSquared * eccSquared * eccSquared / 256) * LatRad - (3 * eccSquared / 8 + 3 * eccSquared * eccSquared / 32 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(2 * LatRad) + (15 * eccSquared * eccSquared / 256 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(4 * LatRad) - (35 * eccSquared * eccSquared * eccSquared / 3072) * Math.Sin(6 * LatRad));
            // The 500,000 m false easting means a point on the central meridian (A = 0) gets an
            // easting of exactly 500,000.
            UTMEasting = (double)(k0 * N * (A + (1 - T + C) * A * A * A / 6 + (5 - 18 * T + T * T + 72 * C - 58 * eccPrimeSquared) * A * A * A * A * A / 120) + 500000.0);
            UTMNorthing = (double)(k0 * (M + N * Math.Tan(LatRad) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24 + (61 - 58 * T + T * T + 600 * C - 330 * eccPrimeSquared) * A * A * A * A * A * A / 720)));
            // Northing is negative south of the equator until the 10,000 km false northing is
            // added. UTMtoLL subtracts it back for bands below 'N'.
            if (Lat < 0)
                UTMNorthing = UTMNorthing + 10000000; //10000000 meter offset for southern hemisphere
        }
		
		
		
		
		
        private char UTMLetterDesignator(double Lat)
        {
            char LetterDesignator;

            if ((84 >= Lat) && (Lat >= 72))
                LetterDesignator = 'X';
            else if ((72 > Lat) && (Lat >= 64))
                LetterDesignator = 'W';
            else if ((64 > Lat) && (Lat >= 56))
                LetterDesignator = 'V';
            else if ((56 > Lat) && (Lat >= 48))
                LetterDesignator = 'U';
            else if ((48 > Lat) && (Lat >= 40))
                LetterDesignator = 'T';
            else if ((40 > Lat) && (Lat >= 32))
                LetterDesignator = 'S';
            else if ((32 > Lat) && (Lat >= 24))
                LetterDesignator = 'R';
            else if ((24 > Lat) && (Lat >= 16))
                LetterDesignator = 'Q';
            else if ((16 > Lat) && (Lat >= 8))
                LetterDesignator = 'P';
            else if ((8 > Lat) && (Lat >= 0))
                LetterDesignator = 'N';
            else if ((0 > Lat) && (Lat >= -8))
                LetterDesignator = 'M';
            else if ((-8 > Lat) && (Lat >= -16))
                LetterDesignator = 'L';
            else if ((-16 > Lat) && (Lat >= -24))
                LetterDesignator = 'K';
            else if ((-24 > Lat) && (Lat >= -32))
                LetterDesignator = 'J';
            else if ((-32 > Lat) && (Lat >= -40))
                LetterDesignator = 'H';
            else if ((-40 > Lat) && (Lat >= -48))
                LetterDesignator = 'G';
            else if ((-48 > Lat) && (Lat >= -56))
                LetterDesignator = 'F';
            else if ((-56 > Lat) && (Lat >= -64))
                LetterDesignator = 'E';
            else if ((-64 > Lat) && (Lat >= -72))
                LetterDesignator = 'D';
            else if ((-72 > Lat) && (Lat >= -80))
                LetterDesignator = 'C';
            else
                LetterDesignator = 'Z';
            return LetterDesignator;
        }

        /// <summary>
        /// A band letter below 'N' marks a southern northing, which carries the 10,000 km false
        /// northing.
        /// </summary>
        private void UTMtoLL(double UTMNorthing, double UTMEasting, int UTMXZone,
                             char UTMYZone, ref double Lat, ref double Long)
        {
/*------------------------------------------------
//converts UTM coords to lat/long.  Equations from USGS Bulletin 1532 
//East Longitudes are positive, West longitudes are negative. 
//North latitudes are positive, South latitudes are negative
//Lat and Long are in decimal degrees. 
------------------------------------------------*/
            double k0 = 0.9996;
            // Same WGS84 constants as LLtoUTM, which keeps the two conversions inverse to each
            // other.
            double a = 6378137.0;
            double eccSquared = 0.00669438;
            double LongOrigin;

            // e here is the coefficient term of the footpoint latitude series, built from
            // eccSquared; it is not the eccentricity itself.
            double e = (1.0 - Math.Sqrt(1.0 - eccSquared)) / (1.0 + Math.Sqrt(1.0 - eccSquared));
            double N1, T1, C1, R1, D, M1;
            double mu1, phi11;
            double x, y;
            x = UTMEasting - 500000.0; //remove 500,000 meter offset for longitude
            y = UTMNorthing;
            // In character order 'C' to 'M' sort below 'N', while 'Z' sorts above it and is
            // treated as northern.
            if (UTMYZone < 'N')
                y -= 10000000.0; //remove 10,000,000 meter offset used for southern hemisphere
            int ZoneNumber;
            ZoneNumber = UTMXZone;
            LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3; //+3 puts origin in middle of zone
            double eccPrimeSquared;
            eccPrimeSquared = (eccSquared) / (1 - eccSquared);

            // M1 is the meridian arc with the scale factor removed; mu1 is the rectifying latitude
            // and phi11 the footpoint latitude in radians whose arc matches y.
            M1 = y / k0;
            mu1 = M1 / (a * (1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256));
            phi11 = mu1 + (3 * e / 2 - 27 * e * e * e / 32) * Math.Sin(2 * mu1) + (21 * e * e / 16 - 55 * e * e * e * e / 32) * Math.Sin(4 * mu1) + (151 * e * e * e / 96) * Math.Sin(6 * mu1);

            N1 = a / Math.Sqrt(1 - eccSquared * Math.Sin(phi11) * Math.Sin(phi11));
            T1 = Math.Tan(phi11) * Math.Tan(phi11);
            C1 = eccPrimeSquared * Math.Cos(phi11) * Math.Cos(phi11);
            R1 = a * (1 - eccSquared) / Math.Pow(1 - eccSquared * Math.Sin(phi11) * Math.Sin(phi11), 1.5);
            // D is the easting offset divided by N1·k0, and both series are powers of it; at D =
            // 0, Lat is phi11 and Long is LongOrigin.
            D = x / (N1 * k0);
            Lat = phi11 - (N1 * Math.Tan(phi11) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 -
            4 * C1 * C1 - 9 * eccPrimeSquared) * D * D * D * D / 24 + (61 + 90 * T1 +
            298 * C1 + 45 * T1 * T1 - 252 * eccPrimeSquared - 3 * C1 * C1) * D * D * D *
                D * D * D / 720);
            Lat = Lat * rad2deg;
            Long = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * eccPrimeSquared + 24 * T1 * T1) * D * D * D * D * D / 120) / Math.Cos(phi11);
            Long = LongOrigin + Long * rad2deg;
        }

        /// <summary>
        /// Bilinear interpolation in jtskdfi, a grid with origin (jx0, jy0), steps jxstp and jystp,
        /// and jnx by jny nodes, indexed [row from y, column from x]. The parameters arrive as (iy,
        /// ix).
        /// </summary>
        private double InterpolDifFi(double iy, double ix)
        {
            int i, j;
            double Ix, Iy;
            // The cell index is clamped to 0..jnx−2 so that i and i+1 both exist. Outside the grid
            // the edge cell is used with Ix beyond 0..1, which extrapolates linearly. At least two
            // nodes are needed on each axis.
            i = (int)Math.Floor((ix - jx0) / jxstp);
            if (i < 0) i = 0;
            if (i > jnx - 2) i = jnx - 2;
            j = (int)Math.Floor((iy - jy0) / jystp);
            if (j < 0) j = 0;
            if (j > jny - 2) j = jny - 2;
            double x1, x2, y1, y2;

            x1 = (i) * jxstp + jx0;
            x2 = (i + 1) * jxstp + jx0;
            y1 = (j) * jystp + jy0;
            y2 = (j + 1) * jystp + jy0;

            // Ix and Iy are fractions across the cell: jx0 = 0, jxstp = 10 and ix = 25 give i = 2,
            // x1 = 20, x2 = 30 and Ix = 0.5.
            Ix = (ix - x1) / (x2 - x1);
            Iy = (iy - y1) / (y2 - y1);

            double z0, z1, z2, z3;

            // The corners run (i,j), (i+1,j), (i+1,j+1), (i,j+1), each weighted by the area
            // opposite it; with Ix = 0.5 and Iy = 0 the result is the mean of z0 and z1.
            z0 = jtskdfi[j, i];
            z1 = jtskdfi[j, i + 1];
            z2 = jtskdfi[j + 1, i + 1];
            z3 = jtskdfi[j + 1, i];

            double fi;
            fi = (1 - Ix) * (1 - Iy) * z0 + Ix * (1 - Iy) * z1 + Ix * Iy * z2 + (1 - Ix) * Iy * z3;

            return fi;
        }


        /// <summary>
        /// Same interpolation and cell selection as InterpolDifFi over the same grid, reading
        /// jtskdla instead.
        /// </summary>
        private double InterpolDifLa(double iy, double ix)
        {
            int i, j;
            double Ix, Iy;
            i = (int)Math.Floor((ix - jx0) / jxstp);
            if (i < 0) i = 0;
            if (i > jnx - 2) i = jnx - 2;
            j = (int)Math.Floor((iy - jy0) / jystp);
            if (j < 0) j = 0;
            if (j > jny - 2) j = jny - 2;
            double x1, x2, y1, y2;
            x1 = (i) * jxstp + jx0;
            x2 = (i + 1) * jxstp + jx0;
            y1 = (j) * jystp + jy0;
            y2 = (j + 1) * jystp + jy0;
            Ix = (ix - x1) / (x2 - x1);
            Iy = (iy - y1) / (y2 - y1);
            double z0, z1, z2, z3;
            z0 = jtskdla[j, i];
            z1 = jtskdla[j, i + 1];
            z2 = jtskdla[j + 1, i + 1];
            z3 = jtskdla[j + 1, i];
            double la;
            la = (1 - Ix) * (1 - Iy) * z0 + Ix * (1 - Iy) * z1 + Ix * Iy * z2 + (1 - Ix) * Iy * z3;
            return la;
        }

        /// <summary>
        /// Same bilinear scheme on a second grid given by sx0, sy0, sxstp, systp, snx and sny,
        /// reading s42dfi; clamping to snx−2 and sny−2 again extrapolates past the edges.
        /// </summary>
        private double InterpolDifFiS(double iy, double ix)
        {
            int i, j;
            double Ix, Iy;
            i = (int)Math.Floor((ix - sx0) / sxstp);
            if (i < 0) i = 0;
            if (i > snx - 2) i = snx - 2;
            j = (int)Math.Floor((iy - sy0) / systp);
            if (j < 0) j = 0;
            if (j > sny - 2) j = sny - 2;
            double x1, x2, y1, y2;

            x1 = (i) * sxstp + sx0;
            x2 = (i + 1) * sxstp + sx0;
            y1 = (j) * systp + sy0;
            y2 = (j + 1) * systp + sy0;

            Ix = (ix - x1) / (x2 - x1);
            Iy = (iy - y1) / (y2 - y1);

            double z0, z1, z2, z3;

            // The table entries are cast to double before weighting.
            z0 = (double)s42dfi[j, i];
            z1 = (double)s42dfi[j, i + 1];
            z2 = (double)s42dfi[j + 1, i + 1];
            z3 = (double)s42dfi[j + 1, i];

            double fi;
            fi = (1 - Ix) * (1 - Iy) * z0 + Ix * (1 - Iy) * z1 + Ix * Iy * z2 + (1 - Ix) * Iy * z3;

            return fi;
        }

        /// <summary>
        /// Counterpart of InterpolDifFiS on the same grid, reading s42dla.
        /// </summary>
        private double InterpolDifLaS(double iy, double ix)
        {
            int i, j;
            double Ix, Iy;
            i = (int)Math.Floor((ix - sx0) / sxstp);
            if (i < 0) i = 0;
            if (i > snx - 2) i = snx - 2;
            j = (int)Math.Floor((iy - sy0) / systp);
            if (j < 0) j = 0;
            if (j > sny - 2) j = sny - 2;
            double x1, x2, y1, y2;
            x1 = (i) * sxstp + sx0;
            x2 = (i + 1) * sxstp + sx0;
            y1 = (j) * systp + sy0;
            y2 = (j + 1) * systp + sy0;
            Ix = (ix - x1) / (x2 - x1);
            Iy = (iy - y1) / (y2 - y1);
            double z0, z1, z2, z3;
            z0 = (double)s42dla[j, i];
            z1 = (double)s42dla[j, i + 1];
            z2 = (double)s42dla[j + 1, i + 1];
            z3 = (double)s42dla[j + 1, i];
            double la;
            la = (1 - Ix) * (1 - Iy) * z0 + Ix * (1 - Iy) * z1 + Ix * Iy * z2 + (1 - Ix) * Iy * z3;
            return la;
        }
    }
}
