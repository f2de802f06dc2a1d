/*
 * Formats tax-engine values for a printed form field and writes the result into the inherited
 * native text field. The field follows one of four options: text, check, integer or decimal. The
 * constructor picks the option and right-justifies numeric ones, and Read restores the option and
 * fixes the font size at 18. SetValue first asks CanSet, then reshapes the raw value by option and
 * by the inherited FunctionName, TableName and ColumnName, so those must be set before values
 * arrive.
 */
using System;

using CoreGraphics;
using AppKit;
using Foundation;

using System.Globalization;

using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
    public class TaxFormTPFText : TaxFormText
	{

		public const int TEXT					= 1;
		public const int CHECK					= 2;
		public const int INTEGER				= 3;
		public const int DOUBLE				= 4;

		/// <summary>
		/// Defaults to TEXT (1) when the parameterless constructor is used; Write and Read persist
		/// it under the key "Option".
		/// </summary>
		private int		_option		= 1;

		public TaxFormTPFText()
		{
		}
		
		public TaxFormTPFText(STPoint p1, STPoint p2, int option):base(p1, p2, "", false)
		{
			_option = option;
			// Justification value 4 selects right alignment in the base field setup.
			if (_option == INTEGER || _option == DOUBLE)
			{
				Justification = 4;
			}
		}

		public int TPFOption
		{
			get
			{
				return _option;
			}
			set
			{
			    _option = value;
			}
		}

        protected override bool PrtBold
        {
            get
            {
                return false;
            }
        }

		public override string ToString()
		{
			return "TaxFormTPFText";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			base.Write(outFile);
			outFile.Write("Option", _option);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			base.Read(inFile);
			_option = inFile.ReadInt("Option");
            
            // Every component loaded this way gets size 18, regardless of what base.Read left in
            // size.
            size = 18;
            
		}

        protected override int PRT_X_OFF
        {
            get
            {
                // Numeric output, including TEXT fields using the DBL function, is shifted 5 units
                // right when printed.
                if (_option == INTEGER || _option == DOUBLE || (_option == TEXT && FunctionName.Equals("DBL")))
                    return 5;
                return 0;
            }
        }

        protected override int PRT_Y_OFF
        {
            get { return (-3); }
        }

		private bool CanSet(string tableName)
		{
			// Fields of table TP_I are left untouched while the engine's TP_I Line21 value is 0.
			if(tableName == "TP_I" && CurrentTaxEngineMgr.GetInt("TP_I", "Line21") == 0)
				return false;

			return true;
		}

        public override void SetValue(Object val)
		{		
			double doub = 0;
			string newVal = "";

			if (!CanSet(TableName))
				return;

			switch (_option)	
			{
				case TEXT:
					newVal = val.ToString().ToUpper();
					if (FunctionName.Equals("Date") && newVal.Length == 8)
					{
						string tmpVal = newVal;
						tmpVal = tmpVal.Substring(0, 4) + " " + tmpVal.Substring(4, 2) + " " + tmpVal.Substring(6, 2);
					
						// The spaced form is 10 characters, and only its last maxLength characters
						// are kept; YYYYMMDD becomes "YYYY MM DD".
						newVal = tmpVal.Substring(tmpVal.Length - maxLength);
						break;
					}
					else if (FunctionName.Equals("SIN") && newVal.Length == 9 )
					{
						string tmpVal = newVal;
						// Example: "123456789" becomes "123 456 789"; Phone below turns
						// "0123456789" into "012-345-6789".
						newVal = tmpVal.Substring(0, 3) + " " + tmpVal.Substring(3, 3) + " " + tmpVal.Substring(6, 3);
						break;
					}
					else if (FunctionName.Equals("Phone") && newVal.Length == 10)
					{
						string tmpVal = newVal;
						newVal = tmpVal.Substring(0, 3) + "-" + tmpVal.Substring(3, 3) + "-" + tmpVal.Substring(6, 4);
						break;
					}
					else if (FunctionName.Equals("DBL"))
					{
						if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub))
						{
							// Magnitudes below 0.01 print nothing, and unparsable input also
							// leaves the field empty.
							if(Math.Abs(doub) >= 0.01)
								newVal = TaxFormWinFormComponent.DblToStringQCKey(doub);
						}
						Justification = 4;
						break;
					}
					else
					{
						string tmpVal = newVal;
                        if(tmpVal.Length > maxLength)
                        {
                            // Over-long text is trimmed and cut to maxLength. Text longer than 10
                            // characters that comes within 3 of maxLength switches the font size
                            // to 16.
                            newVal = tmpVal.Trim().Substring(0, Math.Min(tmpVal.Trim().Length, maxLength));
                        }
                        if(tmpVal.Length >10 && tmpVal.Length > (maxLength-3) )
                        {
                            size = 16;
                        }
					}
					
				break;
				case CHECK:
					if (TableName.Equals("TP_SD"))
					{
						if (ColumnName.Equals("Line12") || ColumnName.Equals("Line13") || ColumnName.Equals("Line40"))
						{
							// For these three TP_SD lines, yes prints "O" and no prints "N"; any
							// other value falls through to the generic rule, where yes prints "X"
							// and anything else prints nothing.
							if(val.Equals("Yes") || val.Equals("Y"))
							{
								newVal = "O";
								break;
							}
							else if(val.Equals("No") || val.Equals("N") )
							{
								newVal = "N";
								break;
							}
						}
					}
					if(val.Equals("Yes") || val.Equals("Y"))
					{
						newVal = "X";
						break;
					}

					break;
				case INTEGER:
					// The value is truncated toward zero before formatting, so 0.9 prints nothing
					// and 12.7 prints as 12, with any ",00" suffix removed.
					if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub) && Math.Abs((int) doub) >= 1)
						newVal = TaxFormWinFormComponent.DblToStringQCKey((int) doub).Replace(",00", "");

					break;
				case DOUBLE:
					// For married filers, TP_D Line51 always prints, showing "0,00" when the value
					// is zero, below 0.01 or unparsable.
					if (TableName.Equals("TP_D") && ColumnName.Equals("Line51") && CurrentTaxEngineMgr.IsMaried)
					{
						if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub) && Math.Abs(doub) >= 0.01)
							newVal = TaxFormWinFormComponent.DblToStringQCKey(doub);
						else
							newVal = "0,00";
					}
					else
					{
						if(double.TryParse(val.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doub) && Math.Abs(doub) >= 0.01)
							newVal = TaxFormWinFormComponent.DblToStringQCKey(doub);
					}
					break;
			}
			((NSTextField)WinForm).StringValue = newVal;

            
		}
    }
}
