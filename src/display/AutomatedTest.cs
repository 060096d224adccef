/*
 * Hosts an editor and runner for a table of automated test steps. The steps live in dtTestSteps
 * and are shown through the sorted view dvTest in the grid dgTest. The input row of combo boxes
 * and text boxes builds one step, which Add appends and Change writes into the focused row.
 * Running is handed to TestManager, whose events are marshalled back to the UI thread to move the
 * current row, refresh the buttons and append a report row when a run completes. Most edits pass
 * back through the ListChanged handler of dvTest, which renumbers steps, marks the script as
 * changed and refreshes the buttons. Sub-scripts are loaded into a second instance of this control
 * placed in a new form, shown modal by LoadAndRunScript or modeless by Ctrl+Shift on Load.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;

using display_viewer.control;
using display_viewer.util;
using display_viewer.com;

namespace display_viewer.display
{
	/// <summary>
	/// Summary description for AutomatedTest.
	/// </summary>
	public class AutomatedTest : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// View over dtTestSteps sorted on "no"; the grid binds to it, so row indexes used in this
		/// class (CurrentRowIndex, IsSelected, dvTest[i]) are positions in this view, not in the
		/// table.
		/// </summary>
		private System.Data.DataView dvTest;
		private System.Windows.Forms.DataGrid dgTest;
		private System.Data.DataSet dsTest;
		/// <summary>
		/// Column order is no, action, description, state, arguments, id, timeout, getValue;
		/// several methods below address columns by index 0 to 7 in that order, so the AddRange
		/// order in InitializeComponent must stay as it is.
		/// </summary>
		private DataTable dtTestSteps;
		private System.Data.DataColumn dc1;
		private System.Data.DataColumn dc2;
		private System.Data.DataColumn dc3;
		private System.Data.DataColumn dc4;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnSave;
		/// <summary>
		/// Its selection decides which selector and which text inputs UpdateStepInputControls turns
		/// on, and which action AddOrChangeTestStep writes.
		/// </summary>
		private System.Windows.Forms.ComboBox cbbAction;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Button btnAdd;
		/// <summary>
		/// The key, DP, AI, DI, DO, IO 111 and alarm selectors all sit at the same location;
		/// UpdateStepInputControls brings the one for the current action to the front and enables
		/// only that one.
		/// </summary>
		private System.Windows.Forms.ComboBox cbbKeySelector;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelScriptPath;
		private System.Windows.Forms.Label label4;
		private System.Data.DataColumn dc5;
		private System.Data.DataColumn dc6;
		private System.Data.DataColumn dc7;
		private System.Windows.Forms.Label labelComboInput;
		private System.Windows.Forms.Label labelTextinput;
		private System.Windows.Forms.ComboBox cbbAiSelector;
		private System.Windows.Forms.ComboBox cbbDpSelector;
		private System.Windows.Forms.ComboBox cbbDiSelector;
		private System.Windows.Forms.ComboBox cbbDoSelector;
		/// <summary>
		/// Hidden, read-only text box whose Text backs FactoryDbPath; the loaders of the DP and
		/// alarm selectors may change the path they are given, and it is written back here.
		/// </summary>
		private System.Windows.Forms.TextBox tbDatabasePath;
		/// <summary>
		/// Its state is copied into the test manager when a run starts and again whenever the box
		/// is toggled.
		/// </summary>
		private System.Windows.Forms.CheckBox cbBreakOnFailure;
		private System.Windows.Forms.Button btnStep;
		private System.Windows.Forms.Button btnRemoveAll;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Button btnPause;
		/// <summary>
		/// Grid style mapped to the "TestSteps" table; the constructor appends the owner-drawn
		/// State column after the four columns set up here.
		/// </summary>
		private System.Windows.Forms.DataGridTableStyle dgTestStepsStyle;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.CheckBox cbLoadLastSavedScript;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TextBox tbTimeout;
		private System.Windows.Forms.Label labelTimeOut;
		private System.Windows.Forms.ComboBox cbbAlarmSelector;
		private System.Windows.Forms.ComboBox cbbIo111Selector;
		private System.Windows.Forms.Button btnStopOrRun;
		private System.Windows.Forms.Button btnRestart;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Subject id passed to PCMRDLL.GetSubjectValueAsString when a script completes; the
        /// returned text ends the description of the report row.
        /// </summary>
        readonly int SUBJECT_ID_CPU_SOFTWARE_VERSION_NO = 253;

        /// <summary>
        /// Automated testing features.
        /// </summary>
        private TestManager mTestManager;

        /// <summary>
        /// Support row shifting via drag & drop in table of test steps.
        /// </summary>
        private DragDropTestSteps mDragDrop;
        /// <summary>
        /// Message filter registered with the application in the constructor and removed in
        /// Dispose; it calls KeyPressed for keys the grid would otherwise swallow.
        /// </summary>
        private KeyPressFilter mKeyPressFilter;
        /// <summary>
        /// Set by every ListChanged event of dvTest and cleared after a load or save; SaveChanges
        /// reads it to decide whether to write the script on exit.
        /// </summary>
        private bool mIsScriptChanged;
        private CheckBox cbSaveOnExit;
        private CheckBox cbQuickTest;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataColumn dc8;

        /// <summary>
        /// Order matters: designer controls must exist before the drag-drop helper and State column
        /// are attached, and the test manager must exist before the button texts are set from its
        /// state.
        /// </summary>
        public AutomatedTest()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // init drag-drop (before adding state column to avoid it being draggable...)
            //
            mDragDrop = new DragDropTestSteps(dgTest);

            //
            // Create Owner Drawn ColumnStyle for 'State' field
            //
            StateColumnStyle c1 = new StateColumnStyle();
            // Configures the owner-drawn State column: read-only and mapped to the "state" column,
            // so it shows the status written by the test manager rather than user input.
            c1.Format = "";
            c1.FormatInfo = null;
            c1.HeaderText = "State";
            c1.MappingName = "state";
            c1.ReadOnly = true;
            c1.Width = 50;
            // Appended after the designer columns, so the grid shows Step no., Action, Arguments,
            // Value and then State.
            dgTestStepsStyle.GridColumnStyles.Add(c1);

            //
            // Init drop selector for action
            //
            cbbAction.Items.Clear();
            // The drop-down order follows this list; TestReport is left out, so a user cannot add
            // a report row by hand, it is only appended by the completion handler.
            cbbAction.Items.AddRange(new object[] {
                                 TestManager.Actions.GetDatapoint,
                                 TestManager.Actions.GetAnalogInputValue,
                                 TestManager.Actions.GetDigitalInputValue,
                                 TestManager.Actions.GetDigitalOutputValue,
                                 TestManager.Actions.GetIO111Value,
                                 TestManager.Actions.SetDatapoint,
                                 TestManager.Actions.SetAnalogInputValue,
                                 TestManager.Actions.SetDigitalInputValue,
                                 TestManager.Actions.SetIO111Value,
                                 TestManager.Actions.ForceAlarm,
                                 TestManager.Actions.ForceWarning,
                                 TestManager.Actions.ReleaseAlarmAndWarning,

                                 TestManager.Actions.Delay,
                                 TestManager.Actions.LoadFlashConfig,
                                 TestManager.Actions.LoadSimulatorConfig,
                                 TestManager.Actions.JumpToDisplay,
                                 TestManager.Actions.KeyInput,
                                 TestManager.Actions.DumpPicture,
                                 TestManager.Actions.RunSubScript,
                                 TestManager.Actions.Break,
                                 TestManager.Actions.Comment
            });

            //
            // Init drop selector for keys
            //
            cbbKeySelector.Items.Clear();
            // The chosen key enum is stored as an int in the step's id column by
            // AddOrChangeTestStep and cast back to a key when a row is loaded.
            cbbKeySelector.Items.AddRange(new object[] {
                                              TestManager.CuKeys.Next,
                                              TestManager.CuKeys.Question,
                                              TestManager.CuKeys.Up,
                                              TestManager.CuKeys.Down,
                                              TestManager.CuKeys.Plus,
                                              TestManager.CuKeys.Minus,
                                              TestManager.CuKeys.Esc,
                                              TestManager.CuKeys.Ok,
                                              TestManager.CuKeys.Home
                                          });

            //
            // Set tag to keep / restore (persist) value after changing style
            //
            ScriptPath = "";
            // Marks the script path label so its text is kept across a style change; the setter
            // above has already replaced an empty path with TestManager.PathNotSet.
            labelScriptPath.Tag = DisplayUtil.PersistentTag;

            //
            // Create TestManager to handle execution of testscript
            //
            this.mTestManager = new TestManager(this);
            // listen to step results
            mTestManager.OnCurrentStepCompleted += mTestManager_OnCurrentStepCompleted;
            // listen to change in pause state
            mTestManager.OnScriptExecutionPaused += mTestManager_OnScriptExecutionPaused;
            // listen to script completion
            mTestManager.OnScriptCompleted += mTestManager_OnScriptCompleted;
            // listen to script stopped event
            mTestManager.OnScriptStopped += mTestManager_OnScriptStopped;
            // listen to request to close script window
            mTestManager.OnCloseScript += mTestManager_OnCloseScript;

            // Buttons start with "Pause"/"Run" or their alternatives according to the manager's
            // initial Pause and IsScriptRunning flags.
            UpdatePauseOrContinueButtonText();
            UpdateStopOrRunButtonText();

            //
            // Register filter that is used to handle keypress events while DataGrid having
            // focus (DataGrid swallows keypress events before the owning form receives it)
            //
            mKeyPressFilter = new KeyPressFilter(this);
            // The filter is application-wide, so it keeps receiving messages until Dispose removes
            // it.
            System.Windows.Forms.Application.AddMessageFilter( mKeyPressFilter );
        }

        /// <summary>
        /// Expose ref to test manager to support invocation of step execution from MsgBox.
        /// </summary>
        public TestManager TestManager
        {
            // Returns the manager created in the constructor; LoadScriptInNewWindow uses it on a
            // sub-test to fill that instance's table.
            get { return mTestManager; }
        }

        /// <summary>
        /// Handle meta data about changes done to current script
        /// </summary>
        public bool ScriptIsChanged
        {
            // Write-only; LoadScriptInNewWindow sets it to false after filling a sub-test so that
            // the load itself does not count as an edit.
            set { mIsScriptChanged = value; }
        }

        /// <summary>
        /// Write-only; setting it forwards the flag to the manager and then refreshes both button
        /// texts so they match the new state.
        /// </summary>
        public bool Pause
        {
            set
            {
                mTestManager.Pause = value;
                UpdatePauseOrContinueButtonText();
                UpdateStopOrRunButtonText();
            }
        }

        /// <summary>
        /// Backed directly by the checkbox, so reading it reflects what the user sees; the sub-test
        /// window copies it from the calling instance.
        /// </summary>
        public bool BreakOnFailure
        {
            get
            {
                return cbBreakOnFailure.Checked;
            }
            set
            {
                cbBreakOnFailure.Checked = value;
            }
        }

        /// <summary>
        /// Backed by the checkbox; SaveChanges saves on exit only when this is checked and the
        /// script has changed.
        /// </summary>
        public bool SaveOnExit
        {
            get
            {
                return cbSaveOnExit.Checked;
            }
            set
            {
                cbSaveOnExit.Checked = value;
            }
        }

        /// <summary>
        /// Backed by the checkbox; its value is handed to the test manager each time RunScript
        /// starts a run.
        /// </summary>
        public bool QuickTest
        {
            get
            {
                return cbQuickTest.Checked;
            }
            set
            {
                cbQuickTest.Checked = value;
            }
        }


        /// <summary>
        /// Read and written through the hidden text box so the value can be passed by reference to
        /// the combo loaders and stored again.
        /// </summary>
        public string FactoryDbPath
        {
            get
            {
                return tbDatabasePath.Text;
            }
            set
            {
                tbDatabasePath.Text = value;
            }
        }

        /// <summary>
        /// Set/return the currently loaded script containing test steps.
        /// </summary>
        public string ScriptPath
        {
            // Returns the label text, which after construction is either a real path or
            // TestManager.PathNotSet, never an empty string set through this property.
            get
            {
                return labelScriptPath.Text;
            }
            set
            {
                // An empty value maps to TestManager.PathNotSet; for example the Ctrl variant of
                // Clear sets "" and the label then shows that placeholder.
                if (value.Length > 0)
                {
                    labelScriptPath.Text = value;
                }
                else
                {
                    labelScriptPath.Text = TestManager.PathNotSet;
                }
            }
        }

        /// <summary>
        /// The getter reads btnAdd alone; the setter applies the style to the eight buttons listed
        /// below.
        /// </summary>
        public FlatStyle ButtonFlatStyle
        {
            get
            {
                return btnAdd.FlatStyle;
            }
            set
            {
                btnAdd.FlatStyle = value;
                btnChange.FlatStyle = value;
                btnLoad.FlatStyle = value;
                btnSave.FlatStyle = value;
                btnRemoveAll.FlatStyle = value;
                btnStopOrRun.FlatStyle = value;
                btnStep.FlatStyle = value;
                btnRestart.FlatStyle = value;
            }
        }

        /// <summary>
        /// Set whether the option to reload the last saved script is shown or not
        /// </summary>
        public bool LoadLastSavedScriptAvailable
        {
            // Changes the checkbox's visibility and leaves it disabled; LoadScriptInNewWindow sets
            // this to false for a sub-test.
            set
            {
                cbLoadLastSavedScript.Visible = value;
                cbLoadLastSavedScript.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The message filter is removed on explicit disposal, so the application stops calling
            // KeyPressed on this control.
            if( disposing )
            {
                System.Windows.Forms.Application.RemoveMessageFilter( mKeyPressFilter );
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dvTest = new System.Data.DataView();
            this.dtTestSteps = new System.Data.DataTable();
            this.dc1 = new System.Data.DataColumn();
            this.dc2 = new System.Data.DataColumn();
            this.dc3 = new System.Data.DataColumn();
            this.dc4 = new System.Data.DataColumn();
            this.dc5 = new System.Data.DataColumn();
            this.dc6 = new System.Data.DataColumn();
            this.dc7 = new System.Data.DataColumn();
            this.dc8 = new System.Data.DataColumn();
            this.dgTest = new System.Windows.Forms.DataGrid();
            this.dgTestStepsStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dsTest = new System.Data.DataSet();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.cbbAction = new System.Windows.Forms.ComboBox();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cbbDpSelector = new System.Windows.Forms.ComboBox();
            this.cbbKeySelector = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelComboInput = new System.Windows.Forms.Label();
            this.labelTextinput = new System.Windows.Forms.Label();
            this.labelScriptPath = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbDatabasePath = new System.Windows.Forms.TextBox();
            this.cbbAiSelector = new System.Windows.Forms.ComboBox();
            this.cbbDiSelector = new System.Windows.Forms.ComboBox();
            this.cbbDoSelector = new System.Windows.Forms.ComboBox();
            this.btnStep = new System.Windows.Forms.Button();
            this.cbBreakOnFailure = new System.Windows.Forms.CheckBox();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnStopOrRun = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.cbLoadLastSavedScript = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbTimeout = new System.Windows.Forms.TextBox();
            this.cbQuickTest = new System.Windows.Forms.CheckBox();
            this.labelTimeOut = new System.Windows.Forms.Label();
            this.cbbAlarmSelector = new System.Windows.Forms.ComboBox();
            this.cbbIo111Selector = new System.Windows.Forms.ComboBox();
            this.cbSaveOnExit = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dvTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTestSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTest)).BeginInit();
            this.SuspendLayout();
            // 
            // dvTest
            // 
            this.dvTest.AllowDelete = false;
            this.dvTest.AllowEdit = false;
            this.dvTest.AllowNew = false;
            this.dvTest.Sort = "no asc";
            this.dvTest.Table = this.dtTestSteps;
            this.dvTest.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.dvTest_ListChanged);
            // 
            // dtTestSteps
            // 
            this.dtTestSteps.Columns.AddRange(new System.Data.DataColumn[] {
            this.dc1,
            this.dc2,
            this.dc3,
            this.dc4,
            this.dc5,
            this.dc6,
            this.dc7,
            this.dc8});
            this.dtTestSteps.TableName = "TestSteps";
            // 
            // dc1
            // 
            this.dc1.AutoIncrement = true;
            this.dc1.AutoIncrementSeed = ((long)(1));
            this.dc1.ColumnName = "no";
            this.dc1.DataType = typeof(int);
            // 
            // dc2
            // 
            this.dc2.ColumnName = "action";
            this.dc2.DataType = typeof(display_viewer.control.TestManager.Actions);
            // 
            // dc3
            // 
            this.dc3.ColumnName = "description";
            // 
            // dc4
            // 
            this.dc4.ColumnName = "state";
            this.dc4.DataType = typeof(display_viewer.control.TestManager.TestStatus);
            // 
            // dc5
            // 
            this.dc5.ColumnName = "arguments";
            // 
            // dc6
            // 
            this.dc6.ColumnName = "id";
            this.dc6.DataType = typeof(int);
            // 
            // dc7
            // 
            this.dc7.ColumnName = "timeout";
            this.dc7.DataType = typeof(int);
            // 
            // dc8
            // 
            this.dc8.AllowDBNull = false;
            this.dc8.ColumnName = "getValue";
            this.dc8.DefaultValue = "n/a";
            // 
            // dgTest
            // 
            this.dgTest.AllowDrop = true;
            this.dgTest.AllowNavigation = false;
            this.dgTest.AllowSorting = false;
            this.dgTest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgTest.CaptionVisible = false;
            this.dgTest.DataMember = "";
            this.dgTest.DataSource = this.dvTest;
            this.dgTest.HeaderForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.dgTest.Location = new System.Drawing.Point(16, 88);
            this.dgTest.Name = "dgTest";
            this.dgTest.RowHeaderWidth = 20;
            this.dgTest.Size = new System.Drawing.Size(448, 328);
            this.dgTest.TabIndex = 11;
            this.dgTest.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgTestStepsStyle});
            this.dgTest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgTest_MouseDown);
            this.dgTest.Click += new System.EventHandler(this.dgTest_Click);
            this.dgTest.DoubleClick += new System.EventHandler(this.dgTest_DoubleClick);
            this.dgTest.DragOver += new System.Windows.Forms.DragEventHandler(this.dgTest_DragOver);
            this.dgTest.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgTest_DragDrop);
            this.dgTest.CurrentCellChanged += new System.EventHandler(this.dgTest_CurrentCellChanged);
            this.dgTest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgTest_MouseMove);
            // 
            // dgTestStepsStyle
            // 
            this.dgTestStepsStyle.AllowSorting = false;
            this.dgTestStepsStyle.DataGrid = this.dgTest;
            this.dgTestStepsStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3,
            this.dataGridTextBoxColumn4});
            this.dgTestStepsStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgTestStepsStyle.MappingName = "TestSteps";
            this.dgTestStepsStyle.RowHeaderWidth = 20;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Step no.";
            this.dataGridTextBoxColumn1.MappingName = "no";
            this.dataGridTextBoxColumn1.ReadOnly = true;
            this.dataGridTextBoxColumn1.Width = 50;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Action";
            this.dataGridTextBoxColumn2.MappingName = "action";
            this.dataGridTextBoxColumn2.ReadOnly = true;
            this.dataGridTextBoxColumn2.Width = 125;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Arguments";
            this.dataGridTextBoxColumn3.MappingName = "description";
            this.dataGridTextBoxColumn3.ReadOnly = true;
            this.dataGridTextBoxColumn3.Width = 175;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "Value";
            this.dataGridTextBoxColumn4.MappingName = "getValue";
            this.dataGridTextBoxColumn4.Width = 50;
            // 
            // dsTest
            // 
            this.dsTest.DataSetName = "NewDataSet";
            this.dsTest.Locale = new System.Globalization.CultureInfo("da-DK");
            this.dsTest.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTestSteps});
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRestart.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.btnRestart.Location = new System.Drawing.Point(416, 440);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(48, 40);
            this.btnRestart.TabIndex = 21;
            this.btnRestart.Text = "Restart";
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLoad.Location = new System.Drawing.Point(16, 440);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(56, 40);
            this.btnLoad.TabIndex = 14;
            this.btnLoad.Text = "Load script...";
            this.toolTip1.SetToolTip(this.btnLoad, "Quickload: Use Ctrl. Open in a new window: Use Ctrl+Shift");
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(80, 440);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(56, 40);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save script...";
            this.toolTip1.SetToolTip(this.btnSave, "Quicksave: Use Ctrl");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbbAction
            // 
            this.cbbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAction.DropDownWidth = 150;
            this.cbbAction.Location = new System.Drawing.Point(16, 24);
            this.cbbAction.MaxDropDownItems = 30;
            this.cbbAction.Name = "cbbAction";
            this.cbbAction.Size = new System.Drawing.Size(104, 21);
            this.cbbAction.TabIndex = 2;
            this.cbbAction.SelectedIndexChanged += new System.EventHandler(this.cbbAction_SelectedIndexChanged);
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.Location = new System.Drawing.Point(288, 24);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(104, 20);
            this.tbValue.TabIndex = 6;
            this.tbValue.Text = "";
            this.tbValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue_KeyPress);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(312, 56);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(72, 24);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "&Add";
            this.toolTip1.SetToolTip(this.btnAdd, "Append new step");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cbbDpSelector
            // 
            this.cbbDpSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDpSelector.DropDownWidth = 300;
            this.cbbDpSelector.Location = new System.Drawing.Point(128, 24);
            this.cbbDpSelector.MaxDropDownItems = 50;
            this.cbbDpSelector.MaxLength = 100;
            this.cbbDpSelector.Name = "cbbDpSelector";
            this.cbbDpSelector.Size = new System.Drawing.Size(144, 21);
            this.cbbDpSelector.TabIndex = 4;
            // 
            // cbbKeySelector
            // 
            this.cbbKeySelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbKeySelector.Location = new System.Drawing.Point(128, 24);
            this.cbbKeySelector.MaxDropDownItems = 20;
            this.cbbKeySelector.Name = "cbbKeySelector";
            this.cbbKeySelector.Size = new System.Drawing.Size(144, 21);
            this.cbbKeySelector.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ac&tion";
            // 
            // labelComboInput
            // 
            this.labelComboInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelComboInput.Location = new System.Drawing.Point(128, 8);
            this.labelComboInput.Name = "labelComboInput";
            this.labelComboInput.Size = new System.Drawing.Size(136, 16);
            this.labelComboInput.TabIndex = 3;
            this.labelComboInput.Text = "<category>";
            // 
            // labelTextinput
            // 
            this.labelTextinput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTextinput.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelTextinput.Location = new System.Drawing.Point(288, 8);
            this.labelTextinput.Name = "labelTextinput";
            this.labelTextinput.Size = new System.Drawing.Size(104, 16);
            this.labelTextinput.TabIndex = 5;
            this.labelTextinput.Text = "<arguments>";
            // 
            // labelScriptPath
            // 
            this.labelScriptPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelScriptPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelScriptPath.Location = new System.Drawing.Point(88, 416);
            this.labelScriptPath.Name = "labelScriptPath";
            this.labelScriptPath.Size = new System.Drawing.Size(392, 24);
            this.labelScriptPath.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label4.Location = new System.Drawing.Point(16, 416);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "Loaded script:";
            // 
            // tbDatabasePath
            // 
            this.tbDatabasePath.Location = new System.Drawing.Point(0, 0);
            this.tbDatabasePath.Name = "tbDatabasePath";
            this.tbDatabasePath.ReadOnly = true;
            this.tbDatabasePath.Size = new System.Drawing.Size(16, 20);
            this.tbDatabasePath.TabIndex = 0;
            this.tbDatabasePath.TabStop = false;
            this.tbDatabasePath.Text = "";
            this.tbDatabasePath.Visible = false;
            // 
            // cbbAiSelector
            // 
            this.cbbAiSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAiSelector.DropDownWidth = 300;
            this.cbbAiSelector.Location = new System.Drawing.Point(128, 24);
            this.cbbAiSelector.MaxDropDownItems = 50;
            this.cbbAiSelector.MaxLength = 100;
            this.cbbAiSelector.Name = "cbbAiSelector";
            this.cbbAiSelector.Size = new System.Drawing.Size(144, 21);
            this.cbbAiSelector.TabIndex = 3;
            // 
            // cbbDiSelector
            // 
            this.cbbDiSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDiSelector.DropDownWidth = 144;
            this.cbbDiSelector.Location = new System.Drawing.Point(128, 24);
            this.cbbDiSelector.MaxDropDownItems = 50;
            this.cbbDiSelector.MaxLength = 100;
            this.cbbDiSelector.Name = "cbbDiSelector";
            this.cbbDiSelector.Size = new System.Drawing.Size(144, 21);
            this.cbbDiSelector.TabIndex = 3;
            // 
            // cbbDoSelector
            // 
            this.cbbDoSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDoSelector.DropDownWidth = 144;
            this.cbbDoSelector.Location = new System.Drawing.Point(128, 24);
            this.cbbDoSelector.MaxDropDownItems = 40;
            this.cbbDoSelector.MaxLength = 100;
            this.cbbDoSelector.Name = "cbbDoSelector";
            this.cbbDoSelector.Size = new System.Drawing.Size(144, 21);
            this.cbbDoSelector.TabIndex = 3;
            // 
            // btnStep
            // 
            this.btnStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStep.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStep.Location = new System.Drawing.Point(304, 440);
            this.btnStep.Name = "btnStep";
            this.btnStep.Size = new System.Drawing.Size(48, 40);
            this.btnStep.TabIndex = 19;
            this.btnStep.Text = "Step";
            this.btnStep.Click += new System.EventHandler(this.btnStep_Click);
            // 
            // cbBreakOnFailure
            // 
            this.cbBreakOnFailure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBreakOnFailure.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.cbBreakOnFailure.Location = new System.Drawing.Point(368, 488);
            this.cbBreakOnFailure.Name = "cbBreakOnFailure";
            this.cbBreakOnFailure.Size = new System.Drawing.Size(112, 16);
            this.cbBreakOnFailure.TabIndex = 22;
            this.cbBreakOnFailure.Text = "Pause on failure";
            this.cbBreakOnFailure.CheckedChanged += new System.EventHandler(this.cbBreakOnFailure_CheckedChanged);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveAll.Location = new System.Drawing.Point(144, 440);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(56, 40);
            this.btnRemoveAll.TabIndex = 16;
            this.btnRemoveAll.Text = "Clear script...";
            this.toolTip1.SetToolTip(this.btnRemoveAll, "Clear and unload: Use Ctrl");
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnChange
            // 
            this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.btnChange.Location = new System.Drawing.Point(392, 56);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(72, 24);
            this.btnChange.TabIndex = 10;
            this.btnChange.Text = "&Change";
            this.toolTip1.SetToolTip(this.btnChange, "Changed selected step");
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnStopOrRun
            // 
            this.btnStopOrRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStopOrRun.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStopOrRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnStopOrRun.Location = new System.Drawing.Point(248, 440);
            this.btnStopOrRun.Name = "btnStopOrRun";
            this.btnStopOrRun.Size = new System.Drawing.Size(48, 40);
            this.btnStopOrRun.TabIndex = 18;
            this.btnStopOrRun.Text = "Run/Stop";
            this.btnStopOrRun.Click += new System.EventHandler(this.btnStopOrRun_Click);
            // 
            // btnPause
            // 
            this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPause.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPause.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.btnPause.Location = new System.Drawing.Point(360, 440);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(48, 40);
            this.btnPause.TabIndex = 20;
            this.btnPause.Text = "Pause/Continue";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // cbLoadLastSavedScript
            // 
            this.cbLoadLastSavedScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbLoadLastSavedScript.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.cbLoadLastSavedScript.Location = new System.Drawing.Point(104, 488);
            this.cbLoadLastSavedScript.Name = "cbLoadLastSavedScript";
            this.cbLoadLastSavedScript.Size = new System.Drawing.Size(168, 16);
            this.cbLoadLastSavedScript.TabIndex = 17;
            this.cbLoadLastSavedScript.Text = "Reload previous script at startup";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 8000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // tbTimeout
            // 
            this.tbTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTimeout.Location = new System.Drawing.Point(408, 24);
            this.tbTimeout.Name = "tbTimeout";
            this.tbTimeout.Size = new System.Drawing.Size(48, 20);
            this.tbTimeout.TabIndex = 8;
            this.tbTimeout.Text = "";
            this.toolTip1.SetToolTip(this.tbTimeout, "Selected Get-action is repeated until timeout occurs in case comparison failes.");
            // 
            // cbQuickTest
            // 
            this.cbQuickTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbQuickTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.cbQuickTest.Location = new System.Drawing.Point(288, 488);
            this.cbQuickTest.Name = "cbQuickTest";
            this.cbQuickTest.Size = new System.Drawing.Size(72, 16);
            this.cbQuickTest.TabIndex = 22;
            this.cbQuickTest.Text = "Quick test";
            this.toolTip1.SetToolTip(this.cbQuickTest, "Execute all teststeps at maximum speed or wait a second for each step.");
            // 
            // labelTimeOut
            // 
            this.labelTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTimeOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelTimeOut.Location = new System.Drawing.Point(408, 8);
            this.labelTimeOut.Name = "labelTimeOut";
            this.labelTimeOut.Size = new System.Drawing.Size(72, 16);
            this.labelTimeOut.TabIndex = 7;
            this.labelTimeOut.Text = "<timeout>";
            // 
            // cbbAlarmSelector
            // 
            this.cbbAlarmSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAlarmSelector.DropDownWidth = 300;
            this.cbbAlarmSelector.Location = new System.Drawing.Point(128, 24);
            this.cbbAlarmSelector.MaxDropDownItems = 50;
            this.cbbAlarmSelector.MaxLength = 100;
            this.cbbAlarmSelector.Name = "cbbAlarmSelector";
            this.cbbAlarmSelector.Size = new System.Drawing.Size(144, 21);
            this.cbbAlarmSelector.TabIndex = 4;
            // 
            // cbbIo111Selector
            // 
            this.cbbIo111Selector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbIo111Selector.DropDownWidth = 300;
            this.cbbIo111Selector.Location = new System.Drawing.Point(128, 24);
            this.cbbIo111Selector.MaxDropDownItems = 50;
            this.cbbIo111Selector.MaxLength = 100;
            this.cbbIo111Selector.Name = "cbbIo111Selector";
            this.cbbIo111Selector.Size = new System.Drawing.Size(144, 21);
            this.cbbIo111Selector.TabIndex = 4;
            // 
            // cbSaveOnExit
            // 
            this.cbSaveOnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSaveOnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.cbSaveOnExit.Location = new System.Drawing.Point(16, 488);
            this.cbSaveOnExit.Name = "cbSaveOnExit";
            this.cbSaveOnExit.Size = new System.Drawing.Size(88, 16);
            this.cbSaveOnExit.TabIndex = 17;
            this.cbSaveOnExit.Text = "Save on exit";
            // 
            // AutomatedTest
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.Controls.Add(this.cbBreakOnFailure);
            this.Controls.Add(this.labelScriptPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.cbbAction);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.dgTest);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbbDpSelector);
            this.Controls.Add(this.cbbKeySelector);
            this.Controls.Add(this.labelComboInput);
            this.Controls.Add(this.labelTextinput);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbDatabasePath);
            this.Controls.Add(this.cbbAiSelector);
            this.Controls.Add(this.cbbDiSelector);
            this.Controls.Add(this.cbbDoSelector);
            this.Controls.Add(this.btnStep);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnStopOrRun);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.cbLoadLastSavedScript);
            this.Controls.Add(this.tbTimeout);
            this.Controls.Add(this.labelTimeOut);
            this.Controls.Add(this.cbbAlarmSelector);
            this.Controls.Add(this.cbbIo111Selector);
            this.Controls.Add(this.cbSaveOnExit);
            this.Controls.Add(this.cbQuickTest);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "AutomatedTest";
            this.Size = new System.Drawing.Size(480, 504);
            this.Load += new System.EventHandler(this.AutomatedTest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dvTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTestSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTest)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Loads a script into subTest in a modal window and runs it from the first step. Returns
        /// Ok unless a step ended Failed or Error. Errors while loading or running are shown in a
        /// message box and return Error, as the script did not run.
        /// </summary>
        public TestManager.TestStatus LoadAndRunScript(string pathToScript, AutomatedTest superTest, ref AutomatedTest subTest)
        {
            // Returns Error for anything thrown while loading, showing or running; Ok or Failed
            // are decided only after the modal window closes.
            try
            {
                // create form to contain test script results
                subTest.ScriptPath = pathToScript;
                // A failed load returns null here, so the Shown subscription on the next lines
                // throws and the catch turns it into Error.
                Form scriptForm = LoadScriptInNewWindow(false, superTest, ref subTest);

                // closeOnExit is true only here; the Run and Restart buttons pass false. The run
                // starts once the window shows, when the grid that it selects rows in exists.
                AutomatedTest test = subTest;
                // A ref parameter cannot be captured by an anonymous method, hence the copy into a
                // local; waiting for Shown means the grid has been created before RunScript sets
                // its current row.
                scriptForm.Shown += delegate { test.RunScript(0, true); };

                // Show results of running the script
                scriptForm.ShowDialog(superTest.ParentForm);
            }
            catch ( Exception e)
            {
                MessageBox.Show("Failed to run script. " + e.Message);
                return TestManager.TestStatus.Error;
            }

            // ShowDialog blocks until the window closes, so by now subTest's state column holds
            // the final status of every step that ran.
            if (!subTest.IsAnyStepFailed())
            {
                return TestManager.TestStatus.Ok;
            }
            else
            {
                return TestManager.TestStatus.Failed;
            }
        }

        /// <summary>
        /// Returns null when the manager's load reports failure; otherwise a new form, not yet
        /// shown, that contains subTest with its table filled and flags copied from superTest.
        /// </summary>
        private Form LoadScriptInNewWindow(bool promptForLocation, AutomatedTest superTest, ref AutomatedTest subTest)
        {
            // load script into subtest
            string scriptPath = subTest.ScriptPath;

            Form scriptForm = null;

            // The table and manager are taken from subTest, so the steps land in the new instance
            // and not in the caller's grid.
            DataTable dt = subTest.dtTestSteps;
            TestManager tm = subTest.TestManager;

            // The path is passed by reference: with promptForLocation true the manager may replace
            // it with the file the user picked, and the title below uses the updated path.
            if (tm.LoadFromXmlFile(ref dt, ref scriptPath, promptForLocation))
            {
                // create base window
                string title = "<new script>";
                // Takes the part after the last backslash as the title; for example
                // "scripts\\boot.xml" gives "boot.xml", and a path with no backslash is used
                // whole.
                int slashIndex = scriptPath.LastIndexOf("\\");
                if (slashIndex != -1)
                {
                    title = scriptPath.Substring(slashIndex + 1);
                }
                else
                {
                    title = scriptPath;
                }

                // The minimum size leaves room for the whole control, whose designed size is 480
                // by 504.
                scriptForm = new Form();
                scriptForm.MinimumSize = new Size(480, 520);
                scriptForm.Text = "Test Script: " + title;
                scriptForm.StartPosition = FormStartPosition.CenterParent;

                // Reparent to new form
                subTest.Location = new System.Drawing.Point(0, 0);
                subTest.Dock = DockStyle.Fill;
                // The sub-test inherits the caller's pause-on-failure, save-on-exit and quick-test
                // choices so a nested run behaves like its parent.
                subTest.BreakOnFailure = superTest.BreakOnFailure;
                subTest.SaveOnExit = superTest.SaveOnExit;
                subTest.QuickTest = superTest.QuickTest;
                // Filling the table raised ListChanged on subTest and marked it changed; clearing
                // it here means only later edits count for save on exit.
                subTest.ScriptIsChanged = false;
                subTest.LoadLastSavedScriptAvailable = false;

                // Adding the control to the form runs its Load handler once the form is shown,
                // which loads persisted settings and refreshes its buttons.
                scriptForm.Controls.Add(subTest);

                // set path to script
                subTest.ScriptPath = scriptPath;
            }

            return scriptForm;
        }

        /// <summary>
        /// Called by the owner when the control closes; writes to the current path without a file
        /// dialog.
        /// </summary>
        public void SaveChanges()
        {
            if (mIsScriptChanged && SaveOnExit)
            {
                SaveScript(false);
            }
        }

        /// <summary>
        /// Starts a run from index; closeOnExit is passed through to the manager, and
        /// LoadAndRunScript is the only caller here that sets it true.
        /// </summary>
        void RunScript(int index, bool closeOnExit)
        {
            // Renumbering first restores the "no asc" sort, so index refers to the same row order
            // that the manager will walk.
            ResetStepNumbers();

            // Moves the grid to the start row before the manager begins, so the selection matches
            // the first step executed.
            dgTest.CurrentRowIndex = index;

            // script always to start in play mode
            mTestManager.Pause = false;
            UpdatePauseOrContinueButtonText();

            // The flags are copied at the start of each run so the manager uses the checkboxes'
            // current values.
            mTestManager.BreakOnFailure = BreakOnFailure;
            mTestManager.QuickTest = QuickTest;

                // run test steps
            mTestManager.RunScript(index, ref dvTest, closeOnExit);
            // The manager's IsScriptRunning flag has changed by now, so the button text switches
            // to "Stop" or back to "Run".
            UpdateStopOrRunButtonText();
        }

        /// <summary>
        /// Check if any of te steps are failed or results in error
        /// </summary>
        bool IsAnyStepFailed()
        {
            // Stops at the first Failed or Error row; Ok, other statuses and an empty view return
            // false.
            bool isAnyFailed = false;

            TestManager.TestStatus status;

            foreach (DataRowView row in dvTest)
            {
                // Reads the state column by name; a row whose state cell is empty would make this
                // cast throw, which callers catch.
                status = (TestManager.TestStatus)row.Row["state"];

                if (status == TestManager.TestStatus.Failed || status == TestManager.TestStatus.Error)
                {
                    isAnyFailed = true;
                    break;
                }
            }
            return isAnyFailed;
        }

        /// <summary>
        /// Shows one selector and labels the inputs for the chosen action, then enables controls
        /// according to those labels and loads a selector's items the first time it is needed.
        /// </summary>
        void UpdateStepInputControls()
        {
            try
            {
                bool selectDp = false;
                bool selectKey = false;
                bool selectAi = false;
                bool selectDi = false;
                bool selectDo = false;
                bool selectIo111 = false;
                bool selectAlarm = false;

                labelComboInput.Text = "";
                labelTextinput.Text = "";
                toolTip1.SetToolTip(labelTextinput, "");

                // With no action chosen the key-input layout is shown by default.
                TestManager.Actions loadedAction = TestManager.Actions.KeyInput;
                if (cbbAction.SelectedItem != null)
                {
                    loadedAction = (TestManager.Actions)cbbAction.SelectedItem;
                }
                // Only selector, labels and the select flags are set here; a case that leaves
                // labelTextinput empty, such as KeyInput or ForceAlarm, disables the value box
                // further down.
                switch (loadedAction)
                {
                    case TestManager.Actions.GetDatapoint:
                    case TestManager.Actions.SetDatapoint:
                        // The selectors overlap at one location, so bringing one to the front is
                        // what makes it the visible one.
                        cbbDpSelector.BringToFront();
                        labelComboInput.Text = "DataPoint";
                        selectDp = true;
                        if (loadedAction == TestManager.Actions.SetDatapoint)
                        {
                            labelTextinput.Text = "Value to set";
                        }
                        else
                        {
                            labelTextinput.Text = "Compare to value";
                            SetTooltipAboutCompareSyntax("");
                        }
                        break;
                    case TestManager.Actions.GetAnalogInputValue:
                    case TestManager.Actions.SetAnalogInputValue:
                        cbbAiSelector.BringToFront();
                        labelComboInput.Text = "AI";
                        selectAi = true;
                        if (loadedAction == TestManager.Actions.SetAnalogInputValue)
                        {
                            labelTextinput.Text = "Value to set";
                        }
                        else
                        {
                            labelTextinput.Text = "Compare to value";
                            SetTooltipAboutCompareSyntax("");
                        }
                        break;
                    case TestManager.Actions.GetDigitalInputValue:
                    case TestManager.Actions.SetDigitalInputValue:
                        cbbDiSelector.BringToFront();
                        labelComboInput.Text = "DI";
                        selectDi = true;
                        if (loadedAction == TestManager.Actions.SetDigitalInputValue)
                        {
                            labelTextinput.Text = "Value to set (0 or 1)";
                        }
                        else
                        {
                            labelTextinput.Text = "Compare to value (0 or 1)";
                        }
                        break;
                    case TestManager.Actions.GetIO111Value:
                    case TestManager.Actions.SetIO111Value:
                        cbbIo111Selector.BringToFront();
                        labelComboInput.Text = "IO 111";
                        selectIo111 = true;
                        if (loadedAction == TestManager.Actions.SetIO111Value)
                        {
                            labelTextinput.Text = "Value to set";
                        }
                        else
                        {
                            labelTextinput.Text = "Compare to value";
                            SetTooltipAboutCompareSyntax(" for floating values");
                        }
                        break;
                    case TestManager.Actions.GetDigitalOutputValue:
                        cbbDoSelector.BringToFront();
                        labelComboInput.Text = "DO";
                        labelTextinput.Text = "Compare to value (0 or 1)";
                        selectDo = true;
                        break;
                    case TestManager.Actions.KeyInput:
                        cbbKeySelector.BringToFront();
                        labelComboInput.Text = "Key Input";
                        selectKey = true;
                        break;
                    case TestManager.Actions.Delay:
                        labelTextinput.Text = "Delay [0.1s]";
                        break;
                    case TestManager.Actions.JumpToDisplay:
                        labelTextinput.Text = "No (E.g. 4.2.1)";
                        break;
                    case TestManager.Actions.LoadFlashConfig:
                        labelTextinput.Text = "Path to .bin files";
                        break;
                    case TestManager.Actions.LoadSimulatorConfig:
                        labelTextinput.Text = "Path to config (.txt)";
                        break;
                    case TestManager.Actions.DumpPicture:
                        labelTextinput.Text = "Filename (.bmp)";
                        break;
                    case TestManager.Actions.RunSubScript:
                        labelTextinput.Text = "Path to script (.xml)";
                        break;
                    case TestManager.Actions.Break:
                    case TestManager.Actions.Comment:
                        labelTextinput.Text = "Enter your comments";
                        break;
                    case TestManager.Actions.ForceAlarm:
                    case TestManager.Actions.ForceWarning:
                    case TestManager.Actions.ReleaseAlarmAndWarning:
                        cbbAlarmSelector.BringToFront();
                        labelComboInput.Text = "Alarm subject";
                        selectAlarm = true;
                        break;
                }

                // Only the Get actions repeat until a timeout, so only they show the timeout
                // label, which in turn enables tbTimeout.
                switch (loadedAction)
                {
                    case TestManager.Actions.GetDatapoint:
                    case TestManager.Actions.GetAnalogInputValue:
                    case TestManager.Actions.GetDigitalInputValue:
                    case TestManager.Actions.GetDigitalOutputValue:
                    case TestManager.Actions.GetIO111Value:
                        labelTimeOut.Text = "Timeout [0.1s]";
                        break;
                    default:
                        labelTimeOut.Text = "";
                        break;
                }


                // At most one select flag is true per action, so at most one selector is enabled;
                // AddOrChangeTestStep relies on this when it takes the first enabled selector that
                // has a value.
                cbbDpSelector.Enabled = selectDp;
                cbbKeySelector.Enabled = selectKey;
                cbbAiSelector.Enabled = selectAi;
                cbbDiSelector.Enabled = selectDi;
                cbbDoSelector.Enabled = selectDo;
                cbbIo111Selector.Enabled = selectIo111;
                cbbAlarmSelector.Enabled = selectAlarm;

                // The text inputs follow their labels; for example Delay sets "Delay [0.1s]" and
                // no timeout label, so tbValue is enabled and tbTimeout is not.
                tbValue.Enabled = (labelTextinput.Text.Length > 0);
                tbTimeout.Enabled = (labelTimeOut.Text.Length > 0);

                // Selectors are filled lazily, once, when an action first needs them; a non-empty
                // selector is not reloaded.
                if (cbbDpSelector.Items.Count == 0)
                {
                    if (selectDp)
                    {
                        // The database path goes through a ref local because a property cannot be
                        // passed by reference; any path the loader sets is stored back in
                        // FactoryDbPath.
                        string dbPath = FactoryDbPath;
                        ComboBoxLoader.LoadDataPoints(ref cbbDpSelector, ref dbPath);
                        FactoryDbPath = dbPath;
                    }
                }

                if (cbbAlarmSelector.Items.Count == 0)
                {
                    if (selectAlarm)
                    {
                        string dbPath = FactoryDbPath;
                        ComboBoxLoader.LoadAlarms(ref cbbAlarmSelector, ref dbPath);
                        FactoryDbPath = dbPath;
                    }
                }

                if (cbbAiSelector.Items.Count == 0)
                {
                    if (selectAi)
                    {
                        ComboBoxLoader.LoadAi(ref cbbAiSelector);
                    }
                }

                if (cbbDiSelector.Items.Count == 0)
                {
                    if (selectDi)
                    {
                        ComboBoxLoader.LoadDi(ref cbbDiSelector);
                    }
                }

                if (cbbIo111Selector.Items.Count == 0)
                {
                    if (selectIo111)
                    {
                        ComboBoxLoader.LoadIo111(ref cbbIo111Selector);
                    }
                }

                if (cbbDoSelector.Items.Count == 0)
                {
                    if (selectDo)
                    {
                        ComboBoxLoader.LoadDo(ref cbbDoSelector);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to change type of action. " + e.Message);
            }
        }

        /// <summary>
        /// forType is inserted after "Syntax" in the tooltip; an empty string gives the plain
        /// heading used for data points and analog inputs.
        /// </summary>
        void SetTooltipAboutCompareSyntax(string forType)
        {
            toolTip1.SetToolTip(labelTextinput, "Syntax" + forType + ": [!|<=|<|>|>=] <value> [;<tolerance value>]" + Environment.NewLine +
                "Example 1: 2,5;0,1 returns OK for values between 2,40 and 2,60" + Environment.NewLine +
                "Example 2: 2,5 returns OK for values between 2,498 and 2,503 (= 0,1 % deviation)" + Environment.NewLine +
                "Example 3: >2,5 returns OK for values above 2,50");
        }

        /// <summary>
        /// Reads the manager's Pause flag, so call it after every change to that flag to keep the
        /// text in step.
        /// </summary>
        void UpdatePauseOrContinueButtonText()
        {
            btnPause.Text = (mTestManager.Pause) ? "Continue" : "Pause";
        }

        /// <summary>
        /// Shows "Stop" while the manager reports a script running, otherwise "Run".
        /// </summary>
        void UpdateStopOrRunButtonText()
        {
            btnStopOrRun.Text = (mTestManager.IsScriptRunning) ? "Stop" : "Run";
        }

        /// <summary>
        /// Recomputed after grid, selection or run-state changes; every flag depends on the current
        /// dvTest count, CurrentRowIndex and the manager's running flags.
        /// </summary>
        void UpdateButtonAvailability()
        {
            // True whenever the view has any rows, not only when one is highlighted.
            bool isRowInTableSelected = (dvTest.Count > 0);
            bool isRowInTableFocused = (dgTest.CurrentRowIndex >= 0 && isRowInTableSelected);

            btnAdd.Enabled = (cbbAction.SelectedItem != null);
            btnChange.Enabled = isRowInTableFocused;
            btnSave.Enabled = isRowInTableSelected;
            btnRemoveAll.Enabled = isRowInTableSelected;
            // Restart is blocked during a run, so a new run cannot start on top of one in
            // progress.
            btnRestart.Enabled = (isRowInTableSelected && !mTestManager.IsScriptRunning);
            // Run/Stop stays enabled during a full run so it can act as Stop, but is blocked while
            // a single step is running.
            btnStopOrRun.Enabled = (isRowInTableSelected && !mTestManager.IsSingleStepRunning);
            btnPause.Enabled = (isRowInTableSelected && mTestManager.IsScriptRunning);

            UpdateStepButtonAvailability();
        }

        /// <summary>
        /// Kept separate so the step-completed handler can refresh the Step button alone; the null
        /// check covers calls made before the constructor has created the manager.
        /// </summary>
        void UpdateStepButtonAvailability()
        {
            // ListChanged can fire while InitializeComponent binds the view, which happens before
            // mTestManager exists.
            if (mTestManager != null)
            {
                bool isRowInTableSelected = (dvTest.Count > 0);
                bool isRowInTableFocused = (dgTest.CurrentRowIndex >= 0 && isRowInTableSelected);
                bool isNoSingleStepRunning = !mTestManager.IsSingleStepRunning;
                bool isNoScriptRunning = !mTestManager.IsScriptRunning;
                btnStep.Enabled = isRowInTableFocused && isNoSingleStepRunning && isNoScriptRunning;
            }
        }

        /// <summary>
        /// Copies the focused row back into the input controls so it can be edited and written with
        /// Change; any failure is reported in a message box.
        /// </summary>
        void LoadInputControlValuesFromCurrentRow()
        {
            try
            {
                if (dgTest.CurrentRowIndex >= 0)
                {
                    // CurrentRowIndex is a position in the sorted view, so the row is fetched
                    // through dvTest, not directly from the table.
                    DataRow dr = dvTest[dgTest.CurrentRowIndex].Row;

                    // Column 1 is action and column 5 is id; the same id is read both as a key
                    // enum and as an int because KeyInput rows store the key there.
                    TestManager.Actions action = (TestManager.Actions)dr[1];
                    TestManager.CuKeys key = (TestManager.CuKeys)dr[5];
                    int id = (int)dr[5];

                    // Report rows are left untouched so their text cannot be edited and written
                    // back with Change.
                    if (action == TestManager.Actions.TestReport)
                    {
                        // not to support alter of test report
                        return;
                    }

                    // Choosing the action first and then calling UpdateStepInputControls makes
                    // sure the matching selector is shown and filled before its value is set
                    // below; setting the same item again would not raise the change event.
                    cbbAction.SelectedItem = action;
                    UpdateStepInputControls();

                    // Column 4 holds the arguments text written by Add or Change.
                    tbValue.Text = (string)dr[4];
                    // Column 6 holds the timeout, shown only for Get actions, matching the enabled
                    // state of tbTimeout.
                    switch (action)
                    {
                        case TestManager.Actions.GetDatapoint:
                        case TestManager.Actions.GetAnalogInputValue:
                        case TestManager.Actions.GetDigitalInputValue:
                        case TestManager.Actions.GetDigitalOutputValue:
                        case TestManager.Actions.GetIO111Value:
                            tbTimeout.Text = ((int)dr[6]).ToString();
                            break;
                        default:
                            tbTimeout.Text = "";
                            break;
                    }

                    // Hands the stored id to the selector this action uses; DP and alarm selectors
                    // are matched by value, the others by item.
                    switch (action)
                    {
                        case TestManager.Actions.GetDatapoint:
                        case TestManager.Actions.SetDatapoint:
                            cbbDpSelector.SelectedValue = id;
                            break;
                        case TestManager.Actions.GetAnalogInputValue:
                        case TestManager.Actions.SetAnalogInputValue:
                            cbbAiSelector.SelectedItem = id;
                            break;
                        case TestManager.Actions.GetDigitalInputValue:
                        case TestManager.Actions.SetDigitalInputValue:
                            cbbDiSelector.SelectedItem = id;
                            break;
                        case TestManager.Actions.GetIO111Value:
                        case TestManager.Actions.SetIO111Value:
                            cbbIo111Selector.SelectedItem = id;
                            break;
                        case TestManager.Actions.GetDigitalOutputValue:
                            cbbDoSelector.SelectedItem = id;
                            break;
                        case TestManager.Actions.KeyInput:
                            cbbKeySelector.SelectedItem = key;
                            break;
                        case TestManager.Actions.ForceAlarm:
                        case TestManager.Actions.ForceWarning:
                        case TestManager.Actions.ReleaseAlarmAndWarning:
                            cbbAlarmSelector.SelectedValue = id;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to load values of selected line. " + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// The manager fills dtTestSteps in place; with promptForLocation false it reads the
        /// current ScriptPath.
        /// </summary>
        void LoadScript(bool promptForLocation)
        {
            string scriptPath = ScriptPath;

            // A path chosen in the manager's dialog comes back through scriptPath and is stored in
            // the label on the next line.
            mTestManager.LoadFromXmlFile(ref dtTestSteps, ref scriptPath, promptForLocation);

            ScriptPath = scriptPath;

            // Cleared after loading because filling the table raised ListChanged, which set the
            // flag.
            mIsScriptChanged = false;
        }

        /// <summary>
        /// Writes the rows in view order, so the file follows the step numbers shown in the grid.
        /// </summary>
        void SaveScript(bool promptForLocation)
        {
            // save current steps
            string scriptPath = ScriptPath;

            // With promptForLocation false the manager writes to the current ScriptPath; otherwise
            // it may return a new path from its dialog.
            mTestManager.SaveToXmlFile(ref dvTest, ref scriptPath, promptForLocation);

            ScriptPath = scriptPath;

            mIsScriptChanged = false;
        }


		/// <summary>
		/// Plain click opens a file dialog, Ctrl reloads the current path without a dialog, and
		/// Ctrl+Shift opens the chosen script in a separate modeless window.
		/// </summary>
		private void btnLoad_Click(object sender, System.EventArgs e)
		{
            try
            {
                
                // Both modifier bits must be set; with Ctrl alone the masked value equals Control
                // only, so control falls to the else branch.
                if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control))
                {
                    AutomatedTest subtest = new AutomatedTest();
                    Form f = LoadScriptInNewWindow(true, this, ref subtest);
                    if (f != null)
                    {
                        f.Show();
                    }
                }
                else
                {
                    // True unless Ctrl is held, so a Ctrl click reloads ScriptPath without asking.
                    bool showFileDialog = ((Control.ModifierKeys & Keys.Control) != Keys.Control);

                    LoadScript(showFileDialog);
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Failed to load script. " + o.Message);
            }
		}

		/// <summary>
		/// Plain click saves through a dialog; Ctrl saves to the current path.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{                
            // Same Ctrl test as in btnLoad_Click, giving a quicksave when Ctrl is held.
            bool showFileDialog = ((Control.ModifierKeys & Keys.Control) != Keys.Control);
            SaveScript(showFileDialog);
        }

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            AddTestStep();
		}

		/// <summary>
		/// Runs from the first row regardless of which row is focused, without closing the window
		/// at the end.
		/// </summary>
		private void btnRestart_Click(object sender, System.EventArgs e)
		{
            try
            {
                RunScript(0, false);
                UpdateButtonAvailability();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to run script. " + ex.Message);
            }
		}

		/// <summary>
		/// Runs only the focused row; the Step button is refreshed in the finally block whether or
		/// not the step throws.
		/// </summary>
		private void btnStep_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Renumbering restores the "no asc" sort, so the focused index points at the
                // intended step.
                ResetStepNumbers();
                int index = dgTest.CurrentRowIndex;
                // The view is passed by reference so the manager can write the step's result into
                // its row.
                mTestManager.RunSingleStep(ref dvTest, index);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to run single step. " + ex.Message);
            }
            finally
            {
                UpdateStepButtonAvailability();
            }
		}

		/// <summary>
		/// Plain click clears all steps after confirmation; with Ctrl the script path is also
		/// reset, unloading the script.
		/// </summary>
		private void btnRemoveAll_Click(object sender, System.EventArgs e)
		{
            bool isCtrlPressed = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

			// The prompt wording follows the Ctrl state read above, so the user confirms the
			// action that will actually run.
			DialogResult res = MessageBox.Show((isCtrlPressed) ? "Unload script?" : "Remove all steps?","Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			
            if (res == DialogResult.OK)
			{
                // Clearing goes through the table, so the view's AllowDelete setting does not
                // block it; the resulting ListChanged marks the script as changed.
                dvTest.Table.Clear();

                // With Ctrl held the path is reset, which the ScriptPath setter turns into
                // TestManager.PathNotSet.
                if (isCtrlPressed)
                {
                    ScriptPath = "";
                }
			}
		}

		/// <summary>
		/// Writes the input controls into the focused row; -1 means no row is focused and only a
		/// hint is shown.
		/// </summary>
		private void btnChange_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Position in the sorted view, matched to the row through dvTest[i].
                int i = dgTest.CurrentRowIndex;
                if (i >= 0)
                {
                    ChangeTestStep(dvTest[i].Row);
                }
                else
                {
                    MessageBox.Show("Select a row to change first");
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Failed change selected test step. " + o.Message);
            }
		}

		/// <summary>
		/// One button toggles between stopping a running script and starting one from the focused
		/// row.
		/// </summary>
		private void btnStopOrRun_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Stopping only clears the manager's running flag; the buttons are refreshed later
                // when the manager raises OnScriptStopped.
                if (mTestManager.IsScriptRunning)
                {
                    // "Stop" hit
                    mTestManager.IsScriptRunning = false;
                }
                else
                {
                    // Going through the Pause property also refreshes the button texts before the
                    // run starts.
                    Pause = false;
                    RunScript(dgTest.CurrentRowIndex, false);
                    UpdateButtonAvailability();
                    UpdateStopOrRunButtonText();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to start/stop running script. " + ex.Message);
            }
		}

		/// <summary>
		/// Toggles the manager's pause flag; the Run/Stop text is left as is because a paused
		/// script is still running.
		/// </summary>
		private void btnPause_Click(object sender, System.EventArgs e)
		{
            try
            {
                mTestManager.Pause = !mTestManager.Pause;

                UpdatePauseOrContinueButtonText();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to pause/play running script. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs when the control is first shown; ParentForm must be set by then, as its name keys
        /// the persisted settings.
        /// </summary>
        private void AutomatedTest_Load(object sender, System.EventArgs e)
        {
            // Load persisted data
            DisplayUtil.LoadControls(Controls, ParentForm.Name);
            
            // load script if checkbox has checkmark
            if (cbLoadLastSavedScript.Checked && ScriptPath != TestManager.PathNotSet)
            {
                // load last saved test script
                LoadScript(false);
            }

            // Buttons and inputs are set only after any script has loaded, so they reflect the
            // loaded rows.
            UpdateButtonAvailability();

            UpdateStepInputControls();
        }

        /// <summary>
        /// Only clicks on a row header load that row into the inputs; clicks in cells are ignored
        /// here.
        /// </summary>
        private void dgTest_Click(object sender, EventArgs e)
        {
            // The click event carries no position, so the current screen mouse position is
            // converted to grid coordinates for the hit test.
            Point pos = dgTest.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            DataGrid.HitTestInfo hti = dgTest.HitTest(pos);
            if (hti.Type == DataGrid.HitTestType.RowHeader)
            {
                LoadInputControlValuesFromCurrentRow();
            }
        }

        /// <summary>
        /// A double click anywhere in the grid loads the focused row into the inputs.
        /// </summary>
        private void dgTest_DoubleClick(object sender, EventArgs e)
        {
            LoadInputControlValuesFromCurrentRow();
        }

        /// <summary>
        /// Keeps Change and Step enabled only while a row is focused.
        /// </summary>
        private void dgTest_CurrentCellChanged(object sender, EventArgs e)
        {
            UpdateButtonAvailability();
        }

        private void dvTest_ListChanged(object sender, ListChangedEventArgs e)
        {
            // This handler runs before the grid's currency manager hears of the change. Rows that
            // arrive in an empty view: Mono's DataGrid moves to the first of them before it makes
            // room for them and fails, so that it does not draw them, no longer follows its
            // current row, and a click into it ends the program. Bound again to the same view
            // first, it makes room for all of them; on Windows an empty grid is bound again and
            // nothing else changes.
            if (dvTest.Count > 0 && dgTest.BindingContext[dvTest].Position < 0)
            {
                dgTest.DataSource = null;
                dgTest.DataSource = dvTest;
            }
            // Deleting rows leaves gaps in the numbering; for example deleting step 2 of 1, 2, 3
            // leaves 1, 3, which becomes 1, 2.
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                ResetStepNumbers();
            }
            // Any change counts, including result cells written during a run and the report row
            // appended on completion.
            mIsScriptChanged = true;

            UpdateButtonAvailability();
        }

        /// <summary>
        /// Manager events may arrive off the UI thread; Invoke re-enters this handler on the UI
        /// thread before touching controls.
        /// </summary>
        void mTestManager_OnScriptExecutionPaused(bool isPaused)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TestManager.BoolDelegate(mTestManager_OnScriptExecutionPaused), isPaused);
            }
            else
            {
                UpdatePauseOrContinueButtonText();

                UpdateStopOrRunButtonText();
            }
        }

        /// <summary>
        /// nextIndex is the row the manager moves to next; the UI is updated on the UI thread
        /// through Invoke.
        /// </summary>
        void mTestManager_OnCurrentStepCompleted(int nextIndex)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TestManager.IntDelegate(mTestManager_OnCurrentStepCompleted), nextIndex);
            }
            else
            {
                // Moves the grid to the next step unless the index is past the last row.
                SelectStep(nextIndex);

                UpdateStepButtonAvailability();

                UpdateStopOrRunButtonText();
            }
        }

        /// <summary>
        /// Raised when a run is stopped; re-enables Restart and Step and resets the Run/Stop text.
        /// </summary>
        void mTestManager_OnScriptStopped()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TestManager.VoidDelegate(mTestManager_OnScriptStopped));
            }
            else
            {
                UpdateButtonAvailability();

                UpdateStopOrRunButtonText();
            }
        }

        /// <summary>
        /// Appends a TestReport row summarising the run; like the other handlers it switches to the
        /// UI thread first.
        /// </summary>
        void mTestManager_OnScriptCompleted()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TestManager.VoidDelegate(mTestManager_OnScriptCompleted));
            }
            else
            {
                // szSwver points to a string returned by the native call for the configured
                // subject id; its text is copied into a managed string before the pointer is
                // released.
                IntPtr szSwver = PCMRDLL.GetSubjectValueAsString(SUBJECT_ID_CPU_SOFTWARE_VERSION_NO);
                string swVerStr = Marshal.PtrToStringAnsi(szSwver);
                Marshal.FreeBSTR(szSwver);

                // The status is computed before the report row is added, so only the executed
                // steps are judged.
                string status = (IsAnyStepFailed()) ? "failure" : "success";
                string desc = string.Format("Test completed with {0} at {1}. {2}", status, DateTime.Now.ToString("g"), swVerStr);

                // Appending raises ListChanged, which marks the script changed, so with save on
                // exit the report row is saved as well.
                mTestManager.AppendStep(ref dtTestSteps,
                    TestManager.Actions.TestReport,
                    desc,
                    - 1, // the id isn't used for test report - just use -1 to indicate this
                    "",
                    0);
            }
        }

        /// <summary>
        /// Closes the form the manager passes, on the UI thread.
        /// </summary>
        void mTestManager_OnCloseScript(Form form)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TestManager.FormDelegate(mTestManager_OnCloseScript), form);
            }
            else
            {
                form.Close();
            }
        }

        /// <summary>
        /// Refreshes inputs before buttons because Add is enabled from the chosen action.
        /// </summary>
        private void cbbAction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateStepInputControls();

            UpdateButtonAvailability();
        }

        /// <summary>
        /// Forwards the change at once, so toggling during a run affects later failures in that
        /// run.
        /// </summary>
        private void cbBreakOnFailure_CheckedChanged(object sender, System.EventArgs e)
        {
            mTestManager.BreakOnFailure = cbBreakOnFailure.Checked;
        }

        /// <summary>
        /// Handle key press on DataGrid.
        /// 
        /// NOTE: DataGrid eats keypress events before they are received by the owning form,
        ///       so dispatching of keypress to other controls than the DataGrid must be done
        ///       from DataGrid.
        /// </summary>
        internal void KeyPressed(Keys key, bool shiftDown, bool ctrlDown, bool altDown)
        {
            // The row shortcuts apply only while the grid or one of its child controls has focus.
            if (dgTest.Focused || dgTest.ContainsFocus)
            {
                // && binds tighter than ||, so this matches Insert without Shift or Ctrl+C; the
                // next branch matches Shift+Insert or Ctrl+V and clicks Change.
                if (key == Keys.Insert && !shiftDown || (key == Keys.C && ctrlDown))
                {
                    LoadInputControlValuesFromCurrentRow();
                }
                else if (key == Keys.Insert && shiftDown || (key == Keys.V && ctrlDown))
                {
                    btnChange.PerformClick();
                }
                else if (key == Keys.Delete)
                {
                    // Deletes the selected rows, or the focused row when none are selected.
                    DeleteSelectedRows();
                }
            }
            // Ctrl+Z reaches the drag-drop helper regardless of which control has focus.
            if (key == Keys.Z && ctrlDown)
            {
                mDragDrop.UndoLastDrop();
            }
        }

        /// <summary>
        /// Enter in the value box submits the step: Change when a row is focused, otherwise Add.
        /// </summary>
        private void tbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Change is enabled whenever the grid has a focused row, so with steps present Enter
            // usually updates a row rather than appending one.
            if (e.KeyChar == '\r')
            {
                if (btnChange.Enabled)
                {
                    btnChange.PerformClick();
                }
                else
                {
                    btnAdd.PerformClick();
                }
            }
        }

        /// <summary>
        /// Selects the step the manager will run next.
        /// </summary>
        private void SelectStep(int nextIndex)
        {
            // An index at or beyond the row count is ignored; with five steps, nextIndex 5 leaves
            // the selection on the last row.
            if (nextIndex < dvTest.Count)
            {
                // update selector control to refelect current processed step
                dgTest.CurrentRowIndex = nextIndex;
            }
        }

        /// <summary>
        /// Appends the step built from the inputs.
        /// </summary>
        private void AddTestStep()
        {
            AddOrChangeTestStep(null);

            // Clears mDragDrop's history after appending, as DeleteSelectedRows does after
            // removing rows.
            mDragDrop.ClearDragDropHistory();
        }

        /// <summary>
        /// Overwrites the given row with the step built from the inputs.
        /// </summary>
        private void ChangeTestStep(DataRow dr)
        {
            AddOrChangeTestStep(dr);
        }

        /// <summary>
        /// A null row appends a new step; otherwise the given row is overwritten. Errors, such as a
        /// non-numeric timeout, end in a message box and leave the table as it was.
        /// </summary>
        private void AddOrChangeTestStep(DataRow dr)
        {
            try
            {
                // Without an action nothing is written and a hint is shown.
                if (cbbAction.SelectedItem != null)
                {
                    TestManager.Actions action = (TestManager.Actions)cbbAction.SelectedItem;
                    string description = "";
                    int id = -1;
                    int timeout = 0;

                    // The timeout is read only when its box is enabled, so non-Get actions store
                    // 0; int.Parse throws on non-numeric text, handled by the outer catch.
                    if (tbTimeout.Enabled && tbTimeout.Text.Trim().Length > 0)
                    {
                        timeout = int.Parse(tbTimeout.Text);
                    }

                    // Selectors are checked in this order and the first enabled one with a value
                    // supplies id and description; actions with no selector keep id -1 and an
                    // empty description.
                    if (cbbDpSelector.SelectedValue != null && cbbDpSelector.SelectedValue != DBNull.Value && cbbDpSelector.Enabled)
                    {
                        id = (int)cbbDpSelector.SelectedValue;
                        description = ((DataRowView)cbbDpSelector.SelectedItem).Row["name"].ToString();

                    }
                    else if (cbbAlarmSelector.SelectedValue != null && cbbAlarmSelector.SelectedValue != DBNull.Value && cbbAlarmSelector.Enabled)
                    {
                        id = (int)cbbAlarmSelector.SelectedValue;
                        description = ((DataRowView)cbbAlarmSelector.SelectedItem).Row["display"].ToString();
                        
                    }
                    else if (cbbAiSelector.SelectedValue != null && cbbAiSelector.SelectedValue != DBNull.Value && cbbAiSelector.Enabled)
                    {
                        id = (int)cbbAiSelector.SelectedValue;
                        description = ((DataRowView)cbbAiSelector.SelectedItem).Row["display"].ToString();
                        
                    }
                    else if (cbbDiSelector.SelectedValue != null && cbbDiSelector.SelectedValue != DBNull.Value && cbbDiSelector.Enabled)
                    {
                        id = (int)cbbDiSelector.SelectedValue;
                        description = ((DataRowView)cbbDiSelector.SelectedItem).Row["display"].ToString();
                        
                    }
                    else if (cbbDoSelector.SelectedValue != null && cbbDoSelector.SelectedValue != DBNull.Value && cbbDoSelector.Enabled)
                    {
                        id = (int)cbbDoSelector.SelectedValue;
                        description = ((DataRowView)cbbDoSelector.SelectedItem).Row["display"].ToString();
                        
                    }
                    else if (cbbIo111Selector.SelectedValue != null && cbbIo111Selector.SelectedValue != DBNull.Value && cbbIo111Selector.Enabled)
                    {
                        id = (int)cbbIo111Selector.SelectedValue;
                        description = ((DataRowView)cbbIo111Selector.SelectedItem).Row["display"].ToString();

                    }
                    else if (cbbKeySelector.SelectedItem != null && cbbKeySelector.Enabled)
                    {
                        // The key enum is stored as its int value;
                        // LoadInputControlValuesFromCurrentRow casts it back to a key.
                        id = (int)cbbKeySelector.SelectedItem;
                    }

                    string arguments = tbValue.Text;
                    // New steps go through the manager, which builds the row itself; changes write
                    // the columns by index below.
                    if (dr == null)
                    {
                        // append step to existing steps
                        mTestManager.AppendStep(ref dtTestSteps, action, description, id, arguments, timeout);
                    }
                    else
                    {
                        // ... or update selected step
                        dr[1] = action;
                        // Column 2 is the description text shown under "Arguments", rebuilt by the
                        // manager from the action, name, arguments and id.
                        dr[2] = mTestManager.GetDescription(action, description, arguments, id);
                        dr[5] = id;
                        dr[4] = arguments;
                        dr[6] = timeout;
                        // Resets getValue to the column's default so a value from an earlier run
                        // is not shown for the changed step.
                        dr[7] = "n/a";
                    }
                }
                else
                {
                    MessageBox.Show("Select an action before adding the test step. ");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to add/change test step. " + e.Message);
            }
        }

        /// <summary>
        /// Deletes selected rows, or the focused row if none are selected; AllowDelete on the view
        /// is opened only for this and closed again in finally.
        /// </summary>
        private void DeleteSelectedRows()
        {
            try
            {
                ArrayList indexes = new ArrayList();
                // Indexes are collected from the end, so deleting higher rows first keeps the
                // lower indexes pointing at the same rows.
                for (int i = dvTest.Count-1; i >= 0; i--)
                {
                    if (dgTest.IsSelected(i))
                    {
                        indexes.Add(i);
                    }
                }

                // Without a multi-row selection the focused row is used; with nothing focused a
                // hint is shown.
                if (indexes.Count == 0 && dgTest.CurrentRowIndex >= 0)
                {
                    // no multiselect - just one focused row
                    indexes.Add(dgTest.CurrentRowIndex);
                }

                if (indexes.Count > 0)
                {
                    // The view is created with AllowDelete false, so Delete through it would
                    // otherwise fail.
                    dvTest.AllowDelete = true;

                    // Each delete raises ListChanged, which renumbers the remaining rows without
                    // changing their order in the view.
                    foreach (int index in indexes)
                    {
                        try
                        {
                            dvTest[index].Delete();
                        }
                        catch (NullReferenceException)
                        {
                            // don't care - possibly it just means we already deleted this in the "dvTest_ListChanged" event
                        }
                    }

                    // Clears mDragDrop's history once rows are gone.
                    mDragDrop.ClearDragDropHistory();
                }
                else
                {
                    MessageBox.Show("Select a row to remove first.");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to remove test step. " + e.Message);
            }
            finally
            {
                // Runs on success and on failure, so the view is back to refusing deletes.
                dvTest.AllowDelete = false;
            }
        }

        /// <summary>
        /// Restores the "no asc" sort and then numbers the rows 1 to n in view order.
        /// </summary>
        private void ResetStepNumbers()
        {
            // make sure table sorting is resetted to "step no" (clicking another column will have mixed up the sorting unintentionally)
            dvTest.Sort = "no asc";

            // Each row gets the next number in view order; for example numbers 1, 3, 4 become 1,
            // 2, 3, keeping the order of the view.
            int stepNo = 1;
            foreach (DataRowView row in dvTest)
            {
                // Column 0 is "no"; writing it raises ListChanged for each row, which marks the
                // script changed.
                row.Row[0] = stepNo++;
            }
        }

        #region Drag n drop rows
        /// <summary>
        /// Mouse handlers pass grid coordinates derived from the screen mouse position to the
        /// drag-drop helper.
        /// </summary>
        private void dgTest_MouseDown(object sender, MouseEventArgs e)
        {
            Point pos = dgTest.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            mDragDrop.MouseDownInGrid(pos, e);
        }

        private void dgTest_MouseMove(object sender, MouseEventArgs e)
        {
            Point pos = dgTest.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            mDragDrop.MouseMoveInGrid(pos, e);
        }

        /// <summary>
        /// Lets the helper set the drag effect while dragging over the grid.
        /// </summary>
        private void dgTest_DragOver(object sender, DragEventArgs e)
        {
            mDragDrop.DragOverInGrid(e);
        }

        /// <summary>
        /// DragEventArgs coordinates are in screen space, so the current mouse position is
        /// converted to grid coordinates before the drop is handled.
        /// </summary>
        private void dgTest_DragDrop(object sender, DragEventArgs e)
        {
            Point pos = dgTest.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            mDragDrop.DragDropInGrid(pos, e);
        }
        #endregion
    }
}
