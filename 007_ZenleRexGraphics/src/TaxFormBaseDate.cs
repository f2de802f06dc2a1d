/*
 * Holds a date entry area described by its origin, name, width, height and x_off. Write saves
 * these and then the base fields; Read takes them back in the same order, builds size from width
 * and height, reads the base fields and then calls the subclass InitFields. The area's extent is
 * kept twice: Bbox and Within use width and height, while the resize methods and DistanceTo use
 * size. Moves shift only the origin.
 */
namespace ZenleRex.Graphics
{
    using System;
    using ZenleRex.TaxEngine;

    public abstract class TaxFormBaseDate : TaxFormWinFormComponent
    {
        /// <summary>
        /// Static, so shared by every instance.
        /// </summary>
        protected static int DateWidth = 240;
        protected static int DateHeight = 30;
        protected static int Xoffset = 8;
        protected object panelForm;
        /// <summary>
        /// Equals width and height right after Read, but the resize methods change only size, and
        /// Write saves width and height. After two PlusWidth calls on width 240, for example,
        /// size.Width is 242 while 240 is written.
        /// </summary>
        protected STSize size;
        protected int height;
        protected int width;
        protected int x_off;
        protected STPoint origin;
        protected float xScale;
        protected float yScale;
        protected string name;

        protected TaxFormBaseDate()
        {
        }

        protected abstract void InitFields();

        public override string ComponentName
        {
            get => 
                this.name;
            set
            {
                this.name = value;
            }
        }

        public override string ToString() => 
            "TaxFormDate";

        public override void Write(TaxFormWriterReader outFile)
        {
            outFile.Write("Location", this.origin);
            outFile.Write("Name", this.name);
            outFile.Write("Width", this.width);
            outFile.Write("Height", this.height);
            outFile.Write("x_off", this.x_off);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            this.origin = inFile.ReadPoint("Location");
            this.name = inFile.ReadString("Name");
            this.width = inFile.ReadInt("Width");
            this.height = inFile.ReadInt("Height");
            this.x_off = inFile.ReadInt("x_off");
            this.size = new STSize(this.width, this.height);
            base.Read(inFile);
            // InitFields runs last so that it sees the restored fields.
            this.InitFields();
        }

        /// <summary>
        /// Uses width and height, not size.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = this.origin;
            pt2 = new STPoint(pt1.X + this.width, pt1.Y + this.height);
        }

        public override object WinForm =>
            this.panelForm;

        public override void SetValue(object val)
        {
            int length = val.ToString().Length;
        }

        /// <summary>
        /// Changes only size; width and height, and therefore Bbox, Within and Write, stay as they
        /// were.
        /// </summary>
        public override void PlusWidth()
        {
            this.size = new STSize(this.size.Width + 1, this.size.Height);
        }

        public override void MinusWidth()
        {
            this.size = new STSize(this.size.Width - 1, this.size.Height);
        }

        public override void PlusHeight()
        {
            this.size = new STSize(this.size.Width, this.size.Height + 1);
        }

        public override void MinusHeight()
        {
            this.size = new STSize(this.size.Width, this.size.Height - 1);
        }

        /// <summary>
        /// The int cast truncates dlt toward zero, so a move of 2.7 shifts by 2.
        /// </summary>
        public override void PlusX(float dlt)
        {
            this.origin = new STPoint(this.origin.X + (int) dlt, this.origin.Y);
        }

        public override void MinusX(float dlt)
        {
            this.origin = new STPoint(this.origin.X - (int) dlt, this.origin.Y);
        }

        public override void PlusY(float dlt)
        {
            this.origin = new STPoint(this.origin.X, this.origin.Y + (int) dlt);
        }

        public override void MinusY(float dlt)
        {
            this.origin = new STPoint(this.origin.X, this.origin.Y - (int) dlt);
        }

        /// <summary>
        /// Returns the smallest truncated distance from pt to the four corners of the
        /// origin-plus-size box. For example, a point 3 to the right of a corner and 4 below it is
        /// 5 away when no other corner is nearer.
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            STPoint point = new STPoint(this.origin.X + this.size.Width, this.origin.Y + this.size.Height);
            int num = (int) Math.Sqrt((double) (((pt.X - this.origin.X) * (pt.X - this.origin.X)) + ((pt.Y - this.origin.Y) * (pt.Y - this.origin.Y))));
            int num2 = (int) Math.Sqrt((double) (((pt.X - point.X) * (pt.X - point.X)) + ((pt.Y - point.Y) * (pt.Y - point.Y))));
            int num3 = (int) Math.Sqrt((double) (((pt.X - point.X) * (pt.X - point.X)) + ((pt.Y - this.origin.Y) * (pt.Y - this.origin.Y))));
            int num4 = (int) Math.Sqrt((double) (((pt.X - this.origin.X) * (pt.X - this.origin.X)) + ((pt.Y - point.Y) * (pt.Y - point.Y))));
            int num5 = (num < num2) ? num : num2;
            num5 = (num5 < num3) ? num5 : num3;
            return ((num5 < num4) ? num5 : num4);
        }

        /// <summary>
        /// True only when both corners of origin plus width and height lie inside pt1..pt2, bounds
        /// included.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            STPoint point = new STPoint(this.origin.X + this.width, this.origin.Y + this.height);
            return ((((((this.origin.X >= pt1.X) && (this.origin.X <= pt2.X)) && ((this.origin.Y >= pt1.Y) && (this.origin.Y <= pt2.Y))) && ((point.X >= pt1.X) && (point.X <= pt2.X))) && ((point.Y >= pt1.Y) && (point.Y <= pt2.Y))) && ((point.X >= pt1.X) && (point.X <= pt2.X)));
        }

        /// <summary>
        /// Returns this same instance, not a copy.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1) => 
            this;
        public override void Draw(TaxFormDrawContext ctx)
        {
        }

        public override void Print(TaxFormDrawContext ctx, int xoff, int y_off)
        {
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }

        private void advanceCursor(int idx)
        {
        }

        private void ClearFields()
        {
        }

        private void Process_Date()
        {
        }

        private bool ValidateDate(char entry) =>
            true;
    }
}
