using System;
using System.Drawing;
using System.Globalization;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The parts of one form page, read from its layout file by the form components' reader, and
    /// drawn on a page (XOS) in layers: clear areas, the watermark hook, amounts, the other parts,
    /// and the lines last. O and P are shared by every page: when P is set, O's handlers draw on each
    /// page after its clear areas.
    /// </summary>
    public class EQY : TaxComponentCollection
    {
        public delegate void NQY(XOS args);

        public static event NQY O;
        public static bool P;

        public EQY()
        {
        }

        public EQY(bool isFed, int width, int height) : base(isFed, width, height)
        {
        }

        /// <summary>A page built by the condensed-forms manager, as a page of this kind.</summary>
        public static EQY From(TaxComponentCollection page)
        {
            EQY copy = new EQY(page.IsFed, page.WorldWidth, page.WorldHeight);
            copy.IsLandscape = page.IsLandscape;
            copy.IsTransparent = page.IsTransparent;
            copy.StartBorderX = page.StartBorderX;
            copy.StartBorderY = page.StartBorderY;
            copy.BorderWidth = page.BorderWidth;
            copy.BorderHeight = page.BorderHeight;
            foreach (object part in page)
                copy.Add(part);
            return copy;
        }

        public override void Print(TaxFormDrawContext drwCtxt, int x_off, int y_off)
        {
            XOS ctx = (XOS)drwCtxt;
            DrawParts(ctx, part => part is TaxFormBaseClearArea);
            if (P && O != null)
                O(ctx);
            DrawParts(ctx, part => part is TaxFormBaseInputLine);
            DrawParts(ctx, part => !(part is TaxFormBaseClearArea) && !(part is TaxFormBaseInputLine) && !(part is TaxFormBaseLine));
            DrawParts(ctx, part => part is TaxFormBaseLine);
        }

        /// <summary>A part that fails to draw is skipped; the others still draw.</summary>
        private void DrawParts(XOS ctx, Predicate<object> layer)
        {
            foreach (object part in parms)
            {
                if (!layer(part))
                    continue;
                try
                {
                    DrawPart(ctx, (TaxFormComponent)part);
                }
                catch (Exception)
                {
                }
            }
        }

        private static void DrawPart(XOS ctx, TaxFormComponent part)
        {
            if (part.FormLanguage != TaxFormLanguage.Both && part.FormLanguage != ctx.drawLg)
                return;
            STPoint p1 = new STPoint(), p2 = new STPoint();
            part.Bbox(ref p1, ref p2);
            TaxFormLabelLine labels = part as TaxFormLabelLine;
            TaxFormBaseLabel label = part as TaxFormBaseLabel;
            TaxFormBaseLine line = part as TaxFormBaseLine;
            TaxFormWinFormComponent field = part as TaxFormWinFormComponent;
            if (labels != null)
            {
                foreach (TaxFormLabel each in labels.Labels)
                    DrawPart(ctx, each);
            }
            else if (label != null)
            {
                // Layouts write a space as the literal text \x20.
                string text = label.Label.Replace("\\x20\\x20", " ").Replace("\\x20", " ");
                ctx.Text(text, label.Location.X + 1, label.Location.Y, label.Size * 1.35f, label.IsBold, label.IsItalic, XOS.ColorOf(label.FormColor), -1);
            }
            else if (line != null)
            {
                ctx.Line(line.Point1.X, line.Point1.Y, line.Point2.X, line.Point2.Y, 1);
            }
            else if (part is TaxFormBaseClearArea)
            {
                ctx.Rectangle(p1, p2, XOS.ColorOf(part.FormColor), true);
            }
            else if (part is TaxFormBaseRectangle)
            {
                ctx.Rectangle(p1, p2, XOS.ColorOf(part.FormColor), false);
            }
            else if (field != null)
            {
                float size = Math.Max(p2.Y - p1.Y, 10) * 0.7f;
                object value = field.GetValue();
                if (part is TaxFormBaseCheckBox)
                {
                    // A ticked box holds its own name.
                    if (field.ComponentName.Equals(value))
                        ctx.Text("X", p1.X + 2, p1.Y, size, true, false, Color.Black, -1);
                }
                else if (value is double)
                {
                    // Amounts are right-aligned in their box; zero leaves it empty.
                    double amount = (double)value;
                    CultureInfo culture = CultureInfo.CreateSpecificCulture(ctx.drawLg == TaxFormLanguage.French ? "fr-CA" : "en-CA");
                    if (Math.Abs(amount) >= 0.005)
                        ctx.Text(amount.ToString("N2", culture), p1.X, p1.Y, size, false, false, Color.Black, p2.X - 4);
                }
                else if (value != null)
                {
                    ctx.Text(value.ToString(), p1.X + 2, p1.Y, size, false, false, Color.Black, -1);
                }
            }
        }

        protected override TaxFormBaseRectangle NewTaxFormRectangle() { return new TaxFormRectangle(); }
        protected override TaxFormBaseLabel NewTaxFormLabel() { return new TaxFormLabel(); }
        protected override TaxFormBaseClearArea NewTaxFormClearArea() { return new TaxFormClearArea(); }
        protected override TaxFormBaseCheckBox NewTaxFormCheckBox() { return new TaxFormCheckBox(); }
        protected override TaxFormBaseImage NewTaxFormImage() { return new TaxFormImage(); }
        protected override TaxFormBaseText NewTaxFormText() { return new TaxFormText(); }
        protected override TaxFormBaseInputLine NewTaxFormInputLine() { return new TaxFormInputLine(); }
        protected override TaxFormBaseDate NewTaxFormDate() { return new TaxFormDate(); }
        protected override TaxFormBaseLine NewTaxFormLine() { return new TaxFormLine(); }
        protected override TaxFormBasePolygon NewTaxFormPolygon() { return new TaxFormPolygon(); }
        protected override TaxFormBaseCells NewTaxFormCells() { return new TaxFormCells(); }
        protected override TaxFormBaseButton NewTaxFormButton() { return new TaxFormButton(); }
        protected override TaxFormBaseLink NewTaxFormLink() { return new TaxFormLink(); }
    }
}
