/*
 * Describes a rectangle by two opposite corners, point1 and point2, with an optional
 * rounded-corner flag and offset. Write saves the flag as "Y" or "N", saves the offset only when
 * the flag is set, and then saves both corners and the base fields; Read follows the same order.
 * Width and height edits move only point2, while moves shift both corners.
 */
namespace ZenleRex.Graphics
{
    using System;
    using ZenleRex.TaxEngine;
    

    public class TaxFormBaseClearArea : TaxFormComponent
    {
        protected STPoint point1;
        protected STPoint point2;
        protected bool roundCorners;
        /// <summary>
        /// Written and read only when roundCorners is set.
        /// </summary>
        protected int deltaOff;
        
        public TaxFormBaseClearArea()
        {
        }

        public override string ToString() => 
            "TaxFormClearArea";

        public override void Write(TaxFormWriterReader outFile)
        {
            if (this.roundCorners)
            {
                outFile.Write("RoundCorner", "Y");
                outFile.Write("RoundCornerOff", this.deltaOff);
            }
            else
            {
                outFile.Write("RoundCorner", "N");
            }
            outFile.Write("Point1", this.point1);
            outFile.Write("Point2", this.point2);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            // Read only ever sets the flag to true; an "N" leaves roundCorners and deltaOff as
            // they were. The offset is read exactly when Write wrote it, which keeps the field
            // order in step.
            if (inFile.ReadString("RoundCorner").Equals("Y"))
            {
                this.roundCorners = true;
                this.deltaOff = inFile.ReadInt("RoundCornerOff");
            }
            this.point1 = inFile.ReadPoint("Point1");
            this.point2 = inFile.ReadPoint("Point2");
            base.Read(inFile);
        }

        /// <summary>
        /// Returns new points holding the stored corners, in the order they were stored.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = new STPoint(this.point1.X, this.point1.Y);
            pt2 = new STPoint(this.point2.X, this.point2.Y);
        }

        /// <summary>
        /// Grows by one pixel from point2; point1 stays fixed.
        /// </summary>
        public override void PlusWidth()
        {
            this.point2 = new STPoint(this.point2.X + 1, this.point2.Y);
        }

        public override void MinusWidth()
        {
            this.point2 = new STPoint(this.point2.X - 1, this.point2.Y);
        }

        public override void PlusHeight()
        {
            this.point2 = new STPoint(this.point2.X, this.point2.Y + 1);
        }

        public override void MinusHeight()
        {
            this.point2 = new STPoint(this.point2.X, this.point2.Y - 1);
        }

        /// <summary>
        /// Both corners move by the same truncated amount, so the size is kept.
        /// </summary>
        public override void PlusX(float dlt)
        {
            this.point1 = new STPoint(this.point1.X + (int) dlt, this.point1.Y);
            this.point2 = new STPoint(this.point2.X + (int) dlt, this.point2.Y);
        }

        public override void MinusX(float dlt)
        {
            this.point1 = new STPoint(this.point1.X - (int) dlt, this.point1.Y);
            this.point2 = new STPoint(this.point2.X - (int) dlt, this.point2.Y);
        }

        public override void PlusY(float dlt)
        {
            this.point1 = new STPoint(this.point1.X, this.point1.Y + (int) dlt);
            this.point2 = new STPoint(this.point2.X, this.point2.Y + (int) dlt);
        }

        public override void MinusY(float dlt)
        {
            this.point1 = new STPoint(this.point1.X, this.point1.Y - (int) dlt);
            this.point2 = new STPoint(this.point2.X, this.point2.Y - (int) dlt);
        }

        /// <summary>
        /// Returns 0 when pt lies strictly between the two X values, strictly below point1.Y and
        /// strictly above point2.Y, which can happen only when point1 has the larger Y. Otherwise
        /// it returns the smallest truncated distance to the four corners. Example: with point1
        /// (0,10) and point2 (20,0), pt (5,5) gives 0, and pt (23,14) gives 5, from corner (20,10).
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            if (((pt.X > this.point1.X) && (pt.X < this.point2.X)) && ((pt.Y < this.point1.Y) && (pt.Y > this.point2.Y)))
            {
                return 0;
            }
            int num = (int) Math.Sqrt((double) (((pt.X - this.point1.X) * (pt.X - this.point1.X)) + ((pt.Y - this.point1.Y) * (pt.Y - this.point1.Y))));
            int num2 = (int) Math.Sqrt((double) (((pt.X - this.point2.X) * (pt.X - this.point2.X)) + ((pt.Y - this.point2.Y) * (pt.Y - this.point2.Y))));
            int num3 = (int) Math.Sqrt((double) (((pt.X - this.point2.X) * (pt.X - this.point2.X)) + ((pt.Y - this.point1.Y) * (pt.Y - this.point1.Y))));
            int num4 = (int) Math.Sqrt((double) (((pt.X - this.point1.X) * (pt.X - this.point1.X)) + ((pt.Y - this.point2.Y) * (pt.Y - this.point2.Y))));
            int num5 = (num < num2) ? num : num2;
            num5 = (num5 < num3) ? num5 : num3;
            return ((num5 < num4) ? num5 : num4);
        }

        /// <summary>
        /// True only when both stored corners lie inside pt1..pt2, bounds included.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            return ((((((this.point1.X >= pt1.X) && (this.point1.X <= pt2.X)) && ((this.point1.Y >= pt1.Y) && (this.point1.Y <= pt2.Y))) && ((this.point2.X >= pt1.X) && (this.point2.X <= pt2.X))) && ((this.point2.Y >= pt1.Y) && (this.point2.Y <= pt2.Y))) && ((this.point2.X >= pt1.X) && (this.point2.X <= pt2.X)));
        }

        /// <summary>
        /// Returns this same instance, not a copy.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1) => 
            this;
        public override void Draw(TaxFormDrawContext ctx)
        {
        }

        public override void Draw(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }

        /// <summary>
        /// Flips the flag only; deltaOff keeps its value, so turning the flag back on reuses the
        /// old offset.
        /// </summary>
        public void RoundCorners()
        {
            this.roundCorners = !this.roundCorners;
        }
    }
}
