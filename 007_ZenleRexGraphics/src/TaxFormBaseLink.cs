/*
 * Defines the base for a clickable text link on a tax form. It carries a label, a target URL, font
 * settings and a platform-specific link object that WinForm returns. Write and Read exchange
 * origin, label, URL, size, font family and the bold and italic flags in the same order before
 * deferring to the base component. Bbox and DistanceTo estimate the text extent as half the font
 * size per character. Subclasses provide InitComp, while drawing and printing are empty here.
 */
using System;
using System.Resources;
using System.Drawing;
using CoreGraphics;
using ZenleRex;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// A link that allow User to jump to other form by clicking on the text.
	/// </summary>
	public abstract class TaxFormBaseLink : TaxFormWinFormComponent
	{
		protected static float MAX_RECT = 100000f;
		protected static float BITMAP_DPI = 2400.0f;
		protected static float ADJUST_TO_POINTS = 72.0f / BITMAP_DPI;
		/// <summary>
		/// Static default shared by all links. Unlike the label class, nothing in this class
		/// modifies it.
		/// </summary>
		protected static float defaultSize = 15f;

		/// <summary>
		/// Holds the native link control handed out through WinForm.
		/// </summary>
		protected object linkForm; // MAC
		protected STPointF origin;
		protected string name;
		protected string label;
		protected float size;
		protected bool isBold;
		protected bool isItalic;
		protected string _url;
		protected string fontFamily;
		protected float _xvalue, _yvalue;
		/// <summary>
		/// Set to true by NewXValue or NewYValue, alongside the stored _xvalue or _yvalue.
		/// </summary>
		protected bool _override_pos = false;

		protected abstract void InitComp();


		public string URL
		{
			get
			{
				return _url;	
			}
			set
			{
				_url = value;	
			}
		}
		public TaxFormLink Clone()
		{
			// Clones at the link's own origin and casts the result to TaxFormLink.
			return (TaxFormLink)Clone(origin);
		}

		public override string ComponentName
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}			
		}

		public override object WinForm
		{
			get
			{
				return linkForm;
			}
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
			return "TaxFormLink";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			outFile.Write("Origin", origin);
			outFile.Write("Label", label);
			outFile.Write("URL", _url);
			outFile.Write("Size", size);
			outFile.Write("FontFamily", fontFamily);
			outFile.Write("IsBold", isBold ? 1 : 0);
			// Italic is written as a plain 0 or 1. There is no underline bit, unlike the label
			// format.
			outFile.Write("IsItalic", isItalic ? 1 : 0);
			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			origin = inFile.ReadPointF("Origin");
			label = inFile.ReadString("Label");
			_url = inFile.ReadString("URL");
			size = inFile.ReadFloat("Size");
			fontFamily = inFile.ReadString("FontFamily");
			isBold = inFile.ReadInt("IsBold") == 1 ? true : false;
			isItalic = inFile.ReadInt("IsItalic") == 1 ? true : false;
			base.Read(inFile);
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			pt1 = new STPoint((int)origin.X, (int)origin.Y);
			// Estimated width: size 15 with a 10-character label gives 75.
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
			// Changes only this link's font size, by 0.2 per call.
			size += .2f;
		}

		public override void MinusHeight()
		{
			size -= .2f;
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
			// Returns 0 when pt is strictly inside the estimated text box. Otherwise it returns
			// the distance to the origin.
			if (pt.X > origin.X && pt.X < origin.X + xSize && pt.Y > origin.Y && pt.Y < origin.Y + size)
				return 0;

			return (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
		}

		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			} 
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
