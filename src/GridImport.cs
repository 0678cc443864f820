/*
 * Reads a gridded surface from a Surfer binary file (two layouts), a Geosoft binary file, a Surfer
 * ASCII (DSAA) file or an ESRI ASCII file into a [x, y] array, either whole or as a window around
 * a coordinate box, and bilinearly interpolates values at points. LoadGrid and LoadWindowGrid try
 * the format loaders one after another; a loader returns false when the signature or header does
 * not match, so the next one is tried. Each loader writes into shared fields: sizes, extents,
 * steps, z range, blank count, mean and standard deviation. Cells go into dpoints or fpoints, as
 * the caller's isDouble flag selects, and blank cells are marked 1.70141E+38. BilinearInterpol
 * works only after a load has set isPoints; it treats any corner at or above 1E+38 as blank.
 */
using System;
using System.Linq;
using System.IO;


namespace CorrectionDensity
{
    /// <summary>
    /// Holds one grid at a time: every loader overwrites the same fields in place, so a later load
    /// replaces the earlier one. A loader that fails part way can leave some fields already changed
    /// (for example nblanks, zlo or the sizes) before it returns false or throws.
    /// </summary>
    public class GridImport
    {
        /// <summary>
        /// These hex strings are compared with Int32.ToString("X") of a 4-byte tag read from the
        /// stream, so they must be uppercase and carry no leading zeros. file_id_str must match the
        /// first integer of the file; grid_str, dims_str and data_str tell the header walk in the
        /// Surfer 7 loaders which section follows.
        /// </summary>
        const string file_id_str = "42525344";
        const string grid_str = "49544C46";
        const string dims_str = "44495247";
        const string data_str = "41544144";

        /// <summary>
        /// Set by whichever loader recognises the file; gtUnknown is set when every loader has
        /// failed or when a DSAA check fails. ReadDataForInterpolation2 branches on this value to
        /// choose the binary layout it reads.
        /// </summary>
        public enum GridType
        {
            gtSurfer7,
            gtSurferGSBin,
            gtGeosoft,
            gtSurferASCII,
            gtEsriASCII, 
            gtUnknown
        }

        // Window params
        double zbase;
        /// <summary>
        /// zbase and zmult hold the Geosoft scaling used when cells are re-read from the file: a
        /// stored short s becomes s / zmult + zbase, so s = 250, zmult = 10, zbase = 100 gives 125.
        /// </summary>
        double zmult;
        /// <summary>
        /// onv and one keep the file's own dimensions after a window loader has shrunk nx and ny to
        /// the window. The read helpers use them as the row stride (nelem), so they must not be
        /// replaced by the window size. In the Geosoft loaders onv is NV and one is NE.
        /// </summary>
        uint onv, one;
        /// <summary>
        /// Geosoft orientation copied from the header: -1 when KX is -1 (NV counts along x),
        /// otherwise 1. ReadDataForInterpolation2 uses it to choose which index is the stored row.
        /// </summary>
        int gkx;

        // Whole Grid params
        int hdrSize;
        /// <summary>
        /// hdrSize sums section lengths during the Surfer 7 header walk and gives the base offset
        /// of the data in ReadFromHugeSurferNativeGrid. br is the reader opened by the using
        /// statement of each binary loader; the read helpers get it through their bin parameter.
        /// </summary>
        BinaryReader br;

        // Buffer
        private double[] bod = new double[10];

        public GridType gridtype;
        public bool bGridInMemory;      /** true if grid in memory, false if huge grid, not full in memory */

        /// <summary>
        /// Indexed [column along x, row along y], with row 0 at ylo. Only the array that matches
        /// useDouble is allocated by a load; the other keeps whatever it held before.
        /// </summary>
        public double[,] dpoints; // [x,y]
        public float[,] fpoints;
        /// <summary>
        /// Blank marker of the current grid. The Surfer 7 loaders read it from the header, and the
        /// Surfer binary and ASCII loaders set 1.70141E+38. The ESRI loaders compare with the
        /// header's NODATA_VALUE instead, and the Geosoft loaders treat a stored short at or below
        /// -32767 as blank.
        /// </summary>
        public double blankval;
        public double blanksub;         /** Blank substitution value. Must not be blank value */
        /// <summary>
        /// Number of blank cells met by the last data load; the window loaders count only cells
        /// inside the window.
        /// </summary>
        public int nblanks;

        /// <summary>
        /// Column and row counts of the array in memory. After a window load they are the window
        /// size, not the file size, and the file size moves to onv and one.
        /// </summary>
        public uint nx;
        public uint ny;
        /// <summary>
        /// Coordinate of the first column; xhi = xlo + (nx - 1) * xstp. For ESRI files xllcorner is
        /// taken as xlo unchanged.
        /// </summary>
        public double xlo;
        public double xhi;
        public double xrange;
        /// <summary>
        /// Spacing between neighbouring columns. For example, nx = 11 and xstp = 10 give xrange =
        /// 100.
        /// </summary>
        public double xstp;
        public double ylo;
        public double yhi;
        public double yrange;
        public double ystp;
        /// <summary>
        /// Z range. The Surfer ASCII loaders keep the header values. The full Surfer binary loaders
        /// start from the header values and widen them with the data. The Geosoft and window binary
        /// loaders reset to ±1E+39 and rebuild the range from non-blank cells.
        /// </summary>
        public double zlo;
        public double zhi;
        public double zrange;

        /// <summary>
        /// Set true when a data load finishes; header-only loads return before this, so the flag
        /// keeps its earlier value. BilinearInterpol returns the blank marker while it is false.
        /// </summary>
        bool isPoints;
        /// <summary>
        /// Taken from the isDouble argument of LoadGrid or LoadWindowGrid. It selects dpoints or
        /// fpoints for allocation, for storing and for reading back.
        /// </summary>
        private bool useDouble;

        /// <summary>
        /// Sample standard deviation and mean of non-blank cells, from n, Σv and Σv² as sqrt((n·Σv²
        /// − (Σv)²) / (n(n−1))). Values 1, 2, 3 give n = 3, Σv = 6, Σv² = 14, so (42 − 36) / 6 = 1,
        /// zsd = 1 and zavg = 2. Both fields are updated only when more than one non-blank value
        /// was read.
        /// </summary>
        public double zsd;
        public double zavg;

        /// <summary>
        /// LOADS FULL GRID
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="onlyHeader"></param>
        /// <returns></returns>
        public bool LoadGrid(string sFileName, bool onlyHeader, bool isDouble = false)
        {
            // An empty name returns false before any field changes; a null name gets past this
            // test and throws at ToLower.
            if (sFileName == "") return false;
            // Must be set before any loader runs, because ConstructArrays reads it to choose which
            // array to allocate.
            useDouble = isDouble;

            // The test matches ".asc" anywhere in the lowercased name, so "a.ascii.grd" also takes
            // this branch. If the ESRI parse fails here, the chain below still runs and tries ESRI
            // again last.
            if (sFileName.ToLower().Contains(".asc"))
            {
                if (LoadEsriAsciiGrid(sFileName, onlyHeader)) return true;
            }

            // Order matters: the binary loaders check a signature first, the Surfer ASCII loader
            // looks for "DSAA" in the first line, and the ESRI parser goes last. The binary
            // loaders and LoadSurferGridAscii rethrow their exceptions (for example on a file
            // shorter than a header), which ends the chain and leaves LoadGrid by exception
            // instead of trying the next format.
            if (LoadSurferGridNative(sFileName, onlyHeader)) return true; // NATIVE 7
            if (LoadSurferGSBinary(sFileName, onlyHeader)) return true; // 5&6
            if (LoadGeosoftGrid(sFileName, onlyHeader)) return true;
            if (LoadSurferGridAscii(sFileName, onlyHeader)) return true;
            if (LoadEsriAsciiGrid(sFileName, onlyHeader)) return true;

            // Reached only when every loader returned false.
            gridtype = GridType.gtUnknown;
            return false;
        }
        
        /// <summary>
        /// LOADS HUGE GRID
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <param name="lem">Left, Right, Up and Down border ellement count</param>
        /// <returns></returns>
        public bool LoadWindowGrid(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem = 0, bool isDouble = false)
        {
            // Same rules as LoadGrid: an empty name returns false and useDouble is fixed before
            // any allocation.
            if (sFileName == "") return false;
            useDouble = isDouble;

            if (sFileName.ToLower().Contains(".asc"))
            {
                if (LoadWindowEsriAscii(sFileName, gx1, gx2, gy1, gy2, lem)) return true;
            }

            // In this chain ESRI is tried before Surfer ASCII, the reverse of LoadGrid. The
            // Geosoft window loader throws MyException when the window falls outside the grid
            // instead of clamping it, and that exception also ends the chain.
            if (LoadWindowSurferGridNative(sFileName, gx1, gx2, gy1, gy2, lem)) return true; // NATIVE 7
            if (LoadWindowSurferGSBinary(sFileName, gx1, gx2, gy1, gy2, lem)) return true; // 5&6
            if (LoadWindowGeosoftGrid(sFileName, gx1, gx2, gy1, gy2, lem)) return true;
            if (LoadWindowEsriAscii(sFileName, gx1, gx2, gy1, gy2, lem)) return true;
            if (LoadWindowSurferAscii(sFileName, gx1, gx2, gy1, gy2, lem)) return true;

            gridtype = GridType.gtUnknown;
            return false;
        }

        /// <summary>
        /// Билинейная интерполяция
        /// </summary>
        /// <returns></returns>
        public double BilinearInterpol(double ix, double iy, bool fila)
        {
            uint r, c;
            double t, g1;
            double dz00, dz10, dz11, dz01;
            double x1, x2, y1, y2;

            // The blank marker doubles as the "no value" result: it is returned when no grid is
            // loaded, when a corner is blank in memory, or when the file read fails.
            double retval = 1.70141E+38;
            if (isPoints == false) return retval;

            // The cell lookup needs nx and ny to be at least 2: with nx = 1 the unsigned nx - 2
            // wraps to 4294967295 and the clamp does nothing.
            if (!fila)
            {
                // The index is floored, clamped to 0 before the cast to uint, and clamped to
                // nx-2 so that r+1 stays inside the array. For example, xlo = 0, xstp = 10, ix =
                // 35 gives r = 3 and g1 = 0.5. A point left of xlo takes the first cell.
                r = (uint)Math.Max(0, Math.Floor((ix - xlo) / xstp));
                if (r > nx - 2) r = nx - 2;

                c = (uint)Math.Max(0, Math.Floor((iy - ylo) / ystp));
                if (c > ny - 2) c = ny - 2;

                x1 = r * xstp + xlo;
                x2 = (r + 1) * xstp + xlo;
                y1 = c * ystp + ylo;
                y2 = (c + 1) * ystp + ylo;
            }
            else
            {
                // Coordinates, origin and steps are multiplied by 3600 before the cell index is
                // found and the corner coordinates are divided back afterwards. In exact
                // arithmetic the quotient is the same as in the other branch; only floating-point
                // rounding of the scaled values differs.
                ix *= 3600;
                iy *= 3600;

                double oxlo = xlo * 3600;
                double oylo = ylo * 3600;
                double oxstp = xstp * 3600;
                double oystp = ystp * 3600;

                r = (uint)Math.Max(0, Math.Floor((ix - oxlo) / oxstp));
                if (r > nx - 2) r = nx - 2;
                c = (uint)Math.Max(0, Math.Floor((iy - oylo) / oystp));
                if (c > ny - 2) c = ny - 2;

                x1 = (r * oxstp + oxlo) / 3600;
                x2 = ((r + 1) * oxstp + oxlo) / 3600;
                y1 = (c * oystp + oylo) / 3600;
                y2 = ((c + 1) * oystp + oylo) / 3600;

                // The point is scaled back so that g1 and t below are computed in the same units
                // as x1..y2.
                ix /= 3600;
                iy /= 3600;
            }

            // g1 and t are fractions of the cell: xlo = 0, xstp = 10, ix = 35 gives x1 = 30, x2 =
            // 40 and g1 = 0.5. Points outside the grid use the clamped edge cell, so g1 or t falls
            // below 0 or above 1 and the formula extrapolates.
            g1 = (ix - x1) / (x2 - x1);
            t = (iy - y1) / (y2 - y1);

            // Corner naming: dz00 is (r, c), dz10 is (r+1, c), dz11 is (r+1, c+1) and dz01 is (r,
            // c+1), where the first digit is the x offset and the second the y offset.
            dz01 = dz00 = dz10 = dz11 = 0;
            if (bGridInMemory)
            {
                if (useDouble)
                {
                    // Any corner at or above 1E+38, the stored blank marker included, returns the
                    // marker at once, so no value is built from fewer than four corners.
                    if (dpoints[r, c] < 1E+38)
                        dz00 = dpoints[r, c];
                    else
                        return retval;

                    if (dpoints[r + 1, c] < 1E+38)
                        dz10 = dpoints[r + 1, c];
                    else
                        return retval;

                    if (dpoints[r + 1, c + 1] < 1E+38)
                        dz11 = dpoints[r + 1, c + 1];
                    else
                        return retval;

                    if (dpoints[r, c + 1] < 1E+38)
                        dz01 = dpoints[r, c + 1];
                    else
                        return retval;
                }
                else
                {
                    if (fpoints[r, c] < 1E+38)
                        dz00 = fpoints[r, c];
                    else
                        return retval;

                    if (fpoints[r + 1, c] < 1E+38)
                        dz10 = fpoints[r + 1, c];
                    else
                        return retval;

                    if (fpoints[r + 1, c + 1] < 1E+38)
                        dz11 = fpoints[r + 1, c + 1];
                    else
                        return retval;

                    if (fpoints[r, c + 1] < 1E+38)
                        dz01 = fpoints[r, c + 1];
                    else
                        return retval;
                }

                // Weighted sum of the four corners. With dz00 = 10, dz10 = 20, dz11 = 30, dz01 =
                // 40 and g1 = t = 0.5, each weight is 0.25 and the result is 25.
                retval = (1.0d - g1) * (1.0d - t) * dz00 + g1 * (1.0d - t) * dz10 + g1 * t * dz11 + (1.0d - g1) * t * dz01;
            }
            else
            {
                // bod[0..3] receive the corners in the dz00, dz10, dz11, dz01 order and bod[4]
                // counts the non-blank ones. They are cleared first because
                // ReadDataForInterpolation2 writes only non-blank corners, so a blank corner stays
                // 0 and enters the sum below as 0.
                for (int i = 0; i < 5; i++) bod[i] = 0;

                if (ReadDataForInterpolation2(r, c) == false) return retval;

                retval = (1.0d - g1) * (1.0d - t) * bod[0] + g1 * (1.0d - t) * bod[1] + g1 * t * bod[2] + (1.0d - g1) * t * bod[3];
            }

            return retval;

        }

        /// <summary>
        /// RECALC GRID DERIVED VALUES 
        /// FOR ASCII ESRI & XYZ GRIDS ONLY
        /// </summary>
        /// <returns></returns>
        private bool CalcDerived()
        {
            // Derives steps from extents: nx = 11, xlo = 0, xhi = 100 gives xstp = 10. nx or ny of
            // 1 makes the unsigned divisor 0 and the step infinite or NaN. Callers are
            // LoadSurferGridAscii and LoadSurferGSBinary; the z range comes from their header
            // values.
            xrange = xhi - xlo;
            xstp = xrange / (nx - 1);

            yrange = yhi - ylo;
            ystp = yrange / (ny - 1);

            zrange = zhi - zlo;
            return ConstructArrays();
        }

        private bool CalcDerivedNative()
        {
            // The reverse of CalcDerived, for headers that give a step instead of an upper bound:
            // nx = 11, xstp = 10, xlo = 5 gives xrange = 100 and xhi = 105.
            xrange = (nx - 1) * xstp;
            xhi = xlo + xrange;

            yrange = (ny - 1) * ystp;
            yhi = ylo + yrange;

            zrange = zhi - zlo;

            return ConstructArrays();
        }

        private bool ConstructArrays()
        {
            // Allocates a fresh nx × ny array for the next load to fill. For example, 20000 ×
            // 20000 floats need 1.6 GB; a failed allocation (out of memory or a size beyond array
            // limits) is caught and returned as false, and bGridInMemory is then left unchanged.
            try
            {
                if (useDouble)
                    dpoints = new double[nx, ny];
                else
                    fpoints = new float[nx, ny];

                bGridInMemory = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// LOADS FULL ESRI GRID
        /// Comma delimeted grid files
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool LoadEsriAsciiGrid(string sFileName, bool bHeader)
        {
            // Statistics are reset before the header is read, so an ESRI attempt that fails still
            // changes nblanks, zlo and zhi.
            nblanks = 0;
            zlo = 1E+38;
            zhi = -1E+38;

            // The reader is opened outside the try, so a missing or unreadable file throws out of
            // this method instead of returning false.
            using (StreamReader sr = new StreamReader(sFileName))
            {

                try
                {
                    // The header must be exactly six lines in this order: ncols, nrows, xllcorner,
                    // yllcorner, cellsize, nodata_value, with case-insensitive keywords. A wrong
                    // keyword or a line without a number returns false so the caller can try
                    // another format.
                    string tpm = sr.ReadLine();
                    string s1;
                    double f2;
                    double nodata;

                    // NCOLS
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "ncols")
                    {
                        // The count is truncated to an integer, so "ncols 4.9" gives 4.
                        nx = (uint)f2;
                    }
                    else
                    {
                        return false;
                    }

                    // NROWS
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "nrows")
                    {
                        ny = (uint)f2;
                    }
                    else
                    {
                        return false;
                    }

                    // XLLCORNER 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "xllcorner")
                    {
                        xlo = f2;
                    }
                    else
                    {
                        return false;
                    }


                    // YLLCORNER 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "yllcorner")
                    {
                        ylo = f2;
                    }
                    else
                    {
                        return false;
                    }

                    // CELLSIZE 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "cellsize")
                    {
                        // A single cellsize serves both axes.
                        xstp = f2;
                        ystp = f2;
                    }
                    else
                    {
                        return false;
                    }

                    // NODATA_VALUE
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f2)) return false;
                    if (s1.ToLower() == "nodata_value")
                    {
                        nodata = f2;
                    }
                    else
                    {
                        return false;
                    }

                    // XHI & YHI
                    xrange = (nx - 1) * xstp;
                    xhi = xlo + xrange;
                    yrange = (ny - 1) * ystp;
                    yhi = ylo + yrange;
                    gridtype = GridType.gtEsriASCII;

                    // A header-only call returns here: extents are set but no array is allocated
                    // and isPoints keeps its earlier value.
                    if (bHeader) return true;

                    // Если все норм - создаем массив под значения
                    ConstructArrays();

                    // на буквенном заголовке заканчиваем

                    char[] chsep = { ',', ' ' }; // комма с пробелом
                    int rowNumber = 0; // строка - по y
                    string[] strs;
                    int splitBy = 0;
                    int j;
                    double val;
                    double vsr = 0; // Cумма квадратов измерений 
                    double vnn = 0; // Сумма измерений
                    double vn = 0; // Кол-во измерений

                    while ((tpm = sr.ReadLine()) != null)
                    {
                        // Разделяем строку
                        strs = tpm.Split(chsep, StringSplitOptions.RemoveEmptyEntries);
                        splitBy = strs.Length;
                        for (j = 0; j < splitBy; j++)
                        {
                            // double.Parse uses the current culture, so the decimal separator
                            // depends on it; a bad token throws, and the catch below turns that
                            // into false.
                            val = double.Parse(strs[j]);

                            // Blank detection is exact equality with the header's NODATA_VALUE;
                            // such cells are stored as the 1.70141E+38 marker and left out of the
                            // statistics.
                            if (val == nodata)
                            {
                                nblanks++;
                                if (useDouble)
                                    dpoints[j, ny - rowNumber - 1] = 1.70141E+038;
                                else
                                    fpoints[j, ny - rowNumber - 1] = 1.70141E+038f;
                            }
                            else
                            {
                                // zlo and zhi start at ±1E+38 and are rebuilt from non-blank cells
                                // only; the ESRI header carries no z range.
                                if (zlo > val) zlo = val;
                                if (zhi < val) zhi = val;

                                if (useDouble)
                                    dpoints[j, ny - rowNumber - 1] = val;
                                else
                                    fpoints[j, ny - rowNumber - 1] = (float)val;
                                vnn += val;
                                vsr += val * val;
                                vn++;
                            }
                        }

                        rowNumber++;
                    }
                    zrange = zhi - zlo;

                    // The statistics are only computed when at least two non-blank cells were
                    // read, because n − 1 is in the divisor.
                    if (vn > 1)
                    {
                        var x = (vn * vsr - vnn * vnn) / (vn * (vn - 1));
                        zsd = Math.Sqrt(x);
                        zavg = vnn / vn;
                    }

                    isPoints = true;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Splits a header line such as "cellsize, 0.5" on commas and spaces into a keyword
        /// ("cellsize") and a number (0.5). Fewer than two tokens, or a second token that does not
        /// parse in the current culture, returns false; any tokens after the second are ignored. A
        /// null line (end of file) throws inside Split, and the calling loader's catch handles it.
        /// </summary>
        private bool ReadLineOfHeader(string tpm, out string s1, out double f2)
        {
            char[] chsep = { ',', ' ' }; // комма с пробелом
            string[] strs;

            s1 = "";
            f2 = 0;

            strs = tpm.Split(chsep, StringSplitOptions.RemoveEmptyEntries);

            if (strs.GetLength(0) < 2) return false;

            try
            {
                s1 = strs[0];
                if (!double.TryParse(strs[1], out f2)) return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// LOADS FULL SURFER ASCII GRID
        /// Comma delimeted grid files
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool LoadSurferGridAscii(string sFileName, bool bHeader)
        {
            // The Surfer ASCII blank marker is fixed here, because the DSAA header carries none.
            nblanks = 0;
            blankval = 1.70141E+38;

            using (StreamReader sr = new StreamReader(sFileName))
            {
                try
                {
                    string tpm;
                    double f1, f2;

                    // DSAA ident // Surfer
                    if (!(tpm = sr.ReadLine()).Contains("DSAA"))
                    {
                        gridtype = GridType.gtUnknown;
                        return false;
                    }

                    // NX & NY
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    nx = (uint)f1;
                    ny = (uint)f2;

                    // XLO & XHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    xlo = f1;
                    xhi = f2;

                    // YLO & YHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    ylo = f1;
                    yhi = f2;

                    // ZLO & ZHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    zlo = f1;
                    zhi = f2;

                    // CalcDerived derives the steps and allocates the arrays. zlo and zhi stay as
                    // the header gave them, because the data loop below does not update them.
                    gridtype = GridType.gtSurferASCII;
                    if (!CalcDerived()) return false;

                    if (bHeader) return true;

                    // на буквенном заголовке заканчиваем
                    char[] chsep = { ',', ' ' }; // комма с пробелом
                    // Values are read as one stream across line breaks: colNumber wraps at nx and
                    // row 0 is the first data row, at ylo. With nx = 3 the tokens 1..7 fill row 0
                    // with 1, 2, 3, row 1 with 4, 5, 6 and row 2, column 0, with 7.
                    int rowNumber = 0; // строка - по y
                    int colNumber = 0; // столбец - по x
                    string[] strs;
                    int splitBy = 0;
                    int j;
                    double val;
                    double vsr = 0; // Cумма квадратов измерений 
                    double vnn = 0; // Сумма измерений
                    double vn = 0; // Кол-во измерений

                    while ((tpm = sr.ReadLine()) != null)
                    {
                        // Разделяем строку
                        strs = tpm.Split(chsep, StringSplitOptions.RemoveEmptyEntries);
                        splitBy = strs.Length;
                        for (j = 0; j < splitBy; j++)
                        {
                            // A non-numeric token anywhere in the data returns false, even after
                            // the grid is already full, since the parse comes before the bounds
                            // check.
                            if (!double.TryParse(strs[j], out val)) return false;

                            // Once nx·ny values are stored, the break ends only the current line;
                            // later lines run this test again and are skipped the same way.
                            if (rowNumber >= ny || colNumber >= nx) break;

                            if (useDouble)
                            {
                                // Blank detection is exact equality with the parsed 1.70141E+38;
                                // such cells are stored as the marker, counted in nblanks and left
                                // out of the sums.
                                if (val != blankval)
                                    dpoints[colNumber, rowNumber] = val;
                                else
                                    dpoints[colNumber, rowNumber] = 1.70141E+038;
                            }
                            else
                                if (val != blankval)
                                    fpoints[colNumber, rowNumber] = (float)val;
                                else
                                    fpoints[colNumber, rowNumber] = 1.70141E+038f;

                            if (val != blankval)
                            {
                                vnn += val;
                                vsr += val * val;
                                vn++;
                            }
                            else
                                nblanks++;

                            colNumber++;
                            if (colNumber == nx)
                            {
                                colNumber = 0;
                                rowNumber++;
                            }
                        }
                    }

                    if (vn > 1)
                    {
                        var x = (vn * vsr - vnn * vnn) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vnn / vn;
                    }

                    isPoints = true;
                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Reads the first two tokens of a header line as numbers, so "10 20" gives f1 = 10 and f2
        /// = 20. Fewer than two tokens or a token that does not parse returns false; a null line
        /// throws inside Split.
        /// </summary>
        private bool ReadLineOfHeaderSurfer(string tmp, out double f1, out double f2)
        {
            f1 = f2 = 0;

            char[] chsep = { ',', ' ' }; // комма с пробелом
            string[] strs = tmp.Split(chsep, StringSplitOptions.RemoveEmptyEntries);
            if (strs.GetLength(0) < 2) return false;
            if (!double.TryParse(strs[0], out f1)) return false;
            if (!double.TryParse(strs[1], out f2)) return false;
            return true;
        }

        /// <summary>
        /// LOADS HUGE SURFER BINARY GRID
        /// Grid files of Surfer 5,6
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool LoadSurferGSBinary(string sFileName, bool bHeader)
        {
            // Header layout read here: a four-character tag, nx and ny as Int16, then xlo, xhi,
            // ylo, yhi, zlo and zhi as doubles. These are the bytes that ReadFromHugeSurferGrid
            // steps over with its fixed offset.
            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    char[] id_tag = new char[5];

                    // The tag is decoded as characters by the reader's default UTF-8 encoding. A
                    // file shorter than four characters returns a shorter array, the index test
                    // throws, and the catch rethrows.
                    id_tag = br.ReadChars(4);
                    if (id_tag[0] != 'D' || id_tag[1] != 'S' || id_tag[2] != 'B' || id_tag[3] != 'B')
                    {
                        br.Close();
                        return false;
                    }
                    nx = (uint)br.ReadInt16();
                    ny = (uint)br.ReadInt16();
                    xlo = br.ReadDouble();
                    xhi = br.ReadDouble();
                    ylo = br.ReadDouble();
                    yhi = br.ReadDouble();
                    zlo = br.ReadDouble();
                    zhi = br.ReadDouble();
                    gridtype = GridType.gtSurferGSBin;

                    // The file dimensions are kept as the row stride that
                    // ReadDataForInterpolation2 passes to ReadFromHugeSurferGrid.
                    onv = nx;
                    one = ny;

                    if (!CalcDerived())
                    {
                        return false;
                    }

                    // A header-only call returns after allocation, with the statistics and blank
                    // fields left unchanged.
                    if (bHeader) return true;


                    nblanks = 0;
                    blankval = 1.70141E+038;
                    double vn1 = 0;
                    double vn2 = 0;
                    double vn = 0;

                    // One file row of nx floats is read per pass; row rn of the file becomes y
                    // index rn.
                    float[] buf = new float[nx];
                    uint rn, cn;

                    for (rn = 0; rn < ny; rn++)
                    {
                        // Reads row rn from column 0 with stride nx: nx = 100, rn = 2 gives offset
                        // 56 + 800 = 856.
                        if (!ReadFromHugeSurferGrid(br, buf, nx, 0, rn, nx))
                            return false;

                        for (cn = 0; cn < nx; cn++)
                        {
                            // Blank cells are copied as the file's float value, without replacing
                            // them by the double marker.
                            if (useDouble)
                                dpoints[cn, rn] = buf[cn];
                            else
                                fpoints[cn, rn] = buf[cn];

                            // The float cells are compared with blankval narrowed to float.
                            if (buf[cn] == (float)blankval) nblanks++;

                            if (buf[cn] != (float)blankval)
                            {
                                // zlo and zhi start from the header values, so the data can only
                                // widen the range the header gave.
                                if (zlo > buf[cn]) zlo = buf[cn];
                                if (zhi < buf[cn]) zhi = buf[cn];

                                vn1 += buf[cn];
                                vn2 += (double)buf[cn] * (double)buf[cn];
                                vn++;
                            }
                        }
                    }

                    br.Close();
                    isPoints = true;

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    return true;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// LOADS HUGE SURFER GRID
        /// Grid files of Surfer 7
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool LoadSurferGridNative(string sFileName, bool bHeader)
        {
            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    int id;
                    int tag_len;
                    string idstr;

                    // file id
                    id = br.ReadInt32();
                    // The tag is compared as hex text, so the file id and every section tag go
                    // through the same Int32-to-hex conversion as the constants.
                    idstr = id.ToString("X");
                    if (idstr != file_id_str)
                    {
                        br.Close();
                        return false;
                    }

                    // hdrSize starts at this first length and grows by the lengths added below;
                    // ReadFromHugeSurferNativeGrid adds 24 to the sum to find the first data
                    // value.
                    tag_len = br.ReadInt32();
                    hdrSize = tag_len;
                    br.ReadInt32(); //resu

                    gridtype = GridType.gtSurfer7;

                    // Walks the tagged sections until the end of the stream. A header-only call
                    // returns from inside the dims section; otherwise the loop keeps reading tags
                    // after the data rows.
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        id = br.ReadInt32();
                        idstr = id.ToString("X");
                        // For a grid section the body is skipped, and if the next tag is a data
                        // tag its length is added to hdrSize twice and four characters are
                        // skipped.
                        if (idstr == grid_str)
                        {
                            tag_len = br.ReadInt32();
                            hdrSize += tag_len;
                            br.ReadChars(tag_len);

                            id = br.ReadInt32();
                            var ds = id.ToString("X");
                            if (ds == data_str)
                            {
                                tag_len = br.ReadInt32();
                                hdrSize += tag_len;
                                hdrSize += tag_len;
                                br.ReadChars(4);
                            }
                        }
                        else if (idstr == dims_str)
                        {
                            int cnt;
                            tag_len = br.ReadInt32();

                            hdrSize += tag_len;
                            cnt = br.ReadInt32();
                            ny = (uint)cnt;

                            cnt = br.ReadInt32();
                            nx = (uint)cnt;

                            xlo = br.ReadDouble();
                            ylo = br.ReadDouble();
                            xstp = br.ReadDouble();
                            ystp = br.ReadDouble();
                            zlo = br.ReadDouble();
                            zhi = br.ReadDouble();
                            br.ReadDouble(); //rotation
                            blankval = br.ReadDouble();
                            nblanks = 0;

                            gridtype = GridType.gtSurfer7;
                            // CalcDerivedNative turns the step-based header into upper bounds and
                            // allocates the arrays before any data is read.
                            if (!CalcDerivedNative()) return false;

                            if (bHeader) return true;

                            // Values are read only if a data tag comes directly after the dims
                            // fields; otherwise the arrays stay allocated but unfilled.
                            id = br.ReadInt32();
                            var ds0 = id.ToString("X");
                            if (ds0 == data_str)
                            {
                                tag_len = br.ReadInt32();
                                var buf = new double[nx];

                                double vn1 = 0;
                                double vn2 = 0;
                                double vn = 0;

                                uint rn;
                                for (rn = 0; rn < ny; rn++)
                                {
                                    // Reads file row rn from column 0 with stride nx: the offset
                                    // is hdrSize + 24 + 8·nx·rn, so hdrSize = 100, nx = 50, rn = 2
                                    // gives 924.
                                    if (!ReadFromHugeSurferNativeGrid(br, buf, nx, 0, rn, nx)) return false;
                                    uint cn;
                                    for (cn = 0; cn < nx; cn++)
                                    {
                                        // Blank detection is exact equality with the header's
                                        // blank value; such cells are replaced by the 1.70141E+38
                                        // marker.
                                        if (buf[cn] == blankval)
                                        {
                                            if (useDouble)
                                                dpoints[cn, rn] = 1.70141E+038;
                                            else
                                                fpoints[cn, rn] = 1.70141E+038f;
                                            nblanks++;
                                        }
                                        else
                                        {
                                            // As in the Surfer binary loader, zlo and zhi start
                                            // from the header and can only be widened.
                                            if (zlo > buf[cn]) zlo = buf[cn];
                                            if (zhi < buf[cn]) zhi = buf[cn];

                                            if (useDouble)
                                                dpoints[cn, rn] = buf[cn];
                                            else
                                                fpoints[cn, rn] = (float)buf[cn];

                                            vn1 += buf[cn];
                                            vn2 += buf[cn] * buf[cn];
                                            vn++;
                                        }
                                    }
                                }

                                if (vn > 1)
                                {
                                    var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                                    zsd = Math.Sqrt(Math.Abs(x));
                                    zavg = vn1 / vn;
                                }
                            }
                        }
                    }
                    br.Close();
                    isPoints = true;
                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// LOADS HUGE GEOSOFT GRID
        /// Grid files of Geosoft
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private bool LoadGeosoftGrid(string sFileName, bool bHeader)
        {
            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    // Header fields are read in declaration order of geos: five Int32 (ES, SF, NE,
                    // NV, KX), then seven doubles. That is 76 bytes, and the 436 bytes skipped
                    // below bring the position to 512, the data start used by
                    // ReadFromHugeGeosoftGrid.
                    geos gh = new geos();
                    gh.ES = br.ReadInt32();
                    // Only ES = 2 is accepted, which matches the 2-byte shorts read into the
                    // buffers below; any other value returns false as "not this format".
                    if (gh.ES != 2)
                    {
                        br.Close();
                        return false;
                    }
                    gh.SF = br.ReadInt32();
                    gh.NE = br.ReadInt32();
                    gh.NV = br.ReadInt32();
                    gh.KX = br.ReadInt32();
                    gh.DE = br.ReadDouble();
                    gh.DV = br.ReadDouble();
                    gh.X0 = br.ReadDouble();
                    gh.Y0 = br.ReadDouble();
                    gh.ROT = br.ReadDouble();
                    gh.ZBASE = br.ReadDouble();
                    gh.ZMULT = br.ReadDouble();

                    gridtype = GridType.gtGeosoft;

                    xlo = gh.X0;
                    ylo = gh.Y0;
                    zbase = gh.ZBASE;
                    zmult = gh.ZMULT;

                    onv = (uint)gh.NV;
                    one = (uint)gh.NE;

                    // KX => if - then NV => X --*** GOOD FOR US, if not => NE => X
                    if (gh.KX == -1)
                    {
                        // With KX = -1 the NV count runs along x with step DV, and NE runs along y
                        // with step DE. NV = 5, DV = 2, X0 = 10 gives xrange = 8 and xhi = 18. The
                        // else branch swaps the roles.
                        xrange = (gh.NV - 1) * gh.DV;
                        xhi = gh.X0 + xrange;

                        yrange = (gh.NE - 1) * gh.DE;
                        yhi = gh.Y0 + yrange;

                        nx = (uint)gh.NV;
                        ny = (uint)gh.NE;
                        xstp = gh.DV;
                        ystp = gh.DE;
                        gkx = -1;
                    }
                    else
                    {
                        xrange = (gh.NE - 1) * gh.DE;
                        xhi = gh.X0 + xrange;

                        yrange = (gh.NV - 1) * gh.DV;
                        yhi = gh.Y0 + yrange;

                        nx = (uint)gh.NE;
                        ny = (uint)gh.NV;
                        xstp = gh.DE;
                        ystp = gh.DV;
                        gkx = 1;
                    }

                    // ConstructArrays is called directly because the extents were set above;
                    // zrange is computed only after the data pass.
                    if (!ConstructArrays())
                        return false;

                    if (bHeader) return true;


                    // Moves from byte 76 to byte 512, the start of the data.
                    br.ReadBytes(436);
                    nblanks = 0;
                    zlo = 1E+39;
                    zhi = -1E+39;

                    // One stored row holds NE shorts; there are NV stored rows.
                    short[] crap = new short[gh.NE];

                    uint tei, biz;
                    double zv;
                    double vn1 = 0;
                    double vn2 = 0; 
                    double vn = 0;
                    
                    for (tei = 0; tei < gh.NV; tei++)
                    {
                        // Reads stored row tei from element 0 with stride NE: NE = 100, tei = 3
                        // gives offset 512 + 600 = 1112.
                        if (!ReadFromHugeGeosoftGrid(br, crap, (uint)gh.NE, tei, 0, (uint)gh.NE))
                            return false;

                        for (biz = 0; biz < gh.NE; biz++)
                        {
                            // Shorts at or below -32767 (that is, -32767 and -32768) are blank and
                            // become the 1.70141E+38 marker.
                            if (crap[biz] <= -32767)
                            {
                                nblanks++;
                                if (useDouble)
                                {
                                    // With KX = -1 a stored row is an x column, so it goes to
                                    // [tei, biz]; otherwise a stored row runs along x and the
                                    // indices are swapped.
                                    if (gh.KX == -1) dpoints[tei, biz] = 1.70141E+038;
                                    else dpoints[biz, tei] = 1.70141E+038;
                                }
                                else
                                {
                                    if (gh.KX == -1) fpoints[tei, biz] = 1.70141E+038f;
                                    else fpoints[biz, tei] = 1.70141E+038f;
                                }
                            }
                            else
                            {
                                // Scaled value: a stored 250 with ZMULT = 10 and ZBASE = 100 gives
                                // 125. The division is in double because ZMULT is double.
                                zv = crap[biz] / gh.ZMULT + gh.ZBASE;

                                if (zv < zlo) zlo = zv;
                                if (zv > zhi) zhi = zv;

                                if (useDouble)
                                {
                                    if (gh.KX == -1) dpoints[tei, biz] = zv;
                                    else dpoints[biz, tei] = zv;
                                }
                                else
                                {
                                    if (gh.KX == -1) fpoints[tei, biz] = (float)zv;
                                    else fpoints[biz, tei] = (float)zv;
                                }
                                vn1 += zv;
                                vn2 += zv * zv;
                                vn++;
                            }
                        }
                    }

                    br.Close();
                    zrange = zhi - zlo;
                    isPoints = true;

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    return true;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// LOADS WINDOW SURFER GSBINARY(5&6) GRID
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <returns></returns>
        private bool LoadWindowSurferGSBinary(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem)
        {
            uint tei, tej, tk, l0, k0;
            double nexl, neyl;

            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    char[] id_tag = new char[5];

                    id_tag = br.ReadChars(4);
                    if (id_tag[0] != 'D' || id_tag[1] != 'S' || id_tag[2] != 'B' || id_tag[3] != 'B')
                    {
                        br.Close();
                        return false;
                    }
                    nx = (uint)br.ReadInt16();
                    ny = (uint)br.ReadInt16();
                    // onv is passed as the row stride to ReadFromHugeSurferGrid when reading this
                    // window, so it keeps the file's nx.
                    onv = nx;
                    one = ny;
                    // nexl and neyl keep the file origin, since xlo and ylo are overwritten with
                    // the window origin below.
                    nexl = br.ReadDouble();
                    xhi = br.ReadDouble();
                    neyl = br.ReadDouble();
                    yhi = br.ReadDouble();
                    zlo = br.ReadDouble();
                    zhi = br.ReadDouble();
                    gridtype = GridType.gtSurferGSBin;

                    // Desast..... ne edinoj informatsii o rasmere ============================
                    xstp = (xhi - nexl) / (nx - 1);
                    ystp = (yhi - neyl) / (ny - 1);

                    // Window indices: floor of the low edge minus lem, clamped at 0, and ceiling
                    // of the high edge plus lem, clamped at the last index. With nexl = 0, xstp =
                    // 10, gx1 = 35, gx2 = 62 and lem = 1, l0 = 3 − 1 = 2 and l1 = 7 + 1 = 8, so
                    // the window has 7 columns. lem is subtracted in double, so a negative start
                    // is clamped instead of wrapping. gx2 below gx1 gives l1 < l0, and the
                    // unsigned width then wraps.
                    l0 = (uint)Math.Max(0, Math.Floor((gx1 - nexl) / xstp) - lem);
                    uint l1 = (uint)Math.Min(nx - 1, Math.Ceiling((gx2 - nexl) / xstp) + lem);
                    k0 = (uint)Math.Max(0, Math.Floor((gy1 - neyl) / ystp) - lem);
                    uint k1 = (uint)Math.Min(ny - 1, Math.Ceiling((gy2 - neyl) / ystp) + lem);

                    // The fields now describe the window: in the example above xlo = 20 and xhi =
                    // 80.
                    nx = l1 - l0 + 1;
                    ny = k1 - k0 + 1;
                    xlo = nexl + l0 * xstp;
                    ylo = neyl + k0 * ystp;

                    xhi = nexl + l1 * xstp;
                    yhi = neyl + k1 * ystp;
                    xrange = xhi - xlo;
                    yrange = yhi - ylo;

                    ////////========================================================

                    if (!ConstructArrays())
                    {
                        // On allocation failure the origin is put back, but nx, ny and the upper
                        // bounds keep the window values.
                        xlo = nexl;
                        ylo = neyl;
                        return false;
                    }

                    nblanks = 0;
                    // Cells are compared as float widened to double with this value, using >=.
                    blankval = 1.701410009187828E+038;
                    zlo = 1E+39;
                    zhi = -1E+39;
                    tk = 0;

                    // The buffer holds one window row, and the read stops at its length.
                    float[] crap = new float[l1 - l0 + 1];

                    double vn1 = 0;
                    double vn2 = 0;
                    double vn = 0;

                    for (tej = k0; tej <= k1; tej++)
                    {
                        // Reads window row tej starting at column l0, with the file width onv as
                        // stride: onv = 100, tej = 5, l0 = 2 gives offset 56 + 2000 + 8 = 2064. tk
                        // is the matching row in the window, starting at 0.
                        if (!ReadFromHugeSurferGrid(br, crap, l1 - l0 + 1, l0, tej, onv))
                            return false;

                        for (tei = 0; tei < l1 - l0 + 1; tei++)
                        {
                            // Blank cells are copied as the raw file value before being counted
                            // and skipped.
                            if (useDouble)
                                dpoints[tei, tk] = crap[tei];
                            else
                                fpoints[tei, tk] = crap[tei];

                            if (crap[tei] >= blankval)
                            {
                                nblanks++;
                                continue;
                            }
                            else
                            {
                                if (zlo > crap[tei]) zlo = crap[tei];
                                if (zhi < crap[tei]) zhi = crap[tei];

                                vn1 += crap[tei];
                                vn2 += (double)crap[tei] * (double)crap[tei];
                                vn++;
                            }
                        }
                        tk++;
                    }

                    zrange = zhi - zlo;

                    br.Close();
                    isPoints = true;

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    return true;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// LOADS WINDOW GEOSOFT GRID
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <param name="lem"></param>
        /// <returns></returns>
        private bool LoadWindowGeosoftGrid(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem)
        {
            uint r, c, i, j;

            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    geos gh = new geos();
                    gh.ES = br.ReadInt32();
                    if (gh.ES != 2)
                    {
                        br.Close();
                        return false;
                    }
                    gh.SF = br.ReadInt32();
                    gh.NE = br.ReadInt32();
                    gh.NV = br.ReadInt32();
                    gh.KX = br.ReadInt32();
                    gh.DE = br.ReadDouble();
                    gh.DV = br.ReadDouble();
                    gh.X0 = br.ReadDouble();
                    gh.Y0 = br.ReadDouble();
                    gh.ROT = br.ReadDouble();
                    gh.ZBASE = br.ReadDouble();
                    gh.ZMULT = br.ReadDouble();

                    gridtype = GridType.gtGeosoft;

                    xlo = gh.X0;
                    ylo = gh.Y0;
                    zbase = gh.ZBASE;
                    zmult = gh.ZMULT;

                    onv = (uint)gh.NV;
                    one = (uint)gh.NE;

                    // vyboram limity
                    double dx = gh.KX == -1 ? gh.DV : gh.DE, dy = gh.KX == -1 ? gh.DE : gh.DV;
                    // Unlike the Surfer and ESRI window loaders, these indices are not clamped.
                    // lem is subtracted in unsigned arithmetic: a floor of 1 with lem = 2 wraps to
                    // 4294967295, which reads as -1 after the int cast below and raises
                    // MyException.
                    r = (uint)Math.Floor((gx1 - gh.X0) / dx) - lem;
                    uint r1 = (uint)Math.Ceiling((gx2 - gh.X0) / dx) + lem;
                    c = (uint)Math.Floor((gy1 - gh.Y0) / dy) - lem;
                    uint c1 = (uint)Math.Ceiling((gy2 - gh.Y0) / dy) + lem;

                    // proveriaem ne lezt li za granitsu chego ili ne 0 (neg chislo)
                    if ((int)r < 0 || (int)c < 0)
                    {
                        br.Close();
                        throw new MyException("Required grid is greater then {0}", sFileName);
                    }
                    // A window end on or past the last index raises MyException, with the file
                    // name filled into the message, instead of shrinking the window.
                    if (gh.KX == -1)
                    {
                        if (r1 >= gh.NV || c1 >= gh.NE)
                        {
                            br.Close();
                            throw new MyException("Required grid is greater then {0}", sFileName);
                        }
                    }
                    else
                    {
                        if (r1 >= gh.NE || c1 >= gh.NV)
                        {
                            br.Close();
                            throw new MyException("Required grid is greater then {0}", sFileName);
                        }
                    }
                    //----------------------
                    if (gh.KX == -1)
                    {
                        // Window extents: X0 = 10, DV = 2, r = 3, r1 = 7 gives xlo = 16, xrange =
                        // 8 and nx = 5.
                        xlo = gh.X0 + r * gh.DV;
                        ylo = gh.Y0 + c * gh.DE;

                        xrange = (r1 - r) * gh.DV;
                        xhi = xlo + xrange;

                        yrange = (c1 - c) * gh.DE;
                        yhi = ylo + yrange;

                        nx = (r1 - r + 1);
                        ny = (c1 - c + 1);
                        xstp = gh.DV;
                        ystp = gh.DE;
                        gkx = -1;
                    }
                    else
                    {
                        xlo = gh.X0 + r * gh.DE;
                        ylo = gh.Y0 + c * gh.DV;

                        xrange = (r1 - r) * gh.DE;
                        xhi = xlo + xrange;

                        yrange = (c1 - c) * gh.DV;
                        yhi = ylo + yrange;

                        nx = (r1 - r + 1);
                        ny = (c1 - c + 1);
                        xstp = gh.DE;
                        ystp = gh.DV;
                        gkx = 1;
                    }

                    ////////========================================================

                    if (!ConstructArrays())
                    {
                        // On allocation failure the file origin is put back, with the window sizes
                        // left as they are.
                        xlo = gh.X0;
                        ylo = gh.Y0;
                        return false;
                    }

                    nblanks = 0;
                    zlo = 1E+39;
                    zhi = -1E+39;

                    // The buffer is one full stored row of NE shorts; the read count stops at its
                    // length.
                    short[] crap = new short[gh.NE];

                    uint tei, l0, k0, tf;
                    double zv;
                    double vn1 = 0;
                    double vn2 = 0;
                    double vn = 0;


                    // With KX = -1 each stored row is an x column: rows r..r1 are read from
                    // element 0, and elements c..c1 of each are picked by their absolute index
                    // into window row k0.
                    if (gh.KX == -1)
                    {
                        l0 = 0;
                        for (tei = r; tei <= r1; tei++)
                        {
                            // Offset 512 + 2·NE·tei: with NE = 100 and tei = 4 it is 1312.
                            if (!ReadFromHugeGeosoftGrid(br, crap, (uint)(c1 - c + 1), tei, 0, one))
                                return false;

                            k0 = 0;
                            for (tf = c; tf <= c1; tf++)
                            {
                                // Same blank rule as the full loader: -32767 and below become the
                                // marker and are counted.
                                if (crap[tf] <= -32767)
                                {
                                    nblanks++;
                                    if (useDouble)
                                    {
                                        dpoints[l0, k0] = 1.70141E+038;
                                    }
                                    else
                                    {
                                        fpoints[l0, k0] = 1.70141E+038f;
                                    }
                                }
                                else
                                {
                                    zv = crap[tf] / gh.ZMULT + gh.ZBASE;

                                    if (zv < zlo) zlo = zv;
                                    if (zv > zhi) zhi = zv;

                                    if (useDouble)
                                        dpoints[l0, k0] = zv;
                                    else
                                        fpoints[l0, k0] = (float)zv;

                                    vn1 += zv;
                                    vn2 += zv * zv;
                                    vn++;
                                }
                                k0++;
                            }
                            l0++;
                        }

                    }
                    else
                    {
                        // Buffer reading -----
                        l0 = 0;
                        // In the other orientation a stored row runs along x: rows c..c1 are read
                        // whole, and elements r..r1 become window columns k0 of window row l0.
                        for (i = c; i <= c1; i++)
                        {
                            if (!ReadFromHugeGeosoftGrid(br, crap, (uint)(r1 - r + 1), i, 0, one))
                                return false;

                            k0 = 0;
                            for (j = r; j <= r1; j++)
                            {
                                if (crap[j] <= -32767)
                                {
                                    nblanks++;
                                    if (useDouble)
                                    {
                                        dpoints[k0, l0] = 1.70141E+038;
                                    }
                                    else
                                    {
                                        fpoints[k0, l0] = 1.70141E+038f;
                                    }
                                }
                                else
                                {
                                    zv = crap[j] / gh.ZMULT + gh.ZBASE;

                                    if (zv < zlo) zlo = zv;
                                    if (zv > zhi) zhi = zv;


                                    if (useDouble)
                                        dpoints[k0, l0] = zv;
                                    else
                                        fpoints[k0, l0] = (float)zv;

                                    vn1 += zv;
                                    vn2 += zv * zv;
                                    vn++;
                                }
                                k0++;
                            }
                            l0++;
                        }
                    }

                    br.Close();
                    zrange = zhi - zlo;
                    isPoints = true;

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    return true;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// LOADS WINDOW SURFER NATIVE GRID
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <returns></returns>
        private bool LoadWindowSurferGridNative(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem)
        {
            uint r, c, tp;

            using (br = new BinaryReader(File.OpenRead(sFileName)))
            {
                try
                {
                    int id;
                    int tag_len;
                    string idstr;

                    // file id
                    id = br.ReadInt32();
                    idstr = id.ToString("X");
                    if (idstr != file_id_str)
                    {
                        br.Close();
                        return false;
                    }

                    tag_len = br.ReadInt32();
                    hdrSize = tag_len;
                    br.ReadInt32(); //resu

                    gridtype = GridType.gtSurfer7;
                    double galo;
                    double gabe;


                    // Same section walk as LoadSurferGridNative, with the window cut as soon as
                    // the dims section is known.
                    while (br.BaseStream.Position != br.BaseStream.Length)
                    {
                        id = br.ReadInt32();
                        idstr = id.ToString("X");
                        if (idstr == grid_str)
                        {
                            tag_len = br.ReadInt32();
                            hdrSize += tag_len;
                            br.ReadChars(tag_len);

                            id = br.ReadInt32();
                            var ds = id.ToString("X");
                            if (ds == data_str)
                            {
                                tag_len = br.ReadInt32();
                                hdrSize += tag_len;
                                hdrSize += tag_len;
                                br.ReadChars(4);
                            }
                        }
                        else if (idstr == dims_str)
                        {
                            int cnt;
                            tag_len = br.ReadInt32();

                            hdrSize += tag_len;
                            cnt = br.ReadInt32();
                            ny = (uint)cnt;

                            cnt = br.ReadInt32();
                            nx = (uint)cnt;

                            xlo = br.ReadDouble();
                            ylo = br.ReadDouble();
                            xstp = br.ReadDouble();
                            ystp = br.ReadDouble();
                            zlo = br.ReadDouble();
                            zhi = br.ReadDouble();
                            br.ReadDouble(); //rotation
                            blankval = br.ReadDouble();
                            nblanks = 0;

                            gridtype = GridType.gtSurfer7;

                            // Formiruem okno | NEW SIZES/LOCATIONS
                            r = (uint)Math.Max(0, Math.Floor((gx1 - xlo) / xstp) - lem);
                            uint r1 = (uint)Math.Min(nx - 1, Math.Ceiling((gx2 - xlo) / xstp) + lem);
                            c = (uint)Math.Max(0, Math.Floor((gy1 - ylo) / ystp) - lem);
                            uint c1 = (uint)Math.Min(ny - 1, Math.Ceiling((gy2 - ylo) / ystp) + lem);
                            // The file dimensions are saved as the row stride for
                            // ReadFromHugeSurferNativeGrid before nx and ny become the window
                            // size.
                            onv = nx;
                            one = ny;

                            nx = r1 - r + 1;
                            ny = c1 - c + 1;

                            galo = xlo;
                            gabe = ylo;

                            // Window origin from the file origin galo, gabe: galo = 0, xstp = 5, r
                            // = 4 gives xlo = 20.
                            xlo = galo + r * xstp;
                            ylo = gabe + c * ystp;
                            xhi = galo + r1 * xstp;
                            yhi = gabe + c1 * ystp;

                            xrange = xhi - xlo;
                            yrange = yhi - ylo;
                            //--------------------------------------

                            if (!ConstructArrays())
                            {
                                xlo = galo;
                                ylo = gabe;
                                return false;
                            }

                            // As in the full loader, values are read only if the data tag comes
                            // directly after the dims fields.
                            id = br.ReadInt32();
                            var ds0 = id.ToString("X");
                            if (ds0 == data_str)
                            {
                                tag_len = br.ReadInt32();

                                double vn1 = 0;
                                double vn2 = 0;
                                double vn = 0;

                                uint l0 = 0;

                                var buf = new double[r1 - r + 1];

                                for (tp = c; tp <= c1; tp++)
                                {
                                    // Reads window row tp from column r with the file width onv as
                                    // stride: the offset is hdrSize + 24 + 8·onv·tp + 8·r. l0 is
                                    // the matching window row.
                                    if (!ReadFromHugeSurferNativeGrid(br, buf, r1 - r + 1, r, tp, onv))
                                        return false;

                                    for (uint cn = 0; cn < r1 - r + 1; cn++)
                                    {
                                        // Here blank detection uses >= the header value, whereas
                                        // the full Surfer 7 loader uses exact equality.
                                        if (buf[cn] >= blankval)
                                        {
                                            if (useDouble)
                                                dpoints[cn, l0] = 1.70141E+038;
                                            else
                                                fpoints[cn, l0] = 1.70141E+038f;
                                            nblanks++;
                                        }
                                        else
                                        {
                                            if (zlo > buf[cn]) zlo = buf[cn];
                                            if (zhi < buf[cn]) zhi = buf[cn];

                                            if (useDouble)
                                                dpoints[cn, l0] = buf[cn];
                                            else
                                                fpoints[cn, l0] = (float)buf[cn];

                                            vn1 += buf[cn];
                                            vn2 += buf[cn] * buf[cn];
                                            vn++;
                                        }
                                    }
                                    l0++;
                                }
                                zrange = zhi - zlo;

                                if (vn > 1)
                                {
                                    var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                                    zsd = Math.Sqrt(Math.Abs(x));
                                    zavg = vn1 / vn;
                                }
                            }
                        }
                    }
                    br.Close();
                    isPoints = true;
                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// LOADS WINDOW ESRI ASCII
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <returns></returns>
        private bool LoadWindowEsriAscii(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem)
        {
            nblanks = 0;
            zlo = 1E+38;
            zhi = -1E+38;

            double gbe, gab;

            using (StreamReader sr = new StreamReader(sFileName))
            {

                try
                {
                    string tpm = sr.ReadLine();
                    string s1;
                    double f1;
                    double nodata;

                    // NCOLS
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "ncols")
                    {
                        nx = (uint)f1;
                    }
                    else
                    {
                        return false;
                    }

                    // NROWS
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "nrows")
                    {
                        ny = (uint)f1;
                    }
                    else
                    {
                        return false;
                    }

                    // XLLCORNER 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "xllcorner")
                    {
                        xlo = f1;
                    }
                    else
                    {
                        return false;
                    }

                    // YLLCORNER 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "yllcorner")
                    {
                        ylo = f1;
                    }
                    else
                    {
                        return false;
                    }

                    // CELLSIZE 
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "cellsize")
                    {
                        xstp = f1;
                        ystp = f1;
                    }
                    else
                    {
                        return false;
                    }

                    // NODATA_VALUE
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeader(tpm, out s1, out f1)) return false;
                    if (s1.ToLower() == "nodata_value")
                    {
                        nodata = f1;
                    }
                    else
                    {
                        return false;
                    }

                    // XHI & YHI
                    xrange = (nx - 1) * xstp;
                    xhi = xlo + xrange;
                    yrange = (ny - 1) * ystp;
                    yhi = ylo + yrange;
                    gridtype = GridType.gtEsriASCII;

                    // PAKEICIAM LANGUS
                    uint r = (uint)Math.Max(0, Math.Floor((gx1 - xlo) / xstp) - lem);
                    uint r1 = (uint)Math.Min(nx - 1, Math.Ceiling((gx2 - xlo) / xstp) + lem);
                    uint c = (uint)Math.Max(0, Math.Floor((gy1 - ylo) / ystp) - lem);
                    uint c1 = (uint)Math.Min(ny - 1, Math.Ceiling((gy2 - ylo) / ystp) + lem);

                    // one, the file row count, is used below to flip text lines into y indices;
                    // onv keeps the file column count.
                    onv = nx;
                    one = ny;


                    gbe = xlo;
                    gab = ylo;

                    // Если все норм - создаем массив под значения
                    nx = r1 - r + 1;
                    ny = c1 - c + 1;
                    xlo = gbe + r * xstp;
                    ylo = gab + c * ystp;
                    xhi = gbe + r1 * xstp;
                    yhi = gab + c1 * ystp;
                    xrange = xhi - xlo;
                    yrange = yhi - ylo;
                    // The array is sized to the window; every text row and token is still parsed,
                    // and only those inside the window are stored.
                    ConstructArrays();

                    // на буквенном заголовке заканчиваем

                    char[] chsep = { ',', ' ' }; // комма с пробелом
                    // gjf counts data lines read, top line first, so a line's y index in the file
                    // grid is one - gjf - 1.
                    int gjf = 0;
                    string[] strs;
                    int splitBy = 0;
                    int j;
                    double val;
                    double vn1 = 0; // Сумма измерений
                    double vn2 = 0; // Cумма квадратов измерений 
                    double vn = 0; // Кол-во измерений

                    while ((tpm = sr.ReadLine()) != null)
                    {
                        // Разделяем строку
                        strs = tpm.Split(chsep, StringSplitOptions.RemoveEmptyEntries);
                        splitBy = strs.Length;
                        for (j = 0; j < splitBy; j++)
                        {
                            // double.Parse throws on a bad token, and the catch returns false, so
                            // text outside the window must parse too.
                            val = double.Parse(strs[j]);

                            // tinka bloke
                            if (j >= r && j <= r1 && one - gjf - 1 >= c && one - gjf - 1 <= c1)
                            {
                                // Blank detection allows a tolerance of ±0.000001 around
                                // NODATA_VALUE, where the full ESRI loader needs exact equality.
                                if (val >= nodata - 0.000001 && val <= nodata + 0.000001)
                                {
                                    nblanks++;
                                    if (useDouble)
                                        dpoints[j - r, one - gjf - 1 - c] = 1.70141E+38;
                                    else
                                        fpoints[j - r, one - gjf - 1 - c] = 1.70141E+038f;
                                }
                                else
                                {
                                    if (zlo > val) zlo = val;
                                    if (zhi < val) zhi = val;

                                    if (useDouble)
                                        dpoints[j - r, one - gjf - 1 - c] = val;
                                    else
                                        fpoints[j - r, one - gjf - 1 - c] = (float)val;

                                    vn1 += val;
                                    vn2 += val * val;
                                    vn++;
                                }
                            }
                        }

                        gjf++;
                    }
                    zrange = zhi - zlo;
                    isPoints = true;

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1u));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Load Window Surver ASCII (DSAA)
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="gx1"></param>
        /// <param name="gx2"></param>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <param name="lem"></param>
        /// <returns></returns>
        private bool LoadWindowSurferAscii(string sFileName, double gx1, double gx2, double gy1, double gy2, uint lem)
        {
            // Unlike LoadSurferGridAscii, this loader does not reset nblanks and does not count
            // blanks, and zlo and zhi keep the header values.
            blankval = 1.70141E+38;

            using (StreamReader sr = new StreamReader(sFileName))
            {
                try
                {
                    string tpm;
                    double f1, f2;

                    // DSAA ident // Surfer
                    if (!(tpm = sr.ReadLine()).Contains("DSAA"))
                    {
                        gridtype = GridType.gtUnknown;
                        return false;
                    }

                    // NX & NY
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    nx = (uint)f1;
                    ny = (uint)f2;

                    // XLO & XHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    xlo = f1;
                    xhi = f2;

                    // YLO & YHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    ylo = f1;
                    yhi = f2;

                    // ZLO & ZHI
                    tpm = sr.ReadLine();
                    if (!ReadLineOfHeaderSurfer(tpm, out f1, out f2)) return false;
                    zlo = f1;
                    zhi = f2;

                    gridtype = GridType.gtSurferASCII;


                    // Formiruem okno | NEW SIZES/LOCATIONS
                    xstp = (xhi - xlo) / (nx - 1);
                    ystp = (yhi - ylo) / (ny - 1);

                    uint r = (uint)Math.Max(0, Math.Floor((gx1 - xlo) / xstp) - lem);
                    uint r1 = (uint)Math.Min(nx - 1, Math.Ceiling((gx2 - xlo) / xstp) + lem);
                    uint c = (uint)Math.Max(0, Math.Floor((gy1 - ylo) / ystp) - lem);
                    uint c1 = (uint)Math.Min(ny - 1, Math.Ceiling((gy2 - ylo) / ystp) + lem);

                    double galo = xlo;
                    double gabe = ylo;
                    // onv keeps the file column count, which is the point where the value stream
                    // wraps to the next row in the loop below.
                    onv = nx;
                    one = ny;
                    nx = r1 - r + 1;
                    ny = c1 - c + 1;

                    xlo = galo + r * xstp;
                    ylo = gabe + c * ystp;
                    xhi = galo + r1 * xstp;
                    yhi = gabe + c1 * ystp;

                    xrange = xhi - xlo;
                    yrange = yhi - ylo;
                    //--------------------------------------
                    if (!ConstructArrays()) return false;

                    // на буквенном заголовке заканчиваем
                    char[] chsep = { ',', ' ' }; // комма с пробелом
                    int rowNumber = 0; // строка - по y
                    int colNumber = 0; // столбец - по x
                    string[] strs;
                    int splitBy = 0;
                    int j;
                    double val;
                    double vn1 = 0; // Сумма измерений
                    double vn2 = 0; // Cумма квадратов измерений 
                    double vn = 0; // Кол-во измерений

                    while ((tpm = sr.ReadLine()) != null)
                    {
                        // Разделяем строку
                        strs = tpm.Split(chsep, StringSplitOptions.RemoveEmptyEntries);
                        splitBy = strs.Length;
                        for (j = 0; j < splitBy; j++)
                        {
                            if (!double.TryParse(strs[j], out val)) return false;

                            // Only values inside columns r..r1 and rows c..c1 are stored, shifted
                            // so that the window starts at [0, 0].
                            if (colNumber >= r && colNumber <= r1 &&
                                rowNumber >= c && rowNumber <= c1)
                            {
                                // Blank values are written back as blankval itself, the same
                                // 1.70141E+38 marker, and are left out of the sums.
                                if (val != blankval)
                                {
                                    if (useDouble) dpoints[colNumber - r, rowNumber - c] = val;
                                    else fpoints[colNumber - r, rowNumber - c] = (float)val;

                                    vn1 += val;
                                    vn2 += val * val;
                                    vn++;
                                }
                                else
                                    if (useDouble) dpoints[colNumber - r, rowNumber - c] = blankval;
                                    else fpoints[colNumber - r, rowNumber - c] = (float)blankval;
                            }

                            colNumber++;
                            // Wraps at the file width, not the window width, so row numbers follow
                            // the file layout.
                            if (colNumber == onv)
                            {
                                colNumber = 0;
                                rowNumber++;
                            }
                        }
                    }

                    if (vn > 1)
                    {
                        var x = (vn * vn2 - vn1 * vn1) / (vn * (vn - 1));
                        zsd = Math.Sqrt(Math.Abs(x));
                        zavg = vn1 / vn;
                    }

                    isPoints = true;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }



        /// <summary>
        /// Reads the four corners of cell (l0, k0) straight from the file into bod, in the order
        /// BilinearInterpol expects: bod[0] = (l0, k0), bod[1] = (l0+1, k0), bod[2] = (l0+1, k0+1),
        /// bod[3] = (l0, k0+1). Only non-blank corners are written, and bod[4] counts them. For
        /// grid types other than the three binary ones nothing is read and it returns true, so the
        /// corners stay 0.
        /// </summary>
        private bool ReadDataForInterpolation2(uint l0, uint k0)
        {
            double[] dd = new double[2];
            float[] fd = new float[2];
            short[] sd = new short[2];

            if (gridtype == GridType.gtSurferGSBin)
            {
                // Two floats from file row k0 starting at column l0, then two from row k0+1; onv
                // is the file width, so the offsets follow ReadFromHugeSurferGrid.
                if (!ReadFromHugeSurferGrid(br, fd, 2, l0, k0, onv)) return false;
                if (fd[0] < 1E+38)
                {
                    bod[0] = fd[0];
                    bod[4]++;
                }
                if (fd[1] < 1E+38)
                {
                    bod[1] = fd[1];
                    bod[4]++;
                }
                if (!ReadFromHugeSurferGrid(br, fd, 2, l0, k0 + 1, onv)) return false;
                if (fd[0] < 1E+38)
                {
                    bod[3] = fd[0];
                    bod[4]++;
                }
                if (fd[1] < 1E+38)
                {
                    bod[2] = fd[1];
                    bod[4]++;
                }
            }

            if (gridtype == GridType.gtSurfer7)
            {
                if (!ReadFromHugeSurferNativeGrid(br, dd, 2, l0, k0, onv)) return false;
                if (dd[0] < 1E+38)
                {
                    bod[0] = dd[0];
                    bod[4]++;
                }
                if (dd[1] < 1E+38)
                {
                    bod[1] = dd[1];
                    bod[4]++;
                }
                if (!ReadFromHugeSurferNativeGrid(br, dd, 2, l0, k0 + 1, onv)) return false;
                if (dd[0] < 1E+38)
                {
                    bod[3] = dd[0];
                    bod[4]++;
                }
                if (dd[1] < 1E+38)
                {
                    bod[2] = dd[1];
                    bod[4]++;
                }
            }

            if (gridtype == GridType.gtGeosoft)
            {
                // With gkx = -1 a stored row is an x column: stored row l0 gives the k0 and k0+1
                // corners (bod[0], bod[3]), and stored row l0+1 gives bod[1] and bod[2]. The other
                // branch reads stored rows k0 and k0+1 along x.
                if (gkx == -1)
                {
                    // Buffer reading -----
                    if (!ReadFromHugeGeosoftGrid(br, sd, 2, l0, k0, one)) return false;
                    // Shorts above -32767 are values and are scaled as s / zmult + zbase; this
                    // matches the loaders' rule that -32767 and below are blank.
                    if (sd[0] > -32767)
                    {
                        bod[0] = sd[0] / zmult + zbase;
                        bod[4]++;
                    }
                    if (sd[1] > -32767)
                    {
                        bod[3] = sd[1] / zmult + zbase;
                        bod[4]++;
                    }
                    if (!ReadFromHugeGeosoftGrid(br, sd, 2, l0 + 1, k0, one)) return false;
                    if (sd[0] > -32767)
                    {
                        bod[1] = sd[0] / zmult + zbase;
                        bod[4]++;
                    }
                    if (sd[1] > -32767)
                    {
                        bod[2] = sd[1] / zmult + zbase;
                        bod[4]++;
                    }
                }
                else
                {
                    // Buffer reading -----
                    if (!ReadFromHugeGeosoftGrid(br, sd, 2, k0, l0, one)) return false;
                    if (sd[0] > -32767)
                    {
                        bod[0] = sd[0] / zmult + zbase;
                        bod[4]++;
                    }
                    if (sd[1] > -32767)
                    {
                        bod[1] = sd[1] / zmult + zbase;
                        bod[4]++;
                    }
                    if (!ReadFromHugeGeosoftGrid(br, sd, 2, k0 + 1, l0, one)) return false;
                    if (sd[0] > -32767)
                    {
                        bod[3] = sd[0] / zmult + zbase;
                        bod[4]++;
                    }
                    if (sd[1] > -32767)
                    {
                        bod[2] = sd[1] / zmult + zbase;
                        bod[4]++;
                    }
                }
            }
            return true;

        }



        /// <summary>
        /// Seeks to 512 + 2·nelem·xi + 2·yi, where xi is the stored row, yi the element within it
        /// and nelem the stored row length. It then reads shorts until nelem values are read or buf
        /// is full. NE = 100, xi = 3, yi = 5 gives 512 + 600 + 10 = 1122. Reading past the end of
        /// the stream throws, and the exception is rethrown.
        /// </summary>
        private bool ReadFromHugeGeosoftGrid(BinaryReader bin, short[] buf, uint n, uint xi, uint yi, uint nelem)
        {
            try
            {
                uint i;
                long pos = 512L + ((2L * nelem * xi) + (2L * yi));
                bin.BaseStream.Seek(pos, SeekOrigin.Begin);

                for (i = 0; i < nelem && i < buf.Length; i++)
                {
                    buf[i] = bin.ReadInt16();
                }
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Seeks to 56 + 4·nelem·k0 + 4·l0, where 56 is the header read by LoadSurferGSBinary (four
        /// one-byte tag characters, two Int16, six doubles). It reads floats until nelem values or
        /// the end of buf. nelem = 100, k0 = 5, l0 = 2 gives 2064. End of stream throws and is
        /// rethrown.
        /// </summary>
        private bool ReadFromHugeSurferGrid(BinaryReader bin, float[] buf, uint n, uint l0, uint k0, uint nelem)
        {
            try
            {
                uint i;
                long pos = 56L + ((4L * nelem * k0) + (4L * l0));

                bin.BaseStream.Seek(pos, SeekOrigin.Begin);
                for (i = 0; i < nelem && i < buf.Length; i++)
                {
                    buf[i] = bin.ReadSingle();
                }

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same pattern for 8-byte doubles, with the base taken from hdrSize plus 24: hdrSize =
        /// 100, nelem = 50, k0 = 2, l0 = 3 gives 100 + 24 + 800 + 24 = 948. It reads until nelem
        /// values or the end of buf.
        /// </summary>
        private bool ReadFromHugeSurferNativeGrid(BinaryReader bin, double[] buf, uint n, uint l0, uint k0, uint nelem)
        {
            try
            {
                uint i; // esant nelem = 2 dydziui reiksmes imama [0][0] ir [1][0]
                long pos = hdrSize + 24 + ((8L * nelem * k0) + (8L * l0));

                bin.BaseStream.Seek(pos, SeekOrigin.Begin);
                for (i = 0; i < nelem && i < buf.Length; i++)
                {
                    buf[i] = bin.ReadDouble();
                }

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
    }

    /// <summary>
    /// Header of a Geosoft binary grid, read field by field by the Geosoft loaders.
    /// </summary>
    public class geos
    {
        /// <summary>
        /// Declared in the order both Geosoft loaders read them. NE and NV are the element and row
        /// counts, DE and DV their spacings, X0 and Y0 the origin, ZBASE and ZMULT the z scaling,
        /// and KX decides which count runs along x.
        /// </summary>
        public int ES, SF, NE, NV, KX;
        public double DE, DV, X0, Y0, ROT, ZBASE, ZMULT;
    }

    public class MyException : Exception
    {
        /// <summary>
        /// The message is formatted once, at construction; LoadWindowGeosoftGrid passes the file
        /// name as the single argument for "{0}".
        /// </summary>
        public MyException(string format, params object[] args) : base(string.Format(format, args))
        {
        }
    }
}
