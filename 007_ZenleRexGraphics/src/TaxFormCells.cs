/*
 * Draws a row of boxed character cells for one value and, for input cells, lays a borderless
 * AppKit text field over them for editing. fields holds one string per cell; on focus the text
 * field shows them joined, and on commit UpdateValue pads or cuts the entry to the cell count,
 * splits it back into fields and passes it to the base class. Draw paints the background, then the
 * borders and dividers through DrawLines, then the text spread over the cells through
 * AddTextAttributes, and moves the text field to the same place. The text field's Tag marks
 * whether an edit is open, so each commit is handled once.
 */
using System;
using System.Data;
using ZenleRex.TaxEngine;

using AppKit;
using Foundation;
using CoreGraphics;

namespace ZenleRex.Graphics
{
    public class TaxFormCells : TaxFormBaseCells
    {
        CustomTextField txtField;

        public TaxFormCells()
        {
        }

        public override void Dispose()
        {
        }

        public override TaxFormComponent Clone()
        {

            // The copy gets its own fields array and text field from InitFields.
            TaxFormCells rr = new TaxFormCells();
            rr._fixedCellsOpt = this._fixedCellsOpt;
            rr._borderDrawOpt = this._borderDrawOpt;
            rr.cellNumber = cellNumber;
            rr.origin = new STPoint(origin.X, origin.Y);
            rr.width = width;
            rr.height = height;
            rr.TableName = TableName;
            rr.ColumnName = ColumnName;
            rr.ComponentFieldType = ComponentFieldType;
            rr.size = new STSize(size.Width, size.Height);
            rr.FunctionName = FunctionName;
            rr.InitFields();
            return rr;
        }

        protected override void InitFields()
        {
            // frensh is true when TaxEngineNLS.IsFrensh is false, and the English tooltip is
            // chosen in that case.
            bool frensh = !TaxEngineNLS.IsFrensh;
            fields = new String[cellNumber];
            for (int gg = 0; gg < cellNumber; ++gg) {
                // Until a value is set, each cell holds its own index as text.
                fields[gg] = Convert.ToString(gg);
            }
            // Scales start at 1 and are replaced by the context's scales on each Draw.
            xScale = yScale = 1.0F;
            if (IsInput) {
                // The text field sits 5 units left of the origin and takes its extent from size
                // rather than width and height.
                CGRect fparea = new CGRect(origin.X - 5, origin.Y, size.Width, size.Height);
                txtField = new CustomTextField(fparea);
                txtField.TextColor = NSColor.Black;
                txtField.DrawsBackground = false;
                txtField.Bordered = false;
                txtField.Alignment = NSTextAlignment.Center;
                txtField.ToolTip = frensh ? "This is a input field.\nClick to change the value." : "C'est un champ de saisie.\nCliquez pour modifier.";
                // Losing focus and ending editing both commit; whichever comes first sets Tag to
                // -1 and clears the field, so the other finds Tag -1 in UpdateValue and returns.
                txtField.ProcessLostFocus += delegate {
                    UpdateValue();
                    txtField.Tag = -1;
                    txtField.StringValue = "";
                    txtField.Superview.NeedsDisplay = true;
                };
                txtField.ProcessGotFocus += delegate {
                    // Tag 1 marks an open edit, which UpdateValue requires before it changes
                    // anything.
                    txtField.Tag = 1;
                    String xx = "";
                    for (int i = 0; i < cellNumber; ++i) {
                        xx += fields[i];
                    }
                    txtField.StringValue = xx;
                };
                txtField.EditingEnded += delegate {
                    UpdateValue();
                    txtField.Tag = -1;
                    txtField.StringValue = "";
                    txtField.Superview.NeedsDisplay = true;
                };
            }
        }

        void UpdateValue()
        {
            if (txtField.Tag == -1) {
                return;
            }
            if (ColumnName.Equals("DateOfDeath")) {
                CurrentTaxEngineMgr.GetString("UserInfo", "DateOfDeath");
            }
            String val = txtField.StringValue.Trim();
            // The trimmed entry is cut or left-padded with spaces to exactly cellNumber
            // characters: with 4 cells, "12" becomes "  12" and "123456" becomes "1234".
            if (val.Length > cellNumber)
                val = val.Substring(0, cellNumber);
            else if (val.Length < cellNumber)
                val = val.PadLeft(cellNumber);
            for (int i = 0; i < cellNumber; ++i) {
                fields[i] = val.Substring(i, 1);
            }
            base.SetValue(val);
        }

        public override Object WinForm
        {
            get { 
                if (IsInput)
                    return txtField;
                else
                    return null;
            }
        }

        protected virtual void DrawLines(TaxFormMacDrawContext drwCtx, CGPoint orig, bool forprint)
        {
            // xx is the pitch of one cell: with width 100, 4 cells, x_off 4 and xScale 1 it is
            // (100 - 20) / 4 + 4 = 24 and xo is 2, so the base line runs from orig.X + 2 to orig.X
            // + 98. orig is the lower-left corner in view coordinates, so lines rise from it.
            int ht = (int)(height * yScale);
            int xx = (int)(((width - (cellNumber + 1) * x_off) / cellNumber + x_off) * xScale);
            int xo = (int)(x_off * xScale / 2);
            drwCtx.context.BeginPath();
            drwCtx.context.SetLineWidth(1f);
            drwCtx.context.SetStrokeColor(TaxComponentWinCollection.BLACK_cl);
            // Each outer edge is drawn only when its bit in _borderDrawOpt is clear, so setting a
            // bit hides that edge.
            if ((_borderDrawOpt & BORDER_OPT_BASE) == 0)
                drwCtx.context.AddLines(new CGPoint[] { new CGPoint(orig.X + xo, orig.Y), new CGPoint(orig.X + cellNumber * xx + xo - (forprint ? 2 : 0), orig.Y) });
            if ((_borderDrawOpt & BORDER_OPT_LEFT) == 0)
                drwCtx.context.AddLines(new CGPoint[] { new CGPoint(orig.X + xo, orig.Y + ht), new CGPoint(orig.X + xo, orig.Y) });
            float x0 = (float)orig.X + cellNumber * xx + xo - (forprint ? 2 : 0);
            if ((_borderDrawOpt & BORDER_OPT_RIGHT) == 0)
                drwCtx.context.AddLines(new CGPoint[] { new CGPoint(x0, orig.Y + ht), new CGPoint(x0, orig.Y) });
            // Inner dividers reach only two thirds of the height, leaving the cells open at the
            // top.
            for (int i = 1; i < cellNumber; ++i)
                drwCtx.context.AddLines(new CGPoint[] { new CGPoint(orig.X + i * xx + xo, orig.Y + ht * 2 / 3), new CGPoint(orig.X + i * xx + xo, orig.Y) });
            drwCtx.context.StrokePath();
        }

        void AddTextAttributes(TaxFormMacDrawContext drwCtx, NSMutableAttributedString attrs, NSRange range)
        {
            var fontMgr = NSFontManager.SharedFontManager;
            // Bold when printing; the same font goes to the text field so typed text matches the
            // drawn cells.
            var fnt = fontMgr.FontWithFamily("Arial", drwCtx.IsPrinting ? NSFontTraitMask.Bold : NSFontTraitMask.Unbold, 2, size.Height / 2 * yScale * 1.4f);
            if (txtField != null)
                txtField.Font = fnt;
            var paraStyle = new NSMutableParagraphStyle();
            paraStyle.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
            paraStyle.Alignment = NSTextAlignment.Natural;
            attrs.AddAttribute(NSStringAttributeKey.Font, fnt, range);
            // Black when printing, blue for input cells on screen, dark green for other cells.
            if (drwCtx.IsPrinting) {
                attrs.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Black, range);
            } else if (IsInput) {
                attrs.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Blue, range);
            } else {
                attrs.AddAttribute(NSStringAttributeKey.ForegroundColor, TaxFormMacDrawContext.DarkGreen, range);
            }
            attrs.AddAttribute(NSStringAttributeKey.ParagraphStyle, paraStyle, range);
            // Kerning spreads the characters so each lands in its cell: size.Width 100, xScale 1
            // and 4 cells give 14.25 points between characters.
            float ff = size.Width * xScale * 0.57f / cellNumber;

            attrs.AddAttribute(NSStringAttributeKey.KerningAdjustment, new NSNumber(ff), range);
        }

        public override void Draw(TaxFormDrawContext ctx)
        {
            if (FormLanguage != TaxFormLanguage.ubth
                && FormLanguage != ctx.drawLg)
                return;

            try {
                TaxFormMacDrawContext drwCtx = (TaxFormMacDrawContext)ctx;
                xScale = drwCtx.xScale;
                yScale = drwCtx.yScale;
                CGPoint pt = new CGPoint((int)(origin.X * ctx.xScale), (int)((drwCtx.WorldHeight - origin.Y - size.Height) * ctx.yScale));
                CGRect rbox = new CGRect(pt.X, pt.Y, size.Width * ctx.xScale, size.Height * ctx.xScale);
                // The background is filled only on screen, so printed cells keep just their lines
                // and text.
                if (IsInput && !drwCtx.IsPrinting) {
                    drwCtx.context.SetFillColor(TaxFormMacDrawContext._inputColor);
                } else if (!drwCtx.IsPrinting)
                    drwCtx.context.SetFillColor(TaxComponentWinCollection.WHITE_cl);
                if (!drwCtx.IsPrinting)
                    drwCtx.context.FillRect(rbox);
                DrawLines(drwCtx, pt, false);
                String str = "";
                for (int i = 0; i < cellNumber; ++i) {
                    str += fields[i];
                }
                NSMutableAttributedString attStr = new NSMutableAttributedString(str);
                // The range covers cellNumber characters, which matches the string when each field
                // holds one character, as UpdateValue leaves them.
                NSRange range = new NSRange(0, cellNumber);

                AddTextAttributes(drwCtx, attStr, range);
                // The text starts 0.3 of a cell width to the right of the origin.
                float xoff = size.Width * 0.3f / cellNumber;
                attStr.DrawString(new CGPoint((origin.X + xoff) * ctx.xScale, (drwCtx.WorldHeight - origin.Y - size.Height * 1.05f) * ctx.yScale));
                if (IsInput && !drwCtx.IsPrinting) {
                    txtField.SetFrameOrigin(pt);
                    txtField.SetFrameSize(new CGSize(rbox.Width, (size.Height - 3) * ctx.xScale));
                }
                attStr.Dispose();
            }
            catch (Exception ex) {
                // Errors are written to the console, so this method returns normally instead of
                // throwing.
                Console.WriteLine(ex.Message);
            }
        }

        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if (FormLanguage != TaxFormLanguage.ubth
                && FormLanguage != ctx.drawLg)
                return;

            // Printing reuses Draw; with IsPrinting set, it skips the fill and uses bold black
            // text.
            Draw(ctx);
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int xoff, int yoff)
        {
        }

        /// <summary>
        /// Only the function names Date, SIN and NUM restrict an entry to characters IsNumber
        /// accepts; any other name lets every character through.
        /// </summary>
        protected bool ValiCellCell(char entry)
        {
            switch (FunctionName) {
                case "Date":
                    if (!IsNumber(entry))
                        return false;
                    break;
                case "SIN":
                    if (!IsNumber(entry))
                        return false;
                    break;
                case "NUM":
                    if (!IsNumber(entry))
                        return false;
                    break;
            }
            return true;
        }
    }
}
