/*
 * Holds one piece of static text on a tax form, with its font family, bold, italic and size, and
 * draws it as an attributed string at a position flipped from form coordinates. The constructors
 * turn font names and a few marker characters into symbol-font glyphs. Read replaces some
 * single-character symbol-font labels with Unicode shapes in the Symbol family. AddTextAttributes
 * is shared with TaxFormLabelLine, which uses it to style each of its labels within one combined
 * string.
 */
using System;
using System.Drawing;
using CoreGraphics;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;


namespace ZenleRex.Graphics
{
    public class TaxFormLabel:TaxFormBaseLabel
    {
        public TaxFormLabel()
        {
            fontFamily = "Arial";
            isItalic = false;
            isBold = false;
        }

        /// <summary>
        /// Reads the style from the font name: "Narrow" selects Arial Narrow, "Bold" or bld sets
        /// bold, and "Italic" sets italic. Other font names fall back to Arial.
        /// </summary>
        public TaxFormLabel(STPointF p1, String lbl, float size, bool bld, String fnt, TaxFormLanguage lg)
        {

            fontFamily = "Arial";
            if (fnt.IndexOf("Narrow") != -1)
                fontFamily = "Arial Narrow";

            isBold = isItalic = false;

            if (fnt.IndexOf("Bold") != -1 || bld)
                isBold = true;

            if (fnt.IndexOf("Italic") != -1)
                isItalic = true;

			// Only this pair is mapped to a Webdings glyph; a plain Webdings font name keeps its
			// label and only switches the family.
			if (fnt.Equals("Wingdings") && lbl.Equals("\0z")) {
                fontFamily = "Webdings";
                label = Convert.ToString(Convert.ToChar(61));
            }
            else
                label = lbl;



            if (fnt.Equals("Webdings")) {
                fontFamily = "Webdings";
            }

            FormLanguage = lg;
            origin = p1;
            this.size = size;

            // Runs after the Webdings checks, so a "!" label becomes the Webdings glyph whatever
            // font name was given.
            if(label.Equals("!")){
                fontFamily = "Webdings";
                label = Convert.ToString(Convert.ToChar(61));
            }
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            base.Read(inFile);

            // Only single-character Webdings labels are rewritten. Each match sets its Unicode
            // shape and the Symbol family and then returns, and two of the four also double the
            // size.
            if(label.Length == 1 && fontFamily.Equals("Webdings")){
				if(label.Equals(Convert.ToString(Convert.ToChar(61)))){
					label = "⦁";
					fontFamily = "Symbol";
                    size *= 2;
					return;
				}
					

				if(label.Equals(Convert.ToString(Convert.ToChar(52)))){
					label = "▶";
					fontFamily = "Symbol";
					return;
				}
					

				if(label.Equals(Convert.ToString(Convert.ToChar(235)))){
					label = "▲";
					fontFamily = "Symbol";
                    size *= 2;
					return;
				}
					

				if(label.Equals(Convert.ToString(Convert.ToChar(54)))){
					label = "▼";
					fontFamily = "Symbol";
					return;
				}
            }
        }


        /// <summary>
        /// The copy is placed at pt1 and gets its own copy of the label text.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1)
        {
            TaxFormLabel tfLbl = new TaxFormLabel();
            tfLbl.SetFont(fontFamily, isBold, isItalic);
            tfLbl.FormLanguage = FormLanguage;
            tfLbl.Size = size;
            tfLbl.Label = String.Copy(label);
            tfLbl.Location = pt1;
            tfLbl.FormColor = FormColor;

            return tfLbl;
        }

        /// <summary>
        /// Maps the marker characters "&gt;", "[", "V" and "^" to glyph codes in Webdings or
        /// Wingdings; any other text stays in Arial. The size comes from the shared default.
        /// </summary>
        public TaxFormLabel(STPointF p1, String lbl, bool bld, TaxFormLanguage lg)
        {
            switch (lbl)
            {
                case ">": fontFamily = "Webdings"; label = Convert.ToString(Convert.ToChar(52)); break;
                case "[": fontFamily = "Wingdings"; label = Convert.ToString(Convert.ToChar(113)); break;
                case "V": fontFamily = "Webdings"; label = Convert.ToString(Convert.ToChar(54)); break;
                case "^": fontFamily = "Wingdings"; label = Convert.ToString(Convert.ToChar(235)); break;
                default: fontFamily = "Arial"; label = lbl; break;
            }
            FormLanguage = lg;
            origin = p1;
            size = TaxFormBaseLabel.defaultSize;
            isBold = bld;
        }

        /// <summary>
        /// Also writes the new size to the shared default, so labels made later with the short
        /// constructor start at that size.
        /// </summary>
        public override void PlusHeight()
        {
            size += 0.2f;
            TaxFormBaseLabel.defaultSize = size;
        }

        public override void MinusHeight()
        {
            size -= 0.2f;
            TaxFormBaseLabel.defaultSize = size;
        }


        /// <summary>
        /// Goes through the short constructor, so the label passes the marker mapping again;
        /// SetFont then restores this label's family and style.
        /// </summary>
        public TaxFormLabel CreateCopy()
        {
            TaxFormLabel tfl = new TaxFormLabel(this.origin, this.label, isBold, this.FormLanguage);
            tfl.SetFont(fontFamily, isBold, isItalic);
            tfl.FormColor = FormColor;
            tfl.size = size;
            return tfl;
        }

        public String Label
        {
            get { return label; }
            set { label = value; }
        }

        public override void SetFont(string fontFamily, bool isBold, bool isItalic)
        {
            this.fontFamily = fontFamily;
            this.isBold = isBold;
            this.isItalic = isItalic;
        }

        public override string FormFont
        {
            get
            {
                return fontFamily;
            }
        }


        /// <summary>
        /// Assigning any value clears the position override, and setting NewXValue or NewYValue
        /// turns it on.
        /// </summary>
        public bool OverridePos { set { _override_pos = false; } }

        public float NewXValue { set { _xvalue = value; _override_pos = true; } }
        public float NewYValue { set { _yvalue = value; _override_pos = true; } }

        public float Y { get { return origin.Y; } set { origin = new STPointF(origin.X, value); } }
        public float X { get { return origin.X; } }

        /// <summary>
        /// The font size is size times the context's y scale times 1.35, so size 8 at scale 1.5
        /// gives 16.2. The colour comes from the draw context's mapping of FormColor.
        /// </summary>
        internal void AddTextAttributes (TaxFormMacDrawContext drwCtx, NSMutableAttributedString attrs, NSRange range)
        {
            NSFontTraitMask traitmask = isBold ? NSFontTraitMask.Bold : NSFontTraitMask.Unbold;
            if (isItalic) {
                traitmask |= NSFontTraitMask.Italic;
            }
                
            float correction = 1.35f;
            NSFont font = NSFontManager.SharedFontManager.FontWithFamily(fontFamily, traitmask, 2, (size * drwCtx.yScale * correction));

            var style = new NSMutableParagraphStyle ();
            style.SetParagraphStyle (NSParagraphStyle.DefaultParagraphStyle);

            style.Alignment = NSTextAlignment.Natural;

            if (isUnderline) {
                // Single underline combined with a solid pattern gives the value 1.
                int UnderlineStyleSingle = 1;
                int UnderlinePatternSolid = 0;
                var setStyle = NSNumber.FromInt32 (UnderlineStyleSingle | UnderlinePatternSolid);

                attrs.AddAttribute (NSStringAttributeKey.UnderlineStyle, setStyle, range);
            }
                
            attrs.AddAttribute (NSStringAttributeKey.Font, font, range);
            attrs.AddAttribute (NSStringAttributeKey.ForegroundColor, drwCtx.GetColor(FormColor), range);
            attrs.AddAttribute (NSStringAttributeKey.ParagraphStyle, style, range);
        }

        public override void Draw(TaxFormDrawContext ctx)
        {
            if(FormLanguage != TaxFormLanguage.Bilingual && FormLanguage != ctx.drawLg)
                return;

            TaxFormMacDrawContext drC = (TaxFormMacDrawContext)ctx;

            if(drC.context == null) 
                return;

            // Literal "\x20" escapes in the stored text become spaces. The double form is replaced
            // first, so a pair turns into one space.
            string l = label.Replace("\\x20\\x20", " ");
            l = l.Replace("\\x20", " ");

            var str = new NSMutableAttributedString(l);
            var range = new NSRange (0, l.Length);

            AddTextAttributes (drC, str, range);

            // Form Y grows downwards, so it is flipped against WorldHeight and dropped by 1.5
            // times the font size; x moves one unit right.
            var worldOrigin = new CGPoint((origin.X+1.0f) * ctx.xScale, (drC.WorldHeight - origin.Y - size*1.5f) * ctx.yScale);
            str.DrawString (worldOrigin);

            str.Dispose();
        }


        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if(FormLanguage != TaxFormLanguage.Bilingual && FormLanguage != ctx.drawLg)
                return;

            Draw(ctx);
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            SendToPdf(ctx, x_off, y_off);
        }


        /// <summary>
        /// Returns 0.0; TaxFormLabelLine.PrintToPdf uses this return as the x position of the next
        /// label.
        /// </summary>
        public double SendToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            return 0.0;
        }
    }
}
