/*
 * Defines the base for a polygon on a tax form, stored as an array of points with an explicit
 * count. Write stores the count followed by each point under its own key, and Read reallocates the
 * array from that count before deferring to the base component. The move methods shift every
 * point, the resize methods do nothing, and Within requires every point to fall inside the
 * selection rectangle.
 */
using System;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// A polynom component of tax form
	/// </summary>
	public abstract class TaxFormBasePolygon : TaxFormComponent
	{
		protected STPointF[] points;
		protected int pointCount;

		public override string ToString()
		{
			return "TaxFormPolygon";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			// Points are keyed "Point_0", "Point_1" and so on, so Read must use the same count and
			// names.
			outFile.Write("Point_count", pointCount);
			for (int x = 0; x < pointCount; x++)
				outFile.Write("Point_" + x.ToString(), points[x]);
			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			pointCount = inFile.ReadInt("Point_count");
			points = new STPointF[pointCount];
			for (int x = 0; x < pointCount; x++)
				points[x] = inFile.ReadPointF("Point_" + x.ToString());
			base.Read(inFile);
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			// With no points, pt1 and pt2 are left as the caller passed them. Otherwise the first
			// two points serve as the box corners.
			if (points.GetLength(0) == 0)
				return;
			pt1 = new STPoint((int)points[0].X, (int)points[0].Y);
			if (points.GetLength(0) > 1)
				pt2 = new STPoint((int)points[1].X, (int)points[1].Y);
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
			if (FormLanguage != TaxEngine.TaxFormLanguage.Independent && FormLanguage != ctx.drawLg)
				return;
			// After the language filter passes, draws with zero offsets through the overload
			// below.
			Draw(ctx, 0, 0);
		}

		public override void Draw(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			if (FormLanguage != TaxEngine.TaxFormLanguage.Independent)
					return;
		}

		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			if (FormLanguage != TaxEngine.TaxFormLanguage.Independent)
					return;
		}

		public override int DistanceTo(STPoint pt)
		{
			// Starts at 65000 and drops to the smallest vertex distance the loop finds. The start
			// value comes back when the loop does not run.
			int min = 65000;
			for (int x = 1; x < pointCount; x++)
			{
				int newMin = (int)System.Math.Sqrt((double)((pt.X - points[x].X) * (pt.X - points[x].X) + (pt.Y - points[x].Y) * (pt.Y - points[x].Y)));
				if (min > newMin)
					min = newMin;
			}

			return min;
		}

		public override bool Within(STPoint pt1, STPoint pt2)
		{
			// Stops at the first point outside the rectangle. With no points, the result stays
			// true.
			bool res = true;
			for (int x = 0; x < pointCount; x++)
			{
				res = points[x].X >= pt1.X && points[x].X <= pt2.X && points[x].Y >= pt1.Y && points[x].Y <= pt2.Y;
				if (!res) break;
			}
			return res;
		}

		public override void PlusWidth()
		{
		}

		public override void MinusWidth()
		{
		}

		public override void PlusHeight()
		{
		}

		public override void MinusHeight()
		{
		}

		public override void PlusX(float dlt)
		{
			for (int x = 0; x < pointCount; x++)
				points[x] = new STPointF(points[x].X + dlt, points[x].Y);
		}

		public override void MinusX(float dlt)
		{
			for (int x = 0; x < pointCount; x++)
				points[x] = new STPointF(points[x].X - dlt, points[x].Y);
		}

		public override void PlusY(float dlt)
		{
			for (int x = 0; x < pointCount; x++)
				points[x] = new STPointF(points[x].X, points[x].Y + dlt);
		}

		public override void MinusY(float dlt)
		{
			for (int x = 0; x < pointCount; x++)
				points[x] = new STPointF(points[x].X, points[x].Y - dlt);
		}

		public override TaxFormComponent Clone(STPointF pt1)
		{
			return null;
		}
	}
}
