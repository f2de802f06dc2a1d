/*
 * A WinForms user control that shows one tax schedule as a grid of lines, builds its columns from
 * a two-dimensional metadata array, fills them from the engine's schedule table and writes user
 * edits back to the engine. After construction a caller must pass the metadata to NP, which
 * replaces every column with one label column plus one column per metadata row after row 0, then
 * calls LoadGridData to turn each stored value into the form its column expects. bSuppressCalc
 * stays true until loading ends, so the value-change and row-added handlers ignore the load
 * itself. Afterwards dgv_CellValueChanged converts each edited cell back into its stored form and
 * sends it through QZ, and recomputes a line total for one schedule family. The click and key
 * handlers use metadata field 6 and a stored per-line flag to open a detail window or swallow
 * typing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// This control manages the display and editing of tax schedule information.
    /// First column in all instances is textual - all others are editable
    /// </summary>
    public class NY : UserControl
    {
        #region Private Fields
        /// <summary>
        /// Row 0 describes the schedule itself ([0,2] line-label prefix, [0,3] schedule key); each
        /// later row i describes grid column i, with fields 0 and 1 the short and long description,
        /// 2 the header code, 3 the column and source field name, 4 the type code, 5 an optional
        /// comma-separated choice list and 6 the flag read by the click and key handlers. Handlers
        /// index this array by grid column index, so the two stay aligned only while NP adds
        /// exactly one column per metadata row, which needs every type code to be one NP
        /// recognises.
        /// </summary>
        private string[,] metadata;
        /// <summary>
        /// Engine data source taken from YFI.NV in the constructor; read through NZ, RU and MU and
        /// written through QZ.
        /// </summary>
        private TaxEngineManager _forms;
        /// <summary>
        /// Column of the last entered cell, set by dgv_CellEnter and read by dgv_PreviewKeyDown,
        /// because KeyEventArgs carries no cell position.
        /// </summary>
        private int iCol;
        /// <summary>
        /// Row of the last entered cell, paired with iCol; used as the line number when
        /// dgv_PreviewKeyDown reads the line's flag.
        /// </summary>
        private int iRow;
        private IContainer components;
        /// <summary>
        /// The only child control; docked to fill the whole user control.
        /// </summary>
        private DataGridView _viewer;
        /// <summary>
        /// Column built by IV; the constructor changes only its header text when the language is
        /// French.
        /// </summary>
        private DataGridViewTextBoxColumn header;
        /// <summary>
        /// The designer columns below are put into the grid by IV when listed in its AddRange, and
        /// all of them are removed again by Columns.Clear in NP.
        /// </summary>
        private DataGridViewTextBoxColumn c3;
        private DataGridViewTextBoxColumn c4;
        private DataGridViewTextBoxColumn c5;
        private DataGridViewTextBoxColumn c6;
        private DataGridViewTextBoxColumn c7;
        private DataGridViewTextBoxColumn c9;
        private DataGridViewTextBoxColumn c11;
        private DataGridViewTextBoxColumn c12;
        private DataGridViewTextBoxColumn c13;
        private DataGridViewTextBoxColumn c14;
        private DataGridViewButtonColumn c10;
        private DataGridViewComboBoxColumn c8;
        private DataGridViewTextBoxColumn c15;
        /// <summary>
        /// Prefix that HeaderText puts before the header code when that code lacks the marker text;
        /// the constructor swaps it for another text in French.
        /// </summary>
        private string strDescriptor = OJ.V(113637);
        /// <summary>
        /// Picks metadata field 0 (true) or field 1 (false) for tooltips and for headers taken from
        /// descriptions; the constructor sets it false in French.
        /// </summary>
        private bool bShortDesc = true;
        /// <summary>
        /// Starts true so that events raised while IV and NP build the grid are ignored; only the
        /// last line of LoadGridData sets it false, which is what enables dgv_CellValueChanged and
        /// dgv_RowsAdded. If loading throws part way, it stays true and later edits are not written
        /// back.
        /// </summary>
        private bool bSuppressCalc = true;
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public NY()
        {
            // Must run first: it creates _viewer and header, which the following lines
            // dereference.
            IV();                               // Default initialization done by Designer
            _forms = YFI.NV;                    // Get TaxForms data source

            // Connect event handlers internally at construction
            _viewer.CellContentClick += new DataGridViewCellEventHandler(dgv_CellContentClick);
            // Rejected edits are reported and the cell is emptied by dgv_DataError.
            _viewer.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);

            // Setup row colors for display
            _viewer.RowsDefaultCellStyle.BackColor = Color.FromArgb(255, 250, 215);
            _viewer.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(255, 250, 190);

            // In French the header texts use the long descriptions and a different descriptor.
            if (a_Form)
            {
                strDescriptor = OJ.V(113646);
                header.HeaderText = OJ.V(113657);
                bShortDesc = false;
            }
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// Read anew on each use, so every column factory and conversion follows the engine's
        /// current language rather than the one at construction.
        /// </summary>
        private bool a_Form
        {
            get { return YFI.B == TaxFormLanguage.French; }
        }
        #endregion
        #region Private Event Handlers
        /// <summary>
        /// Handles display of data errors occurring during Cell change.
        /// </summary>
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The column type comes from metadata by the grid column index. Date columns get a
            // fixed message with no exception text; all other types get a message followed by the
            // exception's own text. The title is a fixed text plus TaxEngineManager.V in both
            // cases.
            if (metadata[e.ColumnIndex, 4] == OJ.V(112601))                                // date data type won't work
            {
                DialogResult dlgRslt = MessageBox.Show(a_Form ? OJ.V(112719) :
                    OJ.V(112606), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                DialogResult dlgRslt = MessageBox.Show((a_Form ? OJ.V(112902) : OJ.V(112857)) + e.Exception.Message,
                    OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Setting Value raises CellValueChanged; once loading is over, an emptied numeric cell
            // is therefore sent to the engine as 0 by dgv_CellValueChanged.
            _viewer.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = null;         // If this cell will not hold data clear it
        }

        /// <summary>
        /// This EventHandler handles a click on a button column cell.
        /// </summary>
        private void dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView senderDGV = sender as DataGridView;
            if (senderDGV.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                int RowIndexClicked = e.RowIndex;
            }
        }

        /// <summary>
        /// This EventHandler handles the data load by rows from the data source.
        /// </summary>
        public void NP(string[,] md)
        {
            // Also keeps dgv_RowsAdded from relabelling the rows that LoadGridData adds.
            bSuppressCalc = true;                               // To avoid events while populating UI
            // Must be stored before any column is built, because the column factories and
            // HeaderText read it through the field.
            metadata = md;                                      // Informs DataGridView of desired columns

            // Removes the designer columns and those of any schedule shown before, so NP can be
            // called again for another schedule.
            _viewer.Columns.Clear();
            // Fixed label column at index 0, matching metadata row 0. It is read-only and frozen
            // so it stays in view when scrolling sideways; its Name is the key that LoadGridData
            // and dgv_RowsAdded use to write line labels.
            _viewer.Columns.Add(new DataGridViewTextBoxColumn()
            {
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = SystemColors.WindowFrame,
                    Font = new Font(OJ.V(8505), 9.0f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))),
                    ForeColor = Color.DarkBlue
                },
                HeaderText = a_Form ? OJ.V(73056) : OJ.V(112967),
                Name = OJ.V(112980),
                Width = 70,
                ReadOnly = true,
                Frozen = true,
                SortMode = DataGridViewColumnSortMode.NotSortable
            });

            // Add data columns, observing editing formatting ("empty" = false, by default)
            for (int i = 1; i < metadata.GetLength(0); i++)
            {
                // Dispatch on the type code in field 4; LoadGridData and dgv_CellValueChanged test
                // the same codes to convert values. A code matching none of these branches adds no
                // column, which shifts every later column against its metadata row.
                string type = metadata[i, 4];
                if (type == OJ.V(66911)) _viewer.Columns.Add(DoubleFormatColumn(i));                // Double
                else if (type == OJ.V(112991)) _viewer.Columns.Add(ButtonColumn(i));                // Float
                else if (type == OJ.V(112996)) _viewer.Columns.Add(EditBoxColumn(i));
                else if (type == OJ.V(112999)) _viewer.Columns.Add(LongFormatColumn(i));
                else if (type == OJ.V(113002)) _viewer.Columns.Add(DecimalFormatColumn(i));         // Decimal
                else if (type == OJ.V(113005)) _viewer.Columns.Add(ComboListColumn(i));             // Integer
                else if (type == OJ.V(113010)) _viewer.Columns.Add(ComboLongColumn(i));
                else if (type == OJ.V(36908)) _viewer.Columns.Add(AllowYNColumn(i));                // Char
                else if (type == OJ.V(112601)) _viewer.Columns.Add(DateTimeFormatEditColumn(i));
                else if (type == OJ.V(25600)) _viewer.Columns.Add(NonEditTextColumn(i));
            }
            // Runs only after all columns exist, because it addresses cells by column name.
            LoadGridData();
        }

        /// <summary>
        /// A floating point rounding comparison to 0.0001 tolerance
        /// </summary>
        /// <param name="x">The fp # to compare with fp "val"</param>
        /// <param name="val">Comparison value</param>
        /// <returns></returns>
        private bool FPD(double x, double val)
        {
            // Open interval around val: with val 0, x = 0.00005 counts as equal and x = 0.0001
            // does not, since both bounds are strict.
            return x > (val - 0.0001) && x < (val + 0.0001);
        }

        /// <summary>
        /// LoadGrid - fills the grid rows from the schedule data
        /// </summary>
        private void LoadGridData()
        {
            double dTemp;
            long lTemp;
            string txt;
            // NZ returns a DataTable for this schedule key whose rows hold a line-number field and
            // one column per source name in metadata field 3.
            string sk = metadata[0, 3];                     // Schedule iteration key
            DataTable g_d = _forms.NZ(sk);                  // Get specific schedule data rows
                                                            // Setup the grid to hold distinct rows
            for (int i = 1; i <= g_d.Rows.Count; ++i)
                _viewer.Rows.Add();

            // Holds the line number of the data row being copied; the rows added just above are
            // addressed by this number, so it must run from 0 to Count-1 for every row to land in
            // a row that exists.
            int iter = -1;                                              // Line number of new LineNbr item
            // Becomes false at the first non-null field of any row and is not set back to true for
            // later rows, so once one value is seen every following row also labels the row after
            // it.
            bool bEmptyLine = true;                                     // At least one non-empty value

            foreach (DataRow row in g_d.Rows)
            {
                // The cast throws unless the line-number field holds a boxed int.
                iter = (int)row[OJ.V(78537)];                                  // Key field name in data row source
                                                                                        // Display sched line number + 1
                _viewer.Rows[iter].Cells[OJ.V(112980)].Value = metadata[0, 2] + OJ.V(113015) + (iter + 1).ToString() + OJ.V(26177);

                // Starts at 1 because column 0 is the label column; with five metadata rows,
                // columns 1 to 4 are filled.
                for (int c = 1; c < metadata.GetLength(0); c++)
                {
                    // A null field leaves the cell untouched, so it keeps its null value and shows
                    // blank. The cell is found by the same name NP gave the column.
                    if (!row.IsNull(metadata[c, 3]))            // Key is source sched col name
                    {
                        // Whitespace-only text counts as empty and becomes 0 or "" instead of
                        // being parsed, which avoids a Convert failure on blank values.
                        bool bEmptyValue = row[metadata[c, 3]].ToString().Trim().Length == 0;
                        bEmptyLine = false;

                        string type = metadata[c, 4];
                        if (type == OJ.V(66911))                // double
                        {
                            // Zero within FPD's tolerance is not written, so the cell stays blank
                            // instead of showing 0; 0.00003 is left blank while 12.5 is shown.
                            dTemp = bEmptyValue ? 0.0 : Convert.ToDouble(row[metadata[c, 3]]);
                            if (!FPD(dTemp, 0.0))                       // dTemp non-zero NB epsilon value
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = dTemp;
                        }
                        else if (type == OJ.V(112991))          // float
                        {
                            // Same zero suppression as the branch above, for this type code.
                            dTemp = bEmptyValue ? 0.0 : Convert.ToDouble(row[metadata[c, 3]]);
                            if (!FPD(dTemp, 0.0))                       // dTemp non-zero NB epsilon value
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = dTemp;
                        }
                        else if (type == OJ.V(112996))          // money
                        {
                            // Same zero suppression again; the column's Decimal ValueType does not
                            // matter here because a value set from code is not parsed.
                            dTemp = bEmptyValue ? 0.0 : Convert.ToDouble(row[metadata[c, 3]]);
                            if (!FPD(dTemp, 0.0))                       // dTemp non-zero NB epsilon value
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = dTemp;
                        }
                        else if (type == OJ.V(112999))          // long
                        {
                            // Only an exact 0 is skipped; any other long is shown.
                            lTemp = bEmptyValue ? 0L : Convert.ToInt64(row[metadata[c, 3]]);
                            if (lTemp != 0L)                            // lTemp non-zero NB long type   
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = lTemp;
                        }
                        else if (type == OJ.V(113002))          // decimal
                        {
                            // Same tolerance-based zero suppression as the other fractional types.
                            dTemp = bEmptyValue ? 0.0 : Convert.ToDouble(row[metadata[c, 3]]);
                            if (!FPD(dTemp, 0.0))
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = dTemp;
                        }
                        else if (type == OJ.V(113005))          // integer
                        {
                            // GP turns a stored text of the long list into the current language's
                            // text at the same position; other text passes through unchanged.
                            txt = bEmptyValue ? "" : Convert.ToString(row[metadata[c, 3]]);
                            _viewer.Rows[iter].Cells[metadata[c, 3]].Value = PS.GP(txt);
                        }
                        else if (type == OJ.V(113010))          // bool when restored reappears as "0" or "1"
                        {
                            txt = bEmptyValue ? "" : Convert.ToString(row[metadata[c, 3]]);
                            // LP maps a stored "0", "1" or "2" to the matching text of the
                            // three-way list, so "1" shows the second choice and "3" or "" shows
                            // the blank entry.
                            _viewer.Rows[iter].Cells[metadata[c, 3]].Value = PS.LP(txt);
                        }
                        else if (type == OJ.V(25600))           // string  
                        {
                            txt = bEmptyValue ? "" : Convert.ToString(row[metadata[c, 3]]);
                            _viewer.Rows[iter].Cells[metadata[c, 3]].Value = txt;
                        }
                        else if (type == OJ.V(36908))           // 'c' data type
                        {
                            // Empty values and values of four or more characters set nothing,
                            // leaving the cell blank.
                            txt = bEmptyValue ? "" : Convert.ToString(row[metadata[c, 3]]);

                            if (txt.Length < 4)                     // no value assignment of coded data (4) chars needed
                            {
                                string r = "";
                                // Matching is by prefix against two codes, and the shown text is
                                // the current language's; anything else leaves r empty and the
                                // cell untouched, which keeps out values not in the combo's items.
                                if (txt.StartsWith(OJ.V(8417)))
                                    r = a_Form ? OJ.V(113018) : OJ.V(14625);
                                else if (txt.StartsWith(OJ.V(25585)))
                                    r = a_Form ? OJ.V(113025) : OJ.V(48756);

                                if (r.Length != 0)
                                    _viewer.Rows[iter].Cells[metadata[c, 3]].Value = r;
                            }
                        }
                        else if (type == OJ.V(112601))          // date
                        {
                            txt = bEmptyValue ? "" : Convert.ToString(row[metadata[c, 3]]);
                            // Only 8-character values are shown. The second insert is at 7 because
                            // the first one moved the later characters right by one, so with
                            // separator s "12345678" becomes "1234" s "56" s "78". Other lengths
                            // leave the cell blank.
                            if (txt.Length == 8)
                            {
                                txt = txt.Insert(4, OJ.V(113032));
                                txt = txt.Insert(7, OJ.V(113032));
                                _viewer.Rows[iter].Cells[metadata[c, 3]].Value = txt;
                            }
                        }
                    }
                }

                if (!bEmptyLine)                                            // add (above) only col.0 (no line number text)
                    _viewer.Rows[iter + 1].Cells[OJ.V(112980)].Value = metadata[0, 2] + OJ.V(113015) + (iter + 2).ToString() + OJ.V(26177);
            }

            // Re-enables the handlers only after every row is filled, so loading never writes back
            // to the engine.
            bSuppressCalc = false;
        }

        /// <summary>
        /// This EventHandler handles value changes on individual cells of the
        /// DataGridView control.  In this way it conducts an RACTIVE recalc as 
        /// the user changes data.
        /// </summary>
        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Also true while IV and NP build the grid, since the field starts true.
            if (bSuppressCalc)                                      // Used to suppress during NP(md)
                return;

            // Null and whitespace both count as empty below, and numeric types send 0 for them.
            object value = _viewer.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            bool bEmptyValue = value == null || value.ToString().Trim().Length == 0;

            // Type found by grid column index, which relies on the column and metadata row
            // alignment set up by NP.
            string type = metadata[e.ColumnIndex, 4];
            // The cell text is stored unchanged; GP's mapping is not reversed, so a long-list
            // column stores the shown text of the current language.
            if (type == OJ.V(113005) || type == OJ.V(25600))        // integer
            {
                if (value is string)
                    _forms.QZ(
                        metadata[0, 3],
                        metadata[e.ColumnIndex, 3],
                        e.RowIndex,
                        (string)value);
            }
            else if (type == OJ.V(66911)                            // 'double'
                  || type == OJ.V(112996)
                  || type == OJ.V(113002))
            {
                // The column ValueType is Decimal, so edited cells normally hold decimal. Empty
                // values are passed on as 0, and values of any other type are not passed on.
                if (bEmptyValue || value is double || value is decimal)
                    _forms.QZ(
                        metadata[0, 3],
                        metadata[e.ColumnIndex, 3],
                        e.RowIndex,
                        bEmptyValue ? 0 : Convert.ToDouble(value));
            }
            else if (type == OJ.V(112999))                          // long  
            {
                // The column's ValueType is long, so edits normally arrive as long; int and double
                // are also accepted. Convert.ToInt64 rounds a double to the nearest integer,
                // halves to even, so 2.5 stores 2.
                if (bEmptyValue || value is int || value is long || value is double)
                    _forms.QZ(
                        metadata[0, 3],
                        metadata[e.ColumnIndex, 3],
                        e.RowIndex,
                        bEmptyValue ? 0 : Convert.ToInt64(value));
            }
            else if (type == OJ.V(112601))
            {
                // Typed text arrives as a string when it was not parsed to DateTime; separators
                // are removed and the value is stored only if exactly 8 characters remain, so
                // "1234" s "56" s "78" stores "12345678".
                if (value is string)                                // For manual typed input
                {
                    string c = value.ToString().Replace(OJ.V(113032), "");
                    if (c.Length == 8)
                        _forms.QZ(
                            metadata[0, 3],
                            metadata[e.ColumnIndex, 3],
                            e.RowIndex,
                            c);
                }
                else if (value is DateTime)
                {
                    DateTime dt = (DateTime) value;
                    // A DateTime is formatted with the format text from OJ and stored as text,
                    // like the typed branch.
                    string yyyymmmdd = dt.ToString(OJ.V(113035));
                    _forms.QZ(
                        metadata[0, 3],
                        metadata[e.ColumnIndex, 3],
                        e.RowIndex,
                        yyyymmmdd);
                }
            }
            else if (type == OJ.V(36908))                           // 'c'
            {
                if (value is string)
                {
                    // nsy is true for either language's first yes/no text and ysn for either
                    // language's second, so the stored code does not depend on the language the
                    // choice was made in.
                    bool nsy = ((string)value).Equals(OJ.V(14625)) || ((string)value).Equals(OJ.V(113018));
                    bool ysn = ((string)value).Equals(OJ.V(48756)) || ((string)value).Equals(OJ.V(113025));
                    // Both texts go back to the same two codes that LoadGridData recognises by
                    // prefix; any other text, such as a choice from metadata field 5, is stored as
                    // it is.
                    if (nsy | ysn)
                    {
                        _forms.QZ(
                            metadata[0, 3],                                 // Sched form
                            metadata[e.ColumnIndex, 3],                     // Schedule segment
                            e.RowIndex,
                            nsy ? OJ.V(8417) : OJ.V(25585));                // Value NO or YES
                    }
                    else
                        _forms.QZ(
                            metadata[0, 3],
                            metadata[e.ColumnIndex, 3],
                            e.RowIndex,
                            (string)value);
                }
            }
            else if (type == OJ.V(113010))                          // 'bool'
            {
                // XP stores the position "0", "1" or "2" for a text of either language, and "" for
                // the blank entry or any other text.
                if (value is string)
                    _forms.QZ(
                        metadata[0, 3],
                        metadata[e.ColumnIndex, 3],
                        e.RowIndex,
                        PS.XP((string)value));
            }

            // For schedules whose key ends with this text, unless the line's flag starts with the
            // code, the line total is recomputed from six fields read back through MU, stored with
            // QZ and copied into the grid. The grid needs a column of that name, or the cell
            // lookup throws.
            if (metadata[0, 3].EndsWith(OJ.V(87743)))
            {
                if (!_forms.RU(OJ.V(87743), OJ.V(113052), e.RowIndex).StartsWith(OJ.V(8417)))
                {
                    double d = _forms.MU(OJ.V(87743), OJ.V(48681), e.RowIndex)
                             + _forms.MU(OJ.V(87743), OJ.V(113063), e.RowIndex)
                             + _forms.MU(OJ.V(87743), OJ.V(113076), e.RowIndex)
                             + _forms.MU(OJ.V(87743), OJ.V(113089), e.RowIndex)
                             + _forms.MU(OJ.V(87743), OJ.V(113102), e.RowIndex)
                             + _forms.MU(OJ.V(87743), OJ.V(113115), e.RowIndex);
                    _forms.QZ(OJ.V(87743), OJ.V(48599), e.RowIndex, d);
                    _viewer.Rows[e.RowIndex].Cells[OJ.V(48599)].Value = d;
                }
            }
            // For this one schedule, after every edit, a message from TaxEngineNLS is shown while
            // a certain field of the edited line is still empty.
            if (metadata[0, 3].Equals(OJ.V(48707)))
            {
                if (_forms.RU(OJ.V(48707), OJ.V(112503), e.RowIndex).Length == 0)
                {
                    DialogResult dlgRslt = MessageBox.Show(this, TaxEngineNLS.L((MSGID)349),
                        OJ.V(54081),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion
        #region Developer Defined Methods
        /// <summary>
        /// Returns a formatted column constructed from the 2D MD blocks.  Some fields can be blank
        /// (instead of defaulting to 0.0).
        /// </summary>
        private DataGridViewTextBoxColumn DoubleFormatColumn(int i)
        {
            // ValueType Decimal makes typed text parse to decimal, which dgv_CellValueChanged
            // accepts; NullValue null shows a blank cell instead of 0 for the zeros LoadGridData
            // leaves unset.
            return new DataGridViewTextBoxColumn()
            {
                ValueType = typeof(Decimal),
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    Format = OJ.V(80714),
                    NullValue = null
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 80,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Returns a button column
        /// </summary>
        private DataGridViewButtonColumn ButtonColumn(int i)
        {
            // Has no value type or style; clicks reach dgv_CellContentClick and dgv_CellClick.
            return new DataGridViewButtonColumn()
            {
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Highlighted data displayed as integer with suppressed zero.
        /// </summary>
        private DataGridViewTextBoxColumn LongFormatColumn(int i)
        {
            // Typed text parses to long; a value that does not parse raises DataError, which
            // reports it and empties the cell.
            return new DataGridViewTextBoxColumn()
            {
                ValueType = typeof(long),
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    Format = OJ.V(113128),
                    NullValue = null
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 60,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Returns a decimal column with centered values
        /// </summary>
        private DataGridViewTextBoxColumn EditBoxColumn(int i)
        {
            // Same type and colours as DecimalFormatColumn but centred, with its own format and
            // width 70.
            return new DataGridViewTextBoxColumn()
            {
                ValueType = typeof(Decimal),
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    Format = OJ.V(113133),
                    NullValue = (null as string)
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 70,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Returns a decimal column for "decimal"
        /// </summary>
        private DataGridViewTextBoxColumn DecimalFormatColumn(int i)
        {
            // Identical to EditBoxColumn except for the format text.
            return new DataGridViewTextBoxColumn()
            {
                ValueType = typeof(Decimal),
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    Format = OJ.V(113138),
                    NullValue = (null as string)
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Width = 70,                                             // NB larger than similiar code
                Name = metadata[i, 3],
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Returns a date column 
        /// </summary>
        private DataGridViewTextBoxColumn DateTimeFormatEditColumn(int i)
        {
            // Typed text parses to DateTime, which dgv_CellValueChanged formats; the strings
            // LoadGridData sets stay strings. Text that cannot parse raises DataError, which shows
            // the date message.
            return new DataGridViewTextBoxColumn()
            {
                ValueType = typeof(DateTime),
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    Format = OJ.V(113151),
                    NullValue = null
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Returns a yes/no combobox column, or one with the choices listed in the metadata
        /// </summary>            
        private DataGridViewComboBoxColumn AllowYNColumn(int i)
        {
            // A combo cell whose value is not among its items raises DataError, so LoadGridData
            // writes only texts taken from these same lists.
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn()
            {
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192)
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 60,                                         // NB larger than similiar code
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            // With no list in field 5 the two yes/no texts of the current language are offered;
            // otherwise the comma-separated list is used as given.
            if (metadata[i, 5].Length == 0)
                if (!a_Form)
                    column.Items.AddRange(new object[] { OJ.V(14625), OJ.V(48756) });
                else
                    column.Items.AddRange(new object[] { OJ.V(113018), OJ.V(113025) });
            else
                column.Items.AddRange(IS.S(metadata[i, 5]));

            return column;
        }

        /// <summary>
        /// Combo box column with three choices and a blank entry
        /// </summary>
        private DataGridViewComboBoxColumn ComboLongColumn(int i)
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn()
            {
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192)
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 60,                                         // NB larger than similiar code
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            // The blank entry lets the "" that LP returns for an unknown position be a valid item.
            column.Items.AddRange(PS.Choices(PS.Choice3, a_Form));
            column.Items.Add("");

            return column;
        }

        /// <summary>
        /// Specific to non-edit text formatting
        /// </summary>
        private DataGridViewTextBoxColumn NonEditTextColumn(int i)
        {
            // Plain text with no value type, so edits arrive as strings, which
            // dgv_CellValueChanged stores unchanged.
            return new DataGridViewTextBoxColumn()
            {
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192),
                    NullValue = null
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Combo box column with the long list of choices, left justified
        /// </summary>
        private DataGridViewComboBoxColumn ComboListColumn(int i)
        {
            // Items are the current language's texts, which is the set GP maps stored values into.
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn()
            {
                DefaultCellStyle = new DataGridViewCellStyle()
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = Color.FromArgb(255, 247, 135),
                    ForeColor = Color.FromArgb(0, 0, 192)
                },
                HeaderText = HeaderText(i),
                ToolTipText = metadata[i, bShortDesc ? 0 : 1],
                Name = metadata[i, 3],
                Width = 80,                                         // NB larger than similiar code
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            column.Items.AddRange(PS.Choices(PS.ChoiceList, a_Form));

            return column;
        }

        /// <summary>
        /// Sets the line number text of a row added by the user
        /// </summary>
        private void dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Ignored during loading, where LoadGridData writes the labels itself.
            if (bSuppressCalc)
                return;

            int iterator = e.RowIndex;
            // Only the first added row is labelled, with its index plus one, so row index 4 gets
            // number 5.
            _viewer.Rows[e.RowIndex].Cells[OJ.V(112980)].Value = metadata[0, 2] + OJ.V(113015)
                         + (iterator + 1).ToString() + OJ.V(26177);
        }

        /// <summary>
        /// Column header text, taken from the metadata
        /// </summary>
        private string HeaderText(int i)
        {
            // When the header code contains the marker text the description is shown; otherwise
            // the header is the descriptor followed by the code.
            string D =
                metadata[i, 2].Contains(OJ.V(18426)) ?  // Excludes the "Lx-" coding here (by col. No)
                metadata[i, bShortDesc ? 0 : 1] :       // Col. descriptor used
                strDescriptor + metadata[i, 2];

            // Longer texts keep 10 characters plus a suffix text, so a 14-character header becomes
            // its first 10 characters and the suffix.
            return D.Length > 10 ? D.Substring(0, 10) + OJ.V(49187) : D;      // Even at 10 cells may overlap 
        }

        /// <summary>
        /// Click event opening the detail window for selected rows
        /// </summary>
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the row header column have index -1, which would be outside the metadata
            // array.
            if (e.ColumnIndex == -1)
                return;

            // Only columns whose field 6 equals this text open the detail window.
            if (!metadata[e.ColumnIndex, 6].Equals(OJ.V(113276)))
                return;

            bool bIsGrossAdjust = false;

            // For these five schedules a line whose flag starts with the code opens nothing; any
            // other line opens the window with the gross-adjust option.
            if (metadata[0, 3].Equals(OJ.V(87743))      // Gross receipts sched.
             || metadata[0, 3].Equals(OJ.V(58066))
             || metadata[0, 3].Equals(OJ.V(58073))
             || metadata[0, 3].Equals(OJ.V(58124))
             || metadata[0, 3].Equals(OJ.V(58087)))
            {
                if (_forms.RU(metadata[0, 3], OJ.V(113052), e.RowIndex).StartsWith(OJ.V(8417)))
                    return;

                bIsGrossAdjust = true;
            }

            // Opens a separate window that the click does not wait for; N carries the schedule
            // key. Schedules matching neither the prefix nor the suffix open nothing.
            if (metadata[0, 3].StartsWith(OJ.V(110648)) || metadata[0, 3].EndsWith(OJ.V(109883)))
            {
                new SY(bIsGrossAdjust)
                {
                    N = metadata[0, 3]
                }.Show();
            }
        }

        /// <summary>
        /// Remembers the current cell for key handling
        /// </summary>
        private void dgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Stored for dgv_PreviewKeyDown, which runs on KeyDown and has no cell indexes of its
            // own.
            iCol = e.ColumnIndex;
            iRow = e.RowIndex;
        }

        /// <summary>
        /// Key handling on the current cell
        /// </summary>
        private void dgv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys in unflagged columns are always passed to the grid.
            if (!metadata[iCol, 6].Equals(OJ.V(113276)))
            {
                e.Handled = false;
                return;
            }
            string t = _forms.RU(metadata[0, 3], OJ.V(113052), iRow);

            // In a flagged column, keys are swallowed unless the current line's flag starts with
            // the code, so those cells can only be typed into on lines marked by that code.
            e.Handled = !t.StartsWith(OJ.V(8417));
        }

        /// <summary>
        /// Override - proper Disposal of unmanaged C# resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is checked for null because IV never assigns it.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support
        /// </summary>
        private void IV()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();

            // Created before any property is set, because the setup below configures it and
            // attaches columns to it.
            _viewer = new DataGridView();
            this.c10 = new DataGridViewButtonColumn();
            this.c8 = new DataGridViewComboBoxColumn();
            header = new DataGridViewTextBoxColumn();
            c3 = new DataGridViewTextBoxColumn();
            c4 = new DataGridViewTextBoxColumn();
            this.c5 = new DataGridViewTextBoxColumn();
            this.c6 = new DataGridViewTextBoxColumn();
            this.c7 = new DataGridViewTextBoxColumn();
            this.c9 = new DataGridViewTextBoxColumn();
            c11 = new DataGridViewTextBoxColumn();
            this.c12 = new DataGridViewTextBoxColumn();
            this.c13 = new DataGridViewTextBoxColumn();
            this.c14 = new DataGridViewTextBoxColumn();
            this.c15 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(_viewer)).BeginInit();
            this.SuspendLayout();
            // 
            // _viewer
            // 
            _viewer.AllowUserToDeleteRows = false;
            _viewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Only these eight columns are placed in the grid, and NP removes them when the
            // metadata arrives.
            _viewer.Columns.AddRange(new DataGridViewColumn[] {
            this.c9,
            c11,
            this.c12,
            this.c13,
            this.c14,
            this.c10,
            this.c8,
            this.c15});
            _viewer.Dock = DockStyle.Fill;
            _viewer.Location = new Point(0, 0);
            _viewer.MultiSelect = false;
            _viewer.Name = OJ.V(113279);
            _viewer.Size = new Size(531, 329);
            _viewer.TabIndex = 0;
            // These handlers are attached here; CellContentClick and DataError are attached in the
            // constructor after IV returns.
            _viewer.CellClick += new DataGridViewCellEventHandler(dgv_CellClick);
            _viewer.CellEnter += new DataGridViewCellEventHandler(dgv_CellEnter);
            _viewer.CellValueChanged += new DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            _viewer.RowsAdded += new DataGridViewRowsAddedEventHandler(dgv_RowsAdded);
            // dgv_PreviewKeyDown is attached to KeyDown, so setting Handled there stops the grid
            // from acting on the key.
            _viewer.KeyDown += new KeyEventHandler(dgv_PreviewKeyDown);
            // 
            // c10
            // 
            this.c10.HeaderText = OJ.V(113306);
            this.c10.Name = OJ.V(113306);
            // 
            // c8
            // 
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(255, 247, 135);
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(0, 0, 192);
            this.c8.DefaultCellStyle = dataGridViewCellStyle1;
            this.c8.HeaderText = OJ.V(113319);
            // Fixed choice texts for this designer combo column.
            this.c8.Items.AddRange(new object[] {
            OJ.V(58646),
            OJ.V(58661),
            OJ.V(59061),
            OJ.V(113332)});
            this.c8.Name = OJ.V(113345);
            // 
            // header
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.ControlLight;
            dataGridViewCellStyle2.ForeColor = Color.Black;
            header.DefaultCellStyle = dataGridViewCellStyle2;
            header.HeaderText = OJ.V(112967);
            header.Name = OJ.V(80753);
            header.ReadOnly = true;
            // 
            // c3
            // 
            dataGridViewCellStyle3.Format = OJ.V(112996);
            dataGridViewCellStyle3.NullValue = null;
            c3.DefaultCellStyle = dataGridViewCellStyle3;
            c3.HeaderText = OJ.V(113356);
            c3.Name = OJ.V(80806);
            // 
            // c4
            // 
            dataGridViewCellStyle4.Format = OJ.V(113128);
            dataGridViewCellStyle4.NullValue = null;
            c4.DefaultCellStyle = dataGridViewCellStyle4;
            c4.HeaderText = OJ.V(113365);
            c4.Name = OJ.V(80878);
            // 
            // c5
            // 
            dataGridViewCellStyle5.Format = OJ.V(113378);
            dataGridViewCellStyle5.NullValue = null;
            this.c5.DefaultCellStyle = dataGridViewCellStyle5;
            this.c5.HeaderText = OJ.V(113389);
            this.c5.Name = OJ.V(113410);
            // 
            // c6
            // 
            dataGridViewCellStyle6.Format = OJ.V(113133);
            dataGridViewCellStyle6.NullValue = null;
            this.c6.DefaultCellStyle = dataGridViewCellStyle6;
            this.c6.HeaderText = OJ.V(113463);
            this.c6.Name = OJ.V(113478);
            // 
            // c7
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = Color.FromArgb(255, 247, 135);
            dataGridViewCellStyle7.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle7.Format = OJ.V(80714);
            dataGridViewCellStyle7.NullValue = null;
            this.c7.DefaultCellStyle = dataGridViewCellStyle7;
            this.c7.HeaderText = OJ.V(113531);
            this.c7.Name = OJ.V(113544);
            this.c7.Width = 80;
            // 
            // c9
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = SystemColors.WindowFrame;
            dataGridViewCellStyle8.Font = new Font(OJ.V(8505), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = Color.White;
            this.c9.DefaultCellStyle = dataGridViewCellStyle8;
            this.c9.HeaderText = OJ.V(112967);
            this.c9.Name = OJ.V(112980);
            this.c9.ReadOnly = true;
            // 
            // c11
            // 
            dataGridViewCellStyle9.Format = OJ.V(112996);
            dataGridViewCellStyle9.NullValue = null;
            c11.DefaultCellStyle = dataGridViewCellStyle9;
            c11.HeaderText = OJ.V(113356);
            c11.Name = OJ.V(113356);
            // 
            // c12
            // 
            dataGridViewCellStyle10.Format = OJ.V(113128);
            dataGridViewCellStyle10.NullValue = null;
            this.c12.DefaultCellStyle = dataGridViewCellStyle10;
            this.c12.HeaderText = OJ.V(113365);
            this.c12.Name = OJ.V(113365);
            // 
            // c13
            // 
            dataGridViewCellStyle11.Format = OJ.V(113378);
            dataGridViewCellStyle11.NullValue = null;
            this.c13.DefaultCellStyle = dataGridViewCellStyle11;
            this.c13.HeaderText = OJ.V(113389);
            this.c13.Name = OJ.V(113389);
            // 
            // c14
            // 
            dataGridViewCellStyle12.Format = OJ.V(113133);
            dataGridViewCellStyle12.NullValue = null;
            this.c14.DefaultCellStyle = dataGridViewCellStyle12;
            this.c14.HeaderText = OJ.V(113463);
            this.c14.Name = OJ.V(113463);
            // 
            // c15
            // 
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.BackColor = Color.FromArgb(255, 247, 135);
            dataGridViewCellStyle13.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle13.Format = OJ.V(80714);
            // Unlike the other designer columns, c15 shows a text in place of a null value.
            dataGridViewCellStyle13.NullValue = OJ.V(8420);
            this.c15.DefaultCellStyle = dataGridViewCellStyle13;
            this.c15.HeaderText = OJ.V(113531);
            this.c15.Name = OJ.V(113597);
            this.c15.Width = 80;
            // 
            // NY
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_viewer);
            this.Name = OJ.V(113608);
            this.Size = new Size(531, 329);
            ((System.ComponentModel.ISupportInitialize)(_viewer)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    
        /// <summary>
        /// The texts of the two choice columns in both text sets (a_Form picks the second), and the
        /// mapping between them and what is stored: the long list stores its text, the three-way
        /// list its position ("0", "1", "2").
        /// </summary>
        private static class PS
        {
            /// <summary>
            /// Row 0 holds the texts of the default language and row 1 the French ones, one column
            /// per choice, so the same position is the same choice in both rows. Where both rows
            /// hold the same id the text is shared and Find returns its position either way.
            /// </summary>
            internal static readonly int[,] ChoiceList = {
                { 58750, 58848, 58932, 58986, 59048, 58646, 59061, 59078, 58661, 58676, 59103, 59197, 59208, 112596 },
                { 58801, 58889, 58955, 59013, 59048, 58646, 59061, 59078, 58661, 58709, 59146, 59197, 59208, 112596 } };
            /// <summary>
            /// Three choices per language; positions 0 to 2 are what XP stores and LP reads back.
            /// </summary>
            internal static readonly int[,] Choice3 = { { 113172, 113179, 113212 }, { 113229, 113236, 113265 } };

            internal static object[] Choices(int[,] ids, bool second)
            {
                // One text per column of ids; second picks row 1.
                object[] texts = new object[ids.GetLength(1)];
                for (int i = 0; i < texts.Length; i++)
                    texts[i] = OJ.V(ids[second ? 1 : 0, i]);
                return texts;
            }

            /// <summary>The position of a text in either set, or -1.</summary>
            private static int Find(int[,] ids, string text)
            {
                // Row 0 is searched before row 1 and the first match wins, so a text of either
                // language maps to the same position.
                for (int set = 0; set < 2; set++)
                    for (int i = 0; i < ids.GetLength(1); i++)
                        if (OJ.V(ids[set, i]) == text)
                            return i;
                return -1;
            }

            /// <summary>A stored text of the long list, shown in the current text set.</summary>
            internal static string GP(string stored)
            {
                int i = Find(ChoiceList, stored);
                // Text not in either row is shown unchanged, which a combo column with these items
                // then rejects through DataError.
                return i == -1 ? stored : OJ.V(ChoiceList[YFI.B == TaxFormLanguage.French ? 1 : 0, i]);
            }

            /// <summary>A stored position of the three-way list, shown as its text ("" when none).</summary>
            internal static string LP(string stored)
            {
                int i;
                // "2" gives the third text of the current language; "3", "-1" or non-numeric text
                // give "".
                return int.TryParse(stored, out i) && i >= 0 && i < 3 ? OJ.V(Choice3[YFI.B == TaxFormLanguage.French ? 1 : 0, i]) : "";
            }

            /// <summary>The position stored for a text of the three-way list ("" when none).</summary>
            internal static string XP(string text)
            {
                int i = Find(Choice3, text);
                // The second text of either language gives "1"; the blank entry gives "".
                return i == -1 ? "" : i.ToString();
            }
        }

        /// <summary>A column's choice list from the metadata: its entries, separated by commas.</summary>
        private static class IS
        {
            internal static object[] S(string list)
            {
                // Split does not trim, so "A, B" yields "A" and " B"; the string array is returned
                // as object[] through array covariance, ready for Items.AddRange.
                return list.Split(',');
            }
        }
    }
}
