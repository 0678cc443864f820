/*
 * Converts one coordinate pair between systems chosen by the codes 1 to 11, which select, in
 * order, the JTSK, JTSK03, GK15, GK1503, GK21, GK2103, UTMU33, UTMU34, BESSEL, KRASOVSKI and WGS84
 * route methods. The public xyfila puts the input into the shared fields xin and yin, runs one
 * route, and copies the shared xout and yout back to the caller. A route typically chains
 * JTSK_to_Bessel or GK_to_Krasovski, a table correction, Helmert shifts through WGS84, the
 * opposite correction and a forward step. The "03" codes skip the correction on their own side.
 * The constructor fills every coefficient and grid before any route can run.
 */
using System;

namespace CorrectionDensity
{
    public partial class Coordsk
    {
        const double FOURTHPI = Math.PI / 4;
        const double deg2rad = Math.PI / 180.0;
        const double rad2deg = 180.0 / Math.PI;
        const double wsec = 4.84813681109536E-06;

        /// <summary>
        /// These counts match the array sizes declared below: jnx (231) and jny (79) are the second
        /// and first dimensions of jtskdla and jtskdfi, and snx (257) and sny (126) are those of
        /// s42dla and s42dfi. If an array size changes, change its count too, or the two will
        /// disagree.
        /// </summary>
        private int jnx;
        private int jny;
        private int snx;
        private int sny;
        /// <summary>
        /// Each of these values is set once in the constructor and never written anywhere else in
        /// this class. The j pair uses the same 0.025 step in both directions, while the s pair
        /// uses 0.025 for sxstp and 0.0168 for systp.
        /// </summary>
        private double jx0;
        private double jy0;
        private double sx0;
        private double sy0;
        private double jxstp;
        private double jystp;
        private double sxstp;
        private double systp;
        /// <summary>
        /// These four fields carry data between xyfila and the routes. xyfila writes xin and yin, a
        /// route reads them, and the route leaves its result in xout and yout. The UTM routes also
        /// use xout and yout as scratch space between two steps. All four are instance fields, so
        /// one instance can run only one conversion at a time, and each call overwrites the result
        /// of the call before it.
        /// </summary>
        private double xin;
        private double xout;
        private double yin;
        private double yout;
        /// <summary>
        /// The first dimension (79) equals jny and the second (231) equals jnx. FillJTSKdla and
        /// FillJTSKdfi fill these arrays from the constructor.
        /// </summary>
        private double[,] jtskdla = new double[79, 231];
        private double[,] jtskdfi = new double[79, 231];
        /// <summary>
        /// The first dimension (126) equals sny and the second (257) equals snx. FillS42dla and
        /// FillS42dfi fill these arrays from the constructor.
        /// </summary>
        private double[,] s42dla = new double[126, 257];
        private double[,] s42dfi = new double[126, 257];
        private double[] koef = new double[36];

        public enum CoordType
        {
            WGS84,
            BESSEL,
            KRASOVSKI
        }
        
        public Coordsk()
        {
            // The constructor assigns every slot from 0 to 35. koef must therefore keep a length
            // of at least 36, or the last assignment throws an IndexOutOfRangeException.
            koef[0] = 78.5;
            koef[1] = 1298039.005;
            koef[2] = 30.28813975277777;
            koef[3] = 24.833340683;
            koef[4] = 1.000597498372;
            koef[5] = 49.45995729333333;
            koef[6] = 10014.1602279;
            koef[7] = -2.4130973;
            koef[8] = 0.0128873;
            koef[9] = 0.0025186;
            koef[10] = -2.5E-06;
            koef[11] = 49.5;
            koef[12] = 6399698.902;
            koef[13] = 0.0067385253;
            koef[14] = 111134.86093;
            koef[15] = -16036.47332;
            koef[16] = 16.8263417;
            koef[17] = -0.0216459;
            koef[18] = 0.0;
            koef[19] = 0.5824200167;
            koef[20] = 0.4236939575;
            koef[21] = -0.1718279784;
            koef[22] = -0.0091319614;
            koef[23] = 0.0047162488;
            koef[24] = 0.0017123248;
            koef[25] = -37.23307837;
            koef[26] = 1.676216752;
            koef[27] = 0.60055964;
            koef[28] = -0.0145486526;
            koef[29] = 0.002806094;
            koef[30] = -0.024065398;
            koef[31] = 9985.8597945;
            koef[32] = 2.4028753;
            koef[33] = -0.0116582;
            koef[34] = -0.0025156;
            koef[35] = -1.1E-06;
            // The grid counts set here must agree with the array sizes in the field declarations:
            // jny by jnx for the JTSK arrays and sny by snx for the S42 arrays.
            jnx = 231;
            jny = 79;
            jx0 = 16.8;
            jy0 = 47.7;
            jxstp = 0.025;
            jystp = 0.025;
            snx = 257;
            sny = 126;
            sx0 = 16.4;
            sy0 = 47.6;
            sxstp = 0.025;
            systp = 0.0168;
            // The four Fill calls come last, so once the constructor returns, an instance is ready
            // for xyfila with no further setup.
            FillJTSKdla();
            FillJTSKdfi();
            FillS42dla();
            FillS42dfi();
        }

        /// <summary>
        /// Converts (a, b) from system code kk to system code ll and returns the new pair in c and
        /// d. If kk equals ll, the method returns at once and c and d keep whatever values the
        /// caller passed in. If kk is unknown, or ll has no matching route, no route runs and c and
        /// d both come back as 0.0. Which input goes to xin depends on the source family, as the
        /// cases below show.
        /// </summary>
        public void xyfila(double a, double b, ref double c, ref double d, int kk, int ll)
        {
            double num = 0.0;
            if (kk == ll)
            {
                return;
            }
            // Clearing xout and yout first means that a pair with no route gives zeros instead of
            // the previous call's result.
            xout = 0.0;
            yout = 0.0;
            switch (kk)
            {
                case 1:
                    {
                        // For JTSK input, the signs are dropped and the larger magnitude always
                        // goes into xin, so the pair can be given in either order and with either
                        // sign. Example: a = -1100000 and b = -600000 give xin = 600000 and yin =
                        // 1100000, and the swap then makes xin = 1100000 and yin = 600000.
                        // Swapping a and b gives the same result.
                        xin = Math.Abs(b);
                        yin = Math.Abs(a);
                        if (yin > xin)
                        {
                            num = xin;
                            xin = yin;
                            yin = num;
                        }
                        switch (ll)
                        {
                            case 2:
                                { JTSK_to_JTSK03(); break; }
                            case 3:
                                { JTSK_to_GK15(); break; }
                            case 4:
                                { JTSK_to_GK1503(); break; }
                            case 5:
                                { JTSK_to_GK21(); break; }
                            case 6:
                                { JTSK_to_GK2103(); break; }
                            case 7:
                                { JTSK_to_UTMU33(); break; }
                            case 8:
                                { JTSK_to_UTMU34(); break; }
                            case 9:
                                { JTSK_to_BESSEL(); break; }
                            case 10:
                                { JTSK_to_KRASOVSKI(); break; }
                            case 11:
                                { JTSK_to_WGS84(); break; }
                        }

                        break;
                    }
                case 2:
                    {
                        // JTSK03 input gets the same treatment as JTSK input: absolute values,
                        // with the larger one in xin.
                        xin = Math.Abs(b);
                        yin = Math.Abs(a);
                        if (yin > xin)
                        {
                            num = xin;
                            xin = yin;
                            yin = num;
                        }
                        switch (ll)
                        {
                            case 1:
                                { JTSK03_to_JTSK(); break; }
                            case 3:
                                { JTSK03_to_GK15(); break; }
                            case 4:
                                { JTSK03_to_GK1503(); break; }
                            case 5:
                                { JTSK03_to_GK21(); break; }
                            case 6:
                                { JTSK03_to_GK2103(); break; }
                            case 7:
                                { JTSK03_to_UTMU33(); break; }
                            case 8:
                                { JTSK03_to_UTMU34(); break; }
                            case 9:
                                { JTSK03_to_BESSEL(); break; }
                            case 10:
                                { JTSK03_to_KRASOVSKI(); break; }
                            case 11:
                                { JTSK03_to_WGS84(); break; }
                        }

                        break;
                    }
                case 3:
                    {
                        // Gauss-Krüger grids take (b, a) unchanged: b becomes xin and a becomes yin,
                        // with no sign or order normalisation. UTM (7 and 8) takes a as the
                        // easting xin and b as the northing yin.
                        xin = b;
                        yin = a;
                        switch (ll)
                        {
                            case 1:
                                { GK15_to_JTSK(); break; }
                            case 2:
                                { GK15_to_JTSK03(); break; }
                            case 4:
                                { GK15_to_GK1503(); break; }
                            case 5:
                                { GK15_to_GK21(); break; }
                            case 6:
                                { GK15_to_GK2103(); break; }
                            case 7:
                                { GK15_to_UTMU33(); break; }
                            case 8:
                                { GK15_to_UTMU34(); break; }
                            case 9:
                                { GK15_to_BESSEL(); break; }
                            case 10:
                                { GK15_to_KRASOVSKI(); break; }
                            case 11:
                                { GK15_to_WGS84(); break; }
                        }

                        break;
                    }
                case 4:
                    {
                        // The GK1503, GK21 and GK2103 cases take their input in the same order as
                        // GK15: b goes to xin and a to yin.
                        xin = b;
                        yin = a;
                        switch (ll)
                        {
                            case 1:
                                { GK1503_to_JTSK(); break; }
                            case 2:
                                { GK1503_to_JTSK03(); break; }
                            case 3:
                                { GK1503_to_GK15(); break; }
                            case 5:
                                { GK1503_to_GK21(); break; }
                            case 6:
                                { GK1503_to_GK2103(); break; }
                            case 7:
                                { GK1503_to_UTMU33(); break; }
                            case 8:
                                { GK1503_to_UTMU34(); break; }
                            case 9:
                                { GK1503_to_BESSEL(); break; }
                            case 10:
                                { GK1503_to_KRASOVSKI(); break; }
                            case 11:
                                { GK1503_to_WGS84(); break; }
                        }

                        break;
                    }
                case 5:
                    {
                        xin = b;
                        yin = a;
                        switch (ll)
                        {
                            case 1:
                                { GK21_to_JTSK(); break; }
                            case 2:
                                { GK21_to_JTSK03(); break; }
                            case 3:
                                { GK21_to_GK15(); break; }
                            case 4:
                                { GK21_to_GK1503(); break; }
                            case 6:
                                { GK21_to_GK2103(); break; }
                            case 7:
                                { GK21_to_UTMU33(); break; }
                            case 8:
                                { GK21_to_UTMU34(); break; }
                            case 9:
                                { GK21_to_BESSEL(); break; }
                            case 10:
                                { GK21_to_KRASOVSKI(); break; }
                            case 11:
                                { GK21_to_WGS84(); break; }
                        }

                        break;
                    }
                case 6:
                    {
                        xin = b;
                        yin = a;
                        switch (ll)
                        {
                            case 1:
                                { GK2103_to_JTSK(); break; }
                            case 2:
                                { GK2103_to_JTSK03(); break; }
                            case 3:
                                { GK2103_to_GK15(); break; }
                            case 4:
                                { GK2103_to_GK1503(); break; }
                            case 5:
                                { GK2103_to_GK21(); break; }
                            case 7:
                                { GK2103_to_UTMU33(); break; }
                            case 8:
                                { GK2103_to_UTMU34(); break; }
                            case 9:
                                { GK2103_to_BESSEL(); break; }
                            case 10:
                                { GK2103_to_KRASOVSKI(); break; }
                            case 11:
                                { GK2103_to_WGS84(); break; }
                        }

                        break;
                    }
                case 7:
                    {
                        // Both UTM cases use the same order: a goes to xin and b to yin.
                        xin = a;
                        yin = b;
                        switch (ll)
                        {
                            case 1:
                                { UTMU33_to_JTSK(); break; }
                            case 2:
                                { UTMU33_to_JTSK03(); break; }
                            case 3:
                                { UTMU33_to_GK15(); break; }
                            case 4:
                                { UTMU33_to_GK1503(); break; }
                            case 5:
                                { UTMU33_to_GK21(); break; }
                            case 6:
                                { UTMU33_to_GK2103(); break; }
                            case 8:
                                { UTMU33_to_UTMU34(); break; }
                            case 9:
                                { UTMU33_to_BESSEL(); break; }
                            case 10:
                                { UTMU33_to_KRASOVSKI(); break; }
                            case 11:
                                { UTMU33_to_WGS84(); break; }
                        }

                        break;
                    }
                case 8:
                    {
                        xin = a;
                        yin = b;
                        switch (ll)
                        {
                            case 1:
                                { UTMU34_to_JTSK(); break; }
                            case 2:
                                { UTMU34_to_JTSK03(); break; }
                            case 3:
                                { UTMU34_to_GK15(); break; }
                            case 4:
                                { UTMU34_to_GK1503(); break; }
                            case 5:
                                { UTMU34_to_GK21(); break; }
                            case 6:
                                { UTMU34_to_GK2103(); break; }
                            case 7:
                                { UTMU34_to_UTMU33(); break; }
                            case 9:
                                { UTMU34_to_BESSEL(); break; }
                            case 10:
                                { UTMU34_to_KRASOVSKI(); break; }
                            case 11:
                                { UTMU34_to_WGS84(); break; }
                        }

                        break;
                    }
                case 9:
                    {
                        // Geographic input is taken in its given order, a as xin and b as yin,
                        // which is the reverse of the Gauss-Krüger cases.
                        xin = a;
                        yin = b;
                        switch (ll)
                        {
                            case 1:
                                { BESSEL_to_JTSK(); break; }
                            case 2:
                                { BESSEL_to_JTSK03(); break; }
                            case 3:
                                { BESSEL_to_GK15(); break; }
                            case 4:
                                { BESSEL_to_GK1503(); break; }
                            case 5:
                                { BESSEL_to_GK21(); break; }
                            case 6:
                                { BESSEL_to_GK2103(); break; }
                            case 7:
                                { BESSEL_to_UTMU33(); break; }
                            case 8:
                                { BESSEL_to_UTMU34(); break; }
                            case 10:
                                { BESSEL_to_KRASOVSKI(); break; }
                            case 11:
                                { BESSEL_to_WGS84(); break; }
                        }

                        break;
                    }
                case 10:
                    {
                        // The KRASOVSKI and WGS84 inputs follow the BESSEL order: a goes to xin
                        // and b to yin.
                        xin = a;
                        yin = b;
                        switch (ll)
                        {
                            case 1:
                                { KRASOVSKI_to_JTSK(); break; }
                            case 2:
                                { KRASOVSKI_to_JTSK03(); break; }
                            case 3:
                                { KRASOVSKI_to_GK15(); break; }
                            case 4:
                                { KRASOVSKI_to_GK1503(); break; }
                            case 5:
                                { KRASOVSKI_to_GK21(); break; }
                            case 6:
                                { KRASOVSKI_to_GK2103(); break; }
                            case 7:
                                { KRASOVSKI_to_UTMU33(); break; }
                            case 8:
                                { KRASOVSKI_to_UTMU34(); break; }
                            case 9:
                                { KRASOVSKI_to_BESSEL(); break; }
                            case 11:
                                { KRASOVSKI_to_WGS84(); break; }
                        }

                        break;
                    }
                case 11:
                    {
                        xin = a;
                        yin = b;
                        switch (ll)
                        {
                            case 1:
                                {
                                    WGS84_to_JTSK();
                                    break;
                                }
                            case 2:
                                {
                                    WGS84_to_JTSK03();
                                    break;
                                }
                            case 3:
                                {
                                    WGS84_to_GK15();
                                    break;
                                }
                            case 4:
                                {
                                    WGS84_to_GK1503();
                                    break;
                                }
                            case 5:
                                {
                                    WGS84_to_GK21();
                                    break;
                                }
                            case 6:
                                {
                                    WGS84_to_GK2103();
                                    break;
                                }
                            case 7:
                                {
                                    WGS84_to_UTMU33();
                                    break;
                                }
                            case 8:
                                {
                                    WGS84_to_UTMU34();
                                    break;
                                }
                            case 9:
                                {
                                    WGS84_to_BESSEL();
                                    break;
                                }
                            case 10:
                                { WGS84_to_KRASOVSKI(); break; }
                        }

                        break;
                    }
            }
            // c always receives xout and d always receives yout. Each route decides which of its
            // own results it puts into xout.
            c = xout;
            d = yout;
            // For the JTSK and JTSK03 targets (ll of 1 or 2), a positive value is negated, while
            // zero and negative values are left as they are. Example: xout = 1100000.5 gives c =
            // -1100000.5. This matches the absolute values taken on JTSK input, so a result can be
            // passed straight back in as input.
            if (ll <= 2)
            {
                if (c > 0.0)
                {
                    c *= -1.0;
                }
                if (d > 0.0)
                {
                    d *= -1.0;
                }
            }
        }

        /// <summary>
        /// Goes through Bessel values. JTSK_to_Bessel returns two values, both table corrections
        /// are added, and Bessel_to_JTSK projects the point back. JTSK03_to_JTSK is the same route
        /// with the corrections subtracted.
        /// </summary>
        private void JTSK_to_JTSK03()
        {
            double num2;
            double num = 0.0;
            double num4 = num;
            double num5 = num;
            double num6 = num;
            JTSK_to_Bessel(xin, yin, ref num6, ref num4);
            // Both corrections are read at the uncorrected point before either one is applied.
            // Applying the first one earlier would move the point at which the second one is read.
            double num7 = InterpolDifFi(num6, num4);
            double num8 = InterpolDifLa(num6, num4);
            num6 += num7;
            num4 += num8;
            num2 = num5 = 0.0;
            Bessel_to_JTSK(num6, num4, ref num5, ref num2);
            // The outputs are crossed: the second result of Bessel_to_JTSK becomes xout and the
            // first becomes yout. Every route in this class that ends in Bessel_to_JTSK does the
            // same.
            xout = num2;
            yout = num5;
        }

        /// <summary>
        /// The chain runs: JTSK to Bessel, add the JTSK table correction, Helmert from Bessel to
        /// WGS84 and then to Krasovski, subtract the S correction, and project into zone 15.
        /// </summary>
        private void JTSK_to_GK15()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num3;
            double num4;
            double num5;
            double wGS84X = num;
            double wGS84Y = num;
            num2 = num;
            num4 = num;
            JTSK_to_Bessel(xin, yin, ref num4, ref num2);
            num5 = InterpolDifFi(num4, num2);
            num3 = InterpolDifLa(num4, num2);
            num4 += num5;
            num2 += num3;
            // num2, the value corrected by InterpolDifLa, goes into the Helmert slot ahead of
            // num4. This is the reverse of the order JTSK_to_Bessel returns them in. The second
            // Helmert call writes its results back in that same order, which keeps the pair in
            // line for InterpolDifFiS(num4, num2).
            Helmert(num2, num4, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            Helmert(wGS84X, wGS84Y, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num2, ref num4);
            num5 = InterpolDifFiS(num4, num2);
            num3 = InterpolDifLaS(num4, num2);
            // The S correction subtracted here is the one GK15_to_JTSK adds after GK_to_Krasovski,
            // so the two routes mirror each other.
            num4 -= num5;
            num2 -= num3;
            num3 = num5 = 0.0;
            // The second result of Krasovski_to_GK becomes xout. Every route in this class that
            // ends in Krasovski_to_GK does the same.
            Krasovski_to_GK(num4, num2, ref num5, ref num3, zone1);
            xout = num3;
            yout = num5;
        }

        /// <summary>
        /// This is the JTSK_to_GK15 chain without the S subtraction. Leaving out that step is the
        /// only thing that separates an "03" GK target from its plain counterpart.
        /// </summary>
        private void JTSK_to_GK1503()
        {
            int zone = 15;
            double num;
            double num2;
            double x = 0.0;
            double y = 0.0;
            JTSK_to_Bessel(xin, yin, ref x, ref y);
            double num5;
            double num7;
            double num9 = InterpolDifFi(x, y);
            double num10 = InterpolDifLa(x, y);
            x += num9;
            y += num10;
            num5 = num7 = 0.0;
            // Despite their names, y holds the value corrected by InterpolDifLa and x holds the
            // one corrected by InterpolDifFi. Passing (y, x) therefore keeps the same order as the
            // other Helmert calls, and the second Helmert call writes back into y and x in that
            // order.
            Helmert(y, x, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref num7, ref num5);
            Helmert(num7, num5, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref y, ref x);
            num = num2 = 0.0;
            Krasovski_to_GK(x, y, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This is the same as JTSK_to_GK15, except that zone 21 is passed to Krasovski_to_GK.
        /// </summary>
        private void JTSK_to_GK21()
        {
            int zone1 = 21;
            double num = 0.0;
            double num2;
            double num3;
            double num4 = num2 = num3 = 0.0;
            double num5 = num4 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num5, ref num3);
            double num6 = InterpolDifFi(num5, num3);
            double num7 = InterpolDifLa(num5, num3);
            num5 += num6;
            num3 += num7;
            Helmert(num3, num5, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref num4, ref num2);
            Helmert(num4, num2, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num3, ref num5);
            num6 = InterpolDifFiS(num5, num3);
            num7 = InterpolDifLaS(num5, num3);
            num5 -= num6;
            num3 -= num7;
            num = num6 = 0.0;
            Krasovski_to_GK(num5, num3, ref num6, ref num, zone1);
            xout = num;
            yout = num6;
        }

        /// <summary>
        /// This is the same as JTSK_to_GK1503, except that the point is projected into zone 21.
        /// </summary>
        private void JTSK_to_GK2103()
        {
            int zone = 21;
            double num;
            double num2;
            double x = 0.0;
            double y = 0.0;
            JTSK_to_Bessel(xin, yin, ref x, ref y);
            double num5;
            double num7;
            double num9 = InterpolDifFi(x, y);
            double num10 = InterpolDifLa(x, y);
            x += num9;
            y += num10;
            num5 = num7 = 0.0;
            Helmert(y, x, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref num7, ref num5);
            Helmert(num7, num5, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref y, ref x);
            num = num2 = 0.0;
            Krasovski_to_GK(x, y, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// JTSK_to_WGS84 runs first and leaves the WGS84 values in xout and yout. Those values are
        /// then passed to LatLonToUtmWGS84 as (yout, xout), the reverse of how they were written.
        /// Zone 33 and the letter 'U' are set before the call and passed by reference, and the UTM
        /// results replace xout and yout.
        /// </summary>
        private void JTSK_to_UTMU33()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            JTSK_to_WGS84();
            zone = 33;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This is the same as JTSK_to_UTMU33, but with zone 34.
        /// </summary>
        private void JTSK_to_UTMU34()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            JTSK_to_WGS84();
            int num = 34;
            zone = num;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// The national correction is added, as on the Krasovski and WGS84 routes, so the Bessel
        /// output is in the same frame as JTSK03_to_BESSEL and GK15_to_BESSEL.
        /// </summary>
        private void JTSK_to_BESSEL()
        {
            double num;
            double num3 = num = 0.0;
            JTSK_to_Bessel(xin, yin, ref num, ref num3);
            double num6 = InterpolDifFi(num, num3);
            double num7 = InterpolDifLa(num, num3);
            num += num6;
            num3 += num7;
            // The value corrected by InterpolDifLa goes to xout and the one corrected by
            // InterpolDifFi goes to yout. Every route in this class with a Bessel, Krasovski or
            // WGS84 target returns its result in this order.
            xout = num3;
            yout = num;
        }

        /// <summary>
        /// This follows JTSK_to_GK1503 as far as the Krasovski values, then returns them with no S
        /// correction and no projection.
        /// </summary>
        private void JTSK_to_KRASOVSKI()
        {
            double num;
            double num2;
            double wGS84X1 = 0.0;
            double wGS84Y1 = num2 = num = 0.0;
            double num6;
            double num7;
            JTSK_to_Bessel(xin, yin, ref num2, ref num);
            num6 = InterpolDifFi(num2, num);
            num7 = InterpolDifLa(num2, num);
            num2 += num6;
            num += num7;
            // wGS84Y1 receives the first Helmert result and wGS84X1 the second, which does not
            // match their names. Only the argument positions matter, and the second call passes
            // them back in the same order.
            Helmert(num, num2, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84Y1, ref wGS84X1);
            Helmert(wGS84Y1, wGS84X1, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num, ref num2);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This applies the same correction as JTSK_to_BESSEL, followed by a single Helmert shift
        /// from Bessel to WGS84. Both JTSK UTM routes start from this method.
        /// </summary>
        private void JTSK_to_WGS84()
        {
            double num;
            double num2;
            double wGS84X;
            double wGS84Y;
            num = num2 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num2, ref num);
            double num6 = InterpolDifFi(num2, num);
            double num7 = InterpolDifLa(num2, num);
            num2 += num6;
            num += num7;
            wGS84X = wGS84Y = 0.0;
            Helmert(num, num2, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This reverses JTSK_to_JTSK03 by subtracting the two corrections instead of adding them.
        /// The corrections are read at the point derived from the JTSK03 input, so they match the
        /// values JTSK_to_JTSK03 added only where the correction changes little between the two
        /// points.
        /// </summary>
        private void JTSK03_to_JTSK()
        {
            double num2;
            double num = 0.0;
            double num4 = num;
            double num5 = num;
            double num6 = num;
            JTSK_to_Bessel(xin, yin, ref num6, ref num4);
            double num7 = InterpolDifFi(num6, num4);
            double num8 = InterpolDifLa(num6, num4);
            num6 -= num7;
            num4 -= num8;
            num2 = num5 = 0.0;
            Bessel_to_JTSK(num6, num4, ref num5, ref num2);
            xout = num2;
            yout = num5;
        }

        /// <summary>
        /// No JTSK table correction is applied to JTSK03 input. Apart from that, the chain matches
        /// JTSK_to_GK15, including the S subtraction before the zone-15 projection.
        /// </summary>
        private void JTSK03_to_GK15()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num3;
            double num4;
            double num5;
            double wGS84X = num;
            double wGS84Y = num;
            num2 = num;
            num4 = num;
            JTSK_to_Bessel(xin, yin, ref num4, ref num2);
            Helmert(num2, num4, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            Helmert(wGS84X, wGS84Y, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num2, ref num4);
            num5 = InterpolDifFiS(num4, num2);
            num3 = InterpolDifLaS(num4, num2);
            num4 -= num5;
            num2 -= num3;
            // wGS84X is no longer needed for the Helmert values at this point, so it is reused to
            // receive the projected value that becomes xout.
            wGS84X = num5 = 0.0;
            Krasovski_to_GK(num4, num2, ref num5, ref wGS84X, zone1);
            xout = wGS84X;
            yout = num5;
        }

        /// <summary>
        /// Neither correction is applied. The route runs only JTSK_to_Bessel, the two Helmert
        /// shifts and the zone-15 projection.
        /// </summary>
        private void JTSK03_to_GK1503()
        {
            int zone = 15;
            double num = 0.0;
            double num2;
            double num3;
            double num4 = num2 = 0.0;
            double num5 = num3 = 0.0;
            double num6 = num4 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num6, ref num4);
            // num4, the second result of JTSK_to_Bessel, is passed first, which keeps the same
            // slot order as the routes that apply corrections.
            Helmert(num4, num6, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref num3, ref num5);
            Helmert(num3, num5, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num4, ref num6);
            Krasovski_to_GK(num6, num4, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This is the same as JTSK03_to_GK15, but the point is projected into zone 21.
        /// </summary>
        private void JTSK03_to_GK21()
        {
            int zone1 = 21;
            double num = 0.0;
            double num2;
            double num3;
            double num4;
            double num5;
            double wGS84X = num;
            double wGS84Y = num;
            num2 = num;
            num4 = num;
            JTSK_to_Bessel(xin, yin, ref num4, ref num2);
            Helmert(num2, num4, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            Helmert(wGS84X, wGS84Y, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num2, ref num4);
            num5 = InterpolDifFiS(num4, num2);
            num3 = InterpolDifLaS(num4, num2);
            num4 -= num5;
            num2 -= num3;
            wGS84X = num5 = 0.0;
            Krasovski_to_GK(num4, num2, ref num5, ref wGS84X, zone1);
            xout = wGS84X;
            yout = num5;
        }

        /// <summary>
        /// This is the same as JTSK03_to_GK1503, but with zone 21.
        /// </summary>
        private void JTSK03_to_GK2103()
        {
            int zone = 21;
            double num = 0.0;
            double num2;
            double num3;
            double num4 = num2 = 0.0;
            double num5 = num3 = 0.0;
            double num6 = num4 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num6, ref num4);
            Helmert(num4, num6, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref num3, ref num5);
            Helmert(num3, num5, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num4, ref num6);
            Krasovski_to_GK(num6, num4, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This starts from JTSK03_to_WGS84, then hands the result to LatLonToUtmWGS84 reversed, as
        /// (yout, xout), with zone 33 and letter 'U'.
        /// </summary>
        private void JTSK03_to_UTMU33()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            JTSK03_to_WGS84();
            zone = 33;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This is the same as JTSK03_to_UTMU33, but with zone 34.
        /// </summary>
        private void JTSK03_to_UTMU34()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            JTSK03_to_WGS84();
            int num = 34;
            zone = num;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// The Bessel values are returned straight from JTSK_to_Bessel, with the second result in
        /// xout and the first in yout.
        /// </summary>
        private void JTSK03_to_BESSEL()
        {
            double num = 0.0;
            double num2 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num, ref num2);
            xout = num2;
            yout = num;
        }

        /// <summary>
        /// The Bessel values pass through WGS84 to Krasovski, with no correction on either side.
        /// </summary>
        private void JTSK03_to_KRASOVSKI()
        {
            double num = 0.0;
            double num2 = 0.0;
            JTSK_to_Bessel(xin, yin, ref num, ref num2);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num2, num, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84Y, ref wGS84X);
            Helmert(wGS84Y, wGS84X, Coordsk.CoordType.WGS84, Coordsk.CoordType.KRASOVSKI, ref num2, ref num);
            xout = num2;
            yout = num;
        }

        /// <summary>
        /// This is a single Helmert shift from the uncorrected Bessel values. Both JTSK03 UTM
        /// routes start from this method.
        /// </summary>
        private void JTSK03_to_WGS84()
        {
            double num = 0.0;
            double num2 = num = 0.0;
            JTSK_to_Bessel(xin, yin, ref num, ref num2);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num2, num, Coordsk.CoordType.BESSEL, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This reverses JTSK_to_GK15. It undoes zone 15, adds the S correction, runs Helmert from
        /// Krasovski through WGS84 to Bessel, subtracts the JTSK table correction, and finishes
        /// with Bessel_to_JTSK.
        /// </summary>
        private void GK15_to_JTSK()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num4;
            double num5;
            double wGS84X = num;
            double wGS84Y = num;
            num2 = num;
            num4 = num;
            GK_to_Krasovski(xin, yin, ref num4, ref num2, zone1);
            // Both S corrections are read at the uncorrected Krasovski point before either one is
            // added.
            double num10 = InterpolDifFiS(num4, num2);
            double num11 = InterpolDifLaS(num4, num2);
            num4 += num10;
            num2 += num11;
            Helmert(num2, num4, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            Helmert(wGS84X, wGS84Y, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num2, ref num4);
            // num10 and num11 are reused for the JTSK table lookups, which are now read at the
            // Bessel point that the Helmert steps produced.
            num10 = InterpolDifFi(num4, num2);
            num11 = InterpolDifLa(num4, num2);
            num4 -= num10;
            num2 -= num11;
            // wGS84X is reused to receive the second result of Bessel_to_JTSK, which becomes xout.
            wGS84X = num5 = 0.0;
            Bessel_to_JTSK(num4, num2, ref num5, ref wGS84X);
            xout = wGS84X;
            yout = num5;
        }

        /// <summary>
        /// This is GK15_to_JTSK without the final JTSK table subtraction, because the target is an
        /// "03" code.
        /// </summary>
        private void GK15_to_JTSK03()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num4;
            double num5;
            double wGS84X = num;
            double wGS84Y = num;
            num2 = num;
            num4 = num;
            GK_to_Krasovski(xin, yin, ref num4, ref num2, zone1);
            double num10 = InterpolDifFiS(num4, num2);
            double num11 = InterpolDifLaS(num4, num2);
            num4 += num10;
            num2 += num11;
            Helmert(num2, num4, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            Helmert(wGS84X, wGS84Y, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num2, ref num4);
            wGS84X = num5 = 0.0;
            Bessel_to_JTSK(num4, num2, ref num5, ref wGS84X);
            xout = wGS84X;
            yout = num5;
        }

        /// <summary>
        /// This stays on Krasovski values: it undoes zone 15, adds the S correction, and projects
        /// into zone 15 again. No Helmert step is needed, because both ends go through the
        /// Krasovski methods with the same zone.
        /// </summary>
        private void GK15_to_GK1503()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num3 = num;
            double num4;
            double num5 = num;
            num2 = num;
            num4 = num;
            GK_to_Krasovski(xin, yin, ref num4, ref num2, zone1);
            double num10 = InterpolDifFiS(num4, num2);
            double num11 = InterpolDifLaS(num4, num2);
            num4 += num10;
            num2 += num11;
            Krasovski_to_GK(num4, num2, ref num3, ref num5, zone1);
            xout = num5;
            yout = num3;
        }

        /// <summary>
        /// This is a plain zone change. The Krasovski point from zone 15 is projected into zone 21
        /// with no correction, because neither end is an "03" code. zone is reassigned between the
        /// two calls, so the calls must stay in this order.
        /// </summary>
        private void GK15_to_GK21()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            zone = 21;
            Krasovski_to_GK(num3, num4, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This is a zone change from 15 to 21 with the S correction added, because only the target
        /// is an "03" code.
        /// </summary>
        private void GK15_to_GK2103()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            double num5 = InterpolDifFiS(num3, num4);
            double num6 = InterpolDifLaS(num3, num4);
            num3 += num5;
            num4 += num6;
            zone = 21;
            Krasovski_to_GK(num3, num4, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This runs GK15_to_WGS84 first, then hands the result to LatLonToUtmWGS84 reversed, as
        /// (yout, xout), with zone 33 and letter 'U'.
        /// </summary>
        private void GK15_to_UTMU33()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            GK15_to_WGS84();
            zone = 33;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This is the same as GK15_to_UTMU33, but with zone 34.
        /// </summary>
        private void GK15_to_UTMU34()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            GK15_to_WGS84();
            int num = 34;
            zone = num;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This adds the S correction, then applies two Helmert shifts from Krasovski through WGS84
        /// to Bessel. No JTSK table correction follows, so the result is consistent with
        /// JTSK03_to_BESSEL.
        /// </summary>
        private void GK15_to_BESSEL()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            GK_to_Krasovski(xin, yin, ref num, ref num2, zone);
            double num3 = InterpolDifFiS(num, num2);
            double num4 = InterpolDifLaS(num, num2);
            num += num3;
            num2 += num4;
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            // num2 goes first and wGS84Y receives the first Helmert result, which does not match
            // its name. The second call passes the pair on in the same slot order.
            Helmert(num2, num, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84Y, ref wGS84X);
            Helmert(wGS84Y, wGS84X, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num2, ref num);
            xout = num2;
            yout = num;
        }

        /// <summary>
        /// The S42 correction is added to the inverse projection, as on the WGS84 and Bessel
        /// routes.
        /// </summary>
        private void GK15_to_KRASOVSKI()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            GK_to_Krasovski(xin, yin, ref num, ref num2, zone);
            double num3 = InterpolDifFiS(num, num2);
            double num4 = InterpolDifLaS(num, num2);
            num += num3;
            num2 += num4;
            xout = num2;
            yout = num;
        }

        /// <summary>
        /// This is GK15_to_KRASOVSKI followed by a single Helmert shift to WGS84. Both GK15 UTM
        /// routes start from this method.
        /// </summary>
        private void GK15_to_WGS84()
        {
            int zone = 15;
            double num;
            double num2;
            num = num2 = 0.0;
            GK_to_Krasovski(xin, yin, ref num, ref num2, zone);
            double num3 = InterpolDifFiS(num, num2);
            double num4 = InterpolDifLaS(num, num2);
            num += num3;
            num2 += num4;
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num2, num, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// No S correction is applied to GK1503 input. The route runs Helmert through WGS84 to
        /// Bessel, subtracts the JTSK table correction, and then calls Bessel_to_JTSK.
        /// </summary>
        private void GK1503_to_JTSK()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            // num4, the second result of GK_to_Krasovski, is passed first. This puts it in the
            // same slot order as the other Helmert calls, so that InterpolDifFi(num3, num4) gets
            // the pair the right way round.
            Helmert(num4, num3, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84Y, ref wGS84X);
            Helmert(wGS84Y, wGS84X, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num4, ref num3);
            double num5 = InterpolDifFi(num3, num4);
            double num6 = InterpolDifLa(num3, num4);
            num3 -= num5;
            num4 -= num6;
            Bessel_to_JTSK(num3, num4, ref num2, ref num);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// Both "03" frames are linked without a table correction, as in GK2103_to_JTSK03.
        /// </summary>
        private void GK1503_to_JTSK03()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num4, num3, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84Y, ref wGS84X);
            Helmert(wGS84Y, wGS84X, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num4, ref num3);
            Bessel_to_JTSK(num3, num4, ref num2, ref num);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This reverses GK15_to_GK1503. The S correction is subtracted instead of added, and zone
        /// 15 is used at both ends.
        /// </summary>
        private void GK1503_to_GK15()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num3 = num;
            double num4;
            double num5 = num;
            num2 = num;
            num4 = num;
            GK_to_Krasovski(xin, yin, ref num4, ref num2, zone1);
            double num10 = InterpolDifFiS(num4, num2);
            double num11 = InterpolDifLaS(num4, num2);
            num4 -= num10;
            num2 -= num11;
            Krasovski_to_GK(num4, num2, ref num3, ref num5, zone1);
            xout = num5;
            yout = num3;
        }

        /// <summary>
        /// This works like GK1503_to_GK15, but zone1 is set to 21 before the forward projection, so
        /// the result lands in zone 21.
        /// </summary>
        private void GK1503_to_GK21()
        {
            int zone1 = 15;
            double num = 0.0;
            double num2;
            double num3 = num;
            double num4;
            double num5 = num;
            num2 = num;
            num4 = num;
            GK_to_Krasovski(xin, yin, ref num4, ref num2, zone1);
            double num10 = InterpolDifFiS(num4, num2);
            double num11 = InterpolDifLaS(num4, num2);
            num4 -= num10;
            num2 -= num11;
            zone1 = 21;
            Krasovski_to_GK(num4, num2, ref num3, ref num5, zone1);
            xout = num5;
            yout = num3;
        }

        /// <summary>
        /// This is a zone change from 15 to 21 between two "03" codes, so no correction is applied.
        /// </summary>
        private void GK1503_to_GK2103()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            zone = 21;
            Krasovski_to_GK(num3, num4, ref num2, ref num, zone);
            xout = num;
            yout = num2;
        }

        /// <summary>
        /// This starts from GK1503_to_WGS84, then passes (yout, xout) to LatLonToUtmWGS84 with zone
        /// 33 and letter 'U'.
        /// </summary>
        private void GK1503_to_UTMU33()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            GK1503_to_WGS84();
            zone = 33;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This is the same as GK1503_to_UTMU33, but with zone 34.
        /// </summary>
        private void GK1503_to_UTMU34()
        {
            int zone;
            char zone1;
            double wGS84X = 0.0;
            double wGS84Y = 0.0;
            GK1503_to_WGS84();
            int num = 34;
            zone = num;
            zone1 = 'U';
            LatLonToUtmWGS84(ref zone, ref zone1, ref wGS84X, ref wGS84Y, yout, xout);
            xout = wGS84X;
            yout = wGS84Y;
        }

        /// <summary>
        /// This undoes zone 15, then applies two Helmert shifts with no correction on either side.
        /// The second result of GK_to_Krasovski goes first and ends up in xout.
        /// </summary>
        private void GK1503_to_BESSEL()
        {
            int zone = 15;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num4, num3, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84Y, ref wGS84X);
            Helmert(wGS84Y, wGS84X, Coordsk.CoordType.WGS84, Coordsk.CoordType.BESSEL, ref num4, ref num3);
            xout = num4;
            yout = num3;
        }

        /// <summary>
        /// This is only the inverse zone-15 step. The second result goes to xout, in the same order
        /// as the other geographic targets.
        /// </summary>
        private void GK1503_to_KRASOVSKI()
        {
            int zone = 15;
            double num3;
            double num4;
            num3 = num4 = 0.0;
            GK_to_Krasovski(xin, yin, ref num3, ref num4, zone);
            xout = num4;
            yout = num3;
        }

        /// <summary>
        /// This is GK1503_to_KRASOVSKI followed by a single Helmert shift. Both GK1503 UTM routes
        /// start from this method.
        /// </summary>
        private void GK1503_to_WGS84()
        {
            int zone = 15;
            double num = 0.0;
            double num2 = 0.0;
            GK_to_Krasovski(xin, yin, ref num, ref num2, zone);
            double wGS84X;
            double wGS84Y;
            wGS84X = wGS84Y = 0.0;
            Helmert(num2, num, Coordsk.CoordType.KRASOVSKI, Coordsk.CoordType.WGS84, ref wGS84X, ref wGS84Y);
            xout = wGS84X;
            yout = wGS84Y;
        }
    }
}
