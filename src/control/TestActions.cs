/*
 * Carries out single test-step actions against the controller through PCMRDLL: showing displays,
 * pressing keys, reading and setting datapoints and IO, raising alarms and loading configurations
 * or scripts. Each Get step passes a ValueReader delegate to GetAndCompare. GetAndCompare reads
 * the value and checks it with Compare, retrying every 100 ms until the value matches, the timeout
 * passes or the run stops. Delay and the retry loop call PauseOrExitIfRequested, so a pause holds
 * the current step and shows it as Paused. Writes to step rows and other form work go through
 * RunOnGui.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using display_viewer.com;
using display_viewer.display;

namespace display_viewer.control
{
    ///<summary>
    /// Carries out the actions of a test step on the CU 361. Called by TestManager on the script's
    /// worker thread; what touches forms is run on the GUI thread of TestManager.GuiControl.
    ///</summary>
    public class TestActions
    {
        #region MEMBERS
        /// <summary>
        /// Supplies CurrentStep, the Pause and running flags, and GuiControl for marshalling to the
        /// GUI thread.
        /// </summary>
        private TestManager mTestManager;
        private IOSimulator mIoSimulator = new IOSimulator();
        /// <summary> Time between two reads of a Get step that does not match yet </summary>
        private readonly int RETRY_INTERVAL_IN_MS = 100;
        /// <summary> Tries of 20 ms to wait for the controller's answer to a flash load </summary>
        private readonly int FLASH_LOAD_TRIES = 100;
        /// <summary> Deviation allowed when no tolerance is given: 0.1 % </summary>
        private readonly double DEFAULT_RELATIVE_TOLERANCE = 0.001;
        /// <summary>
        /// Returns the current value as text; any exception it throws is turned into Error by
        /// GetAndCompare.
        /// </summary>
        private delegate string ValueReader();
        #endregion

        public TestActions(TestManager testManager)
        {
            mTestManager = testManager;
        }

        #region EXECUTION CONTROL
        /// <summary> Waits while the script is paused, showing Paused on the current step</summary>
        public void PauseOrExitIfRequested(TestManager.TestStatus status)
        {
            // The step is captured once, so the state restored after the pause goes to the same
            // row.
            DataRow step = mTestManager.CurrentStep;
            bool wasPaused = false;
            // Checked every 100 ms; the loop also ends when neither a script nor a single step is
            // running.
            while (mTestManager.Pause && IsRunning)
            {
                if (!wasPaused)
                {
                    SetStepState(step, TestManager.TestStatus.Paused);
                    wasPaused = true;
                }
                Thread.Sleep(RETRY_INTERVAL_IN_MS);
            }
            // The caller's status is written back only if Paused was shown, so a step that was
            // never paused keeps its state.
            if (wasPaused)
            {
                SetStepState(step, status);
            }
        }

        /// <summary> Waits the arguments in tenths of a second</summary>
        public void Delay(DataRow dr, string arguments)
        {
            int tenths;
            // A non-integer argument returns at once, without waiting or changing the step state.
            if (!int.TryParse(arguments.Trim(), out tenths))
            {
                return;
            }
            SetStepState(dr, TestManager.TestStatus.Waiting);
            // For example "25" gives an end 2500 ms ahead. The end is fixed here, so time spent
            // paused inside the loop counts against the delay.
            DateTime end = DateTime.Now.AddMilliseconds(tenths * 100);
            while (DateTime.Now < end && IsRunning)
            {
                // Sleeps the smaller of 100 ms and the time left, but at least 1 ms, so the wait
                // ends close to the end time and still reacts to stop and pause.
                Thread.Sleep(Math.Min(RETRY_INTERVAL_IN_MS, Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds)));
                PauseOrExitIfRequested(TestManager.TestStatus.Waiting);
            }
        }
        #endregion

        #region DISPLAY
        public TestManager.TestStatus JumpToDisplayNo(string arguments)
        {
            if (!PCMRDLL.IsViewerRunning)
            {
                return TestManager.TestStatus.Error;
            }
            // A non-zero result from LoadDisplay counts as Ok.
            return PCMRDLL.LoadDisplay(arguments.Trim()) != 0 ? TestManager.TestStatus.Ok : TestManager.TestStatus.Failed;
        }

        public void KeyPress(TestManager.CuKeys key)
        {
            PCMRDLL.KeyPress((int)key);
            // Every key press is followed by a 100 ms sleep before the next action.
            Thread.Sleep(RETRY_INTERVAL_IN_MS);
        }

        /// <summary> Dumps the current display and moves 0000.bmp to the file named</summary>
        public TestManager.TestStatus DumpPicture(string arguments)
        {
            try
            {
                PCMRDLL.DumpCurrentDisplay();
                // The dump is looked for as 0000.bmp in the application base directory.
                FileInfo dump = new FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "0000.bmp");
                FileInfo target = new FileInfo(arguments.Trim());
                if (!dump.Exists)
                {
                    return TestManager.TestStatus.Failed;
                }
                // FileInfo.MoveTo throws when the destination exists, so an older target is
                // deleted first.
                if (target.Exists)
                {
                    target.Delete();
                }
                dump.MoveTo(target.FullName);
                return TestManager.TestStatus.Ok;
            }
            catch (Exception)
            {
                // Exceptions, such as an invalid target path, give Error, while a missing dump
                // gives Failed.
                return TestManager.TestStatus.Error;
            }
        }
        #endregion

        #region DATAPOINTS
        public TestManager.TestStatus GetDatapoint(int id, string arguments, int timeout, ref string getValue)
        {
            // The float is formatted in the current culture and commas become dots. A genuine
            // value of -1 is therefore also read again as a string.
            return GetAndCompare(delegate()
            {
                // Read as frmDev.GetSubjectValue reads it: -1 means the value is not a number.
                string str = PCMRDLL.GetSubjectValueAsFloat(id).ToString().Replace(',', '.');
                if (str.Equals("-1"))
                {
                    IntPtr val = PCMRDLL.GetSubjectValueAsString(id);
                    str = Marshal.PtrToStringAnsi(val);
                    Marshal.FreeBSTR(val);
                }
                return str;
            }, arguments, timeout, ref getValue);
        }

        public TestManager.TestStatus SetDatapoint(int id, string arguments)
        {
            if (!PCMRDLL.IsViewerRunning)
            {
                return TestManager.TestStatus.Error;
            }
            // GetBytes returns the text without a byte order mark, and invalid characters are
            // replaced rather than thrown. Done means the value was sent, not that it was
            // verified.
            UTF8Encoding enc = new UTF8Encoding(true, false);
            PCMRDLL.SetSubjectValue(id, enc.GetBytes(arguments));
            return TestManager.TestStatus.Done;
        }
        #endregion

        #region IO
        /// <summary>
        /// Compare uses only the first space-separated token as the number, so "12.5 bar" is
        /// compared as 12.5.
        /// </summary>
        public TestManager.TestStatus GetAIValue(int id, string arguments, int timeout, ref string getValue)
        {
            // AI values come in triples of type;function;"value unit".
            return GetAndCompare(delegate() { return ReadField(PCMRDLL.GetAIValues(), 3, id, 2); }, arguments, timeout, ref getValue);
        }

        public TestManager.TestStatus SetAIValue(int id, string arguments)
        {
            double value;
            // Accepts a comma or a dot as the decimal separator; anything else gives Error.
            if (!TryParseNumber(arguments, out value))
            {
                return TestManager.TestStatus.Error;
            }
            PCMRDLL.SetAiValueInInternalUnit(id, (float)value);
            return TestManager.TestStatus.Done;
        }

        public TestManager.TestStatus GetDIValue(int id, string arguments, int timeout, ref string getValue)
        {
            // DI values are triples like AI values, and field 1 of the entry is taken.
            return GetAndCompare(delegate() { return ReadField(PCMRDLL.GetDIValues(), 3, id, 1); }, arguments, timeout, ref getValue);
        }

        public TestManager.TestStatus SetDIValue(int id, string arguments)
        {
            string value = arguments.Trim();
            // Only the exact text 0 or 1, after trimming, is accepted.
            if (!value.Equals("0") && !value.Equals("1"))
            {
                return TestManager.TestStatus.Error;
            }
            PCMRDLL.SetDiValue(id, value.Equals("1"));
            return TestManager.TestStatus.Done;
        }

        public TestManager.TestStatus GetDOValue(int id, string arguments, int timeout, ref string getValue)
        {
            // DO values come in pairs of state;function.
            return GetAndCompare(delegate() { return ReadField(PCMRDLL.GetDOValues(), 2, id, 0); }, arguments, timeout, ref getValue);
        }

        public TestManager.TestStatus GetIO111Value(int module, int datapoint, string arguments, int timeout, ref string getValue)
        {
            // The module is 1-6 in the step id and 0-5 at the controller, as Io111Values sends it.
            return GetAndCompare(delegate() { return ReadField(PCMRDLL.GetIO111Values(module - 1), 1, datapoint, 0); }, arguments, timeout, ref getValue);
        }

        public TestManager.TestStatus SetIO111Value(int module, int datapoint, string arguments)
        {
            double value;
            // For example, module 3 becomes Io111Module value 2. The datapoint is cast to
            // Io111Function as it stands.
            if (!TryParseNumber(arguments, out value) || module < 1 || module > 6)
            {
                return TestManager.TestStatus.Error;
            }
            mIoSimulator.SetIo111ValueInInternalUnit((Io111Module)(module - 1), (Io111Function)datapoint, (float)value);
            return TestManager.TestStatus.Done;
        }
        #endregion

        #region ALARMS
        public TestManager.TestStatus ForceAlarm(int id)
        {
            // The two flags raise an alarm or a warning; both false, as in ReleaseAlarmWarning,
            // clears it. AlarmSelector's buttons use the same calls.
            PCMRDLL.SimulateAlarm(id, true, false);
            return TestManager.TestStatus.Done;
        }

        public TestManager.TestStatus ForceWarning(int id)
        {
            PCMRDLL.SimulateAlarm(id, false, true);
            return TestManager.TestStatus.Done;
        }

        public TestManager.TestStatus ReleaseAlarmWarning(int id)
        {
            PCMRDLL.SimulateAlarm(id, false, false);
            return TestManager.TestStatus.Done;
        }
        #endregion

        #region CONFIGURATION AND SCRIPTS
        /// <summary> Loads a flash configuration folder and waits for the controller's answer</summary>
        public TestManager.TestStatus LoadFlashConfig(string arguments)
        {
            string path = arguments.Trim();
            // For example "C:\cfg" becomes "C:\cfg\".
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }
            PCMRDLL.LoadFlashFilesFromFolder(path);
            IntPtr msgPointer;
            // Each empty poll sleeps 20 ms, and the loop gives up after 101 polls, about 2 s.
            int tries = FLASH_LOAD_TRIES;
            while ((msgPointer = PCMRDLL.GetMessageFromCu361()) == IntPtr.Zero)
            {
                Thread.Sleep(20);
                if (--tries < 0)
                {
                    return TestManager.TestStatus.Failed;
                }
            }
            string msg = Marshal.PtrToStringAnsi(msgPointer);
            Marshal.FreeBSTR(msgPointer);
            // Ok only when the answer contains the lower-case word success.
            return msg.IndexOf("success") != -1 ? TestManager.TestStatus.Ok : TestManager.TestStatus.Failed;
        }

        public TestManager.TestStatus LoadSimulatorConfig(string arguments)
        {
            try
            {
                PitCtrl pitCtrl = PitCtrl.GetInstance();
                // Error when no display is loaded. Exceptions from LoadConfig, which Invoke passes
                // back to this thread, give Failed.
                if (pitCtrl.PitDisplay == null)
                {
                    return TestManager.TestStatus.Error;
                }
                RunOnGui(delegate() { pitCtrl.LoadConfig(arguments.Trim()); });
                return TestManager.TestStatus.Ok;
            }
            catch (Exception)
            {
                return TestManager.TestStatus.Failed;
            }
        }

        /// <summary> Runs the script in a new window, as AutomatedTest does for a sub script</summary>
        public TestManager.TestStatus LoadAndRunScript(AutomatedTest guiControl, string arguments)
        {
            // Starts as Error and is set inside the delegate. Because Invoke waits for the
            // delegate, the value assigned there is what is returned.
            TestManager.TestStatus status = TestManager.TestStatus.Error;
            RunOnGui(delegate()
            {
                AutomatedTest subTest = new AutomatedTest();
                status = guiControl.LoadAndRunScript(arguments.Trim(), guiControl, ref subTest);
            });
            return status;
        }
        #endregion

        #region HELPERS
        private bool IsRunning
        {
            get { return mTestManager.IsScriptRunning || mTestManager.IsSingleStepRunning; }
        }

        private void RunOnGui(MethodInvoker method)
        {
            AutomatedTest gui = mTestManager.GuiControl;
            // Invoke is used from the worker thread. When GuiControl is null or this is already
            // the GUI thread, the method runs directly.
            if (gui != null && gui.InvokeRequired)
            {
                gui.Invoke(method);
            }
            else
            {
                method();
            }
        }

        private void SetStepState(DataRow step, TestManager.TestStatus status)
        {
            if (step != null)
            {
                // A null step is ignored. The state cell is written on the GUI thread.
                RunOnGui(delegate() { step[(int)TestManager.Columns.state] = status; });
            }
        }

        /// <summary> Reads the value until it matches or the timeout, in tenths of a second, has passed</summary>
        private TestManager.TestStatus GetAndCompare(ValueReader reader, string arguments, int timeout, ref string getValue)
        {
            // The timeout is in tenths of a second: 50 gives 5 s, and 0 gives exactly one read.
            DateTime end = DateTime.Now.AddMilliseconds(timeout * 100);
            DataRow step = mTestManager.CurrentStep;
            while (true)
            {
                TestManager.TestStatus status;
                try
                {
                    getValue = reader();
                    status = Compare(getValue, arguments);
                }
                catch (Exception)
                {
                    // Any exception ends the step with Error at once, without retrying.
                    return TestManager.TestStatus.Error;
                }
                // Only Failed is retried. When the time is over or the run has stopped, the last
                // Failed is returned, and getValue holds the last value read.
                if (status != TestManager.TestStatus.Failed || DateTime.Now >= end || !IsRunning)
                {
                    return status;
                }
                SetStepState(step, TestManager.TestStatus.Retrying);
                Thread.Sleep(RETRY_INTERVAL_IN_MS);
                PauseOrExitIfRequested(TestManager.TestStatus.Retrying);
            }
        }

        /// <summary> Takes field no. offset of entry no. index from a ';'-separated string of the controller</summary>
        private string ReadField(IntPtr pointer, int fieldsPerEntry, int index, int offset)
        {
            if (pointer == IntPtr.Zero)
            {
                throw new Exception("No values from the controller.");
            }
            string values = Marshal.PtrToStringAnsi(pointer);
            Marshal.FreeBSTR(pointer);
            // Picks field fieldsPerEntry * index + offset; for AI id 4 that is 3 * 4 + 2 = 14. An
            // index beyond the list throws, which GetAndCompare reports as Error.
            return values.Split(';')[fieldsPerEntry * index + offset];
        }

        /// <summary>
        /// Compares the value read with "[!|&lt;=|&lt;|&gt;|&gt;=] &lt;value&gt; [;&lt;tolerance&gt;]". A plain value
        /// matches within the tolerance, or within 0.1 % when none is given; a value that is not a
        /// number matches only the same text. Returns Ok, Failed, or Error for a wrong argument.
        /// </summary>
        private TestManager.TestStatus Compare(string value, string arguments)
        {
            string expression = arguments.Trim();
            string op = "";
            // Two-character operators are tested first, so "<=5" is not taken as "<" followed by
            // "=5".
            foreach (string candidate in new string[] { "<=", ">=", "<", ">", "!" })
            {
                if (expression.StartsWith(candidate))
                {
                    op = candidate;
                    expression = expression.Substring(candidate.Length).Trim();
                    break;
                }
            }
            string[] parts = expression.Split(';');
            // The first token of the trimmed value, for example "12.5" from "12.5 bar"; a null
            // value gives "".
            string read = (value == null ? "" : value.Trim()).Split(' ')[0];
            double expected;
            double actual;
            if (!TryParseNumber(parts[0], out expected))
            {
                // A text expectation allows no tolerance and no operator other than "!". Otherwise
                // the argument gives Error.
                if (op.Length > 0 && !op.Equals("!") || parts.Length > 1)
                {
                    return TestManager.TestStatus.Error;
                }
                bool same = value != null && value.Trim().Equals(parts[0].Trim());
                // Text is compared in full, case-sensitively. With no operator a match gives Ok;
                // with "!" a difference gives Ok.
                return (same != op.Equals("!")) ? TestManager.TestStatus.Ok : TestManager.TestStatus.Failed;
            }
            // For example an expected 200 gives 0.2, so 199.8 to 200.2 match; an expected 0 allows
            // only an exact value, within 1e-9.
            double tolerance = Math.Abs(expected) * DEFAULT_RELATIVE_TOLERANCE;
            // A given tolerance is absolute: "5;0.5" matches 4.5 to 5.5.
            if (parts.Length > 1 && !TryParseNumber(parts[1], out tolerance))
            {
                return TestManager.TestStatus.Error;
            }
            // A value that is not a number fails rather than errors, so it is retried until the
            // timeout.
            if (!TryParseNumber(read, out actual))
            {
                return TestManager.TestStatus.Failed;
            }
            bool match;
            bool within = Math.Abs(actual - expected) <= tolerance + 1e-9;
            // The relational operators ignore the tolerance: with "<=5", a read of 5.001 fails.
            switch (op)
            {
                case "<=": match = actual <= expected; break;
                case ">=": match = actual >= expected; break;
                case "<": match = actual < expected; break;
                case ">": match = actual > expected; break;
                case "!": match = !within; break;
                default: match = within; break;
            }
            return match ? TestManager.TestStatus.Ok : TestManager.TestStatus.Failed;
        }

        /// <summary> Parses a number with a comma or a dot as decimal separator</summary>
        private bool TryParseNumber(string text, out double value)
        {
            // NumberStyles.Float allows no thousands separators, so "1,5" parses as 1.5 but
            // "1.000,5" does not parse.
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value);
        }
        #endregion
    }
}
