/*
 * Represents a date field placed on a tax form. The size changes write the new width or height
 * into static TaxFormBaseDate fields. Dates built later with the positional constructor take those
 * defaults, so resizing one date carries over to them. Position changes truncate the float delta
 * to whole units. Drawing is filtered by language, and Print simply delegates to Draw.
 */
using Foundation;
using AppKit;
using CoreGraphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public class TaxFormDate : TaxFormBaseDate
	{
		/// <summary>A constructor for TaxFormDate.</summary>
		public TaxFormDate ()
			: base ()
		{
		}

		protected override void InitFields()
		{
			// Scales start at 1 so the date draws at its stored size until changed.
			xScale = yScale = 1;
		}

		public TaxFormDate (STPoint p1, STPoint p2, string name)
		{
			this.name = name;
			this.origin = p1;
			this.width = TaxFormBaseDate.DateWidth;
			this.height = TaxFormBaseDate.DateHeight;
			// The offset, width and height come from shared defaults, and the constructor then
			// sets a starting value through SetValue.
			x_off = TaxFormBaseDate.Xoffset;
			InitFields();
			SetValue("19951205");
		}

		public override string ComponentName
		{
			get { return name;}
			set {name = value;}
		}

		public override void PlusWidth ()
		{
			size = new STSize (size.Width + 1, size.Height);
			// This updates the shared default as well, so the next constructed date uses this
			// width.
			TaxFormBaseDate.DateWidth = size.Width;
		}

		public override void MinusWidth ()
		{
			size = new STSize (size.Width - 1, size.Height);
			TaxFormBaseDate.DateWidth = size.Width;
		}

		public override void PlusHeight ()
		{
			size = new STSize (size.Width, size.Height + 1);
			TaxFormBaseDate.DateHeight = size.Height;
		}

		public override void MinusHeight ()
		{
			size = new STSize (size.Width, size.Height - 1);
			TaxFormBaseDate.DateHeight = size.Height;
		}

		public override void PlusX (float dlt)
		{
			// The delta is truncated toward zero. For example, 2.7 moves the date by 2 and −2.7
			// moves it by −2.
			this.origin = new STPoint (origin.X + (int)dlt, origin.Y);
		}

		public override void MinusX (float dlt)
		{
			this.origin = new STPoint (origin.X - (int)dlt, origin.Y);
		}

		public override void PlusY (float dlt)
		{
			this.origin = new STPoint (origin.X, origin.Y + (int)dlt);
		}

		public override void MinusY (float dlt)
		{
			this.origin = new STPoint (origin.X, origin.Y - (int)dlt);
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;

			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
		}

		public override void Print (TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			// The language check is repeated here, so Print stops even before Draw would.
			Draw(ctx);
		}

		public override void PrintToPdf (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}

		private bool ValidateDate (char entry)
		{
            return true;
		}

	}
}
