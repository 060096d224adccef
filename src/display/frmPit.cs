/*
 * Windows Forms window of a pump-pit simulator. It shows a pit graphic, per-pump mode switches and
 * flow fields, relay lamps, analog and digital I/O grids, alarm lists and an SMS console. It
 * passes user actions to the shared PitCtrl object and to the static PCMRDLL class. The
 * constructor registers the window as PitCtrl's display, starts the viewer with the window handle
 * and waits until the controller reports it is initialized. PitCtrl then pushes state back through
 * the public properties and Set methods. User edits reach the internal-unit fields through
 * numUpDown_ValueChanged, which only acts once frmPit_Load has switched UnitConverter on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using display_viewer.control;
using display_viewer.com;
using display_viewer.util;

namespace display_viewer.display
{
    /// <summary>
    /// Summary description for frmPit.
    /// </summary>
    public class frmPit : Form
    {
        #region needed to drop in on a form
        private System.Windows.Forms.NumericUpDown numIn;
        /// <summary>
        /// One of six per-pump fields, numOut1 to numOut6, which GetFixedFlowAndFrequencyControl
        /// maps to pump indexes 0 to 5. Each shows a fixed flow in display units, or a frequency
        /// while SetFrequency keeps it disabled.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOut1;
        private System.Windows.Forms.NumericUpDown numOut2;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numInit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbVolume;
        private System.Windows.Forms.PictureBox picNokia;
        private System.Windows.Forms.TextBox tbSMS;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.TextBox tbPitDepth;
        private System.Windows.Forms.DataGrid gridDO;
        private System.Data.DataTable doTable;
        private System.Data.DataColumn dcDo;
        private System.Windows.Forms.DataGrid gridDI;
        private System.Data.DataView dvDo;
        private System.Data.DataColumn dcName;
        private System.Data.DataColumn dcFunction;
        private System.Data.DataColumn dcValue;
        /// <summary>
        /// Holds doTable, diTable and aiTable. The AnalogInputs, DigitalInputs and DigitalOutputs
        /// getters look these tables up by name, and MergeIntoGrid merges incoming tables into
        /// them.
        /// </summary>
        private System.Data.DataSet dsIO;
        private System.Data.DataView dvDi;
        private System.Data.DataTable diTable;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataTable aiTable;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataView dvAi;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGrid gridAI;
        private System.Windows.Forms.ImageList imageListBtnIcons;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn11;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn12;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn13;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageIO;
        private System.Windows.Forms.TabPage tabPageSMS;
        private System.Windows.Forms.TabPage tabPageAlarms;
        private System.Windows.Forms.TabPage tabPageFlow;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panelIO;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelPP;
        private System.Windows.Forms.Panel panelAlarms;
        private System.Windows.Forms.Panel panelSms;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckedListBox cblistSysAlarms;
        private System.Windows.Forms.CheckedListBox cblistPump1Alarms;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label16;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbSendersNo;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSendSms;
        private PitGraphic mPitGraphic;
        private OnOffAutoGraphic onOffAutoGraphicPump1;
        private OnOffAutoGraphic onOffAutoGraphicPump2;
        private System.Windows.Forms.CheckedListBox cblistPump2Alarms;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenu contextMenuLog;
        private System.Windows.Forms.MenuItem menuItemClearLog;
        private System.Windows.Forms.ContextMenu contextMenuPit;
        private System.Windows.Forms.MenuItem menuItemRestart;
        private System.Windows.Forms.MenuItem menuItemPause;
        private System.Windows.Forms.MenuItem menuItemContinue;
        private System.Windows.Forms.Button btnShowHideCu361;
        private System.Windows.Forms.MenuItem menuItemCu361;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private OnOffBulb onOffBulbAlarmRelay;
        private OnOffBulb onOffBulbCustomRelay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.RichTextBox rtbSmsLog;
        private System.Windows.Forms.Label label3;
        private OnOffBulb onOffBulbAlarmAndWarning;
        private System.Windows.Forms.Label label4;
        private OnOffBulb onOffBulbUrgentAlarm;
        private System.Windows.Forms.Label label5;
        private OnOffBulb onOffBulbHighLevel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label labelPump1;
        private System.Windows.Forms.Label labelPump2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbPitLevel;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.Label labelPump5;
        private System.Windows.Forms.Label labelPump4;
        private System.Windows.Forms.Label labelPump6;
        private System.Windows.Forms.Label labelPump3;
        private OnOffAutoGraphic onOffAutoGraphicPump4;
        private OnOffAutoGraphic onOffAutoGraphicPump5;
        private OnOffAutoGraphic onOffAutoGraphicPump6;
        private OnOffAutoGraphic onOffAutoGraphicPump3;
        private System.Windows.Forms.NumericUpDown numOut3;
        private System.Windows.Forms.NumericUpDown numOut4;
        private System.Windows.Forms.NumericUpDown numOut5;
        private System.Windows.Forms.NumericUpDown numOut6;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.Splitter splitterMain;
        private OnOffBulb onOffBulbCustomAlarmRelay;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ContextMenu contextMenuSms;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miSmsHelp;
        private System.Windows.Forms.MenuItem miSmsforcerelay;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItemClearSmsDisplay;
        private System.Windows.Forms.NumericUpDown numVol;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown numDepth;
        private System.Windows.Forms.Button btnSaveParameters;
        private System.Windows.Forms.Button btnLoadParameters;
        private System.Windows.Forms.Button btnRampCreator;
        private System.Windows.Forms.Button btnPumpStartsCalculator;
        /// <summary>
        /// Together with panelMk1Cover2, this panel lies over the switch and label area of pumps 3
        /// to 6. HideOOAforMarkOne moves both panels in front of those controls or behind them.
        /// </summary>
        private System.Windows.Forms.Panel panelMk1Cover1;
        private System.Windows.Forms.Panel panelMk1Cover2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.RadioButton rbSI;
        private System.Windows.Forms.RadioButton rbUs;
        private System.Windows.Forms.Label labelInitLevelUnit;
        private System.Windows.Forms.Label labelCurrentDepthUnit;
        private System.Windows.Forms.Label labelCurrentVolUnit;
        private System.Windows.Forms.Label labelCurrentLevelUnit;
        private System.Windows.Forms.Label labelInitVolUnit;
        private System.Windows.Forms.Label labelInitDepthUnit;
        #endregion
        
        /// <summary>
        /// Placeholder text for tbSMS. The Enter, Leave and send handlers compare against it to
        /// tell it apart from a typed message.
        /// </summary>
        private readonly string DEFAULT_SMS_MESSAGE = "<Enter a message to CU 361>";
        /// <summary>
        /// Placeholder for tbSendersNo, used the same way as DEFAULT_SMS_MESSAGE.
        /// </summary>
        private readonly string DEFAULT_FROM_NO = "<Enter a number>";
        /// <summary>
        /// Width in pixels that splitterMain_DoubleClick takes from the form and the right-hand
        /// panel, or gives back to them.
        /// </summary>
        private readonly int DEFAULT_CONTROL_PANEL_WIDTH = 333;
        
        /// <summary>
        /// Set by every constructor call, so the static ToggleVisible acts on the window created
        /// last.
        /// </summary>
        private static frmPit mInstance = null;
        /// <summary>
        /// Decides in frmPit_Closing whether the window is only hidden or really closed.
        /// </summary>
        private bool mStartedFromToolbox;
        /// <summary>
        /// One dialog serves both btnLoad_Click and btnSave_Click, so the folder picked in one
        /// becomes the starting folder of the other.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog mDlgBrowseFolder;
        /// <summary>
        /// Holds only the calculator opened last; rbSI_CheckedChanged and Dispose reach no earlier
        /// one.
        /// </summary>
        private frmStartsCalculator mDlgStartsCalculator;
        private frmRampAssistant mDlgRampAssistant;
        
        /// <summary>
        /// Shared simulation controller from PitCtrl.GetInstance. This window registers itself as
        /// its display and sends it every restart, pause, alarm and pump-mode command.
        /// </summary>
        private PitCtrl mPitCtrl;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public frmPit() : this( true ) { }

        /// <summary>
        /// The flag decides whether closing the window hides it or ends it. InitializeComponent
        /// must run first, because the lines after it use picNokia, tbSMS and the window handle.
        /// </summary>
        public frmPit( bool startedFromToolboxWindow )
        {
            mInstance = this;
            mStartedFromToolbox = startedFromToolboxWindow;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Keeps numUpDown_ValueChanged and ConvertNumericUpDownValues inactive until
            // frmPit_Load has read every control into the internal-unit fields.
            UnitConverter.Enabled = false;
            
            // Registration happens after InitializeComponent, so the OperationModeChanged handlers
            // check mPitCtrl for null in case they run earlier.
            mPitCtrl = PitCtrl.GetInstance();
            mPitCtrl.PitDisplay = this;
            mPitCtrl.SimulationRunningChanged += new PitCtrl.SimulationRunningDelegate(mPitCtrl_SimulationRunningChanged);
                
            // 
            // View the Nokia icon with a transparent background
            Bitmap bmp = (Bitmap)picNokia.Image;
            // Pixels in the DeepPink key colour become transparent. The bitmap is then assigned
            // back so the picture box shows the changed image.
            bmp.MakeTransparent( Color.DeepPink );
            picNokia.Image = bmp;

            // 
            // View the SMS template
            tbSMS.Text        = DEFAULT_SMS_MESSAGE;
            tbSendersNo.Text  = DEFAULT_FROM_NO;
            
            mDlgBrowseFolder = new FolderBrowserDialog();
            // The folder dialog first opens in the application's base directory.
            mDlgBrowseFolder.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
            
            // 
            // Initialize the DLL - pass this window handle as parameter
            try
            {
                // The viewer receives this window's handle. The loop below then checks
                // IsControllerInitialized every 250 ms and blocks the constructor until it returns
                // true.
                PCMRDLL.StartViewer( this.Handle );                                
                while( !PCMRDLL.IsControllerInitialized() )
                {
                    Thread.Sleep( 250 );
                }
            }
            catch( System.Exception ex )
            {
                // Any failure in starting the viewer is shown to the user, and the window is
                // closed.
                MessageBox.Show( ex.Message );
                Close();
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter draws the depth into the graphic and shows it in tbPitDepth with two decimals
        /// in the current display unit. For example, 5 becomes "5.00" in metric. The getter returns
        /// the graphic's stored value.
        /// </summary>
        public float PitDepth
        {
            get { return mPitGraphic.PitDepth; }
            set 
            {
                // Update CU361's picture level
                mPitGraphic.PitDepth = value;                
                tbPitDepth.Text = String.Format( "{0:0.00}", UnitConverter.GetLength( value ) );
            }
        }

        /// <summary>
        /// Same pattern as PitDepth, for the volume shown in tbVolume.
        /// </summary>
        public float PitVolume
        {
            get { return mPitGraphic.PitVolume; }
            set 
            {
                // Update CU361's picture level
                mPitGraphic.PitVolume = value;
                tbVolume.Text = String.Format( "{0:0.00}", UnitConverter.GetVolume( value ) );
            }
        }

        public int NoOfPumps
        {
            get { return mPitGraphic.NoOfPumps; }
            set { mPitGraphic.NoOfPumps = value; }
        }

        /// <summary>
        /// Write-only: it updates just the read-only level box, using the same two-decimal length
        /// formatting as PitDepth.
        /// </summary>
        public float SurfaceLevel
        {
            set { tbPitLevel.Text = String.Format( "{0:0.00}", UnitConverter.GetLength( value ) ); }
        }

        public PitLevelControlType PitLevelControl
        {
            get { return mPitGraphic.PitLevelControl; }
            set { mPitGraphic.PitLevelControl = value; }
        }

        /// <summary>
        /// These four hold values in internal units. They are refreshed in frmPit_Load and by
        /// numUpDown_ValueChanged whenever the matching control changes while UnitConverter is
        /// enabled.
        /// </summary>
        private decimal mInletFlowInInternalUnit;
        private decimal mStartVolume;
        private decimal mStartDepth;
        private decimal mStartLevel;

        /// <summary>
        /// The getter returns the internal-unit field, but the setter writes the control in display
        /// units. The field only follows through numUpDown_ValueChanged, so reading right after a
        /// write returns the converted value only if UnitConverter is enabled. StartDepth,
        /// StartLevel and InletFlow below behave the same way.
        /// </summary>
        public decimal StartVolume
        {
            get { return mStartVolume; }
            set { numVol.Value = value; }
        }

        public decimal StartDepth
        {
            get { return mStartDepth; }
            set { numDepth.Value = value; }
        }

        public decimal StartLevel
        {
            get { return mStartLevel ; }
            set { numInit.Value = value; }
        }

        public decimal InletFlow
        {
            get { return mInletFlowInInternalUnit; }
            set { numIn.Value = value;}
        }

        public bool CustomAlarmRelay
        {
            set { onOffBulbCustomAlarmRelay.On = value; }
        }

        public bool CustomRelay
        {
            set { onOffBulbCustomRelay.On = value; }
        }

        public bool AllAlarmsRelay
        {
            set { onOffBulbAlarmRelay.On = value; }
        }

        public bool AllAlarmsAndWarningsRelay
        {
            set { onOffBulbAlarmAndWarning.On = value; }
        }

        public bool UrgentAlarmsRelay
        {
            set { onOffBulbUrgentAlarm.On = value; }
        }

        public bool HighLevelRelay
        {
            set { onOffBulbHighLevel.On = value; }
        }

        public PitGraphic Pit
        {
            get { return mPitGraphic; }
        }

        /// <summary>
        /// The getter returns the live table of the data set. The setter merges rows into it
        /// through MergeIntoGrid instead of replacing it. DigitalInputs and DigitalOutputs work the
        /// same way for their grids.
        /// </summary>
        public System.Data.DataTable AnalogInputs
        {
            get { return dsIO.Tables[ "aiTable" ]; }
            set { MergeIntoGrid( gridAI, dvAi, value ); }
        }

        public System.Data.DataTable DigitalInputs
        {
            get { return dsIO.Tables[ "diTable" ]; }
            set { MergeIntoGrid( gridDI, dvDi, value ); }
        }

        public System.Data.DataTable DigitalOutputs
        {
            get { return dsIO.Tables[ "doTable" ]; }
            set { MergeIntoGrid( gridDO, dvDo, value ); }
        }
        
        /// <summary>
        /// Fixed flow of each pump in internal units, indexed 0 to 5 like the numOut controls.
        /// Entries are written only while the matching control is enabled.
        /// </summary>
        private decimal[] mFixedPumpFlow = new decimal[ 6 ];

        /// <summary>
        /// Out-of-range indexes return 0 instead of throwing. For example, -1 gives 0 whatever
        /// NoOfPumps is.
        /// </summary>
        public decimal GetFixedPumpFlow( int pumpIndex )
        {
            if( pumpIndex >= 0 && pumpIndex <= NoOfPumps ) // NoOfPumps ~ max.index + 1
            {
                return mFixedPumpFlow[ pumpIndex ];
            }
            return 0;
        }
        
        /// <summary>
        /// A pump counts as frequency-controlled when its field is shown but disabled, which is the
        /// state SetFrequency(…, true, …) leaves. It throws for indexes outside 0 to 5.
        /// </summary>
        public bool IsVfdControlled( int pumpIndex )
        {
            NumericUpDown ctrl = GetFixedFlowAndFrequencyControl( pumpIndex );
            return ctrl.Visible && !ctrl.Enabled;
        }
        
        /// <summary>
        /// The value is in display units. It reaches mFixedPumpFlow only through
        /// numUpDown_ValueChanged, so it is not stored while the control is disabled for frequency
        /// display.
        /// </summary>
        public void SetFixedPumpFlow( int pumpIndex, decimal val )
        {
            NumericUpDown ctrl = GetFixedFlowAndFrequencyControl( pumpIndex );
            ctrl.Value = val;
        }

        /// <summary>
        /// Switches a pump's field between editable flow and read-only frequency. With useFrequency
        /// false, the field is only re-enabled and keeps its current value.
        /// </summary>
        public void SetFrequency( int pumpIndex, bool useFrequency, float frequency )
        {
            NumericUpDown ctrl = GetFixedFlowAndFrequencyControl( pumpIndex );
            ctrl.Enabled = !useFrequency;
            if( useFrequency )
            {
                // The control is reused to show the frequency; it is disabled first, so
                // numUpDown_ValueChanged does not store the frequency as the pump's flow.
                ctrl.Value = Convert.ToDecimal( frequency );
            }
        }
 
        /// <summary>
        /// Maps pump index 0 to 5 onto numOut1 to numOut6. Any other index throws, which makes
        /// every caller throw as well.
        /// </summary>
        private NumericUpDown GetFixedFlowAndFrequencyControl( int pumpIndex )
        {            
            NumericUpDown ctrl;
            switch( pumpIndex )
            {
                case 0:
                    ctrl = numOut1;
                    break;
                case 1:
                    ctrl = numOut2;
                    break;
                case 2:
                    ctrl = numOut3;
                    break;
                case 3:
                    ctrl = numOut4;
                    break;
                case 4:
                    ctrl = numOut5;
                    break;
                case 5:
                    ctrl = numOut6;
                    break;
                default:
                    throw new System.Exception( "Pump index <0 or >5!" );
            }
            return ctrl;
        }
        
        public void PumpFlowVisible( int pumpIndex, bool visible )
        {
            NumericUpDown ctrl = GetFixedFlowAndFrequencyControl( pumpIndex );
            ctrl.Visible = visible;
        }
        
        /// <summary>
        /// Enables or disables a pump's label and switch together, and ignores indexes outside 0 to
        /// 5.
        /// </summary>
        public void OnOffAutoSwitchEnabled( int pumpIndex, bool enabled )
        {
            switch( pumpIndex )
            {
                case 0:    
                    labelPump1.Enabled = enabled;
                    onOffAutoGraphicPump1.Enabled = enabled;
                    break;
                case 1:
                    labelPump2.Enabled = enabled;
                    onOffAutoGraphicPump2.Enabled = enabled;
                    break;
                case 2:
                    labelPump3.Enabled = enabled;
                    onOffAutoGraphicPump3.Enabled = enabled;
                    if( enabled )
                    {
                        // Enabling pump 3 lifts both cover panels, which also uncovers pumps 4 to
                        // 6. Disabling it does not cover them again.
                        HideOOAforMarkOne( false );
                    }
                    break;
                case 3:
                    labelPump4.Enabled = enabled;
                    onOffAutoGraphicPump4.Enabled = enabled;
                    break;
                case 4:
                    labelPump5.Enabled = enabled;
                    onOffAutoGraphicPump5.Enabled = enabled;
                    break;
                case 5:
                    labelPump6.Enabled = enabled;
                    onOffAutoGraphicPump6.Enabled = enabled;
                    break;                
            }
        }
        
        /// <summary>
        /// An unknown index reads as Off instead of throwing.
        /// </summary>
        public PumpOperationMode GetOOAState( int pumpIndex )
        {
            switch( pumpIndex )
            {
                case 0:
                    return onOffAutoGraphicPump1.OperationMode;
                case 1:
                    return onOffAutoGraphicPump2.OperationMode;
                case 2:
                    return onOffAutoGraphicPump3.OperationMode;
                case 3:
                    return onOffAutoGraphicPump4.OperationMode;
                case 4:
                    return onOffAutoGraphicPump5.OperationMode;
                case 5:
                    return onOffAutoGraphicPump6.OperationMode;
                default:
                    return PumpOperationMode.Off;
            }
        }
        
        /// <summary>
        /// Writes a mode only to switches whose Visible is true. In Windows Forms that is false
        /// while the window itself is hidden, so such calls leave the switch unchanged. Unknown
        /// indexes are ignored.
        /// </summary>
        public void SetOOAState( int pumpIndex, PumpOperationMode state )
        {
            switch( pumpIndex )
            {
                case 0:
                    if( onOffAutoGraphicPump1.Visible )
                    {
                        onOffAutoGraphicPump1.OperationMode = state;
                    }
                    break;
                case 1:
                    if( onOffAutoGraphicPump2.Visible )
                    {
                        onOffAutoGraphicPump2.OperationMode = state;
                    }
                    break;
                case 2:
                    if( onOffAutoGraphicPump3.Visible )
                    {
                        onOffAutoGraphicPump3.OperationMode = state;
                    }
                    break;
                case 3:
                    if( onOffAutoGraphicPump4.Visible )
                    {
                        onOffAutoGraphicPump4.OperationMode = state;
                    }
                    break;
                case 4:
                    if( onOffAutoGraphicPump5.Visible )
                    {
                        onOffAutoGraphicPump5.OperationMode = state;
                    }
                    break;
                case 5:
                    if( onOffAutoGraphicPump6.Visible )
                    {
                        onOffAutoGraphicPump6.OperationMode = state;
                    }
                    break;
            }            
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Does nothing until a window has been constructed.
        /// </summary>
        public static void ToggleVisible()
        {
            if( mInstance != null )
            {
                if( mInstance.Visible )
                {
                    mInstance.Hide();
                }
                else
                {
                    // Setting TopMost for the duration of Show brings the window in front of
                    // others, and clearing it right after keeps it from staying on top.
                    mInstance.TopMost = true;
                    mInstance.Show();
                    mInstance.TopMost = false;
                }
            }
        }
        
        /// <summary>
        /// Appends a bold header line and a regular message line to the log. The caret is moved to
        /// the end before each SelectionFont so the font applies to the text appended next.
        /// </summary>
        public void LogSms( string from, string to, string message )
        {
            string header;
            // Both numbers are left-aligned and padded to 12 characters but never cut. For
            // example, "5551" becomes "5551        ".
            header = String.Format( "> FROM: {0,-12} TO: {1,-12}", from, to );
            rtbSmsLog.SelectionStart = rtbSmsLog.TextLength;
            rtbSmsLog.SelectionFont = new Font( "Microsoft Sans Serif", 6.75F, FontStyle.Bold );
            rtbSmsLog.AppendText( header + Environment.NewLine );
            rtbSmsLog.SelectionStart = rtbSmsLog.TextLength;
            rtbSmsLog.SelectionFont = new Font( "Microsoft Sans Serif", 6.75F, FontStyle.Regular );
            rtbSmsLog.AppendText( message + Environment.NewLine );
            // Focuses and scrolls the log to its last line only when the SMS page is showing.
            if( tabControl.SelectedTab == tabPageSMS )
            {
                rtbSmsLog.Focus();
                rtbSmsLog.SelectionStart = rtbSmsLog.TextLength;
                rtbSmsLog.ScrollToCaret();
                rtbSmsLog.SelectionLength = 0;
            }
        }
        
        public void ShowMessage( string message )
        {
            MessageBox.Show( message, "Info", MessageBoxButtons.OK );
        }
        
        /// <summary>
        /// True brings both cover panels in front of the pump 3 to 6 controls; false sends them
        /// behind everything else in panelFill.
        /// </summary>
        public void HideOOAforMarkOne( bool hide )
        {
            if( hide )
            {
                panelMk1Cover1.BringToFront();
                panelMk1Cover2.BringToFront();
            }
            else
            {
                panelMk1Cover1.SendToBack();
                panelMk1Cover2.SendToBack();
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Order matters here. Saved control values are restored first, then copied into the
        /// internal-unit fields, and only then is UnitConverter enabled. This keeps
        /// numUpDown_ValueChanged from storing values while the controls are being filled.
        /// </summary>
        private void frmPit_Load(object sender, System.EventArgs e)
        {
            DisplayUtil.LoadControls( this.Controls, this.Name );
            // Get control values in internal units
            mFixedPumpFlow[ 0 ] = UnitConverter.GetFlowInInternalUnit( numOut1.Value );
            mFixedPumpFlow[ 1 ] = UnitConverter.GetFlowInInternalUnit( numOut2.Value );
            mFixedPumpFlow[ 2 ] = UnitConverter.GetFlowInInternalUnit( numOut3.Value );
            mFixedPumpFlow[ 3 ] = UnitConverter.GetFlowInInternalUnit( numOut4.Value );
            mFixedPumpFlow[ 4 ] = UnitConverter.GetFlowInInternalUnit( numOut5.Value );
            mFixedPumpFlow[ 5 ] = UnitConverter.GetFlowInInternalUnit( numOut6.Value );
            mInletFlowInInternalUnit = UnitConverter.GetFlowInInternalUnit(numIn.Value);
            mStartDepth = UnitConverter.GetLengthInInternalUnit( numDepth.Value );
            mStartLevel = UnitConverter.GetLengthInInternalUnit( numInit.Value );
            mStartVolume = UnitConverter.GetVolumeInInternalUnit( numVol.Value );
            // The unit choice comes from the restored radio button, so the session starts in the
            // unit last used.
            UnitConverter.UseSiUnits = rbSI.Checked;
            UnitConverter.Enabled=true;

            // The window starts with pumps 3 to 6 covered until OnOffAutoSwitchEnabled enables
            // pump 3.
            HideOOAforMarkOne( true );
            // Restarts once all start values and flows are in place, so the first run uses them.
            mPitCtrl.RestartSimulation();
        }
        
        /// <summary>
        /// Control values are saved on every close attempt, including ones that only hide the
        /// window.
        /// </summary>
        private void frmPit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DisplayUtil.SaveControls( this.Controls, this.Name );
            // When started from the toolbox, the close is cancelled and the window is hidden. The
            // instance stays alive for ToggleVisible.
            if( mStartedFromToolbox )
            {
                this.Hide();
                e.Cancel = true;
            }
            else
            {
                // Otherwise the close goes ahead, and the controller window is hidden through
                // PCMRDLL.
                PCMRDLL.HideController();
            }
        }
         
        /// <summary>
        /// The three simulator buttons and the CU button all run their context-menu item, so button
        /// and menu share one handler each.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            menuItemRestart.PerformClick();
        }

        private void btnPause_Click(object sender, System.EventArgs e)
        {
            menuItemPause.PerformClick();
        }

        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            menuItemContinue.PerformClick();
        }

        private void btnShowHideCu361_Click(object sender, System.EventArgs e)
        {
            menuItemCu361.PerformClick();
        }

        /// <summary>
        /// Loads a configuration text file into PitCtrl. A cancelled dialog does nothing, and any
        /// exception is shown in a message box.
        /// </summary>
        private void btnLoadParameters_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.CheckFileExists = true;
                dlgOpen.Multiselect = false;
                dlgOpen.Title = "Select a simulator configuration file";
                dlgOpen.Filter = "Text file (*.txt)|*.txt";
                DialogResult result = dlgOpen.ShowDialog( this );
                if( result == DialogResult.OK )
                {
                    string file = dlgOpen.FileName;
                    mPitCtrl.LoadConfig( file );
                }
            }
            catch( System.Exception ex )
            {
                MessageBox.Show( "Failed to load configuration. " + Environment.NewLine + ex.Message );
            }
        }
        
        /// <summary>
        /// Counterpart of btnLoadParameters_Click: asks for a .txt target and has PitCtrl write the
        /// configuration. Exceptions are reported in a message box.
        /// </summary>
        private void btnSaveParameters_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog dlgSave = new SaveFileDialog();
                dlgSave.Title = "Save the simulator configuration";
                dlgSave.Filter = "Text file (*.txt)|*.txt";
                dlgSave.DefaultExt = "txt";
                DialogResult result = dlgSave.ShowDialog( this );
                if( result == DialogResult.OK )
                {
                    string file = dlgSave.FileName;
                    mPitCtrl.SaveConfig( file );
                }
            }
            catch( System.Exception ex )
            {
                MessageBox.Show( "Failed to load configuration. " + Environment.NewLine + ex.Message );
            }
        }
        
        /// <summary>
        /// Loads the controller's flash files from a chosen folder, but only if that folder holds a
        /// file whose name ends in flash_block_config.bin.
        /// </summary>
        private void btnLoad_Click(object sender, System.EventArgs e)
        {
            // Use folder browser otherwise the registry will grow to huge size            
            mDlgBrowseFolder.Description = "Select the folder where the configuration files (flash_block_*.bin) to be loaded are located.";
            mDlgBrowseFolder.ShowNewFolderButton = false;
            DialogResult result = mDlgBrowseFolder.ShowDialog( this );
            if( DialogResult.OK == result )
            {
                string folderpath = mDlgBrowseFolder.SelectedPath;
                // The path is passed to PCMRDLL with a trailing separator. For example, "C:\cfg"
                // becomes "C:\cfg\".
                if( ! folderpath.EndsWith( "\\" ) )
                {
                    folderpath += "\\";
                }
                
                bool found = false;
                DirectoryInfo dirinfo = new DirectoryInfo( folderpath );
                if( dirinfo.Exists )
                {
                    FileInfo[] fileinfos = dirinfo.GetFiles();
                    foreach( FileInfo finfo in fileinfos )
                    {
                        // The match is case-sensitive and accepts prefixed names such as
                        // "old_flash_block_config.bin". The scan stops at the first hit.
                        if( finfo.Name.EndsWith( "flash_block_config.bin" ) )
                        {
                            found = true;
                            break;
                        }
                    }
                }
                
                if( found )
                {
                    // Reached only when the marker file was found. A missing folder leaves found
                    // false and shows the message below.
                    PCMRDLL.LoadFlashFilesFromFolder( folderpath );
                }
                else
                {
                    MessageBox.Show( "The file flash_block_config.bin was not found in the selected folder.", "Load Failed", MessageBoxButtons.OK );
                }
            }
        }

        /// <summary>
        /// Asks for a target folder, which may be created in the dialog, and has PCMRDLL write
        /// copies of the current flash files there.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Use folder browser otherwise the registry will grow to huge size
            mDlgBrowseFolder.Description = "Select a folder to store a copy of the current configuration files. ";
            mDlgBrowseFolder.ShowNewFolderButton = true;
            DialogResult result = mDlgBrowseFolder.ShowDialog( this );
            if( DialogResult.OK == result )
            {
                string folderpath = mDlgBrowseFolder.SelectedPath;
                if( ! folderpath.EndsWith( "\\" ) )
                {
                    folderpath += "\\";
                }
                PCMRDLL.SaveFlashFilesToFolder( folderpath );
            }
        }

        private void btnRampCreator_Click(object sender, System.EventArgs e)
        {
            // A new assistant is created on every click; the old one is freed first.
            if( mDlgRampAssistant != null )
            {
                mDlgRampAssistant.Dispose();
            }
            mDlgRampAssistant = new frmRampAssistant( this );
            // Start and end levels come from the read-only text boxes as display text. They are
            // two-decimal values in the current unit, or "n/a" right after a unit switch.
            mDlgRampAssistant.StartLevel = tbPitLevel.Text;
            mDlgRampAssistant.EndLevel = tbPitDepth.Text;
            // A fixed 60 and an inlet flow of 0 are offered as defaults. The dialog is modal with
            // this window as owner.
            mDlgRampAssistant.DeltaTime = "60";
            mDlgRampAssistant.InletFlow = "0";
            mDlgRampAssistant.ShowDialog( this );
        }

        /// <summary>
        /// Opens a new non-modal calculator on each click and keeps a reference only to the latest
        /// one.
        /// </summary>
        private void btnPumpStartsCalculator_Click(object sender, System.EventArgs e)
        {
            mDlgStartsCalculator = new frmStartsCalculator( this );
            mDlgStartsCalculator.Show();
        }

        /// <summary>
        /// Restart highlights its button directly. Pause and Continue leave highlighting to the
        /// SimulationRunningChanged event.
        /// </summary>
        private void menuItemRestart_Click(object sender, System.EventArgs e)
        {
            mPitCtrl.RestartSimulation();
            UpdateControlButtons( btnRestart );
        }

        private void menuItemPause_Click(object sender, System.EventArgs e)
        {
            mPitCtrl.PauseSimulation();
        }

        private void menuItemContinue_Click(object sender, System.EventArgs e)
        {
            mPitCtrl.ContinueSimulation();
        }

        private void menuItemCu361_Click(object sender, System.EventArgs e)
        {            
            PCMRDLL.ToggleVisible();
        }

        /// <summary>
        /// The item index is passed as its position in the list; "Hardware Fault" is index 2 in the
        /// system list. If SimulateAlarm returns false, the check is undone, so a box stays checked
        /// only when the controller accepts the alarm.
        /// </summary>
        private void cblistSysAlarms_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if( ! mPitCtrl.SimulateAlarm( AlarmCategory.System, e.Index, (e.NewValue == CheckState.Checked ) ) )
            {
                e.NewValue = CheckState.Unchecked;
            }
        }
        
        private void cblistPump1Alarms_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if( ! mPitCtrl.SimulateAlarm( AlarmCategory.Pump1, e.Index, ( e.NewValue == CheckState.Checked ) ) )
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void cblistPump2Alarms_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if( ! mPitCtrl.SimulateAlarm( AlarmCategory.Pump2, e.Index, ( e.NewValue == CheckState.Checked ) ) )
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Declared outside the field region. The pump numbers passed below are 1-based, unlike the
        /// 0-based pump indexes used elsewhere in this window.
        /// </summary>
        CheckBox cbForcePump1FbLow;
        private void cbForcePump1FbLow_CheckedChanged(object sender, EventArgs e)
        {
            mPitCtrl.ForceContactorFeedback( 1, cbForcePump1FbLow.Checked );
        }

        CheckBox cbForcePump2FbLow;
        private void cbForcePump2FbLow_CheckedChanged(object sender, EventArgs e)
        {
            mPitCtrl.ForceContactorFeedback( 2, cbForcePump2FbLow.Checked );
        }

        /// <summary>
        /// The null check covers events raised before the constructor assigns mPitCtrl, for example
        /// while InitializeComponent sets the initial Auto mode. The five handlers below follow the
        /// same rule.
        /// </summary>
        private void onOffAutoGraphicPump1_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump1, mode );
            }
        }

        private void onOffAutoGraphicPump2_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump2, mode );
            }
        }

        private void onOffAutoGraphicPump3_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump3, mode );
            }
        }

        private void onOffAutoGraphicPump4_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump4, mode );
            }
        }

        private void onOffAutoGraphicPump5_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump5, mode );
            }
        }

        private void onOffAutoGraphicPump6_OperationModeChangedEvent( PumpOperationMode mode )
        {
            if( mPitCtrl != null )
            {
                mPitCtrl.UpdatePumpOperationMode( PitCtrl.PumpType.Pump6, mode );
            }
        }

        /// <summary>
        /// This equality works because the constructor replaces the designer text with
        /// DEFAULT_SMS_MESSAGE.
        /// </summary>
        private void tbSMS_Enter(object sender, System.EventArgs e)
        {
            // Clear default text
            if( tbSMS.Text.Equals( DEFAULT_SMS_MESSAGE ) )
            {
                tbSMS.Text = "";
            }
        }

        private void tbSMS_Leave(object sender, System.EventArgs e)
        {
            // Add default text
            if( tbSMS.Text.Length == 0 )
            {
                tbSMS.Text = DEFAULT_SMS_MESSAGE;
            }
        }

        private void tbSendersNo_Enter(object sender, System.EventArgs e)
        {
            // Clear default text
            if( tbSendersNo.Text.Equals( DEFAULT_FROM_NO ) )
            {
                tbSendersNo.Text = "";
            }
        }

        private void tbSendersNo_Leave(object sender, System.EventArgs e)
        {
            // Add default text
            if( tbSendersNo.Text.Length == 0 )
            {
                tbSendersNo.Text = DEFAULT_FROM_NO;
            }
        }

        private void btnSendSms_Click(object sender, System.EventArgs e)
        {
            // A message is sent only when it is not the placeholder text and a sender other than
            // the placeholder number is given.
            if( (! tbSMS.Text.Equals( DEFAULT_SMS_MESSAGE ) ) 
                && tbSendersNo.TextLength > 0 && ! tbSendersNo.Text.Equals( DEFAULT_FROM_NO ) )
            {
                // The outgoing message is logged before it is handed to PCMRDLL, so it appears
                // above any reply logged later.
                LogSms( tbSendersNo.Text, "CU 361", tbSMS.Text );
                PCMRDLL.SendSmsToCu361( tbSMS.Text, tbSendersNo.Text );
            }
            else
            {
                // Plain text without the bold header that LogSms adds.
                rtbSmsLog.AppendText( "Please enter a message and number first." + Environment.NewLine );
            }
        }

        private void menuItemClearLog_Click(object sender, System.EventArgs e)
        {
            rtbSmsLog.Clear();
        }

        private void btnClearLog_Click(object sender, System.EventArgs e)
        {
            rtbSmsLog.Clear();
        }

        /// <summary>
        /// Inserts the clicked menu item's text, lowercased, into tbSMS. The item texts begin with
        /// a space, for example " Status" becomes " status".
        /// </summary>
        private void InsertSmsCommand_Click( object sender, EventArgs e )
        {
            string  cmd = ((MenuItem) sender).Text.ToLower();
            
            // The leading space is dropped when the box is empty, already ends with a space, or
            // has a selection. For example, "ack" plus " Status" gives "ack status", while an
            // empty box gives "status".
            if( cmd.StartsWith( " " ) )
            {
                if( tbSMS.Text.Length == 0 || tbSMS.Text.EndsWith( " " ) || tbSMS.SelectionLength > 0 ) 
                {
                    cmd = cmd.Substring(1);
                }
            }
            // With no selection the command is appended at the end, wherever the caret is.
            if( tbSMS.SelectionLength == 0 )
            {
                tbSMS.Text = tbSMS.Text + cmd;
            }
            else
            {
                // With a selection, the selected text is replaced. For example, "xxyyzz" with "yy"
                // selected and " Auto" clicked gives "xxautozz".
                int pos = tbSMS.SelectionStart;
                string head = tbSMS.Text.Substring( 0, pos );
                string tail = tbSMS.Text.Substring( pos + tbSMS.SelectionLength );
                tbSMS.Text = head + cmd + tail;
            }
            // The caret goes to the end so further typing follows the inserted text.
            tbSMS.SelectionStart = tbSMS.TextLength;
        }
        
        /// <summary>
        /// Clears without restoring the placeholder; tbSMS_Leave puts it back when focus leaves an
        /// empty box.
        /// </summary>
        private void menuItemClearSmsDisplay_Click(object sender, System.EventArgs e)
        {
            tbSMS.Clear();
        }

        /// <summary>
        /// Raised by PitCtrl. Running highlights Continue and stopped highlights Pause, through
        /// UpdateControlButtons.
        /// </summary>
        private void mPitCtrl_SimulationRunningChanged( bool isRunning )
        {
            if( isRunning )
            {
                UpdateControlButtons( btnContinue );
            }
            else
            {
                UpdateControlButtons( btnPause );
            }
        }
        
        /// <summary>
        /// Attached to numInit, numVol and numDepth. Pressing Enter in any of them restarts the
        /// simulation with the start values.
        /// </summary>
        private void numInit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if( e.KeyChar == '\r' )
            {
                btnRestart.PerformClick(); // Restart with initial level/depth values
            }
        }

        /// <summary>
        /// SplitPosition is the width of the right-docked panel. Collapsing sets it to 0 and
        /// shrinks the form by 333 pixels; expanding reverses both. For example, a form 800 pixels
        /// wide goes to 467 and back to 800.
        /// </summary>
        private void splitterMain_DoubleClick(object sender, System.EventArgs e)
        {
            if( splitterMain.SplitPosition != 0 )
            {
                splitterMain.SplitPosition = 0;
                this.Width -= DEFAULT_CONTROL_PANEL_WIDTH;
            }
            else
            {
                // The form is widened before the panel reopens, so panelFill keeps its MinExtra of
                // 448 pixels.
                this.Width += DEFAULT_CONTROL_PANEL_WIDTH;
                splitterMain.SplitPosition = DEFAULT_CONTROL_PANEL_WIDTH;
            }
        }

        /// <summary>
        /// Darkens the splitter while the mouse is over it, as a hint that it can be
        /// double-clicked.
        /// </summary>
        private void splitterMain_MouseEnter(object sender, System.EventArgs e)
        {
            splitterMain.BackColor = SystemColors.ControlDark;
        }

        private void splitterMain_MouseLeave(object sender, System.EventArgs e)
        {
            splitterMain.BackColor = SystemColors.Control;
        }
        
        /// <summary>
        /// Shared ValueChanged and Leave handler for every numeric field. It dispatches on the
        /// sender and stores the display value converted to internal units. It does nothing while
        /// UnitConverter is disabled.
        /// </summary>
        private void numUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            if (UnitConverter.Enabled)
            {
                // A pump field is stored only while enabled; when disabled it shows a frequency
                // that must not become the pump's flow.
                if (sender == numOut1 && numOut1.Enabled)
                {
                    mFixedPumpFlow[0] = UnitConverter.GetFlowInInternalUnit( numOut1.Value );
                }
                else if (sender == numOut2 && numOut2.Enabled)
                {
                    mFixedPumpFlow[1] = UnitConverter.GetFlowInInternalUnit( numOut2.Value );
                }
                else if (sender == numOut3 && numOut3.Enabled)
                {
                    mFixedPumpFlow[2] = UnitConverter.GetFlowInInternalUnit( numOut3.Value );
                }
                else if (sender == numOut4 && numOut4.Enabled)
                {
                    mFixedPumpFlow[3] = UnitConverter.GetFlowInInternalUnit( numOut4.Value );
                }
                else if (sender == numOut5 && numOut5.Enabled)
                {
                    mFixedPumpFlow[4] = UnitConverter.GetFlowInInternalUnit( numOut5.Value );
                }
                else if (sender == numOut6 && numOut6.Enabled)
                {
                    mFixedPumpFlow[5] = UnitConverter.GetFlowInInternalUnit( numOut6.Value );
                }
                else if (sender == numIn)
                {
                    mInletFlowInInternalUnit = UnitConverter.GetFlowInInternalUnit( numIn.Value );
                }
                else if (sender == numVol)
                {
                    mStartVolume = UnitConverter.GetVolumeInInternalUnit( numVol.Value );
                }
                else if (sender == numDepth)
                {
                    mStartDepth = UnitConverter.GetLengthInInternalUnit( numDepth.Value );
                }
                else if (sender == numInit)
                {
                    mStartLevel = UnitConverter.GetLengthInInternalUnit( numInit.Value );
                }
            }
        }
        #endregion

        #region Event rbSI_CheckedChanged

        /// <summary>
        /// Wired to both rbSI and rbUs. A switch fires once for the button being cleared and once
        /// for the one being checked, and the Checked test lets only the second call do the work.
        /// </summary>
        private void rbSI_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Converting twice would turn already converted values again, so this filter is
                // what keeps the fields correct.
                if (sender is RadioButton && (sender as RadioButton).Checked)
                {
                    bool useSiUnits = rbSI.Checked;

                    // The unit must be set before ConvertNumericUpDownValues, because GetFlow,
                    // GetVolume and GetLength read UseSiUnits.
                    UnitConverter.UseSiUnits = useSiUnits;
                    ChangeUnitLabelsAndToolTips(useSiUnits);
                    mPitGraphic.UseSiUnits = useSiUnits;

                    // To display the current values in the new unit and
                    // to convert the equivalent values to the internal unit
                    ConvertNumericUpDownValues();

                    // Has the 'Pump Starts Calculator' been opened?
                    if (mDlgStartsCalculator != null && !mDlgStartsCalculator.IsDisposed)
                    {
                        mDlgStartsCalculator.UpdateUnitLabels();
                        mDlgStartsCalculator.ConvertValues();
                    }
                }
            }
            catch (Exception ex)
            {
                // For example, if a converted value falls outside a field's Minimum or Maximum,
                // the Value setter throws. The full exception is then shown, and the fields after
                // it keep their old values.
                MessageBox.Show(this, ex.ToString());
            }
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Rows that arrive in an empty grid are merged while the grid is unbound. Mono's DataGrid
        /// moves to the first of them before it makes room for them and fails: hidden, it then
        /// shows none of them, shown, it no longer follows its current row, and a click into it
        /// ends the program. Bound again to the same view, it makes room for all of them; on
        /// Windows an empty grid is bound again and nothing else changes.
        /// </summary>
        private void MergeIntoGrid( DataGrid grid, System.Data.DataView view, System.Data.DataTable table )
        {
            // view.Count counts only rows passing the view's "No function" filter. A table whose
            // rows all lack a function therefore counts as empty.
            bool empty = ( view.Count == 0 );
            if ( empty )
            {
                grid.DataSource = null;
            }
            // DataSet.Merge matches the incoming table by its TableName and its rows by primary
            // key (DO, DI or AI). Known rows are updated in place and new keys are added.
            dsIO.Merge( table );
            if ( empty )
            {
                grid.DataSource = view;
            }
        }

        /// <summary>
        /// Shows exactly one of the three simulator buttons as selected. Passing any other button
        /// leaves all three plain.
        /// </summary>
        private void UpdateControlButtons( Button selectedBtn )
        {
            btnRestart.BackColor = ( btnRestart == selectedBtn ) ? SystemColors.ControlDark : SystemColors.Control;
            btnRestart.ForeColor = ( btnRestart == selectedBtn ) ? SystemColors.HighlightText : SystemColors.ControlText;
            btnPause.BackColor = ( btnPause == selectedBtn ) ? SystemColors.ControlDark : SystemColors.Control;
            btnPause.ForeColor = ( btnPause == selectedBtn ) ? SystemColors.HighlightText : SystemColors.ControlText;
            btnContinue.BackColor = ( btnContinue == selectedBtn ) ? SystemColors.ControlDark : SystemColors.Control;
            btnContinue.ForeColor = ( btnContinue == selectedBtn ) ? SystemColors.HighlightText : SystemColors.ControlText;
        }

        /// <summary>
        /// Writes the stored internal values back into the fields in the current display unit. Each
        /// write raises numUpDown_ValueChanged, and the guard keeps this from running before
        /// frmPit_Load.
        /// </summary>
        private void ConvertNumericUpDownValues()
        {
            if (UnitConverter.Enabled)
            {
                numOut1.Value = UnitConverter.GetFlow(mFixedPumpFlow[0]);
                numOut2.Value = UnitConverter.GetFlow(mFixedPumpFlow[1]);
                numOut3.Value = UnitConverter.GetFlow(mFixedPumpFlow[2]);
                numOut4.Value = UnitConverter.GetFlow(mFixedPumpFlow[3]);
                numOut5.Value = UnitConverter.GetFlow(mFixedPumpFlow[4]);
                numOut6.Value = UnitConverter.GetFlow(mFixedPumpFlow[5]);
                numIn.Value = UnitConverter.GetFlow(mInletFlowInInternalUnit);
                // The start values
                numVol.Value = UnitConverter.GetVolume(mStartVolume);
                numDepth.Value = UnitConverter.GetLength(mStartDepth);
                numInit.Value = UnitConverter.GetLength(mStartLevel);
            }
        }

        /// <summary>
        /// Only labels, read-only boxes and flow tooltips change here; the numeric values are
        /// converted by ConvertNumericUpDownValues.
        /// </summary>
        private void ChangeUnitLabelsAndToolTips(bool useSiUnits)
        {
            string volUnit = (useSiUnits) ? @"m³" : @"yd³";
            string lenUnit = (useSiUnits) ? @"m" : @"ft";
            string flowUnit = (useSiUnits) ? @"m³/h" : @"gpm";

            #region Update the unit labels

            labelCurrentVolUnit.Text    = volUnit;
            labelCurrentDepthUnit.Text  = lenUnit;
            labelCurrentLevelUnit.Text  = lenUnit;
            labelInitVolUnit.Text       = volUnit;
            labelInitDepthUnit.Text     = lenUnit;
            labelInitLevelUnit.Text     = lenUnit;

            // To clear the text (n/a)
            tbPitDepth.Text     = "n/a";
            tbPitLevel.Text     = "n/a";
            tbVolume.Text       = "n/a";

            #endregion

            #region Update the tool tips

            // Only the inlet and pump flow fields carry unit tooltips. The start-value fields keep
            // their fixed tooltips.
            toolTip.SetToolTip(numIn, "Inlet, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut1, "Pump 1, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut2, "Pump 2, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut3, "Pump 3, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut4, "Pump 4, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut5, "Pump 5, flow [" + flowUnit + "]");
            toolTip.SetToolTip(numOut6, "Pump 6, flow [" + flowUnit + "]");

            #endregion
        }
        #endregion

        #region Clean up any resources being used.
        /// <summary>
        /// The controller and both helper dialogs are released whether or not disposing is true.
        /// Only the designer components depend on it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // mPitCtrl is the instance returned by PitCtrl.GetInstance, which is the one every
            // other use in this window goes through.
            mPitCtrl.Dispose();
            
            if( mDlgStartsCalculator != null )
            {
                // Each dialog is hidden before it is disposed. Only the dialogs still referenced
                // by the fields are reached.
                mDlgStartsCalculator.Hide();
                mDlgStartsCalculator.Dispose();
            }
            
            if( mDlgRampAssistant != null )
            {
                mDlgRampAssistant.Hide();
                mDlgRampAssistant.Dispose();
            }
            
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }
        #endregion
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPit));
            this.mPitGraphic = new display_viewer.display.PitGraphic();
            this.contextMenuPit = new System.Windows.Forms.ContextMenu();
            this.menuItemRestart = new System.Windows.Forms.MenuItem();
            this.menuItemPause = new System.Windows.Forms.MenuItem();
            this.menuItemContinue = new System.Windows.Forms.MenuItem();
            this.menuItemCu361 = new System.Windows.Forms.MenuItem();
            this.numIn = new System.Windows.Forms.NumericUpDown();
            this.numOut1 = new System.Windows.Forms.NumericUpDown();
            this.numOut2 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.labelInitLevelUnit = new System.Windows.Forms.Label();
            this.numInit = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.labelCurrentDepthUnit = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbVolume = new System.Windows.Forms.TextBox();
            this.labelCurrentVolUnit = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.picNokia = new System.Windows.Forms.PictureBox();
            this.tbSMS = new System.Windows.Forms.TextBox();
            this.contextMenuSms = new System.Windows.Forms.ContextMenu();
            this.menuItemClearSmsDisplay = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSmsHelp = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.miSmsforcerelay = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.tbPitDepth = new System.Windows.Forms.TextBox();
            this.gridDO = new System.Windows.Forms.DataGrid();
            this.dvDo = new System.Data.DataView();
            this.doTable = new System.Data.DataTable();
            this.dcDo = new System.Data.DataColumn();
            this.dcName = new System.Data.DataColumn();
            this.dcFunction = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn12 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn13 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.gridDI = new System.Windows.Forms.DataGrid();
            this.dvDi = new System.Data.DataView();
            this.diTable = new System.Data.DataTable();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dsIO = new System.Data.DataSet();
            this.aiTable = new System.Data.DataTable();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dvAi = new System.Data.DataView();
            this.gridAI = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.imageListBtnIcons = new System.Windows.Forms.ImageList(this.components);
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFlow = new System.Windows.Forms.TabPage();
            this.panelPP = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbSI = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.labelCurrentLevelUnit = new System.Windows.Forms.Label();
            this.tbPitLevel = new System.Windows.Forms.TextBox();
            this.numVol = new System.Windows.Forms.NumericUpDown();
            this.labelInitVolUnit = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.numDepth = new System.Windows.Forms.NumericUpDown();
            this.labelInitDepthUnit = new System.Windows.Forms.Label();
            this.btnLoadParameters = new System.Windows.Forms.Button();
            this.btnSaveParameters = new System.Windows.Forms.Button();
            this.btnRampCreator = new System.Windows.Forms.Button();
            this.btnPumpStartsCalculator = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.rbUs = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnShowHideCu361 = new System.Windows.Forms.Button();
            this.tabPageIO = new System.Windows.Forms.TabPage();
            this.panelIO = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabPageAlarms = new System.Windows.Forms.TabPage();
            this.panelAlarms = new System.Windows.Forms.Panel();
            this.cbForcePump2FbLow = new System.Windows.Forms.CheckBox();
            this.cbForcePump1FbLow = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cblistPump2Alarms = new System.Windows.Forms.CheckedListBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cblistPump1Alarms = new System.Windows.Forms.CheckedListBox();
            this.cblistSysAlarms = new System.Windows.Forms.CheckedListBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPageSMS = new System.Windows.Forms.TabPage();
            this.panelSms = new System.Windows.Forms.Panel();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.btnSendSms = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rtbSmsLog = new System.Windows.Forms.RichTextBox();
            this.contextMenuLog = new System.Windows.Forms.ContextMenu();
            this.menuItemClearLog = new System.Windows.Forms.MenuItem();
            this.label18 = new System.Windows.Forms.Label();
            this.tbSendersNo = new System.Windows.Forms.TextBox();
            this.onOffAutoGraphicPump2 = new display_viewer.display.OnOffAutoGraphic();
            this.onOffAutoGraphicPump1 = new display_viewer.display.OnOffAutoGraphic();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.onOffBulbCustomRelay = new display_viewer.display.OnOffBulb();
            this.onOffBulbAlarmRelay = new display_viewer.display.OnOffBulb();
            this.onOffBulbAlarmAndWarning = new display_viewer.display.OnOffBulb();
            this.onOffBulbUrgentAlarm = new display_viewer.display.OnOffBulb();
            this.onOffBulbHighLevel = new display_viewer.display.OnOffBulb();
            this.numOut3 = new System.Windows.Forms.NumericUpDown();
            this.numOut4 = new System.Windows.Forms.NumericUpDown();
            this.numOut5 = new System.Windows.Forms.NumericUpDown();
            this.numOut6 = new System.Windows.Forms.NumericUpDown();
            this.onOffBulbCustomAlarmRelay = new display_viewer.display.OnOffBulb();
            this.splitterMain = new System.Windows.Forms.Splitter();
            this.onOffAutoGraphicPump4 = new display_viewer.display.OnOffAutoGraphic();
            this.onOffAutoGraphicPump5 = new display_viewer.display.OnOffAutoGraphic();
            this.onOffAutoGraphicPump6 = new display_viewer.display.OnOffAutoGraphic();
            this.onOffAutoGraphicPump3 = new display_viewer.display.OnOffAutoGraphic();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelPump1 = new System.Windows.Forms.Label();
            this.labelPump2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelPump5 = new System.Windows.Forms.Label();
            this.labelPump4 = new System.Windows.Forms.Label();
            this.labelPump6 = new System.Windows.Forms.Label();
            this.labelPump3 = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelFill = new System.Windows.Forms.Panel();
            this.panelMk1Cover2 = new System.Windows.Forms.Panel();
            this.panelMk1Cover1 = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNokia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvDo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvDi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsIO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aiTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvAi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAI)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageFlow.SuspendLayout();
            this.panelPP.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageIO.SuspendLayout();
            this.panelIO.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabPageAlarms.SuspendLayout();
            this.panelAlarms.SuspendLayout();
            this.tabPageSMS.SuspendLayout();
            this.panelSms.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOut3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut6)).BeginInit();
            this.panelRight.SuspendLayout();
            this.panelFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPitGraphic
            // 
            this.mPitGraphic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPitGraphic.ContextMenu = this.contextMenuPit;
            this.mPitGraphic.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.mPitGraphic.Location = new System.Drawing.Point(6, 10);
            this.mPitGraphic.Mixer = display_viewer.control.MixerState.NotPresent;
            this.mPitGraphic.Name = "mPitGraphic";
            this.mPitGraphic.NoOfPumps = 2;
            this.mPitGraphic.PitDepth = 5F;
            this.mPitGraphic.PitLevelControl = display_viewer.control.PitLevelControlType.PressureSensor;
            this.mPitGraphic.PitVolume = 5F;
            this.mPitGraphic.Size = new System.Drawing.Size(436, 356);
            this.mPitGraphic.TabIndex = 0;
            // 
            // contextMenuPit
            // 
            this.contextMenuPit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRestart,
            this.menuItemPause,
            this.menuItemContinue,
            this.menuItemCu361});
            // 
            // menuItemRestart
            // 
            this.menuItemRestart.Index = 0;
            this.menuItemRestart.Text = "Restart";
            this.menuItemRestart.Click += new System.EventHandler(this.menuItemRestart_Click);
            // 
            // menuItemPause
            // 
            this.menuItemPause.Index = 1;
            this.menuItemPause.Text = "Pause";
            this.menuItemPause.Click += new System.EventHandler(this.menuItemPause_Click);
            // 
            // menuItemContinue
            // 
            this.menuItemContinue.Index = 2;
            this.menuItemContinue.Text = "Continue";
            this.menuItemContinue.Click += new System.EventHandler(this.menuItemContinue_Click);
            // 
            // menuItemCu361
            // 
            this.menuItemCu361.Index = 3;
            this.menuItemCu361.Text = "CU 361";
            this.menuItemCu361.Click += new System.EventHandler(this.menuItemCu361_Click);
            // 
            // numIn
            // 
            this.numIn.ContextMenu = this.contextMenuPit;
            this.numIn.DecimalPlaces = 1;
            this.numIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numIn.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numIn.Location = new System.Drawing.Point(20, 84);
            this.numIn.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numIn.Name = "numIn";
            this.numIn.Size = new System.Drawing.Size(48, 20);
            this.numIn.TabIndex = 1;
            this.numIn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numIn, "Inlet, flow [m³/h]");
            this.numIn.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numIn.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numIn.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // numOut1
            // 
            this.numOut1.ContextMenu = this.contextMenuPit;
            this.numOut1.DecimalPlaces = 1;
            this.numOut1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut1.Location = new System.Drawing.Point(100, 312);
            this.numOut1.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut1.Name = "numOut1";
            this.numOut1.Size = new System.Drawing.Size(48, 20);
            this.numOut1.TabIndex = 3;
            this.numOut1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut1, "Pump 1, flow [m³/h]");
            this.numOut1.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut1.Visible = false;
            this.numOut1.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut1.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // numOut2
            // 
            this.numOut2.ContextMenu = this.contextMenuPit;
            this.numOut2.DecimalPlaces = 1;
            this.numOut2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut2.Location = new System.Drawing.Point(148, 332);
            this.numOut2.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut2.Name = "numOut2";
            this.numOut2.Size = new System.Drawing.Size(48, 20);
            this.numOut2.TabIndex = 5;
            this.numOut2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut2, "Pump 2, flow [m³/h]");
            this.numOut2.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut2.Visible = false;
            this.numOut2.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut2.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(184, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 16);
            this.label7.TabIndex = 4;
            this.label7.Text = "Initial values";
            // 
            // labelInitLevelUnit
            // 
            this.labelInitLevelUnit.Location = new System.Drawing.Point(240, 160);
            this.labelInitLevelUnit.Name = "labelInitLevelUnit";
            this.labelInitLevelUnit.Size = new System.Drawing.Size(24, 16);
            this.labelInitLevelUnit.TabIndex = 19;
            this.labelInitLevelUnit.Text = "m";
            // 
            // numInit
            // 
            this.numInit.DecimalPlaces = 1;
            this.numInit.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numInit.Location = new System.Drawing.Point(184, 160);
            this.numInit.Name = "numInit";
            this.numInit.Size = new System.Drawing.Size(56, 20);
            this.numInit.TabIndex = 18;
            this.numInit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numInit, "Initial surface level");
            this.numInit.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numInit.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numInit.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numInit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numInit_KeyPress);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 120);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "Depth";
            // 
            // labelCurrentDepthUnit
            // 
            this.labelCurrentDepthUnit.Location = new System.Drawing.Point(144, 120);
            this.labelCurrentDepthUnit.Name = "labelCurrentDepthUnit";
            this.labelCurrentDepthUnit.Size = new System.Drawing.Size(24, 16);
            this.labelCurrentDepthUnit.TabIndex = 12;
            this.labelCurrentDepthUnit.Text = "m";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(16, 80);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "Volume";
            // 
            // tbVolume
            // 
            this.tbVolume.Location = new System.Drawing.Point(96, 80);
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.ReadOnly = true;
            this.tbVolume.Size = new System.Drawing.Size(48, 20);
            this.tbVolume.TabIndex = 6;
            this.tbVolume.TabStop = false;
            this.tbVolume.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.tbVolume, "loaded from CU 361 (readonly)");
            // 
            // labelCurrentVolUnit
            // 
            this.labelCurrentVolUnit.Location = new System.Drawing.Point(144, 80);
            this.labelCurrentVolUnit.Name = "labelCurrentVolUnit";
            this.labelCurrentVolUnit.Size = new System.Drawing.Size(40, 16);
            this.labelCurrentVolUnit.TabIndex = 7;
            this.labelCurrentVolUnit.Text = "m³";
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRestart.BackColor = System.Drawing.SystemColors.Control;
            this.btnRestart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRestart.Location = new System.Drawing.Point(24, 32);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(60, 40);
            this.btnRestart.TabIndex = 0;
            this.btnRestart.Text = "Restart";
            this.toolTip.SetToolTip(this.btnRestart, "Reapply initial values and start simulation");
            this.btnRestart.UseVisualStyleBackColor = false;
            this.btnRestart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // picNokia
            // 
            this.picNokia.Image = ((System.Drawing.Image)(resources.GetObject("picNokia.Image")));
            this.picNokia.Location = new System.Drawing.Point(16, 16);
            this.picNokia.Name = "picNokia";
            this.picNokia.Size = new System.Drawing.Size(176, 176);
            this.picNokia.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picNokia.TabIndex = 26;
            this.picNokia.TabStop = false;
            // 
            // tbSMS
            // 
            this.tbSMS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSMS.ContextMenu = this.contextMenuSms;
            this.tbSMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.tbSMS.Location = new System.Drawing.Point(40, 54);
            this.tbSMS.Multiline = true;
            this.tbSMS.Name = "tbSMS";
            this.tbSMS.Size = new System.Drawing.Size(128, 120);
            this.tbSMS.TabIndex = 0;
            this.tbSMS.Text = "<Type a message to CU 361>";
            this.tbSMS.Leave += new System.EventHandler(this.tbSMS_Leave);
            this.tbSMS.Enter += new System.EventHandler(this.tbSMS_Enter);
            // 
            // contextMenuSms
            // 
            this.contextMenuSms.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemClearSmsDisplay,
            this.menuItem1,
            this.miSmsHelp,
            this.menuItem9,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem6,
            this.miSmsforcerelay,
            this.menuItem7,
            this.menuItem8});
            // 
            // menuItemClearSmsDisplay
            // 
            this.menuItemClearSmsDisplay.Index = 0;
            this.menuItemClearSmsDisplay.Text = "Clear display";
            this.menuItemClearSmsDisplay.Click += new System.EventHandler(this.menuItemClearSmsDisplay_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.DefaultItem = true;
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "Insert SMS command:";
            // 
            // miSmsHelp
            // 
            this.miSmsHelp.Index = 2;
            this.miSmsHelp.Text = " Help";
            this.miSmsHelp.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 3;
            this.menuItem9.Text = " Ack";
            this.menuItem9.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 4;
            this.menuItem2.Text = " AlarmReset";
            this.menuItem2.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = " GetAlarms";
            this.menuItem3.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 6;
            this.menuItem4.Text = " Status";
            this.menuItem4.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = " Auto";
            this.menuItem5.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 8;
            this.menuItem6.Text = " Interlock";
            this.menuItem6.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // miSmsforcerelay
            // 
            this.miSmsforcerelay.Index = 9;
            this.miSmsforcerelay.Text = " ForceRelay";
            this.miSmsforcerelay.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 10;
            this.menuItem7.Text = " ReleaseRelay";
            this.menuItem7.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 11;
            this.menuItem8.Text = " SignalLevel";
            this.menuItem8.Click += new System.EventHandler(this.InsertSmsCommand_Click);
            // 
            // btnPause
            // 
            this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPause.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPause.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPause.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnPause.Location = new System.Drawing.Point(104, 32);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(60, 40);
            this.btnPause.TabIndex = 1;
            this.btnPause.Text = "Pause";
            this.toolTip.SetToolTip(this.btnPause, "Pause simulation");
            this.btnPause.UseVisualStyleBackColor = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnContinue.BackColor = System.Drawing.SystemColors.Control;
            this.btnContinue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnContinue.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnContinue.Location = new System.Drawing.Point(184, 32);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(60, 40);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "Continue";
            this.toolTip.SetToolTip(this.btnContinue, "Continue simulation");
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // tbPitDepth
            // 
            this.tbPitDepth.Location = new System.Drawing.Point(96, 120);
            this.tbPitDepth.Name = "tbPitDepth";
            this.tbPitDepth.ReadOnly = true;
            this.tbPitDepth.Size = new System.Drawing.Size(48, 20);
            this.tbPitDepth.TabIndex = 11;
            this.tbPitDepth.TabStop = false;
            this.tbPitDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.tbPitDepth, "loaded from CU 361 (readonly)");
            // 
            // gridDO
            // 
            this.gridDO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDO.CaptionVisible = false;
            this.gridDO.DataMember = "";
            this.gridDO.DataSource = this.dvDo;
            this.gridDO.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDO.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDO.Location = new System.Drawing.Point(8, 0);
            this.gridDO.Name = "gridDO";
            this.gridDO.RowHeadersVisible = false;
            this.gridDO.Size = new System.Drawing.Size(308, 144);
            this.gridDO.TabIndex = 0;
            this.gridDO.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle3});
            this.gridDO.TabStop = false;
            this.toolTip.SetToolTip(this.gridDO, "Digital outputs (readonly)");
            // 
            // dvDo
            // 
            this.dvDo.AllowDelete = false;
            this.dvDo.AllowEdit = false;
            this.dvDo.AllowNew = false;
            this.dvDo.RowFilter = "Function <> \'No function\'";
            this.dvDo.Sort = "DO";
            this.dvDo.Table = this.doTable;
            // 
            // doTable
            // 
            this.doTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcDo,
            this.dcName,
            this.dcFunction,
            this.dcValue,
            this.dataColumn4,
            this.dataColumn5});
            this.doTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "DO"}, true)});
            this.doTable.PrimaryKey = new System.Data.DataColumn[] {
        this.dcDo};
            this.doTable.TableName = "doTable";
            // 
            // dcDo
            // 
            this.dcDo.AllowDBNull = false;
            this.dcDo.AutoIncrement = true;
            this.dcDo.ColumnName = "DO";
            this.dcDo.DataType = typeof(int);
            // 
            // dcName
            // 
            this.dcName.ColumnName = "Output";
            // 
            // dcFunction
            // 
            this.dcFunction.ColumnName = "Function";
            // 
            // dcValue
            // 
            this.dcValue.ColumnName = "Value";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "FunctionId";
            this.dataColumn4.DataType = typeof(int);
            this.dataColumn4.DefaultValue = -1;
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "RawValue";
            this.dataColumn5.DataType = typeof(int);
            this.dataColumn5.DefaultValue = -1;
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.DataGrid = this.gridDO;
            this.dataGridTableStyle3.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn10,
            this.dataGridTextBoxColumn11,
            this.dataGridTextBoxColumn12,
            this.dataGridTextBoxColumn13});
            this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle3.MappingName = "doTable";
            this.dataGridTableStyle3.RowHeadersVisible = false;
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.Format = "";
            this.dataGridTextBoxColumn10.FormatInfo = null;
            this.dataGridTextBoxColumn10.HeaderText = "DO";
            this.dataGridTextBoxColumn10.MappingName = "DO";
            this.dataGridTextBoxColumn10.Width = 25;
            // 
            // dataGridTextBoxColumn11
            // 
            this.dataGridTextBoxColumn11.Format = "";
            this.dataGridTextBoxColumn11.FormatInfo = null;
            this.dataGridTextBoxColumn11.HeaderText = "Output";
            this.dataGridTextBoxColumn11.MappingName = "Output";
            this.dataGridTextBoxColumn11.Width = 75;
            // 
            // dataGridTextBoxColumn12
            // 
            this.dataGridTextBoxColumn12.Format = "";
            this.dataGridTextBoxColumn12.FormatInfo = null;
            this.dataGridTextBoxColumn12.HeaderText = "Function";
            this.dataGridTextBoxColumn12.MappingName = "Function";
            this.dataGridTextBoxColumn12.Width = 125;
            // 
            // dataGridTextBoxColumn13
            // 
            this.dataGridTextBoxColumn13.Format = "";
            this.dataGridTextBoxColumn13.FormatInfo = null;
            this.dataGridTextBoxColumn13.HeaderText = "Value";
            this.dataGridTextBoxColumn13.MappingName = "Value";
            this.dataGridTextBoxColumn13.Width = 75;
            // 
            // gridDI
            // 
            this.gridDI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDI.CaptionVisible = false;
            this.gridDI.DataMember = "";
            this.gridDI.DataSource = this.dvDi;
            this.gridDI.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDI.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDI.Location = new System.Drawing.Point(8, 0);
            this.gridDI.Name = "gridDI";
            this.gridDI.PreferredRowHeight = 14;
            this.gridDI.RowHeadersVisible = false;
            this.gridDI.Size = new System.Drawing.Size(308, 184);
            this.gridDI.TabIndex = 0;
            this.gridDI.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.gridDI.TabStop = false;
            this.toolTip.SetToolTip(this.gridDI, "Digital inputs (readonly)");
            // 
            // dvDi
            // 
            this.dvDi.AllowDelete = false;
            this.dvDi.AllowEdit = false;
            this.dvDi.AllowNew = false;
            this.dvDi.RowFilter = "Function <> \'No function\'";
            this.dvDi.Table = this.diTable;
            // 
            // diTable
            // 
            this.diTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn1,
            this.dataColumn2});
            this.diTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "DI"}, true)});
            this.diTable.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn6};
            this.diTable.TableName = "diTable";
            // 
            // dataColumn6
            // 
            this.dataColumn6.AllowDBNull = false;
            this.dataColumn6.ColumnName = "DI";
            this.dataColumn6.DataType = typeof(int);
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Input";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Function";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Value";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Logic";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "FunctionId";
            this.dataColumn1.DataType = typeof(int);
            this.dataColumn1.DefaultValue = 0;
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "RawValue";
            this.dataColumn2.DataType = typeof(int);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.gridDI;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3,
            this.dataGridTextBoxColumn4,
            this.dataGridTextBoxColumn5});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "diTable";
            this.dataGridTableStyle1.RowHeadersVisible = false;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "DI";
            this.dataGridTextBoxColumn1.MappingName = "DI";
            this.dataGridTextBoxColumn1.Width = 25;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Input";
            this.dataGridTextBoxColumn2.MappingName = "Input";
            this.dataGridTextBoxColumn2.Width = 75;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Function";
            this.dataGridTextBoxColumn3.MappingName = "Function";
            this.dataGridTextBoxColumn3.Width = 115;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "Value";
            this.dataGridTextBoxColumn4.MappingName = "Value";
            this.dataGridTextBoxColumn4.Width = 50;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "Logic";
            this.dataGridTextBoxColumn5.MappingName = "Logic";
            this.dataGridTextBoxColumn5.Width = 35;
            // 
            // dsIO
            // 
            this.dsIO.DataSetName = "doDataSet";
            this.dsIO.Locale = new System.Globalization.CultureInfo("da-DK");
            this.dsIO.Tables.AddRange(new System.Data.DataTable[] {
            this.doTable,
            this.diTable,
            this.aiTable});
            // 
            // aiTable
            // 
            this.aiTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn3});
            this.aiTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "AI"}, true)});
            this.aiTable.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn11};
            this.aiTable.TableName = "aiTable";
            // 
            // dataColumn11
            // 
            this.dataColumn11.AllowDBNull = false;
            this.dataColumn11.ColumnName = "AI";
            this.dataColumn11.DataType = typeof(int);
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "Input";
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "Function";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "Value";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "FunctionId";
            this.dataColumn3.DataType = typeof(int);
            this.dataColumn3.DefaultValue = 0;
            // 
            // dvAi
            // 
            this.dvAi.AllowDelete = false;
            this.dvAi.AllowEdit = false;
            this.dvAi.AllowNew = false;
            this.dvAi.RowFilter = "Function <> \'No function\'";
            this.dvAi.Table = this.aiTable;
            // 
            // gridAI
            // 
            this.gridAI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridAI.CaptionVisible = false;
            this.gridAI.DataMember = "";
            this.gridAI.DataSource = this.dvAi;
            this.gridAI.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridAI.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridAI.Location = new System.Drawing.Point(8, 8);
            this.gridAI.Name = "gridAI";
            this.gridAI.RowHeadersVisible = false;
            this.gridAI.Size = new System.Drawing.Size(308, 130);
            this.gridAI.TabIndex = 0;
            this.gridAI.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle2});
            this.gridAI.TabStop = false;
            this.toolTip.SetToolTip(this.gridAI, "Analog inputs (readonly)");
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.DataGrid = this.gridAI;
            this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn6,
            this.dataGridTextBoxColumn7,
            this.dataGridTextBoxColumn8,
            this.dataGridTextBoxColumn9});
            this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle2.MappingName = "aiTable";
            this.dataGridTableStyle2.ReadOnly = true;
            this.dataGridTableStyle2.RowHeadersVisible = false;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.Format = "";
            this.dataGridTextBoxColumn6.FormatInfo = null;
            this.dataGridTextBoxColumn6.HeaderText = "AI";
            this.dataGridTextBoxColumn6.MappingName = "AI";
            this.dataGridTextBoxColumn6.Width = 25;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.Format = "";
            this.dataGridTextBoxColumn7.FormatInfo = null;
            this.dataGridTextBoxColumn7.HeaderText = "Input";
            this.dataGridTextBoxColumn7.MappingName = "Input";
            this.dataGridTextBoxColumn7.Width = 75;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.Format = "";
            this.dataGridTextBoxColumn8.FormatInfo = null;
            this.dataGridTextBoxColumn8.HeaderText = "Function";
            this.dataGridTextBoxColumn8.MappingName = "Function";
            this.dataGridTextBoxColumn8.Width = 125;
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.Format = "";
            this.dataGridTextBoxColumn9.FormatInfo = null;
            this.dataGridTextBoxColumn9.HeaderText = "Value";
            this.dataGridTextBoxColumn9.MappingName = "Value";
            this.dataGridTextBoxColumn9.Width = 75;
            // 
            // imageListBtnIcons
            // 
            this.imageListBtnIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBtnIcons.ImageStream")));
            this.imageListBtnIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBtnIcons.Images.SetKeyName(0, "");
            // 
            // tabControl
            // 
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl.Controls.Add(this.tabPageFlow);
            this.tabControl.Controls.Add(this.tabPageIO);
            this.tabControl.Controls.Add(this.tabPageAlarms);
            this.tabControl.Controls.Add(this.tabPageSMS);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(332, 518);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageFlow
            // 
            this.tabPageFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPageFlow.Controls.Add(this.panelPP);
            this.tabPageFlow.Location = new System.Drawing.Point(4, 25);
            this.tabPageFlow.Name = "tabPageFlow";
            this.tabPageFlow.Size = new System.Drawing.Size(324, 489);
            this.tabPageFlow.TabIndex = 3;
            this.tabPageFlow.Text = "Simulation";
            // 
            // panelPP
            // 
            this.panelPP.Controls.Add(this.groupBox4);
            this.panelPP.Controls.Add(this.groupBox3);
            this.panelPP.Controls.Add(this.groupBox2);
            this.panelPP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPP.Location = new System.Drawing.Point(0, 0);
            this.panelPP.Name = "panelPP";
            this.panelPP.Size = new System.Drawing.Size(322, 487);
            this.panelPP.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbSI);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.labelCurrentLevelUnit);
            this.groupBox4.Controls.Add(this.tbPitLevel);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.labelCurrentVolUnit);
            this.groupBox4.Controls.Add(this.labelInitLevelUnit);
            this.groupBox4.Controls.Add(this.labelCurrentDepthUnit);
            this.groupBox4.Controls.Add(this.numInit);
            this.groupBox4.Controls.Add(this.tbPitDepth);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.tbVolume);
            this.groupBox4.Controls.Add(this.numVol);
            this.groupBox4.Controls.Add(this.labelInitVolUnit);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.numDepth);
            this.groupBox4.Controls.Add(this.labelInitDepthUnit);
            this.groupBox4.Controls.Add(this.btnLoadParameters);
            this.groupBox4.Controls.Add(this.btnSaveParameters);
            this.groupBox4.Controls.Add(this.btnRampCreator);
            this.groupBox4.Controls.Add(this.btnPumpStartsCalculator);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.rbUs);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox4.Location = new System.Drawing.Point(16, 16);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(296, 256);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Pit Parameters";
            // 
            // rbSI
            // 
            this.rbSI.Checked = true;
            this.rbSI.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbSI.Location = new System.Drawing.Point(96, 16);
            this.rbSI.Name = "rbSI";
            this.rbSI.Size = new System.Drawing.Size(80, 24);
            this.rbSI.TabIndex = 1;
            this.rbSI.TabStop = true;
            this.rbSI.Text = "Metric";
            this.rbSI.CheckedChanged += new System.EventHandler(this.rbSI_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "Level";
            // 
            // labelCurrentLevelUnit
            // 
            this.labelCurrentLevelUnit.Location = new System.Drawing.Point(144, 160);
            this.labelCurrentLevelUnit.Name = "labelCurrentLevelUnit";
            this.labelCurrentLevelUnit.Size = new System.Drawing.Size(24, 16);
            this.labelCurrentLevelUnit.TabIndex = 17;
            this.labelCurrentLevelUnit.Text = "m";
            // 
            // tbPitLevel
            // 
            this.tbPitLevel.Location = new System.Drawing.Point(96, 160);
            this.tbPitLevel.Name = "tbPitLevel";
            this.tbPitLevel.ReadOnly = true;
            this.tbPitLevel.Size = new System.Drawing.Size(48, 20);
            this.tbPitLevel.TabIndex = 16;
            this.tbPitLevel.TabStop = false;
            this.tbPitLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.tbPitLevel, "loaded from CU 361 (readonly)");
            // 
            // numVol
            // 
            this.numVol.DecimalPlaces = 1;
            this.numVol.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numVol.Location = new System.Drawing.Point(184, 80);
            this.numVol.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numVol.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numVol.Name = "numVol";
            this.numVol.Size = new System.Drawing.Size(56, 20);
            this.numVol.TabIndex = 8;
            this.numVol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numVol, "Initial surface level");
            this.numVol.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numVol.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numVol.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numVol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numInit_KeyPress);
            // 
            // labelInitVolUnit
            // 
            this.labelInitVolUnit.Location = new System.Drawing.Point(240, 80);
            this.labelInitVolUnit.Name = "labelInitVolUnit";
            this.labelInitVolUnit.Size = new System.Drawing.Size(40, 16);
            this.labelInitVolUnit.TabIndex = 9;
            this.labelInitVolUnit.Text = "m³";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(96, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 16);
            this.label21.TabIndex = 3;
            this.label21.Text = "Current values";
            // 
            // numDepth
            // 
            this.numDepth.DecimalPlaces = 1;
            this.numDepth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numDepth.Location = new System.Drawing.Point(184, 120);
            this.numDepth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numDepth.Name = "numDepth";
            this.numDepth.Size = new System.Drawing.Size(56, 20);
            this.numDepth.TabIndex = 13;
            this.numDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numDepth, "Initial surface level");
            this.numDepth.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numDepth.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numDepth.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numInit_KeyPress);
            // 
            // labelInitDepthUnit
            // 
            this.labelInitDepthUnit.Location = new System.Drawing.Point(240, 120);
            this.labelInitDepthUnit.Name = "labelInitDepthUnit";
            this.labelInitDepthUnit.Size = new System.Drawing.Size(24, 16);
            this.labelInitDepthUnit.TabIndex = 14;
            this.labelInitDepthUnit.Text = "m";
            // 
            // btnLoadParameters
            // 
            this.btnLoadParameters.BackColor = System.Drawing.SystemColors.Control;
            this.btnLoadParameters.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoadParameters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLoadParameters.Location = new System.Drawing.Point(24, 192);
            this.btnLoadParameters.Name = "btnLoadParameters";
            this.btnLoadParameters.Size = new System.Drawing.Size(60, 24);
            this.btnLoadParameters.TabIndex = 20;
            this.btnLoadParameters.Text = "Load...";
            this.toolTip.SetToolTip(this.btnLoadParameters, "Load parameters and flow values from a file");
            this.btnLoadParameters.UseVisualStyleBackColor = false;
            this.btnLoadParameters.Click += new System.EventHandler(this.btnLoadParameters_Click);
            // 
            // btnSaveParameters
            // 
            this.btnSaveParameters.BackColor = System.Drawing.SystemColors.Control;
            this.btnSaveParameters.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveParameters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveParameters.Location = new System.Drawing.Point(24, 224);
            this.btnSaveParameters.Name = "btnSaveParameters";
            this.btnSaveParameters.Size = new System.Drawing.Size(60, 24);
            this.btnSaveParameters.TabIndex = 22;
            this.btnSaveParameters.Text = "Save...";
            this.toolTip.SetToolTip(this.btnSaveParameters, "Save parameters and flow values to a file");
            this.btnSaveParameters.UseVisualStyleBackColor = false;
            this.btnSaveParameters.Click += new System.EventHandler(this.btnSaveParameters_Click);
            // 
            // btnRampCreator
            // 
            this.btnRampCreator.BackColor = System.Drawing.SystemColors.Control;
            this.btnRampCreator.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRampCreator.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRampCreator.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.btnRampCreator.Location = new System.Drawing.Point(104, 192);
            this.btnRampCreator.Name = "btnRampCreator";
            this.btnRampCreator.Size = new System.Drawing.Size(144, 24);
            this.btnRampCreator.TabIndex = 21;
            this.btnRampCreator.Text = "Ramp assistant...";
            this.toolTip.SetToolTip(this.btnRampCreator, "Open the ramp assistent that sets the inlet flow");
            this.btnRampCreator.UseVisualStyleBackColor = false;
            this.btnRampCreator.Click += new System.EventHandler(this.btnRampCreator_Click);
            // 
            // btnPumpStartsCalculator
            // 
            this.btnPumpStartsCalculator.BackColor = System.Drawing.SystemColors.Control;
            this.btnPumpStartsCalculator.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPumpStartsCalculator.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPumpStartsCalculator.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.btnPumpStartsCalculator.Location = new System.Drawing.Point(104, 224);
            this.btnPumpStartsCalculator.Name = "btnPumpStartsCalculator";
            this.btnPumpStartsCalculator.Size = new System.Drawing.Size(144, 24);
            this.btnPumpStartsCalculator.TabIndex = 23;
            this.btnPumpStartsCalculator.Text = "Pump starts calculator...";
            this.toolTip.SetToolTip(this.btnPumpStartsCalculator, "Open the pump starts calculator");
            this.btnPumpStartsCalculator.UseVisualStyleBackColor = false;
            this.btnPumpStartsCalculator.Click += new System.EventHandler(this.btnPumpStartsCalculator_Click);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(16, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(64, 12);
            this.label23.TabIndex = 0;
            this.label23.Text = "Units";
            // 
            // rbUs
            // 
            this.rbUs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbUs.Location = new System.Drawing.Point(176, 16);
            this.rbUs.Name = "rbUs";
            this.rbUs.Size = new System.Drawing.Size(96, 24);
            this.rbUs.TabIndex = 2;
            this.rbUs.Text = "US";
            this.rbUs.CheckedChanged += new System.EventHandler(this.rbSI_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnPause);
            this.groupBox3.Controls.Add(this.btnContinue);
            this.groupBox3.Controls.Add(this.btnRestart);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(16, 392);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(296, 88);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Simulator Controls";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSave);
            this.groupBox2.Controls.Add(this.btnLoad);
            this.groupBox2.Controls.Add(this.btnShowHideCu361);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(16, 288);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 88);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "CU 361 Configuration";
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.Location = new System.Drawing.Point(104, 32);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 40);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save...";
            this.toolTip.SetToolTip(this.btnSave, "Save the current CU 361 configuration");
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btnLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLoad.Location = new System.Drawing.Point(24, 32);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(60, 40);
            this.btnLoad.TabIndex = 0;
            this.btnLoad.Text = "Load...";
            this.toolTip.SetToolTip(this.btnLoad, "Load CU 361 configuration files");
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnShowHideCu361
            // 
            this.btnShowHideCu361.BackColor = System.Drawing.SystemColors.Control;
            this.btnShowHideCu361.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnShowHideCu361.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnShowHideCu361.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.btnShowHideCu361.Location = new System.Drawing.Point(184, 32);
            this.btnShowHideCu361.Name = "btnShowHideCu361";
            this.btnShowHideCu361.Size = new System.Drawing.Size(60, 40);
            this.btnShowHideCu361.TabIndex = 2;
            this.btnShowHideCu361.Text = "Show/hide CU 361";
            this.toolTip.SetToolTip(this.btnShowHideCu361, "Show/Hide CU 361 window");
            this.btnShowHideCu361.Click += new System.EventHandler(this.btnShowHideCu361_Click);
            // 
            // tabPageIO
            // 
            this.tabPageIO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPageIO.Controls.Add(this.panelIO);
            this.tabPageIO.Location = new System.Drawing.Point(4, 25);
            this.tabPageIO.Name = "tabPageIO";
            this.tabPageIO.Size = new System.Drawing.Size(324, 489);
            this.tabPageIO.TabIndex = 0;
            this.tabPageIO.Text = "I/O status";
            // 
            // panelIO
            // 
            this.panelIO.Controls.Add(this.splitter2);
            this.panelIO.Controls.Add(this.panel2);
            this.panelIO.Controls.Add(this.panel3);
            this.panelIO.Controls.Add(this.splitter1);
            this.panelIO.Controls.Add(this.panel4);
            this.panelIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelIO.Location = new System.Drawing.Point(0, 0);
            this.panelIO.Name = "panelIO";
            this.panelIO.Size = new System.Drawing.Size(322, 487);
            this.panelIO.TabIndex = 37;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 135);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(322, 8);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridAI);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(322, 143);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridDI);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 143);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(322, 184);
            this.panel3.TabIndex = 35;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 327);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(322, 8);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gridDO);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 335);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(322, 152);
            this.panel4.TabIndex = 36;
            // 
            // tabPageAlarms
            // 
            this.tabPageAlarms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPageAlarms.Controls.Add(this.panelAlarms);
            this.tabPageAlarms.Location = new System.Drawing.Point(4, 25);
            this.tabPageAlarms.Name = "tabPageAlarms";
            this.tabPageAlarms.Size = new System.Drawing.Size(324, 489);
            this.tabPageAlarms.TabIndex = 2;
            this.tabPageAlarms.Text = "Alarms";
            // 
            // panelAlarms
            // 
            this.panelAlarms.Controls.Add(this.cbForcePump2FbLow);
            this.panelAlarms.Controls.Add(this.cbForcePump1FbLow);
            this.panelAlarms.Controls.Add(this.label17);
            this.panelAlarms.Controls.Add(this.cblistPump2Alarms);
            this.panelAlarms.Controls.Add(this.label16);
            this.panelAlarms.Controls.Add(this.cblistPump1Alarms);
            this.panelAlarms.Controls.Add(this.cblistSysAlarms);
            this.panelAlarms.Controls.Add(this.label9);
            this.panelAlarms.Controls.Add(this.label10);
            this.panelAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarms.Location = new System.Drawing.Point(0, 0);
            this.panelAlarms.Name = "panelAlarms";
            this.panelAlarms.Size = new System.Drawing.Size(322, 487);
            this.panelAlarms.TabIndex = 0;
            // 
            // cbForcePump2FbLow
            // 
            this.cbForcePump2FbLow.AutoSize = true;
            this.cbForcePump2FbLow.Location = new System.Drawing.Point(19, 455);
            this.cbForcePump2FbLow.Name = "cbForcePump2FbLow";
            this.cbForcePump2FbLow.Size = new System.Drawing.Size(221, 17);
            this.cbForcePump2FbLow.TabIndex = 7;
            this.cbForcePump2FbLow.Text = "Force contactor feedback low for pump 2";
            this.cbForcePump2FbLow.UseVisualStyleBackColor = true;
            this.cbForcePump2FbLow.CheckedChanged += new System.EventHandler(this.cbForcePump2FbLow_CheckedChanged);
            // 
            // cbForcePump1FbLow
            // 
            this.cbForcePump1FbLow.AutoSize = true;
            this.cbForcePump1FbLow.Location = new System.Drawing.Point(19, 436);
            this.cbForcePump1FbLow.Name = "cbForcePump1FbLow";
            this.cbForcePump1FbLow.Size = new System.Drawing.Size(224, 17);
            this.cbForcePump1FbLow.TabIndex = 7;
            this.cbForcePump1FbLow.Text = "Force contactor feedback low for pump 1 ";
            this.cbForcePump1FbLow.UseVisualStyleBackColor = true;
            this.cbForcePump1FbLow.CheckedChanged += new System.EventHandler(this.cbForcePump1FbLow_CheckedChanged);
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label17.Location = new System.Drawing.Point(16, 415);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(240, 16);
            this.label17.TabIndex = 6;
            this.label17.Text = "* Requires I/O configuration";
            // 
            // cblistPump2Alarms
            // 
            this.cblistPump2Alarms.CheckOnClick = true;
            this.cblistPump2Alarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cblistPump2Alarms.Items.AddRange(new object[] {
            "On/Off/Auto Switch Fault*",
            "Common Phase Error*",
            "Overtemp. PTC/Klikson (IO 351)",
            "GENIbus Com. Error (IO 111)",
            "IO 111 Warning",
            "IO 111 Alarm"});
            this.cblistPump2Alarms.Location = new System.Drawing.Point(16, 312);
            this.cblistPump2Alarms.Name = "cblistPump2Alarms";
            this.cblistPump2Alarms.Size = new System.Drawing.Size(240, 94);
            this.cblistPump2Alarms.TabIndex = 5;
            this.toolTip.SetToolTip(this.cblistPump2Alarms, "Select one or more alarms to simulate");
            this.cblistPump2Alarms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cblistPump2Alarms_ItemCheck);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 296);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(240, 16);
            this.label16.TabIndex = 4;
            this.label16.Text = "Simulate pump 2 alarm conditions";
            // 
            // cblistPump1Alarms
            // 
            this.cblistPump1Alarms.CheckOnClick = true;
            this.cblistPump1Alarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cblistPump1Alarms.Items.AddRange(new object[] {
            "On/Off/Auto Switch Fault*",
            "Common Phase Error*",
            "Overtemp. PTC/Klikson (IO 351)",
            "GENIbus Com. Error (IO 111)",
            "IO 111 Warning",
            "IO 111 Alarm"});
            this.cblistPump1Alarms.Location = new System.Drawing.Point(16, 192);
            this.cblistPump1Alarms.Name = "cblistPump1Alarms";
            this.cblistPump1Alarms.Size = new System.Drawing.Size(240, 94);
            this.cblistPump1Alarms.TabIndex = 3;
            this.toolTip.SetToolTip(this.cblistPump1Alarms, "Select one or more alarms to simulate");
            this.cblistPump1Alarms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cblistPump1Alarms_ItemCheck);
            // 
            // cblistSysAlarms
            // 
            this.cblistSysAlarms.CheckOnClick = true;
            this.cblistSysAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.cblistSysAlarms.Items.AddRange(new object[] {
            "Float Switch Inconsistency*",
            "Conflicting Levels*",
            "Hardware Fault",
            "External Error*",
            "Main Supply Fault",
            "Communication Error IO351",
            "CIU Card Failure",
            "SCADA Callback Error",
            "SIM Card Fault"});
            this.cblistSysAlarms.Location = new System.Drawing.Point(16, 24);
            this.cblistSysAlarms.Name = "cblistSysAlarms";
            this.cblistSysAlarms.Size = new System.Drawing.Size(240, 139);
            this.cblistSysAlarms.TabIndex = 1;
            this.toolTip.SetToolTip(this.cblistSysAlarms, "Select one or more alarms to simulate");
            this.cblistSysAlarms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cblistSysAlarms_ItemCheck);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(240, 16);
            this.label9.TabIndex = 0;
            this.label9.Text = "Simulate system alarm conditions";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(240, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "Simulate pump 1 alarm conditions";
            // 
            // tabPageSMS
            // 
            this.tabPageSMS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPageSMS.Controls.Add(this.panelSms);
            this.tabPageSMS.Location = new System.Drawing.Point(4, 25);
            this.tabPageSMS.Name = "tabPageSMS";
            this.tabPageSMS.Size = new System.Drawing.Size(324, 489);
            this.tabPageSMS.TabIndex = 1;
            this.tabPageSMS.Text = "SMS";
            // 
            // panelSms
            // 
            this.panelSms.Controls.Add(this.btnClearLog);
            this.panelSms.Controls.Add(this.btnSendSms);
            this.panelSms.Controls.Add(this.groupBox1);
            this.panelSms.Controls.Add(this.label18);
            this.panelSms.Controls.Add(this.tbSendersNo);
            this.panelSms.Controls.Add(this.tbSMS);
            this.panelSms.Controls.Add(this.picNokia);
            this.panelSms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSms.Location = new System.Drawing.Point(0, 0);
            this.panelSms.Name = "panelSms";
            this.panelSms.Size = new System.Drawing.Size(322, 487);
            this.panelSms.TabIndex = 0;
            // 
            // btnClearLog
            // 
            this.btnClearLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClearLog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClearLog.Location = new System.Drawing.Point(208, 176);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(88, 24);
            this.btnClearLog.TabIndex = 30;
            this.btnClearLog.Text = "Clear Log";
            this.toolTip.SetToolTip(this.btnClearLog, "Clear SMS log");
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // btnSendSms
            // 
            this.btnSendSms.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSendSms.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSendSms.Location = new System.Drawing.Point(208, 80);
            this.btnSendSms.Name = "btnSendSms";
            this.btnSendSms.Size = new System.Drawing.Size(88, 56);
            this.btnSendSms.TabIndex = 2;
            this.btnSendSms.Text = "Send SMS";
            this.toolTip.SetToolTip(this.btnSendSms, "Simulate SMS transmission to CU 361");
            this.btnSendSms.Click += new System.EventHandler(this.btnSendSms_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.rtbSmsLog);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 200);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 282);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SMS log";
            // 
            // rtbSmsLog
            // 
            this.rtbSmsLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbSmsLog.BackColor = System.Drawing.SystemColors.ControlLight;
            this.rtbSmsLog.ContextMenu = this.contextMenuLog;
            this.rtbSmsLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbSmsLog.Location = new System.Drawing.Point(8, 16);
            this.rtbSmsLog.Name = "rtbSmsLog";
            this.rtbSmsLog.ReadOnly = true;
            this.rtbSmsLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtbSmsLog.Size = new System.Drawing.Size(292, 262);
            this.rtbSmsLog.TabIndex = 0;
            this.rtbSmsLog.Text = "";
            // 
            // contextMenuLog
            // 
            this.contextMenuLog.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemClearLog});
            // 
            // menuItemClearLog
            // 
            this.menuItemClearLog.Index = 0;
            this.menuItemClearLog.Text = "Clear log";
            this.menuItemClearLog.Click += new System.EventHandler(this.menuItemClearLog_Click);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(208, 24);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(96, 16);
            this.label18.TabIndex = 29;
            this.label18.Text = "Your phone no.";
            // 
            // tbSendersNo
            // 
            this.tbSendersNo.Location = new System.Drawing.Point(208, 40);
            this.tbSendersNo.MaxLength = 15;
            this.tbSendersNo.Name = "tbSendersNo";
            this.tbSendersNo.Size = new System.Drawing.Size(88, 20);
            this.tbSendersNo.TabIndex = 1;
            this.toolTip.SetToolTip(this.tbSendersNo, "Enter a number or a text");
            this.tbSendersNo.Leave += new System.EventHandler(this.tbSendersNo_Leave);
            this.tbSendersNo.Enter += new System.EventHandler(this.tbSendersNo_Enter);
            // 
            // onOffAutoGraphicPump2
            // 
            this.onOffAutoGraphicPump2.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump2.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump2.Location = new System.Drawing.Point(120, 384);
            this.onOffAutoGraphicPump2.Name = "onOffAutoGraphicPump2";
            this.onOffAutoGraphicPump2.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump2.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump2.TabIndex = 18;
            this.toolTip.SetToolTip(this.onOffAutoGraphicPump2, "Select operation mode for pump 2");
            this.onOffAutoGraphicPump2.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump2_OperationModeChangedEvent);
            // 
            // onOffAutoGraphicPump1
            // 
            this.onOffAutoGraphicPump1.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump1.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump1.Location = new System.Drawing.Point(12, 384);
            this.onOffAutoGraphicPump1.Name = "onOffAutoGraphicPump1";
            this.onOffAutoGraphicPump1.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump1.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump1.TabIndex = 16;
            this.toolTip.SetToolTip(this.onOffAutoGraphicPump1, "Select operation mode for pump 1");
            this.onOffAutoGraphicPump1.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump1_OperationModeChangedEvent);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // onOffBulbCustomRelay
            // 
            this.onOffBulbCustomRelay.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbCustomRelay.ContextMenu = this.contextMenuPit;
            this.onOffBulbCustomRelay.Location = new System.Drawing.Point(332, 483);
            this.onOffBulbCustomRelay.Name = "onOffBulbCustomRelay";
            this.onOffBulbCustomRelay.On = false;
            this.onOffBulbCustomRelay.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbCustomRelay.TabIndex = 32;
            this.onOffBulbCustomRelay.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbCustomRelay, "Alarm, pump 1");
            // 
            // onOffBulbAlarmRelay
            // 
            this.onOffBulbAlarmRelay.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbAlarmRelay.ContextMenu = this.contextMenuPit;
            this.onOffBulbAlarmRelay.Location = new System.Drawing.Point(332, 414);
            this.onOffBulbAlarmRelay.Name = "onOffBulbAlarmRelay";
            this.onOffBulbAlarmRelay.On = false;
            this.onOffBulbAlarmRelay.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbAlarmRelay.TabIndex = 29;
            this.onOffBulbAlarmRelay.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbAlarmRelay, "Alarm, pump 2");
            // 
            // onOffBulbAlarmAndWarning
            // 
            this.onOffBulbAlarmAndWarning.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbAlarmAndWarning.ContextMenu = this.contextMenuPit;
            this.onOffBulbAlarmAndWarning.Location = new System.Drawing.Point(332, 437);
            this.onOffBulbAlarmAndWarning.Name = "onOffBulbAlarmAndWarning";
            this.onOffBulbAlarmAndWarning.On = false;
            this.onOffBulbAlarmAndWarning.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbAlarmAndWarning.TabIndex = 30;
            this.onOffBulbAlarmAndWarning.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbAlarmAndWarning, "Alarm, pump 2");
            // 
            // onOffBulbUrgentAlarm
            // 
            this.onOffBulbUrgentAlarm.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbUrgentAlarm.ContextMenu = this.contextMenuPit;
            this.onOffBulbUrgentAlarm.Location = new System.Drawing.Point(332, 391);
            this.onOffBulbUrgentAlarm.Name = "onOffBulbUrgentAlarm";
            this.onOffBulbUrgentAlarm.On = false;
            this.onOffBulbUrgentAlarm.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbUrgentAlarm.TabIndex = 28;
            this.onOffBulbUrgentAlarm.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbUrgentAlarm, "Alarm, pump 2");
            // 
            // onOffBulbHighLevel
            // 
            this.onOffBulbHighLevel.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbHighLevel.ContextMenu = this.contextMenuPit;
            this.onOffBulbHighLevel.Location = new System.Drawing.Point(332, 368);
            this.onOffBulbHighLevel.Name = "onOffBulbHighLevel";
            this.onOffBulbHighLevel.On = false;
            this.onOffBulbHighLevel.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbHighLevel.TabIndex = 27;
            this.onOffBulbHighLevel.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbHighLevel, "Alarm, pump 2");
            // 
            // numOut3
            // 
            this.numOut3.ContextMenu = this.contextMenuPit;
            this.numOut3.DecimalPlaces = 1;
            this.numOut3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut3.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut3.Location = new System.Drawing.Point(196, 312);
            this.numOut3.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut3.Name = "numOut3";
            this.numOut3.Size = new System.Drawing.Size(48, 20);
            this.numOut3.TabIndex = 7;
            this.numOut3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut3, "Pump 3, flow [m³/h]");
            this.numOut3.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut3.Visible = false;
            this.numOut3.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut3.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // numOut4
            // 
            this.numOut4.ContextMenu = this.contextMenuPit;
            this.numOut4.DecimalPlaces = 1;
            this.numOut4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut4.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut4.Location = new System.Drawing.Point(244, 332);
            this.numOut4.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut4.Name = "numOut4";
            this.numOut4.Size = new System.Drawing.Size(48, 20);
            this.numOut4.TabIndex = 9;
            this.numOut4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut4, "Pump 4, flow [m³/h]");
            this.numOut4.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut4.Visible = false;
            this.numOut4.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut4.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // numOut5
            // 
            this.numOut5.ContextMenu = this.contextMenuPit;
            this.numOut5.DecimalPlaces = 1;
            this.numOut5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut5.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut5.Location = new System.Drawing.Point(292, 312);
            this.numOut5.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut5.Name = "numOut5";
            this.numOut5.Size = new System.Drawing.Size(48, 20);
            this.numOut5.TabIndex = 11;
            this.numOut5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut5, "Pump 5, flow [m³/h]");
            this.numOut5.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut5.Visible = false;
            this.numOut5.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut5.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // numOut6
            // 
            this.numOut6.ContextMenu = this.contextMenuPit;
            this.numOut6.DecimalPlaces = 1;
            this.numOut6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.numOut6.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numOut6.Location = new System.Drawing.Point(340, 332);
            this.numOut6.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOut6.Name = "numOut6";
            this.numOut6.Size = new System.Drawing.Size(48, 20);
            this.numOut6.TabIndex = 13;
            this.numOut6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numOut6, "Pump 6, flow [m³/h]");
            this.numOut6.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numOut6.Visible = false;
            this.numOut6.ValueChanged += new System.EventHandler(this.numUpDown_ValueChanged);
            this.numOut6.Leave += new System.EventHandler(this.numUpDown_ValueChanged);
            // 
            // onOffBulbCustomAlarmRelay
            // 
            this.onOffBulbCustomAlarmRelay.BackColor = System.Drawing.SystemColors.Control;
            this.onOffBulbCustomAlarmRelay.ContextMenu = this.contextMenuPit;
            this.onOffBulbCustomAlarmRelay.Location = new System.Drawing.Point(332, 460);
            this.onOffBulbCustomAlarmRelay.Name = "onOffBulbCustomAlarmRelay";
            this.onOffBulbCustomAlarmRelay.On = false;
            this.onOffBulbCustomAlarmRelay.Size = new System.Drawing.Size(12, 12);
            this.onOffBulbCustomAlarmRelay.TabIndex = 31;
            this.onOffBulbCustomAlarmRelay.TabStop = false;
            this.toolTip.SetToolTip(this.onOffBulbCustomAlarmRelay, "Alarm, pump 1");
            // 
            // splitterMain
            // 
            this.splitterMain.BackColor = System.Drawing.SystemColors.Control;
            this.splitterMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterMain.Location = new System.Drawing.Point(448, 0);
            this.splitterMain.MinExtra = 448;
            this.splitterMain.MinSize = 0;
            this.splitterMain.Name = "splitterMain";
            this.splitterMain.Size = new System.Drawing.Size(8, 522);
            this.splitterMain.TabIndex = 2;
            this.splitterMain.TabStop = false;
            this.toolTip.SetToolTip(this.splitterMain, "Double-click to collapse/expand");
            this.splitterMain.DoubleClick += new System.EventHandler(this.splitterMain_DoubleClick);
            this.splitterMain.MouseLeave += new System.EventHandler(this.splitterMain_MouseLeave);
            this.splitterMain.MouseEnter += new System.EventHandler(this.splitterMain_MouseEnter);
            // 
            // onOffAutoGraphicPump4
            // 
            this.onOffAutoGraphicPump4.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump4.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump4.Location = new System.Drawing.Point(12, 452);
            this.onOffAutoGraphicPump4.Name = "onOffAutoGraphicPump4";
            this.onOffAutoGraphicPump4.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump4.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump4.TabIndex = 22;
            this.onOffAutoGraphicPump4.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump4_OperationModeChangedEvent);
            // 
            // onOffAutoGraphicPump5
            // 
            this.onOffAutoGraphicPump5.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump5.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump5.Location = new System.Drawing.Point(120, 452);
            this.onOffAutoGraphicPump5.Name = "onOffAutoGraphicPump5";
            this.onOffAutoGraphicPump5.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump5.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump5.TabIndex = 24;
            this.onOffAutoGraphicPump5.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump5_OperationModeChangedEvent);
            // 
            // onOffAutoGraphicPump6
            // 
            this.onOffAutoGraphicPump6.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump6.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump6.Location = new System.Drawing.Point(228, 452);
            this.onOffAutoGraphicPump6.Name = "onOffAutoGraphicPump6";
            this.onOffAutoGraphicPump6.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump6.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump6.TabIndex = 26;
            this.onOffAutoGraphicPump6.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump6_OperationModeChangedEvent);
            // 
            // onOffAutoGraphicPump3
            // 
            this.onOffAutoGraphicPump3.BackColor = System.Drawing.SystemColors.Control;
            this.onOffAutoGraphicPump3.ContextMenu = this.contextMenuPit;
            this.onOffAutoGraphicPump3.Location = new System.Drawing.Point(228, 384);
            this.onOffAutoGraphicPump3.Name = "onOffAutoGraphicPump3";
            this.onOffAutoGraphicPump3.OperationMode = display_viewer.control.PumpOperationMode.Auto;
            this.onOffAutoGraphicPump3.Size = new System.Drawing.Size(96, 42);
            this.onOffAutoGraphicPump3.TabIndex = 20;
            this.onOffAutoGraphicPump3.OperationModeChangedEvent += new display_viewer.display.OnOffAutoGraphic.OperationModeChanged(this.onOffAutoGraphicPump3_OperationModeChangedEvent);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.ContextMenu = this.contextMenuPit;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label1.Location = new System.Drawing.Point(348, 479);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 38;
            this.label1.Text = "Custom Relay";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.ContextMenu = this.contextMenuPit;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label2.Location = new System.Drawing.Point(348, 410);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "All Alarms";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPump1
            // 
            this.labelPump1.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump1.Location = new System.Drawing.Point(8, 368);
            this.labelPump1.Name = "labelPump1";
            this.labelPump1.Size = new System.Drawing.Size(104, 64);
            this.labelPump1.TabIndex = 15;
            this.labelPump1.Text = "Pump 1";
            this.labelPump1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump1.UseMnemonic = false;
            // 
            // labelPump2
            // 
            this.labelPump2.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump2.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump2.Location = new System.Drawing.Point(116, 368);
            this.labelPump2.Name = "labelPump2";
            this.labelPump2.Size = new System.Drawing.Size(104, 64);
            this.labelPump2.TabIndex = 17;
            this.labelPump2.Text = "Pump 2";
            this.labelPump2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump2.UseMnemonic = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.ContextMenu = this.contextMenuPit;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label3.Location = new System.Drawing.Point(348, 433);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 16);
            this.label3.TabIndex = 42;
            this.label3.Text = "Alarms && Warnings";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.ContextMenu = this.contextMenuPit;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label4.Location = new System.Drawing.Point(348, 387);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 44;
            this.label4.Text = "Urgent Alarms";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.Control;
            this.label5.ContextMenu = this.contextMenuPit;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label5.Location = new System.Drawing.Point(348, 364);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 16);
            this.label5.TabIndex = 46;
            this.label5.Text = "High Level";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPump5
            // 
            this.labelPump5.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump5.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump5.Location = new System.Drawing.Point(116, 436);
            this.labelPump5.Name = "labelPump5";
            this.labelPump5.Size = new System.Drawing.Size(104, 64);
            this.labelPump5.TabIndex = 23;
            this.labelPump5.Text = "Pump 5";
            this.labelPump5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump5.UseMnemonic = false;
            // 
            // labelPump4
            // 
            this.labelPump4.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump4.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump4.Location = new System.Drawing.Point(8, 436);
            this.labelPump4.Name = "labelPump4";
            this.labelPump4.Size = new System.Drawing.Size(104, 64);
            this.labelPump4.TabIndex = 21;
            this.labelPump4.Text = "Pump 4";
            this.labelPump4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump4.UseMnemonic = false;
            // 
            // labelPump6
            // 
            this.labelPump6.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump6.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump6.Location = new System.Drawing.Point(224, 436);
            this.labelPump6.Name = "labelPump6";
            this.labelPump6.Size = new System.Drawing.Size(104, 64);
            this.labelPump6.TabIndex = 25;
            this.labelPump6.Text = "Pump 6";
            this.labelPump6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump6.UseMnemonic = false;
            // 
            // labelPump3
            // 
            this.labelPump3.BackColor = System.Drawing.SystemColors.Control;
            this.labelPump3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPump3.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelPump3.Location = new System.Drawing.Point(224, 368);
            this.labelPump3.Name = "labelPump3";
            this.labelPump3.Size = new System.Drawing.Size(104, 64);
            this.labelPump3.TabIndex = 19;
            this.labelPump3.Text = "Pump 3";
            this.labelPump3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelPump3.UseMnemonic = false;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.tabControl);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(456, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new System.Windows.Forms.Padding(2);
            this.panelRight.Size = new System.Drawing.Size(336, 522);
            this.panelRight.TabIndex = 0;
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.panelMk1Cover2);
            this.panelFill.Controls.Add(this.panelMk1Cover1);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump3);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump6);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump4);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump2);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump1);
            this.panelFill.Controls.Add(this.onOffAutoGraphicPump5);
            this.panelFill.Controls.Add(this.numOut2);
            this.panelFill.Controls.Add(this.numOut3);
            this.panelFill.Controls.Add(this.numOut4);
            this.panelFill.Controls.Add(this.numOut1);
            this.panelFill.Controls.Add(this.numOut5);
            this.panelFill.Controls.Add(this.numOut6);
            this.panelFill.Controls.Add(this.onOffBulbCustomAlarmRelay);
            this.panelFill.Controls.Add(this.label19);
            this.panelFill.Controls.Add(this.numIn);
            this.panelFill.Controls.Add(this.labelPump4);
            this.panelFill.Controls.Add(this.labelPump6);
            this.panelFill.Controls.Add(this.labelPump3);
            this.panelFill.Controls.Add(this.onOffBulbCustomRelay);
            this.panelFill.Controls.Add(this.onOffBulbAlarmRelay);
            this.panelFill.Controls.Add(this.onOffBulbAlarmAndWarning);
            this.panelFill.Controls.Add(this.onOffBulbUrgentAlarm);
            this.panelFill.Controls.Add(this.onOffBulbHighLevel);
            this.panelFill.Controls.Add(this.label1);
            this.panelFill.Controls.Add(this.label2);
            this.panelFill.Controls.Add(this.labelPump1);
            this.panelFill.Controls.Add(this.labelPump2);
            this.panelFill.Controls.Add(this.label3);
            this.panelFill.Controls.Add(this.label4);
            this.panelFill.Controls.Add(this.mPitGraphic);
            this.panelFill.Controls.Add(this.label5);
            this.panelFill.Controls.Add(this.labelPump5);
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(0, 0);
            this.panelFill.Name = "panelFill";
            this.panelFill.Padding = new System.Windows.Forms.Padding(2);
            this.panelFill.Size = new System.Drawing.Size(448, 522);
            this.panelFill.TabIndex = 1;
            // 
            // panelMk1Cover2
            // 
            this.panelMk1Cover2.Location = new System.Drawing.Point(224, 368);
            this.panelMk1Cover2.Name = "panelMk1Cover2";
            this.panelMk1Cover2.Size = new System.Drawing.Size(108, 72);
            this.panelMk1Cover2.TabIndex = 67;
            // 
            // panelMk1Cover1
            // 
            this.panelMk1Cover1.Location = new System.Drawing.Point(8, 436);
            this.panelMk1Cover1.Name = "panelMk1Cover1";
            this.panelMk1Cover1.Size = new System.Drawing.Size(324, 72);
            this.panelMk1Cover1.TabIndex = 67;
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.SystemColors.Control;
            this.label19.ContextMenu = this.contextMenuPit;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.label19.Location = new System.Drawing.Point(348, 456);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(88, 16);
            this.label19.TabIndex = 60;
            this.label19.Text = "Custom Alarms";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmPit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 522);
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.splitterMain);
            this.Controls.Add(this.panelRight);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(448, 532);
            this.Name = "frmPit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dedicated Controls Simulator";
            this.Load += new System.EventHandler(this.frmPit_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPit_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.numIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNokia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvDo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvDi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsIO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aiTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvAi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAI)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageFlow.ResumeLayout(false);
            this.panelPP.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabPageIO.ResumeLayout(false);
            this.panelIO.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabPageAlarms.ResumeLayout(false);
            this.panelAlarms.ResumeLayout(false);
            this.panelAlarms.PerformLayout();
            this.tabPageSMS.ResumeLayout(false);
            this.panelSms.ResumeLayout(false);
            this.panelSms.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numOut3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOut6)).EndInit();
            this.panelRight.ResumeLayout(false);
            this.panelFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
