/*
 * A form label that carries a rotation angle, 270 by default, and saves and loads it alongside the
 * base label fields.
 */
using System.Drawing;

using ZenleRex.TaxEngine;

using CoreGraphics;
using AppKit;

namespace ZenleRex.Graphics
{
	public class TaxFormRotatedLabel : TaxFormLabel
	{
		private float angle = 270;
		private static STPointF orig = new STPointF(0, 0);

		public TaxFormRotatedLabel()
			: base()
		{
		}

		public TaxFormRotatedLabel(STPointF p1, string lbl, float size, bool bld, string fnt, TaxFormLanguage lg)
			: base(p1, lbl, size, bld, fnt, lg)
		{
		}

		public TaxFormRotatedLabel(STPointF p1, string lbl, bool bld, TaxFormLanguage lg)
			: base(p1, lbl, bld, lg)
		{
		}

		public override string ToString()
		{
			return "TaxFormRotatedLabel";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			// The angle is written under the "Angle" key before the base fields, and Read takes it
			// in the same order, so the two methods must change together.
			outFile.Write("Angle", angle);

			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			angle = inFile.ReadFloat("Angle");

			base.Read(inFile);
		}

		/// <summary>
		/// Draw the component.
		/// </summary>
		/// <param name="ctx"></param>
		public override void Draw(TaxFormDrawContext ctx)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
		}

		/// <summary>
		/// Draw the component.
		/// </summary>
		/// <param name="ctx"></param>
		public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			// Printing goes through Draw, so the same language rule and context cast apply to
			// printed output.
			Draw(ctx);
		}
    }
}
