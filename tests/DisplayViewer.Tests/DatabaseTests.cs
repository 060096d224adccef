using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using display_viewer.control;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> The queries on Factory.mdb and GroData.xls through the ODBC stand-ins</summary>
    public class DatabaseTests
    {
        private static readonly string Folder = Gui.Folder;

        [Fact]
        public void DataPointsLoadFromDatabaseOnceThenFromTheirFile()
        {
            string cache = Folder + "DataPoints.xml";
            File.Delete(cache);
            string[] texts = Gui.Run(delegate
            {
                ComboBox cbb = new ComboBox();
                Form form = new Form();
                form.Controls.Add(cbb);
                string dbPath = Folder + "Factory.mdb";
                ComboBoxLoader.LoadDataPoints(ref cbb, ref dbPath);
                string first = cbb.GetItemText(cbb.Items[0]);
                int id = (int)((DataRowView)cbb.Items[0])["id"];
                // The second load reads the file: no database path is needed.
                ComboBox again = new ComboBox();
                form.Controls.Add(again);
                string none = "";
                ComboBoxLoader.LoadDataPoints(ref again, ref none);
                form.Dispose();
                return new string[] { first, id.ToString(), again.Items.Count.ToString(), cbb.Items.Count.ToString() };
            });
            Assert.Equal("cpu_software_version_no, String", texts[0]);
            Assert.Equal("253", texts[1]);
            Assert.Equal(texts[3], texts[2]);
            Assert.True(File.Exists(cache));
        }

        [Fact]
        public void AlarmListShowsUnitNumberAndName()
        {
            File.Delete(Folder + "Alarms.xml");
            string first = Gui.Run(delegate
            {
                ComboBox cbb = new ComboBox();
                Form form = new Form();
                form.Controls.Add(cbb);
                string dbPath = Folder + "Factory.mdb";
                ComboBoxLoader.LoadAlarms(ref cbb, ref dbPath);
                string text = cbb.GetItemText(cbb.Items[0]) + "|" + cbb.Items.Count;
                form.Dispose();
                return text;
            });
            // Ordered by unit, number and text; only the developer language (0).
            Assert.Equal("Pump 1: Communication error, IO 111|14", first);
            Assert.True(File.Exists(Folder + "Alarms.xml"));
        }

        [Fact]
        public void AlarmLoaderGivesIdsAsAccessStrDoes()
        {
            DataTable dt = new DataTable();
            Gui.Call(typeof(AlarmLoader), "GetAlarms", dt, Folder + "Factory.mdb");
            DataRow[] hardwareFault = dt.Select("alarm_string = 'Hardware fault'");
            Assert.Single(hardwareFault);
            Assert.Equal(" 637", hardwareFault[0]["subject_id"]);
            Assert.Equal("System", hardwareFault[0]["unit"]);
        }

        [Fact]
        public void FileThatIsNoDatabaseFailsWithConnectionAndSql()
        {
            string notADatabase = Folder + "NotADatabase.mdb";
            File.WriteAllText(notADatabase, "This is not a database, only some text to fill the first page.");
            DataTable dt = new DataTable();
            Exception e = Assert.ThrowsAny<Exception>(delegate { Gui.Call(typeof(ComboBoxLoader), "GetDataPoints", dt, notADatabase); });
            Assert.Contains("connection: Driver={Microsoft Access Driver (*.mdb)};DBQ=" + notADatabase, e.InnerException.Message);
            Assert.Contains("SQL: SELECT Subject.ID", e.InnerException.Message);
        }
    }
}
