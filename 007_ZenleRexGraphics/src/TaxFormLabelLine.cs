/*
 * Groups several TaxFormLabel objects that make up one line of text, so they move, resize, save
 * and draw as one unit. Both the array constructor and Read attach a single-character punctuation
 * label to the label before it and leave the punctuation label empty. Draw joins all labels into
 * one attributed string, styles each part through TaxFormLabel.AddTextAttributes, and positions
 * the result by the first label. Geometry calls are passed to every label, and bounds, distance
 * and containment are combined over all of them.
 */
using System;
using System.Drawing;
using CoreGraphics;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
    public class TaxFormLabelLine:TaxFormComponent
    {
        private TaxFormLabel[] _labels;
        public TaxFormLabelLine()
        {
        }

        /// <summary>
        /// Merging example: "Total", ":" and "due" become "Total:", "" and "due". The empty label
        /// stays in the array.
        /// </summary>
        public TaxFormLabelLine(TaxFormLabel[] labels)
        {
            _labels = labels;

            int cnt = _labels.GetLength(0);
            for (int i = 0; i < cnt; i++)
            {
                if(i < cnt-1 && _labels[i+1].Label.Length == 1)
                {
                    string tmp = _labels[i+1].Label;
                    if(tmp == "." || tmp == "," || tmp == ";" || tmp == ":")
                    {
                        _labels[i].Label = _labels[i].Label + _labels[i+1].Label;
                        _labels[i+1].Label = "";
                    }
                }
            }
        }
			
        /// <summary>
        /// Copies each label with its own Clone, and the merge runs again in the new line's
        /// constructor.
        /// </summary>
        public override TaxFormComponent Clone()
        {
            TaxFormLabel[] temp_labels = new TaxFormLabel[_labels.GetLength(0)];

            for (int i = 0; i < _labels.GetLength(0); i++)
            {
                temp_labels[i] = _labels[i].Clone() as TaxFormLabel;
            }

            return new TaxFormLabelLine(temp_labels);
        }

        public override String ToString()
        {
            return "TaxFormLabelLine";
        }


        /// <summary>
        /// Writes nothing at all, base data included, when there are no labels. The order written
        /// here (count, labels, then base data) is the order Read expects.
        /// </summary>
        public override void Write(TaxFormWriterReader outFile)
        {
            if (_labels == null || _labels.GetLength(0) == 0)
                return;

            outFile.Write("Size", _labels.GetLength(0));
            foreach (TaxFormLabel lbl in _labels)
            {
                lbl.Write(outFile);
            }
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            // Labels are trimmed after reading and before the punctuation merge checks for
            // single-character text.
            int size = inFile.ReadInt("Size");
            _labels = new TaxFormLabel[size];
            for (int i = 0; i < size; i++)
            {
                TaxFormLabel lbl = new TaxFormLabel();
                lbl.Read(inFile);
                _labels[i] = lbl;
                _labels[i].Label = _labels[i].Label.Trim();
            }

            int cnt = size;
            for (int i = 0; i < cnt; i++)
            {
                if(i < cnt-1 && _labels[i+1].Label.Length == 1)
                {
                    string tmp = _labels[i+1].Label;
                    if(tmp == "." || tmp == "," || tmp == ";" || tmp == ":")
                    {
                        _labels[i].Label = _labels[i].Label + _labels[i+1].Label;
                        _labels[i+1].Label = "";
                    }
                }
            }
				base.Read(inFile);
		}

        /// <summary>
        /// The first label sets the box and each later label widens it; with no labels, pt1 and pt2
        /// are left unchanged.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            int i = 0;
            foreach (TaxFormLabel lbl in _labels)
            {
                if (i == 0)
                {
                    lbl.Bbox(ref pt1, ref pt2);
                    i = 1;
                }
                else
                {
                    STPoint ptx1 = new STPoint(0, 0);
                    STPoint ptx2 = new STPoint(0, 0);
                    lbl.Bbox(ref ptx1, ref ptx2);
                    ExpandBbox(ptx1, ptx2, ref pt1, ref pt2);
                }
            }
        }

        public TaxFormLabel[] Labels { get { return _labels; } }

        public override void PlusWidth()
        {
            foreach (var lbl in _labels)
                lbl.PlusWidth();
        }
        public override void MinusWidth()
        {
            foreach (var lbl in _labels)
                lbl.MinusWidth();
        }
        public override void PlusHeight()
        {
            foreach (var lbl in _labels)
                lbl.PlusHeight();
        }
        public override void MinusHeight()
        {
            foreach (var lbl in _labels) 
                lbl.MinusHeight();
        }
        public override void PlusX(float dlt)
        {
            foreach (var lbl in _labels)
                lbl.PlusX(dlt);
        }
        public override void MinusX(float dlt)
        {
            foreach (var lbl in _labels)
                lbl.MinusX(dlt);
        }
        public override void PlusY(float dlt)
        {
            foreach (var lbl in _labels)
                lbl.PlusY(dlt);
        }
        public override void MinusY(float dlt)
        {
            foreach (var lbl in _labels)
                lbl.MinusY(dlt);
        }

        /// <summary>
        /// Returns the nearest distance over all labels, capped at 2000, which is also the result
        /// for an empty line.
        /// </summary>
        public override int DistanceTo(STPoint pt)
        {
            var old_min = 2000;
            foreach (var lbl in _labels) {
                var tmp = lbl.DistanceTo(pt);
                if (tmp < old_min)
                    old_min = tmp;
            }
            return old_min;
        }

        /// <summary>
        /// The line counts as within the box only when every label is, and an empty line counts as
        /// within.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            foreach (var lbl in _labels)
                if (!lbl.Within(pt1, pt2))
                    return false;

            return true;
        }

        /// <summary>
        /// Returns this same instance rather than a copy, so changes to the result affect this
        /// line.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1)
        {
            return this;
        }

        public TaxFormLabel CreateCopy()
        {
            return null;
        }


        /// <summary>
        /// Only lines marked bilingual draw, and only when their first label's language matches the
        /// language being drawn.
        /// </summary>
        public override void Draw(TaxFormDrawContext ctx)
        {

            if (FormLanguage != TaxFormLanguage.Bilingual)
                return;

            if(_labels.GetLength(0) == 0)
                return;

            if(_labels[0].FormLanguage != ctx.drawLg)
                return;


            TaxFormMacDrawContext drC = (TaxFormMacDrawContext)ctx;

            if(drC.context == null) 
                return;

            // Every label, empty ones included, is followed by a space in the combined text.
            string lbl = "";
            foreach(var l in _labels){
                lbl += l.Label; 
                lbl += " ";
            }

            lbl = lbl.Replace("\\x20", " ");
            lbl = lbl.Replace("\\x-", "");
            var str = new NSMutableAttributedString(lbl);
            lbl = _labels[0].Label.Replace("\\x20", " ");
            lbl = lbl.Replace("\\x-", "");
            var range = new NSRange (0, lbl.Length);
            var l_range = 0;
            // Each label's range is its cleaned length, starting after the previous label and its
            // space: "Net" and "income:" give ranges (0, 3) and (4, 7) in "Net income: ".
            foreach (var l in _labels) {
                lbl = l.Label.Replace("\\x20", " ");
                lbl = lbl.Replace("\\x-", "");
                range.Location = l_range;
                range.Length = lbl.Length;
                l_range += (int)range.Length+1;
                l.AddTextAttributes (drC, str, range);
            }

            // The whole line is placed by the first label's location and size, flipped against
            // WorldHeight as for a single label.
            var worldOrigin = new CGPoint(_labels[0].Location.X * ctx.xScale, (drC.WorldHeight - _labels[0].Location.Y - _labels[0].Size*1.5f) * ctx.yScale);
            str.DrawString (worldOrigin);

            str.Dispose();
        }

 
        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if(FormLanguage != TaxFormLanguage.Bilingual && FormLanguage != ctx.drawLg)
                return;

            Draw(ctx);
        }

        /// <summary>
        /// Each later non-empty label is moved to the x returned by the previous label's SendToPdf
        /// while keeping its own y, so labels chain left to right. Empty labels left by the merge
        /// are skipped, and any exception ends the loop without being reported.
        /// </summary>
        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            if (_labels.GetLength (0) == 0)
                return;

            try {
                var prev_x = (float)_labels [0].SendToPdf (ctx, x_off, y_off);
                var prev_y = _labels [0].Y;
                for (int p = 1; p < _labels.GetLength(0); p++) {
                    if (_labels[p].Label.Length != 0) {
                        _labels [p].NewXValue = prev_x; 
                        _labels [p].NewYValue = _labels[p].Y; 
                        prev_x = (float)_labels [p].SendToPdf (ctx, x_off, y_off);
                    }
                }
            } catch (System.Exception) {}
        }
    }
}
