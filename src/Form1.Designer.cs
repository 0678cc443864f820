namespace CorrectionDensity
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_denscoord = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.btn_densgrid = new System.Windows.Forms.Button();
            this.txt_densgrid = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nud_point = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nud_t3 = new System.Windows.Forms.NumericUpDown();
            this.nud_t2 = new System.Windows.Forms.NumericUpDown();
            this.nud_t1 = new System.Windows.Forms.NumericUpDown();
            this.nud_grav = new System.Windows.Forms.NumericUpDown();
            this.nud_h = new System.Windows.Forms.NumericUpDown();
            this.nud_y = new System.Windows.Forms.NumericUpDown();
            this.nud_x = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.cb_coord = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_input = new System.Windows.Forms.Button();
            this.txt_input = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_minpnt = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txt_densStep = new System.Windows.Forms.TextBox();
            this.txt_densTo = new System.Windows.Forms.TextBox();
            this.txt_densFrom = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cb_method = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btn_calc = new System.Windows.Forms.Button();
            this.btn_exit = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label19 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.pb_xy = new System.Windows.Forms.PictureBox();
            this.pb_hcba = new System.Windows.Forms.PictureBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.btn_output = new System.Windows.Forms.Button();
            this.txt_output = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.cb_dens = new System.Windows.Forms.ComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chb_alldens = new System.Windows.Forms.CheckBox();
            this.pb_cbar = new System.Windows.Forms.PictureBox();
            this.btn_orig = new System.Windows.Forms.Button();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.chb_point = new System.Windows.Forms.CheckBox();
            this.chb_viewinter = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txt_assumed = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_point)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_grav)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_h)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_y)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_x)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_xy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_hcba)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_cbar)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_denscoord);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.btn_densgrid);
            this.groupBox1.Controls.Add(this.txt_densgrid);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.nud_point);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.nud_t3);
            this.groupBox1.Controls.Add(this.nud_t2);
            this.groupBox1.Controls.Add(this.nud_t1);
            this.groupBox1.Controls.Add(this.nud_grav);
            this.groupBox1.Controls.Add(this.nud_h);
            this.groupBox1.Controls.Add(this.nud_y);
            this.groupBox1.Controls.Add(this.nud_x);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cb_coord);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btn_input);
            this.groupBox1.Controls.Add(this.txt_input);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(10, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(978, 198);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input data";
            // 
            // cb_denscoord
            // 
            this.cb_denscoord.FormattingEnabled = true;
            this.cb_denscoord.Items.AddRange(new object[] {
            "JTSK",
            "JTSK03",
            "GK-15",
            "GK-15/03",
            "GK-21",
            "GK-21/03",
            "UTM_U_33",
            "UTM_U_34",
            "BESSEL 1841",
            "KRASSOVSKY",
            "ETRS89(WGS84)"});
            this.cb_denscoord.Location = new System.Drawing.Point(611, 160);
            this.cb_denscoord.Name = "cb_denscoord";
            this.cb_denscoord.Size = new System.Drawing.Size(157, 21);
            this.cb_denscoord.TabIndex = 27;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(427, 163);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(163, 13);
            this.label24.TabIndex = 26;
            this.label24.Text = "Input density grid coordinate type";
            // 
            // btn_densgrid
            // 
            this.btn_densgrid.Location = new System.Drawing.Point(948, 47);
            this.btn_densgrid.Name = "btn_densgrid";
            this.btn_densgrid.Size = new System.Drawing.Size(24, 23);
            this.btn_densgrid.TabIndex = 25;
            this.btn_densgrid.Text = "...";
            this.btn_densgrid.UseVisualStyleBackColor = true;
            this.btn_densgrid.Click += new System.EventHandler(this.btn_densgrid_Click);
            // 
            // txt_densgrid
            // 
            this.txt_densgrid.Location = new System.Drawing.Point(160, 50);
            this.txt_densgrid.Name = "txt_densgrid";
            this.txt_densgrid.Size = new System.Drawing.Size(778, 20);
            this.txt_densgrid.TabIndex = 24;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(20, 57);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(134, 13);
            this.label23.TabIndex = 23;
            this.label23.Text = "Name of density grid [*.grd]";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(463, 101);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 13);
            this.label14.TabIndex = 22;
            this.label14.Text = "X [m/deg]";
            // 
            // nud_point
            // 
            this.nud_point.Location = new System.Drawing.Point(249, 99);
            this.nud_point.Name = "nud_point";
            this.nud_point.Size = new System.Drawing.Size(83, 20);
            this.nud_point.TabIndex = 21;
            this.nud_point.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(153, 104);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 13);
            this.label13.TabIndex = 20;
            this.label13.Text = "Point number:";
            // 
            // nud_t3
            // 
            this.nud_t3.Location = new System.Drawing.Point(876, 127);
            this.nud_t3.Name = "nud_t3";
            this.nud_t3.Size = new System.Drawing.Size(58, 20);
            this.nud_t3.TabIndex = 19;
            this.nud_t3.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // nud_t2
            // 
            this.nud_t2.Location = new System.Drawing.Point(705, 127);
            this.nud_t2.Name = "nud_t2";
            this.nud_t2.Size = new System.Drawing.Size(63, 20);
            this.nud_t2.TabIndex = 18;
            this.nud_t2.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // nud_t1
            // 
            this.nud_t1.Location = new System.Drawing.Point(541, 127);
            this.nud_t1.Name = "nud_t1";
            this.nud_t1.Size = new System.Drawing.Size(65, 20);
            this.nud_t1.TabIndex = 17;
            this.nud_t1.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // nud_grav
            // 
            this.nud_grav.Location = new System.Drawing.Point(249, 125);
            this.nud_grav.Name = "nud_grav";
            this.nud_grav.Size = new System.Drawing.Size(83, 20);
            this.nud_grav.TabIndex = 16;
            this.nud_grav.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // nud_h
            // 
            this.nud_h.Location = new System.Drawing.Point(876, 97);
            this.nud_h.Name = "nud_h";
            this.nud_h.Size = new System.Drawing.Size(58, 20);
            this.nud_h.TabIndex = 15;
            this.nud_h.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // nud_y
            // 
            this.nud_y.Location = new System.Drawing.Point(707, 99);
            this.nud_y.Name = "nud_y";
            this.nud_y.Size = new System.Drawing.Size(61, 20);
            this.nud_y.TabIndex = 14;
            this.nud_y.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // nud_x
            // 
            this.nud_x.Location = new System.Drawing.Point(541, 99);
            this.nud_x.Name = "nud_x";
            this.nud_x.Size = new System.Drawing.Size(65, 20);
            this.nud_x.TabIndex = 13;
            this.nud_x.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 163);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(134, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "Input data coordinate type:";
            // 
            // cb_coord
            // 
            this.cb_coord.FormattingEnabled = true;
            this.cb_coord.Items.AddRange(new object[] {
            "JTSK",
            "JTSK03",
            "GK-15",
            "GK-15/03",
            "GK-21",
            "GK-21/03",
            "UTM_U_33",
            "UTM_U_34",
            "BESSEL 1841",
            "KRASSOVSKY",
            "ETRS89(WGS84)"});
            this.cb_coord.Location = new System.Drawing.Point(156, 160);
            this.cb_coord.Name = "cb_coord";
            this.cb_coord.Size = new System.Drawing.Size(176, 21);
            this.cb_coord.TabIndex = 11;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(795, 129);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(23, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "T3:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(627, 134);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(23, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "T2:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(352, 129);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Topocorrections (1.0 g.cm-3)  T1:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(153, 129);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Gravity:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(795, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Height [m.a.s]:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(627, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Y [m/deg]:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Column number (from 1):";
            // 
            // btn_input
            // 
            this.btn_input.Location = new System.Drawing.Point(948, 16);
            this.btn_input.Name = "btn_input";
            this.btn_input.Size = new System.Drawing.Size(24, 23);
            this.btn_input.TabIndex = 2;
            this.btn_input.Text = "...";
            this.btn_input.UseVisualStyleBackColor = true;
            this.btn_input.Click += new System.EventHandler(this.btn_input_Click);
            // 
            // txt_input
            // 
            this.txt_input.Location = new System.Drawing.Point(160, 23);
            this.txt_input.Name = "txt_input";
            this.txt_input.Size = new System.Drawing.Size(778, 20);
            this.txt_input.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name of input data [*.dat]";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_assumed);
            this.groupBox2.Controls.Add(this.label25);
            this.groupBox2.Controls.Add(this.txt_minpnt);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.txt_densStep);
            this.groupBox2.Controls.Add(this.txt_densTo);
            this.groupBox2.Controls.Add(this.txt_densFrom);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.cb_method);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.txt_search);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new System.Drawing.Point(9, 219);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(975, 100);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Calculation parameters";
            // 
            // txt_minpnt
            // 
            this.txt_minpnt.Location = new System.Drawing.Point(687, 27);
            this.txt_minpnt.Name = "txt_minpnt";
            this.txt_minpnt.Size = new System.Drawing.Size(68, 20);
            this.txt_minpnt.TabIndex = 11;
            this.txt_minpnt.Text = "8";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(541, 32);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(129, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Minimum searched points:";
            // 
            // txt_densStep
            // 
            this.txt_densStep.Location = new System.Drawing.Point(894, 59);
            this.txt_densStep.Name = "txt_densStep";
            this.txt_densStep.Size = new System.Drawing.Size(66, 20);
            this.txt_densStep.TabIndex = 9;
            this.txt_densStep.Text = "0.05";
            // 
            // txt_densTo
            // 
            this.txt_densTo.Location = new System.Drawing.Point(687, 59);
            this.txt_densTo.Name = "txt_densTo";
            this.txt_densTo.Size = new System.Drawing.Size(68, 20);
            this.txt_densTo.TabIndex = 8;
            this.txt_densTo.Text = "3.0";
            // 
            // txt_densFrom
            // 
            this.txt_densFrom.Location = new System.Drawing.Point(467, 59);
            this.txt_densFrom.Name = "txt_densFrom";
            this.txt_densFrom.Size = new System.Drawing.Size(68, 20);
            this.txt_densFrom.TabIndex = 7;
            this.txt_densFrom.Text = "2.0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(782, 62);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(106, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "Density step [g.cm-3]";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(575, 66);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Density to [gcm-3]:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(353, 62);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(106, 13);
            this.label15.TabIndex = 4;
            this.label15.Text = "Density from [gcm-3]:";
            // 
            // cb_method
            // 
            this.cb_method.FormattingEnabled = true;
            this.cb_method.Items.AddRange(new object[] {
            "Nettleton (h <-> cba)",
            "Jung-Parasnis (1986)",
            "Parasnis-Parasnis (1986)",
            "Nettleton_mr (x,y,h <-> cba)"});
            this.cb_method.Location = new System.Drawing.Point(157, 26);
            this.cb_method.Name = "cb_method";
            this.cb_method.Size = new System.Drawing.Size(174, 21);
            this.cb_method.TabIndex = 3;
            this.cb_method.SelectedIndexChanged += new System.EventHandler(this.cb_method_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(25, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Calculation method:";
            // 
            // txt_search
            // 
            this.txt_search.Location = new System.Drawing.Point(467, 30);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new System.Drawing.Size(68, 20);
            this.txt_search.TabIndex = 1;
            this.txt_search.Text = "1000";
            this.txt_search.TextChanged += new System.EventHandler(this.txt_search_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(353, 33);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(95, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Search radius  [m]:";
            // 
            // btn_calc
            // 
            this.btn_calc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_calc.Location = new System.Drawing.Point(861, 771);
            this.btn_calc.Name = "btn_calc";
            this.btn_calc.Size = new System.Drawing.Size(75, 23);
            this.btn_calc.TabIndex = 3;
            this.btn_calc.Text = "&Calc";
            this.btn_calc.UseVisualStyleBackColor = true;
            this.btn_calc.Click += new System.EventHandler(this.btn_calc_Click);
            // 
            // btn_exit
            // 
            this.btn_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_exit.Location = new System.Drawing.Point(942, 771);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(75, 23);
            this.btn_exit.TabIndex = 4;
            this.btn_exit.Text = "E&xit";
            this.btn_exit.UseVisualStyleBackColor = true;
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 383);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(78, 13);
            this.label19.TabIndex = 5;
            this.label19.Text = "Progress (data)";
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(90, 373);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(394, 23);
            this.progressBar2.TabIndex = 8;
            // 
            // pb_xy
            // 
            this.pb_xy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_xy.Location = new System.Drawing.Point(0, 0);
            this.pb_xy.Name = "pb_xy";
            this.pb_xy.Size = new System.Drawing.Size(460, 354);
            this.pb_xy.TabIndex = 9;
            this.pb_xy.TabStop = false;
            this.pb_xy.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_xy_Paint);
            this.pb_xy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pb_xy_MouseClick);
            this.pb_xy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb_xy_MouseMove);
            this.pb_xy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pb_xy_MouseUp);
            // 
            // pb_hcba
            // 
            this.pb_hcba.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_hcba.Location = new System.Drawing.Point(0, 0);
            this.pb_hcba.Name = "pb_hcba";
            this.pb_hcba.Size = new System.Drawing.Size(456, 354);
            this.pb_hcba.TabIndex = 10;
            this.pb_hcba.TabStop = false;
            this.pb_hcba.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_hcba_Paint);
            // 
            // label20
            // 
            this.label20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 771);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(30, 13);
            this.label20.TabIndex = 11;
            this.label20.Text = "X - Y";
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(513, 776);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(45, 13);
            this.label21.TabIndex = 12;
            this.label21.Text = "H - CBA";
            // 
            // btn_output
            // 
            this.btn_output.Location = new System.Drawing.Point(934, 341);
            this.btn_output.Name = "btn_output";
            this.btn_output.Size = new System.Drawing.Size(24, 26);
            this.btn_output.TabIndex = 15;
            this.btn_output.Text = "...";
            this.btn_output.UseVisualStyleBackColor = true;
            this.btn_output.Click += new System.EventHandler(this.btn_output_Click);
            // 
            // txt_output
            // 
            this.txt_output.Location = new System.Drawing.Point(9, 347);
            this.txt_output.Name = "txt_output";
            this.txt_output.Size = new System.Drawing.Size(915, 20);
            this.txt_output.TabIndex = 14;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 331);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(318, 13);
            this.label12.TabIndex = 13;
            this.label12.Text = "Output data name (x,y,point,h,correction density [g.cm-3], uba(cd))";
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(524, 381);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(141, 13);
            this.label22.TabIndex = 16;
            this.label22.Text = "Correction density for graphs";
            // 
            // cb_dens
            // 
            this.cb_dens.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_dens.FormattingEnabled = true;
            this.cb_dens.Location = new System.Drawing.Point(686, 373);
            this.cb_dens.Name = "cb_dens";
            this.cb_dens.Size = new System.Drawing.Size(121, 21);
            this.cb_dens.TabIndex = 17;
            this.cb_dens.Visible = false;
            this.cb_dens.SelectedIndexChanged += new System.EventHandler(this.cb_dens_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 408);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pb_xy);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pb_hcba);
            this.splitContainer1.Size = new System.Drawing.Size(920, 354);
            this.splitContainer1.SplitterDistance = 460;
            this.splitContainer1.TabIndex = 18;
            // 
            // chb_alldens
            // 
            this.chb_alldens.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_alldens.AutoSize = true;
            this.chb_alldens.Checked = true;
            this.chb_alldens.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_alldens.Location = new System.Drawing.Point(846, 373);
            this.chb_alldens.Name = "chb_alldens";
            this.chb_alldens.Size = new System.Drawing.Size(102, 17);
            this.chb_alldens.TabIndex = 19;
            this.chb_alldens.Text = "Use all densities";
            this.chb_alldens.UseVisualStyleBackColor = true;
            this.chb_alldens.Click += new System.EventHandler(this.chb_alldens_Click);
            // 
            // pb_cbar
            // 
            this.pb_cbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_cbar.Location = new System.Drawing.Point(937, 407);
            this.pb_cbar.Name = "pb_cbar";
            this.pb_cbar.Size = new System.Drawing.Size(79, 355);
            this.pb_cbar.TabIndex = 20;
            this.pb_cbar.TabStop = false;
            this.pb_cbar.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_cbar_Paint);
            // 
            // btn_orig
            // 
            this.btn_orig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_orig.Enabled = false;
            this.btn_orig.Location = new System.Drawing.Point(386, 772);
            this.btn_orig.Name = "btn_orig";
            this.btn_orig.Size = new System.Drawing.Size(75, 23);
            this.btn_orig.TabIndex = 21;
            this.btn_orig.Text = "&Original view";
            this.btn_orig.UseVisualStyleBackColor = true;
            this.btn_orig.Click += new System.EventHandler(this.btn_orig_Click);
            // 
            // rb1
            // 
            this.rb1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Location = new System.Drawing.Point(57, 774);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(77, 17);
            this.rb1.TabIndex = 22;
            this.rb1.TabStop = true;
            this.rb1.Text = "Click mode";
            this.rb1.UseVisualStyleBackColor = true;
            // 
            // rb2
            // 
            this.rb2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb2.AutoSize = true;
            this.rb2.Enabled = false;
            this.rb2.Location = new System.Drawing.Point(140, 774);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(81, 17);
            this.rb2.TabIndex = 23;
            this.rb2.Text = "Zoom mode";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // chb_point
            // 
            this.chb_point.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_point.AutoSize = true;
            this.chb_point.Location = new System.Drawing.Point(628, 775);
            this.chb_point.Name = "chb_point";
            this.chb_point.Size = new System.Drawing.Size(114, 17);
            this.chb_point.TabIndex = 24;
            this.chb_point.Text = "Write clicked point";
            this.chb_point.UseVisualStyleBackColor = true;
            // 
            // chb_viewinter
            // 
            this.chb_viewinter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_viewinter.AutoSize = true;
            this.chb_viewinter.Checked = true;
            this.chb_viewinter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_viewinter.Location = new System.Drawing.Point(237, 775);
            this.chb_viewinter.Name = "chb_viewinter";
            this.chb_viewinter.Size = new System.Drawing.Size(143, 17);
            this.chb_viewinter.TabIndex = 25;
            this.chb_viewinter.Text = "View interpolated density";
            this.chb_viewinter.UseVisualStyleBackColor = true;
            this.chb_viewinter.CheckedChanged += new System.EventHandler(this.chb_viewinter_CheckedChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(761, 32);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(127, 13);
            this.label25.TabIndex = 12;
            this.label25.Text = "Assumed density [g.cm-3]";
            // 
            // txt_assumed
            // 
            this.txt_assumed.Location = new System.Drawing.Point(894, 32);
            this.txt_assumed.Name = "txt_assumed";
            this.txt_assumed.Size = new System.Drawing.Size(66, 20);
            this.txt_assumed.TabIndex = 13;
            this.txt_assumed.Text = "2.67";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1033, 806);
            this.Controls.Add(this.chb_viewinter);
            this.Controls.Add(this.chb_point);
            this.Controls.Add(this.rb2);
            this.Controls.Add(this.rb1);
            this.Controls.Add(this.btn_orig);
            this.Controls.Add(this.pb_cbar);
            this.Controls.Add(this.chb_alldens);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.cb_dens);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.btn_output);
            this.Controls.Add(this.txt_output);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.btn_exit);
            this.Controls.Add(this.btn_calc);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Correction density";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_point)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_t1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_grav)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_h)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_y)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_x)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_xy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_hcba)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_cbar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nud_point;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown nud_t3;
        private System.Windows.Forms.NumericUpDown nud_t2;
        private System.Windows.Forms.NumericUpDown nud_t1;
        private System.Windows.Forms.NumericUpDown nud_grav;
        private System.Windows.Forms.NumericUpDown nud_h;
        private System.Windows.Forms.NumericUpDown nud_y;
        private System.Windows.Forms.NumericUpDown nud_x;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cb_coord;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_input;
        private System.Windows.Forms.TextBox txt_input;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txt_minpnt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txt_densStep;
        private System.Windows.Forms.TextBox txt_densTo;
        private System.Windows.Forms.TextBox txt_densFrom;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cb_method;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_search;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btn_calc;
        private System.Windows.Forms.Button btn_exit;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.PictureBox pb_xy;
        private System.Windows.Forms.PictureBox pb_hcba;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btn_output;
        private System.Windows.Forms.TextBox txt_output;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cb_dens;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox chb_alldens;
        private System.Windows.Forms.PictureBox pb_cbar;
        private System.Windows.Forms.Button btn_orig;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.CheckBox chb_point;
        private System.Windows.Forms.Button btn_densgrid;
        private System.Windows.Forms.TextBox txt_densgrid;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cb_denscoord;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox chb_viewinter;
        private System.Windows.Forms.TextBox txt_assumed;
        private System.Windows.Forms.Label label25;
    }
}
