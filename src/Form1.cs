/*
 * Computes a correction density for each gravity station in a delimited text file and shows the
 * results in a Windows Forms window. btn_calc_Click reads the stations into the data array and
 * buckets them into square cells. For each station it gathers neighbours within a growing search
 * radius, picks a density by one of four correlation or regression rules, can replace results at
 * the ends of the range with a value from a density grid, and writes one output line. The stations
 * are also copied into an in-memory SQLite table, which pb_xy_MouseClick queries to build the
 * height versus anomaly graph around a clicked spot. The three picture boxes are drawn only in
 * their Paint handlers, from shared fields (data, the extent fields and the parallel lists), so
 * handlers change those fields and then call Invalidate; a calculation must run before clicking or
 * zooming.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Configuration;

namespace CorrectionDensity
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Colour of each of the 39 density bands, filled by SetPaletteColors; index 0 is the
        /// lowest band (pure blue) and 38 the highest.
        /// </summary>
        private Color[] Colortbl = new Color[39];
        /// <summary>
        /// Band count used by pb_cbar_Paint. The band mapping in the two graph Paint handlers uses
        /// the literals 39 and 38 instead, so all three must change together.
        /// </summary>
        private int CNumColors = 39;
        /// <summary>
        /// Zero-based input column for, in order, x, y, point number, height, gravity and the three
        /// topographic corrections. btn_calc_Click fills it from the 1-based numeric boxes, and
        /// ReadInputData stores the values in data columns 0 to 7 in this same order.
        /// </summary>
        private int[] gcol = new int[8];
        /// <summary>
        /// Also the cell size of the cluster grid in mtmp. btn_calc_Click overwrites it from
        /// txt_search before Create_Temp_Cluster runs, and SearchNearest must see the same value to
        /// find the right cells.
        /// </summary>
        private double radius = 5000;      // search radius for data
        /// <summary>
        /// One list of data row indices per cluster cell, flattened with the index ix * ny + iy.
        /// </summary>
        private List<List<int>> mtmp = new List<List<int>>();
        private Coordsk csk = new Coordsk();
        private GridImport gi = new GridImport();
        /// <summary>
        /// An in-memory database lives only while conn stays open, so the xyz table is created once
        /// in the constructor and refilled by ReadInputData.
        /// </summary>
        private string connectionString = "Data Source=:memory:";
        /// <summary>
        /// xx, yy, hh, uu, dd and bb are parallel lists that pb_xy_MouseClick fills with one entry
        /// per (station, density) pair: coordinates, height, anomaly at that density, density and
        /// point number. pb_hcba_Paint plots them, and btn_calc_Click reuses xx and yy for
        /// neighbour coordinates under method 3.
        /// </summary>
        private List<double> xx = new List<double>();
        private List<double> yy = new List<double>();
        private List<double> hh = new List<double>();
        private List<double> dd = new List<double>();
        private List<double> uu = new List<double>();
        /// <summary>
        /// One correlation per density step from the last click, in cb_dens item order, so
        /// rr[cb_dens.SelectedIndex] belongs to the selected density.
        /// </summary>
        private List<double> rr = new List<double>();
        private List<double> bb = new List<double>();
        /// <summary>
        /// Summed topographic correction of each neighbour, centred in place under methods 1 and 2.
        /// </summary>
        private List<double> tc = new List<double>();
        private int nData = 0;
        /// <summary>
        /// One row per accepted input line with 14 columns. Columns 0 to 7 are as read (x, y,
        /// point, height, gravity, three corrections) and 8 is the angle fed to the gravity
        /// formulas. Then 9 is the chosen density, 10 the anomaly at it, 11 the final search
        /// radius, 12 the neighbour count, and 13 is 1 when the density came from the grid.
        /// </summary>
        private double[,] data;
        /// <summary>
        /// Current plot extents, changed by zooming; xmino to ymaxo keep the full data extents for
        /// btn_orig_Click. Create_Temp_Cluster and SearchNearest also use xmin and ymin, and
        /// ReadInputData resets all four at each calculation.
        /// </summary>
        private double xmin = 0;
        private double xmax = 0;
        private double ymin = 0;
        private double ymax = 0;
        private double xmino = 0;
        private double xmaxo = 0;
        private double ymino = 0;
        private double ymaxo = 0;
        /// <summary>
        /// Height and anomaly ranges of the last click's lists, used as the axes of pb_hcba.
        /// </summary>
        private double hmin = 0;
        private double hmax = 0;
        private double umin = 0;
        private double umax = 0;
        /// <summary>
        /// Cluster grid dimensions, set by Create_Temp_Cluster.
        /// </summary>
        private int nx = 0;
        private int ny = 0;
        /// <summary>
        /// Turns on the grid fallback in btn_calc_Click; the code only ever sets it to true.
        /// </summary>
        private bool bDensGrid = false;
        private SQLiteConnection conn;
        /// <summary>
        /// Data row of the station nearest the last click, or -1 when none lay within the final
        /// search radius.
        /// </summary>
        private int gii = 0;
        /// <summary>
        /// Smallest absolute correlation over the density steps at the last click, printed in
        /// pb_hcba.
        /// </summary>
        private double corrcoeff;
        /// <summary>
        /// True while a zoom rectangle is being dragged; pb_xy_Paint then shows the snapshot bmp
        /// with the rectangle instead of redrawing the stations.
        /// </summary>
        private bool bZoom=false;
        /// <summary>
        /// Drag corners in pixels; mx1 = my1 = 0 means no drag has started.
        /// </summary>
        private int mx1 = 0;    // for zoom
        private int mx2 = 0;
        private int my1 = 0;
        private int my2 = 0;
        /// <summary>
        /// Snapshot of pb_xy, taken when a zoom drag starts.
        /// </summary>
        private Bitmap bmp;
        /// <summary>
        /// Drawn station size in pixels: 1 after a calculation, 3 after a zoom.
        /// </summary>
        private int pixsize = 1;

        /// <summary>
        /// Selects default list entries, builds the colour table and opens the in-memory database
        /// with the xyz table. The table's primary key on (x, y) rejects a second row at the same
        /// coordinates.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            cb_coord.SelectedIndex = 0;
            // Index 10 is the last entry, ETRS89(WGS84).
            cb_denscoord.SelectedIndex = 10;
            cb_method.SelectedIndex = 0;
            SetPaletteColors();
            conn = new SQLiteConnection(connectionString);
            conn.Open();
            string sql = "create table xyz (x double, y double, indx int, PRIMARY KEY (x,y))";
            SQLiteCommand command = new SQLiteCommand(sql, conn);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Restores the last session's inputs from the application settings, rebuilds the output
        /// name and loads the density grid. A ConfigurationException stops loading at that point,
        /// and the controls not yet set keep their defaults.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            try
            {
                txt_input.Text = System.Configuration.ConfigurationManager.AppSettings["data"].ToString();
                txt_densgrid.Text = System.Configuration.ConfigurationManager.AppSettings["densgrid"].ToString();
                nud_point.Text = System.Configuration.ConfigurationManager.AppSettings["col1"].ToString();
                nud_x.Text = System.Configuration.ConfigurationManager.AppSettings["col2"].ToString();
                nud_y.Text = System.Configuration.ConfigurationManager.AppSettings["col3"].ToString();
                nud_h.Text = System.Configuration.ConfigurationManager.AppSettings["col4"].ToString();
                nud_grav.Text = System.Configuration.ConfigurationManager.AppSettings["col5"].ToString();
                nud_t1.Text = System.Configuration.ConfigurationManager.AppSettings["col6"].ToString();
                nud_t2.Text = System.Configuration.ConfigurationManager.AppSettings["col7"].ToString();
                nud_t3.Text = System.Configuration.ConfigurationManager.AppSettings["col8"].ToString();
                txt_search.Text = System.Configuration.ConfigurationManager.AppSettings["radius"].ToString();
                txt_minpnt.Text = System.Configuration.ConfigurationManager.AppSettings["minpoints"].ToString();
                // List selections are stored as indices, so the setting must parse as an int
                // inside the item range.
                string res = System.Configuration.ConfigurationManager.AppSettings["datacoord"];
                int cval = int.Parse(res);
                cb_coord.SelectedIndex = cval;
                res = System.Configuration.ConfigurationManager.AppSettings["denscoord"];
                cval = int.Parse(res);
                cb_denscoord.SelectedIndex = cval;
                res = System.Configuration.ConfigurationManager.AppSettings["calcmethod"];
                cval = int.Parse(res);
                cb_method.SelectedIndex = cval;
                txt_densFrom.Text = System.Configuration.ConfigurationManager.AppSettings["dfrom"].ToString();
                txt_densTo.Text = System.Configuration.ConfigurationManager.AppSettings["dto"].ToString();
                txt_densStep.Text = System.Configuration.ConfigurationManager.AppSettings["dstep"].ToString();
                res = System.Configuration.ConfigurationManager.AppSettings["useall"];
                chb_alldens.Checked = Boolean.Parse(res);
                // The single-density picker is shown only when not all densities are plotted.
                cb_dens.Visible = !chb_alldens.Checked;
                res = System.Configuration.ConfigurationManager.AppSettings["viewint"];
                chb_viewinter.Checked = Boolean.Parse(res);
                res = System.Configuration.ConfigurationManager.AppSettings["writepoint"];
                chb_point.Checked = Boolean.Parse(res);
                // Runs after input path, radius and method are restored, because the output name
                // is built from them.
                ChangeOutputName();
                txt_assumed.Text = System.Configuration.ConfigurationManager.AppSettings["assumed"].ToString();
                // load grid
                if (gi.LoadGrid(txt_densgrid.Text, false, false))
                {
                    // Only a load that reports true enables the grid fallback.
                    bDensGrid = true;
                }
            }
            catch (ConfigurationException)
            { }
        }

        /// <summary>
        /// Writes the current inputs back into the .config file beside the executable. Each key
        /// must already exist in appSettings, because the code assigns Value on the looked-up entry
        /// and never adds one.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            string path = Application.ExecutablePath + ".config";
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = path;
            Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            configuration.AppSettings.Settings["data"].Value = txt_input.Text;
            configuration.AppSettings.Settings["densgrid"].Value = txt_densgrid.Text;
            configuration.AppSettings.Settings["col1"].Value = nud_point.Value.ToString();
            // The chained assignment also writes the same string back into the box's Text.
            nud_x.Text = configuration.AppSettings.Settings["col2"].Value = nud_x.Value.ToString();
            nud_y.Text = configuration.AppSettings.Settings["col3"].Value = nud_y.Value.ToString();
            nud_h.Text = configuration.AppSettings.Settings["col4"].Value = nud_h.Value.ToString();
            nud_grav.Text = configuration.AppSettings.Settings["col5"].Value = nud_grav.Value.ToString();
            nud_t1.Text = configuration.AppSettings.Settings["col6"].Value = nud_t1.Value.ToString();
            nud_t2.Text = configuration.AppSettings.Settings["col7"].Value = nud_t2.Value.ToString();
            nud_t3.Text = configuration.AppSettings.Settings["col8"].Value = nud_t3.Value.ToString();
            configuration.AppSettings.Settings["radius"].Value = txt_search.Text;
            configuration.AppSettings.Settings["minpoints"].Value = txt_minpnt.Text;
            configuration.AppSettings.Settings["datacoord"].Value = cb_coord.SelectedIndex.ToString();
            configuration.AppSettings.Settings["denscoord"].Value = cb_denscoord.SelectedIndex.ToString();
            configuration.AppSettings.Settings["calcmethod"].Value = cb_method.SelectedIndex.ToString();
            configuration.AppSettings.Settings["dfrom"].Value = txt_densFrom.Text;
            configuration.AppSettings.Settings["dto"].Value = txt_densTo.Text;
            configuration.AppSettings.Settings["dstep"].Value = txt_densStep.Text;
            configuration.AppSettings.Settings["useall"].Value = chb_alldens.Checked.ToString();
            configuration.AppSettings.Settings["viewint"].Value = chb_viewinter.Checked.ToString();
            configuration.AppSettings.Settings["writepoint"].Value = chb_point.Checked.ToString();
            configuration.AppSettings.Settings["assumed"].Value = txt_assumed.Text;
            configuration.Save();
        }

        /// <summary>
        /// Closing the connection discards the in-memory xyz table. Close then raises FormClosing,
        /// which saves the settings.
        /// </summary>
        private void btn_exit_Click(object sender, EventArgs e)
        {
            conn.Close();
            Close();
        }

        /// <summary>
        /// A picked file also rebuilds the default output name from it.
        /// </summary>
        private void btn_input_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog1.Filter = "Golden software Dat files (*.dat)|*.dat|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txt_input.Text = openFileDialog1.FileName;
                ChangeOutputName();
            }
        }

        /// <summary>
        /// Loads the chosen grid at once; a failed load leaves bDensGrid as it was.
        /// </summary>
        private void btn_densgrid_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog1.Filter = "Density grid - Surfer, Geosoft DOS, ESRI Ascii (*.grd)|*.grd";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txt_densgrid.Text = openFileDialog1.FileName;
                if (gi.LoadGrid(txt_densgrid.Text, false, false))
                {
                    bDensGrid = true;
                }
            }
        }

        /// <summary>
        /// Overrides the name built by ChangeOutputName. A later change of input, method or radius
        /// overwrites it again.
        /// </summary>
        private void btn_output_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = Environment.CurrentDirectory;
            saveFileDialog1.Filter = "Data results file (*.dat)|*.dat";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txt_output.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Methods 1 and 2 work from one assumed density, so the step box gives way to the assumed
        /// density box. Methods 0 and 3 scan the density range and need the step.
        /// </summary>
        private void cb_method_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeOutputName();
            if (cb_method.SelectedIndex == 0 || cb_method.SelectedIndex ==3)
            {
                txt_assumed.Visible = false;
                txt_densStep.Visible = true;
            }
            if (cb_method.SelectedIndex == 1 || cb_method.SelectedIndex == 2)
            {
                txt_assumed.Visible = true;
                txt_densStep.Visible = false;
            }
        }

        /// <summary>
        /// The radius text is part of the default output file name.
        /// </summary>
        private void txt_search_TextChanged(object sender, EventArgs e)
        {
            ChangeOutputName();
        }

        /// <summary>
        /// Runs the whole calculation: reads and buckets the stations, finds neighbours and a
        /// density for each station, writes the output file, then repaints the map and colour key.
        /// </summary>
        private void btn_calc_Click(object sender, EventArgs e)
        {
            // Without both paths the handler returns silently.
            if (txt_input.Text == "")
                return;
            if (txt_output.Text == "")
                return;
            int indx, inx = 0, i1 = 0, cc, i3;
            double x5, yf, yyy = 0, ux, xxx, cx, dfrom, dto, dstp, cba, dx, dy, xp, grav, dxx, cs;
            int ii, nm=0, i8=0;
            double rp,cos2,sin2,TT,T1,T3,G,K,us;
            // rm is π/180, so column 8 is used in degrees. The constants below feed the chain G,
            // rp, K, T3, us, T1, TT that repeats through this file. For one station that chain
            // gives the anomaly gravity − 100000·(G + us) − rp + (T1 − TT)·cs, which is linear in
            // the density cs.
            double rm = 0.017453292519943295;
            double a = 6378137.0;
            double b = 6356752.3;
            double gam0 = 9.7803268;
            double gam45 = 9.8321864;
            double md = 7.292115E-5;
            double mf = 0.003352811;
            double sf = 0.013085121253;
            double sf2 = 20.11602813;
            double sf4 = 16.256814401;
            List<double> binf = new List<double>();
            double dd2;

            #region Prepare vars
            // Parsed with the current culture; a bad entry throws before any file is written.
            dfrom = Double.Parse(txt_densFrom.Text);
            dto = Double.Parse(txt_densTo.Text);
            dstp = Double.Parse(txt_densStep.Text);
            // clear some vars
            nData = 0;
            // hh, dd and uu are the click graph lists. With hh empty, pb_hcba_Paint draws nothing
            // until the next click.
            hh.Clear();
            dd.Clear();
            uu.Clear();
            cb_dens.Items.Clear();
            // cs is built by repeated addition, so rounding can leave the last step just above dto.
            // Half a step of slack keeps dto in the list; every density loop uses the same bound.
            // dstp must be positive or this loop never ends.
            for (cs = dfrom; cs <= dto + dstp / 2; cs += dstp)
            {
                // Example: From 2.0, To 3.0 and step 0.05 give 21 items, 2.0 to 3.0. ToString
                // shows the accumulated sum, which may carry rounding digits; pb_hcba_Paint parses
                // it back and matches within 0.001.
                cb_dens.Items.Add(cs.ToString());               
            }
            // Item 0 gives pb_hcba_Paint and pb_xy_Paint a parseable cb_dens.Text.
            cb_dens.SelectedIndex = 0;
            // Lets the rebuilt list and other pending UI work show before the long loop.
            Application.DoEvents();

            // Converts the 1-based column numbers to zero-based indices. This order fixes the data
            // column layout.
            gcol[0] = (int)(nud_x.Value) - 1;
            gcol[1] = (int)(nud_y.Value) - 1;
            gcol[2] = (int)(nud_point.Value) - 1;
            gcol[3] = (int)(nud_h.Value) - 1;
            gcol[4] = (int)(nud_grav.Value) - 1;
            gcol[5] = (int)(nud_t1.Value) - 1;
            gcol[6] = (int)(nud_t2.Value) - 1;
            gcol[7] = (int)(nud_t3.Value) - 1;
            // load data
            nData = ReadInputData();
            if (nData == 0)
                return;
            // inx and cc are 1-based positions in the coordinate lists for the data and the grid;
            // 11 is the ETRS89(WGS84) entry.
            inx = cb_coord.SelectedIndex+1;
            cc = cb_denscoord.SelectedIndex + 1;
            if (inx != 11)
            {
                for (i1 = 0; i1 < nData; i1++)
                {
                    x5 = yf = 0;
                    // Column 8 gets the second output of xyfila, called with source inx and target
                    // 11. Data already in system 11 copy y as is.
                    csk.xyfila(data[i1,0], data[i1,1], ref x5, ref yf, inx, 11); //wgs
                    data[i1, 8] = yf;
                }
            }
            else
            {
                for (i3 = 0; i3 < nData; i3++)
                {
                    data[i3, 8] = data[i3,1]; 
                }
            }
            #endregion
            #region Calculation
            // Must be set before Create_Temp_Cluster, which sizes its cells by it.
            radius = Double.Parse(txt_search.Text);
            List<int> TI = new List<int>();
            List<double> HGT = new List<double>();
            // A false return means the cell lists could not be allocated. The calculation then
            // stops before the output file is opened.
            if (!Create_Temp_Cluster())
                return;
            // calculation of density
            string wfilen = txt_output.Text;
            // Replaces any existing file, written as ASCII.
            StreamWriter fw = new StreamWriter(wfilen, false, System.Text.Encoding.ASCII);           
            fw.WriteLine(@"     Point         X[m]         Y[m]     H[m.a.s]   CD[g.cm-3]    CBA[mGal]    Radius[m]            N    CBA(2.67) Interpol");

            progressBar2.Minimum = 0;
            // Value rises once per station, so it ends at nData, one below Maximum.
            progressBar2.Maximum = nData + 1;
            progressBar2.Value = 0;
            Application.DoEvents();

            for (ii = 0; ii < nData; ii++)
            {
                cba = 0;
                ux = 0;
                double rrr = 0;
                int nm1 = 0;
                // Minimum neighbour count that stops the radius from growing.
                int minp = int.Parse(txt_minpnt.Text);
                // Grows the radius until at least minp stations fall within it, the station itself
                // counted at distance 0, or the radius reaches 5 × radius. Example: radius 1000
                // tries 1000, 1500, ... 5000 and stops there even with fewer than minp. TI and HGT
                // are cleared at each try because SearchNearest appends.
                while (nm1 < minp && rrr < 5* radius)                    
                    {
                        TI.Clear();
                        HGT.Clear();
                        if (rrr == 0) rrr += radius; else rrr += radius / 2;
                        nm1 = SearchNearest(ii, rrr, ref TI, ref HGT);
                    }        
                // With minp at least 1, nm is at least 1, since the station itself is always
                // within reach.
                nm = TI.Count;
                // Methods 0 and 3 scan the density range. They keep the density whose neighbour
                // anomalies correlate least with neighbour height (method 0) or with x, y and
                // height together (method 3).
                if (cb_method.SelectedIndex == 0 || cb_method.SelectedIndex == 3)
                {
                    if (cb_method.SelectedIndex == 3)
                    {
                        // Neighbour coordinates for PearsnMultiple, in TI order so they line up
                        // with HGT and binf.
                        xx.Clear(); yy.Clear();
                        for (i8 = 0; i8 < nm; i8++)
                        {
                            indx = TI[i8];
                            xx.Add(data[indx, 0]);
                            yy.Add(data[indx, 1]);
                        }
                     }
                    // xxx holds the lowest value so far. Starting at 1, a density is kept only if
                    // its value is strictly below 1; if none is, cba and ux stay 0.
                    xxx = 1;
                    for (cs = dfrom; cs <= dto + dstp / 2; cs += dstp)
                    {
                        // The station's own anomaly at cs; it becomes ux if this density wins.
                        grav = data[ii, 8] * rm;
                        cos2 = Math.Cos(grav) * Math.Cos(grav);
                        sin2 = Math.Sin(grav) * Math.Sin(grav);
                        G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2); 
                        rp = 0.887 - 5.13E-05 * data[ii, 3];
                        K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                        T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                        us = K * data[ii, 3] + 0.5 * T3 * data[ii, 3] * data[ii, 3];                          
                        T1 = data[ii, 5] + data[ii, 6] + data[ii, 7];
                        TT = 0.0419251 * data[ii, 3] * (1 + Math.Sin(sf) - data[ii, 3] * sf2 / (a + data[ii, 3]) + data[ii, 3] * data[ii, 3] * sf4 / ((a + data[ii, 3]) * (a + data[ii, 3])));                        
                        xp = data[ii, 4] - G * 100000 - us * 100000 - TT * cs + T1 * cs - rp;                       
                        // binf gets each neighbour's anomaly at cs, in TI order to match HGT.
                        binf.Clear();
                        for (i8 = 0; i8 < nm; i8++)
                        {
                            indx = TI[i8];
                            grav = data[indx, 8] * rm;
                            cos2 = Math.Cos(grav) * Math.Cos(grav);
                            sin2 = Math.Sin(grav) * Math.Sin(grav);
                            G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2); 
                            rp = 0.887 - 5.13E-05 * data[indx, 3];
                            K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                            T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                            us = K * data[indx,3] + 0.5 * T3 * data[indx,3] * data[indx,3];
                            T1 = data[indx,5] + data[indx,6] + data[indx,7];
                            TT = 0.0419251 * data[indx,3] * (1 + Math.Sin(sf) - data[indx,3] * sf2 / (a + data[indx,3]) + data[indx,3] * data[indx,3] * sf4 / ((a + data[indx,3]) * (a + data[indx,3])));                            
                            x5 = data[indx,4] - G * 100000 - us * 100000 - TT * cs + T1 * cs - rp;                          
                            binf.Add(x5);
                        }                      
                        if (cb_method.SelectedIndex == 0)
                            yyy = Pearsn(HGT, binf);
                        if (cb_method.SelectedIndex == 3)
                            yyy = PearsnMultiple(xx, yy, HGT, binf); 
                        // Strict < keeps the lowest density among equal values.
                        if (yyy < xxx)
                        {
                            xxx = yyy;
                            cba = cs;
                            ux = xp;
                        }                       
                    }
                    // density grid
                    if (bDensGrid)
                    {
                        // A density at either end of the range, within 1e-6, is treated as
                        // unresolved and replaced by the grid value at the station. This includes
                        // 0 when no density won and From is not negative. Example: for 2.0 to 3.0,
                        // a winner of 2.0 or 3.0 is replaced and 2.05 is kept.
                        if (cba <= dfrom + 0.000001 || cba >= dto - 0.000001)
                        {
                            x5 = 0; yf = 0;
                            // When the grid uses another system, x and y are converted with xyfila
                            // from inx to cc before the lookup.
                            if (inx != cc)
                            {
                                csk.xyfila(data[ii,0], data[ii,1], ref x5, ref yf, inx, cc);
                            }
                            else
                            {
                                x5 = data[ii,0]; yf = data[ii,1];
                            }
                            cba = gi.BilinearInterpol(x5, yf, false);
                            // Column 13 drives the "(int)" tag in pb_hcba and the filter of
                            // chb_viewinter.
                            data[ii, 13] = 1;
                        }
                    }
                }
                // Methods 1 and 2 compute the density directly, from sums over the neighbours'
                // anomalies at one assumed density cx.
                if (cb_method.SelectedIndex == 1 || cb_method.SelectedIndex == 2)
                {
                    // Replaced by the txt_assumed value a few lines below.
                    cx = 2.67;
                    double ah = 0, aw = 0, ay=0;
                    binf.Clear();
                    tc.Clear(); 
                    cx = Double.Parse(txt_assumed.Text);
                    for (i8 = 0; i8 < nm; i8++)
                    {
                        indx = TI[i8];
                        grav = data[indx, 8] * rm;
                        cos2 = Math.Cos(grav) * Math.Cos(grav);
                        sin2 = Math.Sin(grav) * Math.Sin(grav);
                        G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
                        rp = 0.887 - 5.13E-05 * data[indx, 3];
                        K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                        T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                        us = K * data[indx, 3] + 0.5 * T3 * data[indx, 3] * data[indx, 3];
                        T1 = data[indx, 5] + data[indx, 6] + data[indx, 7];
                        TT = 0.0419251 * data[indx, 3] * (1 + Math.Sin(sf) - data[indx, 3] * sf2 / (a + data[indx, 3]) + data[indx, 3] * data[indx, 3] * sf4 / ((a + data[indx, 3]) * (a + data[indx, 3])));                        
                        x5 = data[indx, 4] - G * 100000 - us * 100000 - TT * cx + T1 * cx - rp;                        
                        binf.Add(x5);
                        tc.Add(T1);
                        // Running sums for the means of T1, anomaly and height.
                        aw += T1; ay += x5; ah += data[indx, 3];
                    }
                    #region Brocks
                    double r0, re0, rc0, r1, r2, r3, r4;
                    // Means over nm neighbours; with minp at least 1, nm is at least 1.
                    r0 = aw / nm; re0 = ay / nm; rc0 = ah / nm;
                    r1 = r2 = r3 = r4 = 0;
                    for (i8 = 0; i8 < nm; i8++)
                    {
                        // Centres tc, binf and HGT in place. All three are rebuilt for each
                        // station, so later stations are unaffected.
                        tc[i8] -= r0;
                        binf[i8] -= re0;
                        HGT[i8] -= rc0;
                        r1 += binf[i8] * HGT[i8];
                        r2 += (HGT[i8] + tc[i8]) * HGT[i8];
                        r3 += (HGT[i8] + tc[i8]) * (HGT[i8] + tc[i8]);
                        r4 += binf[i8] * (HGT[i8] + tc[i8]);
                    }
                    // With primes as deviations from the mean, method 1 gives cba = cx + Σb'h' /
                    // (0.04191 Σ(h'+t')h'). Method 2 uses Σb'(h'+t') over 0.04191 Σ(h'+t')². With
                    // one neighbour every deviation is 0, the ratio is 0/0, and cba is NaN, which
                    // fails both grid range tests below.
                    if (cb_method.SelectedIndex == 1) { cba = cx + r1 / (0.04191 * r2); }
                    if (cb_method.SelectedIndex == 2) { cba = cx + r4 / (0.04191 * r3); }
                    // Same grid fallback rule as for methods 0 and 3.
                    if (bDensGrid)
                    {
                        if (cba <= dfrom + 0.000001 || cba >= dto - 0.000001)
                        {
                            dx = 0; dy = 0;
                            if (inx != cc)
                            {
                                csk.xyfila(data[ii,0], data[ii,1], ref dx, ref dy, inx, cc);
                            }
                            else
                            {
                                dx = data[ii,0]; dy = data[ii,1];
                            }
                            cba = gi.BilinearInterpol(dx, dy, false);
                            data[ii, 13] = 1;
                        }
                    }
                    // ux is recomputed at the final density, a grid value included.
                    grav = data[ii, 8] * rm;
                    cos2 = Math.Cos(grav) * Math.Cos(grav);
                    sin2 = Math.Sin(grav) * Math.Sin(grav);
                    G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
                    rp = 0.887 - 5.13E-05 * data[ii, 3];
                    K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                    T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                    us = K * data[ii, 3] + 0.5 * T3 * data[ii, 3] * data[ii, 3];
                    T1 = data[ii, 5] + data[ii, 6] + data[ii, 7];
                    TT = 0.0419251 * data[ii, 3] * (1 + Math.Sin(sf) - data[ii, 3] * sf2 / (a + data[ii, 3]) + data[ii, 3] * data[ii, 3] * sf4 / ((a + data[ii, 3]) * (a + data[ii, 3])));                        
                    ux = data[ii, 4] - G * 100000 - us * 100000 - TT * cba + T1 * cba - rp;
                    #endregion
                }
                #region WRITE R RESULTS
                // Columns 9 to 12 keep the results for pb_xy_Paint and pb_xy_MouseClick.
                data[ii, 9] = cba;
                data[ii, 10] = ux;
                data[ii, 11] = rrr;
                data[ii, 12] = nm;
                // dxx is the anomaly at the fixed density 2.67, written as the CBA(2.67) column
                // whichever density was chosen.
                dd2 = 2.67;
                grav = data[ii, 8] * rm;
                cos2 = Math.Cos(grav) * Math.Cos(grav);
                sin2 = Math.Sin(grav) * Math.Sin(grav);
                G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
                rp = 0.887 - 5.13E-05 * data[ii, 3];
                K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                us = K * data[ii, 3] + 0.5 * T3 * data[ii, 3] * data[ii, 3];
                T1 = data[ii, 5] + data[ii, 6] + data[ii, 7];
                TT = 0.0419251 * data[ii, 3] * (1 + Math.Sin(sf) - data[ii, 3] * sf2 / (a + data[ii, 3]) + data[ii, 3] * data[ii, 3] * sf4 / ((a + data[ii, 3]) * (a + data[ii, 3])));                
                dxx = data[ii, 4] - G * 100000 - us * 100000 - TT * dd2 + T1 * dd2 - rp;
                // List indices 8 to 10 (BESSEL 1841, KRASSOVSKY, ETRS89(WGS84)) get six decimals
                // on x and y; the others get three.
                if (cb_coord.SelectedIndex < 8)
                {
                    fw.WriteLine("{0,10:F0} {1,12:F3} {2,12:F3} {3,12:F3} {4,12:F3} {5,12:F3} {6,12:F3} {7,12:F0} {8,12:F3} {9,8:F0}", data[ii, 2], data[ii, 0], data[ii, 1], data[ii, 3], data[ii,9], data[ii,10], data[ii,11], data[ii, 12], dxx, data[ii, 13]);
                }
                else
                {
                    fw.WriteLine("{0,10:F0} {1,12:F6} {2,12:F6} {3,12:F3} {4,12:F3} {5,12:F3} {6,12:F3} {7,12:F0} {8,12:F3} {9,8:F0}", data[ii, 2], data[ii, 0], data[ii, 1], data[ii, 3], data[ii,9], data[ii,10], data[ii,11], data[ii, 12], dxx, data[ii, 13]);
                }
                #endregion                
                progressBar2.Value += 1;
                // Keeps the window responsive and the bar moving. It also lets other handlers run
                // while the loop is in progress.
                Application.DoEvents();
            }
            fw.Close();

            // Only invalidates pb_xy and pb_cbar; pb_hcba changes on the next click.
            DrawGraphs();

            MessageBox.Show("Correction densities are calculated");
            // Results start with small dots, and zoom mode and the original view button are
            // enabled only once results exist.
            pixsize = 1;
            rb2.Enabled = true;
            btn_orig.Enabled = true;
            #endregion
        }

        /// <summary>
        /// Reads the input file in two passes. The first counts lines whose eight selected fields
        /// all parse; the second allocates data with that many rows and fills it. Both passes apply
        /// the same tests, so the row count matches; returns 0 when no line qualifies.
        /// </summary>
        private int ReadInputData()
        {
            int lineCount = 0;
            string ssa; char[] separator;
            // When the culture's currency separator is ".", fields split on commas and spaces.
            // Otherwise they split on semicolons and spaces, after every "." is turned into "," so
            // the culture parses the decimals.
            if(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator=="." )
                separator = new char[] { ',', ' ' };
            else
                separator = new char[] { ';', ' ' };
            string fi = txt_input.Text;
            using (StreamReader sr = new StreamReader(fi))
            {
                lineCount = 0;
                while ((ssa = sr.ReadLine()) != null)
                {
                    if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ",")
                    {
                        ssa = ssa.Replace(".", ",");
                    }
                    string[] mxsp = ssa.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    // Lines with fewer than eight fields, such as short headers, are skipped.
                    // Every gcol index must still be below a line's field count, or the indexing
                    // throws.
                    if (mxsp.GetLength(0) >= 8)
                    {
                        double vv;
                        // All eight selected fields must parse; one text field, as in a header
                        // line, rejects the line.
                        if ((Double.TryParse(mxsp[gcol[0]], out vv)) && (Double.TryParse(mxsp[gcol[1]], out vv)) && (Double.TryParse(mxsp[gcol[2]], out vv)) && (Double.TryParse(mxsp[gcol[3]], out vv)) && (Double.TryParse(mxsp[gcol[4]], out vv)) && (Double.TryParse(mxsp[gcol[5]], out vv)) && (Double.TryParse(mxsp[gcol[6]], out vv)) && (Double.TryParse(mxsp[gcol[7]], out vv)))
                        {
                            lineCount = lineCount + 1;
                        }
                    }
                }
            }
            nData = lineCount;
            if (nData == 0)
                return 0;
            // delete table xyz
            string csql1 = "delete from xyz";
            SQLiteCommand dlcomm = new SQLiteCommand(csql1, conn);
            // Clearing xyz first keeps stations of an earlier file from answering clicks.
            dlcomm.ExecuteScalar();

            data = new double[nData, 14];
            // read data
            using (StreamReader sr = new StreamReader(fi))
            {
                lineCount = 0;
                // Extents start at ±1e38, so the first accepted row sets them.
                xmin = 1e38; xmax = -1e38; ymin = 1e38; ymax = -1e38;
                while ((ssa = sr.ReadLine()) != null)
                {
                    if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ",")
                    {
                        ssa = ssa.Replace(".", ",");
                    }
                    string[] mxsp = ssa.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    if (mxsp.GetLength(0) >= 8)
                    {
                        double v1, v2, v3, v4, v5, v6, v7, v8;
                        if ((Double.TryParse(mxsp[gcol[0]], out v1)) && (Double.TryParse(mxsp[gcol[1]], out v2)) && (Double.TryParse(mxsp[gcol[2]], out v3)) && (Double.TryParse(mxsp[gcol[3]], out v4)) && (Double.TryParse(mxsp[gcol[4]], out v5)) && (Double.TryParse(mxsp[gcol[5]], out v6)) && (Double.TryParse(mxsp[gcol[6]], out v7)) && (Double.TryParse(mxsp[gcol[7]], out v8)))
                        {
                            data[lineCount, 0] = v1;
                            data[lineCount, 1] = v2;
                            data[lineCount, 2] = v3;
                            data[lineCount, 3] = v4;
                            data[lineCount, 4] = v5;
                            data[lineCount, 5] = v6;
                            data[lineCount, 6] = v7;
                            data[lineCount, 7] = v8;
                            // Result columns start at 0; column 13 stays 0 unless the grid
                            // fallback sets it.
                            data[lineCount, 8] = 0;
                            data[lineCount, 9] = 0;
                            data[lineCount, 10] = 0;
                            data[lineCount, 11] = 0;
                            data[lineCount, 12] = 0;
                            data[lineCount, 13] = 0;
                            if (v1 < xmin) xmin = v1;
                            if (v1 > xmax) xmax = v1;
                            if (v2 < ymin) ymin = v2;
                            if (v2 > ymax) ymax = v2;
                            // insert into xyz
                            csql1 = @"insert into xyz (x,y,indx) values (@x, @y, @indx)";
                            // indx equals the row in data, which is how the click search maps hits
                            // back to stations. (x, y) is the primary key, so a repeat station at
                            // the same coordinates stays out of the table; the calculation
                            // searches data itself and keeps it.
                            SQLiteCommand insr = new SQLiteCommand(csql1, conn);
                            insr.Parameters.AddWithValue("@x", v1);
                            insr.Parameters.AddWithValue("@y", v2);
                            insr.Parameters.AddWithValue("@indx", lineCount);
                            try
                            {
                                insr.ExecuteNonQuery();
                            }
                            catch (SQLiteException)
                            { }
                            // Advances only on accepted rows, so it equals the data row index used
                            // as indx.
                            lineCount = lineCount + 1;
                        }
                    }
                }
            }
            // Full extents, restored by btn_orig_Click after a zoom.
            xmino = xmin;ymino = ymin;xmaxo = xmax;ymaxo = ymax; 
            return nData;
        }

        private void WriteResultData()
        {
            double rm = 0.017453292519943295;
            double a = 6378137.0;
            double b = 6356752.3;
            double gam0 = 9.7803268;
            double gam45 = 9.8321864;
            double md = 7.292115E-5;
            double mf = 0.003352811;
            double sf = 0.013085121253;
            double sf2 = 20.11602813;
            double sf4 = 16.256814401;
            double grav,cos2,sin2,G,K,us,T3,T1,TT,uux;
            double cx, rp;
            string wfilen = txt_output.Text;
            StreamWriter fw = new StreamWriter(wfilen, false, System.Text.Encoding.ASCII);
            fw.WriteLine(@"     Point         X[m]         Y[m]     H[m.a.s]   CD[g.cm-3]    CBA[mGal]    Radius[m]            N    CBA(2.67) Interpol");
            for (int i1 = 0; i1 < nData; i1++)
            {
                cx = 2.67;
                grav = data[i1, 8] * rm;
                cos2 = Math.Cos(grav) * Math.Cos(grav);
                sin2 = Math.Sin(grav) * Math.Sin(grav);
                G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
                rp = 0.887 - 5.13E-05 * data[i1, 3];
                K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                us = K * data[i1, 3] + 0.5 * T3 * data[i1, 3] * data[i1, 3];
                T1 = data[i1, 5] + data[i1, 6] + data[i1, 7];
                TT = 0.0419251 * data[i1, 3] * (1 + Math.Sin(sf) - data[i1, 3] * sf2 / (a + data[i1, 3]) + data[i1, 3] * data[i1, 3] * sf4 / ((a + data[i1, 3]) * (a + data[i1, 3])));
                uux = data[i1, 4] - G * 100000 - us * 100000 - TT * cx + T1 * cx - rp;
                if (cb_coord.SelectedIndex < 8)
                {
                    fw.WriteLine("{0,10:F0} {1,12:F3} {2,12:F3} {3,12:F3} {4,12:F3} {5,12:F3} {6,12:F3} {7,12:F0} {8,12:F3} {9,8:F0}", data[i1, 2], data[i1, 0], data[i1, 1], data[i1, 3], data[i1, 9], data[i1, 10], data[i1, 11], data[i1, 12], uux, data[i1, 13]);
                }
                else
                {
                    fw.WriteLine("{0,10:F0} {1,12:F6} {2,12:F6} {3,12:F3} {4,12:F3} {5,12:F3} {6,12:F3} {7,12:F0} {8,12:F3} {9,8:F0}", data[i1, 2], data[i1, 0], data[i1, 1], data[i1, 3], data[i1, 9], data[i1, 10], data[i1, 11], data[i1, 12], uux, data[i1, 13]);
                }
            }
            fw.Close();
        }

        /// <summary>
        /// Builds a grid of square cells of side radius over the data extent and lists each
        /// station's row in its cell, so SearchNearest checks only nearby cells. Returns false when
        /// the lists cannot be allocated.
        /// </summary>
        private bool Create_Temp_Cluster()
        {
            // create grid
            nx = (int)(Math.Floor((xmax - xmin + radius) / radius)) + 1;
            // Cells are centred on xmin + k·radius. Example: an extent 2500 wide with radius 1000
            // gives nx = floor(3.5) + 1 = 4, and a station on the right edge falls in cell
            // floor(3000 / 1000) = 3, the last one; ny works the same way.
            ny = (int)(Math.Floor((ymax - ymin + radius) / radius)) + 1;
            // Cell count grows with the square of extent over radius, so a small radius over a
            // large area may fail to allocate.
            int n = nx * ny;
            mtmp.Clear();
            try
            {
                for (int i = 0; i < n; i++)
                {
                    List<int> tmp = new List<int>();
                    tmp.Clear();
                    mtmp.Add(tmp);
                }
            }
            catch (Exception ex)
            {
                mtmp.Clear();
                MessageBox.Show("Insufficent memory for creting temporary cluster. Increase radius for search! " + ex.Message);
                return false;
            }
            for (int i = 0; i < nData; i++)
            {
                double x = data[i, 0];
                double y = data[i, 1];
                // Uses the same half-cell offset as the sizing above, so every station inside the
                // extent gets ix in 0..nx−1 and iy in 0..ny−1.
                int ix = (int)Math.Floor((x - xmin + 0.5 * radius) / radius);
                int iy = (int)Math.Floor((y - ymin + 0.5 * radius) / radius);
                // add content to cluster
                List<int> tmp1 = new List<int>();
                // Flattened cell index, matching the one in SearchNearest.
                tmp1 = mtmp[ix * ny + iy];
                tmp1.Add(i);
                mtmp[ix * ny + iy] = tmp1;
            }
            return true;
        }

        /// <summary>
        /// Appends to ind and hgt every station within distance rr of station i and returns the new
        /// count of ind. Only the cells whose span can reach the square of half-side rr are
        /// checked. The lists are not cleared here, so callers clear them between tries.
        /// </summary>
        private int SearchNearest(int i, double rr, ref List<int> ind, ref List<double> hgt)
        {
            double x = data[i, 0];
            double y = data[i, 1];
            double xmin1 = data[i, 0] - rr;
            double xmax1 = data[i, 0] + rr;
            double ymin1 = data[i, 1] - rr;
            double ymax1 = data[i, 1] + rr;
            int imin, imax, jmin, jmax;
            // Floor gives the first cell and Ceiling the exclusive last one, both clamped to the
            // grid. Example: radius and rr of 1000, station 1200 east of xmin: cells 0 to 2 are
            // scanned, covering offsets −500 to 2500, which encloses its reach of 200 to 2200.
            imin = (int)Math.Floor((xmin1 - xmin + 0.5 * radius) / radius);
            if (imin < 0) imin = 0;
            imax = (int)Math.Ceiling((xmax1 - xmin + 0.5 * radius) / radius);
            if (imax > nx) imax = nx;
            jmin = (int)Math.Floor((ymin1 - ymin + 0.5 * radius) / radius);
            if (jmin < 0) jmin = 0;
            jmax = (int)Math.Ceiling((ymax1 - ymin + 0.5 * radius) / radius);
            if (jmax > ny) jmax = ny;
            int k = 0;
            // check existing data points in window
            for (int i1 = imin; i1 < imax; i1++)
            {
                for (int j = jmin; j < jmax; j++)
                {
                    List<int> tmp2 = new List<int>();
                    tmp2.Clear();
                    tmp2 = mtmp[i1 * ny + j];
                    if (tmp2.Count != 0)
                    {
                        for (int k1 = 0; k1 < tmp2.Count; k1++)
                        {
                            k = (int)tmp2[k1];
                            double xx = data[k, 0];
                            double yy = data[k, 1];
                            double dd = Math.Sqrt((xx - x) * (xx - x) + (yy - y) * (yy - y));
                            // Circle test inside the square window; station i itself passes at
                            // distance 0.
                            if (dd <= rr)
                            {
                                ind.Add(k);
                                hgt.Add(data[k, 3]);
                            }
                        }
                    }
                }
            }
            return ind.Count;
        }

        /// <summary>
        /// Returns the absolute Pearson correlation of x and y over all entries. TINY keeps the
        /// division finite when either list has no spread, and the result is then 0.
        /// </summary>
        private double Pearsn(List<double> x, List<double> y)
        {
            double TINY = 1.0e-20;
            int j;
            double yt, xt, t;
            double syy = 0.0, sxy = 0.0, sxx = 0.0, ay = 0.0, ax = 0.0;
            int nmax = x.Count();           
            for (j = 0; j < nmax; j++)
            {
                ax += x[j];
                ay += y[j];
            }
            // Empty lists would give 0/0 means; btn_calc_Click passes at least one entry when minp
            // is at least 1.
            ax /= nmax;
            ay /= nmax;
            for (j = 0; j < nmax; j++)
            {
                xt = x[j] - ax;
                yt = y[j] - ay;
                sxx += xt * xt;
                syy += yt * yt;
                sxy += xt * yt;
            }
            t = sxy / (Math.Sqrt(sxx * syy) + TINY);
            return Math.Abs(t);                             
        }

        /// <summary>
        /// Fits u against x, y and hh by linear least squares on standardized columns. Returns the
        /// multiple correlation: the square root of the variance of the fitted values over that of
        /// u. btn_calc_Click takes the density with the lowest value, the one whose anomaly
        /// position and height explain least.
        /// </summary>
        private double PearsnMultiple(List<double> x, List<double> y, List<double> hh, List<double> u)
        {
            int nd,i,j;
            int nmax= x.Count();
            double[,] r = new double[nmax,4];
            double[,] a = new double[nmax, 3];
            double[,] az = new double[4, 4];
            double[] z = new double[4];          
            double[] Y = new double[3];
            for (nd = 0; nd < nmax; nd++)
            {
                // Column 0 is the response u; columns 1 to 3 are the predictors.
                r[nd, 0] = u[nd];                     
                r[nd, 1] = x[nd];
                r[nd, 2] = y[nd];
                r[nd, 3] = hh[nd];
            }
            // Scales every column in place to mean 0 and deviation 1. With fewer than two rows it
            // divides by zero.
            Standardize(r);
            // az becomes the 4×4 correlation matrix.
            RCoeff(r, az);
            // Moves the predictors' correlations with u into Y and the 3×3 predictor block to az's
            // top-left. SLE reads only that block, since Y has three entries.
            for (i = 1; i < 4; i++)
            {
                Y[i- 1] = az[i,0];
                for (j = 1; j < 4; j++)
                    az[i - 1,j - 1] = az[i,j];
            }
            // On success Y holds the standardized regression coefficients.
            if (!SLE(az, Y, 0.00000001))
            {
                MessageBox.Show("Error in SLE");
                return 1;
            }
            // Reuses az rows 0 and 1 for the column sums and sums of squares of the standardized
            // r.
            for (i = 0; i < 4; i++)
            {
                az[0,i] = 0;
                az[1,i] = 0;
                for (j = 0; j < nmax; j++)
                {
                    az[0,i]+=r[j,i];
                    az[1,i]+=r[j,i]*r[j,i];
                }
            }
            double xxx = nmax, yyy = nmax - 1;
            // z0 is the sample deviation of column 0. Each coefficient is rescaled by z0 over its
            // predictor's deviation, and z[0] becomes the intercept. As r is already standardized,
            // these deviations are 1 and the intercept is near 0.
            double z0 = Math.Sqrt((az[1,0] - az[0,0] * az[0,0] / xxx) / yyy);
            z[0] = az[0,0] / xxx;
            for (i = 1; i < 4; i++)
            {
                z[i] = Y[i-1] * z0 / Math.Sqrt((az[1,i] - az[0,i] * az[0,i] / xxx) / yyy);
                z[0] = z[0] - z[i] * az[0,i] / xxx;
            }
            // Per row: observed value, fitted value, residual.
            for (i = 0; i < nmax; i++)
            {
                a[i, 0] = r[i, 0];
                a[i, 1] = z[0];
                for (j = 1; j < 4; j++)
                {
                    a[i, 1] += z[j] * r[i, j];
                }
                a[i, 2] = a[i, 0] - a[i,1];
            }
            double sm = 0, sma = 0, sy = 0, smy = 0;
            for (i = 0; i < nmax; i++)
            {
                sm+=a[i,0];
                sma+=a[i,0]*a[i,0];
                sy+=a[i,1];
                smy+=a[i,1]*a[i,1];               
            }
            // Sums of squared deviations. Their 1/n factors cancel in the ratio. Example: fitted
            // 0.25 over observed 1 gives d = 0.25 and a result of 0.5.
            double sv = sma - sm*sm/nmax;
            double svy = smy - sy*sy/nmax;
            double d = svy/sv;
            double ds = Math.Sqrt(d);
            return Math.Abs(ds);
        }

        /// <summary>
        /// Turns each of the four columns of dt into z-scores using the sample (n − 1) deviation. A
        /// constant column gives xs = 0, and its values become NaN.
        /// </summary>
        private void Standardize(double[,] dt)
        {
            int i;
            int nmax = dt.GetLength(0);
            double xx, xx1, xm, xs;
            for (int n = 0; n < 4; n++)
            {
                xx = 0; xx1 = 0;
                for (i = 0; i < nmax; i++)
                {
                    xx+=dt[i,n];
                    xx1+=dt[i,n]*dt[i,n];
                }
                xm = xx / nmax;
                xs = Math.Sqrt((xx1 - xx * xx / nmax) / (nmax - 1));
                for (i = 0; i < nmax; i++)
                    dt[i, n] = (dt[i, n] - xm) / xs;
            }
        }

        /// <summary>
        /// Fills a with the Pearson correlation of every pair of the four columns, setting both
        /// halves of the symmetric matrix. The diagonal comes out 1 for any column with spread.
        /// </summary>
        private void RCoeff(double[,] dt, double[,] a)
        {
            int m = dt.GetLength(0);
            double sx0, sx1, x1, sy0, sy1,kko;
            for (int nx = 0; nx < 4; nx++)
            {
                for (int ny = 0; ny < 4; ny++)
                {
                    sx0 = sx1 = 0; x1 = sy0 = sy1 = 0;
                    for (int i = 0; i < m; i++)
                    {
                        sx0+=dt[i,nx];
                        sy0+=dt[i,ny];
                        sx1+=dt[i,nx]*dt[i,nx];
                        sy1+=dt[i,ny]*dt[i,ny];
                        x1+=dt[i,nx]*dt[i,ny];
                    }
                    kko = (x1 - sx0 * sy0 / m) / Math.Sqrt((sx1 - sx0 * sx0 / m) * (sy1 - sy0 * sy0 / m));
                    a[nx, ny] = kko;
                    a[ny, nx] = kko;
                }
            }
        }

        /// <summary>
        /// Gauss-Jordan elimination without row exchanges on the m × m block at the top-left of a,
        /// with m = b.Length. On success that block becomes the identity and b holds the solution.
        /// On false both are left part-reduced.
        /// </summary>
        private bool SLE(double[,] a, double[] b, double zero)
        {
            int n, i, j;
            double el;
            int m = b.Length;
            for (n = 0; n < m; n++)
            {
                el = a[n,n];
                // A pivot whose magnitude is at most zero stops the solve. Example: with zero =
                // 1e-8, a pivot of 1e-9 returns false.
                if (Math.Abs(el) - zero <= 0) return false;
                for (i = 0; i < m; i++)
                    a[n,i]/=el;
                b[n]/=el;
                // Clears column n from every other row, above and below, so no back substitution
                // is needed.
                for (i = 0; i < m; i++)
                {
                    if (n - i != 0)
                    {
                        el = a[i,n];
                        for (j = 0; j < m; j++)
                        {
                            a[i,j]-=el*a[n,j];
                        }
                        b[i]-=el*b[n];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Like Pearsn, but uses only entries whose d lies within 0.001 of dens, so one set of
        /// parallel lists can hold several densities. With no matching entry the means are 0/0 and
        /// the result is NaN.
        /// </summary>
        private double PearsnDetail(List<double> x, List<double> y, List<double> d, double dens)
        {
            double TINY = 1.0e-20;
            int j;
            double yt, xt, t;
            double syy = 0.0, sxy = 0.0, sxx = 0.0, ay = 0.0, ax = 0.0;
            int nmax = x.Count();
            int nmax1 = 0;
            for (j = 0; j < nmax; j++)
            {
                if (Math.Abs(d[j] - dens) <= 0.001)
                {
                    ax += x[j];
                    ay += y[j];
                    nmax1 += 1;
                }
            }
            ax /= nmax1;
            ay /= nmax1;
            for (j = 0; j < nmax; j++)
            {
                if (Math.Abs(d[j] - dens) <= 0.001)
                {
                    xt = x[j] - ax;
                    yt = y[j] - ay;
                    sxx += xt * xt;
                    syy += yt * yt;
                    sxy += xt * yt;
                }
            }
            t = sxy / (Math.Sqrt(sxx * syy) + TINY);
            return Math.Abs(t);
        }        

        /// <summary>
        /// Only the H-CBA graph depends on the selected density.
        /// </summary>
        private void cb_dens_SelectedIndexChanged(object sender, EventArgs e)
        {
            pb_hcba.Invalidate();
        }

        /// <summary>
        /// Hides the density picker when all densities are plotted; pb_hcba_Paint reads the same
        /// check box.
        /// </summary>
        private void chb_alldens_Click(object sender, EventArgs e)
        {
            if (chb_alldens.Checked)
                cb_dens.Visible = false;
            else
                cb_dens.Visible = true;
            pb_hcba.Invalidate();
        }

        /// <summary>
        /// Queues repaints; the drawing happens in pb_xy_Paint and pb_cbar_Paint.
        /// </summary>
        private void DrawGraphs()
        {
            pb_xy.Invalidate();
            pb_cbar.Invalidate();
        }

        /// <summary>
        /// In click mode, turns the click into data coordinates and gathers the stations around
        /// that point from the xyz table, growing the radius as the calculation does. It then fills
        /// the parallel lists, rr, corrcoeff and gii that pb_hcba_Paint shows. In zoom mode it only
        /// repaints pb_hcba.
        /// </summary>
        private void pb_xy_MouseClick(object sender, MouseEventArgs e)
        {
            double rm = 0.017453292519943295;
            double a = 6378137.0;
            double b = 6356752.3;
            double gam0 = 9.7803268;
            double gam45 = 9.8321864;
            double md = 7.292115E-5;
            double mf = 0.003352811;
            double sf = 0.013085121253;
            double sf2 = 20.11602813;
            double sf4 = 16.256814401;
            double grav, cos2, sin2, G, K, us, T3, T1, TT, rp, dist, uux, cr;
            List<double> pnt = new List<double>();
            if (nData == 0)
                return;
            if (rb1.Checked)
            {
                // A click also cancels any half-made zoom drag.
                bZoom = false;
                mx1 = mx2 = my1 = my2 = 0;
                // Same frame as pb_xy_Paint: x starts at 0.15·w and spans 0.8·w, y runs from 0.1·h
                // at ymax down to 0.85·h at ymin. Clicks left of or above the frame are ignored.
                int x1 = (int)(Math.Floor(0.95 * pb_xy.Width));
                int x2 = (int)(Math.Floor(0.15 * pb_xy.Width));
                if (e.X <= x2 || e.X >= x1 + x2)
                    return;
                // Pixels per data unit. Example: width 460 gives x1 = 437 and x2 = 69, a 368-pixel
                // span; with xmin 0 and xmax 3680, d1 = 0.1, and pixel 253 maps to 184 / 0.1 =
                // 1840.
                double d1 = (x1 - x2) / (xmax - xmin);
                double xc = xmin + (e.X - x2) / d1;
                int y1 = (int)(Math.Floor(0.85 * pb_xy.Height));
                int y2 = (int)(Math.Floor(0.1 * pb_xy.Height));
                if (e.Y <= y2 || e.Y >= y2 + y1)
                    return;
                double d2 = (y1 - y2) / (ymax - ymin);
                // Screen y grows downward, so y is counted down from ymax.
                double yc = ymax - (e.Y - y2) / d2;
                double dfrom = Double.Parse(txt_densFrom.Text);
                double dto = Double.Parse(txt_densTo.Text);
                double dstp = Double.Parse(txt_densStep.Text);
                double srad = Double.Parse(txt_search.Text);
                double xmin1, xmax1, ymin1, ymax1, rad;
                int minp = int.Parse(txt_minpnt.Text);
                int npt = 0;
                rad = 0;
                gii = -1;
                pnt.Clear();
                // The growth matches btn_calc_Click, but this test uses <=, so with srad 1000 the
                // radii run 1000, 1500, ... up to 5500.
                while (npt < minp && rad <= 5 * srad)
                {
                    if (rad == 0) rad += srad; else rad += srad / 2;
                    xmin1 = xc - rad;
                    xmax1 = xc + rad;
                    ymin1 = yc - rad;
                    ymax1 = yc + rad;
                    // The box query finds candidates quickly, and the distance test below trims
                    // them to a circle. The table holds all stations, whatever the zoom.
                    string sql = "select indx from xyz where x >= @xmin and x <= @xmax and y >= @ymin and y <= @ymax";
                    SQLiteCommand command = new SQLiteCommand(sql, conn);
                    command.Parameters.AddWithValue("@xmin", xmin1);
                    command.Parameters.AddWithValue("@xmax", xmax1);
                    command.Parameters.AddWithValue("@ymin", ymin1);
                    command.Parameters.AddWithValue("@ymax", ymax1);
                    SQLiteDataReader reader = command.ExecuteReader();
                    // Lists and ranges restart at each try, so they reflect only the final radius.
                    xx.Clear();
                    yy.Clear();
                    dd.Clear();
                    hh.Clear();
                    uu.Clear();
                    bb.Clear();
                    pnt.Clear();
                    hmin = umin = 1e38;
                    hmax = umax = -1e38;
                    double dmin = 1e38;
                    while (reader.Read())
                    {
                        // indx is the data row stored by ReadInputData.
                        int idx = (int)reader["indx"];
                        dist = Math.Sqrt((xc - data[idx, 0]) * (xc - data[idx, 0]) + (yc - data[idx, 1]) * (yc - data[idx, 1]));
                        // Only stations within rad of the click are kept. gii ends as the nearest
                        // of them, or -1 if none.
                        if (dist <= rad)
                        {
                            if (dist < dmin)
                            {
                                dmin = dist;
                                gii = idx;
                            }
                            if (data[idx, 3] < hmin) hmin = data[idx, 3];
                            if (data[idx, 3] > hmax) hmax = data[idx, 3];
                            pnt.Add(data[idx, 2]);
                            // Each station adds one entry per density step, as many as cb_dens has
                            // items.
                            for (double cs = dfrom; cs <= dto + dstp / 2; cs += dstp)
                            {
                                grav = data[idx, 8] * rm;
                                cos2 = Math.Cos(grav) * Math.Cos(grav);
                                sin2 = Math.Sin(grav) * Math.Sin(grav);
                                G = (a * gam0 * cos2 + b * gam45 * sin2) / Math.Sqrt(a * a * cos2 + b * b * sin2);
                                rp = 0.887 - 5.13E-05 * data[idx, 3];
                                K = (-2 * G / a) * (1 + mf - 2 * mf * sin2 + 1.5 * mf * mf - 2 * mf * mf * sin2 + 0.5 * mf * mf * sin2 * sin2) - 2 * md * md;
                                T3 = (6 * G) / (a * a * (1 - mf * sin2) * (1 - mf * sin2));
                                us = K * data[idx, 3] + 0.5 * T3 * data[idx, 3] * data[idx, 3];
                                T1 = data[idx, 5] + data[idx, 6] + data[idx, 7];
                                TT = 0.0419251 * data[idx, 3] * (1 + Math.Sin(sf) - data[idx, 3] * sf2 / (a + data[idx, 3]) + data[idx, 3] * data[idx, 3] * sf4 / ((a + data[idx, 3]) * (a + data[idx, 3])));
                                uux = data[idx, 4] - G * 100000 - us * 100000 - TT * cs + T1 * cs - rp;
                                if (uux < umin) umin = uux;
                                if (uux > umax) umax = uux;
                                xx.Add(data[idx, 0]);
                                yy.Add(data[idx, 1]);
                                bb.Add(data[idx, 2]);
                                hh.Add(data[idx, 3]);
                                uu.Add(uux);
                                dd.Add(cs);
                            }
                        }
                    }
                    // Each try opens a new reader, so this one is closed first.
                    reader.Close();
                    // pnt gets one entry per station, so npt counts stations, as in the
                    // calculation.
                    npt = pnt.Count;
                }
                rr.Clear();
                // Starting at 1, corrcoeff ends as the smallest |r| over the steps, matching the
                // choice rule in btn_calc_Click.
                corrcoeff = 1;
                if (chb_point.Checked)
                {
                    // The file goes beside the input and is named after it with the nearest
                    // station's row. Example: survey.dat and row 17 give survey_17.dat; with no
                    // station found the row is −1.
                    string pfilen = System.IO.Path.GetDirectoryName(txt_input.Text) + "\\" + System.IO.Path.GetFileNameWithoutExtension(txt_input.Text) + "_" + gii.ToString() + ".dat";
                    StreamWriter pw = new StreamWriter(pfilen, false, System.Text.Encoding.ASCII);
                    pw.Write("      X[m]       Y[m]   H[m.a.s]");
                    // Header columns are the densities, in the same order as the values written
                    // per station.
                    for (double dn = dfrom; dn <= dto + dstp / 2; dn += dstp)
                    {
                        pw.Write("{0,10:F2}", dn);
                    }
                    pw.WriteLine();
                    // Each line writes x, y and h once, then that station's anomaly at each
                    // density. Entries are matched to stations by point number.
                    for (int ip = 0; ip < pnt.Count; ip++)
                    {
                        bool bFirst = true;
                        for (int jp = 0; jp < hh.Count; jp++)
                        {
                            if (pnt[ip] == bb[jp])
                            {
                                if (bFirst)
                                {
                                    pw.Write("{0,10:F3} {1,10:F3} {2,10:F3}", xx[jp], yy[jp], hh[jp]);
                                    bFirst = false;
                                }
                                pw.Write("{0,10:F3}", uu[jp]);
                            }
                        }
                        pw.WriteLine();
                    }
                    pw.Close();
                }
                // rr gets one value per step, in cb_dens order.
                for (double dn = dfrom; dn <= dto + dstp / 2; dn += dstp)
                {
                    cr = PearsnDetail(hh, uu, dd, dn);
                    rr.Add(cr);
                    if (Math.Abs(cr) < corrcoeff)
                        corrcoeff = Math.Abs(cr);
                }
            }
            pb_hcba.Invalidate();
        }

        /// <summary>
        /// Draws the station map: axes with ten tick intervals, then every station inside the
        /// current extents as a small circle coloured by its chosen density. During a zoom drag it
        /// instead shows the snapshot with the drag rectangle.
        /// </summary>
        private void pb_xy_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color c;
            SolidBrush myb;
            int w, h, x1, x2, y1, y2, i, j, k, kk, grt = 5, yup;
            double dvx, dvy;
            Font drawFont;
            StringFormat drawFormat;
            drawFormat = new StringFormat();
            double vx2, dx, dxx, xc, yc;
            int xq;
            int xi, yi;
            Pen pen;
            // draw normal
            if (!bZoom)
            {                
                // Resetting the corners here lets the next drag start afresh.
                mx1 = mx2 = my1 = my2 = 0;
                c = Color.White;
                myb = new SolidBrush(c);
                w = pb_xy.Width;
                h = pb_xy.Height;
                g.FillRectangle(Brushes.White, 0, 0, w, h);
                if (nData == 0)
                    return;
                // Frame: left margin 0.15·w, width 0.8·w, baseline 0.85·h, height 0.75·h;
                // pb_xy_MouseClick and pb_xy_MouseUp use the same proportions.
                x1 = (int)(Math.Floor(0.15 * w));
                x2 = (int)(Math.Floor(0.8 * w));
                y1 = (int)(Math.Floor(0.85 * h));
                y2 = (int)(Math.Floor(0.75 * h));
                g.DrawLine(Pens.Black, x1, y1, x1 + x2, y1);
                g.DrawLine(Pens.Black, x1, y1, x1, y1 - y2);
                        // Each tick step is a tenth of the extent, so there are normally 10
                        // intervals, and every second tick (i = 2) gets a label.
                        dvx = (xmax - xmin) / 10;
                        dvy = (ymax - ymin) / 10;
                        j = (int)Math.Ceiling((xmax - xmin) / dvx);
                        kk = (int)Math.Ceiling((ymax - ymin) / dvy);
                        dx = (float)x2 / (float)j;
                        dxx = (float)y2 / (float)kk;
                        i = 2;
                        vx2 = 2;
                        yup = y1;
                        drawFont = new System.Drawing.Font("Arial", 8);
                        myb = new SolidBrush(System.Drawing.Color.Black);
                        // for x
                        drawFormat.Alignment = StringAlignment.Center;
                        for (k = 0; k <= j; k++)
                        {
                            xq = (int)Math.Floor((float)k * dx + 0.5) + x1;
                            if (k % i == 0)
                            {
                                g.DrawLine(Pens.Black, xq, yup, xq, yup + grt);
                                xc = k * dvx + xmin;
                                g.DrawString(xc.ToString("0.0"), drawFont, myb, (float)(xq), (float)(yup + grt), drawFormat);
                            }
                            else
                                g.DrawLine(Pens.Black, xq, yup, xq, yup + grt - 2);
                        }
                        // for y                    
                        xq = x1;
                        drawFormat.Alignment = StringAlignment.Far;
                        for (j = 0; j <= kk; j++)
                        {
                            yup = y1 - (int)Math.Floor((float)j * dxx + 0.5);
                            if (j % vx2 == 0)
                            {
                                g.DrawLine(Pens.Black, xq, yup, xq - grt, yup);
                                yc = (float)j * dvy + ymin;
                                g.DrawString(yc.ToString("0.0"), drawFont, myb, (float)(xq - grt - 1), (float)(yup - 2 * grt), drawFormat);
                            }
                            else
                                g.DrawLine(Pens.Black, xq, yup, xq - grt + 2, yup);
                        }
                // end of axis           
                        double df1 = Double.Parse(txt_densFrom.Text);
                        double df2 = Double.Parse(txt_densTo.Text);
                        double dx1 = (df2 - df1) / 39;
                        double d1 = (double)x2 / (xmax - xmin);
                        double d2 = (double)y2 / (ymax - ymin);
                        double denx = Double.Parse(cb_dens.Text);
                        pen = new Pen(Color.Black, 1);
                        // After a zoom only stations inside the new extents are drawn.
                        for (j = 0; j < nData; j++)
                        {
                            if (data[j, 0] < xmin || data[j, 0] > xmax || data[j, 1] < ymin || data[j, 1] > ymax)
                                continue;
                            // Maps a density to one of 39 colour bands across the From-To range.
                            // Example: for 2.0-3.0, dx1 = 0.02564, 2.5 gives band 19, and 3.0 (To,
                            // within the density loops' rounding) gives the top band 38. A density
                            // below From (such as an unset 0) or above To is drawn white.
                            kk = (int)Math.Floor((data[j, 9]-df1)/dx1);
                            if (kk == 39 && data[j, 9] - df2 <= 0.001)
                                kk = 38;
                            if (kk<0 || kk>38)
                            {
                                c = Color.White;
                            }
                            else
                            {
                              c = Colortbl[kk];
                            }
                            pen.Color = c;
                            // Maps data to pixels; the y offset is subtracted because screen y
                            // grows downward.
                            xi = (int)Math.Floor((data[j, 0] - xmin) * d1 + 0.5) + x1;
                            yi = y1 - (int)Math.Floor((data[j, 1] - ymin) * d2 + 0.5);
                            // With the box cleared, stations whose density came from the grid
                            // (column 13 not 0) are hidden.
                            if (chb_viewinter.Checked)                            
                                g.DrawEllipse(pen, xi, yi, pixsize, pixsize);
                            else
                                if (data[j,13]==0)
                                    g.DrawEllipse(pen, xi, yi, pixsize, pixsize);
                        }
            }
            int x, y, wx, wy;
            if (bZoom == true)
            {
                // bmp is the snapshot from pb_xy_MouseMove, and the yellow rectangle on top marks
                // the drag area.
                pb_xy.Image = bmp;                
                x = Math.Min(mx1, mx2);
                y = Math.Min(my1, my2);
                wx = Math.Abs(mx2 - mx1);
                wy = Math.Abs(my2 - my1);
                g.DrawRectangle(Pens.Yellow, x, y, wx, wy);
            }
        }
        
        /// <summary>
        /// Draws the height versus anomaly graph for the last click from the parallel lists. Points
        /// use the density colour bands of pb_xy, with a caption showing the correlation.
        /// </summary>
        private void pb_hcba_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color c = Color.White;
            SolidBrush myb = new SolidBrush(c);
            int w = pb_hcba.Width;
            int h = pb_hcba.Height;
            g.FillRectangle(Brushes.White, 0, 0, w, h);
            if (hh.Count == 0)
                return;
            int x1 = (int)(Math.Floor(0.15 * w));
            int x2 = (int)(Math.Floor(0.8 * w));
            int y1 = (int)(Math.Floor(0.85 * h));
            int y2 = (int)(Math.Floor(0.75 * h));
            g.DrawLine(Pens.Black, x1, y1, x1 + x2, y1);
            g.DrawLine(Pens.Black, x1, y1, x1, y1 - y2);
            int j, k, kk, grt = 5, yup;
            // Uses the tick scheme of pb_xy_Paint over hmin..hmax and umin..umax.
            double dvx = (hmax - hmin) / 10;
            double dvy = (umax - umin) / 10;
            j = (int)Math.Ceiling((hmax - hmin) / dvx);
            kk = (int)Math.Ceiling((umax - umin) / dvy);
            double dx = (float)x2 / (float)j;
            double dxx = (float)y2 / (float)kk;
            int i = 2;
            int vx2 = 2;
            yup = y1;
            double xc, yc;
            int xq;
            Font drawFont = new System.Drawing.Font("Arial", 8);
            myb = new SolidBrush(System.Drawing.Color.Black);
            // for x
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            for (k = 0; k <= j; k++)
            {
                xq = (int)Math.Floor((float)k * dx + 0.5) + x1;
                if (k % i == 0)
                {
                    g.DrawLine(Pens.Black, xq, yup, xq, yup + grt);
                    xc = k * dvx + hmin;
                    g.DrawString(xc.ToString("0.0"), drawFont, myb, (float)(xq), (float)(yup + grt), drawFormat);
                }
                else
                    g.DrawLine(Pens.Black, xq, yup, xq, yup + grt - 2);
            }

            // for y                    
            xq = x1;
            drawFormat.Alignment = StringAlignment.Far;
            for (j = 0; j <= kk; j++)
            {
                yup = y1 - (int)Math.Floor((float)j * dxx + 0.5);
                if (j % vx2 == 0)
                {
                    g.DrawLine(Pens.Black, xq, yup, xq - grt, yup);
                    yc = (float)j * dvy + umin;
                    g.DrawString(yc.ToString("0.000"), drawFont, myb, (float)(xq - grt - 1), (float)(yup - 2 * grt), drawFormat);
                }
                else
                    g.DrawLine(Pens.Black, xq, yup, xq - grt + 2, yup);
            }
            // end of axis           
            double df1 = Double.Parse(txt_densFrom.Text);
            double df2 = Double.Parse(txt_densTo.Text);
            double dx1 = (df2 - df1) / 39;
            double d1 = (double)x2 / (hmax - hmin);
            double d2 = (double)y2 / (umax - umin);
            int xi, yi;
            double denx = Double.Parse(cb_dens.Text);
            drawFormat.Alignment = StringAlignment.Near;
            // With one density selected, the caption shows its correlation from rr, which is
            // aligned with the cb_dens items.
            if (!chb_alldens.Checked)
            {
                string aa = string.Format("Correlation coefficient for selected density = {0,12:F6}", rr[cb_dens.SelectedIndex]);                
                g.DrawString(aa, drawFont, myb, (float)x1, 12, drawFormat);
            }
            else
            {
                double vv;
                string aaa = "";
                // Otherwise the caption shows the smallest correlation and the nearest station's
                // stored density, tagged "(int)" if it came from the grid or "(calc)" if not. With
                // no station found it shows 0 and no tag.
                if (gii > -1)
                    vv = data[gii, 9];
                else
                    vv = 0;
                if (gii > -1)
                    if (data[gii, 13] == 1)
                        aaa = " (int)";
                    else
                        aaa = " (calc)";
                string aa = string.Format("Correlation coefficient = {0,12:F6}    Correction Density= {1,12:F3}"+aaa, corrcoeff,vv);
                g.DrawString(aa, drawFont, myb, (float)x1, 12, drawFormat);
            }
            for (j = 0; j < hh.Count; j++)
            {
                // Plots every entry, or only those within 0.001 of the selected density.
                if (chb_alldens.Checked || (Math.Abs(dd[j]-denx)<=0.001))
                {
                    // Same band mapping as pb_xy_Paint, so a colour means the same density in both
                    // graphs.
                    kk = (int)Math.Floor((dd[j] - df1) / dx1);
                    if (kk == 39 && dd[j] - df2 <= 0.001)
                        kk = 38;
                    if (kk < 0 || kk > 38)
                    {
                        c = Color.White;
                    }
                    else
                    {
                        c = Colortbl[kk];
                    }
                    myb = new SolidBrush(c);
                    xi = (int)Math.Floor((hh[j] - hmin) * d1 + 0.5) + x1;
                    yi = y1 - (int)Math.Floor((uu[j] - umin) * d2 + 0.5);
                    g.FillEllipse(myb, xi, yi, 5, 5);
                }
            }
        }

        /// <summary>
        /// Fills the 39 bands from blue through cyan, green, yellow, orange and red to pink, lowest
        /// densities first.
        /// </summary>
        private void SetPaletteColors()
        {
            Colortbl[0] = Color.FromArgb(0, 0, 255);
            Colortbl[1] = Color.FromArgb(0, 85, 255);
            Colortbl[2] = Color.FromArgb(0, 127, 255);
            Colortbl[3] = Color.FromArgb(0, 170, 255);
            Colortbl[4] = Color.FromArgb(0, 212, 255);
            Colortbl[5] = Color.FromArgb(0, 233, 255);
            Colortbl[6] = Color.FromArgb(0, 255, 255);
            Colortbl[7] = Color.FromArgb(0, 255, 200);
            Colortbl[8] = Color.FromArgb(0, 255, 145);
            Colortbl[9] = Color.FromArgb(0, 255, 63);
            Colortbl[10] = Color.FromArgb(0, 255, 49);
            Colortbl[11] = Color.FromArgb(0, 255, 36);
            Colortbl[12] = Color.FromArgb(0, 255, 0);
            Colortbl[13] = Color.FromArgb(72, 255, 0);
            Colortbl[14] = Color.FromArgb(99, 255, 0);
            Colortbl[15] = Color.FromArgb(109, 255, 0);
            Colortbl[16] = Color.FromArgb(145, 255, 0);
            Colortbl[17] = Color.FromArgb(182, 255, 0);
            Colortbl[18] = Color.FromArgb(218, 255, 0);
            Colortbl[19] = Color.FromArgb(255, 255, 0);
            Colortbl[20] = Color.FromArgb(255, 233, 0);
            Colortbl[21] = Color.FromArgb(255, 212, 0);
            Colortbl[22] = Color.FromArgb(255, 191, 0);
            Colortbl[23] = Color.FromArgb(255, 180, 0);
            Colortbl[24] = Color.FromArgb(255, 170, 0);
            Colortbl[25] = Color.FromArgb(255, 148, 0);
            Colortbl[26] = Color.FromArgb(255, 137, 0);
            Colortbl[27] = Color.FromArgb(255, 127, 0);
            Colortbl[28] = Color.FromArgb(255, 106, 0);
            Colortbl[29] = Color.FromArgb(255, 85, 0);
            Colortbl[30] = Color.FromArgb(255, 53, 0);
            Colortbl[31] = Color.FromArgb(255, 21, 0);
            Colortbl[32] = Color.FromArgb(255, 0, 0);
            Colortbl[33] = Color.FromArgb(255, 0, 55);
            Colortbl[34] = Color.FromArgb(255, 0, 109);
            Colortbl[35] = Color.FromArgb(255, 0, 182);
            Colortbl[36] = Color.FromArgb(255, 11, 218);
            Colortbl[37] = Color.FromArgb(255, 121, 255);
            Colortbl[38] = Color.FromArgb(255, 159, 255);            
        }
        private void CreateColorBar()
        {
            pb_cbar.Invalidate();
        }

        /// <summary>
        /// Draws the colour key: 39 stacked bands with the highest density at the top. Labels go at
        /// every tenth band, and From at the bottom.
        /// </summary>
        private void pb_cbar_Paint(object sender, PaintEventArgs e)
        {
            int i, stepy, cid, xp, yp;
            double dxa, yy, fromm, too;
            string kk, sss;
            Graphics g = e.Graphics;
            Color c = Color.White;
            SolidBrush mm = new SolidBrush(c);
            SolidBrush myb = new SolidBrush(c);
            int w = pb_cbar.Width;
            int h = pb_cbar.Height;
            g.FillRectangle(Brushes.White, 0, 0, w, h);
            if (nData == 0)
                return;
            fromm = Double.Parse(txt_densFrom.Text);
            too = Double.Parse(txt_densTo.Text);
            Font drawFont = new System.Drawing.Font("Arial", 8);
            mm.Color = Color.Black;
            myb.Color = Color.Black;
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            int xa = 10;
            int uova=10;
            xp = pb_cbar.Width - 50;
            yp = pb_cbar.Height - 20;
            g.DrawRectangle(Pens.Black, xa, uova, xp - xa, yp - uova);
            sss = "Dens [g.cm-3]";            
            g.DrawString(sss, drawFont, myb, (float)(pb_cbar.Width/2),(float)(yp+5), drawFormat);
            // Band height in pixels. Example: height 355 gives yp = 335, 325 / 39 ≈ 8.33 and stepy
            // 8.
            dxa = (double)(yp - uova) / CNumColors;
            stepy = (int)Math.Floor(dxa);
            cid = CNumColors - 1;
            // Example: From 2.0 and To 3.0 give labels 3.000, 2.744, 2.487 and 2.231 at bands 0,
            // 10, 20 and 30, then 2.000 at the bottom.
            double dguu = (too - fromm) / CNumColors;
            drawFormat.Alignment = StringAlignment.Near;
            for (i = 0; i < CNumColors; i++)
            {
                uova = 10 + (int)Math.Floor((i + 1) * dxa);
                g.DrawLine(Pens.Black, xa, uova, xp, uova);
                // cid counts down, so band 38's colour sits at the top.
                mm.Color = Colortbl[cid];
                g.FillRectangle(mm, xa + 1, uova - stepy + 1, xp - xa - 1, stepy - 1);
                if (i % 10 == 0)
                {
                    yy = too - i*dguu;
                    kk = string.Format("{0:0.000}", yy);
                    g.DrawString(kk, drawFont, myb, (float)(xp + 10), (float)(uova - 8), drawFormat);
                }
                cid--;
            }
            kk = string.Format("{0:0.000}", fromm);
            g.DrawString(kk, drawFont, myb, (float)(xp + 10), (float)(yp - 8), drawFormat);
        }

        /// <summary>
        /// Redraws the key after the form changes size.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            pb_cbar.Invalidate();
        }

        /// <summary>
        /// Restores the extents saved by ReadInputData; pixsize keeps the value the zoom set.
        /// </summary>
        private void btn_orig_Click(object sender, EventArgs e)
        {
            if (nData == 0)
                return;
            xmin = xmino;
            ymin = ymino;
            xmax = xmaxo;
            ymax = ymaxo;
            pb_xy.Invalidate();
        }

        /// <summary>
        /// Ends a zoom drag. The start corner (mx1, my1) and last corner (mx2, my2) become data
        /// coordinates under the current extents, are ordered so min &lt; max, and become the new
        /// extents.
        /// </summary>
        private void pb_xy_MouseUp(object sender, MouseEventArgs e)
        {
            if (!rb2.Checked)
                return;
            if (nData == 0)
                return;
            if (!bZoom)
                return;
            int x1, x2, y1, y2;
            x1 = (int)(Math.Floor(0.8*pb_xy.Width));
            x2 = (int)(Math.Floor(0.15*pb_xy.Width));
            // Only the release point is tested against the frame; the start corner is converted as
            // it stands.
            if (e.X <= x2 || e.X >= x1 + x2)
                return;
            // Same mapping as pb_xy_MouseClick, with x1 here as the frame width.
            var d1 = (double)x1 / (xmax - xmin);
            var xx = (double)xmin + (mx1 - x2) / d1;
            var xx1 = (double)xmin + (mx2 - x2) / d1;
            y1 = (int)(Math.Floor(0.85*pb_xy.Height));
            y2 = (int)(Math.Floor(0.1*pb_xy.Height));
            if (e.Y <= y2 || e.Y >= y2+y1)
                return;
            var d2 = (double)(y1 - y2) / (ymax - ymin);
            var yy = (double)ymax - (my2 - y2) / d2;
            var yy1 = (double)ymax - (my1 - y2) / d2;             
            // A drag to the left or upward swaps the corners.
            if (mx2 < mx1)
            {
                xmin = xx1;
                xmax = xx;
            }
            else
            {
                xmin = xx;
                xmax = xx1;
            }
            if (my2 < my1)
            {
                ymin = yy1;
                ymax = yy;
            }
            else
            {
                ymin= yy;
                ymax=yy1;
            }
            bZoom = false;
            // Larger dots in the zoomed view, then a normal redraw with the new extents.
            pixsize = 3;
            pb_xy.Invalidate();

        }

        /// <summary>
        /// Tracks a left-button drag in zoom mode. The first move snapshots the picture into bmp
        /// and records both corners, and later moves update only the second. Each move sets bZoom
        /// and repaints, so pb_xy_Paint shows the rectangle.
        /// </summary>
        private void pb_xy_MouseMove(object sender, MouseEventArgs e)
        {
            if (!rb2.Checked)
                return;
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            // A drag that starts at pixel (0, 0) reads as not yet started.
            if (mx1 == 0 && my1 == 0)
            {
                // first call - create new bitmap
                bmp = new System.Drawing.Bitmap(pb_xy.Width, pb_xy.Height);
                System.Drawing.Rectangle reig = new System.Drawing.Rectangle(0, 0, pb_xy.Width, pb_xy.Height);
                pb_xy.DrawToBitmap(bmp, reig);
                mx1 = e.X;
                my1 = e.Y;
                mx2 = e.X;
                my2 = e.Y;
            }
            else
            {
                // The first corner stays where the drag began. pb_xy_MouseUp orders the corners.
                mx2 = e.X;
                my2 = e.Y;                
            }
            bZoom = true;
            pb_xy.Invalidate();
        }

        /// <summary>
        /// Builds the default output path beside the input file from its name, the radius text and
        /// a suffix for each method. Example: survey.dat, radius 1000 and method 0 give
        /// survey_R=1000_cd_n.dat in the same folder.
        /// </summary>
        private void ChangeOutputName()
        {
            // With no input path the current output name is kept.
            if (txt_input.Text == "")
                return;
            string re = txt_search.Text;
            int metod = cb_method.SelectedIndex;
            switch (metod)
            {
                case 0: txt_output.Text = System.IO.Path.GetDirectoryName(txt_input.Text) + "\\" + System.IO.Path.GetFileNameWithoutExtension(txt_input.Text) + "_R=" + re+"_cd_n.dat"; break;
                case 1: txt_output.Text = System.IO.Path.GetDirectoryName(txt_input.Text) + "\\" + System.IO.Path.GetFileNameWithoutExtension(txt_input.Text) + "_R=" + re + "_cd_jp.dat"; break;
                case 2: txt_output.Text = System.IO.Path.GetDirectoryName(txt_input.Text) + "\\" + System.IO.Path.GetFileNameWithoutExtension(txt_input.Text) + "_R=" + re + "_cd_pp.dat"; break;
                case 3: txt_output.Text = System.IO.Path.GetDirectoryName(txt_input.Text) + "\\" + System.IO.Path.GetFileNameWithoutExtension(txt_input.Text) + "_R=" + re + "_cd_nmr.dat"; break;
            }
        }

        /// <summary>
        /// Only pb_xy filters stations by column 13.
        /// </summary>
        private void chb_viewinter_CheckedChanged(object sender, EventArgs e)
        {
            pb_xy.Invalidate();
        }
    }
}
