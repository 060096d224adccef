/*
 * Lists the controller's alarm subjects and raises an alarm or a warning, or clears it, for the
 * selected entry through PCMRDLL.SimulateAlarm. The list is loaded the first time the control
 * becomes visible. It is read as XML from FileName in the base directory when that file exists;
 * otherwise it comes from AlarmLoader.LoadFromDb, and the result is written to that file. The
 * reload button always goes to the database. A DataView bound to the list box is filtered by the
 * unit chosen in the combo box, whose first entry shows all units.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.control;
using display_viewer.util;

namespace display_viewer.display
{
    /// <summary>
    /// Panel that raises the controller's alarms by hand. The alarm list is read from FileName
    /// beside the executable when it exists, otherwise from the database the user picks, and then
    /// saved to FileName. The list can be narrowed by unit.
    /// </summary>
    public class AlarmSelector : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.ComboBox cbbUnit;
        private System.Windows.Forms.ListBox lbAlarms;
        private System.Windows.Forms.Button btnAlarm;
        private System.Windows.Forms.Button btnWarning;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnReload;

        private readonly string ALL_UNITS = "All units";
        private string mFileName = "";
        /// <summary>
        /// Assigned before the combo box is refilled in LoadAlarms, so the SelectedIndexChanged
        /// raised there finds the new view.
        /// </summary>
        private DataView mAlarmView;
        /// <summary>
        /// Set before the first load runs, so a failed or cancelled first load is not tried again
        /// on a later show; only the reload button is left.
        /// </summary>
        private bool mIsLoaded = false;

        public AlarmSelector()
        {
            InitializeComponent();
        }

        /// A property indicating the button FlatStyle.
        /// Implemented for self-assigned FlatStyle value.
        public FlatStyle ButtonFlatStyle
        {
            get
            {
                // Reads the style of btnAlarm only, while the setter applies it to all four
                // buttons.
                return this.btnAlarm.FlatStyle;
            }

            set
            {
                this.btnAlarm.FlatStyle = value;
                this.btnWarning.FlatStyle = value;
                this.btnClear.FlatStyle = value;
                this.btnReload.FlatStyle = value;
            }
        }

        /// The name of the alarm list file beside the executable.
        public string FileName
        {
            get
            {
                return mFileName;
            }

            set
            {
                mFileName = value;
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

        private void InitializeComponent()
        {
            this.labelUnit = new System.Windows.Forms.Label();
            this.cbbUnit = new System.Windows.Forms.ComboBox();
            this.lbAlarms = new System.Windows.Forms.ListBox();
            this.btnAlarm = new System.Windows.Forms.Button();
            this.btnWarning = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnReload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelUnit
            // 
            this.labelUnit.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelUnit.Location = new System.Drawing.Point(8, 12);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(40, 16);
            this.labelUnit.TabIndex = 0;
            this.labelUnit.Text = "Unit";
            // 
            // cbbUnit
            // 
            this.cbbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbUnit.Location = new System.Drawing.Point(56, 8);
            this.cbbUnit.Name = "cbbUnit";
            this.cbbUnit.Size = new System.Drawing.Size(160, 21);
            this.cbbUnit.TabIndex = 1;
            this.cbbUnit.SelectedIndexChanged += new System.EventHandler(this.cbbUnit_SelectedIndexChanged);
            // 
            // lbAlarms
            // 
            this.lbAlarms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAlarms.Location = new System.Drawing.Point(8, 40);
            this.lbAlarms.Name = "lbAlarms";
            this.lbAlarms.Size = new System.Drawing.Size(448, 342);
            this.lbAlarms.TabIndex = 2;
            // 
            // btnAlarm
            // 
            this.btnAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAlarm.BackColor = System.Drawing.SystemColors.Control;
            this.btnAlarm.Location = new System.Drawing.Point(8, 400);
            this.btnAlarm.Name = "btnAlarm";
            this.btnAlarm.Size = new System.Drawing.Size(80, 24);
            this.btnAlarm.TabIndex = 3;
            this.btnAlarm.Text = "Alarm";
            this.btnAlarm.Click += new System.EventHandler(this.btnSimulate_Click);
            // 
            // btnWarning
            // 
            this.btnWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWarning.BackColor = System.Drawing.SystemColors.Control;
            this.btnWarning.Location = new System.Drawing.Point(96, 400);
            this.btnWarning.Name = "btnWarning";
            this.btnWarning.Size = new System.Drawing.Size(80, 24);
            this.btnWarning.TabIndex = 4;
            this.btnWarning.Text = "Warning";
            this.btnWarning.Click += new System.EventHandler(this.btnSimulate_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Location = new System.Drawing.Point(184, 400);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 24);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnSimulate_Click);
            // 
            // btnReload
            // 
            this.btnReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReload.BackColor = System.Drawing.SystemColors.Control;
            this.btnReload.Location = new System.Drawing.Point(352, 400);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(104, 24);
            this.btnReload.TabIndex = 6;
            this.btnReload.Text = "Load from database";
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // AlarmSelector
            // 
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.cbbUnit);
            this.Controls.Add(this.lbAlarms);
            this.Controls.Add(this.btnAlarm);
            this.Controls.Add(this.btnWarning);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnReload);
            this.Name = "AlarmSelector";
            this.Size = new System.Drawing.Size(464, 438);
            this.VisibleChanged += new System.EventHandler(this.AlarmSelector_VisibleChanged);
            this.ResumeLayout(false);
        }

        #region Events
        private void AlarmSelector_VisibleChanged(object sender, EventArgs e)
        {
            // The list is loaded the first time the tab is shown.
            if (this.Visible && !mIsLoaded)
            {
                mIsLoaded = true;
                LoadAlarms(false);
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            LoadAlarms(true);
        }

        private void cbbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            string unit = (cbbUnit.SelectedItem == null) ? ALL_UNITS : cbbUnit.SelectedItem.ToString();
            // Quotes are doubled as the DataView expression syntax requires, so Pump's becomes
            // 'Pump''s'. An empty filter shows every row.
            mAlarmView.RowFilter = unit.Equals(ALL_UNITS) ? "" : "unit = '" + unit.Replace("'", "''") + "'";
        }

        private void btnSimulate_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbAlarms.SelectedItem == null)
                {
                    MessageBox.Show("Select an alarm first.");
                    return;
                }
                DataRowView row = (DataRowView)lbAlarms.SelectedItem;
                // The id is stored as text; a value that is not an integer throws and ends in the
                // message box below.
                int alarmDataPointId = int.Parse(row[AlarmLoader.Columns.subject_id.ToString()].ToString().Trim());
                // The Alarm button passes (true, false) and Warning passes (false, true). Clear
                // matches neither, so it passes both false.
                PCMRDLL.SimulateAlarm(alarmDataPointId, sender == btnAlarm, sender == btnWarning);
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to simulate the alarm. " + Environment.NewLine + err.Message);
            }
        }
        #endregion

        #region Utility functions
        private DataTable CreateAlarmTable()
        {
            DataSet ds = new DataSet("AlarmSubjects");
            DataTable dt = ds.Tables.Add("alarms");
            // All columns are strings, and a file written without a schema is read back into this
            // table's structure.
            dt.Columns.Add(AlarmLoader.Columns.subject_id.ToString(), typeof(String));
            dt.Columns.Add(AlarmLoader.Columns.unit.ToString(), typeof(String));
            dt.Columns.Add(AlarmLoader.Columns.unit_number.ToString(), typeof(String));
            dt.Columns.Add(AlarmLoader.Columns.alarm_string.ToString(), typeof(String));
            // Computed and Hidden, so the list file does not store it.
            dt.Columns.Add(new DataColumn("display", typeof(String), "unit + ' ' + unit_number + ': ' + alarm_string", MappingType.Hidden));
            return dt;
        }

        /// <summary>
        /// Reads the list file, or asks for the database when it is missing or fromDatabase is set,
        /// and writes the list file after a database load.
        /// </summary>
        private void LoadAlarms(bool fromDatabase)
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + mFileName;
                DataTable dt = CreateAlarmTable();
                // The file is used only for a load that does not come from the reload button.
                if (!fromDatabase && File.Exists(path))
                {
                    dt.DataSet.ReadXml(path);
                }
                else if (AlarmLoader.LoadFromDb(ref dt) == DialogResult.OK)
                {
                    // Overwrites the file without a schema, so the hidden display column is left
                    // out.
                    dt.DataSet.WriteXml(path, XmlWriteMode.IgnoreSchema);
                }
                else
                {
                    // A cancelled database dialog leaves the current list and filter as they were.
                    return;
                }
                mAlarmView = new DataView(dt);
                lbAlarms.DataSource = mAlarmView;
                lbAlarms.DisplayMember = "display";

                cbbUnit.Items.Clear();
                cbbUnit.Items.Add(ALL_UNITS);
                // Adds one entry for each row of the distinct unit values, taking column 0 of
                // each.
                foreach (DataRow row in DataSetUtil.SelectDistinct(dt, AlarmLoader.Columns.unit.ToString()).Rows)
                {
                    cbbUnit.Items.Add(row[0].ToString());
                }
                // After Clear the index is -1, so this raises SelectedIndexChanged, which clears
                // the filter on the new view.
                cbbUnit.SelectedIndex = 0;
            }
            catch (Exception err)
            {
                MessageBox.Show("Failed to load alarms. " + Environment.NewLine + err.Message);
            }
        }
        #endregion
    }
}
