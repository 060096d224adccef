/*
 * Drives the controller's export tool and developer tool the way a user would. Forms and controls
 * are built on the GUI thread, their private handlers are called through Gui.Call, and the results
 * are checked through PCMRDLL calls and the files the handlers write. One frmDev is created on
 * first use and shared by every test through Dev(). Messages the controller posts are taken one at
 * a time by Message(), which waits for each message and frees it. A test that switches the
 * developer tool's tab switches it back before it ends.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using display_viewer.com;
using display_viewer.control;
using display_viewer.display;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> The jobs of the export tool and the developer tool on the controller</summary>
    public class ControllerTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so the controller is started
        /// again before every test.
        /// </summary>
        public ControllerTests()
        {
            Gui.StartController();
        }

        [Fact]
        public void ExportToolSetsLanguageAndExportsStringLengths()
        {
            // The CSV is written beside the test binaries. It is deleted before each pass so that
            // a file left over from the other language cannot satisfy the read.
            string csv = AppDomain.CurrentDomain.BaseDirectory + "StringLengths.csv";
            string[] exports = new string[2];
            // The two passes use combo indexes 1 and 2 as languages, and each export is stored at
            // exports[language - 1].
            for (int language = 1; language <= 2; language++)
            {
                File.Delete(csv);
                // Building the form and calling its handlers happens inside Gui.Run, on the GUI
                // thread. The asserts afterwards run on the test thread.
                Gui.Run(delegate
                {
                    frmTranslate form = new frmTranslate();
                    Gui.Field<ComboBox>(form, "cbbLanguages").SelectedIndex = language;
                    // The language is set before the export is made, so the CSV holds the texts of
                    // the language just chosen.
                    Gui.Call(form, "btnSetLanguage_Click", null, EventArgs.Empty);
                    Gui.Call(form, "btnExportStringLengths_Click", null, EventArgs.Empty);
                });
                // The index chosen in the combo box must reach the controller unchanged as its
                // language number.
                Assert.Equal(language, PCMRDLL.GetLanguage());
                exports[language - 1] = File.ReadAllText(csv);
            }
            // Each language has texts of its own; a length counts characters, not UTF-8 bytes.
            Assert.Contains("4.2.1;1;H\u00f8jt niveau;11", exports[0]);
            Assert.Contains("4.2.1;2;Niveauregelung;14", exports[1]);
            // The language 1 export must not contain the language 2 text, which shows that setting
            // the language changed what was exported.
            Assert.DoesNotContain("Niveauregelung", exports[0]);
        }
    
        /// <summary>
        /// Holds the shared developer tool. It is static so that it outlives the per-test instances
        /// of this class.
        /// </summary>
        private static frmDev mDev;

        /// <summary> The developer tool, made once as the toolbox makes it; never closed here,
        /// because closing it stops the controller</summary>
        private static frmDev Dev()
        {
            // The tool is created and shown on the GUI thread on the first call. Every later call
            // returns the same instance.
            if (mDev == null)
            {
                mDev = Gui.Run(delegate { frmDev dev = new frmDev(); dev.Show(); return dev; });
            }
            return mDev;
        }

        /// <summary>
        /// Each call takes exactly one message. A test that triggers a message must take it before
        /// a later step waits for another one.
        /// </summary>
        private static string Message()
        {
            IntPtr msg = IntPtr.Zero;
            // Gui.WaitFor repeats the check until it is true. The assignment keeps the non-zero
            // pointer that ended the wait, and that is the pointer read and freed below.
            Gui.WaitFor(delegate { return (msg = PCMRDLL.GetMessageFromCu361()) != IntPtr.Zero; });
            string text = Marshal.PtrToStringAnsi(msg);
            // The returned text is freed as a BSTR once it has been copied into a managed string.
            Marshal.FreeBSTR(msg);
            return text;
        }

        [Fact]
        public void DeveloperToolSetsPollsAndIncrementsSubjects()
        {
            // Subject 350 is set to 1.75 and then polled back. The second row polls subject 253,
            // which DatabaseTests finds first as cpu_software_version_no, so that row shows the
            // version text.
            frmDev dev = Dev();
            string[] values = Gui.Run(delegate
            {
                Gui.Field<TextBox>(dev, "tbSubjectId1").Text = "350";
                Gui.Field<TextBox>(dev, "tbSubjectValue1").Text = "1.75";
                Gui.Call(dev, "btnSetSubjectValue_Click", null, EventArgs.Empty);
                // The value box is cleared so that the 1.75 read after polling can only have come
                // from the controller.
                Gui.Field<TextBox>(dev, "tbSubjectValue1").Text = "";
                Gui.Field<TextBox>(dev, "tbSubjectId2").Text = "253";
                Gui.Field<CheckBox>(dev, "cbPoll1").Checked = true;
                Gui.Field<CheckBox>(dev, "cbPoll2").Checked = true;
                Gui.Call(dev, "btnPollNow_Click", null, EventArgs.Empty);
                string polled = Gui.Field<TextBox>(dev, "tbSubjectValue1").Text;
                string text = Gui.Field<TextBox>(dev, "tbSubjectValue2").Text;
                // The increment is typed inside the same GUI call, before IncThread is run below.
                Gui.Field<TextBox>(dev, "tbInc1").Text = "0.5";
                return new string[] { polled, text };
            });
            Assert.Equal("1.75", values[0]);
            Assert.Equal("CU 361 stand-in V01.00", values[1]);
            // IncThread is called once, on the test thread, with a null argument. The expected
            // result is one step: 1.75 + 0.5 = 2.25.
            Gui.Call(dev, "IncThread", new object[] { null });
            Assert.Equal(2.25f, PCMRDLL.GetSubjectValueAsFloat(350));
            // The increment box is emptied because the developer tool is shared, and later tests
            // would otherwise see the 0.5.
            Gui.Run(delegate { Gui.Field<TextBox>(dev, "tbInc1").Text = ""; });
        }

        [Fact]
        public void SubjectQualityNotAvailableHidesTheValue()
        {
            frmDev dev = Dev();
            Gui.Run(delegate
            {
                // Marking subject 4108 as not available must make its value read -1. Marking it
                // available again must give any value other than -1.
                Gui.Field<TextBox>(dev, "tbQSubjectId").Text = "4108";
                Gui.Field<RadioButton>(dev, "rbNotAvailable").Checked = true;
                Gui.Call(dev, "btnSetSubjectQuality_Click", null, EventArgs.Empty);
            });
            Assert.Equal(-1f, PCMRDLL.GetSubjectValueAsFloat(4108));
            Gui.Run(delegate
            {
                Gui.Field<RadioButton>(dev, "rbAvailable").Checked = true;
                Gui.Call(dev, "btnSetSubjectQuality_Click", null, EventArgs.Empty);
            });
            Assert.NotEqual(-1f, PCMRDLL.GetSubjectValueAsFloat(4108));
        }

        [Fact]
        public void DeveloperToolDumpsDisplays()
        {
            frmDev dev = Dev();
            // Both bitmaps are deleted first, so the existence checks below prove that these two
            // clicks wrote them.
            File.Delete(Gui.Folder + "0000.bmp");
            File.Delete(Gui.Folder + "4.2.1.bmp");
            Gui.Run(delegate
            {
                Gui.Call(dev, "btnScreenDump_Click", null, EventArgs.Empty);
                Gui.Call(dev, "btnDumpDev_Click", null, EventArgs.Empty);
            });
            Assert.True(File.Exists(Gui.Folder + "0000.bmp"));
            Assert.True(File.Exists(Gui.Folder + "4.2.1.bmp"));
        }

        [Fact]
        public void FlashConfigurationIsSavedAndLoadedBack()
        {
            frmDev dev = Dev();
            // The folder is created before saving, because the save is given the folder path and
            // is not asked to create it.
            string folder = Path.Combine(Gui.Folder, "flash");
            Directory.CreateDirectory(folder);
            // The value is saved as 0.6 and then changed to 0.9. Reading 0.6 after the load proves
            // that the load replaced the value.
            PCMRDLL.SetSubjectValue(351, Encoding.UTF8.GetBytes("0.6"));
            PCMRDLL.SaveFlashFilesToFolder(folder + "\\");
            // This Message() takes the message from the save, so the next Message() call reads the
            // message from the load.
            Assert.Contains("success", Message());
            PCMRDLL.SetSubjectValue(351, Encoding.UTF8.GetBytes("0.9"));
            Gui.Run(delegate
            {
                Gui.Field<TextBox>(dev, "tbConfigFolder").Text = folder;
                Gui.Call(dev, "btnLoadConfig_Click", null, EventArgs.Empty);
            });
            Assert.Contains("success", Message());
            Assert.Equal(0.6f, PCMRDLL.GetSubjectValueAsFloat(351));
        }

        [Fact]
        public void ScreenDumpScriptSavesScreensAndRelations()
        {
            string folder = Path.Combine(Gui.Folder, "dumps");
            // The dumps folder is removed first, so the dated and shots folders checked below can
            // only come from this run.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(Path.Combine(folder, "config"));
            // The saved flash files go into the folder named in the script's config column.
            // Message() then takes the save message so it does not remain queued.
            PCMRDLL.SaveFlashFilesToFolder(Path.Combine(folder, "config"));
            Message();
            string script = Path.Combine(folder, "screendumpscript.txt");
            File.WriteAllLines(script, new string[]
            {
                "# screens of the pit settings",
                "<DATE+LANG>/pit.bmp;31;config;350;1.2;select;0;key;ok",
                "@;1;;key;home",
                "shots/status.bmp;1;;key;down.2;# the rest is a comment;x",
            });
            ScreenDumpScriptParser parser = ScreenDumpScriptParser.GetInstance();
            // The parser is shared through GetInstance, so the GenerateCsv flag set here stays set
            // for any later user. With the flag on, the parser also writes DisplayStrings.csv.
            parser.GenerateCsv = true;
            // The script is run with language 2. <DATE+LANG> is expected to become today's date as
            // dd-MM-yyyy followed by "German".
            parser.ParseScript(script, 2);
            string dated = DateTime.Now.ToString("dd-MM-yyyy") + " German";
            Assert.True(File.Exists(Path.Combine(folder, dated, "pit.bmp")));
            Assert.True(File.Exists(Path.Combine(folder, "shots", "status.bmp")));
            // The 350;1.2 pair in the first script line must leave subject 350 at 1.2.
            Assert.Equal(1.2f, PCMRDLL.GetSubjectValueAsFloat(350));
            string[] relations = File.ReadAllLines(Path.Combine(folder, "DisplayStrings.csv"));
            // Key OK on display 4.2 opened its first entry, 4.2.1, before the dump.
            Assert.Equal("Screen;Display;Language;String;Length", relations[0]);
            // The columns follow the header: pit.bmp showed display 4.2.1 in language 2, whose
            // 14-character text is listed.
            Assert.Contains("pit.bmp;4.2.1;2;Niveauregelung;14", relations);
            Assert.Contains("status.bmp;1;2;Status;6", relations);
            // The Status text of display 1 is expected twice: once for status.bmp and once under
            // "Unreferenced Helptext".
            Assert.Contains("Unreferenced Helptext;1;2;Status;6", relations);
        }

        [Fact]
        public void Gsm338ConversionWritesGsmOrUcs2AndConvertsBack()
        {
            frmDev dev = Dev();
            string gsm = Path.Combine(Gui.Folder, "sms.txt");
            string ucs2 = Path.Combine(Gui.Folder, "wide.txt");
            // Both inputs are written as UTF-8 without a byte order mark, so the files converted
            // back can be compared byte for byte with them.
            File.WriteAllText(gsm, "\u00c4\u20acx\u00e9", new UTF8Encoding(false));
            File.WriteAllText(ucs2, "\u0141x\u4e2d", new UTF8Encoding(false));
            // Each call must report success with a non-zero result. The output names show which
            // form each file got: _1_gsm338 for the first and _1_ucs-2 for the second.
            Assert.NotEqual(0, PCMRDLL.TestGSM388Conversion(gsm));
            Assert.NotEqual(0, PCMRDLL.TestGSM388Conversion(ucs2));
            Assert.Equal(new byte[] { 0x5b, 0x1b, 0x65, 0x78, 0x05 }, File.ReadAllBytes(Path.Combine(Gui.Folder, "sms_1_gsm338.txt")));
            // The UCS-2 output is hex text with four digits per character: 0141 for Ł, 0078 for x,
            // 4E2D for 中.
            Assert.Equal("014100784E2D", File.ReadAllText(Path.Combine(Gui.Folder, "wide_1_ucs-2.txt")));
            // The _2_ files hold each output converted back, and they must match the original
            // input bytes exactly.
            Assert.Equal(File.ReadAllBytes(gsm), File.ReadAllBytes(Path.Combine(Gui.Folder, "sms_2_uft8.txt")));
            Assert.Equal(File.ReadAllBytes(ucs2), File.ReadAllBytes(Path.Combine(Gui.Folder, "wide_2_uft8.txt")));
            // A file that does not exist is the only input here that must give 0.
            Assert.Equal(0, PCMRDLL.TestGSM388Conversion(Path.Combine(Gui.Folder, "missing.txt")));
        }

        [Fact]
        public void TestTabGridShowsNewStepsAndFollowsItsCurrentRow()
        {
            frmDev dev = Dev();
            AutomatedTest test = Gui.Field<AutomatedTest>(dev, "automatedTest1");
            DataGrid grid = Gui.Field<DataGrid>(test, "dgTest");
            System.Data.DataView steps = Gui.Field<System.Data.DataView>(test, "dvTest");
            // The dev tool's TabControl is the field named "silver".
            TabControl tabs = Gui.Field<TabControl>(dev, "silver");
            TabPage shown = Gui.Run(delegate
            {
                TabPage before = tabs.SelectedTab;
                // The step table is cleared so that the four steps added below take indexes 0 to
                // 3.
                steps.Table.Clear();
                tabs.SelectedTab = Gui.Field<TabPage>(dev, "tabPageTest");
                return before;
            });
            try
            {
                // The test waits until showing the tab has created the grid's window handle, and
                // only then sets the current row.
                Gui.WaitFor(delegate { return Gui.Run(delegate { return grid.IsHandleCreated; }); });
                string loaded = Gui.Run(delegate
                {
                    // Every added step uses the Comment action, with the text from tbValue as its
                    // value.
                    Gui.Field<ComboBox>(test, "cbbAction").SelectedItem = TestManager.Actions.Comment;
                    foreach (string text in new string[] { "first", "second", "third", "fourth" })
                    {
                        Gui.Field<TextBox>(test, "tbValue").Text = text;
                        Gui.Call(test, "btnAdd_Click", null, EventArgs.Empty);
                    }
                    // As a click on the third row does; a double click loads it, Step runs it.
                    grid.CurrentRowIndex = 2;
                    Gui.Call(test, "dgTest_DoubleClick", null, EventArgs.Empty);
                    Gui.Call(test, "btnStep_Click", null, EventArgs.Empty);
                    return Gui.Field<TextBox>(test, "tbValue").Text;
                });
                Assert.Equal("third", loaded);
                // The third step ran, and the grid moved on to the fourth, which has its room.
                Gui.WaitFor(delegate { return Gui.Run(delegate { return grid.CurrentRowIndex; }) == 3; });
                // Only the loaded third step is Done. The first step is still Ready, so Step ran
                // one step and not the list from the top.
                Assert.Equal(TestManager.TestStatus.Done, (TestManager.TestStatus)steps[2]["state"]);
                Assert.Equal(TestManager.TestStatus.Ready, (TestManager.TestStatus)steps[0]["state"]);
                // Asking for the bounds of row 3 must succeed now that the grid has moved to that
                // row.
                Gui.Run(delegate { grid.GetCellBounds(3, 0); });
            }
            finally
            {
                // The other tests use the data points tab, whose buttons click only while shown.
                Gui.Run(delegate { tabs.SelectedTab = shown; });
            }
        }

        [Fact]
        public void Io111ValuesAreAppliedAndLoadedBack()
        {
            string[] loaded = Gui.Run(delegate
            {
                Io111Values io = new Io111Values();
                Form form = new Form();
                form.Controls.Add(io);
                // IO module index 1 is chosen before any value is typed, so that the apply and
                // load calls act on that module.
                Gui.Field<ComboBox>(io, "cbbIoModuleNo").SelectedIndex = 1;
                string[] boxes = { "tbIo111T", "tbIo111Pt100", "tbIo111Pt1000", "tbIo111Tmb", "tbIo111Tsb", "tbIo111Wio", "tbIo111R", "tbIo111V" };
                for (int i = 0; i < boxes.Length; i++)
                {
                    // The boxes receive "1,5", "2,5" and so on, with a decimal comma. The value
                    // loaded back for T reads "1.5", with a point.
                    Gui.Field<TextBox>(io, boxes[i]).Text = (i + 1) + ",5";
                }
                Gui.Field<CheckBox>(io, "cbIo111Moisture").Checked = true;
                Gui.Call(io, "btnApplyIo111Values_Click", null, EventArgs.Empty);
                // One value with Enter
                Gui.Field<TextBox>(io, "tbIo111V").Text = "42";
                // Pressing Enter in the V box sends only that box's value, 42, without the Apply
                // button.
                Gui.Call(io, "tbIo111Value_KeyPress", Gui.Field<TextBox>(io, "tbIo111V"), new KeyPressEventArgs('\r'));
                // T is emptied so that the 1.5 seen after the load must have come from the
                // controller.
                Gui.Field<TextBox>(io, "tbIo111T").Text = "";
                Gui.Call(io, "btnLoadIo111Values_Click", null, EventArgs.Empty);
                string[] result = { Gui.Field<TextBox>(io, "tbIo111T").Text, Gui.Field<TextBox>(io, "tbIo111V").Text,
                                    Gui.Field<CheckBox>(io, "cbIo111Moisture").Checked.ToString() };
                form.Dispose();
                return result;
            });
            Assert.Equal(new string[] { "1.5", "42", "True" }, loaded);
        }
    }
}
