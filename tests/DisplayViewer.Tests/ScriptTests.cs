/*
 * Builds scripts for the Test tab and runs them against the live controller. Each test makes an
 * AutomatedTest on the GUI thread through Gui.Run, appends rows to its private step table and
 * starts the private RunScript. It then waits on its own thread until the script is no longer
 * running before reading each row's state. The controller and Gui's single GUI thread are shared
 * by all tests, and data points 350 and 351 keep their values between tests, so each test first
 * sets whatever it compares. The compare syntax and the retry of get steps are checked directly on
 * TestActions, without a running script.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.control;
using display_viewer.display;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> Test scripts of the developer tool's Test tab run on the controller</summary>
    public class ScriptTests
    {
        public ScriptTests()
        {
            // Gui.StartController waits until the controller reports it is initialised, so no test
            // starts before that.
            Gui.StartController();
        }

        private static void Append(AutomatedTest test, TestManager.Actions action, int id, string arguments, int timeout)
        {
            // The step table is a private field, so it is reached by reflection and handed to
            // AppendStep by ref; each step's description is the action's own name.
            DataTable dt = Gui.Field<DataTable>(test, "dtTestSteps");
            test.TestManager.AppendStep(ref dt, action, action.ToString(), id, arguments, timeout);
        }

        [Fact]
        public void ScriptOfEveryActionRunsToTheReport()
        {
            frmPit pit = Gui.Simulator();
            // mSimulator is now set, so this second call stops the simulator's poll and waits for
            // its current work to end; the simulator then takes none of the controller's messages
            // while the script runs.
            Gui.StartController();
            string folder = Path.Combine(Gui.Folder, "script");
            Directory.CreateDirectory(folder);
            PCMRDLL.SaveFlashFilesToFolder(folder);
            IntPtr msg = IntPtr.Zero;
            // Waits for the controller's message that follows saving the flash files, so
            // LoadFlashConfig only runs after that message.
            Gui.WaitFor(delegate { return (msg = PCMRDLL.GetMessageFromCu361()) != IntPtr.Zero; });
            // The simulator file sets Volume to 4.0, which is checked at the end through the
            // simulator's StartVolume.
            File.WriteAllLines(Path.Combine(folder, "sim.txt"), new string[] { "1;Volume=4.0", "2;Depth=2.0" });
            string subScript = Path.Combine(folder, "sub.xml");

            AutomatedTest test = Gui.Run(delegate
            {
                AutomatedTest sub = new AutomatedTest();
                Append(sub, TestManager.Actions.SetDatapoint, 351, "0.4", 0);
                Append(sub, TestManager.Actions.Comment, 0, "in the sub script", 0);
                DataView dv = Gui.Field<DataView>(sub, "dvTest");
                string path = subScript;
                // The sub script is saved before the main script is built, so its RunSubScript
                // step finds the file.
                sub.TestManager.SaveToXmlFile(ref dv, ref path, false);

                AutomatedTest t = new AutomatedTest();
                t.QuickTest = true;
                // With BreakOnFailure a failing step stops the run, as the next test shows, so all
                // 22 steps ending in Ok or Done means each action passed.
                t.BreakOnFailure = true;
                Form form = new Form();
                t.Dock = DockStyle.Fill;
                form.Controls.Add(t);
                form.Show();
                Append(t, TestManager.Actions.SetDatapoint, 350, "1.3", 0);
                // Get steps take a comma as the decimal mark ("1,3" matches the 1.3 just set); a
                // timeout of 10 lets the step retry while the value settles.
                Append(t, TestManager.Actions.GetDatapoint, 350, "1,3", 10);
                Append(t, TestManager.Actions.SetAnalogInputValue, 4, "5.5", 0);
                Append(t, TestManager.Actions.GetAnalogInputValue, 4, ">5", 10);
                Append(t, TestManager.Actions.SetDigitalInputValue, 9, "1", 0);
                Append(t, TestManager.Actions.GetDigitalInputValue, 9, "1", 10);
                Append(t, TestManager.Actions.GetDigitalOutputValue, 2, "1", 10);
                Append(t, TestManager.Actions.SetDigitalInputValue, 9, "0", 0);
                Append(t, TestManager.Actions.SetIO111Value, 203, "44.5", 0);
                Append(t, TestManager.Actions.GetIO111Value, 203, "44,5", 10);
                Append(t, TestManager.Actions.ForceAlarm, 637, "", 0);
                Append(t, TestManager.Actions.ForceWarning, 637, "", 0);
                Append(t, TestManager.Actions.ReleaseAlarmAndWarning, 637, "", 0);
                Append(t, TestManager.Actions.Delay, 0, "2", 0);
                Append(t, TestManager.Actions.LoadFlashConfig, 0, folder, 0);
                Append(t, TestManager.Actions.LoadSimulatorConfig, 0, Path.Combine(folder, "sim.txt"), 0);
                Append(t, TestManager.Actions.JumpToDisplay, 0, "4.2", 0);
                Append(t, TestManager.Actions.KeyInput, (int)TestManager.CuKeys.Ok, "", 0);
                Append(t, TestManager.Actions.DumpPicture, 0, Path.Combine(folder, "shot.bmp"), 0);
                Append(t, TestManager.Actions.RunSubScript, 0, subScript, 0);
                Append(t, TestManager.Actions.Break, 0, "look at the pit", 0);
                Append(t, TestManager.Actions.Comment, 0, "done", 0);
                // RunScript is invoked as the tab's own button would invoke it, and it returns
                // while the run goes on; the test therefore waits for the run on its own thread.
                Gui.Call(t, "RunScript", 0, false);
                return t;
            });
            // The Break step pauses the script until the user continues it.
            Gui.WaitFor(delegate { return test.TestManager.Pause || !test.TestManager.IsScriptRunning; }, 30000);
            // If the run ended without pausing, the Break step was never reached; clearing Pause
            // lets the script go on to its last step.
            Assert.True(test.TestManager.Pause, "The run stopped before the Break step.");
            test.TestManager.Pause = false;
            Gui.WaitFor(delegate { return !test.TestManager.IsScriptRunning; }, 30000);

            DataTable steps = Gui.Field<DataTable>(test, "dtTestSteps");
            // The 22 appended steps plus the TestReport row that the run adds at the end make 23
            // rows.
            Gui.WaitFor(delegate { return steps.Rows.Count == 23; });
            for (int i = 0; i < 22; i++)
            {
                TestManager.TestStatus state = (TestManager.TestStatus)steps.Rows[i]["state"];
                Assert.True(state == TestManager.TestStatus.Ok || state == TestManager.TestStatus.Done,
                    steps.Rows[i]["action"] + ": " + state);
            }
            Assert.Equal(TestManager.Actions.TestReport, (TestManager.Actions)steps.Rows[22]["action"]);
            Assert.Contains("Test completed with success", (string)steps.Rows[22]["description"]);
            Assert.True(File.Exists(Path.Combine(folder, "shot.bmp")));
            // These checks show that the sub script's SetDatapoint and the simulator file's
            // Volume=4.0 both took effect.
            Assert.Equal(0.4f, PCMRDLL.GetSubjectValueAsFloat(351));
            Assert.Equal(4.0M, Gui.Run(delegate { return pit.StartVolume; }));
        }

        [Fact]
        public void FailingStepStopsTheRunWithBreakOnFailure()
        {
            // With 350 at 1.5, the Get step for 1.6 fails, because 1.5 lies outside 1.6's 0.1 %
            // window of 1.5984 to 1.6016.
            PCMRDLL.SetSubjectValue(350, Encoding.UTF8.GetBytes("1.5"));
            AutomatedTest test = Gui.Run(delegate
            {
                AutomatedTest t = new AutomatedTest();
                t.QuickTest = true;
                t.BreakOnFailure = true;
                Form form = new Form();
                form.Controls.Add(t);
                form.Show();
                Append(t, TestManager.Actions.GetDatapoint, 350, "1.6", 0);
                Append(t, TestManager.Actions.SetDatapoint, 351, "0.7", 0);
                Gui.Call(t, "RunScript", 0, false);
                return t;
            });
            Gui.WaitFor(delegate { return !test.TestManager.IsScriptRunning; });
            DataTable steps = Gui.Field<DataTable>(test, "dtTestSteps");
            Assert.Equal(TestManager.TestStatus.Failed, (TestManager.TestStatus)steps.Rows[0]["state"]);
            // The failed step records the value it read, and the second step stays Ready because
            // the run stopped before it.
            Assert.Equal("1.5", steps.Rows[0]["getValue"]);
            Assert.Equal(TestManager.TestStatus.Ready, (TestManager.TestStatus)steps.Rows[1]["state"]);

            // A sub script that cannot be loaded never ran: its step ends in Error, not Ok.
            AutomatedTest missing = Gui.Run(delegate
            {
                AutomatedTest t = new AutomatedTest();
                t.QuickTest = true;
                Form form = new Form();
                form.Controls.Add(t);
                form.Show();
                Append(t, TestManager.Actions.RunSubScript, 0, Path.Combine(Gui.Folder, "missing.xml"), 0);
                Append(t, TestManager.Actions.Comment, 0, "after the sub script", 0);
                Gui.Call(t, "RunScript", 0, false);
                return t;
            });
            // Two boxes come in turn, one for the failed load and then one for the failed run;
            // closing each one lets the script continue.
            Assert.Contains("Failed to load script.", Gui.CloseMessageBox());
            Assert.Contains("Failed to run script.", Gui.CloseMessageBox());
            Gui.WaitFor(delegate { return !missing.TestManager.IsScriptRunning; });
            steps = Gui.Field<DataTable>(missing, "dtTestSteps");
            Assert.Equal(TestManager.TestStatus.Error, (TestManager.TestStatus)steps.Rows[0]["state"]);
        }

        private static TestManager.TestStatus Get(TestActions actions, int id, string arguments)
        {
            // A timeout of 0 reads and compares once, and the value that was read is dropped.
            string value = "";
            return actions.GetDatapoint(id, arguments, 0, ref value);
        }

        [Fact]
        public void CompareSyntaxOfGetSteps()
        {
            // AutomatedTest is a control, so it is made on the GUI thread.
            TestActions actions = Gui.Run(delegate { return new TestActions(new TestManager(new AutomatedTest())); });
            PCMRDLL.SetSubjectValue(350, Encoding.UTF8.GetBytes("2.5"));
            TestManager.TestStatus ok = TestManager.TestStatus.Ok;
            TestManager.TestStatus failed = TestManager.TestStatus.Failed;
            // A plain value matches within 0.1 %: 2.4975 to 2.5025 for 2,5.
            Assert.Equal(ok, Get(actions, 350, "2,5"));
            Assert.Equal(ok, Get(actions, 350, "2.502"));
            Assert.Equal(failed, Get(actions, 350, "2,51"));
            // With a tolerance
            Assert.Equal(ok, Get(actions, 350, "2,6;0,1"));
            Assert.Equal(failed, Get(actions, 350, "2,7;0,1"));
            // Each operator
            Assert.Equal(ok, Get(actions, 350, ">2,4"));
            Assert.Equal(failed, Get(actions, 350, ">2,5"));
            Assert.Equal(ok, Get(actions, 350, ">=2,5"));
            Assert.Equal(failed, Get(actions, 350, "<2,5"));
            Assert.Equal(ok, Get(actions, 350, "<=2,5"));
            // "!" means not equal.
            Assert.Equal(ok, Get(actions, 350, "!3"));
            Assert.Equal(failed, Get(actions, 350, "!2,5"));
            // A value that is not a number matches only the same text; a wrong argument is an error.
            Assert.Equal(failed, Get(actions, 253, "1"));
            Assert.Equal(ok, Get(actions, 253, "CU 361 stand-in V01.00"));
            // A non-numeric value after an operator, or a non-numeric tolerance, is an Error
            // rather than Failed.
            Assert.Equal(TestManager.TestStatus.Error, Get(actions, 350, ">abc"));
            Assert.Equal(TestManager.TestStatus.Error, Get(actions, 350, "2,5;x"));
        }

        [Fact]
        public void GetStepRetriesUntilItsTimeout()
        {
            TestManager manager = Gui.Run(delegate { return new TestManager(new AutomatedTest()); });
            TestActions actions = new TestActions(manager);
            PCMRDLL.SetSubjectValue(351, Encoding.UTF8.GetBytes("0.5"));
            // IsSingleStepRunning is set for the calls below and cleared in finally, whatever they
            // end in.
            manager.IsSingleStepRunning = true;
            try
            {
                string value = "";
                DateTime start = DateTime.Now;
                Assert.Equal(TestManager.TestStatus.Failed, actions.GetDatapoint(351, "0,8", 5, ref value));
                // A timeout of 5 with a value that never matches takes at least 500 ms, so each
                // unit of the timeout is at least 100 ms.
                Assert.True((DateTime.Now - start).TotalMilliseconds >= 500);

                // A value that comes within the timeout passes.
                new Thread(delegate() { Thread.Sleep(300); PCMRDLL.SetSubjectValue(351, Encoding.UTF8.GetBytes("0.8")); }).Start();
                Assert.Equal(TestManager.TestStatus.Ok, actions.GetDatapoint(351, "0,8", 30, ref value));
                Assert.Equal("0.8", value);
            }
            finally
            {
                manager.IsSingleStepRunning = false;
            }
        }
    }
}
