/*
 * Renders a form check box as a borderless push-on/push-off NSButton whose title shows a check
 * mark or a blank. The button's Tag mirrors the checked state. Initialize must run before Draw,
 * SetValue, Print or PrePrint, since it creates the button they use. On screen, Draw places the
 * button and strokes a black frame around it. Print strokes the frame in the form colour and, only
 * when checked, draws the mark as text. A subclass adds English and French labels, stores "Y"/"N"
 * values, and hides itself from printing.
 */
using System;
using System.IO;
using Foundation;
using AppKit;
using System.Drawing;
using System.Reflection;
using CoreGraphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public class TaxFormCheckBox : TaxFormBaseCheckBox
	{
		protected NSButton checkBox;
        private static string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

		/// <summary>
		/// Each read of these properties opens the manifest resource again and builds a new image.
		/// </summary>
		private static NSImage checkImage
		{
			get { return ImageFromStream (Assembly.GetExecutingAssembly ().GetManifestResourceStream (assemblyName + ".Raster.Check.bmp")); }
		}

		private static NSImage checkImageCl
		{
			get { return ImageFromStream (Assembly.GetExecutingAssembly ().GetManifestResourceStream (assemblyName + ".Raster.NoCheckCl.bmp")); }
		}

		private static NSImage noCheckImage
		{
			get { return ImageFromStream (Assembly.GetExecutingAssembly ().GetManifestResourceStream (assemblyName + ".Raster.NoCheck.bmp")); }
		}

		/// <summary>
		/// Loaded once when the class initialises and then shared by every input check box.
		/// </summary>
		private static NSImage checkedImageCl = checkImageCl;

		private static NSImage ImageFromStream (Stream s)
		{
			NSImage tmp = NSImage.FromStream (s);
			// Every check-box image is forced to 100 by 100 points, whatever the bitmap's own
			// size.
			tmp.Size = new CGSize (100, 100);
			return tmp;
		}

		public TaxFormCheckBox ()
			: base ()
		{
		}

		public TaxFormCheckBox (STPoint p1, STPoint p2, string name) : base ()
		{
			origin = p1;
			this.name = name;
		}

		public override TaxFormComponent Clone ()
		{
			// The clone gets a fresh button from Initialize, so the copy never shares a view with
			// the original.
			TaxFormCheckBox tmp = new TaxFormCheckBox () {
				origin = this.origin,
				width = this.width,
				height = this.height,
				TableName = this.TableName,
				ColumnName = this.ColumnName,
				ComponentFieldType = this.ComponentFieldType,
				name = this.name,
				FormLanguage = this.FormLanguage
			};
			tmp.Initialize ();

			return tmp;
		}

		public override void PrePrint (TaxFormDrawContext drwCtx)
		{
			// The blank image replaces the input image before drawing for print.
			checkBox.Image = noCheckImage;
			Draw (drwCtx);
		}

		public override object WinForm {
			get {
				return checkBox;
			}
		}

		public override void Initialize ()
		{
			name = name;
			CGRect rect = new CGRect ((float)origin.X, (float)origin.Y, (float)width, (float)height);
			checkBox = new NSButton (rect);
			checkBox.SetButtonType(NSButtonType.PushOnPushOff);
			checkBox.BezelStyle = NSBezelStyle.SmallSquare;
			// The title starts as a single space, which Print treats as unchecked.
			checkBox.Title = " ";
			// Tag holds the checked state: 0 is unchecked and 1 is checked. Activated toggles it,
			// while SetValue sets it to match the title.
			checkBox.Tag = 0;
			checkBox.Bordered = false;

			checkBox.ImagePosition = NSCellImagePosition.ImageOverlaps;
			// The Symbol font at the component's height is applied here and again at scaled size
			// in Draw.
			checkBox.Font = NSFontManager.SharedFontManager.FontWithFamily (
				"Symbol", NSFontTraitMask.Bold, 2, height);

			// Set for user interaction
			if (IsInput)
			{
				checkBox.Image = checkedImageCl;
				checkBox.Activated += delegate
				{
					// The title is chosen from the Tag before it flips. For example, Tag 0 gives
					// "√", Tag then becomes 1, and UpdateValue receives true.
					checkBox.Title = checkBox.Tag  == 0 ? "√" : " ";
					checkBox.Tag = checkBox.Tag == 0 ? 1 : 0;
					// The check mark is forced to black by setting the colour on its first
					// character only. The title is always one character long here.
					NSMutableAttributedString tmp = new NSMutableAttributedString (checkBox.Title);
					tmp.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Black, 
						new NSRange(0, 1));
					checkBox.AttributedTitle = tmp;
					UpdateValue(checkBox.Tag == 1);
				};
			}
			else
				checkBox.Image = noCheckImage;
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;

			// The cast assumes the caller passed the Mac draw context.
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			checkBox.Font = NSFontManager.SharedFontManager.FontWithFamily (
				"Symbol", NSFontTraitMask.Bold, 2, height*ctx.yScale);
			// This converts to bottom-up view coordinates. With WorldHeight 1000, origin.Y 200 and
			// height 12, y is (1000−200−12+3)×yScale = 791×yScale, and x is shifted left by 2
			// units before scaling.
			CGPoint pt1 = new CGPoint ((origin.X-2)*ctx.xScale, 
				(mctx.WorldHeight-origin.Y-height+3)*ctx.yScale);
			CGSize sz = new CGSize (width*ctx.xScale, height*ctx.yScale);
			checkBox.SetFrameOrigin (pt1);
			checkBox.SetFrameSize (sz);
			// Draw black box when getting around
			mctx.context.BeginPath();
			mctx.context.AddRect(new CGRect(pt1.X, pt1.Y, sz.Width, sz.Height));
			mctx.context.SetLineWidth(1.0f);
			mctx.context.SetStrokeColor(TaxComponentWinCollection.BLACK_cl);
			mctx.context.StrokePath();
		}

		public override void SetValue (object val)
		{
			// The box counts as checked only when the value's string equals the component name. A
			// null value throws here because ToString is called on it.
			checkBox.Title = name.Equals(val.ToString ()) ? "√" : " ";
			// Tag is derived from the title, so title and Tag stay in step, just as in the
			// Activated handler.
			checkBox.Tag = checkBox.Title == "√" ? 1 : 0;
			NSMutableAttributedString tmp = new NSMutableAttributedString (checkBox.Title);
			tmp.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Black, 
				new NSRange(0, 1));
			checkBox.AttributedTitle = tmp;
		}

		public override void Print (TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			// Print uses the same position arithmetic as Draw but needs a live CoreGraphics
			// context.
			if (mctx.context == null) return;
			CGPoint pt1 = new CGPoint ((origin.X-2)*mctx.xScale, 
				(mctx.WorldHeight-origin.Y-height+3)*mctx.yScale);
			CGSize sz = new CGSize (width*mctx.xScale, height*mctx.yScale);

			// Draw check or blank box (for intermediate packages)
			mctx.context.BeginPath();
			mctx.context.AddRect(new CGRect(pt1.X, pt1.Y, sz.Width, sz.Height));
			mctx.context.SetLineWidth(0.5f);
			mctx.context.SetStrokeColor(mctx.GetGCColor(this.FormColor));
			mctx.context.StrokePath();
			// An unchecked box prints only its outline.
			if (checkBox.Title.Equals(" ")) return;
			// Scale the font down there
			NSMutableAttributedString tmp = new NSMutableAttributedString (checkBox.Title);
			NSRange range = new NSRange (0, checkBox.Title.Length);
			NSFont font = NSFontManager.SharedFontManager.FontWithFamily (
				"Symbol", NSFontTraitMask.Bold, 2, height*ctx.yScale);
			NSMutableParagraphStyle paragraphStyle = new NSMutableParagraphStyle ();
			paragraphStyle.SetParagraphStyle (NSParagraphStyle.DefaultParagraphStyle);
			paragraphStyle.Alignment = NSTextAlignment.Natural;
			tmp.AddAttribute(NSStringAttributeKey.Font, font, range);
			tmp.AddAttribute(NSStringAttributeKey.ForegroundColor, mctx.GetColor(this.FormColor), range);
			tmp.AddAttribute(NSStringAttributeKey.ParagraphStyle, paragraphStyle, range);
			// The mark is moved a quarter of the box right and down. For example, with a 16×12
			// scaled box, x grows by 4 and y falls by 3.
			pt1 = new CGPoint ((double)pt1.X + (double)sz.Width/4, 
				(double)pt1.Y - (double)sz.Height/4);
			tmp.DrawString (pt1);
			tmp.Dispose ();
		}

		public override void PrintToPdf (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}
	}

	/// <summary>
	/// A check box that stores "Y"/"N" and shows English and French caption labels beside it. It is
	/// drawn only on screen and never printed.
	/// </summary>
	public class TaxFormCheckBoxNoPrint : TaxFormCheckBox
	{
		private TaxFormLabel lblEnglish, lblFrench;
		private String txtEnglish, txtFrench;

		public TaxFormCheckBoxNoPrint ()
			: base ()
		{
		}

		public TaxFormCheckBoxNoPrint (STPoint p1, STPoint p2, string name, String txtEnglish, String txtFrench)
			: base (p1, p2, name)
		{
			// Set up the two labels that make up this input area
			this.txtEnglish = txtEnglish;
			this.txtFrench = txtFrench;
			// Both labels sit 20 units right of the box at the same Y. Each carries one language,
			// so only the label matching the drawing language shows.
			lblEnglish = new TaxFormLabel (new STPointF (p1.X + 20, p1.Y),
				txtEnglish, 12, false, "Arial", TaxFormLanguage.English);
			lblFrench = new TaxFormLabel (new STPointF (p1.X + 20, p1.Y),
				txtFrench, 12, false, "Arial", TaxFormLanguage.French);
			// The third argument of SetFont sets the labels to italic Arial.
			lblEnglish.SetFont ("Arial", false, true);
			lblFrench.SetFont ("Arial", false, true);
		}

		/// <summary>
		/// This exact string is what GetId matches to pick TaxFormCheckBoxNoPrintId.
		/// </summary>
		public override string ToString ()
		{
			return "TaxFormCheckBoxNoPrint";
		}

		public override void SetValue (object val)
		{
			// "Y" passes the name itself, so the base marks the box checked. Any other value
			// passes "###", which leaves it unchecked unless the name is that string.
			if (val.Equals ("Y"))
				base.SetValue (name);
			else
				base.SetValue ("###");
		}
		protected override void UpdateValue (bool isChecked)
		{
			// This converts the toggle state into the "Y"/"N" form that SetValue reads back.
			if (isChecked)
				UpdateBaseValue ("Y");
			else
				UpdateBaseValue ("N");
		}

		public override void PlusX (float dlt)
		{
			// The labels move with the box so the caption keeps its 20-unit gap.
			lblEnglish.PlusX (dlt);
			lblFrench.PlusX (dlt);
			base.PlusX (dlt);
		}

		public override void MinusX (float dlt)
		{
			lblEnglish.MinusX (dlt);
			lblFrench.MinusX (dlt);
			base.MinusX (dlt);
		}

		public override void PlusY (float dlt)
		{
			lblEnglish.PlusY (dlt);
			lblFrench.PlusY (dlt);
			base.PlusY (dlt);
		}

		public override void MinusY (float dlt)
		{
			lblEnglish.MinusY (dlt);
			lblFrench.MinusY (dlt);
			base.MinusY (dlt);
		}
		
		public override void Write(TaxFormWriterReader outFile)
		{
			// Read must take the two texts back in the same order they are written here, before
			// the base fields.
			outFile.Write ("EnglishTxt", txtEnglish);
			outFile.Write ("EnglishTxt", txtFrench);
			base.Write (outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			txtEnglish = inFile.ReadString ("EnglishTxt");
			txtFrench = inFile.ReadString ("EnglishTxt");
			base.Read (inFile);

			// The labels are rebuilt from the origin the base read, matching the layout used by
			// the constructor.
			lblEnglish = new TaxFormLabel (new STPointF (origin.X + 20, origin.Y),
				txtEnglish, 12, false, "Arial", TaxFormLanguage.English);
			lblFrench = new TaxFormLabel (new STPointF (origin.X + 20, origin.Y),
				txtFrench, 12, false, "Arial", TaxFormLanguage.French);
			lblEnglish.SetFont ("Arial", false, true);
			lblFrench.SetFont ("Arial", false, true);
		}

		// Don't add this item if it is not required
		public override bool AddIt {
			get {
				// Design mode shows every box. Otherwise, InputSptLinked boxes are left out for
				// linked returns, and LinkedOnly boxes are left out when returns are not linked.
				if (TaxEngineManager.DesignMode) return true;
				if (ComponentFieldType == FieldType.InputSptLinked &&
					CurrentTaxEngineMgr.IsLinkedReturns)
					return false;
				else if (ComponentFieldType == FieldType.LinkedOnly &&
					!CurrentTaxEngineMgr.IsLinkedReturns)
					return false;
				return true;
			}
		}

		public override void PrePrint (TaxFormDrawContext drwCtx)
		{
			// Get rid of button and using the string instead
			checkBox.RemoveFromSuperview();
			Draw(drwCtx);
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
			// Check whether we need to draw according to the current language
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			if (mctx.context == null) return;

			// While printing, neither labels nor box are drawn, which keeps this component off
			// printed output.
			if (mctx.IsPrinting)
				return;
			// Draw the two labels.
			// Intrinsic drawing position handling will take care of alternative language considerations and positionings
			lblFrench.Draw (ctx);
			lblEnglish.Draw (ctx);
			base.Draw (ctx);
		}
		public override void Print (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}

		public override void PrintToPdf (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}

		public override TaxFormComponent Clone (STPointF pt1)
		{
			// This returns the same instance rather than a copy, so callers share its state.
			return this;
		}
	}
}
