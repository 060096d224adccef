/*
 * Provides a developer window that drives an external viewer through PCMRDLL. From it a user can
 * load displays, pick a language, write and read datapoint values and quality, take screen dumps,
 * run dump or export scripts, reload a folder of .bin files and run a text conversion test. Two
 * thread-pool timers start stopped and are armed by the interval spinners. Each tick queues work
 * that returns to the UI thread and presses the same "Get values" or "Set value" buttons a user
 * would, so timed and manual actions share one path. Load restores settings and starts the viewer,
 * Closing saves settings and hides the form, and Dispose stops the timers and the viewer.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using display_viewer.com;
using display_viewer.util;

namespace display_viewer.display
{
    public class frmDev : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox_load_display;
        private System.Windows.Forms.Button button_load_display;
        private System.Windows.Forms.Button button_display_id;
        private System.Windows.Forms.TextBox textBox_display_id;
        private System.Windows.Forms.Button btnScreenDump;
        private System.Windows.Forms.Button btnDumpDev;
        private System.Windows.Forms.Button btnSetLanguage;
        private System.Windows.Forms.ComboBox cbbLanguages;
        private System.Windows.Forms.TextBox tbSubjectId1;
        private System.Windows.Forms.Button btnSetSubjectValue1;
        private System.Windows.Forms.TextBox tbSubjectValue1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbSubjectValue2;
        private System.Windows.Forms.TextBox tbSubjectId2;
        private System.Windows.Forms.TextBox tbSubjectId3;
        private System.Windows.Forms.TextBox tbSubjectValue3;
        private System.Windows.Forms.TextBox tbSubjectId4;
        private System.Windows.Forms.TextBox tbSubjectValue4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnSetSubjectValue2;
        private System.Windows.Forms.Button btnSetSubjectValue3;
        private System.Windows.Forms.Button btnSetSubjectValue4;
        private System.Windows.Forms.TextBox tbSubjectId5;
        private System.Windows.Forms.TextBox tbSubjectValue5;
        private System.Windows.Forms.Button btnSetSubjectValue5;
        private System.Windows.Forms.TextBox tbSubjectId6;
        private System.Windows.Forms.TextBox tbSubjectValue6;
        private System.Windows.Forms.Button btnSetSubjectValue6;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnPollNow;
        private System.Windows.Forms.NumericUpDown nudPollInterval;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbPoll1;
        private System.Windows.Forms.CheckBox cbPoll2;
        private System.Windows.Forms.CheckBox cbPoll3;
        private System.Windows.Forms.CheckBox cbPoll4;
        private System.Windows.Forms.CheckBox cbPoll5;
        private System.Windows.Forms.CheckBox cbPoll6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbComment1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbComment2;
        private System.Windows.Forms.TextBox tbComment4;
        private System.Windows.Forms.TextBox tbComment3;
        private System.Windows.Forms.TextBox tbComment6;
        private System.Windows.Forms.TextBox tbComment5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbInc1;
        private System.Windows.Forms.NumericUpDown nudIncInterval;
        private System.Windows.Forms.TextBox tbInc2;
        private System.Windows.Forms.TextBox tbInc4;
        private System.Windows.Forms.TextBox tbInc3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbConfigFolder;
        private System.Windows.Forms.Button btnLocate;
        private System.Windows.Forms.Button btnLoadConfig;
        private System.Windows.Forms.Button btnDumpByScript;
        private System.Windows.Forms.TabPage tabPageDatapoints;
        private System.Windows.Forms.TabPage tabPageAlarms;
        private System.Windows.Forms.TabPage tabPageConfig;
        private AlarmSelector alarmSelector1;
        private System.Windows.Forms.TabPage tabPageIo111;
        private Io111Values io111values1;
        private System.Windows.Forms.GroupBox gbQuality;
        private System.Windows.Forms.RadioButton rbNeverAvailable;
        private System.Windows.Forms.RadioButton rbNotAvailable;
        private System.Windows.Forms.RadioButton rbAvailable;
        private System.Windows.Forms.Button btnSetSubjectQuality;
        private System.Windows.Forms.TextBox tbQSubjectId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPageIo;
        private IoValues ioValues1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnGSM338test;
        private System.Windows.Forms.Button btnLocateUtf8File;
        private System.Windows.Forms.TextBox tbUtf8File;
        /// <summary>
        /// Fires PollSubjects every nudPollInterval seconds once armed; created stopped in the
        /// constructor and armed or stopped only by nudPollInterval_ValueChanged.
        /// </summary>
        private System.Threading.Timer mTimerGet;
        /// <summary>
        /// Fires IncSubjects every nudIncInterval seconds; stays stopped until nudIncInterval's
        /// value changes to a non-zero number.
        /// </summary>
        private System.Threading.Timer mTimerInc;
        /// <summary>
        /// Created in frmDev_Load, so btnLocate_Click relies on Load having run first.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog mDlgBrowseFolder;
        /// <summary>
        /// One dialog is shared by the script picker and the UTF-8 file picker, so each handler
        /// sets its own Title, Filter and file name before showing it.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog mDlgBrowseFile;
        private System.Windows.Forms.TabPage tabPageGSM338;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnExportRelations;
        private System.Windows.Forms.TabPage tabPageTest;
        private AutomatedTest automatedTest1;
        private System.Windows.Forms.TabControl silver;
        /// <summary>
        /// Full path of the last script chosen in btnDumpByScript_Click, used to preselect it the
        /// next time; empty until a script is picked.
        /// </summary>
        private string mPreviousScript = "";

        public frmDev()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Both timers are built with Timeout.Infinite due time and period so no callback can
            // run before the form and its controls exist.
            mTimerGet = new System.Threading.Timer(new TimerCallback(PollSubjects), null, Timeout.Infinite, Timeout.Infinite);
            mTimerInc = new System.Threading.Timer(new TimerCallback(IncSubjects), null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The timers are disposed before the viewer is stopped, so no new tick can queue a
            // poll or increment after that point.
            mTimerGet.Dispose();
            mTimerInc.Dispose();
            if( disposing )
            {
                // Only on explicit disposal is the viewer stopped and the designer container
                // released.
                PCMRDLL.StopViewer();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDev));
            this.button_display_id = new System.Windows.Forms.Button();
            this.textBox_display_id = new System.Windows.Forms.TextBox();
            this.button_load_display = new System.Windows.Forms.Button();
            this.textBox_load_display = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnScreenDump = new System.Windows.Forms.Button();
            this.btnDumpDev = new System.Windows.Forms.Button();
            this.btnExportRelations = new System.Windows.Forms.Button();
            this.btnSetLanguage = new System.Windows.Forms.Button();
            this.cbbLanguages = new System.Windows.Forms.ComboBox();
            this.tbSubjectId1 = new System.Windows.Forms.TextBox();
            this.btnSetSubjectValue1 = new System.Windows.Forms.Button();
            this.tbSubjectValue1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSetSubjectValue2 = new System.Windows.Forms.Button();
            this.tbSubjectValue2 = new System.Windows.Forms.TextBox();
            this.tbSubjectId2 = new System.Windows.Forms.TextBox();
            this.tbSubjectId3 = new System.Windows.Forms.TextBox();
            this.tbSubjectValue3 = new System.Windows.Forms.TextBox();
            this.btnSetSubjectValue3 = new System.Windows.Forms.Button();
            this.tbSubjectId4 = new System.Windows.Forms.TextBox();
            this.tbSubjectValue4 = new System.Windows.Forms.TextBox();
            this.btnSetSubjectValue4 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.tbSubjectId5 = new System.Windows.Forms.TextBox();
            this.tbSubjectValue5 = new System.Windows.Forms.TextBox();
            this.btnSetSubjectValue5 = new System.Windows.Forms.Button();
            this.tbSubjectId6 = new System.Windows.Forms.TextBox();
            this.tbSubjectValue6 = new System.Windows.Forms.TextBox();
            this.btnSetSubjectValue6 = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.btnPollNow = new System.Windows.Forms.Button();
            this.nudPollInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbPoll1 = new System.Windows.Forms.CheckBox();
            this.cbPoll2 = new System.Windows.Forms.CheckBox();
            this.cbPoll3 = new System.Windows.Forms.CheckBox();
            this.cbPoll4 = new System.Windows.Forms.CheckBox();
            this.cbPoll5 = new System.Windows.Forms.CheckBox();
            this.cbPoll6 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbQuality = new System.Windows.Forms.GroupBox();
            this.rbNeverAvailable = new System.Windows.Forms.RadioButton();
            this.rbNotAvailable = new System.Windows.Forms.RadioButton();
            this.rbAvailable = new System.Windows.Forms.RadioButton();
            this.btnSetSubjectQuality = new System.Windows.Forms.Button();
            this.tbQSubjectId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbInc4 = new System.Windows.Forms.TextBox();
            this.tbInc3 = new System.Windows.Forms.TextBox();
            this.tbInc2 = new System.Windows.Forms.TextBox();
            this.tbInc1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudIncInterval = new System.Windows.Forms.NumericUpDown();
            this.tbComment6 = new System.Windows.Forms.TextBox();
            this.tbComment5 = new System.Windows.Forms.TextBox();
            this.tbComment4 = new System.Windows.Forms.TextBox();
            this.tbComment3 = new System.Windows.Forms.TextBox();
            this.tbComment2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbComment1 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbConfigFolder = new System.Windows.Forms.TextBox();
            this.btnLocate = new System.Windows.Forms.Button();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.btnDumpByScript = new System.Windows.Forms.Button();
            this.silver = new System.Windows.Forms.TabControl();
            this.tabPageDatapoints = new System.Windows.Forms.TabPage();
            this.tabPageIo = new System.Windows.Forms.TabPage();
            this.ioValues1 = new display_viewer.display.IoValues();
            this.tabPageIo111 = new System.Windows.Forms.TabPage();
            this.io111values1 = new display_viewer.display.Io111Values();
            this.tabPageAlarms = new System.Windows.Forms.TabPage();
            this.alarmSelector1 = new display_viewer.display.AlarmSelector();
            this.tabPageConfig = new System.Windows.Forms.TabPage();
            this.tabPageGSM338 = new System.Windows.Forms.TabPage();
            this.btnGSM338test = new System.Windows.Forms.Button();
            this.btnLocateUtf8File = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tbUtf8File = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageTest = new System.Windows.Forms.TabPage();
            this.automatedTest1 = new display_viewer.display.AutomatedTest();
            ((System.ComponentModel.ISupportInitialize)(this.nudPollInterval)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gbQuality.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudIncInterval)).BeginInit();
            this.silver.SuspendLayout();
            this.tabPageDatapoints.SuspendLayout();
            this.tabPageIo.SuspendLayout();
            this.tabPageIo111.SuspendLayout();
            this.tabPageAlarms.SuspendLayout();
            this.tabPageConfig.SuspendLayout();
            this.tabPageGSM338.SuspendLayout();
            this.tabPageTest.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_display_id
            // 
            this.button_display_id.BackColor = System.Drawing.SystemColors.Control;
            this.button_display_id.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_display_id.Location = new System.Drawing.Point(224, 16);
            this.button_display_id.Name = "button_display_id";
            this.button_display_id.Size = new System.Drawing.Size(64, 23);
            this.button_display_id.TabIndex = 3;
            this.button_display_id.Text = "Load ";
            this.button_display_id.Click += new System.EventHandler(this.button_display_id_Click);
            // 
            // textBox_display_id
            // 
            this.textBox_display_id.Location = new System.Drawing.Point(88, 16);
            this.textBox_display_id.Name = "textBox_display_id";
            this.textBox_display_id.Size = new System.Drawing.Size(48, 20);
            this.textBox_display_id.TabIndex = 1;
            this.textBox_display_id.Text = "";
            this.textBox_display_id.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_display_id_KeyUp);
            // 
            // button_load_display
            // 
            this.button_load_display.BackColor = System.Drawing.SystemColors.Control;
            this.button_load_display.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_load_display.Location = new System.Drawing.Point(224, 48);
            this.button_load_display.Name = "button_load_display";
            this.button_load_display.Size = new System.Drawing.Size(64, 23);
            this.button_load_display.TabIndex = 7;
            this.button_load_display.Text = "Load";
            this.button_load_display.Click += new System.EventHandler(this.button_load_display_Click);
            // 
            // textBox_load_display
            // 
            this.textBox_load_display.Location = new System.Drawing.Point(88, 48);
            this.textBox_load_display.Name = "textBox_load_display";
            this.textBox_load_display.Size = new System.Drawing.Size(64, 20);
            this.textBox_load_display.TabIndex = 5;
            this.textBox_load_display.Text = "";
            this.textBox_load_display.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_load_display_KeyUp);
            // 
            // btnScreenDump
            // 
            this.btnScreenDump.BackColor = System.Drawing.SystemColors.Control;
            this.btnScreenDump.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnScreenDump.Location = new System.Drawing.Point(328, 8);
            this.btnScreenDump.Name = "btnScreenDump";
            this.btnScreenDump.Size = new System.Drawing.Size(128, 24);
            this.btnScreenDump.TabIndex = 13;
            this.btnScreenDump.Text = "Single screendump ";
            this.toolTip.SetToolTip(this.btnScreenDump, "Dumps the currently displayed CU 361 display to the working directory of DisplayV" +
        "iewer.exe");
            this.btnScreenDump.Click += new System.EventHandler(this.btnScreenDump_Click);
            // 
            // btnDumpDev
            // 
            this.btnDumpDev.BackColor = System.Drawing.SystemColors.Control;
            this.btnDumpDev.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDumpDev.Location = new System.Drawing.Point(328, 32);
            this.btnDumpDev.Name = "btnDumpDev";
            this.btnDumpDev.Size = new System.Drawing.Size(128, 24);
            this.btnDumpDev.TabIndex = 14;
            this.btnDumpDev.Text = "Multiple screendumps";
            this.toolTip.SetToolTip(this.btnDumpDev, "Dumps all displays of current language (or all languages), using the current conf" +
        "iguration.");
            this.btnDumpDev.Click += new System.EventHandler(this.btnDumpDev_Click);
            // 
            // btnExportRelations
            // 
            this.btnExportRelations.BackColor = System.Drawing.SystemColors.Control;
            this.btnExportRelations.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExportRelations.Location = new System.Drawing.Point(328, 56);
            this.btnExportRelations.Name = "btnExportRelations";
            this.btnExportRelations.Size = new System.Drawing.Size(128, 24);
            this.btnExportRelations.TabIndex = 19;
            this.btnExportRelations.Text = "Export relations";
            this.toolTip.SetToolTip(this.btnExportRelations, "Script-based export of string-display relations to csv-file used by Cu361Texts.xl" +
        "s");
            this.btnExportRelations.Click += new System.EventHandler(this.btnDumpByScript_Click);
            // 
            // btnSetLanguage
            // 
            this.btnSetLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetLanguage.Location = new System.Drawing.Point(224, 80);
            this.btnSetLanguage.Name = "btnSetLanguage";
            this.btnSetLanguage.Size = new System.Drawing.Size(64, 23);
            this.btnSetLanguage.TabIndex = 10;
            this.btnSetLanguage.Text = "Select";
            this.btnSetLanguage.Click += new System.EventHandler(this.btnSetLanguage_Click);
            // 
            // cbbLanguages
            // 
            this.cbbLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbLanguages.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbbLanguages.Items.AddRange(new object[] {
            "-1, All languages",
            "0, developer",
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
            this.cbbLanguages.Location = new System.Drawing.Point(88, 80);
            this.cbbLanguages.Name = "cbbLanguages";
            this.cbbLanguages.Size = new System.Drawing.Size(112, 20);
            this.cbbLanguages.TabIndex = 9;
            this.cbbLanguages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbLanguages_KeyPress);
            // 
            // tbSubjectId1
            // 
            this.tbSubjectId1.Location = new System.Drawing.Point(136, 32);
            this.tbSubjectId1.Name = "tbSubjectId1";
            this.tbSubjectId1.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId1.TabIndex = 1;
            this.tbSubjectId1.Text = "";
            this.tbSubjectId1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId1_KeyUp);
            // 
            // btnSetSubjectValue1
            // 
            this.btnSetSubjectValue1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue1.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue1.Location = new System.Drawing.Point(296, 32);
            this.btnSetSubjectValue1.Name = "btnSetSubjectValue1";
            this.btnSetSubjectValue1.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue1.TabIndex = 3;
            this.btnSetSubjectValue1.Text = "Set value";
            this.btnSetSubjectValue1.Click += new System.EventHandler(this.btnSetSubjectValue_Click);
            // 
            // tbSubjectValue1
            // 
            this.tbSubjectValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue1.Location = new System.Drawing.Point(192, 32);
            this.tbSubjectValue1.Name = "tbSubjectValue1";
            this.tbSubjectValue1.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue1.TabIndex = 2;
            this.tbSubjectValue1.Text = "";
            this.tbSubjectValue1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue1_KeyUp);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(152, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 16);
            this.label5.TabIndex = 6;
            this.label5.Text = "(e.g.: 2.1.3)";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(136, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 2;
            this.label6.Text = "(e.g.: 17)";
            // 
            // btnSetSubjectValue2
            // 
            this.btnSetSubjectValue2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue2.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue2.Location = new System.Drawing.Point(296, 64);
            this.btnSetSubjectValue2.Name = "btnSetSubjectValue2";
            this.btnSetSubjectValue2.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue2.TabIndex = 8;
            this.btnSetSubjectValue2.Text = "Set value";
            this.btnSetSubjectValue2.Click += new System.EventHandler(this.btnSetSubjectValue2_Click);
            // 
            // tbSubjectValue2
            // 
            this.tbSubjectValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue2.Location = new System.Drawing.Point(192, 64);
            this.tbSubjectValue2.Name = "tbSubjectValue2";
            this.tbSubjectValue2.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue2.TabIndex = 7;
            this.tbSubjectValue2.Text = "";
            this.tbSubjectValue2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue2_KeyUp);
            // 
            // tbSubjectId2
            // 
            this.tbSubjectId2.Location = new System.Drawing.Point(136, 64);
            this.tbSubjectId2.Name = "tbSubjectId2";
            this.tbSubjectId2.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId2.TabIndex = 6;
            this.tbSubjectId2.Text = "";
            this.tbSubjectId2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId2_KeyUp);
            // 
            // tbSubjectId3
            // 
            this.tbSubjectId3.Location = new System.Drawing.Point(136, 96);
            this.tbSubjectId3.Name = "tbSubjectId3";
            this.tbSubjectId3.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId3.TabIndex = 10;
            this.tbSubjectId3.Text = "";
            this.tbSubjectId3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId3_KeyUp);
            // 
            // tbSubjectValue3
            // 
            this.tbSubjectValue3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue3.Location = new System.Drawing.Point(192, 96);
            this.tbSubjectValue3.Name = "tbSubjectValue3";
            this.tbSubjectValue3.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue3.TabIndex = 11;
            this.tbSubjectValue3.Text = "";
            this.tbSubjectValue3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue3_KeyUp);
            // 
            // btnSetSubjectValue3
            // 
            this.btnSetSubjectValue3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue3.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue3.Location = new System.Drawing.Point(296, 96);
            this.btnSetSubjectValue3.Name = "btnSetSubjectValue3";
            this.btnSetSubjectValue3.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue3.TabIndex = 12;
            this.btnSetSubjectValue3.Text = "Set value";
            this.btnSetSubjectValue3.Click += new System.EventHandler(this.btnSetSubjectValue3_Click);
            // 
            // tbSubjectId4
            // 
            this.tbSubjectId4.Location = new System.Drawing.Point(136, 128);
            this.tbSubjectId4.Name = "tbSubjectId4";
            this.tbSubjectId4.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId4.TabIndex = 14;
            this.tbSubjectId4.Text = "";
            this.tbSubjectId4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId4_KeyUp);
            // 
            // tbSubjectValue4
            // 
            this.tbSubjectValue4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue4.Location = new System.Drawing.Point(192, 128);
            this.tbSubjectValue4.Name = "tbSubjectValue4";
            this.tbSubjectValue4.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue4.TabIndex = 15;
            this.tbSubjectValue4.Text = "";
            this.tbSubjectValue4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue4_KeyUp);
            // 
            // btnSetSubjectValue4
            // 
            this.btnSetSubjectValue4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue4.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue4.Location = new System.Drawing.Point(296, 128);
            this.btnSetSubjectValue4.Name = "btnSetSubjectValue4";
            this.btnSetSubjectValue4.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue4.TabIndex = 16;
            this.btnSetSubjectValue4.Text = "Set value";
            this.btnSetSubjectValue4.Click += new System.EventHandler(this.btnSetSubjectValue4_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(136, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 16);
            this.label10.TabIndex = 0;
            this.label10.Text = "Id               Value";
            // 
            // tbSubjectId5
            // 
            this.tbSubjectId5.Location = new System.Drawing.Point(136, 160);
            this.tbSubjectId5.Name = "tbSubjectId5";
            this.tbSubjectId5.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId5.TabIndex = 18;
            this.tbSubjectId5.Text = "";
            this.tbSubjectId5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId5_KeyUp);
            // 
            // tbSubjectValue5
            // 
            this.tbSubjectValue5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue5.Location = new System.Drawing.Point(192, 160);
            this.tbSubjectValue5.Name = "tbSubjectValue5";
            this.tbSubjectValue5.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue5.TabIndex = 19;
            this.tbSubjectValue5.Text = "";
            this.tbSubjectValue5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue5_KeyUp);
            // 
            // btnSetSubjectValue5
            // 
            this.btnSetSubjectValue5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue5.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue5.Location = new System.Drawing.Point(296, 160);
            this.btnSetSubjectValue5.Name = "btnSetSubjectValue5";
            this.btnSetSubjectValue5.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue5.TabIndex = 20;
            this.btnSetSubjectValue5.Text = "Set value";
            this.btnSetSubjectValue5.Click += new System.EventHandler(this.btnSetSubjectValue5_Click);
            // 
            // tbSubjectId6
            // 
            this.tbSubjectId6.Location = new System.Drawing.Point(136, 192);
            this.tbSubjectId6.Name = "tbSubjectId6";
            this.tbSubjectId6.Size = new System.Drawing.Size(40, 20);
            this.tbSubjectId6.TabIndex = 22;
            this.tbSubjectId6.Text = "";
            this.tbSubjectId6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectId6_KeyUp);
            // 
            // tbSubjectValue6
            // 
            this.tbSubjectValue6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSubjectValue6.Location = new System.Drawing.Point(192, 192);
            this.tbSubjectValue6.Name = "tbSubjectValue6";
            this.tbSubjectValue6.Size = new System.Drawing.Size(96, 20);
            this.tbSubjectValue6.TabIndex = 23;
            this.tbSubjectValue6.Text = "";
            this.tbSubjectValue6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSubjectValue6_KeyUp);
            // 
            // btnSetSubjectValue6
            // 
            this.btnSetSubjectValue6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSubjectValue6.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectValue6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectValue6.Location = new System.Drawing.Point(296, 192);
            this.btnSetSubjectValue6.Name = "btnSetSubjectValue6";
            this.btnSetSubjectValue6.Size = new System.Drawing.Size(64, 23);
            this.btnSetSubjectValue6.TabIndex = 24;
            this.btnSetSubjectValue6.Text = "Set value";
            this.btnSetSubjectValue6.Click += new System.EventHandler(this.btnSetSubjectValue6_Click);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 80);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 16);
            this.label21.TabIndex = 8;
            this.label21.Text = "Language";
            // 
            // label71
            // 
            this.label71.Location = new System.Drawing.Point(8, 48);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(72, 16);
            this.label71.TabIndex = 4;
            this.label71.Text = "Display no.";
            // 
            // label81
            // 
            this.label81.Location = new System.Drawing.Point(8, 16);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(72, 16);
            this.label81.TabIndex = 0;
            this.label81.Text = "Display ID";
            // 
            // btnPollNow
            // 
            this.btnPollNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPollNow.BackColor = System.Drawing.SystemColors.Control;
            this.btnPollNow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPollNow.Location = new System.Drawing.Point(384, 232);
            this.btnPollNow.Name = "btnPollNow";
            this.btnPollNow.Size = new System.Drawing.Size(72, 23);
            this.btnPollNow.TabIndex = 28;
            this.btnPollNow.Text = "Get values";
            this.btnPollNow.Click += new System.EventHandler(this.btnPollNow_Click);
            // 
            // nudPollInterval
            // 
            this.nudPollInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudPollInterval.Location = new System.Drawing.Point(304, 232);
            this.nudPollInterval.Maximum = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudPollInterval.Name = "nudPollInterval";
            this.nudPollInterval.Size = new System.Drawing.Size(56, 20);
            this.nudPollInterval.TabIndex = 27;
            this.nudPollInterval.ValueChanged += new System.EventHandler(this.nudPollInterval_ValueChanged);
            this.nudPollInterval.Leave += new System.EventHandler(this.nudPollInterval_Leave);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(192, 232);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 26;
            this.label1.Text = "Auto-Get Interval (s)";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(360, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Increment     Get";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbPoll1
            // 
            this.cbPoll1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll1.Location = new System.Drawing.Point(424, 32);
            this.cbPoll1.Name = "cbPoll1";
            this.cbPoll1.Size = new System.Drawing.Size(24, 24);
            this.cbPoll1.TabIndex = 5;
            // 
            // cbPoll2
            // 
            this.cbPoll2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll2.Location = new System.Drawing.Point(424, 64);
            this.cbPoll2.Name = "cbPoll2";
            this.cbPoll2.Size = new System.Drawing.Size(19, 24);
            this.cbPoll2.TabIndex = 9;
            // 
            // cbPoll3
            // 
            this.cbPoll3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll3.Location = new System.Drawing.Point(424, 96);
            this.cbPoll3.Name = "cbPoll3";
            this.cbPoll3.Size = new System.Drawing.Size(24, 24);
            this.cbPoll3.TabIndex = 13;
            // 
            // cbPoll4
            // 
            this.cbPoll4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll4.Location = new System.Drawing.Point(424, 128);
            this.cbPoll4.Name = "cbPoll4";
            this.cbPoll4.Size = new System.Drawing.Size(19, 24);
            this.cbPoll4.TabIndex = 17;
            // 
            // cbPoll5
            // 
            this.cbPoll5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll5.Location = new System.Drawing.Point(424, 160);
            this.cbPoll5.Name = "cbPoll5";
            this.cbPoll5.Size = new System.Drawing.Size(24, 24);
            this.cbPoll5.TabIndex = 21;
            // 
            // cbPoll6
            // 
            this.cbPoll6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPoll6.Location = new System.Drawing.Point(424, 192);
            this.cbPoll6.Name = "cbPoll6";
            this.cbPoll6.Size = new System.Drawing.Size(19, 24);
            this.cbPoll6.TabIndex = 25;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.groupBox1.Controls.Add(this.gbQuality);
            this.groupBox1.Controls.Add(this.tbInc4);
            this.groupBox1.Controls.Add(this.tbInc3);
            this.groupBox1.Controls.Add(this.tbInc2);
            this.groupBox1.Controls.Add(this.tbInc1);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.nudIncInterval);
            this.groupBox1.Controls.Add(this.tbComment6);
            this.groupBox1.Controls.Add(this.tbComment5);
            this.groupBox1.Controls.Add(this.tbComment4);
            this.groupBox1.Controls.Add(this.tbComment3);
            this.groupBox1.Controls.Add(this.tbComment2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbComment1);
            this.groupBox1.Controls.Add(this.cbPoll5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbPoll1);
            this.groupBox1.Controls.Add(this.cbPoll2);
            this.groupBox1.Controls.Add(this.cbPoll3);
            this.groupBox1.Controls.Add(this.cbPoll4);
            this.groupBox1.Controls.Add(this.tbSubjectId5);
            this.groupBox1.Controls.Add(this.cbPoll6);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbSubjectValue5);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue2);
            this.groupBox1.Controls.Add(this.tbSubjectValue2);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue5);
            this.groupBox1.Controls.Add(this.tbSubjectId6);
            this.groupBox1.Controls.Add(this.tbSubjectId2);
            this.groupBox1.Controls.Add(this.tbSubjectValue6);
            this.groupBox1.Controls.Add(this.tbSubjectId3);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue1);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue6);
            this.groupBox1.Controls.Add(this.tbSubjectValue3);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue3);
            this.groupBox1.Controls.Add(this.tbSubjectId4);
            this.groupBox1.Controls.Add(this.tbSubjectValue4);
            this.groupBox1.Controls.Add(this.tbSubjectId1);
            this.groupBox1.Controls.Add(this.btnSetSubjectValue4);
            this.groupBox1.Controls.Add(this.btnPollNow);
            this.groupBox1.Controls.Add(this.nudPollInterval);
            this.groupBox1.Controls.Add(this.tbSubjectValue1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 438);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datapoint values";
            // 
            // gbQuality
            // 
            this.gbQuality.Controls.Add(this.rbNeverAvailable);
            this.gbQuality.Controls.Add(this.rbNotAvailable);
            this.gbQuality.Controls.Add(this.rbAvailable);
            this.gbQuality.Controls.Add(this.btnSetSubjectQuality);
            this.gbQuality.Controls.Add(this.tbQSubjectId);
            this.gbQuality.Controls.Add(this.label4);
            this.gbQuality.Location = new System.Drawing.Point(8, 280);
            this.gbQuality.Name = "gbQuality";
            this.gbQuality.Size = new System.Drawing.Size(288, 88);
            this.gbQuality.TabIndex = 42;
            this.gbQuality.TabStop = false;
            this.gbQuality.Text = "Datapoint Quality";
            // 
            // rbNeverAvailable
            // 
            this.rbNeverAvailable.Checked = true;
            this.rbNeverAvailable.Location = new System.Drawing.Point(88, 64);
            this.rbNeverAvailable.Name = "rbNeverAvailable";
            this.rbNeverAvailable.Size = new System.Drawing.Size(108, 16);
            this.rbNeverAvailable.TabIndex = 4;
            this.rbNeverAvailable.TabStop = true;
            this.rbNeverAvailable.Text = "Never Available";
            // 
            // rbNotAvailable
            // 
            this.rbNotAvailable.Location = new System.Drawing.Point(88, 40);
            this.rbNotAvailable.Name = "rbNotAvailable";
            this.rbNotAvailable.Size = new System.Drawing.Size(108, 16);
            this.rbNotAvailable.TabIndex = 3;
            this.rbNotAvailable.Text = "Not Available";
            // 
            // rbAvailable
            // 
            this.rbAvailable.Location = new System.Drawing.Point(88, 16);
            this.rbAvailable.Name = "rbAvailable";
            this.rbAvailable.Size = new System.Drawing.Size(108, 16);
            this.rbAvailable.TabIndex = 2;
            this.rbAvailable.Text = "Available";
            // 
            // btnSetSubjectQuality
            // 
            this.btnSetSubjectQuality.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetSubjectQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetSubjectQuality.Location = new System.Drawing.Point(208, 56);
            this.btnSetSubjectQuality.Name = "btnSetSubjectQuality";
            this.btnSetSubjectQuality.Size = new System.Drawing.Size(72, 24);
            this.btnSetSubjectQuality.TabIndex = 5;
            this.btnSetSubjectQuality.Text = "Set quality";
            this.btnSetSubjectQuality.Click += new System.EventHandler(this.btnSetSubjectQuality_Click);
            // 
            // tbQSubjectId
            // 
            this.tbQSubjectId.Location = new System.Drawing.Point(16, 40);
            this.tbQSubjectId.Name = "tbQSubjectId";
            this.tbQSubjectId.Size = new System.Drawing.Size(40, 20);
            this.tbQSubjectId.TabIndex = 1;
            this.tbQSubjectId.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Id";
            // 
            // tbInc4
            // 
            this.tbInc4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInc4.Location = new System.Drawing.Point(368, 128);
            this.tbInc4.Name = "tbInc4";
            this.tbInc4.Size = new System.Drawing.Size(40, 20);
            this.tbInc4.TabIndex = 41;
            this.tbInc4.Text = "";
            // 
            // tbInc3
            // 
            this.tbInc3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInc3.Location = new System.Drawing.Point(368, 96);
            this.tbInc3.Name = "tbInc3";
            this.tbInc3.Size = new System.Drawing.Size(40, 20);
            this.tbInc3.TabIndex = 40;
            this.tbInc3.Text = "";
            // 
            // tbInc2
            // 
            this.tbInc2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInc2.Location = new System.Drawing.Point(368, 64);
            this.tbInc2.Name = "tbInc2";
            this.tbInc2.Size = new System.Drawing.Size(40, 20);
            this.tbInc2.TabIndex = 39;
            this.tbInc2.Text = "";
            // 
            // tbInc1
            // 
            this.tbInc1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInc1.Location = new System.Drawing.Point(368, 32);
            this.tbInc1.Name = "tbInc1";
            this.tbInc1.Size = new System.Drawing.Size(40, 20);
            this.tbInc1.TabIndex = 38;
            this.tbInc1.Text = "";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Location = new System.Drawing.Point(8, 232);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 16);
            this.label7.TabIndex = 36;
            this.label7.Text = "Auto-Inc Interval (s)";
            // 
            // nudIncInterval
            // 
            this.nudIncInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudIncInterval.Location = new System.Drawing.Point(120, 232);
            this.nudIncInterval.Maximum = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudIncInterval.Name = "nudIncInterval";
            this.nudIncInterval.Size = new System.Drawing.Size(56, 20);
            this.nudIncInterval.TabIndex = 37;
            this.nudIncInterval.ValueChanged += new System.EventHandler(this.nudIncInterval_ValueChanged);
            // 
            // tbComment6
            // 
            this.tbComment6.Location = new System.Drawing.Point(8, 192);
            this.tbComment6.Name = "tbComment6";
            this.tbComment6.Size = new System.Drawing.Size(120, 20);
            this.tbComment6.TabIndex = 35;
            this.tbComment6.Text = "";
            // 
            // tbComment5
            // 
            this.tbComment5.Location = new System.Drawing.Point(8, 160);
            this.tbComment5.Name = "tbComment5";
            this.tbComment5.Size = new System.Drawing.Size(120, 20);
            this.tbComment5.TabIndex = 34;
            this.tbComment5.Text = "";
            // 
            // tbComment4
            // 
            this.tbComment4.Location = new System.Drawing.Point(8, 128);
            this.tbComment4.Name = "tbComment4";
            this.tbComment4.Size = new System.Drawing.Size(120, 20);
            this.tbComment4.TabIndex = 33;
            this.tbComment4.Text = "";
            // 
            // tbComment3
            // 
            this.tbComment3.Location = new System.Drawing.Point(8, 96);
            this.tbComment3.Name = "tbComment3";
            this.tbComment3.Size = new System.Drawing.Size(120, 20);
            this.tbComment3.TabIndex = 32;
            this.tbComment3.Text = "";
            // 
            // tbComment2
            // 
            this.tbComment2.Location = new System.Drawing.Point(8, 64);
            this.tbComment2.Name = "tbComment2";
            this.tbComment2.Size = new System.Drawing.Size(120, 20);
            this.tbComment2.TabIndex = 31;
            this.tbComment2.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 30;
            this.label3.Text = "Comment";
            // 
            // tbComment1
            // 
            this.tbComment1.Location = new System.Drawing.Point(8, 32);
            this.tbComment1.Name = "tbComment1";
            this.tbComment1.Size = new System.Drawing.Size(120, 20);
            this.tbComment1.TabIndex = 29;
            this.tbComment1.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(24, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 8;
            this.label8.Text = "Config folder";
            // 
            // tbConfigFolder
            // 
            this.tbConfigFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.tbConfigFolder.Location = new System.Drawing.Point(24, 56);
            this.tbConfigFolder.Name = "tbConfigFolder";
            this.tbConfigFolder.Size = new System.Drawing.Size(384, 18);
            this.tbConfigFolder.TabIndex = 16;
            this.tbConfigFolder.Text = "";
            // 
            // btnLocate
            // 
            this.btnLocate.BackColor = System.Drawing.SystemColors.Control;
            this.btnLocate.Location = new System.Drawing.Point(424, 56);
            this.btnLocate.Name = "btnLocate";
            this.btnLocate.Size = new System.Drawing.Size(24, 24);
            this.btnLocate.TabIndex = 17;
            this.btnLocate.Text = "...";
            this.btnLocate.Click += new System.EventHandler(this.btnLocate_Click);
            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.BackColor = System.Drawing.SystemColors.Control;
            this.btnLoadConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLoadConfig.Location = new System.Drawing.Point(352, 96);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(96, 32);
            this.btnLoadConfig.TabIndex = 18;
            this.btnLoadConfig.Text = "Reload .bin files";
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // btnDumpByScript
            // 
            this.btnDumpByScript.BackColor = System.Drawing.SystemColors.Control;
            this.btnDumpByScript.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDumpByScript.Location = new System.Drawing.Point(328, 80);
            this.btnDumpByScript.Name = "btnDumpByScript";
            this.btnDumpByScript.Size = new System.Drawing.Size(128, 24);
            this.btnDumpByScript.TabIndex = 19;
            this.btnDumpByScript.Text = "Scripted screendumps";
            this.btnDumpByScript.Click += new System.EventHandler(this.btnDumpByScript_Click);
            // 
            // silver
            // 
            this.silver.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.silver.Controls.Add(this.tabPageDatapoints);
            this.silver.Controls.Add(this.tabPageIo);
            this.silver.Controls.Add(this.tabPageIo111);
            this.silver.Controls.Add(this.tabPageAlarms);
            this.silver.Controls.Add(this.tabPageConfig);
            this.silver.Controls.Add(this.tabPageGSM338);
            this.silver.Controls.Add(this.tabPageTest);
            this.silver.Location = new System.Drawing.Point(0, 112);
            this.silver.Name = "silver";
            this.silver.SelectedIndex = 0;
            this.silver.Size = new System.Drawing.Size(472, 464);
            this.silver.TabIndex = 20;
            // 
            // tabPageDatapoints
            // 
            this.tabPageDatapoints.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.tabPageDatapoints.Controls.Add(this.groupBox1);
            this.tabPageDatapoints.Location = new System.Drawing.Point(4, 22);
            this.tabPageDatapoints.Name = "tabPageDatapoints";
            this.tabPageDatapoints.Size = new System.Drawing.Size(464, 438);
            this.tabPageDatapoints.TabIndex = 0;
            this.tabPageDatapoints.Text = "DataPoints";
            // 
            // tabPageIo
            // 
            this.tabPageIo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.tabPageIo.Controls.Add(this.ioValues1);
            this.tabPageIo.Location = new System.Drawing.Point(4, 22);
            this.tabPageIo.Name = "tabPageIo";
            this.tabPageIo.Size = new System.Drawing.Size(464, 438);
            this.tabPageIo.TabIndex = 5;
            this.tabPageIo.Text = "I/O";
            // 
            // ioValues1
            // 
            this.ioValues1.Location = new System.Drawing.Point(8, 0);
            this.ioValues1.Name = "ioValues1";
            this.ioValues1.Size = new System.Drawing.Size(280, 456);
            this.ioValues1.TabIndex = 0;
            // 
            // tabPageIo111
            // 
            this.tabPageIo111.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.tabPageIo111.Controls.Add(this.io111values1);
            this.tabPageIo111.Location = new System.Drawing.Point(4, 22);
            this.tabPageIo111.Name = "tabPageIo111";
            this.tabPageIo111.Size = new System.Drawing.Size(464, 438);
            this.tabPageIo111.TabIndex = 4;
            this.tabPageIo111.Text = "IO 111";
            // 
            // io111values1
            // 
            this.io111values1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.io111values1.Location = new System.Drawing.Point(8, 8);
            this.io111values1.Name = "io111values1";
            this.io111values1.Size = new System.Drawing.Size(272, 432);
            this.io111values1.TabIndex = 0;
            // 
            // tabPageAlarms
            // 
            this.tabPageAlarms.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.tabPageAlarms.Controls.Add(this.alarmSelector1);
            this.tabPageAlarms.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarms.Name = "tabPageAlarms";
            this.tabPageAlarms.Size = new System.Drawing.Size(464, 438);
            this.tabPageAlarms.TabIndex = 1;
            this.tabPageAlarms.Text = "Alarms";
            // 
            // alarmSelector1
            // 
            this.alarmSelector1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.alarmSelector1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.alarmSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmSelector1.FileName = "AlarmSubjects.xml";
            this.alarmSelector1.Location = new System.Drawing.Point(0, 0);
            this.alarmSelector1.Name = "alarmSelector1";
            this.alarmSelector1.Size = new System.Drawing.Size(464, 438);
            this.alarmSelector1.TabIndex = 0;
            // 
            // tabPageConfig
            // 
            this.tabPageConfig.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.tabPageConfig.Controls.Add(this.btnLocate);
            this.tabPageConfig.Controls.Add(this.label8);
            this.tabPageConfig.Controls.Add(this.tbConfigFolder);
            this.tabPageConfig.Controls.Add(this.btnLoadConfig);
            this.tabPageConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfig.Name = "tabPageConfig";
            this.tabPageConfig.Size = new System.Drawing.Size(464, 438);
            this.tabPageConfig.TabIndex = 3;
            this.tabPageConfig.Text = ".bin-files";
            // 
            // tabPageGSM338
            // 
            this.tabPageGSM338.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.tabPageGSM338.Controls.Add(this.btnGSM338test);
            this.tabPageGSM338.Controls.Add(this.btnLocateUtf8File);
            this.tabPageGSM338.Controls.Add(this.label9);
            this.tabPageGSM338.Controls.Add(this.tbUtf8File);
            this.tabPageGSM338.Controls.Add(this.label11);
            this.tabPageGSM338.Location = new System.Drawing.Point(4, 22);
            this.tabPageGSM338.Name = "tabPageGSM338";
            this.tabPageGSM338.Size = new System.Drawing.Size(464, 438);
            this.tabPageGSM338.TabIndex = 6;
            this.tabPageGSM338.Text = "GSM3.38";
            // 
            // btnGSM338test
            // 
            this.btnGSM338test.BackColor = System.Drawing.SystemColors.Control;
            this.btnGSM338test.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGSM338test.Location = new System.Drawing.Point(352, 96);
            this.btnGSM338test.Name = "btnGSM338test";
            this.btnGSM338test.Size = new System.Drawing.Size(96, 32);
            this.btnGSM338test.TabIndex = 21;
            this.btnGSM338test.Text = "Start conversion";
            this.btnGSM338test.Click += new System.EventHandler(this.btnGSM338test_Click);
            // 
            // btnLocateUtf8File
            // 
            this.btnLocateUtf8File.BackColor = System.Drawing.SystemColors.Control;
            this.btnLocateUtf8File.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLocateUtf8File.Location = new System.Drawing.Point(424, 56);
            this.btnLocateUtf8File.Name = "btnLocateUtf8File";
            this.btnLocateUtf8File.Size = new System.Drawing.Size(24, 24);
            this.btnLocateUtf8File.TabIndex = 20;
            this.btnLocateUtf8File.Text = "...";
            this.btnLocateUtf8File.Click += new System.EventHandler(this.btnLocateUtf8File_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(24, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(280, 16);
            this.label9.TabIndex = 18;
            this.label9.Text = "Select a UTF8-encoded text file to convert";
            // 
            // tbUtf8File
            // 
            this.tbUtf8File.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.tbUtf8File.Location = new System.Drawing.Point(24, 56);
            this.tbUtf8File.Name = "tbUtf8File";
            this.tbUtf8File.Size = new System.Drawing.Size(384, 18);
            this.tbUtf8File.TabIndex = 19;
            this.tbUtf8File.Text = "";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(24, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(328, 144);
            this.label11.TabIndex = 18;
            this.label11.Text = "The convertion test consists of the following steps:\r\n1.)  If GSM 3.38 combabilit" +
                "y is detected, input file is saved in this encoding to a new file with file exte" +
                "nsion  \"_1_gsm338.txt\"\r\n\r\n2.)  If not, the input file is saved in UCS-2/ASCIIhex" +
                " encoding to a new file with file extension  \"_1_ucs-2.txt\"\r\n\r\n3.)  At last th" +
                "e converted file is converted back to UTF8 and saved to a new file with file ext" +
                "ension  \"_2_uft8.txt\"";
            // 
            // tabPageTest
            // 
            this.tabPageTest.Controls.Add(this.automatedTest1);
            this.tabPageTest.Location = new System.Drawing.Point(4, 22);
            this.tabPageTest.Name = "tabPageTest";
            this.tabPageTest.Size = new System.Drawing.Size(464, 438);
            this.tabPageTest.TabIndex = 7;
            this.tabPageTest.Text = "Automated Test";
            // 
            // automatedTest1
            // 
            this.automatedTest1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(90)), ((System.Byte)(81)), ((System.Byte)(90)));
            this.automatedTest1.BreakOnFailure = false;
            this.automatedTest1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.automatedTest1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automatedTest1.FactoryDbPath = "";
            this.automatedTest1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.automatedTest1.Location = new System.Drawing.Point(0, 0);
            this.automatedTest1.Name = "automatedTest1";
            this.automatedTest1.QuickTest = false;
            this.automatedTest1.SaveOnExit = false;
            this.automatedTest1.ScriptPath = "N/A";
            this.automatedTest1.Size = new System.Drawing.Size(464, 438);
            this.automatedTest1.TabIndex = 0;
            // 
            // frmDev
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(48)), ((System.Byte)(49)));
            this.ClientSize = new System.Drawing.Size(472, 576);
            this.Controls.Add(this.silver);
            this.Controls.Add(this.btnDumpByScript);
            this.Controls.Add(this.textBox_load_display);
            this.Controls.Add(this.textBox_display_id);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label71);
            this.Controls.Add(this.label81);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbbLanguages);
            this.Controls.Add(this.btnSetLanguage);
            this.Controls.Add(this.btnDumpDev);
            this.Controls.Add(this.btnScreenDump);
            this.Controls.Add(this.button_load_display);
            this.Controls.Add(this.button_display_id);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnExportRelations);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(650, 20);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(456, 500);
            this.Name = "frmDev";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CU361 Developer Tool";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDev_Closing);
            this.Load += new System.EventHandler(this.frmDev_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudPollInterval)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.gbQuality.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudIncInterval)).EndInit();
            this.silver.ResumeLayout(false);
            this.tabPageDatapoints.ResumeLayout(false);
            this.tabPageIo.ResumeLayout(false);
            this.tabPageIo111.ResumeLayout(false);
            this.tabPageAlarms.ResumeLayout(false);
            this.tabPageConfig.ResumeLayout(false);
            this.tabPageGSM338.ResumeLayout(false);
            this.tabPageTest.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        //
        //	Implementation
        //
        private int SelectedLanguageId
        {
            // Turns the combo entry into a number by taking the text before the first comma, so
            // "12, Russian" gives 12 and "-1, All languages" gives -1.
            get
            {
                try
                {
                    // Reading the property has a side effect: with nothing selected it selects
                    // index 0, which is "-1, All languages", so the first read returns -1.
                    if (cbbLanguages.SelectedIndex < 0)
                        cbbLanguages.SelectedIndex = 0;

                    string sel = cbbLanguages.SelectedItem.ToString();

                    // A comma at position 0 or no comma at all falls to the else branch and yields
                    // 0, as does any parse failure caught below.
                    if (sel.IndexOf(',') > 0)
                    {
                        sel = sel.Substring(0, sel.IndexOf(','));
                        return Int32.Parse(sel);
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Sends a datapoint value as text, not as a number; the id must parse as an Int32, and a
        /// bad id or any viewer error is only logged to the console. When the viewer isn't running,
        /// nothing is sent and nothing is logged.
        /// </summary>
        private void SetSubjectValue(string id, string val)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    Int32 i = Int32.Parse(id);
                    // With this encoder, GetBytes returns plain UTF-8 bytes and no byte-order
                    // mark, so "2.1.3" becomes 5 bytes.
                    System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true, false);
                    byte[] buffer = enc.GetBytes(val);
                    PCMRDLL.SetSubjectValue(i, buffer);
                }
            }
            catch(Exception e)
            {
                Console.Out.WriteLine("Failed to set subject value. " + e.Message);
            }
        }

        /// <summary>
        /// Lets GetSubjectValue re-invoke itself on the UI thread with the same id and text box.
        /// </summary>
        private delegate void GetSubjectDelegate(string id, TextBox tb);
		
		/// <summary>
		/// Reads a datapoint into a text box, first as a float and, when that yields -1, as a
		/// string.
		/// </summary>
		private void GetSubjectValue(string id, TextBox tb)
		{
			// Invoke blocks until the UI thread has run the call, so the text box is only touched
			// on its own thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new GetSubjectDelegate(GetSubjectValue), id, tb );
				return;
			}

            try
            {
                Int32 i = Int32.Parse(id);
				// The float is formatted with the current culture, and the comma is replaced so
				// that a culture with decimal commas shows 2,5 as "2.5".
				string str = PCMRDLL.GetSubjectValueAsFloat(i).ToString().Replace(',', '.');
                // A float reading of exactly -1 is taken as "no numeric value", and the value is
                // fetched again as a string.
                if(str.Equals("-1"))
                {
                    IntPtr val = PCMRDLL.GetSubjectValueAsString(i);
                    // The returned pointer is read as an ANSI string and then released with
                    // FreeBSTR, so the viewer must hand back memory that FreeBSTR can free.
                    tb.Text = Marshal.PtrToStringAnsi(val);
                    Marshal.FreeBSTR(val);
                }
                else
                {
						tb.Text = str;
                }
            }
            catch(Exception e)
            {
                Console.Out.WriteLine("Failed to get subject value. " + e.Message);
				// "?" marks a failed read, for example an id that isn't a whole number.
				tb.Text = "?";
            }
		}
		
		/// <summary>
		/// Runs on a timer thread and only hands the work to the pool when a worker thread is free;
		/// when none is, that tick is skipped.
		/// </summary>
		private void PollSubjects(object arg)
		{
			int workers, io;
			ThreadPool.GetAvailableThreads(out workers, out io);
			if(workers > 0)
				ThreadPool.QueueUserWorkItem(PollThread);         
		}

		/// <summary>
		/// Polling is skipped while the form is hidden, which is its state after the user closes
		/// it, because Closing hides instead of closing.
		/// </summary>
		private void PollThread(object obj)
		{
			try
			{
			    if (this.btnPollNow.Created && this.Visible)
			    {
					// PerformClick is marshalled to the button's thread so btnPollNow_Click, and
					// through it GetSubjectValue, runs on the UI thread.
					if (btnPollNow.InvokeRequired)
          				btnPollNow.Invoke(new SimpleDelegate(btnPollNow.PerformClick));
					else
						btnPollNow.PerformClick();
			    }
			}
			catch(Exception){}
		}
	
		/// <summary>
		/// Parameterless callback used to marshal PerformClick and AutoIncrementSubjectValues onto
		/// the UI thread.
		/// </summary>
		private delegate void SimpleDelegate();
        /// <summary>
        /// Mirrors PollSubjects for the increment timer: queues IncThread only if the pool has a
        /// free worker.
        /// </summary>
        private void IncSubjects(object arg)
        {
            int workers, io;
            ThreadPool.GetAvailableThreads(out workers, out io);
            if (workers > 0)
                ThreadPool.QueueUserWorkItem(IncThread);
        }

        /// <summary>
        /// Runs the increment on the UI thread because it reads and writes text boxes and presses
        /// buttons.
        /// </summary>
        private void IncThread(object obj)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new SimpleDelegate(this.AutoIncrementSubjectValues));
                }
                catch (InvalidOperationException)
                {
                    // The form was disposed while this increment waited; there is nothing to do.
                }
                return;
            }
            this.AutoIncrementSubjectValues();
        }
        /// <summary>
        /// Only rows 1 to 4 have increment boxes, so rows 5 and 6 are never stepped automatically.
        /// </summary>
        private void AutoIncrementSubjectValues()
        {
            AutoIncrementSubjectValue(tbSubjectValue1, tbInc1,
                btnSetSubjectValue1);
            AutoIncrementSubjectValue(tbSubjectValue2, tbInc2,
                btnSetSubjectValue2);
            AutoIncrementSubjectValue(tbSubjectValue3, tbInc3,
                btnSetSubjectValue3);
            AutoIncrementSubjectValue(tbSubjectValue4, tbInc4,
                btnSetSubjectValue4);
        }
        /// <summary>
        /// Adds the increment to the value box and presses the row's "Set value" button so the new
        /// value reaches the viewer.
        /// </summary>
        private void AutoIncrementSubjectValue(System.Windows.Forms.TextBox tbVal,
            System.Windows.Forms.TextBox tbInc, System.Windows.Forms.Button btn)
        {
            try
            {
                // Skips the row when the increment is empty or exactly "0", or when the user is
                // typing in either box, so a timer tick never overwrites text being edited.
                if (tbInc.TextLength > 0 && !tbInc.Text.Equals("0") && !tbInc.Focused && !tbVal.Focused)
                {
                    // Both boxes are normalised to commas and then back to dots for invariant
                    // parsing, so an increment typed as "0.25" is left displayed as "0,25".
                    tbInc.Text = tbInc.Text.Replace(".", ",");
                    tbVal.Text = tbVal.Text.Replace(".", ",");
                    // Worked case: value "1.5" plus increment "0,25" gives 1.5 + 0.25 = 1.75,
                    // written back as "1.75"; a value that isn't a number throws and is logged
                    // below, and nothing is sent.
                    tbVal.Text = (Convert.ToDouble(tbVal.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo) + Convert.ToDouble(tbInc.Text.Replace(",", "."), System.Globalization.NumberFormatInfo.InvariantInfo)).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    tbVal.Text = tbVal.Text.Replace(",", ".");
                    btn.PerformClick();
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Failed to autoincrement subject value. " + ex.Message);
            }
        }

        /// <summary>
        /// Restores the window and control values saved under this form's name, then starts the
        /// viewer against this window's handle.
        /// </summary>
        private void frmDev_Load(object sender, System.EventArgs e)
        {
            DisplayUtil.LoadSizeAndLocation(this, this.Name);
            DisplayUtil.LoadControls(this.Controls, this.Name);

            // Calling the handler directly arms the poll timer from the restored spinner value
            // even if restoring didn't raise ValueChanged; the increment timer is not armed here.
            nudPollInterval_ValueChanged(null, null);

            try
            {
                PCMRDLL.StartViewer(this.Handle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Close passes through frmDev_Closing, which saves settings and hides the form
                // rather than destroying it.
                this.Close();
            }
			
			mDlgBrowseFolder = new System.Windows.Forms.FolderBrowserDialog();
			mDlgBrowseFile = new System.Windows.Forms.OpenFileDialog();
        }

        /// <summary>
        /// Cancelling the close keeps the form and its timers alive, so the window can be shown
        /// again; real teardown happens only in Dispose.
        /// </summary>
        private void frmDev_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DisplayUtil.SaveSizeAndLocation(this, this.Name);
            DisplayUtil.SaveControls(this.Controls, this.Name);
            // Saves the automated-test tab's changes alongside the window and control settings.
            automatedTest1.SaveChanges();
            this.Hide();
            e.Cancel = true;
        }

        private void button_load_display_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    // The display number is passed as the raw text, with no parsing in this
                    // method.
                    PCMRDLL.LoadDisplay(this.textBox_load_display.Text);
                }
            }
            catch(Exception ex)
            {
                Console.Out.WriteLine("Failed to load display. " + ex.Message);
            }
        }

        private void button_display_id_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    // A non-integer id throws here and is only logged; nothing is loaded.
                    int id = Int32.Parse(this.textBox_display_id.Text);
                    PCMRDLL.LoadDisplayId(id);
                }
            }
            catch(Exception ex)
            {
                Console.Out.WriteLine("Failed to load display. " + ex.Message);
            }
        }

        private void btnSetLanguage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The "All languages" entry (-1) is excluded because it only has meaning for
                // scripted dumps; the property is read twice, and the first read may select index
                // 0.
                if (PCMRDLL.IsViewerRunning && SelectedLanguageId > -1)
                {
                    PCMRDLL.SetLanguage(SelectedLanguageId);
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Failed to load display. " + ex.Message);
            }
        }
        /// <summary>
        /// Each of the six "Set value" handlers sends its own row's id and value text; the
        /// auto-increment and Enter-key paths also end up here through PerformClick.
        /// </summary>
        private void btnSetSubjectValue_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId1.Text, this.tbSubjectValue1.Text);
        }

        private void btnSetSubjectValue2_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId2.Text, this.tbSubjectValue2.Text);
        }


        private void btnSetSubjectValue3_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId3.Text, this.tbSubjectValue3.Text);
        }

        private void btnSetSubjectValue4_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId4.Text, this.tbSubjectValue4.Text);
        }

        private void btnSetSubjectValue5_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId5.Text, this.tbSubjectValue5.Text);
        }

        private void btnSetSubjectValue6_Click(object sender, System.EventArgs e)
        {
            SetSubjectValue(this.tbSubjectId6.Text, this.tbSubjectValue6.Text);
        }

        /// <summary>
        /// Reads back only the rows whose Get box is ticked and whose id and value boxes don't have
        /// focus, so neither a timer poll nor a click replaces text being typed.
        /// </summary>
        private void btnPollNow_Click(object sender, System.EventArgs e)
        {
            if (cbPoll1.Checked && !tbSubjectId1.Focused && !tbSubjectValue1.Focused)
                GetSubjectValue(this.tbSubjectId1.Text, this.tbSubjectValue1);
            if (cbPoll2.Checked && !tbSubjectId2.Focused && !tbSubjectValue2.Focused)
                GetSubjectValue(this.tbSubjectId2.Text, this.tbSubjectValue2);
            if (cbPoll3.Checked && !tbSubjectId3.Focused && !tbSubjectValue3.Focused)
                GetSubjectValue(this.tbSubjectId3.Text, this.tbSubjectValue3);
            if (cbPoll4.Checked && !tbSubjectId4.Focused && !tbSubjectValue4.Focused)
                GetSubjectValue(this.tbSubjectId4.Text, this.tbSubjectValue4);
            if (cbPoll5.Checked && !tbSubjectId5.Focused && !tbSubjectValue5.Focused)
                GetSubjectValue(this.tbSubjectId5.Text, this.tbSubjectValue5);
            if (cbPoll6.Checked && !tbSubjectId6.Focused && !tbSubjectValue6.Focused)
                GetSubjectValue(this.tbSubjectId6.Text, this.tbSubjectValue6);
        }

        /// <summary>
        /// Maps the radio buttons to quality codes Available = 0, Not Available = 1, Never
        /// Available = 2; if none were checked the code would stay 0.
        /// </summary>
        private void btnSetSubjectQuality_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    int subjectId = Int32.Parse(tbQSubjectId.Text);
                    int quality = 0;
                    if(rbAvailable.Checked)
                        quality = 0;
                    else if(rbNotAvailable.Checked)
                        quality = 1;
                    else if(rbNeverAvailable.Checked)
                        quality = 2;
                    PCMRDLL.SetSubjectQuality(subjectId, quality);
                }
            }
            catch(Exception ex)
            {
                Console.Out.WriteLine("Failed to set subject quality. " + ex.Message);
            }
        }
        private void btnScreenDump_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    // Dumps the display currently shown by the viewer; errors are only logged.
                    PCMRDLL.DumpCurrentDisplay();
                }
            }
            catch(Exception ex)
            {
                Console.Out.WriteLine("Failed to dump display. " + ex.Message);
            }
        }

        private void btnDumpDev_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(PCMRDLL.IsViewerRunning)
                {
                    // Asks the viewer for its multi-display dump; errors are only logged.
                    PCMRDLL.DumpDeveloperDisplays();
                }
            }
            catch(Exception ex)
            {
                Console.Out.WriteLine("Failed to dump displays in developer language. " + ex.Message);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Because frmDev_Closing cancels the close, this hides the window rather than
            // destroying it.
            this.Close();
        }

        private void btnCu361_Click(object sender, System.EventArgs e)
        {
            PCMRDLL.ToggleVisible();
        }
		
        /// <summary>
        /// Opens the folder browser at the folder already typed, or at the application's base
        /// directory when the box is empty; the box changes only on OK.
        /// </summary>
        private void btnLocate_Click(object sender, System.EventArgs e)
        {
            if(tbConfigFolder.Text.Length > 0)
            {
                mDlgBrowseFolder.SelectedPath = tbConfigFolder.Text;
            }
            else
            {
                mDlgBrowseFolder.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
            }

            DialogResult res = mDlgBrowseFolder.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                tbConfigFolder.Text = mDlgBrowseFolder.SelectedPath;
            }

        }

        /// <summary>
        /// Accepts the folder only if one of its top-level files has a name ending in
        /// "flash_block_config.bin", and then passes the path with a trailing backslash to the
        /// viewer.
        /// </summary>
        private void btnLoadConfig_Click(object sender, System.EventArgs e)
        {
            string path = tbConfigFolder.Text;
            if (!path.EndsWith("\\"))
                path += "\\";

            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);

            bool found = false;
            if (di.Exists)
            {
                System.IO.FileInfo[] fia = di.GetFiles();

                foreach (System.IO.FileInfo fi in fia)
                {
                    // EndsWith also matches prefixed names such as "a_flash_block_config.bin";
                    // subfolders are not searched.
                    if (fi.Name.EndsWith("flash_block_config.bin"))
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (found)
            {
                PCMRDLL.LoadFlashFilesFromFolder(path);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("The file flash_block_config.bin was not found in the selected folder.", "Load Failed", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Serves both "Scripted screendumps" and "Export relations"; which button raised the click
        /// decides whether the script parser generates CSV.
        /// </summary>
        private void btnDumpByScript_Click(object sender, System.EventArgs e)
        {
            try
            {
                mDlgBrowseFile.CheckFileExists = true;
				mDlgBrowseFile.Multiselect = false;
                mDlgBrowseFile.Title = "Select screen dump script file (screendumpscript.txt)";
                // An empty filter shows every file, undoing the *.txt filter the UTF-8 picker may
                // have left on the shared dialog.
                mDlgBrowseFile.Filter = "";

                if(mPreviousScript.Length > 0)
                {
					mDlgBrowseFile.FileName = mPreviousScript;
                }

                DialogResult result = mDlgBrowseFile.ShowDialog(this);
                if(result == DialogResult.OK)
                {
                    // The flag is set on the shared parser instance before every run, so a
                    // previous export setting never carries over into a plain dump.
                    control.ScreenDumpScriptParser.GetInstance().GenerateCsv = (sender == btnExportRelations);
                    mPreviousScript = mDlgBrowseFile.FileName;
                    if(SelectedLanguageId == -1)
                    {
                        // With "All languages", the script runs for every id in the list, 0 to 27,
                        // in turn, with a 5 s pause between them. This blocks the UI thread for the
                        // whole run.
                        for(int i=0; i < cbbLanguages.Items.Count - 1; i++)
                        {
                            control.ScreenDumpScriptParser.GetInstance().ParseScript(mDlgBrowseFile.FileName, i);
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        // A single language runs the script once with that language id, for
                        // example 2 for German.
                        control.ScreenDumpScriptParser.GetInstance().ParseScript(mDlgBrowseFile.FileName, SelectedLanguageId);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure from the dialog or the parser is shown to the user rather than only
                // logged.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnLocateUtf8File_Click(object sender, System.EventArgs e)
        {
            try
            {
				mDlgBrowseFile.CheckFileExists = true;
                mDlgBrowseFile.Multiselect = false;
                mDlgBrowseFile.Title = "Select UTF8 encoded text file to convert (*.txt)";
                mDlgBrowseFile.Filter = "Text file (*.txt)|*.txt";

                // The file name is reset on every open, so a script path left on the shared dialog
                // is not offered as the text file.
                if(tbUtf8File.Text.Length > 0)
                    mDlgBrowseFile.FileName = tbUtf8File.Text;
                else
                    mDlgBrowseFile.FileName = "";

                DialogResult res = mDlgBrowseFile.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    tbUtf8File.Text = mDlgBrowseFile.FileName;
                }
			}
			catch(Exception ex)
			{
				Console.Out.WriteLine("Failed to show openFileDialog. " + ex.Message);
			}	
        }

        /// <summary>
        /// Runs the viewer's conversion test on the chosen file; a non-zero result means the output
        /// files were written.
        /// </summary>
        private void btnGSM338test_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool created = false;
                string inputfile = tbUtf8File.Text;
                System.IO.FileInfo fi = new System.IO.FileInfo(inputfile);

                // A missing or empty path skips the call, leaving created false, so the failure
                // message is shown.
                if (fi.Exists)
                {
                    created = PCMRDLL.TestGSM388Conversion(inputfile) != 0;
                }

                if (created)
                    MessageBox.Show("New files has been created...", "Convertion Completed");
                else
                    MessageBox.Show("Make sure input file exsits.", "Convertion Failed");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Convertion Failed");
            }
        }

        /// <summary>
        /// Enter in the language list acts as pressing Select.
        /// </summary>
        private void cbbLanguages_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                btnSetLanguage.PerformClick();
        }

        /// <summary>
        /// Shared key handler for the id and value boxes: Enter presses the row's button, and Up or
        /// Down steps a whole number, so "17" becomes "18" on Up.
        /// </summary>
        private void KeyPressed(System.Windows.Forms.TextBox tb, System.Windows.Forms.Button btn,
            System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btn.PerformClick();
            }
            else if (e.KeyCode == Keys.Up)
            {
                try
                {
                    // Text that isn't a whole number, such as "2.1.3", fails to parse and the
                    // arrow key is ignored.
                    int num = Int32.Parse(tb.Text);
                    num++;
                    tb.Text = "" + num;
                    e.Handled = true;
                }
                catch (Exception)
                {
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                try
                {
                    int num = Int32.Parse(tb.Text);
                    num--;
                    tb.Text = "" + num;
                    e.Handled = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Enter on a quality radio button presses "Set quality".
        /// </summary>
        private void rb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btnSetSubjectQuality.PerformClick();
        }


        private void tbSubjectId1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId1, btnSetSubjectValue1, e);
        }

        private void tbSubjectId2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId2, btnSetSubjectValue2, e);
        }

        private void tbSubjectId3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId3, btnSetSubjectValue3, e);
        }

        private void tbSubjectId4_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId4, btnSetSubjectValue4, e);
        }

        private void tbSubjectId5_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId5, btnSetSubjectValue5, e);
        }

        private void tbSubjectId6_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectId6, btnSetSubjectValue6, e);
        }

        private void tbSubjectValue1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue1, btnSetSubjectValue1, e);
        }

        private void tbSubjectValue2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue2, btnSetSubjectValue2, e);
        }

        private void tbSubjectValue3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue3, btnSetSubjectValue3, e);
        }

        private void tbSubjectValue4_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue4, btnSetSubjectValue4, e);
        }

        private void tbSubjectValue5_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue5, btnSetSubjectValue5, e);
        }

        private void tbSubjectValue6_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbSubjectValue6, btnSetSubjectValue6, e);
        }

        private void tbQSubjectId_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(tbQSubjectId, btnSetSubjectQuality, e);
        }

        private void textBox_display_id_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(textBox_display_id, button_display_id, e);
        }

        private void textBox_load_display_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            KeyPressed(textBox_load_display, button_load_display, e);
        }

        /// <summary>
        /// Converts the spinner's seconds to milliseconds and treats 0 as "stop polling"; the
        /// spinner allows 0 to 10 seconds.
        /// </summary>
        private void nudPollInterval_ValueChanged(object sender, System.EventArgs e)
        {
            int ms = Convert.ToInt32(nudPollInterval.Value * 1000);
            // Anything between 1 and 999 ms is raised to one second, so 0.5 s becomes 1000 ms and
            // the spinner shows 1.
            if (ms < 1000 && ms != 0)
            {
                ms = 1000;
                // Setting Value raises ValueChanged again, but with 1 the clamp no longer applies,
                // so this re-entry ends after one extra pass.
                nudPollInterval.Value = ms / 1000;
            }

            if (ms == 0)
            {
                mTimerGet.Change(Timeout.Infinite, Timeout.Infinite);
            }
            else
            {
                // Due time and period are both the interval, so with 3 seconds the first poll
                // comes after 3 seconds and then every 3 seconds.
                mTimerGet.Change(ms, ms);
            }
        }

        /// <summary>
        /// Leaving the spinner re-applies the interval so a value typed without raising
        /// ValueChanged still reaches the timer.
        /// </summary>
        private void nudPollInterval_Leave(object sender, System.EventArgs e)
        {
            nudPollInterval_ValueChanged(sender, e);
        }

        /// <summary>
        /// Same clamping and stop-on-zero rules as the poll interval, applied to the increment
        /// timer.
        /// </summary>
        private void nudIncInterval_ValueChanged(object sender, System.EventArgs e)
        {
            int ms = Convert.ToInt32(nudIncInterval.Value * 1000);
            if (ms < 1000 && ms != 0)
            {
                ms = 1000;
                nudIncInterval.Value = ms / 1000;
            }

            if (ms == 0)
            {
                mTimerInc.Change(Timeout.Infinite, Timeout.Infinite);
            }
            else
            {
                mTimerInc.Change(ms, ms);
            }
        }

    }
}
