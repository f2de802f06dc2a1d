/*
 * Outlines a rectangle on a tax form through a Core Graphics context, given two opposite corners
 * in form coordinates and a stroke width. Draw(ctx) and Print both lead into Draw(ctx, x_off,
 * y_off), so screen and printed output share one path and use the form color.
 */
using System;
using System.Drawing;

using ZenleRex.TaxEngine;

using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
	public class TaxFormRectangle : TaxFormBaseRectangle
	{
		public TaxFormRectangle()
		{
			this.roundCorners = false;
			this.deltaOff = 30;
			this._width =1;
		}

		public TaxFormRectangle(STPoint pt1, STPoint pt2, float width)
		{
			this.roundCorners = false;
			this.point1 = pt1;
			this.point2 = pt2;
			this.deltaOff = 30;
			this._width = width;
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

			TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
			if (context.context != null)
			{
				CGPoint p1;
				CGPoint p2;
				CGPoint p3;
				CGPoint p4;
				// Corners are flipped against WorldHeight. With WorldHeight 1000, unit scales,
				// point1 (10,100) and point2 (60,200), p1 is (10,900) and p2 is (60,800), so the
				// rectangle gets origin (10,800) and a size of 50 by 100.
				p1 = new CGPoint(point1.X * context.xScale, (context.WorldHeight - point1.Y) * context.yScale);
				p2 = new CGPoint(point2.X * context.xScale, (context.WorldHeight - point2.Y) * context.yScale);
				p3 = new CGPoint(p2.X, p1.Y);
				p4 = new CGPoint(p1.X, p2.Y);
				float dx = (float)Math.Abs(p2.X - p1.X);
				float dy = (float)Math.Abs(p2.Y - p1.Y);

				// The width is used as given, without the context scaling that lines apply; zero
				// or negative becomes 1.
				float dw = _width;
				if (dw <= 0)
					dw = 1;
				context.context.BeginPath();


				CGRect rect = new CGRect(p1.X, p1.Y - dy, dx, dy);
				context.context.AddRect(rect);
				context.context.SetLineWidth(dw);
				context.context.SetStrokeColor(context.GetGCColor(FormColor));
				context.context.StrokePath();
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
