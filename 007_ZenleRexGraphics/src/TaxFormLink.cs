/*
 * Holds a text hyperlink on a tax form: its label, font family, style flags, size, position and
 * target URL. The constructors turn font names and shorthand labels into a family and a symbol
 * character. Clone and CreateCopy rebuild a link through a constructor and then reapply the font
 * and URL; CreateCopy also reapplies color and size.
 */
using System;
using System.Drawing;

using ZenleRex.TaxEngine;

using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
	public class TaxFormLink : TaxFormBaseLink, TaxFormLabelSegment
	{
		/// <summary>
		/// Default link: plain Arial with an empty URL.
		/// </summary>
		public TaxFormLink()
		{
			fontFamily = "Arial";
			isItalic = false;
			isBold = false;

			_url = "";
		}

		/// <summary>
		/// Copies the font, style, position, size and text from a label; the URL starts empty.
		/// </summary>
		public TaxFormLink(TaxFormLabel lbl)
		{
			this.fontFamily = lbl.fontFamily;
			this.isItalic = lbl.IsItalic;
			this.isBold = lbl.IsBold;
			this.origin = lbl.Location;
			this.size = lbl.Size;
			this.label = lbl.Label;

			_url = "";

			InitComp();
		}

		/// <summary>
		/// The family comes from substrings of fnt: "Narrow" gives Arial Narrow, "Bold" or bld sets
		/// bold, and "Italic" sets italic. Any other name becomes Arial unless it is exactly
		/// Webdings. For example, "Arial Narrow Bold" with bld false yields Arial Narrow, bold and
		/// not italic.
		/// </summary>
		public TaxFormLink(STPointF p1, string lbl, float size, bool bld, string fnt, TaxFormLanguage lg)
		{
			fontFamily = "Arial";
			if (fnt.IndexOf("Narrow") != -1)
				fontFamily = "Arial Narrow";

			isBold = isItalic = false;
			if (fnt.IndexOf("Bold") != -1 || bld)
				isBold = true;
			if (fnt.IndexOf("Italic") != -1)
				isItalic = true;
			// Only this exact Wingdings label is swapped for a Webdings character; other Wingdings
			// text stays in Arial.
			if (fnt.Equals("Wingdings") && lbl.Equals("\0z"))
			{
				fontFamily = "Webdings";
				label = Convert.ToString(Convert.ToChar(61));
			}
			else
				this.label = lbl;
			if (fnt.Equals("Webdings"))
				fontFamily = fnt;
			FormLanguage = lg;

			origin = p1;
			this.size = size;

			// Runs after the label is stored, so a "!" label always ends up as the Webdings
			// character, whatever font was passed.
			if (this.label.Equals("!"))
			{
				fontFamily = "Webdings";
				this.label = Convert.ToString(Convert.ToChar(61));
			}

			_url = "";

			InitComp();
		}

		protected override void InitComp()
		{
		}

		private void linkForm_MouseLeave(System.Object sender, System.EventArgs e)
		{
		}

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

		public override TaxFormComponent Clone(STPointF pt1)
		{
			// The font is set again after construction, because the substring rules would reset
			// families such as "Wingdings" to Arial.
			TaxFormLink result = new TaxFormLink(pt1, label, size, isBold, fontFamily, FormLanguage);
			result.SetFont(fontFamily, isBold, isItalic);
			result.URL = _url;
			return result;
		}

		/// <summary>
		/// Same as cloning at the current origin.
		/// </summary>
		public TaxFormLink Clone()
		{
			return (TaxFormLink)Clone(origin);
		}

		///*-------------------------------------------------------*/
		///* The component name.                                   */
		///*-------------------------------------------------------*/
		public override String ComponentName
		{
			get
			{
				return componentName;
			}

			set
			{
				componentName = value;
			}
		}

		public override Object WinForm 
		{
			get
			{
					return linkForm;
			}
		}

		///*-------------------------------------------------------*/
		///* The Location of this text.                            */
		///*-------------------------------------------------------*/
		public STPointF Location {
			get {
				return origin;
			}
			set
			{
				origin = value;
			}
		}

		/// <summary>
		/// The shorthand labels "&gt;", "[", "V" and "^" become single symbol characters in
		/// Webdings or Wingdings, and any other text stays in Arial. The size comes from
		/// defaultSize, and italic is left unset.
		/// </summary>
		public TaxFormLink(STPointF p1, String lbl, bool bld, TaxFormLanguage lg)
		{
			if (lbl.Equals(">"))
			{
				fontFamily = "Webdings";
				label = Convert.ToString(Convert.ToChar(52));
			}
			else if (lbl.Equals("["))
			{
				fontFamily = "Wingdings";
				label = Convert.ToString(Convert.ToChar(113));
			}
			else if (lbl.Equals("V"))
			{
				fontFamily = "Webdings";
				label = Convert.ToString(Convert.ToChar(54));
			}
			else if (lbl.Equals("^"))
			{
				fontFamily = "Wingdings";
				label = Convert.ToString(Convert.ToChar(235));
			}
			else
			{
				fontFamily = "Arial";
				label = lbl;
			}

			FormLanguage = lg;
			origin = p1;
			size = defaultSize;
			isBold = bld;
		}

		/// <summary>
		/// Grows the size by 0.2 (8 becomes 8.2) and stores it in defaultSize, which the shorthand
		/// constructor reads for new links.
		/// </summary>
		public override void PlusHeight()
		{
			size += 0.2f;
			defaultSize = size;
		}

		public override void MinusHeight()
		{
			size -= 0.2f;
			defaultSize = size;
		}

		/// <summary>
		/// Builds through the shorthand constructor, which may reassign the font and label, so the
		/// font, color, size and URL are copied afterwards.
		/// </summary>
		public TaxFormLink CreateCopy()
		{
			TaxFormLink newLink = new TaxFormLink(origin, label, isBold, FormLanguage);
			newLink.SetFont(fontFamily, isBold, isItalic);
			newLink.FormColor = FormColor;
			newLink.size = size;
			newLink.URL = _url;
			return newLink;
		}

		public String Label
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

		/// <summary>
		/// Stores the family exactly as given, without the constructors' substring rules, which is
		/// why the copy methods call it.
		/// </summary>
		public override void SetFont(string fontFamily, bool isBold, bool isItalic)
		{
			this.fontFamily = fontFamily;
			this.isBold = isBold;
			this.isItalic = isItalic;
		}

		public override string FormFont
		{
			get { return fontFamily; }
		}

		public float NextPosition(TaxFormDrawContext ctx, int x_off, int y_off, bool forPrint)
		{
			return 0;
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
		}

		public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}

		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			SendToPdf(ctx, x_off, y_off);
		}


		/*-------------------------------------------------------*/
		/* Send the text to PDF.                                 */
		/*-------------------------------------------------------*/
		public double SendToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			return 0;
		}
	}
}
