using System;
using System.Data;
using System.Windows.Forms;

using display_viewer.control;

namespace display_viewer.display
{
    /// <summary>
    /// The window of PumpStartsCalculator: the entries are shown in the units UnitConverter says
    /// and handed to the calculator in internal (SI) units; the result fills the grid.
    /// </summary>
    public class frmStartsCalculator : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelArea;
        private System.Windows.Forms.Label labelStartLevel;
        private System.Windows.Forms.Label labelStopLevel;
        private System.Windows.Forms.Label labelInletFlow;
        private System.Windows.Forms.Label labelPumpFlow;
        private System.Windows.Forms.Label labelProfile;
        private System.Windows.Forms.Label labelAreaUnit;
        private System.Windows.Forms.Label labelStartLevelUnit;
        private System.Windows.Forms.Label labelStopLevelUnit;
        private System.Windows.Forms.Label labelInletFlowUnit;
        private System.Windows.Forms.Label labelPumpFlowUnit;
        private System.Windows.Forms.NumericUpDown numArea;
        private System.Windows.Forms.NumericUpDown numStartLevel;
        private System.Windows.Forms.NumericUpDown numStopLevel;
        private System.Windows.Forms.NumericUpDown numInletFlow;
        private System.Windows.Forms.NumericUpDown numPumpFlow;
        private System.Windows.Forms.ComboBox cbbProfile;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.DataGrid dgResult;
        private System.ComponentModel.Container components = null;

        private frmPit mOwner;
        private DataTable mResult = new DataTable("PumpStarts");

        // The entries in internal units, kept by numUpDown_ValueChanged
        private decimal mArea;
        private decimal mStartLevel;
        private decimal mStopLevel;
        private decimal mInletFlow;
        private decimal mPumpFlow;
        private bool mConverting = false;

        public frmStartsCalculator(frmPit owner)
        {
            mOwner = owner;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            foreach (PumpStartsCalculator.DailyInletProfile profile in Enum.GetValues(typeof(PumpStartsCalculator.DailyInletProfile)))
            {
                cbbProfile.Items.Add(profile);
            }
            cbbProfile.SelectedIndex = 0;

            // Start from what the simulator knows: its pit gives the area, its flows the inlet and
            // the pump capacity.
            mArea = (owner.PitDepth > 0) ? (decimal)owner.PitVolume / (decimal)owner.PitDepth : 1;
            mStartLevel = 1.5M;
            mStopLevel = 0.5M;
            mInletFlow = owner.InletFlow;
            mPumpFlow = owner.GetFixedPumpFlow(PitCtrl.PumpType.Pump1);
            UpdateUnitLabels();
            ConvertValues();
            dgResult.DataSource = mResult;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelArea = new System.Windows.Forms.Label();
            this.labelStartLevel = new System.Windows.Forms.Label();
            this.labelStopLevel = new System.Windows.Forms.Label();
            this.labelInletFlow = new System.Windows.Forms.Label();
            this.labelPumpFlow = new System.Windows.Forms.Label();
            this.labelProfile = new System.Windows.Forms.Label();
            this.labelAreaUnit = new System.Windows.Forms.Label();
            this.labelStartLevelUnit = new System.Windows.Forms.Label();
            this.labelStopLevelUnit = new System.Windows.Forms.Label();
            this.labelInletFlowUnit = new System.Windows.Forms.Label();
            this.labelPumpFlowUnit = new System.Windows.Forms.Label();
            this.numArea = new System.Windows.Forms.NumericUpDown();
            this.numStartLevel = new System.Windows.Forms.NumericUpDown();
            this.numStopLevel = new System.Windows.Forms.NumericUpDown();
            this.numInletFlow = new System.Windows.Forms.NumericUpDown();
            this.numPumpFlow = new System.Windows.Forms.NumericUpDown();
            this.cbbProfile = new System.Windows.Forms.ComboBox();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.dgResult = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInletFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPumpFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResult)).BeginInit();
            this.SuspendLayout();
            // 
            // labelArea
            // 
            this.labelArea.Location = new System.Drawing.Point(8, 12);
            this.labelArea.Name = "labelArea";
            this.labelArea.Size = new System.Drawing.Size(112, 16);
            this.labelArea.TabIndex = 0;
            this.labelArea.Text = "Pit area";
            // 
            // numArea
            // 
            this.numArea.DecimalPlaces = 2;
            this.numArea.Location = new System.Drawing.Point(128, 8);
            this.numArea.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numArea.Name = "numArea";
            this.numArea.Size = new System.Drawing.Size(72, 20);
            this.numArea.TabIndex = 1;
            this.numArea.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numArea.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // labelAreaUnit
            // 
            this.labelAreaUnit.Location = new System.Drawing.Point(204, 12);
            this.labelAreaUnit.Name = "labelAreaUnit";
            this.labelAreaUnit.Size = new System.Drawing.Size(40, 16);
            this.labelAreaUnit.TabIndex = 2;
            this.labelAreaUnit.Text = "m²";
            // 
            // labelStartLevel
            // 
            this.labelStartLevel.Location = new System.Drawing.Point(8, 40);
            this.labelStartLevel.Name = "labelStartLevel";
            this.labelStartLevel.Size = new System.Drawing.Size(112, 16);
            this.labelStartLevel.TabIndex = 3;
            this.labelStartLevel.Text = "Pump start level";
            // 
            // numStartLevel
            // 
            this.numStartLevel.DecimalPlaces = 2;
            this.numStartLevel.Location = new System.Drawing.Point(128, 36);
            this.numStartLevel.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numStartLevel.Name = "numStartLevel";
            this.numStartLevel.Size = new System.Drawing.Size(72, 20);
            this.numStartLevel.TabIndex = 4;
            this.numStartLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numStartLevel.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // labelStartLevelUnit
            // 
            this.labelStartLevelUnit.Location = new System.Drawing.Point(204, 40);
            this.labelStartLevelUnit.Name = "labelStartLevelUnit";
            this.labelStartLevelUnit.Size = new System.Drawing.Size(40, 16);
            this.labelStartLevelUnit.TabIndex = 5;
            this.labelStartLevelUnit.Text = "m";
            // 
            // labelStopLevel
            // 
            this.labelStopLevel.Location = new System.Drawing.Point(8, 68);
            this.labelStopLevel.Name = "labelStopLevel";
            this.labelStopLevel.Size = new System.Drawing.Size(112, 16);
            this.labelStopLevel.TabIndex = 6;
            this.labelStopLevel.Text = "Pump stop level";
            // 
            // numStopLevel
            // 
            this.numStopLevel.DecimalPlaces = 2;
            this.numStopLevel.Location = new System.Drawing.Point(128, 64);
            this.numStopLevel.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numStopLevel.Name = "numStopLevel";
            this.numStopLevel.Size = new System.Drawing.Size(72, 20);
            this.numStopLevel.TabIndex = 7;
            this.numStopLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numStopLevel.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // labelStopLevelUnit
            // 
            this.labelStopLevelUnit.Location = new System.Drawing.Point(204, 68);
            this.labelStopLevelUnit.Name = "labelStopLevelUnit";
            this.labelStopLevelUnit.Size = new System.Drawing.Size(40, 16);
            this.labelStopLevelUnit.TabIndex = 8;
            this.labelStopLevelUnit.Text = "m";
            // 
            // labelInletFlow
            // 
            this.labelInletFlow.Location = new System.Drawing.Point(256, 12);
            this.labelInletFlow.Name = "labelInletFlow";
            this.labelInletFlow.Size = new System.Drawing.Size(112, 16);
            this.labelInletFlow.TabIndex = 9;
            this.labelInletFlow.Text = "Daily inlet flow";
            // 
            // numInletFlow
            // 
            this.numInletFlow.DecimalPlaces = 1;
            this.numInletFlow.Location = new System.Drawing.Point(376, 8);
            this.numInletFlow.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numInletFlow.Name = "numInletFlow";
            this.numInletFlow.Size = new System.Drawing.Size(72, 20);
            this.numInletFlow.TabIndex = 10;
            this.numInletFlow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numInletFlow.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // labelInletFlowUnit
            // 
            this.labelInletFlowUnit.Location = new System.Drawing.Point(452, 12);
            this.labelInletFlowUnit.Name = "labelInletFlowUnit";
            this.labelInletFlowUnit.Size = new System.Drawing.Size(40, 16);
            this.labelInletFlowUnit.TabIndex = 11;
            this.labelInletFlowUnit.Text = "m³/h";
            // 
            // labelPumpFlow
            // 
            this.labelPumpFlow.Location = new System.Drawing.Point(256, 40);
            this.labelPumpFlow.Name = "labelPumpFlow";
            this.labelPumpFlow.Size = new System.Drawing.Size(112, 16);
            this.labelPumpFlow.TabIndex = 12;
            this.labelPumpFlow.Text = "Pump capacity";
            // 
            // numPumpFlow
            // 
            this.numPumpFlow.DecimalPlaces = 1;
            this.numPumpFlow.Location = new System.Drawing.Point(376, 36);
            this.numPumpFlow.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numPumpFlow.Name = "numPumpFlow";
            this.numPumpFlow.Size = new System.Drawing.Size(72, 20);
            this.numPumpFlow.TabIndex = 13;
            this.numPumpFlow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numPumpFlow.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // labelPumpFlowUnit
            // 
            this.labelPumpFlowUnit.Location = new System.Drawing.Point(452, 40);
            this.labelPumpFlowUnit.Name = "labelPumpFlowUnit";
            this.labelPumpFlowUnit.Size = new System.Drawing.Size(40, 16);
            this.labelPumpFlowUnit.TabIndex = 14;
            this.labelPumpFlowUnit.Text = "m³/h";
            // 
            // labelProfile
            // 
            this.labelProfile.Location = new System.Drawing.Point(256, 68);
            this.labelProfile.Name = "labelProfile";
            this.labelProfile.Size = new System.Drawing.Size(112, 16);
            this.labelProfile.TabIndex = 15;
            this.labelProfile.Text = "Daily inlet profile";
            // 
            // cbbProfile
            // 
            this.cbbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbProfile.Location = new System.Drawing.Point(376, 64);
            this.cbbProfile.Name = "cbbProfile";
            this.cbbProfile.Size = new System.Drawing.Size(176, 21);
            this.cbbProfile.TabIndex = 16;
            // 
            // btnCalculate
            // 
            this.btnCalculate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCalculate.Location = new System.Drawing.Point(568, 62);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(80, 24);
            this.btnCalculate.TabIndex = 17;
            this.btnCalculate.Text = "Calculate";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // dgResult
            // 
            this.dgResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dgResult.CaptionVisible = false;
            this.dgResult.DataMember = "";
            this.dgResult.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgResult.Location = new System.Drawing.Point(8, 96);
            this.dgResult.Name = "dgResult";
            this.dgResult.ReadOnly = true;
            this.dgResult.Size = new System.Drawing.Size(640, 136);
            this.dgResult.TabIndex = 18;
            // 
            // frmStartsCalculator
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(656, 240);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.labelArea,
                                                                          this.numArea,
                                                                          this.labelAreaUnit,
                                                                          this.labelStartLevel,
                                                                          this.numStartLevel,
                                                                          this.labelStartLevelUnit,
                                                                          this.labelStopLevel,
                                                                          this.numStopLevel,
                                                                          this.labelStopLevelUnit,
                                                                          this.labelInletFlow,
                                                                          this.numInletFlow,
                                                                          this.labelInletFlowUnit,
                                                                          this.labelPumpFlow,
                                                                          this.numPumpFlow,
                                                                          this.labelPumpFlowUnit,
                                                                          this.labelProfile,
                                                                          this.cbbProfile,
                                                                          this.btnCalculate,
                                                                          this.dgResult});
            this.Name = "frmStartsCalculator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pump starts calculator";
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInletFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPumpFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResult)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Public methods
        public void UpdateUnitLabels()
        {
            bool si = UnitConverter.UseSiUnits;
            labelAreaUnit.Text = si ? @"m²" : @"ft²";
            labelStartLevelUnit.Text = si ? @"m" : @"ft";
            labelStopLevelUnit.Text = si ? @"m" : @"ft";
            labelInletFlowUnit.Text = si ? @"m³/h" : @"gpm";
            labelPumpFlowUnit.Text = si ? @"m³/h" : @"gpm";
        }

        /// <summary>
        /// Shows the internal values in the current units, as frmPit.ConvertNumericUpDownValues
        /// does for its own fields.
        /// </summary>
        public void ConvertValues()
        {
            mConverting = true;
            try
            {
                numArea.Value = Math.Round(UnitConverter.GetLength(UnitConverter.GetLength(mArea)), 2);
                numStartLevel.Value = Math.Round(UnitConverter.GetLength(mStartLevel), 2);
                numStopLevel.Value = Math.Round(UnitConverter.GetLength(mStopLevel), 2);
                numInletFlow.Value = Math.Round(UnitConverter.GetFlow(mInletFlow), 1);
                numPumpFlow.Value = Math.Round(UnitConverter.GetFlow(mPumpFlow), 1);
            }
            finally
            {
                mConverting = false;
            }
        }
        #endregion

        #region Events
        private void numUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // Values set by ConvertValues keep the unrounded internal values.
            if (mConverting)
            {
                return;
            }
            if (sender == numArea)
            {
                mArea = UnitConverter.GetLengthInInternalUnit(UnitConverter.GetLengthInInternalUnit(numArea.Value));
            }
            else if (sender == numStartLevel)
            {
                mStartLevel = UnitConverter.GetLengthInInternalUnit(numStartLevel.Value);
            }
            else if (sender == numStopLevel)
            {
                mStopLevel = UnitConverter.GetLengthInInternalUnit(numStopLevel.Value);
            }
            else if (sender == numInletFlow)
            {
                mInletFlow = UnitConverter.GetFlowInInternalUnit(numInletFlow.Value);
            }
            else if (sender == numPumpFlow)
            {
                mPumpFlow = UnitConverter.GetFlowInInternalUnit(numPumpFlow.Value);
            }
        }

        private void btnCalculate_Click(object sender, System.EventArgs e)
        {
            // The calculation empties the table and adds the new rows, so the grid is unbound
            // meanwhile, as the simulator's I/O grids are while rows arrive in them (see
            // frmPit.MergeIntoGrid).
            dgResult.DataSource = null;
            try
            {
                PumpStartsCalculator.GetInstance().CalculatePumpStarts((float)mArea, (float)mStartLevel,
                    (float)mStopLevel, (float)mInletFlow, (float)mPumpFlow,
                    (PumpStartsCalculator.DailyInletProfile)cbbProfile.SelectedItem, ref mResult);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            dgResult.DataSource = mResult;
        }
        #endregion
    }
}
