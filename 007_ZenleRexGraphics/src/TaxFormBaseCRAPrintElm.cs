/*
 * Groups a list of child form components under a table name and a column name and treats them as
 * one element. Write saves the table name, the column name, the child count, each child nested
 * under its own id, and then the base fields; Read takes them back in the same order, building
 * each child through dispList.ReadPrimitive and marking it as parented. All geometry comes from
 * the children: Bbox merges their boxes, moves are passed to each child, and DistanceTo and Within
 * work from the merged box, so the group has no position of its own.
 */
namespace ZenleRex.Graphics
{
    using System;
    using System.Collections;
    using ZenleRex.TaxEngine;

    public abstract class TaxFormBaseCRAPrintElm : TaxFormComponent
    {
        /// <summary>
        /// Child components. Write accepts a null list, but Read, Bbox, RemoveElm and the move
        /// methods use it without a check, so it must be assigned before any of them runs.
        /// </summary>
        protected ArrayList _elements;
        protected string _tableName;
        protected string _colName;
        /// <summary>
        /// Only the value 1 counts as full; the IsFull setter stores 1 or 0.
        /// </summary>
        protected int _options;
        
        protected TaxFormBaseCRAPrintElm()
        {
        }
        
        public override string ToString() => 
            "CRAPrintElm";

        public override void Write(TaxFormWriterReader outFile)
        {
            // A null or empty list is written with a size of zero and no children.
            int count = (this._elements != null) ? this._elements.Count : 0;
            // The field order here must match Read: TableName, ColName, Size, the children, then
            // the base fields.
            outFile.Write("TableName", this._tableName);
            outFile.Write("ColName", this._colName);
            outFile.Write("Size", count);
            if (count != 0)
            {
                foreach (TaxFormComponent component in this._elements)
                {
                    // Each child's own fields sit between NewForm with its id and EndForm, which
                    // keeps them apart from the group's fields.
                    outFile.NewForm(component.GetId());
                    component.Write(outFile);
                    outFile.EndForm();
                }
            }
            base.Write(outFile);
        }

        /// <summary>
        /// Children are appended to the existing list, so the list must already exist, and reading
        /// twice into one instance keeps the earlier children. Both i and nextIndex are passed to
        /// ReadPrimitive by reference, so it can move the loop counter itself; Size bounds i rather
        /// than fixing the number of calls.
        /// </summary>
        public void Read(TaxEngineManager taxEngine, int row, TaxFormBinaryWriterReader inFile, string isfed, TaxComponentCollection dispList, ref int nextIndex)
        {
            this._tableName = inFile.ReadString("TableName");
            this._colName = inFile.ReadString("ColName");
            int num = inFile.ReadInt("Size");
            for (int i = 0; i < num; i++)
            {
                TaxFormComponent child = dispList.ReadPrimitive(taxEngine, row, inFile, isfed, ref nextIndex, ref i);
                if (child != null)
                {
                    child.HasParent = true;
                    this._elements.Add(child);
                }
                // A null result is not added to the list. Only non-null children are flagged
                // HasParent.
            }
            base.Read(inFile);
        }

        /// <summary>
        /// Returns the live list, so changes made through it change the group.
        /// </summary>
        public ArrayList CompList =>
            this._elements;

        public string TableName
        {
            get => 
                this._tableName;
            set
            {
                this._tableName = value;
            }
        }

        public string ColumName
        {
            get => 
                this._colName;
            set
            {
                this._colName = value;
            }
        }

        public bool IsFull
        {
            get => 
                (this._options == 1);
            set
            {
                this._options = value ? 1 : 0;
            }
        }
        /// <summary>
        /// HasParent is cleared even when cmp is not in the list, in which case ArrayList.Remove
        /// does nothing.
        /// </summary>
        public void RemoveElm(TaxFormComponent cmp)
        {
            cmp.HasParent = false;
            this._elements.Remove(cmp);
        }

        /// <summary>
        /// The first child's box is written straight into pt1 and pt2, and each later child's box
        /// is merged in with ExpandBbox. With no children, pt1 and pt2 keep whatever the caller
        /// passed in.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            bool flag = true;
            foreach (TaxFormComponent component in this._elements)
            {
                if (flag)
                {
                    component.Bbox(ref pt1, ref pt2);
                    flag = false;
                    continue;
                }
                STPoint pt3 = new STPoint(0, 0);
                STPoint point2 = new STPoint(0, 0);
                component.Bbox(ref pt3, ref point2);
                this.ExpandBbox(pt3, point2, ref pt1, ref pt2);
            }
        }

        /// <summary>
        /// Resizing does nothing here, because the group's extent follows its children.
        /// </summary>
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
            foreach (TaxFormComponent component in this._elements)
            {
                component.PlusX(dlt);
            }
        }

        public override void MinusX(float dlt)
        {
            foreach (TaxFormComponent component in this._elements)
            {
                component.MinusX(dlt);
            }
        }

        public override void PlusY(float dlt)
        {
            foreach (TaxFormComponent component in this._elements)
            {
                component.PlusY(dlt);
            }
        }

        public override void MinusY(float dlt)
        {
            foreach (TaxFormComponent component in this._elements)
            {
                component.MinusY(dlt);
            }
        }

        /// <summary>
        /// Measures to one corner of the merged box: x takes the larger X of the two corners and y
        /// the smaller Y, and the result is the truncated straight-line distance. Example: box
        /// (10,50)-(40,20) gives corner (40,20), and point (43,24) gives sqrt(9+16) = 5.
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            STPoint pt1 = new STPoint(0, 0);
            STPoint pt2 = new STPoint(0, 0);
            this.Bbox(ref pt1, ref pt2);
            int x = pt1.X;
            int y = pt1.Y;
            if (x < pt2.X)
            {
                x = pt2.X;
            }
            if (y > pt2.Y)
            {
                y = pt2.Y;
            }
            return (int) Math.Sqrt((double) (((pt.X - x) * (pt.X - x)) + ((pt.Y - y) * (pt.Y - y))));
        }

        /// <summary>
        /// True only when both corners of the merged box lie inside pt1..pt2, bounds included.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            STPoint point = new STPoint(0, 0);
            STPoint point2 = new STPoint(0, 0);
            this.Bbox(ref point, ref point2);
            return ((((((point.X >= pt1.X) && (point.X <= pt2.X)) && ((point.Y >= pt1.Y) && (point.Y <= pt2.Y))) && ((point2.X >= pt1.X) && (point2.X <= pt2.X))) && ((point2.Y >= pt1.Y) && (point2.Y <= pt2.Y))) && ((point2.X >= pt1.X) && (point2.X <= pt2.X)));
        }

        /// <summary>
        /// Returns this same instance, not a copy, and ignores p.
        /// </summary>
        public override TaxFormComponent Clone(STPointF p) => 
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
    }
}
