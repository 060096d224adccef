using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.control;

namespace display_viewer.display
{
    /// <summary>
    /// Panel that sets the controller's inputs by hand: a digital input high or low, an analog
    /// input in percent or in its internal unit, and Load shows the values the controller reports.
    /// </summary>
    public class IoValues : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label labelDi;
        private System.Windows.Forms.ComboBox cbbDi;
        private System.Windows.Forms.Button btnDiHigh;
        private System.Windows.Forms.Button btnDiLow;
        private System.Windows.Forms.Label labelAi;
        private System.Windows.Forms.ComboBox cbbAi;
        private System.Windows.Forms.TextBox tbAiValue;
        private System.Windows.Forms.RadioButton rbPercent;
        private System.Windows.Forms.RadioButton rbInternalUnit;
        private System.Windows.Forms.Button btnSetAi;
        private System.Windows.Forms.Button btnLoadValues;
        private System.Windows.Forms.ListBox lbValues;

        public IoValues()
        {
            InitializeComponent();
            // Both combos hold int values, which the click handlers cast SelectedValue to.
            ComboBoxLoader.LoadDi(ref cbbDi);
            ComboBoxLoader.LoadAi(ref cbbAi);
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

        private void InitializeComponent()
        {
            this.labelDi = new System.Windows.Forms.Label();
            this.cbbDi = new System.Windows.Forms.ComboBox();
            this.btnDiHigh = new System.Windows.Forms.Button();
            this.btnDiLow = new System.Windows.Forms.Button();
            this.labelAi = new System.Windows.Forms.Label();
            this.cbbAi = new System.Windows.Forms.ComboBox();
            this.tbAiValue = new System.Windows.Forms.TextBox();
            this.rbPercent = new System.Windows.Forms.RadioButton();
            this.rbInternalUnit = new System.Windows.Forms.RadioButton();
            this.btnSetAi = new System.Windows.Forms.Button();
            this.btnLoadValues = new System.Windows.Forms.Button();
            this.lbValues = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // labelDi
            // 
            this.labelDi.Location = new System.Drawing.Point(8, 8);
            this.labelDi.Name = "labelDi";
            this.labelDi.Size = new System.Drawing.Size(120, 16);
            this.labelDi.TabIndex = 0;
            this.labelDi.Text = "Digital input";
            // 
            // cbbDi
            // 
            this.cbbDi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDi.Location = new System.Drawing.Point(8, 24);
            this.cbbDi.Name = "cbbDi";
            this.cbbDi.Size = new System.Drawing.Size(136, 21);
            this.cbbDi.TabIndex = 1;
            // 
            // btnDiHigh
            // 
            this.btnDiHigh.Location = new System.Drawing.Point(152, 22);
            this.btnDiHigh.Name = "btnDiHigh";
            this.btnDiHigh.Size = new System.Drawing.Size(56, 24);
            this.btnDiHigh.TabIndex = 2;
            this.btnDiHigh.Text = "High";
            this.btnDiHigh.Click += new System.EventHandler(this.btnDi_Click);
            // 
            // btnDiLow
            // 
            this.btnDiLow.Location = new System.Drawing.Point(212, 22);
            this.btnDiLow.Name = "btnDiLow";
            this.btnDiLow.Size = new System.Drawing.Size(56, 24);
            this.btnDiLow.TabIndex = 3;
            this.btnDiLow.Text = "Low";
            this.btnDiLow.Click += new System.EventHandler(this.btnDi_Click);
            // 
            // labelAi
            // 
            this.labelAi.Location = new System.Drawing.Point(8, 56);
            this.labelAi.Name = "labelAi";
            this.labelAi.Size = new System.Drawing.Size(120, 16);
            this.labelAi.TabIndex = 4;
            this.labelAi.Text = "Analog input";
            // 
            // cbbAi
            // 
            this.cbbAi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAi.Location = new System.Drawing.Point(8, 72);
            this.cbbAi.Name = "cbbAi";
            this.cbbAi.Size = new System.Drawing.Size(136, 21);
            this.cbbAi.TabIndex = 5;
            // 
            // tbAiValue
            // 
            this.tbAiValue.Location = new System.Drawing.Point(152, 72);
            this.tbAiValue.Name = "tbAiValue";
            this.tbAiValue.Size = new System.Drawing.Size(56, 20);
            this.tbAiValue.TabIndex = 6;
            this.tbAiValue.Text = "";
            this.tbAiValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnSetAi
            // 
            this.btnSetAi.Location = new System.Drawing.Point(212, 70);
            this.btnSetAi.Name = "btnSetAi";
            this.btnSetAi.Size = new System.Drawing.Size(56, 24);
            this.btnSetAi.TabIndex = 7;
            this.btnSetAi.Text = "Set";
            this.btnSetAi.Click += new System.EventHandler(this.btnSetAi_Click);
            // 
            // rbPercent
            // 
            this.rbPercent.Checked = true;
            this.rbPercent.Location = new System.Drawing.Point(8, 96);
            this.rbPercent.Name = "rbPercent";
            this.rbPercent.Size = new System.Drawing.Size(80, 24);
            this.rbPercent.TabIndex = 8;
            this.rbPercent.TabStop = true;
            this.rbPercent.Text = "Percent";
            // 
            // rbInternalUnit
            // 
            this.rbInternalUnit.Location = new System.Drawing.Point(96, 96);
            this.rbInternalUnit.Name = "rbInternalUnit";
            this.rbInternalUnit.Size = new System.Drawing.Size(112, 24);
            this.rbInternalUnit.TabIndex = 9;
            this.rbInternalUnit.Text = "Internal unit";
            // 
            // btnLoadValues
            // 
            this.btnLoadValues.Location = new System.Drawing.Point(8, 128);
            this.btnLoadValues.Name = "btnLoadValues";
            this.btnLoadValues.Size = new System.Drawing.Size(88, 24);
            this.btnLoadValues.TabIndex = 10;
            this.btnLoadValues.Text = "Load values";
            this.btnLoadValues.Click += new System.EventHandler(this.btnLoadValues_Click);
            // 
            // lbValues
            // 
            this.lbValues.Location = new System.Drawing.Point(8, 160);
            this.lbValues.Name = "lbValues";
            this.lbValues.Size = new System.Drawing.Size(264, 290);
            this.lbValues.TabIndex = 11;
            // 
            // IoValues
            // 
            this.Controls.Add(this.labelDi);
            this.Controls.Add(this.cbbDi);
            this.Controls.Add(this.btnDiHigh);
            this.Controls.Add(this.btnDiLow);
            this.Controls.Add(this.labelAi);
            this.Controls.Add(this.cbbAi);
            this.Controls.Add(this.tbAiValue);
            this.Controls.Add(this.btnSetAi);
            this.Controls.Add(this.rbPercent);
            this.Controls.Add(this.rbInternalUnit);
            this.Controls.Add(this.btnLoadValues);
            this.Controls.Add(this.lbValues);
            this.Name = "IoValues";
            this.Size = new System.Drawing.Size(280, 456);
            this.ResumeLayout(false);
        }

        #region Utility functions
        private void btnDi_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the cast throws and only the message is shown.
                PCMRDLL.SetDiValue((int)cbbDi.SelectedValue, sender == btnDiHigh);
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to set digital value. " + Environment.NewLine + err.Message);
            }
        }

        private void btnSetAi_Click(object sender, EventArgs e)
        {
            try
            {
                // Commas become dots, as in Io111Values; text that is not a number sends nothing.
                float value = float.Parse(tbAiValue.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo);
                int index = (int)cbbAi.SelectedValue;
                if (rbPercent.Checked)
                {
                    // The same value is sent either in percent or in the internal unit, as the
                    // radio buttons choose.
                    PCMRDLL.SetAiValueInPercent(index, value);
                }
                else
                {
                    PCMRDLL.SetAiValueInInternalUnit(index, value);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to set analog value. " + Environment.NewLine + err.Message);
            }
        }

        private void btnLoadValues_Click(object sender, EventArgs e)
        {
            try
            {
                lbValues.Items.Clear();
                // DI values come in triples of logic;state;function, AI values in triples of
                // type;function;"value unit", as PitCtrl reads them.
                string[] dis = ReadValues(PCMRDLL.GetDIValues());
                // Integer division ignores an incomplete last entry; for example, 7 fields give 2
                // DIs.
                for (int i = 0; i < dis.Length / 3; i++)
                {
                    // The entry position is also the DI number used for the name.
                    lbValues.Items.Add(Texts.GetDIName(i) + ": " + Texts.GetDIState(int.Parse(dis[3 * i + 1]))
                        + " (" + Texts.GetDIFunction(int.Parse(dis[3 * i + 2])) + ")");
                }
                string[] ais = ReadValues(PCMRDLL.GetAIValues());
                for (int i = 0; i < ais.Length / 3; i++)
                {
                    // The third field already holds the value with its unit, so it is shown as it
                    // comes.
                    lbValues.Items.Add(Texts.GetAIName(i) + ": " + ais[3 * i + 2]
                        + " (" + Texts.GetAIFunction(int.Parse(ais[3 * i + 1])) + ")");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to load I/O values. " + Environment.NewLine + err.Message);
            }
        }

        private string[] ReadValues(IntPtr ptr)
        {
            // A zero pointer gives a null string, and Split then throws into the caller's message.
            string values = Marshal.PtrToStringAnsi(ptr);
            Marshal.FreeBSTR(ptr);
            // The string is copied before FreeBSTR and split only afterwards.
            return values.Split(';');
        }
        #endregion
    }
}
