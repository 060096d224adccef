/*
 * Lets the user pick an Access .mdb file and fills a caller-supplied DataTable with alarm rows
 * read from it over ODBC. LoadFromDb shows the file dialog and, on OK, hands the chosen path to
 * GetAlarms, which runs one joined query into the table. Column names in the result come from the
 * Columns enum. Failures are printed to the console and reported as Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;                        

namespace display_viewer.control
{
    public class AlarmLoader  {	

		/// <summary>
		/// Member names become the query's column aliases by string concatenation, so renaming a
		/// member renames that column in the filled table.
		/// </summary>
		public enum Columns { subject_id, unit, unit_number, alarm_string };
        
        public static DialogResult LoadFromDb(ref DataTable dt) {
            try {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.CheckFileExists = true;
                openFile.Filter = "Access Database (*.mdb)|*.mdb";
                openFile.Title = "Select Factory.mdb or DisplayFactory.mdb";
                openFile.Multiselect = false;
                DialogResult dlgRes = openFile.ShowDialog();
                if (dlgRes == DialogResult.OK) {
                    GetAlarms(ref dt, openFile.FileName);
                }
                return dlgRes;
            } catch (Exception e) {
                // Any exception, including the one wrapped by GetAlarms, is printed and turned
                // into Cancel, so callers cannot tell a failed load from a dismissed dialog.
                Console.Out.WriteLine("load failed. " + e);
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Paths not ending in ".mdb" (in any case, as the dialog's filter) leave the table unchanged.
        /// </summary>
        private static DataTable GetAlarms(ref DataTable dt, string dbPath) {
            if (dbPath.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase)) {
                string connectStr = @"Driver={Microsoft Access Driver (*.mdb)};DBQ=" + dbPath;
                // Joins unit types, alarm data points, display alarm strings and strings, keeping
                // only strings with LanguageId 0, and sorts by unit name, unit number, then alarm
                // text.
                string sql = @"SELECT Str(AlarmDataPoint.ID) AS " + Columns.subject_id
                            + ", ErroneousUnitType.Name as " + Columns.unit 
                            + ", AlarmDataPoint.ErroneousUnitNumber as " + Columns.unit_number
                            + ", Strings.String as " + Columns.alarm_string + " FROM ((ErroneousUnitType "
                            + "INNER JOIN AlarmDataPoint ON ErroneousUnitType.Id = AlarmDataPoint.ErroneousUnitTypeId) "
                            + "INNER JOIN DisplayAlarmStrings ON AlarmDataPoint.AlarmId = DisplayAlarmStrings.AlarmId) "
                            + "INNER JOIN Strings ON DisplayAlarmStrings.StringId = Strings.Id "
                            + "WHERE (((Strings.LanguageId)=0)) ORDER BY ErroneousUnitType.Name, AlarmDataPoint.ErroneousUnitNumber, Strings.String;";

                OdbcConnection conn = new OdbcConnection(connectStr);
                try {
                    conn.Open();
                    OdbcDataAdapter da = new OdbcDataAdapter(sql, conn);
                    // AddWithKey adds missing columns plus any key information the provider
                    // reports, so filling an already keyed table updates matching rows instead of
                    // appending duplicates.
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    da.Fill(dt);
                } catch (Exception e) {
                    // The message carries the connection string and SQL, and the original
                    // exception is kept as the inner exception.
                    throw new Exception("Failed to get data from database." + Environment.NewLine 
                        + " connection: " + connectStr + Environment.NewLine 
                        + " SQL: " + sql, e);
                }finally {
                    // Runs whether Fill succeeds or throws, so the connection is released in both
                    // cases.
                    conn.Close();
                }
            }       
            // This is the same table passed in by ref, and LoadFromDb ignores it.
            return dt;
        }
    }
}
