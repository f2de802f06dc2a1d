/*
 * Represents a ruled line on a tax form and strokes it into a Core Graphics context. The point
 * constructors force the line to be horizontal or vertical, and the clones rebuild through them
 * and then restore the width. Draw and Print map form coordinates into device space.
 */
using System;
using System.Drawing;

using ZenleRex.TaxEngine;

using CoreGraphics;

namespace ZenleRex.Graphics
{
	public class TaxFormLine : TaxFormBaseLine
	{
		public TaxFormLine() { }

		public TaxFormLine(TaxFormLine line)
		{
			point1 = line.point1;
			point2 = line.point2;
			lineWidth = line.lineWidth;
		}

		/// <summary>
		/// Snaps the line to its longer axis: (10,20) to (50,25) spans 40 in X against 5 in Y, so
		/// the end becomes (50,20); equal spans give a vertical line.
		/// </summary>
		public TaxFormLine(STPoint pt1, STPoint pt2) {
			lineWidth = 1f;
			point1 = new STPointF(pt1.X, pt1.Y);
			point2 = new STPointF(pt2.X, pt2.Y);
			if (Math.Abs(pt2.X - pt1.X) > Math.Abs(pt2.Y - pt1.Y))
				point2.Y = point1.Y;
			else
				point2.X = point1.X;
		}

		public TaxFormLine(STPointF pt1, STPointF pt2)
		{
			lineWidth = 1f;
			point1 = pt1;
			point2 = pt2;
			if (Math.Abs(pt2.X - pt1.X) > Math.Abs(pt2.Y - pt1.Y))
				point2.Y = point1.Y;
			else
				point2.X = point1.X;
		}

		/// <summary>
		/// Keeps the line's offset but starts it at pt1; the width is set afterwards because the
		/// constructor resets it to 1.
		/// </summary>
		public override TaxFormComponent Clone(STPointF pt1)
		{
			float dx = point2.X - point1.X;
			float dy = point2.Y - point1.Y;
			TaxFormLine result = new TaxFormLine(new STPointF(pt1.X, pt1.Y),
												 new STPointF(pt1.X + dx, pt1.Y + dy));
			result.lineWidth = lineWidth;
			return result;
		}

		public override TaxFormComponent Clone()
		{
			TaxFormLine result = new TaxFormLine(new STPointF(point1.X, point1.Y),
												 new STPointF(point2.X, point2.Y));
			result.lineWidth = lineWidth;
			return result;
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
			// A line tagged with a language draws only when that language matches the context's;
			// none draws for every language.
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;

			// The cast throws when the context is not a TaxFormMacDrawContext, and a null graphics
			// context draws nothing.
			TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
			if (context.context != null)
			{
				// Form Y grows downward, so it is flipped against WorldHeight: WorldHeight 1000, Y
				// 100 and yScale 0.5 give device Y 450.
				CGPoint pt1 = new CGPoint(point1.X * context.xScale, (context.WorldHeight - point1.Y) * context.yScale);
				CGPoint pt2 = new CGPoint(point2.X * context.xScale, (context.WorldHeight - point2.Y) * context.yScale);
				// The width scales with yScale only; a zero or negative result falls back to 1.
				float dw = lineWidth * context.yScale;
				if (dw <= 0)
					dw = 1;
				CGPoint[] points = new CGPoint[2];
				points[0] = pt1;
				points[1] = pt2;
				context.context.BeginPath();
				context.context.AddLines(points);
				context.context.SetLineWidth(dw);
				context.context.SetStrokeColor(context.GetGCColor(FormColor));
				context.context.StrokePath();
			}
		}

		public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (this.FormLanguage != TaxFormLanguage.none && this.FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext context = (TaxFormMacDrawContext)ctx;
			if (context.context != null)
			{
				CGPoint pt1 = new CGPoint(point1.X * context.xScale, (context.WorldHeight - point1.Y) * context.yScale);
				CGPoint pt2 = new CGPoint(point2.X * context.xScale, (context.WorldHeight - point2.Y) * context.yScale);
				float dw = lineWidth * context.yScale;
				if (dw <= 0)
					dw = 1;
				CGPoint[] points = new CGPoint[2];
				points[0] = pt1;
				points[1] = pt2;
				context.context.BeginPath();
				context.context.AddLines(points);
				context.context.SetLineWidth(dw);
				// Unlike Draw, printing always strokes in black, whatever FormColor holds.
				context.context.SetStrokeColor(TaxComponentWinCollection.BLACK_cl);
				context.context.StrokePath();
			}
		}

		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}
	}
}
