/*
 * Shows one amount field of a tax form, either as an editable text field for input lines or as a
 * read-only single-cell matrix for computed, linked or unsupported lines. InitComp builds the
 * control and loads the amount from the tax engine by table and column. SetValue and UpdateValue
 * feed new amounts in, and both end in SetDisplayValues, which splits the amount into dollar and
 * cent strings and writes the formatted text into whichever control exists. Draw places and
 * colours that control for the screen at the context's scale, while Print draws the same text
 * directly. The scale saved by Draw or Print is the one the point test Within(x, y) uses.
 */
using System;
using System.Drawing;
using CoreGraphics;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;


namespace ZenleRex.Graphics
{
    public class TaxFormInputLine : TaxFormBaseInputLine
    {
        /// <summary>
        /// Created only for input lines; matrix is created otherwise, and the code tells the two
        /// modes apart by which of them is non-null.
        /// </summary>
        private CustomTextField txtField;

        private NSMatrix matrix;
        /// <summary>
        /// Set by UpdateValue around its SetValue call so that SetValue redisplays even when the
        /// amount has not changed.
        /// </summary>
        private bool localChange = false;

        /// <summary>
        /// When true on T1KFS forms, the cent separator falls back to a space and UpdateValue skips
        /// its comma-as-decimal rule.
        /// </summary>
        bool _t1KSNoCentSep = false;
        public TaxFormInputLine(): base()
        {
            // Scale stays 1 until the first Draw or Print stores the context's scale, so before
            // then Within(x, y) tests unscaled coordinates.
            xScale = yScale = 1.0f;



            amount = 0.0;
            currentAmount = 0.0;
            canBeNegative = false;
            isQC = false;

        }

        /// <summary>
        /// Reads origin, size, TableName, ColumnName and ComponentFieldType, so these must be set
        /// before it runs; Clone sets them first and then calls it.
        /// </summary>
        protected override void InitComp(STPointF p1)
        {
            bool isEnglish = !TaxEngineNLS.IsFrensh;
            dollarStr = "0";
            centsStr = "00";

            // QC lines use their own font size in place of defaultSize, and this must happen
            // before the font below is made.
            if (isQC)
            {
                defaultSize = TaxFormBaseInputLine.QCdefaultSize;
            }

            // The control sits 5 units left of the stored origin.
            CGRect rect = new CGRect(origin.X - 5.0f, origin.Y, (float)size.Width, (float)size.Height);
            var font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Unbold, 2, defaultSize);
            if (IsInput)
            {
                NSNumberFormatter nsf = new NSNumberFormatter();
                nsf.NumberStyle = NSNumberFormatterStyle.Decimal;
                nsf.AlwaysShowsDecimalSeparator = true;

                txtField = new CustomTextField(rect);
                txtField.TextColor = NSColor.Black;
                txtField.DrawsBackground = false;
                txtField.Font = font;
                txtField.Bordered = false;

                txtField.Alignment = NSTextAlignment.Right;
                txtField.ToolTip = (isEnglish ? "This is a input field.\nClick to change the amount." : "C'est un champ de saisie.\nCliquez pour modifier le montant.");
                txtField.DidFailToValidatePartialString += (sender, e)=> {
                    txtField.TextColor = NSColor.Red;
                };

                NSTrackingArea trackingArea = new NSTrackingArea();
                txtField.AddTrackingArea(trackingArea);
                // Losing focus and ending editing both reparse the text, so an edit is committed
                // on either event.
                txtField.ProcessLostFocus += () =>
                {
                    UpdateValue();
                };

                // On focus the field shows the bare amount without separators so it can be edited:
                // 1234 shows as "1234", 1234.5 as "1234.50".
                txtField.ProcessGotFocus += () =>
                {
                    txtField.StringValue = string.Format(Math.Round(currentAmount) == currentAmount ? "{0:0}" : "{0:0.00}", currentAmount);
                };

                txtField.EditingEnded += (sender, e)=> {
                    UpdateValue();
                };

            }
            else
            {
                // Non-input lines get a one-cell matrix whose cell is made read-only below;
                // double-clicking it calls GoToForm.
                matrix = new NSMatrix(rect, NSMatrixMode.Highlight, new NSTextFieldCell(""), 1, 1);
                matrix.CellSize = new CGSize((float)size.Width, (float)size.Height);
                matrix.DrawsBackground = false;
                matrix.DrawsCellBackground = false;
                matrix.CellBackgroundColor = NSColor.Yellow;
                matrix.DoubleClick += (sender, e)=> {
                    GoToForm();
                };

                NSTextFieldCell cell = matrix.Cells[0] as NSTextFieldCell;
                if (cell != null)
                {
                    cell.Alignment = NSTextAlignment.Right;
                    cell.DrawsBackground = false;
                    cell.Bordered = false;
                    cell.Editable = false;
                }

                switch(ComponentFieldType)
                {
                    case FieldType.Linked: matrix.ToolTip = (isEnglish ? "This is a linked field.\ndouble click to go to the form from which this field is set" : "C'est un champ qui poss�de un lien.\ndouble-cliquez dessus pour aller � la formulaire\nde laquelle ce champ est initialis�"); break;
                    case FieldType.NotSupported: matrix.ToolTip = (isEnglish ? "This field is not supported yet" : "Ce champ n'est pas soutenu encore"); break;
                    default: matrix.ToolTip = (isEnglish ? "This is a computed field" : "C'est un champ calcul�"); break;
                }
            }


			// Both flags are reset on each call so that values from an earlier binding do not
			// carry over.
			noDecimalPrecision = false;
			notLinkedToDb = false;
			try
			{
				// Reads the stored value; a null result makes GetType throw, which lands in the
				// catch with amount 0.
				Object obj = CurrentTaxEngineMgr.GetData(TableName, ColumnName);
				// Any stored type other than double, outside the Print table, makes the display
				// show "00" cents.
				if (!obj.GetType().ToString().Equals("System.Double") && !TableName.Equals("Print"))
					noDecimalPrecision = true;

				if (!Double.TryParse(obj.ToString(), out amount))
					amount = 0.0;

				canBeNegative = CurrentTaxEngineMgr.CanBeNegative(TableName, ColumnName);
            }
			catch (System.Exception)
			{
				amount = 0.0;
				// An empty table or column name marks the line as not tied to the database; other
				// failures only leave the amount at 0.
				if (TableName.Length == 0 || ColumnName.Length == 0)
					notLinkedToDb = true;
			}

            // currentAmount is synced here so a later SetValue with the same amount counts as no
            // change.
            currentAmount = amount;
            SetDisplayValues();


        }
        /// <summary>
        /// Normalizes typed text before storing it. Commas are dropped, except that on French
        /// T1KFS forms with a cent separator a comma before the last two digits is taken as the
        /// decimal point. A space three
        /// characters from the end is taken as the decimal point: "1 234 56" becomes "1 234.56" and
        /// then "1234.56"; "1,234.56" becomes "1234.56".
        /// </summary>
        private void UpdateValue()
        {
            var s = txtField.StringValue.Trim();
            // The comma rule reads _currentLG, which only SetDisplayValues refreshes, so it
            // follows the language in force at the last display. Trace: "1 234,56" becomes "1 234
            // 56" here, survives the comma removal, then turns into "1 234.56" and finally
            // "1234.56".
            if (TaxFormComponent.IsT1KFS && !_t1KSNoCentSep && _currentLG != TaxFormLanguage.English
                && s.Length > 3 && s.Substring(s.Length - 3, 1).Equals(","))
                s = s.Substring(0, s.Length - 3) + " " + s.Substring(s.Length - 2);
            s = s.Replace(",", "");
            if (s.Length > 3 && s.Substring(s.Length - 3, 1).Equals(" "))
                s = s.Substring(0, s.LastIndexOf(" ")).Trim() + "." + s.Substring(s.LastIndexOf(" ") + 1);
            s = s.Replace(" ", "");

            double amt = 0.0;
            txtField.DrawsBackground = false;
            // localChange makes SetValue skip its unchanged-amount check, so the typed text is
            // always replaced by the formatted display, even when it parses to the current amount.
            localChange = true;
            // Text that does not parse stores 0 rather than keeping the previous amount.
            if (!Double.TryParse(s, out amt))
                base.SetValue(0.0);
            else
                base.SetValue(amt);
            // Reads the stored amount back through GetValue and shows it through this class's
            // SetValue.
            SetValue(GetValue());
            localChange = false;
        }
        public override void Dispose()
        {
        }



        /// <summary>
        /// Turns any value into a double through its string form, with unparsable text giving 0.
        /// Unless UpdateValue is running, an amount equal to currentAmount returns without touching
        /// the display.
        /// </summary>
        public override void SetValue(Object val)
        {
            try
            {
                if (!Double.TryParse(val.ToString(), out amount))
                    amount = 0.0;
            }
            catch (System.Exception)
            {
                // A null value throws in ToString and ends here with amount 0.
                amount = 0.0;
                if (TableName.Length == 0 || ColumnName.Length == 0)
                    dollarStr = "????????";
            }

            if (!localChange)
                if (currentAmount == amount)
                    return;

            currentAmount = amount;
            SetDisplayValues();
        }
        /// <summary>
        /// Example: -1234.567 rounds to 1234.57, giving dollars 1234 and cents 57; dollarStr
        /// becomes "-" followed by the IntToString text for 1234, and centsStr becomes "57".
        /// </summary>
        private void SetDisplayValues()
        {
            bool isNeg = false;


            // Stores the current form language for the separator choice below and for
            // UpdateValue's comma rule.
            _currentLG = TaxApplication.taxFormLanguage;

            double temp_value;
            if (currentAmount < 0.0)
            {
                isNeg = true;
                temp_value = -currentAmount;
            }
            else
                temp_value = currentAmount;

            // Rounding to two places first keeps cents from reaching 100: 2.999 becomes 3.00, so
            // dollars is 3 and cents 0.
            temp_value = Math.Round(temp_value, 2);
            int dollars = (int)temp_value;
            // The rounding removes float noise. 1234.57 minus 1234 is slightly below 0.57, and
            // truncating it would give 56 where rounding gives 57.
            int cents = (int)Math.Round((Math.Round(temp_value - dollars, 2) * 100.0));
            dollarStr = TaxFormWinFormComponent.IntToString(dollars);
            if (isNeg)
                dollarStr = dollarStr.Insert(0, "-");

            // Non-double database values always show "00" cents, whatever the amount.
            if (noDecimalPrecision)
                centsStr = "00";
            else if (cents < 10)
                centsStr = "0" + System.Convert.ToString(cents);
            else
                centsStr = System.Convert.ToString(cents);

            // The separator is a space by default. On T1KFS forms without the no-separator flag it
            // is "." for English and "," otherwise.
            string decsep = " ";
            if (TaxFormComponent.IsT1KFS && !_t1KSNoCentSep)
                decsep = (_currentLG == TaxFormLanguage.English ? "." : ",");
            

            // Dollars-only lines replace the separator and cents with three spaces, and two
            // trailing spaces pad the right-aligned text.
            string dsp_str = dollarStr + (_dollarsOnly ? "   " : decsep + centsStr) + "  ";

            // On T1KFS forms, Line181 shows the raw GetValue text instead of the dollars-and-cents
            // layout.
            if(TaxFormComponent.IsT1KFS && ColumnName.Equals("Line181")){
                dsp_str = GetValue().ToString();
            }

            if (matrix != null)
            {
                matrix.Cells[0].StringValue = dsp_str;
                matrix.NeedsDisplay = true;
            }
            else
            {
                txtField.StringValue = dsp_str;
                txtField.NeedsDisplay = true;
            }
        }

        /// <summary>
        /// True only when a linked form name is set and the field type is not NotSupported.
        /// </summary>
        public bool IsLinked
        {
            get
            {
                return this.LinkedForm.Length > 0 && ComponentFieldType != FieldType.NotSupported;
            }
        }





        public override void SetFont(string fontFamily, bool isBold, bool isItalic)
        {
        }

        public override String ToString()
        {
            return "TaxFormInputLine";
        }

        public override String ComponentName
        {
            get { return componentName; }
            set { componentName = value; }


        }

        /// <summary>
        /// Returns the native control for this line: the matrix for non-input lines, the text field
        /// otherwise.
        /// </summary>
        public override Object WinForm
        {
            get
            {
                if (matrix != null)
                    return matrix;
                else
                    return this.txtField;
            }
        }

        public bool T1KSNoCentSep
        {
            set
            {
                _t1KSNoCentSep = value;
            }
        }

        /// <summary>
        /// Tests only the origin corner, in unscaled form coordinates, against the box from pt1 to
        /// pt2.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            return origin.X >= pt1.X && origin.X <= pt2.X && origin.Y >= pt1.Y && origin.Y <= pt2.Y;
        }

        /// <summary>
        /// Tests a point against the whole line rectangle scaled by the last stored scale. For
        /// example, origin (100, 50), width 60 and scale 2 cover x from 200 to 320.
        /// </summary>
        public bool Within(double x, double y)
        {
            return x >= origin.X * this.xScale && x <= (origin.X + size.Width) * this.xScale &&
                y >= origin.Y * this.yScale && y <= (origin.Y + size.Height) * this.yScale;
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
        /// Moves only the stored origin; the control follows on the next Draw.
        /// </summary>
        public override void PlusX(float dlt)
        {
            origin = new STPointF(origin.X + dlt, origin.Y);
        }

        public override void MinusX(float dlt)
        {
            origin = new STPointF(origin.X - dlt, origin.Y);
        }

        public override void PlusY(float dlt)
        {
            origin = new STPointF(origin.X, origin.Y + dlt);
        }

        public override void MinusY(float dlt)
        {
            origin = new STPointF(origin.X, origin.Y - dlt);
        }

        /// <summary>
        /// Skips lines whose language differs from the one being drawn, unless they are bilingual.
        /// Form Y grows downwards, so it is flipped against WorldHeight to get the bottom-up view
        /// coordinates.
        /// </summary>
        public override void Draw(TaxFormDrawContext ctx)
        {
            if(FormLanguage != TaxFormLanguage.Bilingual && FormLanguage != ctx.drawLg)
                return;

            TaxFormMacDrawContext drC = (TaxFormMacDrawContext)ctx;
            CGPoint pt = new CGPoint(origin.X * ctx.xScale, (drC.WorldHeight - origin.Y - size.Height) * ctx.yScale);
            CGRect rect = new CGRect(pt.X, pt.Y, size.Width * ctx.xScale, size.Height * ctx.xScale);

            xScale = ctx.xScale;
            yScale = ctx.yScale;

            NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold, 2, (defaultSize * ctx.xScale * 1.4f));

            // The control is placed 10 units left of and 3 units below the filled rectangle; on
            // T1KFS forms, Line181 moves 40 units right instead.
            pt = new CGPoint((origin.X - 10.0f) * ctx.xScale, (drC.WorldHeight - origin.Y - size.Height - 3.0f) * ctx.yScale);
            if (TaxFormComponent.IsT1KFS && ColumnName.Equals("Line181"))
                pt = new CGPoint((origin.X + 40.0f) * ctx.xScale, (drC.WorldHeight - origin.Y - size.Height - 3.0f) * ctx.yScale);

            // Input lines paint the input colour behind the field and draw blue text.
            if (IsInput)
            {
                txtField.Font = font;
                txtField.TextColor = NSColor.Blue;
                drC.context.SetFillColor(TaxFormMacDrawContext._inputColor);
                drC.context.FillRect(rect);
                txtField.SetFrameOrigin(pt);
                txtField.SetFrameSize(new CGSize(size.Width * ctx.xScale, size.Height * 1.3f * ctx.yScale));
            }
            else
            {
                var cell = matrix.Cells [0] as NSTextFieldCell;
                cell.Font = font;
                matrix.SetFrameOrigin(pt);
                matrix.SetFrameSize(new CGSize(size.Width * ctx.xScale, size.Height * 1.3f * ctx.yScale));

                matrix.CellSize = new CGSize(size.Width * ctx.xScale, size.Height * 1.3f * ctx.yScale);

                // For non-input lines whose strings read "0" and "00", the text is light: light
                // green when linked, grey otherwise. Other amounts use dark green or black.
                if (dollarStr.Equals("0") && centsStr.Equals("00"))
                {
                    if (ComponentFieldType == FieldType.Linked)
                        cell.TextColor = TaxFormMacDrawContext.LightGreen;
                    else
                        cell.TextColor = NSColor.Gray;
                }
                else
                {
                    if (ComponentFieldType == FieldType.Linked)
                        cell.TextColor = TaxFormMacDrawContext.DarkGreen;
                    else
                        cell.TextColor = NSColor.Black;
                }
                
            }
        }

        /// <summary>
        /// Applies right-aligned black Arial at 1.4 times the scaled default size, regular on T1KFS
        /// forms and bold elsewhere.
        /// </summary>
        void AddTextAttributes (TaxFormMacDrawContext drwCtx, NSMutableAttributedString attrs, NSRange range)
        {
            var traitmask = TaxFormComponent.IsT1KFS ? NSFontTraitMask.Unbold : NSFontTraitMask.Bold;
            NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", traitmask, 2, (defaultSize * drwCtx.xScale * 1.4f));

            var style = new NSMutableParagraphStyle ();
            style.SetParagraphStyle (NSParagraphStyle.DefaultParagraphStyle);

            style.Alignment = NSTextAlignment.Right;

            attrs.AddAttribute (NSStringAttributeKey.Font, font, range);
            attrs.AddAttribute (NSStringAttributeKey.ForegroundColor, NSColor.Black, range);
            attrs.AddAttribute (NSStringAttributeKey.ParagraphStyle, style, range);
        }

        /// <summary>
        /// Draws the control's current text straight into the print context; a line whose strings
        /// read "0" and "00" prints nothing.
        /// </summary>
        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if(FormLanguage != TaxFormLanguage.Bilingual && FormLanguage != ctx.drawLg)
                return;

            if (dollarStr.Trim().Equals("0") && centsStr.Trim().Equals("00"))
                return;

            TaxFormMacDrawContext drC = (TaxFormMacDrawContext)ctx;
            CGPoint pt = new CGPoint((origin.X - 12.0f) * ctx.xScale, ((drC.WorldHeight - origin.Y - size.Height - 3.0f) * ctx.yScale));
			if(TaxFormComponent.IsT1KFS && ColumnName.Equals("Line181")) {
				pt = new CGPoint((origin.X + 40.0f) * ctx.xScale, ((drC.WorldHeight - origin.Y - size.Height - 3.0f) * ctx.yScale));
			}
				
            // Dollars-only lines shift 12 units further left.
            float center_shift = 0.0f;
            if (_dollarsOnly)
                center_shift = 12.0f;

            CGRect rect = new CGRect(pt.X - center_shift, pt.Y, size.Width * ctx.xScale, size.Height * 1.3f * ctx.yScale);

            xScale = ctx.xScale;
            yScale = ctx.yScale;

            // Prints exactly the text SetDisplayValues last put into the control.
            string str = matrix != null ? matrix.Cells [0].StringValue : txtField.StringValue;

            var attrStr = new NSMutableAttributedString (str);

            var tmpRange = new NSRange (0, str.Length);
            AddTextAttributes (drC, attrStr, tmpRange);

            attrStr.DrawString (rect);

            attrStr.Dispose();
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }

        /// <summary>
        /// Copies only placement and database binding, then runs InitComp so the copy builds its
        /// own control and reloads its amount.
        /// </summary>
        public override TaxFormComponent Clone()
        {
            TaxFormInputLine tfIL = new TaxFormInputLine {
                origin = new STPointF(origin.X, origin.Y),
                size = new STSize(size.Width, size.Height),
                midle = this.midle,
                TableName = this.TableName,
                ColumnName = this.ColumnName,
                ComponentFieldType = this.ComponentFieldType
            };

            tfIL.InitComp(origin);

            return tfIL;
        }

        public override bool GotFocus
        {
            get
            {
                return false;
            }
        }

        public override bool SupportsTab
        {
            get
            {
                return true;
            }
        }

        protected override STPoint StartPoint
        {
            get { return new STPoint((int)origin.X, (int)origin.Y); }
        }

        /// <summary>
        /// Accepts a typed character for an amount: digits, control keys, one '.' and, when
        /// negatives are allowed, one '-'. With "12.5" typed so far, '.' is refused and '3'
        /// accepted.
        /// </summary>
        private bool IsAmount(string val, char cc)
        {
            if (!(Char.IsDigit(cc) || Char.IsControl(cc)))
                if (!cc.Equals('.') || val.IndexOf(".") != -1)
                {
                    if (canBeNegative && cc.Equals('-') && val.IndexOf("-") == -1)
                        return true;
                    return false;
                }
            return true;
        }


    }


}
