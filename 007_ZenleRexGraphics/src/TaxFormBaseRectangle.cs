/*
 * Holds the shared state of a rectangle form element as two corner points, a line width and an
 * optional rounded-corner offset, and moves, resizes and serializes it. Write and Read go through
 * a TaxFormWriterReader in the same field order and then hand on to the base class, so subclass
 * and base data stay in step. Size edits move point2 alone, while position edits shift both
 * corners together, and hit-testing works from the corners. Drawing here goes no further than the
 * language check, which passes components marked for both languages or matching the context's
 * language.
 */
using System;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public abstract class TaxFormBaseRectangle : TaxFormComponent
	{
        protected STPoint point1;
        protected STPoint point2;
        protected bool roundCorners;
        protected int deltaOff;
        protected float _width;

        public override String ToString()
        {
            return "TaxFormRectangle";
        }

        /// <summary>
        /// Field order must match Read: the corner flag, then the offset only when rounded, then
        /// the two points, the width and finally the base fields.
        /// </summary>
        public override void Write(TaxFormWriterReader outFile)
        {
            if (roundCorners) {
                outFile.Write("RoundCorner", "Y");
                outFile.Write("RoundCorner", deltaOff);
            }
            else {
                outFile.Write("RoundCorner", "N");
            }

            outFile.Write("Point1", point1);
            outFile.Write("Point2", point2);
            outFile.Write("Width", _width);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            // The offset is read only after a "Y" flag, mirroring Write, which writes it only for
            // rounded corners.
            if (inFile.ReadString("RoundCorner").Equals("Y")) {
                roundCorners = true;
                deltaOff = inFile.ReadInt("RoundCornerOff");
            }

            point1 = inFile.ReadPoint("Point1");
            point2 = inFile.ReadPoint("Point2");
            _width = inFile.ReadFloat("Width");
            base.Read(inFile);
        }

        /// <summary>
        /// Reports the stored corners unchanged, without sorting them into minimum and maximum.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = new STPoint(point1.X, point1.Y);
            pt2 = new STPoint(point2.X, point2.Y);
        }

        /// <summary>
        /// Width and height edits move only point2 by one unit, leaving point1 anchored.
        /// </summary>
        public override void PlusWidth()
        {
            point2 = new STPoint(point2.X + 1, point2.Y);
        }

        public override void MinusWidth()
        {
            point2 = new STPoint(point2.X - 1, point2.Y);
        }

        /// <summary>
        /// Thickness is the stroke width, not the size, and changes in half-unit steps.
        /// </summary>
        public void PlusThickness()
        {
            _width += 0.5F;
        }

        public void MinusThickness()
        {
            _width -= 0.5F;
        }

        public override void PlusHeight()
        {
            point2 = new STPoint(point2.X, point2.Y + 1);
        }

        public override void MinusHeight()
        {
            point2 = new STPoint(point2.X, point2.Y - 1);
        }

        /// <summary>
        /// The float delta is cast to int, truncating toward zero, so a move of 2.7 shifts both
        /// corners by 2 and a move below 1 shifts nothing.
        /// </summary>
        public override void PlusX(float dlt)
        {
            point1 = new STPoint(point1.X + (int)dlt, point1.Y);
            point2 = new STPoint(point2.X + (int)dlt, point2.Y);
        }

        public override void MinusX(float dlt)
        {
            point1 = new STPoint(point1.X - (int)dlt, point1.Y);
            point2 = new STPoint(point2.X - (int)dlt, point2.Y);
        }

        public override void PlusY(float dlt)
        {
            point1 = new STPoint(point1.X, point1.Y + (int)dlt);
            point2 = new STPoint(point2.X, point2.Y + (int)dlt);
        }

        public override void MinusY(float dlt)
        {
            point1 = new STPoint(point1.X, point1.Y - (int)dlt);
            point2 = new STPoint(point2.X, point2.Y - (int)dlt);
        }

        /// <summary>
        /// Returns the truncated distance to the nearest of the four corners built from point1 and
        /// point2, not to the edges. For point1 (0,0), point2 (10,10) and pt (3,4): d1 = 5, d2 = 9,
        /// dm = 8, d3 = 6, so 5 is returned.
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            int d1 = (int)Math.Sqrt((pt.X - point1.X) * (pt.X - point1.X) + (pt.Y - point1.Y) * (pt.Y - point1.Y));
            int d2 = (int)Math.Sqrt((pt.X - point2.X) * (pt.X - point2.X) + (pt.Y - point2.Y) * (pt.Y - point2.Y));
            int dm = (int)Math.Sqrt((pt.X - point2.X) * (pt.X - point2.X) + (pt.Y - point1.Y) * (pt.Y - point1.Y));
            int d3 = (int)Math.Sqrt((pt.X - point1.X) * (pt.X - point1.X) + (pt.Y - point2.Y) * (pt.Y - point2.Y));
            int dst = (d1<d2)?d1:d2;
            dst = (dst<dm)?dst:dm;
            dst = (dst<d3)?dst:d3;
            return dst;
        }

        /// <summary>
        /// Only point1 is tested, so the rectangle counts as inside the selection when that corner
        /// lies within the inclusive box pt1..pt2, wherever point2 is.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            return point1.X >= pt1.X && point1.X <= pt2.X && point1.Y >= pt1.Y && point1.Y <= pt2.Y;
        }

        public override TaxFormComponent Clone(STPointF pt1)
        {
            return this;
        }

        /// <summary>
        /// Components of language ubth draw in every language; others draw only when they match
        /// ctx.drawLg.
        /// </summary>
        public override void Draw(TaxFormDrawContext ctx)
        {
            if (FormLanguage != TaxFormLanguage.ubth &&
                FormLanguage != ctx.drawLg)
                return;
            Draw(ctx, 0, 0);
        }

        public override void Draw(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            if (FormLanguage != TaxFormLanguage.ubth &&
                FormLanguage != ctx.drawLg)
                return;
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            if (FormLanguage != TaxFormLanguage.ubth && FormLanguage != ctx.drawLg)
                return;
        }

        /// <summary>
        /// Each call flips the flag, so two calls restore the previous state; deltaOff keeps its
        /// value either way.
        /// </summary>
        public void RoundCorners()
        {
            roundCorners = !roundCorners;
        }
	}
}
