/*
 * Fills Windows Forms combo boxes with items for automated tests. The fixed I/O channel lists are
 * built in memory. Data points and alarms are read from an XML cache in the application folder or,
 * when that file is absent, from an Access database over ODBC, and the result is then written to
 * the cache. Each loader builds a DataTable whose id column becomes the combo's value and whose
 * display column becomes its text. The database path is passed by reference, so a path chosen once
 * in the file dialog goes back to the caller and is reused by later loads.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace display_viewer.control
{
    public class ComboBoxLoader
    {
        /// <summary>
        /// Column names of the data point table. The SQL in GetDataPoints aliases its results to
        /// these same names, so Fill puts the rows into these columns.
        /// </summary>
        private enum DataPointColumns
        {
            id,
            name,
            type,
            display
        }

        /// <summary>
        /// Column names of the alarm table, matched by the aliases in the GetAlarms query.
        /// </summary>
        private enum AlarmColumns
        {
            id,
            unit,
            unit_number,
            name,
            display
        }

        /// <summary>
        /// Columns shared by the four fixed I/O lists.
        /// </summary>
        private enum IoColumns
        {
            id,
            display
        }

        /// <summary>
        /// Cache files are looked up in the application base directory. Once a file exists, its
        /// loader reads it and no longer touches the database.
        /// </summary>
        private static readonly string SubjectXmlFileName = "DataPoints.xml";
        private static readonly string AlarmSubjectXmlFileName = "Alarms.xml";

        public static void LoadAi(ref ComboBox cbb)
        {
            // Ids run without gaps from 0 to 8: 0-2 for the three CU 361 inputs, then the pairs
            // 3-4, 5-6 and 7-8 for IO 351-41, -42 and -43. Names restart at AI1 for each module,
            // so the id, not the text, tells two AI1 entries apart.
            DataSet ds = new DataSet("AiForAutomatedTest");
            DataTable dt = ds.Tables.Add("ai");
            dt.Columns.Add(new DataColumn(IoColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
            dt.Columns.Add(new DataColumn(IoColumns.display.ToString(), typeof(String), "", MappingType.Element));

            for (int i = 1; i <= 3; i++)
            {
                dt.Rows.Add(new Object[] { (i - 1), String.Format("AI{0} (CU 361)", i) });
            }
            for (int i = 1; i <= 2; i++)
            {
                dt.Rows.Add(new Object[] { (i + 2), String.Format("AI{0} (IO 351-41)", i) });
            }
            for (int i = 1; i <= 2; i++)
            {
                dt.Rows.Add(new Object[] { (i + 4), String.Format("AI{0} (IO 351-42)", i) });
            }
            for (int i = 1; i <= 2; i++)
            {
                dt.Rows.Add(new Object[] { (i + 6), String.Format("AI{0} (IO 351-43)", i) });
            }

            cbb.DataSource = dt;
            cbb.DisplayMember = IoColumns.display.ToString();
            cbb.ValueMember = IoColumns.id.ToString();
        }

        public static void LoadDi(ref ComboBox cbb)
        {
            // Same scheme as LoadAi with three CU 361 inputs and nine per IO 351 module, giving
            // ids 0-2, 3-11, 12-20 and 21-29. For example, DI5 on IO 351-42 has id 5 + 11 = 16.
            DataSet ds = new DataSet("DiForAutomatedTest");
            DataTable dt = ds.Tables.Add("di");
            dt.Columns.Add(new DataColumn(IoColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
            dt.Columns.Add(new DataColumn(IoColumns.display.ToString(), typeof(String), "", MappingType.Element));

            for (int i = 1; i <= 3; i++)
            {
                dt.Rows.Add(new Object[] { (i - 1), String.Format("DI{0} (CU 361)", i) });
            }
            for (int i = 1; i <= 9; i++)
            {
                dt.Rows.Add(new Object[] { (i + 2), String.Format("DI{0} (IO 351-41)", i) });
            }
            for (int i = 1; i <= 9; i++)
            {
                dt.Rows.Add(new Object[] { (i + 11), String.Format("DI{0} (IO 351-42)", i) });
            }
            for (int i = 1; i <= 9; i++)
            {
                dt.Rows.Add(new Object[] { (i + 20), String.Format("DI{0} (IO 351-43)", i) });
            }
            cbb.DataSource = dt;
            cbb.DisplayMember = IoColumns.display.ToString();
            cbb.ValueMember = IoColumns.id.ToString();
        }

        public static void LoadDo(ref ComboBox cbbDoSelector)
        {
            // Two CU 361 outputs and seven per IO 351 module give ids 0-1, 2-8, 9-15 and 16-22.
            // DO7 on IO 351-43 is 7 + 15 = 22, the last id.
            DataSet ds = new DataSet("DoForAutomatedTest");
            DataTable dt = ds.Tables.Add("do");
            dt.Columns.Add(new DataColumn(IoColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
            dt.Columns.Add(new DataColumn(IoColumns.display.ToString(), typeof(String), "", MappingType.Element));

            for (int i = 1; i <= 2; i++)
            {
                dt.Rows.Add(new Object[] { (i - 1), String.Format("DO{0} (CU 361)", i) });
            }
            for (int i = 1; i <= 7; i++ )
            {
                dt.Rows.Add(new Object[] { (i + 1), String.Format("DO{0} (IO 351-41)", i) });
            }
            for (int i = 1; i <= 7; i++)
            {
                dt.Rows.Add(new Object[] { (i + 8), String.Format("DO{0} (IO 351-42)", i) });
            }
            for (int i = 1; i <= 7; i++)
            {
                dt.Rows.Add(new Object[] { (i + 15), String.Format("DO{0} (IO 351-43)", i) });
            }
            cbbDoSelector.DataSource = dt;
            cbbDoSelector.DisplayMember = IoColumns.display.ToString();
            cbbDoSelector.ValueMember = IoColumns.id.ToString();
        }

        public static void LoadIo111(ref ComboBox cbbIo111Selector)
        {
            // Each id is module * 100 + measurement index, for six modules of ten measurements
            // each. That gives 60 rows, with ids 100-109 through 600-609; for example, Vibration
            // on IO111-3 is 3 * 100 + 7 = 307.
            DataSet ds = new DataSet("Io111ForAutomatedTest");
            DataTable dt = ds.Tables.Add("io");
            dt.Columns.Add(new DataColumn(IoColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
            dt.Columns.Add(new DataColumn(IoColumns.display.ToString(), typeof(String), "", MappingType.Element));

            for (int i = 1; i <= 6; i++)
            {
                dt.Rows.Add(new Object[] { (i * 100 + 0), String.Format("IO111-{0} Temperature [K]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 1), String.Format("IO111-{0} Pt100 [K]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 2), String.Format("IO111-{0} Pt1000 [K]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 3), String.Format("IO111-{0} Main Bearings [K]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 4), String.Format("IO111-{0} Support Bearings [K]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 5), String.Format("IO111-{0} Water-In-Oil [%]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 6), String.Format("IO111-{0} Resistance [ohm]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 7), String.Format("IO111-{0} Vibration [mm/s]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 8), String.Format("IO111-{0} Moisture [0|1]", i) });
                dt.Rows.Add(new Object[] { (i * 100 + 9), String.Format("IO111-{0} Thermal Switch [0|1]", i) });
            }

            cbbIo111Selector.DataSource = dt;
            cbbIo111Selector.DisplayMember = IoColumns.display.ToString();
            cbbIo111Selector.ValueMember = IoColumns.id.ToString();
        }

        public static void LoadDataPoints(ref ComboBox cbb, ref string dbPath)
        {
            try
            {
                DataSet ds = new DataSet("DataPointsForAutomatedTest");
                DataTable dt = ds.Tables.Add("subjects");
                dt.Columns.Add(new DataColumn(DataPointColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
                dt.Columns.Add(new DataColumn(DataPointColumns.name.ToString(), typeof(String), "", MappingType.Element));
                dt.Columns.Add(new DataColumn(DataPointColumns.type.ToString(), typeof(String), "", MappingType.Element));
                // Expression column computed from name and type, so a row with name A and type B
                // shows as "A, B". Its value always follows the other two columns rather than
                // being filled by the query or the file.
                dt.Columns.Add(new DataColumn(DataPointColumns.display.ToString(), typeof(String), "name + ', ' + type", MappingType.Hidden));

                String path = System.AppDomain.CurrentDomain.BaseDirectory + SubjectXmlFileName;
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                // When the cache file exists, dbPath is neither checked nor used.
                if (fi.Exists)
                {
                    dt.DataSet.ReadXml(path);
                }
                else
                {
                    // The dialog opens only when dbPath is empty. On cancel the method returns
                    // with the combo box untouched and no cache written, so the next call asks
                    // again. A null dbPath throws here and ends in the message box below.
                    if (!(dbPath.Length > 0 || SelectDatabase(ref dbPath)))
                    {
                        return;
                    }

                    // If dbPath does not end in ".mdb" (in any case), nothing is filled. An empty
                    // table is then still written to the cache and used from then on.
                    GetDataPoints(ref dt, dbPath);

                    // save the table for future use
                    dt.DataSet.WriteXml(path, XmlWriteMode.IgnoreSchema);
                }
                
                // The combo shows the display text, and its SelectedValue is the row's id.
                cbb.DataSource = dt;
                cbb.DisplayMember = DataPointColumns.display.ToString();
                cbb.ValueMember = DataPointColumns.id.ToString();
            }
            catch (Exception adpEx)
            {
                
                // Concatenating the exception includes its full text, including the inner
                // exception that GetDataPoints wraps with the connection string and SQL.
                MessageBox.Show("Failed to load subjects. " + Environment.NewLine + adpEx);
            }
        }

        public static void LoadAlarms(ref ComboBox cbb, ref string dbPath)
        {
            try
            {
                DataSet ds = new DataSet("AlarmsForAutomatedTest");
                DataTable dt = ds.Tables.Add("AlarmSubjects");
                dt.Columns.Add(new DataColumn(AlarmColumns.id.ToString(), typeof(Int32), "", MappingType.Element));
                dt.Columns.Add(new DataColumn(AlarmColumns.unit.ToString(), typeof(String), "", MappingType.Element));
                dt.Columns.Add(new DataColumn(AlarmColumns.unit_number.ToString(), typeof(String), "", MappingType.Element));
                dt.Columns.Add(new DataColumn(AlarmColumns.name.ToString(), typeof(String), "", MappingType.Element));
                // Expression column joining unit, unit number and name: unit X, number 2 and name
                // Y show as "X 2: Y".
                dt.Columns.Add(new DataColumn(AlarmColumns.display.ToString(), typeof(String), "unit + ' ' + unit_number + ': ' + name", MappingType.Hidden));

                String path = System.AppDomain.CurrentDomain.BaseDirectory + AlarmSubjectXmlFileName;
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                if (fi.Exists)
                {
                    dt.DataSet.ReadXml(path);
                }
                else
                {
                    // As in LoadDataPoints, the dialog opens only for an empty path, and on cancel
                    // the method returns without binding or caching.
                    if (!(dbPath.Length > 0 || SelectDatabase(ref dbPath)))
                    {
                        return;
                    }

                    // A path not ending in .mdb leaves the table empty, and that empty table is
                    // cached too.
                    GetAlarms(ref dt, dbPath);
                    // save the table for future use
                    dt.DataSet.WriteXml(path, XmlWriteMode.IgnoreSchema);
                }
                cbb.DataSource = dt;
                cbb.DisplayMember = AlarmColumns.display.ToString();
                cbb.ValueMember = AlarmColumns.id.ToString();
            }
            catch (Exception adpEx)
            {

                MessageBox.Show("Failed to load subjects. " + Environment.NewLine + adpEx);
            }
        }

        /// <summary>
        /// Asks for one existing .mdb file. Only on OK is dbPath overwritten and true returned;
        /// otherwise dbPath keeps its value and false is returned.
        /// </summary>
        private static bool SelectDatabase(ref string dbPath)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // Only an existing .mdb file can be picked, so the later EndsWith(".mdb") check,
                // which ignores case as the filter does, passes for paths taken from the dialog.
                ofd.CheckFileExists = true;
                ofd.Filter = "Access Database (*.mdb)|*.mdb";
                ofd.Title = "Select Factory.mdb or DisplayFactory.mdb";
                ofd.Multiselect = false;
                DialogResult selectionResult = ofd.ShowDialog();
                if (selectionResult == DialogResult.OK)
                {
                    dbPath = ofd.FileName;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills dt in place and returns that same table; the callers use only the ref argument.
        /// </summary>
        private static DataTable GetDataPoints(ref DataTable dt, String dbPath)
        {
            // The extension check ignores case, as the dialog's filter does: ".MDB" is filled too.
            if (dbPath.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase))
            {
                // The path goes into the connection string as DBQ, the Access driver's database
                // file setting.
                String connection = @"Driver={Microsoft Access Driver (*.mdb)};DBQ=" + dbPath;

                // Joins each subject to its type's name and sorts by subject name.
                String sql =
                      "SELECT Subject.ID AS " + DataPointColumns.id.ToString()
                    + ", Subject.Name as " + DataPointColumns.name.ToString()
                    + ", subjectTypes.Name as " + DataPointColumns.type.ToString()
                    + " FROM (Subject INNER JOIN SubjectTypes ON Subject.TypeId = SubjectTypes.Id) ORDER BY Subject.Name;";

                OdbcConnection conn = new OdbcConnection(connection);
                try
                {
                    conn.Open();
                    OdbcDataAdapter adp = new OdbcDataAdapter(sql, conn);
                    // Columns the table lacks would be added along with primary key information
                    // from the source.
                    adp.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    adp.Fill(dt);
                }
                catch (Exception ex)
                {
                    // Wraps any open or fill failure with the connection string and SQL, keeping
                    // the original as the inner exception for the caller's message box.
                    throw new Exception("Failed to get data from database." + Environment.NewLine +
                                        " connection: " + connection + Environment.NewLine +
                                        " SQL: " + sql,
                                        ex);
                }
                finally
                {
                    // Runs on success and on failure, so the connection is closed before the
                    // result or the wrapped exception leaves the method.
                    conn.Close();
                }
            }
            return dt;
        }

        private static DataTable GetAlarms(ref DataTable dt, String dbPath)
        {
            // Same .mdb check as GetDataPoints; otherwise dt comes back unchanged.
            if (dbPath.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase))
            {
                String connection = @"Driver={Microsoft Access Driver (*.mdb)};DBQ=" + dbPath;

                // Joins each alarm data point to its unit type, its display alarm strings and
                // their texts. Only strings with LanguageId 0 are kept, sorted by unit name, unit
                // number and text.
                String sql =
@"SELECT AlarmDataPoint.ID AS [" + AlarmColumns.id.ToString() + @"], ErroneousUnitType.Name as " + AlarmColumns.unit.ToString() + @", AlarmDataPoint.ErroneousUnitNumber as " + AlarmColumns.unit_number.ToString() + @", Strings.String as " + AlarmColumns.name.ToString() + @" FROM ((ErroneousUnitType INNER JOIN AlarmDataPoint ON ErroneousUnitType.Id = AlarmDataPoint.ErroneousUnitTypeId) INNER JOIN DisplayAlarmStrings ON AlarmDataPoint.AlarmId = DisplayAlarmStrings.AlarmId) INNER JOIN Strings ON DisplayAlarmStrings.StringId = Strings.Id WHERE (((Strings.LanguageId)=0)) ORDER BY ErroneousUnitType.Name, AlarmDataPoint.ErroneousUnitNumber, Strings.String;";

                OdbcConnection conn = new OdbcConnection(connection);
                try
                {
                    conn.Open();
                    OdbcDataAdapter adp = new OdbcDataAdapter(sql, conn);
                    adp.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    adp.Fill(dt);
                }
                catch (Exception ex)
                {
                    throw new Exception("Failed to get data from database." + Environment.NewLine +
                                        " connection: " + connection + Environment.NewLine +
                                        " SQL: " + sql,
                                        ex);
                }
                finally
                {
                    // Closed whether the query worked or not.
                    conn.Close();
                }
            }
            return dt;
        }
    }
}
