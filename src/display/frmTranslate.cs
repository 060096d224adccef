/*
 * Runs a small window that controls a viewer through PCMRDLL. Loading the form starts the viewer
 * with the form's window handle, and closing it shuts the controller down. In between, the buttons
 * set a language, load a display and export text lengths to a CSV file. Each button action first
 * checks PCMRDLL.IsViewerRunning and writes any error to the console, while a startup error is
 * shown in a message box and closes the form.
 */
using System;
using System.Windows.Forms;

using display_viewer.com;

namespace display_viewer.display
{
	public class frmTranslate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.TextBox textBox_load_display;
		private System.Windows.Forms.ComboBox cbbLanguages;
		private System.Windows.Forms.Button btnSetLanguage;
		private System.Windows.Forms.Button button_load_display;
		private System.Windows.Forms.Button btnExportStringLengths;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmTranslate()
		{
			InitializeComponent();
            // Preselects the first item so SelectedItem is not null if Select is clicked before
            // the user picks a language.
            cbbLanguages.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTranslate));
            this.label21 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.textBox_load_display = new System.Windows.Forms.TextBox();
            this.cbbLanguages = new System.Windows.Forms.ComboBox();
            this.btnSetLanguage = new System.Windows.Forms.Button();
            this.button_load_display = new System.Windows.Forms.Button();
            this.btnExportStringLengths = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label21
            // 
            this.label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label21.Location = new System.Drawing.Point(8, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(96, 16);
            this.label21.TabIndex = 15;
            this.label21.Text = "Display Language";
            // 
            // label71
            // 
            this.label71.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label71.Location = new System.Drawing.Point(8, 56);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(88, 24);
            this.label71.TabIndex = 11;
            this.label71.Text = "Display ID";
            // 
            // textBox_load_display
            // 
            this.textBox_load_display.Location = new System.Drawing.Point(120, 56);
            this.textBox_load_display.Name = "textBox_load_display";
            this.textBox_load_display.Size = new System.Drawing.Size(64, 20);
            this.textBox_load_display.TabIndex = 12;
            this.textBox_load_display.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_load_display_KeyPress);
            // 
            // cbbLanguages
            // 
            this.cbbLanguages.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.cbbLanguages.Items.AddRange(new object[] {
            "0, Developer",
            "1, Danish",
            "2, German",
            "3, France",
            "4, Italien",
            "5, Spanish",
            "6, Portugese",
            "7, Greek",
            "8, Dutch",
            "9, Swedish",
            "10, Finnish",
            "11, Poland",
            "12, Russian",
            "13, Korean",
            "14, Chinese",
            "15, Japanese",
            "16, Turkish",
            "17, Czech",
            "18, British",
            "19, Hungarian",
            "20, Estonian",
            "21, Bulgarian",
            "22, Slovenian",
            "23, Croatian",
            "24, Lithuanian",
            "25, Thai",
            "26, Indonesian",
            "27, Latvia"});
            this.cbbLanguages.Location = new System.Drawing.Point(120, 16);
            this.cbbLanguages.MaxDropDownItems = 25;
            this.cbbLanguages.Name = "cbbLanguages";
            this.cbbLanguages.Size = new System.Drawing.Size(128, 20);
            this.cbbLanguages.TabIndex = 16;
            // 
            // btnSetLanguage
            // 
            this.btnSetLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetLanguage.Location = new System.Drawing.Point(272, 16);
            this.btnSetLanguage.Name = "btnSetLanguage";
            this.btnSetLanguage.Size = new System.Drawing.Size(96, 23);
            this.btnSetLanguage.TabIndex = 17;
            this.btnSetLanguage.Text = "Select";
            this.btnSetLanguage.UseVisualStyleBackColor = false;
            this.btnSetLanguage.Click += new System.EventHandler(this.btnSetLanguage_Click);
            // 
            // button_load_display
            // 
            this.button_load_display.BackColor = System.Drawing.SystemColors.Control;
            this.button_load_display.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_load_display.Location = new System.Drawing.Point(272, 56);
            this.button_load_display.Name = "button_load_display";
            this.button_load_display.Size = new System.Drawing.Size(96, 23);
            this.button_load_display.TabIndex = 14;
            this.button_load_display.Text = "Select";
            this.button_load_display.UseVisualStyleBackColor = false;
            this.button_load_display.Click += new System.EventHandler(this.button_load_display_Click);
            // 
            // btnExportStringLengths
            // 
            this.btnExportStringLengths.BackColor = System.Drawing.SystemColors.Control;
            this.btnExportStringLengths.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExportStringLengths.Location = new System.Drawing.Point(16, 112);
            this.btnExportStringLengths.Name = "btnExportStringLengths";
            this.btnExportStringLengths.Size = new System.Drawing.Size(224, 56);
            this.btnExportStringLengths.TabIndex = 18;
            this.btnExportStringLengths.Text = "Calculate text lengths and export to csv-file";
            this.btnExportStringLengths.UseVisualStyleBackColor = false;
            this.btnExportStringLengths.Click += new System.EventHandler(this.btnExportStringLengths_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(272, 144);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 24);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmTranslate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(378, 183);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExportStringLengths);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label71);
            this.Controls.Add(this.textBox_load_display);
            this.Controls.Add(this.cbbLanguages);
            this.Controls.Add(this.btnSetLanguage);
            this.Controls.Add(this.button_load_display);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(550, 10);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTranslate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CU361 Export text lengths Tool";
            this.Load += new System.EventHandler(this.frmTranslate_Load);
            this.Closed += new System.EventHandler(this.frmTranslate_Closed);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #region Events
        private void btnSetLanguage_Click(object sender, EventArgs e)
        {
            try
            {
                if (PCMRDLL.IsViewerRunning)
                {
                    string s;
                    s = cbbLanguages.SelectedItem.ToString();
                    // Items read "number, name", so for "12, Russian" the text before the comma,
                    // "12", is parsed and passed on as language 12; a comma at the very start is
                    // not accepted.
                    if (s.IndexOf(',') > 0)
                    {
                        s = s.Substring(0, s.IndexOf(','));
                        int lang = int.Parse(s);
                        PCMRDLL.SetLanguage(lang);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Failed to select language. " + ex.Message);
            }
        }

        private void button_load_display_Click(object sender, EventArgs e)
        {
            try
            {
                if (PCMRDLL.IsViewerRunning)
                {
                    string id = textBox_load_display.Text;
                    // Text containing a dot is passed unchanged to LoadDisplay. Otherwise it must
                    // parse as an integer, e.g. "105" becomes LoadDisplayId(105), and other text
                    // throws a FormatException that the catch writes to the console.
                    if (id.IndexOf(".") != -1)
                    {
                        PCMRDLL.LoadDisplay(id);
                    }
                    else
                    {
                        int DisplayId = int.Parse(id);
                        PCMRDLL.LoadDisplayId(DisplayId);
                    }               
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Failed to load display. " + ex.Message);
            }
        }

        private void btnExportStringLengths_Click(object sender, EventArgs e)
        {
            try
            {
                if (PCMRDLL.IsViewerRunning)
                {
                    // The CSV is named StringLengths.csv and goes into the application's base
                    // directory.
                    string filepath = AppDomain.CurrentDomain.BaseDirectory + "StringLengths.csv";
                    PCMRDLL.ExportStringLengths(filepath);
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Failed export to csv-file. " + ex.Message);
            }
        }
        #endregion
        #region startup/shutdown
        private void frmTranslate_Load(object sender, System.EventArgs e)
        {
            try
            {
                // If starting fails, Close raises Closed, where the running check decides whether
                // a shutdown call is made.
                PCMRDLL.StartViewer(this.Handle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Close();
            }
        }

       private void frmTranslate_Closed(object sender, System.EventArgs e)
        {
            // Shuts down only when the viewer is running, so a failed start does not lead to a
            // shutdown call.
            if (PCMRDLL.IsViewerRunning)
            {
                PCMRDLL.ShutDownControllerNow();
            }
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBox_load_display_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter loads the display, just as the button does.
            if (e.KeyChar == '\r')
            {
                button_load_display.PerformClick();
            }
        }
   	}
}
