/*
 * Drives the pit simulator form together with the controller. Each test takes the single frmPit
 * from Gui.Simulator, changes it on the GUI thread through Gui.Run, and waits on its own thread
 * until the controller's outputs, inputs or data points follow. The form and the controller live
 * across tests, so the constructor resets the state they share: data points 350 and 351, no inlet
 * flow, a start level of 0.3, both pumps in Auto and a restarted simulation. It then waits until
 * outputs and data point 307 show that reset and until the simulator has read the inputs again.
 * Private handlers, fields and controls are reached by reflection through Gui.Call and Gui.Field.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.control;
using display_viewer.display;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> The simulator with the controller</summary>
    public class SimulatorTests
    {
        /// <summary>
        /// The one simulator form, shared by every test.
        /// </summary>
        private frmPit mPit;

        public SimulatorTests()
        {
            mPit = Gui.Simulator();
            // Each test starts below the stop level with both pumps in Auto and no alarm.
            PCMRDLL.SetSubjectValue(350, System.Text.Encoding.UTF8.GetBytes("1.5"));
            PCMRDLL.SetSubjectValue(351, System.Text.Encoding.UTF8.GetBytes("0.5"));
            frmPit pit = mPit;
            Gui.Run(delegate
            {
                pit.InletFlow = 0;
                pit.StartLevel = 0.3M;
                pit.SetOOAState(0, PumpOperationMode.Auto);
                pit.SetOOAState(1, PumpOperationMode.Auto);
                // Restarting makes the new start level and the pump switches take effect from a
                // fresh pit.
                PitCtrl.GetInstance().RestartSimulation();
            });
            Gui.WaitFor(delegate
            {
                string[] dos = Gui.Values(PCMRDLL.GetDOValues());
                // The reset is done when the fields at 0 and 4 are off and 307 reads 2; 307
                // follows pump 2's switch, with Auto 2, On 1 and Off 0, as
                // OnOffAutoSwitchSetsThePumpInputs shows.
                return dos[0] == "0" && dos[2 * 2] == "0" && PCMRDLL.GetSubjectValueAsFloat(307) == 2;
            });
            Gui.WaitForInputsRead();
        }

        [Fact]
        public void InletFlowFillsThePitUntilThePumpStarts()
        {
            frmPit pit = mPit;
            Gui.Run(delegate
            {
                // Zero pump flows and a start level of 1.2 m mean only the inlet raises the level.
                pit.StartVolume = 2.5M;
                pit.StartDepth = 2.5M;
                pit.StartLevel = 1.2M;
                pit.InletFlow = 600;
                pit.SetFixedPumpFlow(0, 0);
                pit.SetFixedPumpFlow(1, 0);
                pit.SetOOAState(0, PumpOperationMode.Auto);
                // The restart goes through the menu's own handler, as a user would trigger it.
                Gui.Call(pit, "menuItemRestart_Click", null, EventArgs.Empty);
            });
            // The level reaches the start level (1.5 m): the controller starts pump 1, and its
            // contactor feedback and the pit graphic follow.
            Gui.WaitFor(delegate { return Gui.Values(PCMRDLL.GetDOValues())[0] == "1"; });
            // Each input takes three fields with its value second, so 3 * 7 + 1 is input 7's
            // value.
            Gui.WaitFor(delegate { return Gui.Values(PCMRDLL.GetDIValues())[3 * 7 + 1] == "1"; });
            Gui.WaitFor(delegate { return Gui.Run(delegate { return pit.Pit[0]; }) == PumpState.Running; });
            // Float switch 1 (dry running, 10 %) has tripped
            Assert.Equal("1", Gui.Values(PCMRDLL.GetDIValues())[1]);
            // Emptied again: the pump stops below the stop level and the high level alarm clears.
            Gui.Run(delegate { pit.InletFlow = 0; pit.StartLevel = 0.2M; Gui.Call(pit, "menuItemRestart_Click", null, EventArgs.Empty); });
            // The field at 2 * 5 is the one that clears with the high level alarm.
            Gui.WaitFor(delegate { string[] dos = Gui.Values(PCMRDLL.GetDOValues()); return dos[0] == "0" && dos[2 * 5] == "0"; });
            // The simulation is paused through its menu handler; the next test's constructor
            // restarts it.
            Gui.Run(delegate { Gui.Call(pit, "menuItemPause_Click", null, EventArgs.Empty); });
        }

        [Fact]
        public void IoGridsShowTheirRowsAndFollowTheCurrentRow()
        {
            frmPit pit = mPit;
            TabControl tabs = Gui.Field<TabControl>(pit, "tabControl");
            // Tab 1 holds the IO grids; the tab shown before is kept so finally can bring it back.
            int shown = Gui.Run(delegate { int before = tabs.SelectedIndex; tabs.SelectedIndex = 1; return before; });
            try
            {
                foreach (string name in new string[] { "gridDI", "gridDO", "gridAI" })
                {
                    DataGrid grid = Gui.Field<DataGrid>(pit, name);
                    // A grid's handle exists only once its tab has been shown, so the test waits
                    // for it.
                    Gui.WaitFor(delegate { return Gui.Run(delegate { return grid.IsHandleCreated; }); });
                    int last = Gui.Run(delegate
                    {
                        int row = ((DataView)grid.DataSource).Count - 1;
                        // The bounds of the last row, as a click into the grid asks for them
                        grid.GetCellBounds(row, 0);
                        grid.CurrentRowIndex = row;
                        return row;
                    });
                    // last > 0 means the grid has more than one row, so moving to it is a real
                    // move.
                    Assert.True(last > 0);
                    Assert.Equal(last, Gui.Run(delegate { return grid.CurrentRowIndex; }));
                }
            }
            finally
            {
                // Buttons of the simulation tab click only while it is shown.
                Gui.Run(delegate { tabs.SelectedIndex = shown; });
            }
        }

        [Fact]
        public void LevelLineSetWhileHiddenIsPlacedWhenShown()
        {
            int[] ys = Gui.Run(delegate
            {
                PitGraphic shownFirst = new PitGraphic();
                shownFirst.PitDepth = 4;
                shownFirst.ShowHighLevel = true;
                shownFirst.HighLevel = 2;
                PitGraphic shownLast = new PitGraphic();
                shownLast.PitDepth = 4;
                shownLast.HighLevel = 2;
                shownLast.ShowHighLevel = true;
                // mLevels[1] is the high level line; the two graphics set ShowHighLevel and
                // HighLevel in opposite order.
                return new int[] { Gui.Field<PitLevel[]>(shownFirst, "mLevels")[1].Y, Gui.Field<PitLevel[]>(shownLast, "mLevels")[1].Y };
            });
            Assert.True(ys[0] > 0);
            // A Y above 0 shows the line was placed, and equal Ys show the order of the two
            // setters makes no difference.
            Assert.Equal(ys[0], ys[1]);
        }

        [Fact]
        public void OnOffAutoSwitchSetsThePumpInputs()
        {
            frmPit pit = mPit;
            Gui.Run(delegate { pit.SetOOAState(1, PumpOperationMode.On); });
            // Pump 2 switched to On makes 307 read 1; waiting for the inputs to be read before
            // switching to Off keeps the two changes apart. The constructor puts it back in Auto.
            Gui.WaitFor(delegate { return PCMRDLL.GetSubjectValueAsFloat(307) == 1; });
            Gui.WaitForInputsRead();
            Gui.Run(delegate { pit.SetOOAState(1, PumpOperationMode.Off); });
            Gui.WaitFor(delegate { return PCMRDLL.GetSubjectValueAsFloat(307) == 0; });
        }

        [Fact]
        public void AlarmsAreRaisedClearedOrRefused()
        {
            frmPit pit = mPit;
            CheckedListBox system = Gui.Run(delegate { return Gui.Field<CheckedListBox>(pit, "cblistSysAlarms"); });
            // External fault: the input is forced, the controller raises the alarm.
            Gui.Run(delegate { system.SetItemChecked((int)SystemAlarms.ExternalError, true); });
            // The field at 2 * 2 goes to 1 once the external fault alarm is raised, and back to 0
            // once it clears.
            Gui.WaitFor(delegate { return Gui.Values(PCMRDLL.GetDOValues())[2 * 2] == "1"; });
            Gui.WaitForInputsRead();
            Gui.Run(delegate { system.SetItemChecked((int)SystemAlarms.ExternalError, false); });
            Gui.WaitFor(delegate { return Gui.Values(PCMRDLL.GetDOValues())[2 * 2] == "0"; });
            // The pit is measured by an ultrasonic sensor, so conflicting levels cannot be made.
            pit.BeginInvoke((MethodInvoker)delegate { system.SetItemChecked((int)SystemAlarms.ConflictingLevels, true); });
            // The check was posted with BeginInvoke because it opens a modal box, and Gui.Run
            // would block until that box closed; the box is closed here from the test thread.
            Assert.Contains("The system must be level sensor controlled", Gui.CloseMessageBox());
            // The refused alarm ends up unchecked again.
            Gui.WaitFor(delegate { return !Gui.Run(delegate { return system.GetItemChecked((int)SystemAlarms.ConflictingLevels); }); });
        }

        [Fact]
        public void SmsIsLoggedWithTheControllersAnswer()
        {
            frmPit pit = mPit;
            RichTextBox log = Gui.Run(delegate
            {
                Gui.Field<TextBox>(pit, "tbSendersNo").Text = "12345678";
                Gui.Field<TextBox>(pit, "tbSMS").Text = "Status";
                Gui.Call(pit, "btnSendSms_Click", null, EventArgs.Empty);
                // The second send uses the placeholder text, which is refused with a line in the
                // log and not sent.
                Gui.Field<TextBox>(pit, "tbSMS").Text = "<Enter a message to CU 361>";
                Gui.Call(pit, "btnSendSms_Click", null, EventArgs.Empty);
                return Gui.Field<RichTextBox>(pit, "rtbSmsLog");
            });
            // "Level " comes from the controller's answer to the Status message, so the wait ends
            // once that answer is logged.
            Gui.WaitFor(delegate { return Gui.Run(delegate { return log.Text; }).Contains("Level "); });
            string text = Gui.Run(delegate { return log.Text; });
            Assert.Contains("Status", text);
            Assert.Contains("> FROM: CU 361", text);
            Assert.Contains("Please enter a message and number first.", text);
        }

        [Fact]
        public void SimulatorConfigurationRoundTrips()
        {
            frmPit pit = mPit;
            string file = Path.Combine(Gui.Folder, "simulator.txt");
            decimal[] saved = Gui.Run(delegate
            {
                pit.StartVolume = 12.5M;
                pit.StartDepth = 3.5M;
                pit.SetFixedPumpFlow(1, 22.5M);
                PitCtrl.GetInstance().SaveConfig(file);
                pit.StartVolume = 1M;
                pit.StartDepth = 1M;
                pit.SetFixedPumpFlow(1, 0);
                // Loading restores the three saved values over the ones just changed.
                PitCtrl.GetInstance().LoadConfig(file);
                return new decimal[] { pit.StartVolume, pit.StartDepth, pit.GetFixedPumpFlow(1) };
            });
            Assert.Equal(new decimal[] { 12.5M, 3.5M, 22.5M }, saved);

            File.WriteAllLines(file, new string[] { "1;Volume=abc" });
            // A value that is not a number makes LoadConfig throw, and Invoke carries the
            // exception back to the test thread.
            Assert.ThrowsAny<Exception>(delegate { Gui.Run(delegate { PitCtrl.GetInstance().LoadConfig(file); }); });
        }

        [Fact]
        public void UnitsSwitchToUsAndBack()
        {
            frmPit pit = mPit;
            string[] seen = Gui.Run(delegate
            {
                pit.StartDepth = 2M;
                Gui.Field<RadioButton>(pit, "rbUs").Checked = true;
                // 2 m is about 6.56 ft, so the US view starts with "ft 6.5"; switching back to SI
                // gives "m 2" again.
                string us = Gui.Field<Label>(pit, "labelInitDepthUnit").Text + " " + Gui.Field<NumericUpDown>(pit, "numDepth").Value;
                Gui.Field<RadioButton>(pit, "rbSI").Checked = true;
                string si = Gui.Field<Label>(pit, "labelInitDepthUnit").Text + " " + Gui.Field<NumericUpDown>(pit, "numDepth").Value;
                return new string[] { us, si };
            });
            Assert.StartsWith("ft 6.5", seen[0]);
            Assert.StartsWith("m 2", seen[1]);
        }

        [Fact]
        public void RampAssistantSetsTheInletFlow()
        {
            frmPit pit = mPit;
            Gui.Run(delegate
            {
                pit.StartVolume = 10M;
                pit.StartDepth = 2.5M;
                PitCtrl.GetInstance().RestartSimulation();
            });
            // The ramp assistant bases its area on the controller's pit volume and depth, so it
            // waits until both show the new values.
            Gui.WaitFor(delegate { return Gui.Run(delegate { return pit.PitVolume == 10 && pit.PitDepth == 2.5; }); });
            decimal flow = Gui.Run(delegate
            {
                frmRampAssistant ramp = new frmRampAssistant(pit);
                ramp.StartLevel = "0.5";
                // The end level is written with a comma, which is accepted; 0.5 m to 2.0 m is a
                // rise of 1.5 m.
                ramp.EndLevel = "2,0";
                ramp.DeltaTime = "30";
                ramp.InletFlow = "0";
                Gui.Call(ramp, "btnOk_Click", null, EventArgs.Empty);
                return pit.InletFlow;
            });
            // The area is the controller's pit volume over its depth: 10 / 2.5 = 4 m²,
            // 4 m² * 1.5 m in half an hour is 12 m³/h.
            Assert.Equal(12M, flow);
        }

        [Fact]
        public void StartsCalculatorGivesATableForEachProfile()
        {
            frmPit pit = mPit;
            int current = -1;
            DataTable[] tables = Gui.Run(delegate
            {
                frmStartsCalculator calculator = new frmStartsCalculator(pit);
                calculator.Show();
                Gui.Field<NumericUpDown>(calculator, "numInletFlow").Value = 10;
                Gui.Field<NumericUpDown>(calculator, "numPumpFlow").Value = 40;
                Gui.Call(calculator, "btnCalculate_Click", null, EventArgs.Empty);
                // Copy keeps the first result as it was before the second calculation.
                DataTable first = Gui.Field<DataTable>(calculator, "mResult").Copy();
                Gui.Field<ComboBox>(calculator, "cbbProfile").SelectedIndex = 3;
                Gui.Call(calculator, "btnCalculate_Click", null, EventArgs.Empty);
                DataTable second = Gui.Field<DataTable>(calculator, "mResult").Copy();
                // The shown result grid follows a click on its last row.
                DataGrid result = Gui.Field<DataGrid>(calculator, "dgResult");
                result.CurrentRowIndex = 3;
                current = result.CurrentRowIndex;
                calculator.Dispose();
                return new DataTable[] { first, second };
            });
            foreach (DataTable t in tables)
            {
                // Row 0 holds the inlet and row 3 the starts, with columns 1 to 24 for the hours
                // and 25 for the total.
                Assert.Equal(4, t.Rows.Count);
                decimal inlet = 0;
                int starts = 0;
                for (int hour = 1; hour <= 24; hour++)
                {
                    inlet += decimal.Parse((string)t.Rows[0][hour]);
                    starts += int.Parse((string)t.Rows[3][hour]);
                }
                // 24 hours at 10 m³/h on average
                Assert.Equal(240M, decimal.Parse((string)t.Rows[0][25]));
                // The 24 hour values add up to the total only to within half a unit, while the
                // starts in row 3 must add up exactly.
                Assert.InRange(inlet, 239.5M, 240.5M);
                Assert.Equal(starts, int.Parse((string)t.Rows[3][25]));
            }
            // Another profile spreads the same inlet differently, so the first hour changes.
            Assert.NotEqual(tables[0].Rows[0][1], tables[1].Rows[0][1]);
            Assert.Equal(3, current);
        }

        [Fact]
        public void StartsCalculatorFollowsTheUnitsAndRefusesAStopAboveTheStart()
        {
            frmPit pit = mPit;
            frmStartsCalculator calculator = Gui.Run(delegate
            {
                Gui.Call(pit, "btnPumpStartsCalculator_Click", null, EventArgs.Empty);
                // The pit's button handler opens the calculator and keeps it in
                // mDlgStartsCalculator, so switching the pit's units also converts it: 2 m becomes
                // 6.56 ft.
                frmStartsCalculator c = Gui.Field<frmStartsCalculator>(pit, "mDlgStartsCalculator");
                Gui.Field<NumericUpDown>(c, "numStartLevel").Value = 2;
                Gui.Field<RadioButton>(pit, "rbUs").Checked = true;
                return c;
            });
            string[] us = Gui.Run(delegate { return new string[] { Gui.Field<Label>(calculator, "labelStartLevelUnit").Text, Gui.Field<NumericUpDown>(calculator, "numStartLevel").Value.ToString() }; });
            // SI is set again before the assertion, so a failed check does not leave US units for
            // later tests.
            Gui.Run(delegate { Gui.Field<RadioButton>(pit, "rbSI").Checked = true; });
            Assert.Equal(new string[] { "ft", "6.56" }, us);

            // A stop level of 3 above the start level of 2 is refused when the calculation runs;
            // the click was posted because its message box is modal.
            Gui.Run(delegate { Gui.Field<NumericUpDown>(calculator, "numStopLevel").Value = 3; });
            pit.BeginInvoke((MethodInvoker)delegate { Gui.Call(calculator, "btnCalculate_Click", null, EventArgs.Empty); });
            Assert.Equal("Stop level must be set below start level!", Gui.CloseMessageBox());
            // The dialog is disposed so it does not remain open for later tests.
            Gui.Run(delegate { calculator.Dispose(); });
        }
    }
}
