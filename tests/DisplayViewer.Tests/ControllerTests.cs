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
        public ControllerTests()
        {
            Gui.StartController();
        }

        [Fact]
        public void ExportToolSetsLanguageAndExportsStringLengths()
        {
            string csv = AppDomain.CurrentDomain.BaseDirectory + "StringLengths.csv";
            File.Delete(csv);
            Gui.Run(delegate
            {
                frmTranslate form = new frmTranslate();
                ComboBox languages = Gui.Field<ComboBox>(form, "cbbLanguages");
                languages.SelectedIndex = 2;
                Gui.Call(form, "btnSetLanguage_Click", null, EventArgs.Empty);
                Gui.Call(form, "btnExportStringLengths_Click", null, EventArgs.Empty);
            });
            Assert.Equal(2, PCMRDLL.GetLanguage());
            Assert.Contains("4.2.1;2;Level control;13", File.ReadAllText(csv));
        }
    }
}
