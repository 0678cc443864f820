/*
 * Converts a single point, read from the shared fields xin and yin, from GK zone 21 (plain or 03),
 * UTM 33U or 34U, Bessel, Krasovski or WGS84 into another of these or into GK zone 15 (plain or
 * 03), JTSK or JTSK03, and writes the result to xout and yout. Each route is a chain of shared
 * steps: GK_to_Krasovski and Krasovski_to_GK for the GK grids, two Helmert calls through WGS84 for
 * every Krasovski–Bessel step, UtmToLatLonWGS84 and LatLonToUtmWGS84 for UTM, and Bessel_to_JTSK
 * for the plane. Plain and 03 variants differ by table shifts: InterpolDifFiS/LaS on the Krasovski
 * side and InterpolDifFi/La on the Bessel side. Routes also reuse each other through the fields:
 * UTM inputs overwrite xin and yin with WGS84 values before calling a WGS84_to_ method, and UTM
 * outputs read the xout and yout left by a _to_WGS84 method. JTSK_to_Bessel and Bessel_to_JTSK
 * hold the inverse and forward plane projection, with geographic angles in degrees.
 */
using System;

namespace CorrectionDensity
{
    public partial class Coordsk
    {
        /// <summary>
        /// Chain from GK zone 21 to JTSK: inverse GK to Krasovski, add the S shift, Helmert
        /// Krasovski to WGS84 to Bessel, subtract the Bessel shift, then project. Compared with
        /// GK21_to_JTSK03, the only extra step is the InterpolDifFi/La subtraction.
        /// </summary>
        private void GK21_to_JTSK()
        {
            var zone = 21;
            // C# requires every variable passed by ref to be definitely assigned, so fi, c_local,
            // pomx and pomy are all zeroed through y_local before the calls fill them.
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            // GK_to_Krasovski fills fi and c_local. The lookups below take them as (fi, c_local),
            // but Helmert takes c_local first and returns it into the variable named lon.
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            // Both shifts are looked up at the same uncorrected (fi, c_local) before either is
            // applied. Applying difFiS first would move the point used for the second lookup.
            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            // Adding the S shift moves the GK21 result into the frame the 03 routes use. The
            // GK2103 routes skip this step, and routes that go the other way subtract it.
            fi += difFiS;
            c_local += difLaS;
            double lat;
            var lon = lat = 0.0;
            // Krasovski and Bessel are never linked directly. The point goes Krasovski to WGS84
            // into lon and lat, then WGS84 to Bessel back into the same c_local and fi.
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref lon, ref lat);
            Helmert(lon, lat, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            // The Bessel-side shift is taken at the Bessel position and subtracted. The JTSK03
            // routes leave this step out.
            var difFi = InterpolDifFi(fi, c_local);
            var difLa = InterpolDifLa(fi, c_local);
            fi -= difFi;
            c_local -= difLa;

            // Bessel_to_JTSK reads its angles as degrees and returns x = ρ·cos U into pomx and y =
            // ρ·sin U into pomy.
            Bessel_to_JTSK(fi, c_local, ref pomx, ref pomy);
            // The pair is stored crossed: xout receives the projection's y and yout its x. The
            // same crossing appears on every route here that ends in Bessel_to_JTSK or
            // Krasovski_to_GK.
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Same chain as GK21_to_JTSK up to Bessel, but the Bessel position is projected without
        /// the InterpolDifFi/La subtraction. The JTSK03 routes from WGS84, Krasovski and Bessel
        /// also skip that subtraction.
        /// </summary>
        private void GK21_to_JTSK03()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            // The S shift is still added because the input is plain GK21; only the output-side
            // Bessel shift is dropped for JTSK03.
            fi += difFiS;
            c_local += difLaS;
            double lat;
            var lon = lat = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref lon, ref lat);
            Helmert(lon, lat, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            Bessel_to_JTSK(fi, c_local, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Re-zones from GK 21 to GK 15 through Krasovski geographic coordinates with no table
        /// shift, since both ends are plain frames. GK2103_to_GK1503 has the same shape for the 03
        /// pair.
        /// </summary>
        private void GK21_to_GK15()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            // zone is reused as the output zone for Krasovski_to_GK; the value 21 was needed only
            // by GK_to_Krasovski above.
            zone = 15;
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Crosses from the plain GK21 frame to the 03 GK15 frame, so the S shift is added between
        /// the inverse and forward GK steps. GK2103_to_GK15 goes the reverse way and subtracts it.
        /// </summary>
        private void GK21_to_GK1503()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi += difFiS;
            c_local += difLaS;
            zone = 15;
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Keeps zone 21 on both sides, so the only change to the point is the added S shift
        /// carried through the GK projection. GK2103_to_GK21 subtracts a shift looked up at the 03
        /// position, so the two round-trip only up to that difference in lookup position.
        /// </summary>
        private void GK21_to_GK2103()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi += difFiS;
            c_local += difLaS;
            // zone still holds 21 here, so the forward projection uses the same zone as the
            // inverse one.
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Runs GK21_to_WGS84 first, which leaves the WGS84 pair in xout and yout. Those fields are
        /// then read back as LatLonToUtmWGS84's inputs, yout before xout, and overwritten only
        /// afterwards, so the order of the calls must stay as it is.
        /// </summary>
        private void GK21_to_UTMU33()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            GK21_to_WGS84();
            // Zone 33 and band 'U' are passed by ref, so LatLonToUtmWGS84 may change them, but
            // neither is read after the call.
            zoneout = 33;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            // The first UTM output, named outy, goes to xout and the second to yout. That is the
            // same slot order WGS84_to_UTMU33 and UTMU33_to_UTMU34 use.
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Same flow as GK21_to_UTMU33, with zone 34 requested instead of 33.
        /// </summary>
        private void GK21_to_UTMU34()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            GK21_to_WGS84();
            zoneout = 34;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Returns Bessel geographic coordinates with xout from c_local and yout from fi, not
        /// crossed. No InterpolDifFi/La step is applied, so this is the Bessel point GK21_to_JTSK03
        /// projects.
        /// </summary>
        private void GK21_to_BESSEL()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi += difFiS;
            c_local += difLaS;
            double pomy, pomx;
            pomy = pomx = 0.0;
            // pomy and pomx are only scratch for the WGS84 pair. Helmert's first output is the
            // value the next call takes first.
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref pomy, ref pomx);
            Helmert(pomy, pomx, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// Applies the S shift after the inverse GK step, which places the Krasovski output in the
        /// frame KRASOVSKI_to_GK1503 accepts without correction.
        /// </summary>
        private void GK21_to_KRASOVSKI()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi += difFiS;
            c_local += difLaS;
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// Shared first stage of GK21_to_UTMU33 and GK21_to_UTMU34. Both rely on it leaving
        /// Helmert's first output in xout and the second in yout.
        /// </summary>
        private void GK21_to_WGS84()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi += difFiS;
            c_local += difLaS;
            double pomy, pomx;
            pomy = pomx = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref pomy, ref pomx);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Like GK21_to_JTSK without the S shift, because the input is already in the 03 frame. The
        /// Bessel-side shift is still subtracted to reach plain JTSK.
        /// </summary>
        private void GK2103_to_JTSK()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            // difFi and difLa are declared here but read only after the Helmert calls, at the
            // Bessel position.
            double difFi, difLa;
            double lat;
            var lon = lat = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref lon, ref lat);
            Helmert(lon, lat, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            difFi = InterpolDifFi(fi, c_local);
            difLa = InterpolDifLa(fi, c_local);
            fi -= difFi;
            c_local -= difLa;

            Bessel_to_JTSK(fi, c_local, ref pomx, ref pomy);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Uses no table shift at all: GK2103 input and JTSK03 output are both 03 frames, so the
        /// chain is inverse GK, two Helmert steps and the projection.
        /// </summary>
        private void GK2103_to_JTSK03()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            double lat;
            var lon = lat = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref lon, ref lat);
            Helmert(lon, lat, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            Bessel_to_JTSK(fi, c_local, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Leaves the 03 frame, so the S shift is subtracted, the opposite sign to GK21_to_GK1503.
        /// </summary>
        private void GK2103_to_GK15()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            // The shift is looked up at the 03 position returned by GK_to_Krasovski, not at the
            // plain position it produces.
            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi -= difFiS;
            c_local -= difLaS;
            zone = 15;
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Both ends are 03 frames, so only the zone changes, from 21 to 15.
        /// </summary>
        private void GK2103_to_GK1503()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            zone = 15;
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Inverse direction of GK21_to_GK2103: the S shift is subtracted and the point is
        /// projected back into zone 21.
        /// </summary>
        private void GK2103_to_GK21()
        {
            var zone = 21;
            var y_local = 0.0;
            double pomy;
            var pomx = y_local;
            pomy = y_local;
            double fi;
            var c_local = y_local;
            fi = y_local;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi -= difFiS;
            c_local -= difLaS;
            // zone still holds 21, so the point returns to the same zone after the shift.
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// WGS84 comes from GK2103_to_WGS84, which applies no S shift, then the xout and yout it
        /// leaves are re-read as UTM input.
        /// </summary>
        private void GK2103_to_UTMU33()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            GK2103_to_WGS84();
            zoneout = 33;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Same flow as GK2103_to_UTMU33, with zone 34 requested.
        /// </summary>
        private void GK2103_to_UTMU34()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            GK2103_to_WGS84();
            zoneout = 34;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }


        /// <summary>
        /// No S shift and no Bessel shift: the result is the Bessel point GK2103_to_JTSK03
        /// projects.
        /// </summary>
        private void GK2103_to_BESSEL()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            double pomy, pomx;
            pomy = pomx = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref pomy, ref pomx);
            Helmert(pomy, pomx, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// Only the inverse GK step; xout gets c_local and yout fi, in the same order as
        /// GK21_to_KRASOVSKI.
        /// </summary>
        private void GK2103_to_KRASOVSKI()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// Shared first stage of the GK2103 UTM routes, which read the xout and yout it leaves.
        /// </summary>
        private void GK2103_to_WGS84()
        {
            var zone = 21;
            double fi;
            double c_local;
            fi = c_local = 0.0;
            GK_to_Krasovski(xin, yin, ref fi, ref c_local, zone);
            double pomy, pomx;
            pomy = pomx = 0.0;
            Helmert(c_local, fi, CoordType.KRASOVSKI, CoordType.WGS84, ref pomy, ref pomx);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Converts the UTM 33U input to WGS84 and writes it back over xin and yin, because
        /// WGS84_to_JTSK reads those fields. After the call, xin and yin no longer hold the UTM
        /// input.
        /// </summary>
        private void UTMU33_to_JTSK()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            // The second output of UtmToLatLonWGS84 goes to xin and the first to yin, matching
            // UTMU33_to_WGS84, which puts the second output in xout.
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_JTSK();
        }

        /// <summary>
        /// WGS84_to_JTSK03 applies no table shift, so this route is one UTM inversion, one Helmert
        /// step and the projection.
        /// </summary>
        private void UTMU33_to_JTSK03()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_JTSK03();
        }

        /// <summary>
        /// Inside WGS84_to_GK15, the handed-over point goes through Helmert to Krasovski and has
        /// the S shift subtracted before zone 15 projection.
        /// </summary>
        private void UTMU33_to_GK15()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK15();
        }

        /// <summary>
        /// WGS84_to_GK1503 applies no S shift, so the result stays in the 03 frame.
        /// </summary>
        private void UTMU33_to_GK1503()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK1503();
        }

        /// <summary>
        /// Same hand-over as UTMU33_to_GK15; the called route subtracts the S shift and projects
        /// into zone 21.
        /// </summary>
        private void UTMU33_to_GK21()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK21();
        }

        /// <summary>
        /// The 03 target takes no S shift in WGS84_to_GK2103.
        /// </summary>
        private void UTMU33_to_GK2103()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK2103();
        }

        /// <summary>
        /// Stays in WGS84 between the two UTM steps. The intermediate geographic pair is also left
        /// in xin and yin.
        /// </summary>
        private void UTMU33_to_UTMU34()
        {
            int zonein, zoneout;
            char latBandin;
            double outx = 0.0, outy = 0.0, pomy = 0.0, pomx = 0.0;
            zonein = 33;
            zoneout = 34;
            latBandin = 'U';
            // Outputs land in pomy then pomx, so xin = pomx takes the second output, exactly as
            // xin = pomy does in the other UTM input methods.
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomy, ref pomx);
            xin = pomx;
            yin = pomy;
            // latBandin is passed by ref as the output band: it enters as 'U', may be changed by
            // the call, and is not read afterwards.
            LatLonToUtmWGS84(ref zoneout, ref latBandin, ref outx, ref outy, yin, xin);
            xout = outx;
            yout = outy;
        }

        /// <summary>
        /// The Bessel result comes from WGS84_to_BESSEL's single Helmert step, with no
        /// InterpolDifFi/La shift.
        /// </summary>
        private void UTMU33_to_BESSEL()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_BESSEL();
        }

        /// <summary>
        /// WGS84_to_KRASOVSKI applies no S shift, so the Krasovski output is in the 03 frame.
        /// </summary>
        private void UTMU33_to_KRASOVSKI()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_KRASOVSKI();
        }

        /// <summary>
        /// Unlike the other UTM input routes, this writes straight to xout and yout and leaves xin
        /// and yin unchanged.
        /// </summary>
        private void UTMU33_to_WGS84()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Same hand-over as UTMU33_to_JTSK, with the input read as zone 34; xin and yin are
        /// overwritten with WGS84 values.
        /// </summary>
        private void UTMU34_to_JTSK()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_JTSK();
        }

        /// <summary>
        /// Zone 34 input, then WGS84_to_JTSK03 with no table shift.
        /// </summary>
        private void UTMU34_to_JTSK03()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_JTSK03();
        }

        /// <summary>
        /// Zone 34 input; the called route subtracts the S shift before projecting into zone 15.
        /// </summary>
        private void UTMU34_to_GK15()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK15();
        }

        /// <summary>
        /// Zone 34 input to the 03 GK15 grid, with no S shift.
        /// </summary>
        private void UTMU34_to_GK1503()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK1503();
        }

        /// <summary>
        /// Zone 34 input; WGS84_to_GK21 subtracts the S shift before projecting.
        /// </summary>
        private void UTMU34_to_GK21()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK21();
        }

        /// <summary>
        /// Zone 34 input to the 03 GK21 grid, with no S shift.
        /// </summary>
        private void UTMU34_to_GK2103()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_GK2103();
        }

        /// <summary>
        /// Mirror of UTMU33_to_UTMU34: both UTM steps run on WGS84, and the geographic pair is left
        /// in xin and yin.
        /// </summary>
        private void UTMU34_to_UTMU33()
        {
            int zonein, zoneout;
            char latBandin;
            double outx = 0.0, outy = 0.0, pomy = 0.0, pomx = 0.0;
            zonein = 34;
            zoneout = 33;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomy, ref pomx);
            xin = pomx;
            yin = pomy;
            LatLonToUtmWGS84(ref zoneout, ref latBandin, ref outx, ref outy, yin, xin);
            xout = outx;
            yout = outy;
        }

        /// <summary>
        /// Zone 34 input to Bessel through one Helmert step.
        /// </summary>
        private void UTMU34_to_BESSEL()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_BESSEL();
        }

        /// <summary>
        /// Zone 34 input to Krasovski through one Helmert step.
        /// </summary>
        private void UTMU34_to_KRASOVSKI()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xin = pomy;
            yin = pomx;

            WGS84_to_KRASOVSKI();
        }

        /// <summary>
        /// Writes directly to xout and yout; xin and yin keep the UTM input.
        /// </summary>
        private void UTMU34_to_WGS84()
        {
            int zonein;
            char latBandin;
            double pomx = 0.0, pomy = 0.0;

            zonein = 34;
            latBandin = 'U';
            UtmToLatLonWGS84(zonein, latBandin, xin, yin, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// JTSK from Bessel: xin is longitude, yin latitude. As on the WGS84 and Krasovski routes,
        /// the Bessel correction is subtracted, and xin and yin are changed in place.
        /// </summary>
        private void BESSEL_to_JTSK()
        {
            double pomy, pomx;
            pomy = pomx = 0.0;
            // Both shifts are read at the uncorrected (yin, xin) before either field changes; yin
            // is passed in the fi slot.
            var difFi = InterpolDifFi(yin, xin);
            var difLa = InterpolDifLa(yin, xin);
            yin -= difFi;
            xin -= difLa;
            Bessel_to_JTSK(yin, xin, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Projects the Bessel input as given, and, unlike BESSEL_to_JTSK, leaves xin and yin
        /// unchanged.
        /// </summary>
        private void BESSEL_to_JTSK03()
        {
            double pomy, pomx;
            pomy = pomx = 0.0;

            // As on the WGS84 and Krasovski routes, JTSK03 is reached with no Bessel correction.
            Bessel_to_JTSK(yin, xin, ref pomx, ref pomy);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Reverse of the GK21-to-Bessel chain: two Helmert steps to Krasovski, subtract the S
        /// shift to leave the 03 frame, then project into zone 15.
        /// </summary>
        private void BESSEL_to_GK15()
        {
            var zone = 15;
            double fi;
            double c_local;
            double pomy, pomx;
            pomy = pomx = fi = c_local = 0.0;
            // pomx and pomy hold the WGS84 pair between the two Helmert calls and are then reused
            // as Krasovski_to_GK's outputs.
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref pomx, ref pomy);
            Helmert(pomx, pomy, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi -= difFiS;
            c_local -= difLaS;

            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// No S shift, so the Krasovski point from the Helmert steps is projected as it stands into
        /// the 03 GK15 grid.
        /// </summary>
        private void BESSEL_to_GK1503()
        {
            var zone = 15;
            double fi;
            double c_local;
            double pomy, pomx;
            pomy = pomx = fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref pomx, ref pomy);
            Helmert(pomx, pomy, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// Same as BESSEL_to_GK15 but into zone 21; the subtracted S shift matches the one
        /// GK21_to_BESSEL adds.
        /// </summary>
        private void BESSEL_to_GK21()
        {
            var zone = 21;
            double fi;
            double c_local;
            double pomy, pomx;
            pomy = pomx = fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref pomx, ref pomy);
            Helmert(pomx, pomy, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);

            var difFiS = InterpolDifFiS(fi, c_local);
            var difLaS = InterpolDifLaS(fi, c_local);
            fi -= difFiS;
            c_local -= difLaS;

            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);
            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// No S shift on the way into the 03 GK21 grid.
        /// </summary>
        private void BESSEL_to_GK2103()
        {
            var zone = 21;
            double fi;
            double c_local;
            double pomy, pomx;
            pomy = pomx = fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref pomx, ref pomy);
            Helmert(pomx, pomy, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);
            Krasovski_to_GK(fi, c_local, ref pomx, ref pomy, zone);

            xout = pomy;
            yout = pomx;
        }

        /// <summary>
        /// BESSEL_to_WGS84 fills xout and yout first; those are then re-read as the UTM input and
        /// overwritten.
        /// </summary>
        private void BESSEL_to_UTMU33()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            BESSEL_to_WGS84();
            zoneout = 33;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Same flow as BESSEL_to_UTMU33, with zone 34 requested.
        /// </summary>
        private void BESSEL_to_UTMU34()
        {
            int zoneout;
            char latBandout;
            double outy = 0.0, outx = 0.0;
            BESSEL_to_WGS84();
            zoneout = 34;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }


        /// <summary>
        /// No S shift, so the Krasovski output is in the frame KRASOVSKI_to_GK1503 takes without
        /// correction.
        /// </summary>
        private void BESSEL_to_KRASOVSKI()
        {
            double fi;
            double c_local;
            double pomx, pomy;
            fi = c_local = pomx = pomy = 0.0;
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref pomx, ref pomy);
            Helmert(pomx, pomy, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// One Helmert step. The local named fi takes the first output, which goes to xout, the
        /// slot c_local fills on the other routes.
        /// </summary>
        private void BESSEL_to_WGS84()
        {
            double fi, c_local;
            fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.BESSEL, CoordType.WGS84, ref fi, ref c_local);
            xout = fi;
            yout = c_local;
        }

        /// <summary>
        /// Krasovski input goes through Helmert to WGS84 and Bessel, then the Bessel shift is
        /// subtracted before projection. No S shift is applied, consistent with Krasovski input
        /// being in the 03 frame.
        /// </summary>
        private void KRASOVSKI_to_JTSK()
        {
            double pomx, pomy;
            pomy = pomx = 0.0;
            var y = 0.0;
            var x = 0.0;
            Helmert(xin, yin, CoordType.KRASOVSKI, CoordType.WGS84, ref y, ref x);
            // pomx receives Helmert's first output and pomy the second; the lookups then take pomy
            // first, so pomy plays the fi role.
            Helmert(y, x, CoordType.WGS84, CoordType.BESSEL, ref pomx, ref pomy);

            var difFi = InterpolDifFi(pomy, pomx);
            var difLa = InterpolDifLa(pomy, pomx);
            pomy -= difFi;
            pomx -= difLa;

            // x and y, used above for the WGS84 pair, are reused as the projection's outputs.
            Bessel_to_JTSK(pomy, pomx, ref x, ref y);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// xGK and yGK only receive the plane result; no GK projection takes part.
        /// </summary>
        private void KRASOVSKI_to_JTSK03()
        {
            double xGK;
            double yGK;
            double x;
            double y;
            double pomx, pomy;
            pomx = pomy = xGK = yGK = x = y = 0.0;
            Helmert(xin, yin, CoordType.KRASOVSKI, CoordType.WGS84, ref x, ref y);
            Helmert(x, y, CoordType.WGS84, CoordType.BESSEL, ref pomx, ref pomy);
            Bessel_to_JTSK(pomy, pomx, ref xGK, ref yGK);

            xout = yGK;
            yout = xGK;
        }

        /// <summary>
        /// Subtracts the S shift directly from yin and xin. Those fields keep the shifted values
        /// after the call, so code that reads them afterwards sees the shifted position.
        /// </summary>
        private void KRASOVSKI_to_GK15()
        {
            var zone = 15;
            double x, y;
            x = y = 0.0;
            // yin is passed first, so it is treated as the fi value and xin as the c_local value.
            var difFiS = InterpolDifFiS(yin, xin);
            var difLaS = InterpolDifLaS(yin, xin);
            yin -= difFiS;
            xin -= difLaS;
            Krasovski_to_GK(yin, xin, ref x, ref y, zone);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// Krasovski input is in the 03 frame, as on the WGS84 route, so the 03 variant takes no S
        /// correction.
        /// </summary>
        private void KRASOVSKI_to_GK1503()
        {
            var zone = 15;
            double x, y;
            x = y = 0.0;
            // yin goes in the fi slot and xin second, the same order KRASOVSKI_to_GK15 uses after
            // its shift.
            Krasovski_to_GK(yin, xin, ref x, ref y, zone);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// As KRASOVSKI_to_GK15 but into zone 21; yin and xin are also left shifted.
        /// </summary>
        private void KRASOVSKI_to_GK21()
        {
            var zone = 21;
            double x, y;
            x = y = 0.0;
            var difFiS = InterpolDifFiS(yin, xin);
            var difLaS = InterpolDifLaS(yin, xin);
            yin -= difFiS;
            xin -= difLaS;
            Krasovski_to_GK(yin, xin, ref x, ref y, zone);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// No shift: 03 Krasovski input projected into the 03 GK21 grid.
        /// </summary>
        private void KRASOVSKI_to_GK2103()
        {
            var zone = 21;
            double x, y;
            x = y = 0.0;
            Krasovski_to_GK(yin, xin, ref x, ref y, zone);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// KRASOVSKI_to_WGS84 fills xout and yout, which are then re-read as UTM input before being
        /// overwritten.
        /// </summary>
        private void KRASOVSKI_to_UTMU33()
        {
            int zoneout;
            char latBandout;
            double outx = 0.0, outy = 0.0;
            KRASOVSKI_to_WGS84();
            zoneout = 33;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Same flow as KRASOVSKI_to_UTMU33, with zone 34 requested.
        /// </summary>
        private void KRASOVSKI_to_UTMU34()
        {
            int zoneout;
            char latBandout;
            double outx = 0.0, outy = 0.0;
            KRASOVSKI_to_WGS84();
            zoneout = 34;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yout, xout);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Gives the Bessel point KRASOVSKI_to_JTSK reaches before its shift. Feeding xout and yout
        /// back as xin and yin into BESSEL_to_JTSK repeats the same lookups and projection.
        /// </summary>
        private void KRASOVSKI_to_BESSEL()
        {
            double pomx, pomy;
            pomx = pomy = 0.0;
            double fi, c_local;
            fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.KRASOVSKI, CoordType.WGS84, ref pomy, ref pomx);
            Helmert(pomy, pomx, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// One Helmert step; the first output goes to xout.
        /// </summary>
        private void KRASOVSKI_to_WGS84()
        {
            double fi, c;
            fi = c = 0.0;
            Helmert(xin, yin, CoordType.KRASOVSKI, CoordType.WGS84, ref c, ref fi);
            xout = c;
            yout = fi;
        }

        /// <summary>
        /// One Helmert step to Bessel, with the first output in pomy and the second in pomx. The
        /// lookups and the projection take pomx first, so pomx plays the fi role.
        /// </summary>
        private void WGS84_to_JTSK()
        {
            double x, y;
            double pomx, pomy;
            pomx = pomy = x = y = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.BESSEL, ref pomy, ref pomx);

            var difFi = InterpolDifFi(pomx, pomy);
            var difLa = InterpolDifLa(pomx, pomy);
            pomx -= difFi;
            pomy -= difLa;

            Bessel_to_JTSK(pomx, pomy, ref x, ref y);
            xout = y;
            yout = x;
        }


        /// <summary>
        /// Same as WGS84_to_JTSK without the InterpolDifFi/La subtraction.
        /// </summary>
        private void WGS84_to_JTSK03()
        {
            double x, y;
            double pomx, pomy;
            pomx = pomy = x = y = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.BESSEL, ref pomy, ref pomx);
            Bessel_to_JTSK(pomx, pomy, ref x, ref y);
            xout = y;
            yout = x;
        }

        /// <summary>
        /// Helmert to Krasovski, then the S shift is subtracted to leave the 03 frame, then zone 15
        /// projection. pomx again takes the fi role.
        /// </summary>
        private void WGS84_to_GK15()
        {
            var zone = 15;
            double xGK, yGK;
            double pomx, pomy;
            pomx = pomy = xGK = yGK = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.KRASOVSKI, ref pomy, ref pomx);
            var difFiS = InterpolDifFiS(pomx, pomy);
            var difLaS = InterpolDifLaS(pomx, pomy);
            pomx -= difFiS;
            pomy -= difLaS;

            Krasovski_to_GK(pomx, pomy, ref xGK, ref yGK, zone);
            xout = yGK;
            yout = xGK;
        }

        /// <summary>
        /// No S shift, so the WGS84-derived Krasovski point goes straight into the 03 GK15 grid.
        /// </summary>
        private void WGS84_to_GK1503()
        {
            var zone = 15;
            double xGK, yGK;
            double pomx, pomy;
            pomx = pomy = xGK = yGK = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.KRASOVSKI, ref pomy, ref pomx);

            Krasovski_to_GK(pomx, pomy, ref xGK, ref yGK, zone);
            xout = yGK;
            yout = xGK;
        }

        /// <summary>
        /// As WGS84_to_GK15 with zone 21; the shift is looked up at the unshifted Krasovski point.
        /// </summary>
        private void WGS84_to_GK21()
        {
            var zone = 21;
            double xGK, yGK;
            double pomx, pomy;
            pomx = pomy = xGK = yGK = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.KRASOVSKI, ref pomy, ref pomx);

            var difFiS = InterpolDifFiS(pomx, pomy);
            var difLaS = InterpolDifLaS(pomx, pomy);
            pomx -= difFiS;
            pomy -= difLaS;

            Krasovski_to_GK(pomx, pomy, ref xGK, ref yGK, zone);
            xout = yGK;
            yout = xGK;
        }

        /// <summary>
        /// No S shift on the way into the 03 GK21 grid.
        /// </summary>
        private void WGS84_to_GK2103()
        {
            var zone = 21;
            double xGK;
            double yGK;
            double pomx, pomy;
            pomx = pomy = xGK = yGK = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.KRASOVSKI, ref pomy, ref pomx);
            Krasovski_to_GK(pomx, pomy, ref xGK, ref yGK, zone);
            xout = yGK;
            yout = xGK;
        }

        /// <summary>
        /// Uses xin and yin directly, passing yin before xin, as the other UTM outputs pass yout
        /// before xout.
        /// </summary>
        private void WGS84_to_UTMU33()
        {
            int zoneout;
            char latBandout;
            double outx = 0.0, outy = 0.0;
            zoneout = 33;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yin, xin);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// Same as WGS84_to_UTMU33, with zone 34 requested.
        /// </summary>
        private void WGS84_to_UTMU34()
        {
            int zoneout;
            char latBandout;
            double outx = 0.0, outy = 0.0;
            zoneout = 34;
            latBandout = 'U';
            LatLonToUtmWGS84(ref zoneout, ref latBandout, ref outy, ref outx, yin, xin);
            xout = outy;
            yout = outx;
        }

        /// <summary>
        /// One Helmert step; no InterpolDifFi/La shift is applied, unlike WGS84_to_JTSK.
        /// </summary>
        private void WGS84_to_BESSEL()
        {
            double fi;
            double c_local;
            fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.BESSEL, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// One Helmert step; no S shift, so the result is in the 03 frame.
        /// </summary>
        private void WGS84_to_KRASOVSKI()
        {
            double fi, c_local;
            fi = c_local = 0.0;
            Helmert(xin, yin, CoordType.WGS84, CoordType.KRASOVSKI, ref c_local, ref fi);
            xout = c_local;
            yout = fi;
        }

        /// <summary>
        /// Inverse of Bessel_to_JTSK: takes plane x and y and returns Bessel angles f and l in
        /// degrees. It takes the polar form of (x, y), undoes the cone scaling, rotates back
        /// through gamma, pomuL, pomK and pomuS, then iterates for the final latitude value.
        /// </summary>
        private void JTSK_to_Bessel(double x, double y, ref double f, ref double l)
        {
            // epsilon, alpha, R, gamma, pomuL, pomuS, pomK and pomrL hold the same values as in
            // Bessel_to_JTSK; only pomrS differs.
            var epsilon = 8.16968312153028229655E-02;
            var alpha = 0.97992470462083000000;
            var R = 12310230.12797036000000;
            var gamma = 0.86349996950634132029;

            var pomuL = 0.5043488898198820343E+0;
            var pomuS = 0.4202151445864933731E+0;
            var pomK = 0.907424504992097150;
            var pomrL = 1.000597498371541877E+00;
            // pomrS is squared by the exponent 2/pomrL in pomt0, and 1.003419163966575316² ≈
            // 1.0068500186, the pomrS of Bessel_to_JTSK, so the two functions multiply and divide
            // by the same factor.
            var pomrS = 1.003419163966575316E+00;
            // a is the radius of (x, y). At x = y = 0, y / (a + x) is 0/0 and pomu becomes NaN.
            var a = Math.Sqrt(x * x + y * y);
            // 2·atan(y / (a + x)) is the half-angle form of the polar angle. For x = 0 and y = a
            // it gives 2·atan(1) = π/2; it breaks down only where a + x = 0, on the negative x
            // axis.
            double pomu = 2 * Math.Atan(y / (a + x));
            double fi, lambda;
            // Dividing by alpha undoes pomU = alpha·angle in the forward projection.
            var lambda0 = pomu / alpha;
            // Inverts ρ = R·((1 + TL)/sqrt(1 − TL²))^(−alpha): for a = R the log is 0, Exp gives
            // 1, and fi = 2·atan(1) − π/2 = 0.
            fi = 2 * Math.Atan(Math.Exp(1 / alpha * Math.Log(R / a))) - Math.PI / 2;
            var pomq = Math.Sin(fi);
            var pomc = Math.Cos(fi);

            // pomv mirrors pompomTL of Bessel_to_JTSK with the pomuL term subtracted; pomt1 is its
            // cosine form sqrt(1 − pomv²).
            var pomv = gamma * pomq - pomuL * pomc * Math.Cos(lambda0);
            var pomt1 = Math.Sqrt(1 - pomv * pomv);
            var pomu2 = Math.Sin(lambda0) * pomc / pomt1;
            var pomt2 = Math.Sqrt(1 - pomu2 * pomu2);
            // pomvS and pomvSS recombine pomu2 and pomt2 with pomK and pomuS, undoing pompomCKOS
            // and pompomCKO of the forward step.
            var pomvS = pomuS * pomt2 - pomK * pomu2;
            var pomvSS = pomK * pomt2 + pomuS * pomu2;
            // 2·atan(s / (1 + c)) is the half-angle form of the angle with sine pomvS and cosine
            // pomvSS. Dividing by pomrL undoes pomrL·pomCL in the forward step.
            lambda = 2 * Math.Atan(pomvS / (1.0 + pomvSS)) / pomrL;

            double pomt, fist;
            // Squaring (1 + pomv)/pomt1 gives (1 + pomv)/(1 − pomv). Dividing that by pomrS² and
            // raising it to 1/pomrL recovers the value Bessel_to_JTSK built before scaling.
            var pomt0 = Math.Exp(2.0 / pomrL * Math.Log((1.0 + pomv) / pomt1 / pomrS));
            // Start value for the latitude sine with the epsilon term left out; the loop then adds
            // that term back.
            var pomti = (pomt0 - 1) / (pomt0 + 1);

            // Fixed-point iteration: each pass multiplies pomt0 by ((1 + ε·t)/(1 − ε·t))^ε at the
            // last estimate and maps back with (v − 1)/(v + 1). It runs at least once and ends
            // only when two successive estimates differ by at most 1E-15.
            do
            {
                pomt = pomti;
                pomti = pomt0 * Math.Exp(epsilon * Math.Log((1 + epsilon * pomt) / (1 - epsilon * pomt)));
                pomti = (pomti - 1) / (pomti + 1);
            } while (Math.Abs(pomti - pomt) > 1E-15);

            // atan(t / sqrt(1 − t²)) is the arcsine of pomti, giving the angle in radians.
            fist = Math.Atan(pomti / Math.Sqrt(1 - pomti * pomti));

            // Both results are converted from radians to degrees, the unit Bessel_to_JTSK expects
            // for its inputs.
            f = fist / Math.PI * 180;
            l = lambda / Math.PI * 180;
        }

        /// <summary>
        /// Projects Bessel angles given in degrees to plane x and y. It maps to a sphere with
        /// epsilon, pomrS and pomrL, rotates through pomK, pomuS, pomuL and gamma, then applies a
        /// cone with alpha and R.
        /// </summary>
        private void Bessel_to_JTSK(double fi, double la, ref double x, ref double y)
        {
            var epsilon = 8.16968312153028229655E-02;
            var alpha = 0.97992470462083000000;
            var R = 12310230.12797036000000;
            var gamma = 0.86349996950634132029;

            var pomK = 0.907424504992097150;
            var pomuL = 0.5043488898198820343E+0;
            var pomuS = 0.4202151445864933731E+0;
            var pomrL = 1.000597498371541877E+00;
            var pomrS = 1.006850018615382238E+00;

            // Example: fi = 0 gives pomCF1 = 0, so both factors of pomCT are 1, and pomCT becomes
            // pomrS two lines on.
            var pomCF = (fi / 180) * Math.PI;
            var pomCL = (la / 180) * Math.PI;
            var pomCF1 = Math.Sin(pomCF);
            // The epsilon factor ((1 − ε·s)/(1 + ε·s))^ε is computed through Exp and Log. (1 +
            // s)²/(1 − s²) reduces to (1 + s)/(1 − s) for s ≠ −1.
            double pomCT = (1.0 - epsilon * pomCF1) / (1.0 + epsilon * pomCF1);
            pomCT = Math.Pow(1.0 + pomCF1, 2.0) / (1.0 - pomCF1 * pomCF1) *
                    Math.Exp(epsilon * Math.Log(pomCT));
            // pomrL and pomrS then scale the value; this is the quantity JTSK_to_Bessel's pomt0
            // recovers.
            pomCT = pomrS * Math.Exp(pomrL * Math.Log(pomCT));

            // (T − 1)/(T + 1) maps the result into [−1, 1] as a sine, with pomCTIS as the matching
            // cosine. With pomCT = pomrS from the fi = 0 example, pomCTI ≈ 0.00341.
            var pomCTI = (pomCT - 1.0) / (pomCT + 1);
            var pomCTIS = Math.Sqrt(1 - pomCTI * pomCTI);

            // The longitude is scaled by pomrL before the rotation.
            var pompomLPT = pomrL * pomCL;
            var pompomLS = Math.Sin(pompomLPT);
            var pompomLC = Math.Cos(pompomLPT);

            // The scaled longitude is combined with pomK and pomuS; JTSK_to_Bessel's pomvS and
            // pomvSS undo this step.
            var pompomCKO = pomK * pompomLC + pomuS * pompomLS;
            var pompomCKOS = pomuS * pompomLC - pomK * pompomLS;

            // pompomTL is the sine passed to the cone step; JTSK_to_Bessel's pomv computes the
            // same quantity in reverse.
            var pompomTL = gamma * pomCTI + pomuL * pomCTIS * pompomCKO;
            var pompomTL1 = Math.Sqrt(1 - pompomTL * pompomTL);
            var pomAC = pompomCKOS * pomCTIS / pompomTL1;
            // atan(u / sqrt(1 − u²)) is the arcsine of pomAC, and multiplying by alpha gives the
            // cone angle pomU.
            var pompomTL2 = Math.Atan(pomAC / Math.Sqrt(1 - pomAC * pomAC));

            var pomU = alpha * pompomTL2;
            // ρ = R·((1 + TL)/sqrt(1 − TL²))^(−alpha), written with Exp and Log. Where TL = 0 the
            // base is 1 and ρ = R, the case JTSK_to_Bessel maps back to fi = 0.
            var pomFL = R * Math.Exp(-alpha * Math.Log((1.0 + pompomTL) / pompomTL1));
            // Polar to plane: x = ρ·cos U and y = ρ·sin U. Every caller here stores y in xout and
            // x in yout.
            x = pomFL * Math.Cos(pomU);
            y = pomFL * Math.Sin(pomU);
        }
    }
}
