using System;
using System.Data;

namespace display_viewer.util
{
  public class DataSetUtil
  {
    public static DataTable SelectDistinct(DataTable SourceTable, string FieldName)
    {
      DataTable dt = new DataTable();
      dt.Columns.Add(FieldName,SourceTable.Columns[FieldName].DataType);
      object LastValue = null;
      // Sorting by the field puts equal values next to each other, so comparing with the previous
      // value is enough to skip duplicates.
      foreach (DataRow dr in SourceTable.Select("",FieldName))
        {
        // LastValue null means no row yet; DBNull is a non-null object, so it still gets one row.
        if (LastValue == null || !(ColumnEqual(LastValue,dr[FieldName])))
          {
          LastValue = dr[FieldName];
          dt.Rows.Add(new object[]{LastValue});
          }
        }
      return dt;
      }

    private static bool ColumnEqual(object A, object B)
    {
        // Compares two values to see if they are equal. Also compares DBNULL.Value.
        // Note: If your DataTable contains object fields, then you must extend this function to handle them in a meaningful way if you intend to group on them.

      if (A == DBNull.Value && B == DBNull.Value)
        return true;

      if (A == DBNull.Value || B == DBNull.Value)
        return false;

      return A.Equals(B);
      }
    }
}
