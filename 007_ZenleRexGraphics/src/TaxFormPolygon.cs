/*
 * Holds a closed shape as a copied array of form points and provides the draw, print and PDF entry
 * points. Each entry point first skips the shape when its language differs from the context's.
 * Print goes through Draw(ctx), which in turn calls Draw with zero offsets.
 */
using System;
using System.Drawing;

using ZenleRex.TaxEngine;

using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
	public class TaxFormPolygon : TaxFormBasePolygon
	{
		public TaxFormPolygon()
		{
			pointCount = 0;
		}

		/// <summary>
		/// Copies the first pointCount entries into a new array, so later element replacement in
		/// the caller's array does not reach this shape; a count larger than that array throws.
		/// </summary>
		public TaxFormPolygon(STPointF[] points, int pointCount, string bgrndColor)
		{
			this.pointCount = pointCount;
			this.points = new STPointF[pointCount];
			for (int i = 0; i < pointCount; i++)
				this.points[i] = points[i];
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			Draw(ctx, 0, 0);
		}

		public override void Draw(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;

			try
			{
				TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
			}
			catch (Exception)
			{
			}
		}

		public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			Draw(ctx);
		}

		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			try
			{
				TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
			}
			catch (Exception)
			{
			}
		}
	}
}
