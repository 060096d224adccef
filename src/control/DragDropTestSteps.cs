using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace display_viewer.control
{
	/// <summary>
	/// Provides Drag and Drop function for test steps.
	/// </summary>
	public class DragDropTestSteps
	{
		/// <summary>
		/// Reading this property pops the entry, so each get removes one undo step. Writing pushes
		/// a new one.
		/// </summary>
		private DragDropTestSteps.DropPackage DragDropHistory
		{
			get
			{
				if (mDragDropHistory.Count > 0)
				{
					return (DragDropTestSteps.DropPackage)mDragDropHistory.Pop();
				}
				return null;
			}
			set
			{
				mDragDropHistory.Push(value);
			}
		}

		#region Variables
		private DataGrid mGrid;
		private DataView mView;

		private Rectangle mMinDistanceRectangle = Rectangle.Empty;
		private Stack mDragDropHistory = new Stack();
		#endregion Variables

		public DragDropTestSteps(DataGrid dg)
		{
			mGrid = dg;
			mView = (DataView)dg.DataSource;
		}

		public void ClearDragDropHistory()
		{
			mDragDropHistory.Clear();
		}

		public void MouseDownInGrid(Point p, MouseEventArgs e)
		{
			DataGrid.HitTestInfo hit = mGrid.HitTest(p);
			if (hit.Type == DataGrid.HitTestType.Cell)
			{
				// Find the drag start point
				Size startSize = SystemInformation.DragSize;
				// A drag begins only after the pointer leaves this system drag-size box centred on
				// the press point.
				mMinDistanceRectangle
					= new Rectangle(new Point(e.X - (startSize.Width / 2),
					e.Y - (startSize.Height / 2)), startSize);
			}
			else
			{
				mMinDistanceRectangle = Rectangle.Empty;
			}
		}

		public void MouseMoveInGrid(Point p, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				// The row under the press point, the centre of the drag box, is the one dragged.
				DataGrid.HitTestInfo hit = mGrid.HitTest(mMinDistanceRectangle.X + mMinDistanceRectangle.Width / 2,
					mMinDistanceRectangle.Y + mMinDistanceRectangle.Height / 2);
				// An empty rectangle means the press was outside a cell, so no drag starts.
				if (mMinDistanceRectangle != Rectangle.Empty && !mMinDistanceRectangle.Contains(e.X, e.Y))
				{
					// Collect the selected rows from last to first
					ArrayList indexes = new ArrayList();
					// Indexes are gathered in descending order. Both the drop and the undo offset
					// logic depend on this order.
					for (int i = mView.Count - 1; i >= 0; i--)
					{
						if (mGrid.IsSelected(i))
						{
							indexes.Add(i);
						}
					}

					if (indexes.Count == 0)
					{
						// With no selection, the row pressed is dragged.
						indexes.Add(hit.Row);
					}

					mGrid.DoDragDrop(
						new DragDropTestSteps.DropPackage(mGrid, indexes),
						DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
		}

		public void DragOverInGrid(DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(DragDropTestSteps.DropPackage)))
			{
				DragDropTestSteps.DropPackage dropPackage;
				dropPackage = (DragDropTestSteps.DropPackage)e.Data.GetData(typeof(DragDropTestSteps.DropPackage));

				// Bit 8 of the key state is the CTRL key.
				if (dropPackage.Source != mGrid || (e.KeyState & 8) == 8)  // CTRL Key
				{
					// When dragging between grids or holding CTRL, the default is a "copy"
					e.Effect = DragDropEffects.Copy;
				}
				else
				{
					// When dragging within the same grid, the default is a "move"
					e.Effect = DragDropEffects.Move;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}


		/// <summary>
		/// Drops a dragged test step into the corresponding DataGrid.
		/// </summary>
		/// <param name="p">The dropped point.</param>
		/// <param name="e">The event argument.</param>
		public void DragDropInGrid(Point p, DragEventArgs e)
		{
			try
			{
				DragDropTestSteps.DropPackage dropPackage;
				dropPackage = (DragDropTestSteps.DropPackage)e.Data.GetData(typeof(DragDropTestSteps.DropPackage));

				bool isCopyOperation = e.Effect == DragDropEffects.Copy;
				bool isInternalDrop = dropPackage.Source == mGrid;
				int hitIndex;
				// When rows are dropped beneath each other and moved, the row movements need to compensate
				int arrayOffsetBeforeHitIndex = 0;
				int arrayOffsetAfterHitIndex = 0;
				int nextSourceIndex = 0;

				// If user did not drop the rows in a cell, use the last row.
				// Other than the event where the user did not drop the rows
				// is when the user drags the mouse out of view. Better to
				// drop them on the last row than to stop the application.
				hitIndex = mView.Count;
				DataGrid.HitTestInfo hit = mGrid.HitTest(p);

				if (hit.Type == DataGrid.HitTestType.Cell || 
					hit.Type == DataGrid.HitTestType.RowHeader)
				{
					hitIndex = hit.Row;
				}

				// Start copying or moving the rows
				for (int i = 0; i < dropPackage.SourceIndexes.Count; i++)
				{
					// Get the index of the dragged row (pre-calculated)
					int sourceIndex = (int)dropPackage.SourceIndexes[i];

					// On the last item, this keeps the previous value of the next source index,
					// which the branch below reads.
					if ((i + 1) < dropPackage.SourceIndexes.Count)
					{
						nextSourceIndex = (int)dropPackage.SourceIndexes[i + 1];
					}

					// External data grid row drop - can't copy to itself
					if (!isInternalDrop)
					{
						DropTheTestStep(dropPackage.Source, sourceIndex,
							hitIndex + arrayOffsetAfterHitIndex, true);
					}

					// Internal data grid row drop - different destination ?
					if (isInternalDrop && hitIndex != sourceIndex)
					{
						DropTheTestStep(dropPackage.Source, sourceIndex + arrayOffsetBeforeHitIndex,
							hitIndex + arrayOffsetAfterHitIndex, isCopyOperation);
					}

					// Rows may be dropped beneath each other and will push each other
					// when moved. Calculate the next index to delete.
					if (hitIndex > sourceIndex)
					{
						if (!isCopyOperation)
						{
							arrayOffsetAfterHitIndex--;
						}
						if (i == 0)
						{
							// A bug was found when dragging a row to the bottom
							if (isInternalDrop && hitIndex > mView.Count - 1)
							{
								// User is dragging a row to the bottom
								arrayOffsetAfterHitIndex--;
							}
						}
					}
					else if (nextSourceIndex > hitIndex)
					{
						arrayOffsetBeforeHitIndex++;
					}
					else // nextSourceIndex < hitIndex && hitIndex < sourceIndex
					{
						if (isInternalDrop)
						{
							arrayOffsetBeforeHitIndex = 0;
							arrayOffsetAfterHitIndex--;
						}
					}

					// Just to be sure no index will be negative.
					if ((hitIndex + arrayOffsetAfterHitIndex) < 0)
					{
						arrayOffsetAfterHitIndex = -hitIndex;
					}
				}

				// Remember the drag'n'drop to be able to undo it.
				dropPackage.IsCopyOperation = isCopyOperation;
				// The destination is clamped to the last row so that undo does not index past the
				// view.
				dropPackage.DestinationIndex = hitIndex < mView.Count ? hitIndex : mView.Count - 1;

				DragDropHistory = dropPackage;
			}
			catch (Exception x)
			{
				MessageBox.Show("Drag'n'Drop operation failed." + Environment.NewLine + x.Message);
			}
		}

		/// <summary>
		/// Undoes the last drag'n'drop operation.
		/// </summary>
		public void UndoLastDrop()
		{
			try
			{
				DragDropTestSteps.DropPackage dropPackage = DragDropHistory;
				if (dropPackage != null)
				{
					bool isInternalDrop = dropPackage.Source == mGrid;

					if (dropPackage.IsCopyOperation || !isInternalDrop)
					{
						// Deleting is allowed temporarily, and the view's own AllowDelete setting
						// is restored afterwards.
						bool allowDelete = mView.AllowDelete;
						mView.AllowDelete = true;
						for (int i = 0; i < dropPackage.SourceIndexes.Count; i++)
						{
							int targetOffset;
							if (dropPackage.DestinationIndex > (int)dropPackage.SourceIndexes[i] &&
								dropPackage.DestinationIndex < mView.Count - 1 && isInternalDrop)
							{
								targetOffset = 1;
							}
							else
							{
								targetOffset = 0;
							}

							// Undoing a copy deletes the inserted rows at the destination.
							mView[dropPackage.DestinationIndex + targetOffset].Delete();
						}
						mView.AllowDelete = allowDelete;
						ResetStepNumbers();
					}
					else
					{
						// Undo of row movement
						// RowP   = Arraylist index at Row p counted from last to first
						// nRowP  = Arraylist index at Row n
						// DestP  = Destination for Arraylist index at row p
						// RowP-1 = Arraylist index at next row
						int rowOffsetBeforeHit = 0;
						int rowOffsetAfterHit = 0;
						int row1 = 0;
						int rown = 0;

						int hitRow = dropPackage.DestinationIndex;

						// Find the first offset to use before the first row is checked
						if ((int)dropPackage.SourceIndexes[dropPackage.SourceIndexes.Count - 1] > hitRow)
						{
							rowOffsetAfterHit = dropPackage.SourceIndexes.Count - 1;
						}
						else
						{
							rowOffsetBeforeHit = 1 - dropPackage.SourceIndexes.Count;
						}

						// Start moving the rows
						for (int i = dropPackage.SourceIndexes.Count - 1; i >= 0; i--)
						{
							row1 = (int)dropPackage.SourceIndexes[i];
							if ((i - 1) >= 0)
							{
								rown = (int)dropPackage.SourceIndexes[i - 1];
							}

							DropTheTestStep(mGrid, hitRow + rowOffsetBeforeHit, row1 + rowOffsetAfterHit, false);

							if (row1 > hitRow)
							{
								rowOffsetAfterHit--;
								if (i == dropPackage.SourceIndexes.Count - 1 && row1 >= mView.Count - 1)
								{
									rowOffsetAfterHit--;
								}
							}
							else if (rown > row1)
							{
								rowOffsetBeforeHit++;
							}
							else
							{
								rowOffsetBeforeHit = 0;
								rowOffsetAfterHit--;
							}

							if ((hitRow + rowOffsetBeforeHit) < 0)
							{
								rowOffsetBeforeHit = -hitRow;
							}

							if ((row1 + rowOffsetAfterHit) < 0)
							{
								rowOffsetAfterHit = -row1;
							}
						}
					}
				}
			}
			catch (Exception x)
			{
				MessageBox.Show("Failed to undo last operation. " + Environment.NewLine + x.Message);
			}
		}

		/// <summary>
		/// Drop datarow in new position. Move existing steps.
		/// </summary>
		/// <param name="source">The sendinbg grid.</param>
		/// <param name="fromIndex">Row index of row to move.</param>
		/// <param name="toIndex">Row index of destination row.</param>
		/// <param name="copy">Set to true to make a copy.</param>
		private void DropTheTestStep(DataGrid source, int fromIndex, int toIndex, bool copy)
		{
			bool isInternalDrop = source == mGrid;                                  // Drop needs conversion from 0-based to 1-based
			// hitIndex is a 1-based step number. When moving down within the grid, it is one past
			// the target so the row ends up after it.
			int hitIndex = ((isInternalDrop && fromIndex < toIndex) ? toIndex + 1 : toIndex) + 1;
			int arrayIndex = ((isInternalDrop && fromIndex < toIndex) ? toIndex : toIndex - 1); // Drop needs conversion from 1-based to 0-based

			// Ensure that all rows have the correct step numbers
			ResetStepNumbers();

			// Move all rows from bottom to the destination row to create the new row
			for (int i = mView.Count - 1; i > arrayIndex; i--)
			{
				// Adding 2 leaves a gap so the dropped step's number falls strictly between its
				// neighbours before renumbering.
				mView[i].Row[0] = (int)mView[i].Row[0] + 2;     // Make room for the dropped step number
			}

			if (copy)
			{
				// This is the old datarow to copy
				object[] row = ((DataView)source.DataSource)[fromIndex].Row.ItemArray;

				row[0] = hitIndex;                   // New step 'No'
				// Copied steps are reset to Ready, so an earlier result is never carried over.
				row[3] = TestManager.TestStatus.Ready;		// Test status

				mView.Table.Rows.Add(row);
			}
			else
			{
				mView[fromIndex].Row[0] = hitIndex;    // Change step 'No'
			}
			ResetStepNumbers();             // Renumber all steps in sequence
		}


		/// <summary>
		/// Update the  first column of the view for all rows.
		/// </summary>
		private void ResetStepNumbers()
		{
			// Sorting by the "no" column puts the rows in step order, and the loop then numbers
			// them 1..n with no gaps.
			mView.Sort = "no asc";

			int stepNo = 1;
			foreach (DataRowView dataRowView in mView)
			{
				dataRowView.Row[0] = stepNo++;
			}
		}

		/// <summary>
		/// Stores information about the drag and drop operation.
		/// </summary>
		private class DropPackage
		{
			private DataGrid mSourceDataGrid;
			private ArrayList mSourceIndexes;
			private bool mIsCopyOperation;
			private int mDestinationIndex;

			public DropPackage(DataGrid sourceDataGrid, ArrayList sourceIndexes)
			{
				mSourceDataGrid = sourceDataGrid;
				mSourceIndexes = sourceIndexes;
				mIsCopyOperation = true;	// Default value
				mDestinationIndex = -1;		// No destination before movement
			}

			public DataGrid Source
			{
				get { return mSourceDataGrid; }
			}

			public ArrayList SourceIndexes
			{
				get { return mSourceIndexes; }
			}

			public bool IsCopyOperation
			{
				get { return mIsCopyOperation; }
				set { mIsCopyOperation = value; }
			}

			public int DestinationIndex
			{
				get { return mDestinationIndex; }
				set { mDestinationIndex = value; }
			}
		}
	}
}
