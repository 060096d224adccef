/*
 * A user control that edits ten IO 111 readings for one of two pumps and exchanges them with
 * PCMRDLL: eight numeric text boxes and two check boxes. Apply All parses every box and sends them
 * in one SetIO111Values call, Enter in a box sends only that box's value, and clicking a check box
 * sends only that flag. Load All reads a ';'-separated string from GetIO111Values into the
 * controls. Each text box's Tag holds the text last sent, and tb_TextChanged shows a box bold
 * while its text differs from that Tag, so bold marks an edit that has not been sent.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using display_viewer.com;

namespace display_viewer.display
{
    public class Io111Values : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;

        private CheckBox cbIo111Moisture;
        private TextBox tbIo111T;
        private Button btnApplyIo111Values;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Lists "pump 1" and "pump 2"; every handler turns the last character of the selected text
        /// into a zero-based module index.
        /// </summary>
        private System.Windows.Forms.ComboBox cbbIoModuleNo;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox tbIo111Pt100;
        private System.Windows.Forms.TextBox tbIo111Pt1000;
        private System.Windows.Forms.TextBox tbIo111Tmb;
        private System.Windows.Forms.TextBox tbIo111Tsb;
        private System.Windows.Forms.TextBox tbIo111R;
        private System.Windows.Forms.TextBox tbIo111V;
        private CheckBox cbIo111ThermalSwitch;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox tbIo111Wio;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button btnLoadIo111Values;

        public Io111Values()
        {
            InitializeComponent();
        }

        /// A property indicating the button FlatStyle. 
        /// Implemented for self-assigned FlatStyle value.
        public FlatStyle ButtonFlatStyle
        {
            // Reports only the Apply button's style, while the setter keeps both buttons alike.
            get
            {
                return this.btnApplyIo111Values.FlatStyle;
            }

            set
            {
                this.btnApplyIo111Values.FlatStyle = value;
                this.btnLoadIo111Values.FlatStyle = value;
            }
        }
        
        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions the controls and wires every text box to the same KeyPress and TextChanged
        /// handlers, both check boxes to one CheckedChanged handler, and each button to its click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbIo111Moisture = new System.Windows.Forms.CheckBox();
            this.tbIo111T = new System.Windows.Forms.TextBox();
            this.btnApplyIo111Values = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.cbbIoModuleNo = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.tbIo111Pt100 = new System.Windows.Forms.TextBox();
            this.tbIo111Pt1000 = new System.Windows.Forms.TextBox();
            this.tbIo111Tmb = new System.Windows.Forms.TextBox();
            this.tbIo111Tsb = new System.Windows.Forms.TextBox();
            this.tbIo111R = new System.Windows.Forms.TextBox();
            this.tbIo111V = new System.Windows.Forms.TextBox();
            this.cbIo111ThermalSwitch = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.tbIo111Wio = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.btnLoadIo111Values = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbIo111Moisture
            // 
            this.cbIo111Moisture.Location = new System.Drawing.Point(112, 240);
            this.cbIo111Moisture.Name = "cbIo111Moisture";
            this.cbIo111Moisture.Size = new System.Drawing.Size(64, 24);
            this.cbIo111Moisture.TabIndex = 42;
            this.cbIo111Moisture.CheckedChanged += new System.EventHandler(this.cbIo111Value_CheckedChanged);
            // 
            // tbIo111T
            // 
            this.tbIo111T.Location = new System.Drawing.Point(112, 48);
            this.tbIo111T.Name = "tbIo111T";
            this.tbIo111T.Size = new System.Drawing.Size(64, 20);
            this.tbIo111T.TabIndex = 24;
            this.tbIo111T.Text = "";
            this.tbIo111T.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111T.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111T.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // btnApplyIo111Values
            // 
            this.btnApplyIo111Values.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnApplyIo111Values.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApplyIo111Values.Location = new System.Drawing.Point(112, 312);
            this.btnApplyIo111Values.Name = "btnApplyIo111Values";
            this.btnApplyIo111Values.Size = new System.Drawing.Size(64, 40);
            this.btnApplyIo111Values.TabIndex = 44;
            this.btnApplyIo111Values.Text = "Apply All";
            this.btnApplyIo111Values.Click += new System.EventHandler(this.btnApplyIo111Values_Click);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 8);
            this.label20.Name = "label20";
            this.label20.TabIndex = 13;
            this.label20.Text = "IO 111 module for:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbbIoModuleNo
            // 
            this.cbbIoModuleNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbIoModuleNo.Items.AddRange(new object[] {
            "pump 1",
            "pump 2"});
            this.cbbIoModuleNo.Location = new System.Drawing.Point(112, 8);
            this.cbbIoModuleNo.Name = "cbbIoModuleNo";
            this.cbbIoModuleNo.Size = new System.Drawing.Size(80, 21);
            this.cbbIoModuleNo.TabIndex = 14;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 48);
            this.label21.Name = "label21";
            this.label21.TabIndex = 30;
            this.label21.Text = "Temperature";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 72);
            this.label22.Name = "label22";
            this.label22.TabIndex = 36;
            this.label22.Text = "Pt100";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 96);
            this.label23.Name = "label23";
            this.label23.TabIndex = 40;
            this.label23.Text = "Pt1000";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 96);
            this.label24.Name = "label24";
            this.label24.TabIndex = 28;
            this.label24.Text = "Pt1000";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 120);
            this.label25.Name = "label25";
            this.label25.TabIndex = 27;
            this.label25.Text = "Main Bearings";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 144);
            this.label26.Name = "label26";
            this.label26.TabIndex = 17;
            this.label26.Text = "Support Bearings";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 216);
            this.label27.Name = "label27";
            this.label27.TabIndex = 18;
            this.label27.Text = "Vibration";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(8, 240);
            this.label28.Name = "label28";
            this.label28.TabIndex = 15;
            this.label28.Text = "Moisture";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 264);
            this.label29.Name = "label29";
            this.label29.TabIndex = 16;
            this.label29.Text = "Thermal Switch";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(8, 192);
            this.label30.Name = "label30";
            this.label30.TabIndex = 21;
            this.label30.Text = "Resistance";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbIo111Pt100
            // 
            this.tbIo111Pt100.Location = new System.Drawing.Point(112, 72);
            this.tbIo111Pt100.Name = "tbIo111Pt100";
            this.tbIo111Pt100.Size = new System.Drawing.Size(64, 20);
            this.tbIo111Pt100.TabIndex = 31;
            this.tbIo111Pt100.Text = "";
            this.tbIo111Pt100.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111Pt100.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111Pt100.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tbIo111Pt1000
            // 
            this.tbIo111Pt1000.Location = new System.Drawing.Point(112, 96);
            this.tbIo111Pt1000.Name = "tbIo111Pt1000";
            this.tbIo111Pt1000.Size = new System.Drawing.Size(64, 20);
            this.tbIo111Pt1000.TabIndex = 32;
            this.tbIo111Pt1000.Text = "";
            this.tbIo111Pt1000.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111Pt1000.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111Pt1000.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tbIo111Tmb
            // 
            this.tbIo111Tmb.Location = new System.Drawing.Point(112, 120);
            this.tbIo111Tmb.Name = "tbIo111Tmb";
            this.tbIo111Tmb.Size = new System.Drawing.Size(64, 20);
            this.tbIo111Tmb.TabIndex = 34;
            this.tbIo111Tmb.Text = "";
            this.tbIo111Tmb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111Tmb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111Tmb.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tbIo111Tsb
            // 
            this.tbIo111Tsb.Location = new System.Drawing.Point(112, 144);
            this.tbIo111Tsb.Name = "tbIo111Tsb";
            this.tbIo111Tsb.Size = new System.Drawing.Size(64, 20);
            this.tbIo111Tsb.TabIndex = 35;
            this.tbIo111Tsb.Text = "";
            this.tbIo111Tsb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111Tsb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111Tsb.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tbIo111R
            // 
            this.tbIo111R.Location = new System.Drawing.Point(112, 192);
            this.tbIo111R.Name = "tbIo111R";
            this.tbIo111R.Size = new System.Drawing.Size(64, 20);
            this.tbIo111R.TabIndex = 38;
            this.tbIo111R.Text = "";
            this.tbIo111R.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111R.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111R.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // tbIo111V
            // 
            this.tbIo111V.Location = new System.Drawing.Point(112, 216);
            this.tbIo111V.Name = "tbIo111V";
            this.tbIo111V.Size = new System.Drawing.Size(64, 20);
            this.tbIo111V.TabIndex = 41;
            this.tbIo111V.Text = "";
            this.tbIo111V.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111V.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111V.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // cbIo111ThermalSwitch
            // 
            this.cbIo111ThermalSwitch.Location = new System.Drawing.Point(112, 264);
            this.cbIo111ThermalSwitch.Name = "cbIo111ThermalSwitch";
            this.cbIo111ThermalSwitch.Size = new System.Drawing.Size(64, 24);
            this.cbIo111ThermalSwitch.TabIndex = 43;
            this.cbIo111ThermalSwitch.CheckedChanged += new System.EventHandler(this.cbIo111Value_CheckedChanged);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(184, 48);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(48, 23);
            this.label31.TabIndex = 33;
            this.label31.Text = "K";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(184, 72);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(48, 23);
            this.label32.TabIndex = 39;
            this.label32.Text = "K";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(184, 120);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(48, 23);
            this.label33.TabIndex = 22;
            this.label33.Text = "K";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(184, 96);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(48, 23);
            this.label34.TabIndex = 19;
            this.label34.Text = "K";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(184, 216);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(48, 23);
            this.label35.TabIndex = 20;
            this.label35.Text = "mm/s";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(184, 192);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(48, 23);
            this.label37.TabIndex = 29;
            this.label37.Text = "ohm";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(184, 144);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(48, 23);
            this.label38.TabIndex = 26;
            this.label38.Text = "K";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(8, 168);
            this.label40.Name = "label40";
            this.label40.TabIndex = 25;
            this.label40.Text = "Water In Oil";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbIo111Wio
            // 
            this.tbIo111Wio.Location = new System.Drawing.Point(112, 168);
            this.tbIo111Wio.Name = "tbIo111Wio";
            this.tbIo111Wio.Size = new System.Drawing.Size(64, 20);
            this.tbIo111Wio.TabIndex = 37;
            this.tbIo111Wio.Text = "";
            this.tbIo111Wio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbIo111Wio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIo111Value_KeyPress);
            this.tbIo111Wio.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(184, 168);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(48, 23);
            this.label41.TabIndex = 23;
            this.label41.Text = "%";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnLoadIo111Values
            // 
            this.btnLoadIo111Values.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoadIo111Values.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLoadIo111Values.Location = new System.Drawing.Point(200, 312);
            this.btnLoadIo111Values.Name = "btnLoadIo111Values";
            this.btnLoadIo111Values.Size = new System.Drawing.Size(64, 40);
            this.btnLoadIo111Values.TabIndex = 45;
            this.btnLoadIo111Values.Text = "Load All";
            this.btnLoadIo111Values.Click += new System.EventHandler(this.btnLoadIo111Values_Click);
            // 
            // Io111Values
            // 
            this.Controls.Add(this.cbIo111Moisture);
            this.Controls.Add(this.tbIo111T);
            this.Controls.Add(this.btnApplyIo111Values);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.cbbIoModuleNo);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.tbIo111Pt100);
            this.Controls.Add(this.tbIo111Pt1000);
            this.Controls.Add(this.tbIo111Tmb);
            this.Controls.Add(this.tbIo111Tsb);
            this.Controls.Add(this.tbIo111R);
            this.Controls.Add(this.tbIo111V);
            this.Controls.Add(this.cbIo111ThermalSwitch);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.label38);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.tbIo111Wio);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.btnLoadIo111Values);
            this.Name = "Io111Values";
            this.Size = new System.Drawing.Size(272, 360);
            this.ResumeLayout(false);
        }

        #region Utility functions
        private void btnApplyIo111Values_Click(object sender, EventArgs e)
        {
            try
            {
                // "pump 2" ends in '2', which gives module index 1, and "pump 1" gives 0. Nothing
                // is selected by default here, so with an empty selection Substring throws and the
                // catch shows the message instead of sending.
                int ioModule = int.Parse(this.cbbIoModuleNo.Text.Substring(this.cbbIoModuleNo.Text.Length-1, 1)) - 1;

                // Commas become dots and parsing uses the invariant culture, so "12,5" and "12.5"
                // both give 12.5. An empty or non-numeric box throws before SetIO111Values is
                // reached, so no partial set goes out.
                float temperature = float.Parse(this.tbIo111T.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float temperaturePt100 = float.Parse(this.tbIo111Pt100.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float temperaturePt1000 = float.Parse(this.tbIo111Pt1000.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float mainBearings = float.Parse(this.tbIo111Tmb.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float supportBearings = float.Parse(this.tbIo111Tsb.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float waterInOil = float.Parse(this.tbIo111Wio.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float resistance = float.Parse(this.tbIo111R.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                float vibration = float.Parse(this.tbIo111V.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);

                // Check boxes go out as 1 or 0.
                int moisture = this.cbIo111Moisture.Checked ? 1 : 0;
                int thermalSwitch = this.cbIo111ThermalSwitch.Checked ? 1 : 0;

                PCMRDLL.SetIO111Values(ioModule, temperature, temperaturePt100, temperaturePt1000, mainBearings, supportBearings, waterInOil, resistance, vibration, moisture, thermalSwitch);

                // Every box was sent, so each one's Tag is its text and it shows regular again.
                foreach (TextBox tb in new TextBox[] { tbIo111T, tbIo111Pt100, tbIo111Pt1000, tbIo111Tmb, tbIo111Tsb, tbIo111Wio, tbIo111R, tbIo111V })
                {
                    tb.Tag = tb.Text;
                    // Assigning Tag raises no TextChanged, so the handler is called directly to
                    // compare the text against its new Tag.
                    tb_TextChanged(tb, EventArgs.Empty);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to apply IO 111 values. " + Environment.NewLine + err.Message);
            }
        }

        private void btnLoadIo111Values_Click(object sender, EventArgs e)
        {
            try
            {
                // Falls back to the first pump so the index parse below has text to read.
                if (this.cbbIoModuleNo.SelectedIndex < 0)
                {
                    this.cbbIoModuleNo.SelectedIndex = 0;
                }
                int ioModule = int.Parse(this.cbbIoModuleNo.Text.Substring(this.cbbIoModuleNo.Text.Length-1, 1)) - 1;

                IntPtr ptr = PCMRDLL.GetIO111Values(ioModule);
                // The text is read into a managed string before the pointer is released on the
                // next line.
                string toks = Marshal.PtrToStringAnsi(ptr);
                Marshal.FreeBSTR(ptr);

                // At least ten fields are expected, in the order of the boxes below. With fewer,
                // an index throws partway and the earlier boxes keep their new text.
                string[] vals = toks.Split(';');

                // Setting Text runs tb_TextChanged against the unchanged Tag, so a loaded value
                // that differs from the last one sent shows bold.
                this.tbIo111T.Text = vals[0];
                this.tbIo111Pt100.Text = vals[1];
                this.tbIo111Pt1000.Text = vals[2];
                this.tbIo111Tmb.Text = vals[3];
                this.tbIo111Tsb.Text = vals[4];
                this.tbIo111Wio.Text = vals[5];
                this.tbIo111R.Text = vals[6];
                this.tbIo111V.Text = vals[7];
                // Only exactly "1" checks a box. The CheckedChanged this raises sends nothing
                // unless that check box holds focus.
                this.cbIo111Moisture.Checked = vals[8].Equals("1");
                this.cbIo111ThermalSwitch.Checked = vals[9].Equals("1");
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to load IO 111 values. " + Environment.NewLine + err.Message);
            }
        }
        #endregion

        #region Textbox and checkbox event handling
        private void tbIo111Value_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Runs on every key, so typing in any box first forces a pump selection.
                if (this.cbbIoModuleNo.SelectedIndex < 0)
                {
                    this.cbbIoModuleNo.SelectedIndex = 0;
                }
                // Only Enter sends. Other keys are left to the text box as usual.
                if (e.KeyChar == '\r')
                {
                    TextBox tb = (TextBox)sender;
                    int ioModule = int.Parse(this.cbbIoModuleNo.Text.Substring(this.cbbIoModuleNo.Text.Length - 1, 1)) - 1;

                    // Slot order matches the float parameters of SetIO111Values. Every slot but
                    // the edited box's stays -1, and both flags go out as -1.
                    float[] vals = { -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f };
                    float value = float.Parse(tb.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                    // The sender is matched by reference to pick its slot.
                    if (tb == this.tbIo111T)
                    {
                        vals[0] = value;
                    }
                    else if (tb == this.tbIo111Pt100)
                    {
                        vals[1] = value;
                    }
                    else if (tb == this.tbIo111Pt1000)
                    {
                        vals[2] = value;
                    }
                    else if (tb == this.tbIo111Tmb)
                    {
                        vals[3] = value;
                    }
                    else if (tb == this.tbIo111Tsb)
                    {
                        vals[4] = value;
                    }
                    else if (tb == this.tbIo111Wio)
                    {
                        vals[5] = value;
                    }
                    else if (tb == this.tbIo111R)
                    {
                        vals[6] = value;
                    }
                    else if (tb == this.tbIo111V)
                    {
                        vals[7] = value;
                    }
                    PCMRDLL.SetIO111Values(ioModule, vals[0], vals[1], vals[2], vals[3], vals[4], vals[5], vals[6], vals[7], -1, -1);

                    // Marks the sent text as the baseline, so the box reads regular until it is
                    // edited again.
                    tb.Tag = tb.Text;
                    // Set directly because assigning Tag raises no TextChanged.
                    tb.Font = new Font(tb.Font, FontStyle.Regular);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to set analog value. " + Environment.NewLine + err.Message);
            }
        }
        private void cbIo111Value_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Every float and the flag of the other check box go out as -1, so only the
                // clicked box's flag carries 1 or 0.
                int moisture = -1;
                int thermalSwitch = -1;
                CheckBox cb = (CheckBox)sender;
                // The check box has focus only when the user toggles it, so changes made from
                // code, such as Load All, send nothing.
                if (cb.Focused)
                {
                    // Unlike the other handlers, this one sets no default pump, so with nothing
                    // selected Substring throws and the catch reports it.
                    int ioModule = int.Parse(this.cbbIoModuleNo.Text.Substring(this.cbbIoModuleNo.Text.Length - 1, 1)) - 1;
                    if (cb == this.cbIo111Moisture)
                    {
                        moisture = cb.Checked ? 1 : 0;
                    }
                    else if (cb == this.cbIo111ThermalSwitch)
                    {
                        thermalSwitch = cb.Checked ? 1 : 0;
                    }
                    PCMRDLL.SetIO111Values(ioModule, -1, -1, -1, -1, -1, -1, -1, -1, moisture, thermalSwitch);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to set analog value. " + Environment.NewLine + err.Message);
            }
        }
        private void tb_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // A box that has never been sent compares against "", so it reads regular while empty
            // and turns bold once text is typed.
            if (tb.Tag == null)
            {
                tb.Tag = "";
            }
            if (tb.Text.Equals(tb.Tag.ToString()))
            {
                // A new Font is built only when the style actually changes, not on every
                // keystroke.
                if (tb.Font.Style != FontStyle.Regular)
                {
                    tb.Font = new Font(tb.Font, FontStyle.Regular);
                }
            }
            else
            {
                if (tb.Font.Style != FontStyle.Bold)
                {
                    tb.Font = new Font(tb.Font, FontStyle.Bold);
                }
            }
        }
        #endregion

    }
}
