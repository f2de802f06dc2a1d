/*
 * Defines the base for a text label on a tax form: its position, text, font size and style flags.
 * Write and Read exchange these fields in the same key order, then defer to the base component.
 * Italic and underline are packed into one integer. Bbox and DistanceTo estimate the label's
 * extent from the font size and character count, since no text is measured. The move and size
 * methods adjust origin and size directly, and the drawing methods are left empty.
 */
using System;
using CoreGraphics;
using ZenleRex;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// A text string component of a tax form
	/// </summary>
	public abstract class TaxFormBaseLabel : TaxFormComponent, TaxFormLabelSegment
	{
		protected static float MAX_RECT = 100000f;
		protected static float BITMAP_DPI = 2400.0f;
		/// <summary>
		/// Converts 2400-dpi bitmap units to 72-per-inch points, which works out to 0.03 points per
		/// unit.
		/// </summary>
		protected static float ADJUST_TO_POINTS = 72.0f / BITMAP_DPI;
		/// <summary>
		/// Static and shared by all labels. PlusHeight and MinusHeight overwrite it with the last
		/// size set.
		/// </summary>
		protected static float defaultSize = 15f;

		protected STPointF origin;
		protected string label;
		protected float size;
		protected bool isBold;
		protected bool isItalic;
		protected bool isUnderline;
		/// <summary>
		/// Together with _override_pos, these hold the alternate position set through NewXValue and
		/// NewYValue.
		/// </summary>
		protected float _xvalue, _yvalue;
		protected bool _override_pos = false;

		public string fontFamily;

		public override TaxFormComponent Clone()
		{
			// Clones at the label's own origin and casts the result to TaxFormLabel.
			return (TaxFormLabel)Clone(origin);
		}

		#region Properties

		public STPointF Location
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
			}
		}

		public bool IsBold
		{
			get
			{
				return isBold;
			}
			set
			{
				isBold = value;
			}
		}

		public bool IsItalic
		{
			get
			{
				return isItalic;
			}
			set
			{
				isItalic = value;
			}
		}

		public bool IsUnderline
		{
			get
			{
				return isUnderline;
			}
			set
			{
				isUnderline = value;
			}
		}

		public float Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		#endregion

		public override string ToString()
		{
			return "TaxFormLabel";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			outFile.Write("Origin", origin);
			outFile.Write("Label", label);
			outFile.Write("Size", size);
			outFile.Write("FontFamily", fontFamily);
			outFile.Write("IsBold", isBold ? 1 : 0);
			// The "IsItalic" value is a bit set: 1 means italic and 2 means underline, so italic
			// plus underline writes 3. Read decodes it with the same masks.
			int iiit = 0;
			if (isItalic)
				iiit = 1;
			if (isUnderline)
				iiit = iiit | 2;
			outFile.Write("IsItalic", iiit);
			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			origin = inFile.ReadPointF("Origin");
			label = inFile.ReadString("Label");
			size = inFile.ReadFloat("Size");
			fontFamily = inFile.ReadString("FontFamily");
			isBold = inFile.ReadInt("IsBold") == 1 ? true : false;
			int iiit = inFile.ReadInt("IsItalic");
			isItalic = (iiit & 1) == 1 ? true : false;
			isUnderline = (iiit & 2) == 2 ? true : false;

			base.Read(inFile);
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			pt1 = new STPoint((int)origin.X, (int)origin.Y);
			// Width is estimated as half the font size per character. Size 15 with "Total" (5
			// characters) gives 37.5, which truncates to 37.
			int xSize = (int)(size * label.Length * 0.5);
			pt2 = new STPoint(pt1.X + xSize, pt1.Y + (int)size);
		}

		public override void PlusWidth()
		{
		}

		public override void MinusWidth()
		{
		}

		public override bool Within(STPoint pt1, STPoint pt2)
		{
			return origin.X >= pt1.X && origin.X <= pt2.X && origin.Y >= pt1.Y && origin.Y <= pt2.Y;
		}

		public override void PlusHeight()
		{
			size += .2f;
			// Resizing one label also changes the shared static default for every label.
			defaultSize = size;
		}

		public override void MinusHeight()
		{
			size -= .2f;
			defaultSize = size;
		}

		public override void PlusX(float dlt)
		{
			origin = new STPointF(origin.X + dlt, origin.Y);
		}

		public override void MinusX(float dlt)
		{
			origin = new STPointF(origin.X - dlt, origin.Y);
		}

		public override void PlusY(float dlt)
		{
			origin = new STPointF(origin.X, origin.Y + dlt);
		}

		public override void MinusY(float dlt)
		{
			origin = new STPointF(origin.X, origin.Y - dlt);
		}

		public override int DistanceTo(STPoint pt)
		{
			int xSize = (int)(size * label.Length * 0.5);
			// A point strictly inside the estimated text box counts as distance 0. Otherwise the
			// distance is measured to the origin only.
			if (pt.X > origin.X && pt.X < origin.X + xSize && pt.Y > origin.Y && pt.Y < origin.Y + size)
				return 0;

			return (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
		}

		public string Label
		{
			get{ return label; }
			set{ label = value; }
		}

		public override void SetFont(string fontFamily, bool isBold, bool isItalic)
		{
			this.fontFamily = fontFamily;
			this.isBold = isBold;
			this.isItalic = isItalic;
		}

		public override string FormFont
		{
			get
			{
				return fontFamily;
			}
		}

		public float NextPosition(TaxFormDrawContext ctx, int x_off, int y_off, bool forPrint)
		{
			return 0;
		}

		public bool OverridePos
		{
			set { _override_pos = false; }
		}
		public float NewXValue
		{
			set
			{
				_xvalue = value;
				_override_pos = true;
			}
		}
		public float NewYValue
		{
			set
			{
				_yvalue = value;
				_override_pos = true;
			}
		}
		public float Y
		{
			get
			{
				return origin.Y;
			}
			set
			{
				origin = new STPointF(origin.X, value);
			}
		}
		public float X
		{
			get
			{
				return origin.X;
			}
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
		}

		public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}
		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
        }
        
	}
}
