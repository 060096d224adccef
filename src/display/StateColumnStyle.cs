/*
 * A DataGrid text column that colors each cell by the TestManager.TestStatus value in its row:
 * Failed is white on red, Ok white on green, Ready dark gray on white, and any other value black
 * on white. It replaces the incoming brushes before handing drawing to the base Paint.
 */
using System.Windows.Forms;
using System.Drawing;
using display_viewer.control;

namespace display_viewer.display
{
    public class StateColumnStyle : DataGridTextBoxColumn
    {
        public StateColumnStyle()
            : base()
        {
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // The unboxing cast throws when the cell holds null or DBNull.
            TestManager.TestStatus value = (TestManager.TestStatus)GetColumnValueAtRow(source, rowNum);
            
            if (value == TestManager.TestStatus.Failed)
            {
                foreBrush = Brushes.White;
                backBrush = Brushes.Red;
            }
            else if (value == TestManager.TestStatus.Ok)
            {
                foreBrush = Brushes.White;
                backBrush = Brushes.Green;
            }
            else if (value == TestManager.TestStatus.Ready)
            {
                foreBrush = Brushes.DarkGray;
                backBrush = Brushes.White;
            }
            else
            {
                foreBrush = Brushes.Black;
                backBrush = Brushes.White;
            }

            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }

    }
}
