using System;
using System.Threading;

using System.Data;          // For DataTable
using System.Windows.Forms; // For Message Box

using display_viewer.display;

namespace display_viewer.control
{
    ///<summary>
    /// Test Manager executes test scripts on the CU 361
    ///</summary>
    public class TestManager
    {

        ///<summary> Values used for identifying columns in the Data Table for the test script</summary>
        public enum Columns
        {
            step_no = 0,
            action  = 1,
            description = 2,
            state = 3,
            arguments = 4,
            id = 5,
            timeout = 6,
            getValue = 7
        };
        ///<summary> Values used for defining different action types</summary>
        public enum Actions
        {
            GetDatapoint,
            SetDatapoint,
            JumpToDisplay,
            KeyInput,
            Delay,
            GetAnalogInputValue,
            SetAnalogInputValue,
            GetDigitalInputValue,
            SetDigitalInputValue,
            GetDigitalOutputValue,
            LoadFlashConfig,
            DumpPicture,
            RunSubScript,
            Break,
            Comment,
            TestReport,
            GetIO111Value,
            SetIO111Value,
            ForceAlarm,
            ForceWarning,
            ReleaseAlarmAndWarning,
            LoadSimulatorConfig
        };

        ///<summary> Values used for indication the status of the step execution</summary>
        public enum TestStatus
        {
            Ready,
            Done,
            Ok,
            Failed,
            Waiting,
            Paused,
            Retrying,
            Error
        };
        
        ///<Summary>
        /// Keys that can be pressed on the CU361 interface
        ///</Summary>
        public enum CuKeys{
            Next =  18,
            Question = 63,
            Up = 17,
            Down = 19,
            Plus = 43,
            Minus = 45,
            Esc = 27,
            Ok = 13,
            Home = 23
        };

        ///<summary> Delegates and Event that can be fired when the test thread needs to update a listening object on the GUI</summary>
        public delegate void BoolDelegate(bool isPaused);
        public event BoolDelegate OnScriptExecutionPaused;
        
        public delegate void IntDelegate(int currentIndex);
        public event IntDelegate OnCurrentStepCompleted;

        public delegate void VoidDelegate();
        public event VoidDelegate OnScriptStopped;
        public event VoidDelegate OnScriptCompleted;

        public delegate void FormDelegate(Form form);
        public event FormDelegate OnCloseScript;

        ///<summary> Contains information related to the script being executed and wraps custom implementation functions</summary>
        private class Test
        {
            #region MEMBERS
            private TestManager mTestManager;
            private TestActions mTestImpl;
            private int mStartAtStepIndex;
            private DataView mDv;
            private bool mBreakOnFailure;
            private bool mQuickTest;
            private bool mCloseOnExit;
            private DataRow mCurrentStep;
            #endregion
            
            /// <summary> Delegates and Event that can be fired when the test thread needs to update a listening object on the GUI</summary>
            public event IntDelegate OnCurrentStepCompleted;
            public event VoidDelegate OnCompleteScriptRunCompleted;
            
            /// <summary> Test Constructor. By default the script execution is interrupted on the first failure </summary>
            /// <param name="creator"> Test manager owning this test </param>
            public Test(TestManager creator)
            {
                mTestManager = creator;
                mTestImpl = new TestActions(creator);
                mCloseOnExit = false;
                mBreakOnFailure = true;
                mQuickTest = true;
                mCurrentStep = null;
                mStartAtStepIndex = 0;
            }

            #region PROPERTIES
            /// <summary> Test script commands </summary>
            public System.Data.DataView DataView
            {
                get { return mDv; }
                set { mDv = value; }
            }
            /// <summary> Should automatic breaks be performed on step failures </summary>
            public bool BreakOnFailure
            {
                get { return mBreakOnFailure; }
                set { mBreakOnFailure = value; }
            }
            /// <summary> Should the 1 second delay between steps be skipped</summary>
            public bool QuickTest
            {
                get { return mQuickTest; }
                set { mQuickTest = value; }
            }
            /// <summary> Which index should be the first in the test script</summary>
            public int StartAtStepIndex
            {
                set { mStartAtStepIndex = value; }
            }
            /// <summary> Should the script terminate after completion</summary>
            public bool CloseOnExit
            {
                get { return mCloseOnExit; }
                set { mCloseOnExit = value; }
            }
            /// <summary> Return current step information for external GUI overview</summary>
            public DataRow CurrentStep
            {
                get { return mCurrentStep; }
            }
            #endregion
            /// <summary> Method executed by a thread that executes the single step on the specified index.</summary>
            public void ThreadRunSingleStep()
            {
                int step = 0;
                try
                {
                    // The step number is read before executing so that the error message can name
                    // the step; it stays 0 if the lookup itself throws.
                    step = (int)mDv[this.mStartAtStepIndex].Row[(int)Columns.step_no];
                    // The flag is cleared only when the step returns normally, so an exception
                    // from ExecuteStep leaves IsSingleStepRunning true.
                    mTestManager.IsSingleStepRunning = true;
                    this.ExecuteStep(this.mDv[mStartAtStepIndex].Row);
                    mTestManager.IsSingleStepRunning = false;
                    // Raised on the worker thread, so GUI listeners must marshal onto the UI
                    // thread themselves.
                    if (OnCurrentStepCompleted != null)
                    {
                        OnCurrentStepCompleted(step);
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure, including an unknown action thrown by ExecuteStep, ends up here
                    // instead of escaping the thread.
                    MessageBox.Show("Failed to execute test step no. " + step + System.Environment.NewLine + e.Message);
                }
            }
            /// <summary> Method executed by a thread that executes the script steps from the start index </summary>
            public void ThreadRun()
            {
                // Stays -1 if no step is reached, which keeps the completion check in the finally
                // block false.
                int step = -1;
                int i = 0;
                // Set only when the loop has run through every step, not on a stop, a failure
                // with break-on-failure or an exception.
                bool completed = false;
                try
                {
                    // RunScript has set the running flag before this thread started; RunSingleStep
                    // and the Stop path clear it from outside to end the loop.

                    // Only rows from the start index onward are reset to Ready, so results of
                    // earlier steps stay visible when resuming mid-script. This walks the table in
                    // row order while execution below walks the view order, so both orders must
                    // match for the index to point to the same rows.
                    foreach (DataRow r in mDv.Table.Rows)
                    {
                        if (i++ >= mStartAtStepIndex)
                        {
                            r[(int)Columns.state] = TestStatus.Ready;
                        }
                        
                    }
                    
                    i = 0;

                    // Go through every test step
                    foreach (DataRowView rv in mDv)
                    {
                        if (i++ >= mStartAtStepIndex)
                        {
                            // This is the step_no column value, not the view index. SaveToXmlFile
                            // numbers the rows 1 to n in view order.
                            step = (int)rv.Row.ItemArray[(int)Columns.step_no];

                            // Checked before each step, so a stop request lets the current step
                            // finish. Stopping also cancels close-on-exit.
                            if (mTestManager.IsScriptRunning == false)
                            {
                                mCloseOnExit = false;
                                return;
                            }
                            // ExecuteStep can itself block in PauseOrExitIfRequested while paused.
                            bool ok = ExecuteStep(rv.Row);

                            // A failed step ends the run without raising OnCurrentStepCompleted.
                            // The finally block still clears the running flag.
                            if (ok == false && mBreakOnFailure)
                            {
                                return;
                            }
                            // While paused, for example right after a Break step, no progress is
                            // reported, so the GUI does not scroll past the paused row.
                            if (OnCurrentStepCompleted != null && !mTestManager.Pause)
                            {
                                // Report the successful idx of the main form to make it scroll to next entry
                                OnCurrentStepCompleted(step);
                            }
                            // The delay is added after every step, including the last one.
                            if (!QuickTest)
                            {
                                // Make test slower for easier visual analysis
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    completed = true;
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Failed to execute test step no. " + step + System.Environment.NewLine + ex.Message);
                }
                finally
                {
                    // Setting this to false always raises OnScriptStopped, on normal completion as
                    // well as on a failure or stop.
                    mTestManager.IsScriptRunning = false;
                    mCurrentStep = null;
                    // Don't run this event on single step executions
                    if (completed && mStartAtStepIndex == 0 &&  step == mDv.Table.Rows.Count)
                    {
                        if (OnCompleteScriptRunCompleted != null)
                        {
                            OnCompleteScriptRunCompleted();
                        }
                    }
                }
            }

            /// <summary> Execute specific step with the implementation of the Actions type</summary>
            /// <returns> If action was executed correctly </returns>
            private bool ExecuteStep(System.Data.DataRow dr)
            {
                // The row is exposed through CurrentStep for the GUI while it executes. It is
                // reset to null only by ThreadRun.
                mCurrentStep = dr;
                // Pausing and stopping take effect here, before the action runs, so a Break step
                // pauses the following step rather than itself.
                mTestImpl.PauseOrExitIfRequested(TestStatus.Ready);
                
                Actions action =(Actions)dr.ItemArray[(int)Columns.action];

                int id = (int)(dr.ItemArray[(int)Columns.id]);
                // Empty cells are read as "" and a timeout of 0. The id cell has no such guard and
                // must hold an int.
                string arguments = (dr.ItemArray[(int)Columns.arguments]) == System.DBNull.Value ? "" : (string)dr.ItemArray[(int)Columns.arguments];
                int timeout = (dr.ItemArray[(int)Columns.timeout]) == System.DBNull.Value ? 0 : (int)dr.ItemArray[(int)Columns.timeout];
                // Actions that do not assign a status, such as Delay and KeyInput, are recorded as
                // Done and count as passed.
                TestStatus status = TestStatus.Done;
                string getValue = "";

                // Every implemented case jumps to the Comment case, which is the single place
                // where the state and read value are written back to the row.
                switch (action)
                {
                    case Actions.Delay:
                        mTestImpl.Delay(dr, arguments);
                        goto case Actions.Comment;

                    case Actions.JumpToDisplay:
                        status = mTestImpl.JumpToDisplayNo(arguments);
                        goto case Actions.Comment;

                    case Actions.KeyInput:
                        // The id column holds the key code, cast directly to CuKeys.
                        mTestImpl.KeyPress((CuKeys)id);
                        goto case Actions.Comment;

                    case Actions.GetDatapoint:
                        status = mTestImpl.GetDatapoint(id, arguments, timeout, ref getValue);
                        goto case Actions.Comment;

                    case Actions.SetDatapoint:
                        status = mTestImpl.SetDatapoint(id, arguments);
                        goto case Actions.Comment;

                    case Actions.LoadFlashConfig:
                        status = mTestImpl.LoadFlashConfig(arguments);
                        goto case Actions.Comment;

                    case Actions.LoadSimulatorConfig:
                        status = mTestImpl.LoadSimulatorConfig(arguments);
                        goto case Actions.Comment;

                    case Actions.DumpPicture:
                        status = mTestImpl.DumpPicture(arguments);
                        goto case Actions.Comment;

                    case Actions.GetAnalogInputValue:
                        status = mTestImpl.GetAIValue(id, arguments, timeout, ref getValue);
                        goto case Actions.Comment;

                    case Actions.SetAnalogInputValue:
                        status = mTestImpl.SetAIValue(id, arguments);
                        goto case Actions.Comment;

                    case Actions.GetDigitalInputValue:
                        status = mTestImpl.GetDIValue(id, arguments, timeout, ref getValue);
                        goto case Actions.Comment;

                    case Actions.SetDigitalInputValue:
                        status = mTestImpl.SetDIValue(id, arguments);
                        goto case Actions.Comment;

                    case Actions.GetDigitalOutputValue:
                        status = mTestImpl.GetDOValue(id, arguments, timeout, ref getValue);
                        goto case Actions.Comment;

                    case Actions.RunSubScript:
                        // The sub script is run through the GUI control that owns this manager.
                        status = mTestImpl.LoadAndRunScript(mTestManager.GuiControl,arguments );
                        goto case Actions.Comment;

                    case Actions.GetIO111Value:
                        // The id packs two numbers as source*100 + datapoint, for example 1234
                        // gives source 12 and datapoint 34. The datapoint part is therefore 0 to
                        // 99.
                        int sourceNo = id / 100;
                        int dataPointNo = id - sourceNo * 100;
                        status = mTestImpl.GetIO111Value(sourceNo, dataPointNo, arguments, timeout, ref getValue);
                        goto case Actions.Comment;

                    case Actions.SetIO111Value:
                        int sourceNo1 = id / 100;
                        int dataPointNo1 = id - sourceNo1 * 100;
                        status = mTestImpl.SetIO111Value(sourceNo1, dataPointNo1 , arguments);
                        goto case Actions.Comment;
                  case Actions.ForceAlarm:
                      status = mTestImpl.ForceAlarm(id);
                        goto case Actions.Comment;
                   case Actions.ForceWarning:
                        status = mTestImpl.ForceWarning(id);
                        goto case Actions.Comment;

                    case Actions.ReleaseAlarmAndWarning:
                        status = mTestImpl.ReleaseAlarmWarning(id);
                        goto case Actions.Comment;
                     case Actions.Break:
                        status = TestStatus.Done;
                        // This only requests a pause. The setter raises OnScriptExecutionPaused,
                        // and the pause takes effect at the next step's PauseOrExitIfRequested.
                        mTestManager.Pause = true;
                        goto case Actions.Comment;

                    // Finalize the test step actions
                    // The rest are comment to the test step or cannot be performed
                    default:
                        // Any action value without a case ends here. The exception is caught by
                        // the thread method and shown to the user, and the step's state is left
                        // unchanged.
                        throw new Exception("Action not implemeted yet: " + action.ToString());
                    case Actions.Comment:
                    case Actions.TestReport:
                        // Only Failed stops a run with BreakOnFailure. Other statuses such as
                        // Error or Waiting let the run continue.
                        dr[(int)Columns.state] = status;
                        dr[(int)Columns.getValue] = getValue;
                        return (status != TestStatus.Failed);
                }
            }
        }

        /// <summary> Test Commander</summary>
        /// <param name="guiControl"> external gui control that is laoded into a user control </param>
        public TestManager(AutomatedTest guiControl)
        {
            mGuiControl = guiControl;
            mScriptIsRunning = false;
            mSingleStepIsRunning = false;
            mPause = false;

            // A single Test instance is reused for every run, so its settings carry over between
            // runs unless they are reset.
            mTest = new Test(this);
            mTest.OnCurrentStepCompleted += new IntDelegate(mTest_OnCurrentStepCompleted);
            mTest.OnCompleteScriptRunCompleted  +=new VoidDelegate(mTest_OnCompleteScriptRunCompleted);    
        }

        #region MEMBERS
        /// <summary>Path of xml not set</summary>
        public static readonly string PathNotSet = "N/A";

        /// <summary> Test execution instance </summary>
        private Test mTest;
        /// <summary> Specifies if test script should continue or not</summary>
        private bool mScriptIsRunning;
        /// <summary> Specifies if a single step is being executed</summary>
        private bool mSingleStepIsRunning;
        /// <summary> Pause script run or single step execution</summary>
        private bool mPause;
        /// <summary> Pointer to the gui contolled</summary>
        private AutomatedTest mGuiControl;
        #endregion

        #region PROPERTIES
        public AutomatedTest GuiControl
        {
            get { return mGuiControl; }
        }
        /// <summary> Pause the script execution </summary>
        public bool Pause
        {
            set
            {
                mPause = value;
                if (OnScriptExecutionPaused != null)
                {
                    // Raised on whichever thread sets Pause, which is the worker thread for Break
                    // steps.
                    OnScriptExecutionPaused(mPause);
                }
            }
            get { return mPause; }
        }

        /// <summary> If the script is being executed</summary>
        public bool IsScriptRunning
        {
            set
            {
                mScriptIsRunning = value;
                // Raised for every false assignment, including the reset done by RunSingleStep
                // before a single step.
                if (value == false)
                {
                    if (OnScriptStopped != null)
                    {
                        OnScriptStopped();
                    }
                }
            }
            get { return mScriptIsRunning; }
        }

        /// <summary>if a test is executed, wait for it to finish before updating the data table</summary>
        public bool IsSingleStepRunning
        {
            set
            {
                mSingleStepIsRunning = value;
            }
            get { return mSingleStepIsRunning; }
        }

        /// <summary> Should the thread break if the test fails</summary>
        public bool BreakOnFailure
        {
            set { mTest.BreakOnFailure = value; }
            get { return mTest.BreakOnFailure; }
        }

        /// <summary> Should the 1 second delay between steps be skipped</summary>
        public bool QuickTest
        {
            set { mTest.QuickTest = value; }
            get { return mTest.QuickTest; }
        }

        /// <summary> Return current step information for external GUI overview</summary>
        public DataRow CurrentStep
        {
            get { return mTest.CurrentStep; }
        }
        #endregion
        #region XML I/O
        /// <summary> Load an xml file from a given URI and enter the filename in path </summary>
        /// <param name="dt"> table containing the test script data</param>
        /// <param name="xmlPath"> path of the loaded xml file </param>
        /// <param name="promptForLocation"> Open a file browsing dialog</param>
        /// <returns> If the given URI is read successfully to a XML file </returns>
        public bool LoadFromXmlFile(ref System.Data.DataTable dt, ref string xmlPath, bool promptForLocation)
        {
            try
            {
                DialogResult result = DialogResult.OK;
                if (promptForLocation)
                {
                    OpenFileDialog fd = new OpenFileDialog();
                    fd.CheckFileExists = true;
                    fd.Filter = "Script (*.xml)|*.xml";
                    fd.Title = "Select CU 361 Test Script file to load";
                    fd.Multiselect = false;
                    // A previous path, unless it is the placeholder, preselects the file in the
                    // dialog.
                    if ((xmlPath.Length > 0)&& (!xmlPath.Equals(PathNotSet)))
                    {
                        fd.FileName = xmlPath;
                    }
                    result = fd.ShowDialog();
                    if(result == DialogResult.OK)
                    {
                        xmlPath = fd.FileName;
                    }
                }
                if (result == DialogResult.OK)
                {
                    // The table is cleared before reading so that the loaded script replaces the
                    // rows instead of being merged with them. ReadXml fills the whole DataSet that
                    // owns the table.
                    if (dt.Rows.Count > 0)
                    {
                        dt.Clear();
                    }
                    dt.DataSet.ReadXml(xmlPath);
                    return true;
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to load script." + System.Environment.NewLine + e.Message);
                // On failure the path is emptied, so a later save prompts for a location.
                xmlPath = "";
            }
            return false;
        }
        /// <summary> Save an xml file to a given URI</summary>
        /// <param name="dv"> data view containing the test script</param>
        /// <param name="xmlPath"> path of the xml file</param>
        /// <param name="promptForLocation"> Open a file browsing dialog</param>
        public void SaveToXmlFile(ref System.Data.DataView dv, ref string xmlPath, bool promptForLocation)
        {
            try
            {
                DialogResult result = DialogResult.OK;
                // A missing or placeholder path forces the dialog even when no prompt was
                // requested.
                if (promptForLocation || xmlPath.Length == 0 || xmlPath.Equals(PathNotSet))
                {
                    SaveFileDialog fd = new SaveFileDialog();
                    fd.Filter = "Script (*.xml)|*.xml";
                    fd.Title = "Save the CU 361 Test Script file";
                    fd.DefaultExt = "xml";
                    if ((xmlPath.Length > 0) && (!xmlPath.Equals(PathNotSet)))
                    {
                        fd.FileName = xmlPath;
                    }             
                    result = fd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        xmlPath = fd.FileName;
                    }
                }
                if (result == DialogResult.OK)
                {
                    // Step numbers are rewritten as 1 to n in the current view order before
                    // writing. This keeps the completion check in ThreadRun consistent with the
                    // saved order.
                    int idx = 1;
                     foreach (DataRowView dr in dv)
                     {
                         dr.Row[(int)Columns.step_no] = idx++;
                     }
                     // Only the data is written, without an inline schema, so loading relies on
                     // the DataSet already having its columns.
                     dv.Table.DataSet.WriteXml(xmlPath, XmlWriteMode.IgnoreSchema);                            
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to save script. " + System.Environment.NewLine + e.Message);
                xmlPath = "";
            }
        }
        #endregion

        #region TEST STEP MANIPULATION
        /// <summary> Build the text describing a test step</summary>
        public string GetDescription(Actions action, string description, string arguments, int id)
        {
            string displayText = "";

            switch (action)
            {

                case Actions.KeyInput:
                    // The id is shown as the key name. Values outside CuKeys display as the plain
                    // number.
                    displayText = ((CuKeys)id).ToString();
                    break;

                case Actions.Delay:
                    displayText = arguments + " s";
                    break;

                // Description + arguments
                case Actions.GetDatapoint:
                case Actions.SetDatapoint:
                case Actions.GetAnalogInputValue:
                case Actions.SetAnalogInputValue:
                case Actions.GetDigitalInputValue:
                case Actions.SetDigitalInputValue:
                case Actions.GetDigitalOutputValue:
                case Actions.GetIO111Value:
                case Actions.SetIO111Value:
                    displayText = description + ": " + arguments;
                    break;

                case Actions.Break:
                    displayText = arguments;
                    break;

                case Actions.TestReport:
                    displayText = description + arguments;
                    break;

                case Actions.ForceAlarm:
                case Actions.ForceWarning:
                case Actions.ReleaseAlarmAndWarning:
                    displayText = description;
                    break;

                default:
                    displayText = arguments;
                    break;
            }
            return displayText;
        }
        /// <summary> Add a new step to the given data table</summary>
        /// <param name="dt"> Data table containing the test script</param>
        /// <param name="action"> Action type of test</param>
        /// <param name="description"> Human readable description of the action</param>
        /// <param name="id"> DataPointNo or MenuId</param>
        /// <param name="arguments"> Argumenet in the form of text</param>
        public void AppendStep(ref System.Data.DataTable dt, Actions action, string description, int id, string arguments, int timeout)
        {
            try
            {
                // define inputs depending on action type
                string displayText = GetDescription(action, description, arguments, id);

                // Values are positional and must follow the Columns order. step_no is left null
                // until SaveToXmlFile numbers the rows.
                dt.Rows.Add(null, action, displayText, TestManager.TestStatus.Ready, arguments, id, timeout, "");

            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to append new step. " + System.Environment.NewLine + e.Message);
            }
        }
        #endregion

        #region EXECUTION
        /// <summary> Start automatic test execution</summary>
        /// <param name="dv"> Data View containing the information needed for the test</param>
        public void RunScript(int startFromIndex, ref DataView dv, bool closeOnExit)
        {
            try
            {

                mTest.DataView = dv;
                mTest.CloseOnExit = closeOnExit;
                mTest.StartAtStepIndex = startFromIndex;
                // Set before the thread starts, so a stop request made immediately after this call
                // is not overwritten by the thread.
                IsScriptRunning = true;
                Thread thread = new Thread(mTest.ThreadRun);
                thread.Start();
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to execute script. " + System.Environment.NewLine + e.Message);
            }
        }

        public void RunSingleStep(ref DataView dv, int index)
        {
            try
            {
                Pause = false;
                // This ends any running script loop at its next step check and raises
                // OnScriptStopped.
                IsScriptRunning = false;
                // Close-on-exit is only set when the last row is executed. ThreadRunSingleStep
                // never raises the completion event, so this takes effect only in a later full
                // run.
                mTest.CloseOnExit = index == dv.Count - 1;
                mTest.DataView = dv;
                mTest.StartAtStepIndex = index;
                IsSingleStepRunning = true;
                Thread thread = new Thread(mTest.ThreadRunSingleStep);
                thread.Start();
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to execute step. " + System.Environment.NewLine + e.Message);
            }
        }

        #endregion
        #region EXECUTION CALLBACKS

        /// <summary> Give feedback from the execution and close application if this is specified</summary>
        void mTest_OnCompleteScriptRunCompleted()
        {
            // Invoke a script finished execution event
            if (OnScriptCompleted != null)
            {
                // Raised from the worker thread inside ThreadRun's finally block.
                OnScriptCompleted();
            }
            // Close the application if set to
            if (mTest.CloseOnExit)
            {
                if (OnCloseScript != null)
                {
                    // Close will be executed from the gui that instantiated this instance
                    OnCloseScript(mGuiControl.ParentForm);
                }
            }
        }

        /// <summary> Forward the completed step to external listeners</summary>
        /// <param name="currentIndex"> step number that was completed</param>
        void mTest_OnCurrentStepCompleted(int currentIndex)
        {
            // Forward to external if needed
            if (OnCurrentStepCompleted != null)
            {
                OnCurrentStepCompleted(currentIndex);
            }
        }
        #endregion
    }
}
