/*
 * Defines the base for a straight line segment on a tax form, stored as two endpoints and a stroke
 * width. Write and Read exchange the width and then both points in the same order before deferring
 * to the base component. The move methods shift both endpoints together. Width changes move only
 * point2, and height changes alter the stroke thickness. DistanceTo gives perpendicular distance
 * for axis-aligned lines and endpoint distance in every other case.
 */
using System;
using CoreGraphics;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// Line Component of a Tax Form
	/// </summary>
	public abstract class TaxFormBaseLine : TaxFormComponent
	{
		protected STPointF point1;
		protected STPointF point2;

		protected float lineWidth;

		public override string ToString()
		{
			return "TaxFormLine";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			outFile.Write("Width", lineWidth);
			outFile.Write("Pt1", point1);
			outFile.Write("Pt2", point2);
			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			lineWidth = inFile.ReadFloat("Width");
			point1 = inFile.ReadPointF("Pt1");
			point2 = inFile.ReadPointF("Pt2");
			base.Read(inFile);
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			pt1 = new STPoint((int)point1.X, (int)point1.Y);
			// The endpoints are returned as given, so pt1 is not guaranteed to be the top-left
			// corner.
			pt2 = new STPoint((int)point2.X, (int)point2.Y);
		}

		/// <summary>
		/// Lets a subclass read only the base component data, skipping this class's width and point
		/// keys.
		/// </summary>
		protected void ReadBase(TaxFormWriterReader inFile)
		{
			base.Read(inFile);
		}

		public override void PlusWidth()
		{
			point2 = new STPointF(point2.X + 1, point2.Y);
		}

		public override void MinusWidth()
		{
			point2 = new STPointF(point2.X - 1, point2.Y);
		}

		public override void PlusHeight()
		{
			// Height on a line means stroke thickness, so this changes lineWidth rather than the
			// geometry.
			lineWidth += 1;
		}

		public override void MinusHeight()
		{
			lineWidth -= 1;
		}

		public override void PlusX(float dlt)
		{
			point1 = new STPointF(point1.X + dlt, point1.Y);
			point2 = new STPointF(point2.X + dlt, point2.Y);
		}

		public override void MinusX(float dlt)
		{
			point1 = new STPointF(point1.X - dlt, point1.Y);
			point2 = new STPointF(point2.X - dlt, point2.Y);
		}

		public override void PlusY(float dlt)
		{
			point1 = new STPointF(point1.X, point1.Y + dlt);
			point2 = new STPointF(point2.X, point2.Y + dlt);
		}

		public override void MinusY(float dlt)
		{
			point1 = new STPointF(point1.X, point1.Y - dlt);
			point2 = new STPointF(point2.X, point2.Y - dlt);
		}

		public override int DistanceTo(STPoint pt)
		{
			// When pt lies strictly between the endpoints along the line's axis, the perpendicular
			// distance is returned. For line (10,10)-(10,100) and pt (15,50), the result is 5.
			if (point1.X == point2.X) // vertical line
				if ((pt.Y > point1.Y && pt.Y < point2.Y) || (pt.Y < point1.Y && pt.Y > point2.Y))
					return System.Math.Abs((int)pt.X - (int)point1.X);

			if (point1.Y == point2.Y) // horizontal line
				if ((pt.X > point1.X && pt.X < point2.X) || (pt.X < point1.X && pt.X > point2.X))
					return System.Math.Abs((int)pt.Y - (int)point2.Y);
			// Otherwise the nearer endpoint wins. For the same line and pt (15,120), d1 is 110 and
			// d2 is 20, so the result is 20.
			int d1 = (int)System.Math.Sqrt((double)((pt.X - point1.X) * (pt.X - point1.X) + (pt.Y - point1.Y) * (pt.Y - point1.Y)));
			int d2 = (int)System.Math.Sqrt((double)((pt.X - point2.X) * (pt.X - point2.X) + (pt.Y - point2.Y) * (pt.Y - point2.Y)));
			if (d1 < d2)
				return d1;
			return d2;
		}

		public override bool Within(STPoint pt1, STPoint pt2)
		{
			// Both endpoints must lie inside the inclusive rectangle pt1..pt2.
			return point1.X >= pt1.X && point1.X <= pt2.X && point1.Y >= pt1.Y && point1.Y <= pt2.Y &&
				point2.X >= pt1.X && point2.X <= pt2.X && point2.Y >= pt1.Y && point2.Y <= pt2.Y;
		}

		public STPointF Point1
		{
			get
			{
				return point1;
			}
		}

		public STPointF Point2
		{
			get
			{
				return point2;
			}
		}
	}
}
