/*
 * Checks how ComboBoxLoader and AlarmLoader read Factory.mdb over the Access ODBC driver. Data
 * points and alarms fill combo boxes and are cached as XML files in Gui.Folder. A later load of
 * data points reads that cache without a database path. An upper-case file name loads the same as
 * the normal one, and a file that is not a database fails with the connection string and SQL in
 * the error. GetAlarms and GetDataPoints are also called directly through Gui.Call. Tests delete
 * the cache files first so that the database itself is read.
 */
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
        /// <summary>
        /// File names are appended to this path directly, so it is expected to end with a
        /// separator.
        /// </summary>
        private static readonly string Folder = Gui.Folder;

        [Fact]
        public void DataPointsLoadFromDatabaseOnceThenFromTheirFile()
        {
            string cache = Folder + "DataPoints.xml";
            // Deleting the cache forces the first load to read the database.
            File.Delete(cache);
            string[] texts = Gui.Run(delegate
            {
                ComboBox cbb = new ComboBox();
                Form form = new Form();
                form.Controls.Add(cbb);
                string dbPath = Folder + "Factory.mdb";
                // The combo box and the path are both passed by ref, so the loader may replace
                // either one.
                ComboBoxLoader.LoadDataPoints(ref cbb, ref dbPath);
                string first = cbb.GetItemText(cbb.Items[0]);
                // Each item is a DataRowView, so the combo box is bound to a table that has an id
                // column. The first row is expected to have id 253.
                int id = (int)((DataRowView)cbb.Items[0])["id"];
                // The second load reads the file: no database path is needed.
                ComboBox again = new ComboBox();
                form.Controls.Add(again);
                string none = "";
                // An empty path works here only because the first load wrote DataPoints.xml, and
                // the count must equal that first load's count.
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
                // The first item's text and the item count are joined with | so that one string
                // comes back from the GUI thread.
                string text = cbb.GetItemText(cbb.Items[0]) + "|" + cbb.Items.Count;
                form.Dispose();
                return text;
            });
            // Ordered by unit, number and text; only the developer language (0).
            Assert.Equal("Pump 1: Communication error, IO 111|14", first);
            Assert.True(File.Exists(Folder + "Alarms.xml"));
        }

        [Fact]
        public void DatabaseWhoseExtensionIsUpperCaseLoadsToo()
        {
            // The dialog's filter lets a user pick FACTORY.MDB as well as Factory.mdb.
            string upper = Path.Combine(Folder, "upper");
            Directory.CreateDirectory(upper);
            string dbPath = Path.Combine(upper, "FACTORY.MDB");
            // The copy overwrites any earlier one, so the test can be run again.
            File.Copy(Folder + "Factory.mdb", dbPath, true);
            // Both caches are deleted before and after the loads. Before, so that FACTORY.MDB
            // itself is read; after, so that no other test finds a cache made from it.
            File.Delete(Folder + "DataPoints.xml");
            File.Delete(Folder + "Alarms.xml");
            int[] counts = Gui.Run(delegate
            {
                ComboBox points = new ComboBox();
                ComboBox alarms = new ComboBox();
                Form form = new Form();
                form.Controls.Add(points);
                form.Controls.Add(alarms);
                string path = dbPath;
                ComboBoxLoader.LoadDataPoints(ref points, ref path);
                ComboBoxLoader.LoadAlarms(ref alarms, ref path);
                int[] n = new int[] { points.Items.Count, alarms.Items.Count };
                form.Dispose();
                return n;
            });
            File.Delete(Folder + "DataPoints.xml");
            File.Delete(Folder + "Alarms.xml");
            Assert.True(counts[0] > 0, "No data points from FACTORY.MDB.");
            Assert.Equal(14, counts[1]);
            DataTable dt = new DataTable();
            // Calling GetAlarms directly on the upper-case path must give the same 14 rows the
            // combo box got.
            Gui.Call(typeof(AlarmLoader), "GetAlarms", dt, dbPath);
            Assert.Equal(14, dt.Rows.Count);
        }

        [Fact]
        public void AlarmLoaderGivesIdsAsAccessStrDoes()
        {
            DataTable dt = new DataTable();
            Gui.Call(typeof(AlarmLoader), "GetAlarms", dt, Folder + "Factory.mdb");
            DataRow[] hardwareFault = dt.Select("alarm_string = 'Hardware fault'");
            Assert.Single(hardwareFault);
            // The id has a leading space, as the Access Str function gives for a positive number.
            Assert.Equal(" 637", hardwareFault[0]["subject_id"]);
            Assert.Equal("System", hardwareFault[0]["unit"]);
        }

        [Fact]
        public void FileThatIsNoDatabaseFailsWithConnectionAndSql()
        {
            string notADatabase = Folder + "NotADatabase.mdb";
            // The file has the .mdb extension but holds only plain text.
            File.WriteAllText(notADatabase, "This is not a database, only some text to fill the first page.");
            DataTable dt = new DataTable();
            // The loader's own message is read from InnerException, where it arrives after the
            // reflected call. It must name both the connection string with the file path and the
            // SQL text.
            Exception e = Assert.ThrowsAny<Exception>(delegate { Gui.Call(typeof(ComboBoxLoader), "GetDataPoints", dt, notADatabase); });
            Assert.Contains("connection: Driver={Microsoft Access Driver (*.mdb)};DBQ=" + notADatabase, e.InnerException.Message);
            Assert.Contains("SQL: SELECT Subject.ID", e.InnerException.Message);
        }
    }
}
