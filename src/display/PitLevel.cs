/*
 * Holds a titled level with its pen and maps it to a pixel Y inside a vertical band that starts at
 * yOffset and is ySpan tall, scaled by the pit depth. Setting Level, Depth or IsVisible
 * recalculates Y and clears the valid flag, and reading Y sets the flag again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using display_viewer.control;

namespace display_viewer.display
{
	/// <summary>
	/// Contains data that describes a pit level and represents it in screen coordinates.
	/// </summary>
	public class PitLevel
	{
		private string mTitle = "?";
		private float mLevel = -12345;
		private Pen mPen;
		private bool mVisible;
		private bool mValid;
		private int mY;
		private int mYOffset;
		private int mYSpan;
		private float mDepth;


		/// <summary>
		/// Solid lines get a 2-pixel pen, other dash styles a 1-pixel pen.
		/// </summary>
		public PitLevel(string title, int yOffset, int ySpan, DashStyle penStyle)
		{
			mTitle = title;
			mYOffset = yOffset;
			mYSpan = ySpan;
			if (penStyle == DashStyle.Solid)
			{
				mPen = new Pen(Color.Black, 2);
			}
			else
			{
				mPen = new Pen(Color.Black, 1);
			}
			mPen.DashStyle = penStyle;
		}

		public bool IsVisible
		{
			get
			{
				// A level deeper than the pit is reported hidden even when set visible.
				return (mVisible && mLevel <= mDepth);
			}
			set
			{
				mVisible = value;
				CalculateLevel();
			}
		}

		public bool IsValid
		{
			get
			{
				return mValid;
			}
		}

		public float Depth
		{
			set
			{
				// Only a changed depth triggers recalculation.
				if (mDepth != value)
				{
					mDepth = value;
					CalculateLevel();
				}
			}
		}

		public float Level
		{
			get
			{
				return mLevel;
			}
			set
			{
				mLevel = value;
				CalculateLevel();

			}
		}

		public Pen LineType
		{
			get
			{
				return mPen;
			}
		}

		public string Title
		{
			get
			{
				return mTitle;
			}
		}

		public string Number
		{
			get
			{
				return UnitConverter.ConvertWithUnit(String.Format("{0:0.00} m", mLevel));
			}
		}

		public int Y
		{
			get
			{
				mValid = true;
				return mY;
			}
		}

		private void CalculateLevel()
		{
			// With no positive depth the level cannot be scaled, so the line is hidden; setting
			// Depth later does not set mVisible back to true.
			if (mVisible && mDepth > 0)
			{
				// Example: offset 10, span 200, depth 4, level 1 gives 10+200-50 = 160, so level 0
				// sits at the band bottom.
				int ty = mYOffset + mYSpan - ((int)(mLevel / mDepth * mYSpan));
				if (mY != ty)
				{
					mValid = false;
					mY = ty;
				}
			}
			else
			{
				mVisible = false;
			}
			mValid = false;
		}
	}
}
