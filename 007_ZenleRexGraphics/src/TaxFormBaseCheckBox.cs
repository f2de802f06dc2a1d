/*
 * Places a checkbox with an origin, a size and a name. Write saves Name, Origin, Width and Height
 * before the base fields, and Read takes them back in that order and then calls the subclass
 * Initialize. The value follows the checked state: UpdateValue stores the name when checked and
 * "###" when not. Moves shift the origin, while width and height change only through Read.
 */
namespace ZenleRex.Graphics
{
    using ZenleRex.TaxEngine;
    using System;
    
    public abstract class TaxFormBaseCheckBox : TaxFormWinFormComponent
    {
        protected STPoint origin;
        protected string name;
        protected int width;
        protected int height;
        
        protected TaxFormBaseCheckBox()
        {
        }

        public abstract void Initialize();

        public override string ToString() => 
            "TaxFormBaseCheckBox";

        /// <summary>
        /// name is also the value stored when the box is checked.
        /// </summary>
        public override string ComponentName
        {
            get => 
                this.name;
            set
            {
                this.name = value;
            }
        }

        public override void Write(TaxFormWriterReader outFile)
        {
            outFile.Write("Name", this.name);
            outFile.Write("Origin", this.origin);
            outFile.Write("Width", this.width);
            outFile.Write("Height", this.height);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            this.name = inFile.ReadString("Name");
            this.origin = inFile.ReadPoint("Origin");
            this.width = inFile.ReadInt("Width");
            this.height = inFile.ReadInt("Height");
            base.Read(inFile);
            // Initialize runs after the base fields are read, so it sees the full restored state.
            this.Initialize();
        }

        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = this.origin;
            pt2 = new STPoint(pt1.X + this.width, pt1.Y + this.height);
        }

        /// <summary>
        /// Calls the base SetValue directly, which skips any SetValue override in this class or
        /// below it.
        /// </summary>
        protected void UpdateBaseValue(string val)
        {
            base.SetValue(val);
        }

        protected virtual void UpdateValue(bool isChecked)
        {
            if (isChecked)
            {
                this.UpdateBaseValue(this.name);
            }
            else
            {
                this.UpdateBaseValue("###");
            }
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

        /// <summary>
        /// The int cast truncates dlt toward zero.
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

        /// <summary>
        /// Measures only to the origin, not to the nearest corner: a point 3 to the right of it and
        /// 4 below it is 5 away.
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            return (int) Math.Sqrt((double) (((pt.X - this.origin.X) * (pt.X - this.origin.X)) + ((pt.Y - this.origin.Y) * (pt.Y - this.origin.Y))));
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

        public override void MinusY(float dlt)
        {
            this.origin = new STPoint(this.origin.X, this.origin.Y - (int) dlt);
        }

        public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }
        
        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }
        
        /// <summary>
        /// Returns this same instance, not a copy.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1) => 
            this;
    }
}
