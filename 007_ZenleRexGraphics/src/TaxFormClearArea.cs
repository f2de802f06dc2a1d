using System;
using Foundation;
using AppKit;
using System.Drawing;
using CoreGraphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// Fills a rectangle with a solid color, white by default, to blank out part of the form.
	/// </summary>
	public class TaxFormClearArea : TaxFormBaseClearArea
	{
		public TaxFormClearArea ()
		{
			FormColor = "White";
			roundCorners = false;
			deltaOff = 30;
		}

		public TaxFormClearArea (STPoint pt1, STPoint pt2)
		{
			this.point1 = pt1;
			this.point2 = pt2;
			FormColor = "White";
			roundCorners = false;
			deltaOff = 30;
		}

		public override TaxFormComponent Clone()
		{
			TaxFormClearArea res = new TaxFormClearArea() {
				point1 = new STPoint(point1.X, point1.Y),
				point2 = new STPoint(point2.X, point2.Y),
				FormColor = this.FormColor
			};

			return res;
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
			// Check whether we need to draw according to the current language
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			Draw(ctx, 0, 0);
		}

		public override void Draw (TaxFormDrawContext ctx, int x_off, int y_off)
		{
			// Check whether we need to draw according to the current language
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			// Just paint the area with the clear color
			if (mctx.context == null) return;
			// Positions are truncated to whole points before the offset is added, with Y flipped
			// against WorldHeight.
			CGPoint p1 = new CGPoint ((float)((int)(point1.X*mctx.xScale)+x_off), 
				(float)((int)(((mctx.WorldHeight) - point1.Y) *mctx.yScale) + y_off));
			CGPoint p2 = new CGPoint ((float)((int)(point2.X * mctx.xScale) + x_off), 
				(float)((int)(((mctx.WorldHeight) - point2.Y) * mctx.yScale) + y_off));
			// Example: p1 (10, 50) and p2 (40, 80) give the rectangle (9, 52, 31, 28).
			CGRect rect1 = new CGRect(p1.X-1,p1.Y+2,p2.X-p1.X+1,p2.Y-p1.Y-2);
			mctx.context.SetFillColor(mctx.GetGCColor(FormColor));
			mctx.context.FillRect (rect1);
		}

		public override void PrintToPdf (TaxFormDrawContext ctx, int x_off, int y_off)
		{
			// Check whether we need to draw according to the current language
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			try
			{
				TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			}
			catch (Exception) {}
		}
	}
}
