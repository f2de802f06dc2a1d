/*
 * Shows a value as a row of one-character cells, cellNumber cells wide. Write stores the location,
 * name, size, x_off and one OPTS integer that packs the cell count together with the
 * border-suppression and fixed-year options; Read unpacks it with the three masks, reads the base
 * fields and then calls InitFields. SetValue pads the value on the left to the cell count, may
 * replace its leading characters with a fixed year prefix, and splits it into fields, one
 * character per cell. CellWidth and CellHeight are static, so resizing any instance changes the
 * sizes that Reset uses for every instance.
 */
namespace ZenleRex.Graphics
{
    using System;
    using ZenleRex.TaxEngine;

    public abstract class TaxFormBaseCells : TaxFormWinFormComponent
    {
        /// <summary>
        /// Cell count. Only its low eight bits survive a Write and Read, so 256 would read back as
        /// 0.
        /// </summary>
        protected int cellNumber = 9;
        /// <summary>
        /// The three masks cover separate bits (count 0x00ff, borders 0x0f00, fixed year 0xf000),
        /// which lets Write OR the parts into one value and Read split them back out.
        /// </summary>
        protected const int LENGTH_MASK = 0xff;
        protected const int BORDER_MASK = 0xf00;
        protected const int FIXED_MASK = 0xf000;
        protected static int CellWidth = 27;
        protected static int CellHeight = 28;
        protected const int BORDER_OPT_BASE = 256;
        protected const int BORDER_OPT_RIGHT = 512;
        protected const int BORDER_OPT_LEFT = 1024;
        protected const int BORDER_OPT_BACK = 2048;
        protected const int FIXED_YEAR4CELL = 4096;
        protected const int FIXED_YEAR2CELL1 = 8192;
        protected const int FIXED_YEAR2CELL2 = 16384;
        protected const int FIXED_YEAR2CELL3 = 32768;
        protected static int Xoffset = 0;
        protected static int defaultSize = 14;
        protected object panelForm;
        /// <summary>
        /// Built from width and height only in Read. The resize methods change width and height but
        /// not size, while DistanceTo and Within use size.
        /// </summary>
        protected STSize size;
        protected int height;
        protected int width;
        protected int x_off;
        protected STPoint origin;
        protected float xScale;
        protected float yScale;
        /// <summary>
        /// One string per cell, filled by SetValue; it must hold at least cellNumber entries.
        /// </summary>
        protected string[] fields;
        protected int _borderDrawOpt;
        /// <summary>
        /// Holds at most one FIXED_YEAR value, because each Year setter overwrites the whole field
        /// and each getter tests for equality.
        /// </summary>
        protected int _fixedCellsOpt;

        protected TaxFormBaseCells()
        {
        }

        protected abstract void InitFields();

        public override string ToString() => 
            "TaxFormCells";

        /// <summary>
        /// All border flags are cleared first, so each call replaces the previous set rather than
        /// adding to it.
        /// </summary>
        public void SetOptions(bool noLeftBorder, bool noBaseBorder, bool noRightBorder, bool noBackground)
        {
            this._borderDrawOpt = 0;
            if (noLeftBorder)
            {
                this._borderDrawOpt |= BORDER_OPT_LEFT;
            }
            if (noBaseBorder)
            {
                this._borderDrawOpt |= BORDER_OPT_BASE;
            }
            if (noRightBorder)
            {
                this._borderDrawOpt |= BORDER_OPT_RIGHT;
            }
            if (noBackground)
            {
                this._borderDrawOpt |= BORDER_OPT_BACK;
            }
        }

        public bool NoLeftBorder =>
            ((this._borderDrawOpt & BORDER_OPT_LEFT) != 0);

        public bool NoRightBorder =>
            ((this._borderDrawOpt & BORDER_OPT_RIGHT) != 0);

        public bool NoBaseBorder =>
            ((this._borderDrawOpt & BORDER_OPT_BASE) != 0);

        public bool NoBackground =>
            ((this._borderDrawOpt & BORDER_OPT_BACK) != 0);

        /// <summary>
        /// Setting false clears the field outright, so it also turns off a different year mode if
        /// one was set.
        /// </summary>
        public bool Year4Cell
        {
            get => 
                (this._fixedCellsOpt == FIXED_YEAR4CELL);
            set
            {
                this._fixedCellsOpt = value ? FIXED_YEAR4CELL : 0;
            }
        }

        public bool Year2Cell1
        {
            get => 
                (this._fixedCellsOpt == FIXED_YEAR2CELL1);
            set
            {
                this._fixedCellsOpt = value ? FIXED_YEAR2CELL1 : 0;
            }
        }

        public bool Year2Cell2
        {
            get => 
                (this._fixedCellsOpt == FIXED_YEAR2CELL2);
            set
            {
                this._fixedCellsOpt = value ? FIXED_YEAR2CELL2 : 0;
            }
        }

        public bool Year2Cell3
        {
            get => 
                (this._fixedCellsOpt == FIXED_YEAR2CELL3);
            set
            {
                this._fixedCellsOpt = value ? FIXED_YEAR2CELL3 : 0;
            }
        }

        public override void Write(TaxFormWriterReader outFile)
        {
            outFile.Write("Location", this.origin);
            outFile.Write("Name", this.componentName);
            outFile.Write("Width", this.width);
            outFile.Write("Height", this.height);
            outFile.Write("x_off", this.x_off);
            // Example: 9 cells with no left border and Year4Cell give 9 | 1024 | 4096 = 5129.
            int num = this.cellNumber;
            num |= this._borderDrawOpt;
            num |= this._fixedCellsOpt;
            outFile.Write("OPTS", num);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            this.origin = inFile.ReadPoint("Location");
            this.componentName = inFile.ReadString("Name");
            this.width = inFile.ReadInt("Width");
            this.height = inFile.ReadInt("Height");
            this.size = new STSize(this.width, this.height);
            this.x_off = inFile.ReadInt("x_off");
            int num = inFile.ReadInt("OPTS");
            // Continuing the example, 5129 splits back into 9, 1024 and 4096. The reads follow
            // Write's order, and InitFields runs last so that it sees the restored count and
            // options.
            this.cellNumber = num & LENGTH_MASK;
            this._borderDrawOpt = num & BORDER_MASK;
            this._fixedCellsOpt = num & FIXED_MASK;
            base.Read(inFile);
            this.InitFields();
        }

        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = this.origin;
            pt2 = new STPoint(pt1.X + this.width, pt1.Y + this.height);
        }

        /// <summary>
        /// Uses the shared static sizes: with the defaults and 9 cells, this gives a width of 27 *
        /// 9 = 243 and a height of 28.
        /// </summary>
        public void Reset()
        {
            this.width = CellWidth * this.cellNumber;
            this.height = CellHeight;
        }

        public override object WinForm =>
            this.panelForm;

        public override void SetValue(object val)
        {
            string str = val.ToString();
            // A value of "0" becomes a blank, which the padding then widens to a row of blank
            // cells.
            if (str.Equals("0"))
            {
                str = " ";
            }
            // Spaces are added on the left until the length reaches cellNumber, so with 6 cells
            // "1234" becomes "  1234". A longer string is left as it is.
            if (str.Length != this.cellNumber)
            {
                string str2 = " ";
                for (int i = str.Length; i < this.cellNumber; i++)
                {
                    str = str2 + str;
                }
            }
            // At most one branch applies, and each replaces the leading characters. Year4Cell puts
            // TaxEngineManager.TAX_YEARST in place of the first four, Year2Cell1 puts "201" in
            // place of three, and the other two put "20" or "19" in place of two. Under
            // Year2Cell2, for example, "  1234" becomes "201234".
            if ((this._fixedCellsOpt == FIXED_YEAR4CELL) && (str.Length > 4))
            {
                str = TaxEngineManager.TAX_YEARST + str.Substring(4);
            }
            else if ((this._fixedCellsOpt == FIXED_YEAR2CELL1) && (str.Length > 2))
            {
                str = "201" + str.Substring(3);
            }
            else if ((this._fixedCellsOpt == FIXED_YEAR2CELL2) && (str.Length > 2))
            {
                str = "20" + str.Substring(2);
            }
            else if ((this._fixedCellsOpt == FIXED_YEAR2CELL3) && (str.Length > 2))
            {
                str = "19" + str.Substring(2);
            }
            // Only the first cellNumber characters are copied, so with 3 cells "12345" fills the
            // cells with "1", "2" and "3".
            for (int j = 0; j < this.cellNumber; j++)
            {
                this.fields[j] = str.Substring(j, 1);
            }
            // The base receives the original val, not the padded string.
            base.SetValue(val);
        }

        /// <summary>
        /// CellWidth is recomputed by integer division and shared by every instance. For example, 9
        /// cells at width 243 grow to 244, and 244 / 9 still gives 27.
        /// </summary>
        public override void PlusWidth()
        {
            this.width++;
            CellWidth = this.width / this.cellNumber;
        }

        public override void MinusWidth()
        {
            this.width--;
            CellWidth = this.width / this.cellNumber;
        }

        /// <summary>
        /// Stores the new height as the shared CellHeight for every instance.
        /// </summary>
        public override void PlusHeight()
        {
            this.height++;
            CellHeight = this.height;
        }

        public override void MinusHeight()
        {
            this.height--;
            CellHeight = this.height;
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
        /// Returns the smallest truncated distance from pt to the four corners of the box formed by
        /// origin plus size.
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
        /// True only when both corners of the origin-plus-size box lie inside pt1..pt2, bounds
        /// included.
        /// </summary>
        public override bool Within(STPoint pt1, STPoint pt2)
        {
            STPoint point = new STPoint(this.origin.X + this.size.Width, this.origin.Y + this.size.Height);
            return ((((((this.origin.X >= pt1.X) && (this.origin.X <= pt2.X)) && ((this.origin.Y >= pt1.Y) && (this.origin.Y <= pt2.Y))) && ((point.X >= pt1.X) && (point.X <= pt2.X))) && ((point.Y >= pt1.Y) && (point.Y <= pt2.Y))) && ((point.X >= pt1.X) && (point.X <= pt2.X)));
        }

        public override TaxFormComponent Clone(STPointF pt1) => 
            this;
        public override void Draw(TaxFormDrawContext ctx)
        {
        }

        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
        }
        
        public override void PrintToPdf(TaxFormDrawContext ctx, int xoff, int yoff)
        {
        }
        
        private void advanceCursor(int idx)
        {
        }

        private void ClearFields()
        {
        }

        private void Process_Cell()
        {
        }
        
        /// <summary>
        /// Checks whether character cc may go at position pos of txtIn. At positions 0 and 1 a 1
        /// must pair with 9 and a 2 with 0. At position 4 only 0 or 1 is allowed, with at most 2
        /// after a 1; at position 6 at most 3, with at most 1 after a 3. Cases 1, 2, 3, 5 and 7
        /// read earlier characters directly, so txtIn must already be that long. Positions past 7
        /// always pass. Example: txtIn "20191", pos 5, cc '3' fails because position 4 holds '1'.
        /// </summary>
        internal static bool IsValidDate(string txtIn, int pos, char cc)
        {
            char[] chArray = txtIn.ToCharArray();
            // index is pos when txtIn already has a character there, and -1 otherwise; cases 4 and
            // 6 use it to look at the character already at pos.
            int index = -1;
            if (chArray.Length > pos)
            {
                index = pos;
            }
            switch (pos)
            {
                // When txtIn is empty, the first digit must be 1 or 2. When a second digit exists,
                // a 9 needs a 1 in front of it and a 0 needs a 2.
                case 0:
                    if ((chArray.Length == 0) && ((cc != '1') && (cc != '2')))
                    {
                        return false;
                    }
                    if (chArray.Length > 1)
                    {
                        if ((chArray[1] == '9') && (cc != '1'))
                        {
                            return false;
                        }
                        if ((chArray[1] == '0') && (cc != '2'))
                        {
                            return false;
                        }
                    }
                    break;

                case 1:
                    if ((chArray[0] == '1') && (cc != '9'))
                    {
                        return false;
                    }
                    if ((chArray[0] == '2') && (cc != '0'))
                    {
                        return false;
                    }
                    break;

                // These two cases only reject characters that sort after '9', when the digit
                // before is 0 (or 0 or 1 at position 3).
                case 2:
                    if ((chArray[1] == '0') && (cc > '9'))
                    {
                        return false;
                    }
                    break;

                case 3:
                    if ((chArray[2] == '0') && (cc > '9'))
                    {
                        return false;
                    }
                    if ((chArray[2] == '1') && (cc > '9'))
                    {
                        return false;
                    }
                    break;

                case 4:
                    if ((cc != '1') && (cc != '0'))
                    {
                        return false;
                    }
                    if (((index > 0) && (cc == '1')) && (chArray[index] > '2'))
                    {
                        return false;
                    }
                    break;

                case 5:
                    if ((chArray[4] == '1') && (cc > '2'))
                    {
                        return false;
                    }
                    break;

                case 6:
                    if (cc > '3')
                    {
                        return false;
                    }
                    if (((cc == '3') && (index > 0)) && (chArray[index] > '1'))
                    {
                        return false;
                    }
                    break;

                case 7:
                    if ((chArray[6] == '3') && (cc > '1'))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Goes to the linked form only when a form name is set.
        /// </summary>
        private void invoke_link(object sender, EventArgs e)
        {
            if (this.LinkedForm.Length != 0)
            {
                CurrentTaxEngineMgr.GotoForm(this, this.LinkedForm);
            }
        }

        /// <summary>
        /// Only a FunctionName of "SIN" is checked: the text must be 9 characters long and pass
        /// TaxFormText.CheckMod10, otherwise an error is reported and false is returned. Every
        /// other name passes. The length test comes first, so Convert.ToInt32 runs only on
        /// 9-character text.
        /// </summary>
        private bool ValidEntry(string textValue)
        {
            if (this.FunctionName == "SIN")
            {
                if ((textValue.Length != 9) || !TaxFormText.CheckMod10(Convert.ToInt32(textValue)))
                {
                    CurrentTaxEngineMgr.ReportError(TaxEngineSeverity.Error, MSGID.WRONG_SIN);
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Accepts control characters as well as digits, so keys such as backspace pass.
        /// </summary>
        protected bool IsNumber(char entry)
        {
            if (char.IsDigit(entry) || char.IsControl(entry))
            {
                return true;
            }
            return false;
        }
    }
}
