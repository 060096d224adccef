/*
 * Tests the developer tool's Alarms and IO tabs as separate controls, each placed on a throwaway
 * form on the GUI thread. The alarm test writes an alarm list file and filters it by unit. It then
 * raises, warns and clears one alarm, reading the controller's active alarms after each step
 * through an SMS GetAlarms command. The IO test sets a digital input and an analog input, reads
 * the values list, and then checks the last settings straight from the controller's arrays.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.display;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> The developer tool's Alarms and IO tabs</summary>
    public class DevToolTabTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the controller is started before every
        /// test here.
        /// </summary>
        public DevToolTabTests()
        {
            Gui.StartController();
        }

        /// <summary> The controller's answer to the SMS command GetAlarms</summary>
        private static string ActiveAlarms()
        {
            // The reply is read at once, without waiting, so the controller is expected to answer
            // this command immediately. The returned text is freed as a BSTR after it has been
            // copied.
            PCMRDLL.SendSmsToCu361("GetAlarms", "12345678");
            IntPtr msg = PCMRDLL.GetMessageFromCu361();
            string text = Marshal.PtrToStringAnsi(msg);
            Marshal.FreeBSTR(msg);
            return text;
        }

        [Fact]
        public void AlarmsTabReadsItsFileAndRaisesTheChosenAlarm()
        {
            // The list file beside the program is read without asking for the database.
            DataSet ds = new DataSet("AlarmSubjects");
            // The table and column names match what AlarmLoader returns, including the leading
            // space in each subject id.
            DataTable dt = ds.Tables.Add("alarms");
            dt.Columns.Add("subject_id");
            dt.Columns.Add("unit");
            dt.Columns.Add("unit_number");
            dt.Columns.Add("alarm_string");
            dt.Rows.Add(" 637", "System", "1", "Hardware fault");
            dt.Rows.Add(" 650", "Pump", "1", "Overtemperature (PTC, IO 351)");
            dt.Rows.Add(" 1129", "Pump", "2", "Overtemperature (PTC, IO 351)");
            ds.WriteXml(Gui.Folder + "AlarmSubjects.xml");

            string[] seen = Gui.Run(delegate
            {
                AlarmSelector selector = new AlarmSelector();
                // A file name without a folder is given, and it is set before the form is shown.
                selector.FileName = "AlarmSubjects.xml";
                Form form = new Form();
                form.Controls.Add(selector);
                form.Show();
                ListBox alarms = Gui.Field<ListBox>(selector, "lbAlarms");
                ComboBox units = Gui.Field<ComboBox>(selector, "cbbUnit");
                int all = alarms.Items.Count;
                // Choosing Pump cuts the list from three alarms to two. The unit combo box itself
                // is expected to hold three entries.
                units.SelectedItem = "Pump";
                int pumps = alarms.Items.Count;
                // Index 1 among the pump alarms is the Pump 2 overtemperature alarm, subject 1129.
                alarms.SelectedIndex = 1;
                string chosen = alarms.GetItemText(alarms.SelectedItem);
                // One handler serves all three buttons, and the sender decides the action, so each
                // call passes its own button.
                Gui.Call(selector, "btnSimulate_Click", Gui.Field<Button>(selector, "btnAlarm"), EventArgs.Empty);
                string raised = ActiveAlarms();
                Gui.Call(selector, "btnSimulate_Click", Gui.Field<Button>(selector, "btnWarning"), EventArgs.Empty);
                string warned = ActiveAlarms();
                Gui.Call(selector, "btnSimulate_Click", Gui.Field<Button>(selector, "btnClear"), EventArgs.Empty);
                string cleared = ActiveAlarms();
                form.Dispose();
                return new string[] { all + "," + pumps, units.Items.Count.ToString(), chosen, raised, warned, cleared };
            });
            Assert.Equal(new string[] { "3,2", "3", "Pump 2: Overtemperature (PTC, IO 351)" }, new string[] { seen[0], seen[1], seen[2] });
            Assert.Contains(" 1129 alarm.", seen[3]);
            Assert.Contains(" 1129 warning.", seen[4]);
            // After Clear, subject 1129 must no longer appear among the active alarms.
            Assert.DoesNotContain(" 1129 ", seen[5]);
        }

        [Fact]
        public void IoTabSetsInputsAndLoadsThemBack()
        {
            object[] items = Gui.Run(delegate
            {
                IoValues io = new IoValues();
                Form form = new Form();
                form.Controls.Add(io);
                form.Show();
                // DI 12 (alarm reset) high, AI 5 (no function, 0-100 %) in its internal unit
                Gui.Field<ComboBox>(io, "cbbDi").SelectedIndex = 11;
                Gui.Call(io, "btnDi_Click", Gui.Field<Button>(io, "btnDiHigh"), EventArgs.Empty);
                Gui.Field<ComboBox>(io, "cbbAi").SelectedIndex = 4;
                // The value is typed with a decimal comma, and the list is expected to show it as
                // 12.50.
                Gui.Field<TextBox>(io, "tbAiValue").Text = "12,5";
                Gui.Field<RadioButton>(io, "rbInternalUnit").Checked = true;
                Gui.Call(io, "btnSetAi_Click", null, EventArgs.Empty);
                Gui.Call(io, "btnLoadValues_Click", null, EventArgs.Empty);
                ListBox values = Gui.Field<ListBox>(io, "lbValues");
                object[] result = new object[values.Items.Count];
                values.Items.CopyTo(result, 0);
                // In percent, and the DI low again
                Gui.Field<RadioButton>(io, "rbPercent").Checked = true;
                Gui.Field<TextBox>(io, "tbAiValue").Text = "40";
                Gui.Call(io, "btnSetAi_Click", null, EventArgs.Empty);
                Gui.Call(io, "btnDi_Click", Gui.Field<Button>(io, "btnDiLow"), EventArgs.Empty);
                form.Dispose();
                return result;
            });
            Assert.Contains("DI9, IO 351 [41]: Active (Alarm reset)", items);
            Assert.Contains("AI2, IO 351 [41]: 12.50 % (No function)", items);
            // The 40 % set last is read from the controller's AI values through Gui.Values, not
            // from the list box.
            Assert.Equal("40.00 %", Gui.Values(PCMRDLL.GetAIValues())[3 * 4 + 2]);
            // Setting the DI low must bring its entry in the controller's DI values back to "0".
            Assert.Equal("0", Gui.Values(PCMRDLL.GetDIValues())[3 * 11 + 1]);
        }
    }
}
