/*
 * Binds one tax-engine cell (TableName, ColumnName, Row) to an AppKit text field placed on a form
 * page, and handles its editing, screen drawing and printing. InitComp builds the native field,
 * loads the cell's current value and derives input flags such as digitsOnly and _isDouble from
 * FunctionName. Those flags drive both how user edits are checked in UpdateValues and how engine
 * values are shown. When an editable field finishes editing, UpdateValues normalizes the text,
 * stores it through the base SetValue, then redisplays the engine's value through this class's
 * SetValue. Draw and PrePrint position and style the field and blank out zero values, while Print
 * renders the text straight into the drawing context.
 */
using System;
using System.Globalization;

using ZenleRex.TaxEngine;

using CoreGraphics;

using Foundation;
using AppKit;

namespace ZenleRex.Graphics
{
    public class TaxFormText : TaxFormBaseText
	{
		/// <summary>
		/// Native field created in InitComp and exposed through WinForm; it holds the displayed
		/// text that Draw, Print and UpdateValues read.
		/// </summary>
		CustomTextField txtField;

		/// <summary>
		/// True while the editable field has focus; SetValue ignores engine updates during that
		/// time so typed text is not overwritten.
		/// </summary>
		private bool _isEditing;

		public TaxFormText()
		{
			justification = 0;
			isItalic = false;
			isBold = false;
			_valLanguage = 0;
			_isLanguageAware = false;
			_isEditing = false;
			internalChgn = false;
		}

		public TaxFormText(STPoint p1, STPoint p2, string name, bool isQC):base()
		{
			justification = 0;
			isItalic = false;
			isBold = false;
			_valLanguage = 0;
			internalChgn = false;
            _isEditing = false;
            _isLanguageAware = false;
			
			origin = p1;

			// Starts from the shared default size, which PlusHeight changes; QC fields use a fixed
			// size of 9.
			size = TaxFormBaseText.defaultSize;

			if(isQC)
			{
				size = 9;
			}

			// Width is the horizontal distance between the two points in either order, and height
			// equals the font size.
			width = Math.Abs(p2.X - p1.X);
			height = size;
			
			
            InitComp();
		}

		protected override void InitComp()
		{
			digitsOnly				= false;
			_isDouble				= false;
			_isDollar				= false;
			_isEditing				= false;
			_insideCtrl				= false;
			digitsOnlyShowZero	= _isDoubleShowZero	= _isDouble2	= false;

			// The frame starts 5 units left of origin; Draw and PrePrint later reset position and
			// size to scaled values.
			CGRect rect = new CGRect((origin.X - 5), origin.Y, width, height);
			

			NSFont f = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Unbold, 2, TaxFormBaseText.defaultSize);
			txtField = new CustomTextField(rect);
			txtField.TextColor = NSColor.Green;
			txtField.DrawsBackground = false;
			txtField.Font = f;
			
			txtField.Bordered = false;
			
			txtField.Alignment = NSTextAlignment.Left;
			// Justification is read as bits only here: both low bits set (3) centers the text, bit
			// 4 right-aligns it, anything else stays left.
			if ((justification & 3) == 3)
			{
				txtField.Alignment = NSTextAlignment.Center;
			}
			else if ((justification & 4) == 4)
			{
				txtField.Alignment = NSTextAlignment.Right;
			}

			// Only input fields get edit handlers: EditingEnded commits through UpdateValues, and
			// the focus events maintain _isEditing.
			txtField.Editable = IsInput;
			
			if(txtField.Editable)
			{
				txtField.TextColor = NSColor.Blue;  // input
				txtField.EditingEnded += delegate(object sender, EventArgs e) {
					UpdateValues();					
				};
				
				txtField.ProcessGotFocus += delegate
				{
					_isEditing = true;
				};
				
				txtField.ProcessLostFocus += delegate
				{
					_isEditing = false;
				};
				
			}

			// Without an engine, the field stays empty and every numeric flag stays false.
			if (CurrentTaxEngineMgr != null)
			{
				object val = CurrentTaxEngineMgr.GetData(TableName, ColumnName, Row);
				
				if(FunctionName.Equals("Date"))
				{
					// Engine dates are 8 digits and are shown as YYYY/MM/DD; other lengths leave
					// the new field empty.
					string strVal = val.ToString();
					digitsOnly = true;
					if(strVal.Length == 8)
					{
						txtField.StringValue = strVal.Substring(0,4)+"/"+strVal.Substring(4,2)+"/"+strVal.Substring(6,2);
					}
				}
				else
				{
					txtField.StringValue = val.ToString();
				}

                
				
				// FunctionName picks the numeric mode. DBL and CLS are decimals, DBL2 is a decimal
				// that shows zero, NUM2 is a decimal trimmed of trailing zeros, NUM3 is a whole
				// number that shows zero, and DOL is dollars. Other names ask the engine whether
				// the column is numeric.
				if (FunctionName.Equals("NUM"))
				{
					digitsOnly = true;
				}
				else if(FunctionName.Equals("NUM2"))
				{
					_isDouble2 = true;
					digitsOnly = true;
				}
				else if (FunctionName.Equals("NUM3"))
				{
					digitsOnlyShowZero = true;
					digitsOnly = true;
				}
				else if (FunctionName.Equals("DBL") || FunctionName.Equals("CLS"))
				{
					_isDouble = true;
					digitsOnly = true;
				}
                else if (FunctionName.Equals("DOL"))
                {
                    _isDollar = true;
                    digitsOnly = true;
                }
				else if (FunctionName.Equals("DBL2"))
				{
					_isDouble = true;
					digitsOnly = true;
					_isDoubleShowZero = true;
				}
				else
				{
					digitsOnly = CurrentTaxEngineMgr.IsNumeric(TableName, ColumnName);
				}
			}
		}
		
		public override string ToString()
		{
			return "TaxFormText";
		}

		public override void Dispose()
		{
			if (txtField != null)
				txtField.Dispose();
		}

		public override object WinForm
		{
            get
            {
                return txtField;
            }
		}

		public int Justification
		{
			get
			{
				return justification;
			}
			set
			{
				justification = value;
			}
		}

        public override void PlusWidth()
        {
            width += 1;
        }

        public override void MinusWidth()
        {
            width -= 1;
        }

        public override void PlusHeight()
        {
            // Growing a field also raises the shared default size, so text components created
            // afterwards start at the new size.
            size += 1;
            height += 1;
            TaxFormBaseText.defaultSize = size;
        }

        public override void MinusHeight()
        {
            size -= 1;
            height -= 1;
        }

        public override void PlusX(float dlt)
        {
            // Offsets are truncated to whole units, so a delta of 0.9 does not move the field.
            origin = new STPoint(origin.X + (int)dlt, origin.Y);
        }

        public override void MinusX(float dlt)
        {
            origin = new STPoint(origin.X - (int)dlt, origin.Y);
        }

        public override void PlusY(float dlt)
        {
            origin = new STPoint(origin.X, origin.Y + (int)dlt);
        }

        public override void MinusY(float dlt)
        {
            origin = new STPoint(origin.X, origin.Y - (int)dlt);
        }
		
		public override TaxFormComponent Clone()
		{
		    // Copies layout and data binding, then InitComp builds a fresh native field and
		    // reloads the value from the engine rather than copying the text.
		    TaxFormText rv = new TaxFormText();

		    rv.isBold					= isBold;
		    rv.isItalic				= isItalic;
		    rv.fontFamilyName			= fontFamilyName;
		    rv.origin					= new STPoint(origin.X, origin.Y);
		    rv.width					= width;
		    rv.height					= height;
		    rv.size						= size;
		    rv.TableName				= TableName;
		    rv.ColumnName				= ColumnName;
		    rv.RowId					= RowId;
		    rv.ComponentFieldType		= ComponentFieldType;
		    
		    rv.InitComp();

		    return rv;
		}
		
		public override void Draw(TaxFormDrawContext ctx)
		{
            // Fields tagged for one language are skipped when the other language is being drawn.
            if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
            {
                return;
            }

            TaxFormMacDrawContext mx = (TaxFormMacDrawContext)ctx;
            // On-screen drawing is skipped while printing; PrePrint and Print produce that output
            // instead.
            if (mx.IsPrinting)
			{
				return;
			}

            // Form Y grows downward and Cocoa's grows upward, so Y is flipped against WorldHeight
            // with a 7-unit shift before scaling. The box is 2 units narrower and 11 taller than
            // the field.
            CGPoint p = new CGPoint(origin.X * ctx.xScale, (mx.WorldHeight - origin.Y - this.height - 7) * ctx.yScale);
            CGRect Win32RetangleRect = new CGRect( p.X, p.Y, (width - 2) * ctx.xScale, (height + 11) * ctx.yScale);

			CGSize sz = new CGSize((width - 2) * ctx.xScale, (height + 11) * ctx.yScale);

            txtField.SetFrameOrigin(p);
            txtField.SetFrameSize(sz);
			
			if (IsInput && !mx.IsPrinting)
			{
				// Font size is size times xScale times 1.35; for example, size 10 at scale 1 gives
				// 13.5 points.
				NSFont f = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold , 2, (float)(this.size * ctx.xScale * 1.35f));
				txtField.Font = f;
                
                txtField.TextColor = NSColor.Blue;
                mx.context.SetFillColor(TaxFormMacDrawContext._inputColor);
			}
			else
			{
				// used for the label and for a static string.
				
				NSFont f = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Unbold , 2, (float)(this.size * ctx.xScale * 1.35f));
				txtField.Font = f;
				
                if (NSGraphicsContext.CurrentContext.IsDrawingToScreen)
                {
                    txtField.TextColor = TaxFormMacDrawContext.DarkGreen;
                }
                else
                {
                    txtField.TextColor = NSColor.Black;
                }
                mx.context.SetFillColor(TaxComponentWinCollection.WHITE_cl);
                
			}

            // Paints the box in the fill colour chosen above: the input colour for editable
            // fields, white otherwise.
            mx.context.FillRect(Win32RetangleRect);

			// Clean up Zeros values which are not shown
			if (!digitsOnlyShowZero && !_isDoubleShowZero)
			{
				// Unless the mode shows zero, numeric or plain fields holding exactly "0" or "0.0"
				// are blanked; this changes the field's stored text, not just what is drawn.
				if (_isDouble  || FunctionName.Length == 0 || digitsOnly)  
				{
					if( txtField.StringValue.Equals("0") || txtField.StringValue.Equals("0.0"))
					{
						txtField.StringValue = "";
					}
				}
			}

			// DBL2 text like ".50" gains a leading zero and reads "0.50".
			if (_isDoubleShowZero && txtField.StringValue.StartsWith("."))
			{
				txtField.StringValue = "0"+txtField.StringValue;
			}
            
		}

        /// <summary>
        /// Styles a print range with Arial, bold only when PrtBold is true, sized at 1.4 times the
        /// scaled size, coloured by FormColor, with natural alignment.
        /// </summary>
        internal void AddTextAttributes(TaxFormMacDrawContext drwCtx, NSMutableAttributedString attrs, NSRange range)
        {
            // Add Arial Attribute 
            NSFont f = NSFontManager.SharedFontManager.FontWithFamily("Arial", PrtBold ? NSFontTraitMask.Bold : NSFontTraitMask.Unbold, 2, (float)(this.size * drwCtx.xScale * 1.4f));
            

            NSMutableParagraphStyle parStyle = new NSMutableParagraphStyle();
            parStyle.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
            parStyle.Alignment = NSTextAlignment.Natural;
            
            attrs.AddAttribute(NSStringAttributeKey.Font, f, range);
            attrs.AddAttribute(NSStringAttributeKey.ForegroundColor, drwCtx.GetColor(FormColor), range);
            attrs.AddAttribute(NSStringAttributeKey.ParagraphStyle, parStyle, range);
        }

		public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
		{
            if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
            {
                return;
            }

			TaxFormMacDrawContext mx = (TaxFormMacDrawContext)ctx;
			// Without a graphics context there is nothing to draw into.
			if (mx.context == null) return;
            
            NSMutableAttributedString str = new NSMutableAttributedString( txtField.StringValue);
            NSRange range = new NSRange(0, txtField.StringValue.Length);
            AddTextAttributes(mx, str, range);

            // Text starts 1 unit right of origin, and its baseline sits 1.5 font sizes below
            // origin in flipped coordinates.
            str.DrawString(new CGPoint((origin.X + 1) * ctx.xScale, (mx.WorldHeight - origin.Y - (size * 1.5f)) * ctx.yScale));

            str.Dispose();
		}

		/// <summary>
		/// Prepares the native field for print output: full width, 12 extra units of height, black
		/// text on a white box, then the same zero cleanup as Draw.
		/// </summary>
		public override void PrePrint(TaxFormDrawContext ctx)
		{
            if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
            {
                return;
            }

			TaxFormMacDrawContext mx = (TaxFormMacDrawContext)ctx;

            CGPoint p = new CGPoint(origin.X * ctx.xScale, (mx.WorldHeight - origin.Y - this.height - 7) * ctx.yScale);
            CGRect Win32RetangleRect = new CGRect( p.X, p.Y, width * ctx.xScale, (height + 12) * ctx.yScale);

            CGSize sz = new CGSize(width * ctx.xScale, (height + 12) * ctx.yScale);

            txtField.SetFrameOrigin(p);
            txtField.SetFrameSize(sz);  
			
			NSFont f = NSFontManager.SharedFontManager.FontWithFamily("Arial", PrtBold ? NSFontTraitMask.Bold : NSFontTraitMask.Unbold, 2, (float)(this.size * ctx.xScale * 1.4f));
			txtField.Font = f;
            
            txtField.TextColor = NSColor.Black;

            mx.context.SetFillColor(TaxComponentWinCollection.WHITE_cl);
            mx.context.FillRect(Win32RetangleRect);

			// Clean up Zeros values which are not shown
			if (!digitsOnlyShowZero && !_isDoubleShowZero)
			{
				if (_isDouble  || FunctionName.Length == 0 || digitsOnly)  
				{
					if( txtField.StringValue.Equals("0") || txtField.StringValue.Equals("0.0"))
					{
						txtField.StringValue = "";
					}
				}
			}

			if (_isDoubleShowZero && txtField.StringValue.StartsWith("."))
			{
				txtField.StringValue = "0"+txtField.StringValue;
			}
		}

	
		public override void PrintToPdf(TaxFormDrawContext ctx, int xoff, int yoff) 
		{           
        }		

		public override void SetFont(string fontFamily, bool isBold, bool isItalic)
		{
			this.isBold = isBold;
			this.isItalic = isItalic;
		}

		private void UpdateValues()
		{
		    // Guards against re-entry, since the SetValue call at the end rewrites the field text
		    // while this method runs.
		    if(_insideCtrl)
				return;

			_insideCtrl = true;

		    if(FunctionName.Equals("Date"))
			{
				try
				{
					// Only a full YYYY/MM/DD entry is stored, as 8 digits. Int32.Parse throws on
					// non-digits, and the empty catch then stores nothing. Any other length stores
					// an empty value.
					if (txtField.StringValue.Length == 10)
					{
						string tmpVal = txtField.StringValue;
						tmpVal = tmpVal.Replace("/", "");
						Int32.Parse(tmpVal);						
						base.SetValue(tmpVal);
					}
					else
					{
						base.SetValue("");
					}
				}
				catch (Exception )
				{
				}
			}
			else
			{
				if(_isDouble || _isDollar || _isDouble2)
				{
					try
					{
                        double tmpVal = 0;
                        // AllowDecimalPoint alone rejects signs, spaces and group separators, so
                        // "-5" or "1,000" becomes "0.0".
                        if (!Double.TryParse(txtField.StringValue, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out tmpVal))
                            throw new FormatException();

						// NUM2 strips trailing zeros and then a bare point: "12.500" becomes
						// "12.5", and "12.00" becomes "12".
						if (_isDouble2 && txtField.StringValue.Contains("."))
						{
							txtField.StringValue = txtField.StringValue.TrimEnd(new char[1]{'0'});
							txtField.StringValue = txtField.StringValue.TrimEnd(new char[1]{'.'});							
						}

					}
					catch (Exception )
					{
						txtField.StringValue = "0.0";
					}
				}
				else if(digitsOnly)
				{
					try
					{
						// Percent signs are dropped first. When the rest is not a whole number, it
						// is cut at the first period ("12.7" becomes "12") or replaced by "0".
						txtField.StringValue = txtField.StringValue.Replace("%", "").Trim();
						long tmpVal = 0;
						if (!long.TryParse(txtField.StringValue, out tmpVal))
							throw new FormatException();
					}
					catch (Exception )
					{

						//Check to See if there is a period
						if (txtField.StringValue.IndexOf(".") != -1)
						{
							txtField.StringValue = txtField.StringValue.Substring(0, txtField.StringValue.IndexOf("."));
						}
						else
						{
							txtField.StringValue = "0";
						}
					}
				}

				base.SetValue(txtField.StringValue);
			}
		    
		    // Reads the stored value back and reformats it through SetValue, so the display
		    // matches what the engine holds.
		    SetValue(GetValue());
		    
		    _insideCtrl = false;
		}
		
		/// <summary>
		/// Mod 10 check on the decimal digits of val, where the last digit is the check digit. The
		/// other digits are multiplied alternately by 2 and 1, starting next to it, and all digits
		/// of the products are summed; the check digit must equal (10 - sum mod 10) mod 10.
		/// Example: 18 gives product "2", sum 2 and expected digit 8, so it returns true.
		/// </summary>
		public static bool CheckMod10(int val)
		{
		    int a, i, FinalNum;
		    string strVal = Convert.ToString(val);
		    FinalNum = strVal.Length;
		    int[] valArray = new int[FinalNum];
		    int[] mulArray = new int[FinalNum];
		    int[] resArray = new int[FinalNum];

		    for(i=0;i<FinalNum;i++)
		    {
		        valArray[i] = Convert.ToInt32(strVal.Substring(i,1));
		    }
		    i = FinalNum - 1;
		    a = 0;

		    for(; i >= 0; i--)
		    {
		        // Weights run 1, 2, 1, 2 from the rightmost digit leftward; the rightmost is then
		        // set to 0 because it is the check digit.
		        mulArray[i] = a++ % 2 + 1;
		    }
		    mulArray[FinalNum - 1] = 0;
		    for(i=0;i<FinalNum-1;i++)
		    {
		        resArray[i] = valArray[i] * mulArray[i];
		    }

		    string strOut = "";
		    // Products are joined as text so that a product like 14 adds its digits 1 and 4
		    // separately.
		    for(i=0;i<FinalNum-1;i++)
		    {
		        strOut = strOut + Convert.ToString(resArray[i]);
		    }

		    int[] tmpArray = new int[strOut.Length];
		    for(i=0;i<strOut.Length;i++)
		    {
		        tmpArray[i] = Convert.ToInt32(strOut.Substring(i,1));
		    }

		    int sum = 0;
		    for(i=0;i<strOut.Length;i++)
		    {
		        sum = sum + tmpArray[i];
		    }
		    // A sum that is a multiple of 10 expects check digit 0.
		    int rem = 10 - ((sum % 10) == 0 ? 10 : (sum % 10));
	
		    return (rem == valArray[FinalNum - 1]);
		}

        public override void SetValue(Object val)
		{
			// internalChgn blocks nested calls while the field text is being set. The finally
			// clause always clears it, and an exception leaves the field text unchanged.
			if (internalChgn)
				return;

			// Engine updates are ignored while the user has focus in the field.
			if (_isEditing)
				return;

			try
			{
				internalChgn = true;

				string newVal ="";

                if (FunctionName.Length != 0)
				{
					switch (FunctionName)
					{
                        case "Date1":
                        case "Date2":
                        case "PostalCode":
                        case "MonthDay1":
                        case "MonthDay2":
                        case "ProvTerr":
                            // newVal stays empty for these functions, so after SetInfo the field
                            // is cleared.
                            SetInfo(val);
                            break;

                        case "Date":
                            if(val.ToString().Length == 8)
                                newVal = val.ToString().Substring(0,4)+"/"+val.ToString().Substring(4,2)+"/"+val.ToString().Substring(6,2);
                            else
                                newVal = "";
                            break;

                        case "CCODE":
                            // Zero on an input field shows blank; otherwise the code is
                            // left-padded to 3 characters, so 7 becomes "007".
                            if (IsInput && (val.ToString().Equals("0") || val.ToString().Equals("0.0")) )
                            {
                                newVal = "";
                            }
                            else
                            {
                                string tmpVal = val.ToString();
                                while (tmpVal.Length < 3)
                                    tmpVal = "0" + tmpVal;
                                newVal = tmpVal;
                            }
                            break;
						
						case "NUM":
							long num = 0;
                            // NUM hides zero and unparsable values, while NUM3 below still shows
                            // zero.
                            if (long.TryParse(val.ToString(), out num) && num != 0)
                                newVal = val.ToString();
                            else
                                newVal = "";
							break;
		
						case "NUM3":
							long num3 = 0;
							if (long.TryParse(val.ToString(), out num3))
								newVal = val.ToString();
							else
								newVal = "";
							break;
		
                        case "DOL":
						case "DBL":
							double doub = 0;
							if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub))
							{
								// Values within 0.00001 of zero show blank. Others get two
								// decimals with no leading zero, so 0.5 gives ".50" and 1234.5
								// gives "1234.50".
								if(doub > 0.00001 || doub < -0.00001)
									newVal = string.Format(CultureInfo.InvariantCulture, "{0:#.00}", doub);
								else
									newVal = "";
							}
							else
								newVal = "";
							break;
		
						case "DBL2":
							double doub2 = 0;
							if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub2))
								newVal = string.Format(CultureInfo.InvariantCulture, "{0:#.00}", doub2);
							else
								newVal = "";
							//Add leading 0 to decimal value if it exists
							if (newVal.StartsWith("."))
								newVal = "0" + newVal;
							break;
		
						case "CLS":
							double doub3 = 0;
							if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub3))
							{
								if(doub3 != 0)
								{
									// Whole values drop the decimal: 3.0 formats as "3.0" and is
									// replaced by "3", while 2.5 stays "2.5".
									newVal = string.Format(CultureInfo.InvariantCulture, "{0:#.0}", doub3);
									if (newVal.Contains(".0"))
										newVal = Convert.ToString((int)doub3);
								}
								else
									newVal = "";
							}
							else
								newVal = "";
							break;
						
						default:
							// Input fields show zero as blank, while display-only fields keep it.
							if (IsInput && (val.ToString().Equals("0") || val.ToString().Equals("0.0")))
							{
								newVal = "";
							}
							else
							{
								newVal = val.ToString();
							}
							break;
					}
				}
				else
				{
					if (IsInput && (val.ToString().Equals("0") || val.ToString().Equals("0.0")))
					{
						newVal = "";
					}
					else
					{
						newVal = val.ToString();
					}
				}

				txtField.StringValue = newVal;
				return;
			}
			catch (Exception )
			{
            }
            finally
            {
                internalChgn = false;
            }
		}
        
		void SetInfo(Object val)
        {
        }

					
		/// <summary>
		/// Checks whether typing character cc at index pos of a YYYY/MM/DD entry keeps it
		/// plausible: years begin 19 or 20, months begin 0 or 1, and days begin 0 to 3. The slash
		/// positions 4 and 7, and any other index, pass unchecked. lp is pos only when a character
		/// already sits at that index, otherwise -1.
		/// </summary>
		internal static bool IsValidDate(string txtIn, int pos, char cc)
		{
		    char[] cArr = txtIn.ToCharArray();

		    int lp = -1;
		    if (cArr.Length > pos)
			    lp = pos;

		    switch (pos)
		    {
				// The year must begin 19 or 20.
				case 0:
					if(cArr.Length == 0 && cc != '1' && cc != '2')
						return false;
					else if (cArr.Length > 1)
					{
						if ( (cArr[1] == '9' && cc != '1') || ( cArr[1] == '0' && cc != '2'))
							return false;
					}
					break;
		        case 1:
					if(cArr[0] == '1' && cc != '9' || cArr[0] == '2' && cc != '0')
						return false;
					break;
				case 2:
					if(cArr[1] == '0' && cc > '9')
						return false;
					break;
				case 3:
					if(cArr[2] == '0' && cc > '9')
						return false;
					break;

				case 5:
					if(cc != '1' && cc != '0')
						return false;
					else
					{
						// A month tens digit of 1 is refused when the character currently at this
						// index is above '2'.
						if(lp > 0 && cc =='1' && cArr[lp] > '2')
							return false;
					}
					break;
				case 6:
					if(cArr[5] == '1' && cc > '2')
						return false;
					break;
				case 8:
					if(cc > '3')
						return false;
					else
					{
						// A day tens digit of 3 is refused when the character currently at this
						// index is above '1'.
						if(cc == '3' && lp > 0 && cArr[lp] > '1')
							return false;
					}
					break;
				case 9:
					if(cArr[8] == '3' && cc > '1')
						return false;
					break;
			}
			return true;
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
            get { return origin; }
        }
    }

}
