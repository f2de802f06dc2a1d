using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// A dialog of the main window: the program's title and an OK/Cancel bar that closes it with its
    /// result. The dialogs below add what their callers read.
    /// </summary>
    public class ProgramDialog : Form
    {
        protected readonly VC Buttons = new VC { Dock = DockStyle.Bottom, Height = 40, R = true };

        public ProgramDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 320);
            Text = OJ.V(23484) + TaxEngineManager.V;
            Controls.Add(Buttons);
        }

        /// <summary>A read-only text filling the dialog above the buttons.</summary>
        protected TextBox AddText(string text)
        {
            TextBox box = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = text };
            Controls.Add(box);
            box.BringToFront();
            return box;
        }
    }

    /// <summary>
    /// A dialog about one return (Data), with its boxes one under the other, each under the name of
    /// the engine column it shows.
    /// </summary>
    public class ReturnDialog : ProgramDialog
    {
        protected readonly TaxEngineManager Data;
        private TableLayoutPanel fields;

        public ReturnDialog(TaxEngineManager data)
        {
            Data = data;
        }

        /// <summary>A box under its caption; a box that is not editable shows a computed or slip amount.</summary>
        protected TextBox AddField(string caption, string text, bool editable = true)
        {
            return AddRow(caption, new TextBox { Text = text, ReadOnly = !editable, Width = 120 });
        }

        protected CheckBox AddCheck(string caption, bool value)
        {
            return AddRow(caption, new CheckBox { Checked = value, AutoSize = true });
        }

        private T AddRow<T>(string caption, T input) where T : Control
        {
            if (fields == null)
            {
                fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoScroll = true };
                Controls.Add(fields);
                fields.BringToFront();
            }
            fields.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, fields.RowCount);
            fields.Controls.Add(input, 1, fields.RowCount++);
            return input;
        }

        /// <summary>A box for each column of a table of the return, loaded with its value.</summary>
        protected Dictionary<string, TextBox> AddFields(string table, params string[] columns)
        {
            Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();
            foreach (string column in columns)
            {
                boxes.Add(column, AddField(column, Data.RU(table, column)));
            }
            return boxes;
        }

        /// <summary>The button beside an amount that lists its details; on OK the amount becomes their total.</summary>
        protected void AddDetails(ZL list, TextBox amount)
        {
            Button details = new Button { Text = "...", Width = 30 };
            fields.Controls.Add(details, 2, fields.GetRow(amount));
            details.Click += (s, e) =>
            {
                if (list.ShowDialog(this) == DialogResult.OK)
                {
                    amount.Text = AmountText(list.Total);
                }
            };
            Disposed += (s, e) => list.Dispose();
        }

        /// <summary>The amount of a box: group separators and spaces are ignored, a text that is no number is 0.</summary>
        protected static double Amount(TextBox box)
        {
            double value;
            return double.TryParse(box.Text.Replace(",", "").Replace(" ", "").Trim(), out value) ? value : 0;
        }

        /// <summary>An amount with two decimals, nothing for zero.</summary>
        protected static string AmountText(double amount)
        {
            return amount != 0 ? string.Format("{0:#.00}", amount) : "";
        }

        /// <summary>A total as the worksheets show it: a whole amount gets ".0".</summary>
        protected static string TotalText(double amount)
        {
            string text = amount.ToString();
            return text.IndexOf(".") == -1 ? text + ".0" : text;
        }
    }

    /// <summary>
    /// A dialog about one return that may end by asking for a form to be opened: its result is the
    /// form's name, or OJ.V(61617) for none.
    /// </summary>
    public class FormChoiceDialog : ReturnDialog
    {
        protected string Choice = OJ.V(61617);

        public FormChoiceDialog(TaxEngineManager data) : base(data)
        {
        }

        /// <summary>Offers the first copy of a form of the return, which OK opens.</summary>
        protected void Offer(string form)
        {
            Choice = form;
            AddText(form);
        }
    }

    /// <summary>
    /// The main window's form links that open a form of the return: employment expenses (VN,
    /// T777), rental income (YG, T776), farming income (GL, T2042), and for RH the business form
    /// of its kind (0 T2124, 6 T2124C, 12 T2032, 18 T2121; any other kind opens nothing).
    /// </summary>
    public class VN : FormChoiceDialog { public VN(TaxEngineManager data) : base(data) { Offer("FT777(1)"); } public string DP { get { return Choice; } } }
    public class YG : FormChoiceDialog { public YG(TaxEngineManager data) : base(data) { Offer("FT776(1)"); } public string EV { get { return Choice; } } }
    public class NG : FormChoiceDialog { public NG(TaxEngineManager data) : base(data) { } public string EV { get { return Choice; } } }
    public class GL : FormChoiceDialog { public GL(TaxEngineManager data) : base(data) { Offer("FT2042(1)"); } public string KV { get { return Choice; } } }

    public class RH : FormChoiceDialog
    {
        public RH(TaxEngineManager data, int kind) : base(data)
        {
            switch (kind)
            {
                case 0: Offer("FT2124(1)"); break;
                case 6: Offer("FT2124C(1)"); break;
                case 12: Offer("FT2032(1)"); break;
                case 18: Offer("FT2121(1)"); break;
            }
        }

        public string CV { get { return Choice; } }
    }

    public class EG : ReturnDialog { public EG(TaxEngineManager data) : base(data) { } }
    public class WX : ReturnDialog { public WX(TaxEngineManager data) : base(data) { } }

    public class OL : ProgramDialog { }
    public class JE : ProgramDialog { }
    public class HH : ProgramDialog { }
    public class XE : ProgramDialog { }
    public class JU : ProgramDialog { }
    public class JG : ProgramDialog { }
    public class JZ : ProgramDialog { }
    public class WC : ProgramDialog { }

    /// <summary>Shown instead of a message when BV says the tool is there.</summary>
    public class YN : ProgramDialog
    {
        public static bool BV { get; set; }
    }

    /// <summary>Opened from the e-file menu when B, asked first, accepts.</summary>
    public class BU : ProgramDialog
    {
        public bool B(IWin32Window owner)
        {
            return YFI.NV != null;
        }
    }

    /// <summary>The attachments window (true: the provincial one).</summary>
    public class JC : ProgramDialog { public JC() { } public JC(bool provincial) { } }

    /// <summary>
    /// The pension split optimizer of linked returns: SB, with the progress of its search. O: opened
    /// from the T1032 election, so the split is on and not offered. OK applies the amount found,
    /// Cancel puts back the amounts the returns had.
    /// </summary>
    public class EU : ProgramDialog
    {
        private readonly SB optimizer = new SB { Dock = DockStyle.Fill };
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom, Maximum = 100 };
        private readonly Button search = new Button { Dock = DockStyle.Bottom, Text = "Optimize" };

        public EU(bool fromElection)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(640, 520);
            Controls.AddRange(new Control[] { optimizer, search, progress });
            optimizer.BringToFront();
            optimizer.O += (s, step) => progress.Value = Math.Min(step, progress.Maximum);
            search.Click += (s, e) => optimizer.MZ();
            Buttons.A += (s, e) => { optimizer.DZ(); Close(); };
            Buttons.W += (s, e) => { optimizer.TZ(); Close(); };
            if (fromElection)
            {
                Load += (s, e) => optimizer.GZ = true;
            }
        }
    }

    /// <summary>
    /// A change of marital status during the year, for the status Q ('M' married, 'W' widowed, 'S'
    /// separated or divorced), set before it is shown: the netfile answers (L5522) and, for a
    /// widow, the spouse's date of death.
    /// </summary>
    public class HX : ProgramDialog
    {
        private readonly CheckBox confirm = new CheckBox { Location = new Point(12, 12), AutoSize = true };
        private readonly CheckBox breakdown = new CheckBox { Location = new Point(12, 40), AutoSize = true };
        private readonly CheckBox widowed = new CheckBox { Location = new Point(12, 12), AutoSize = true };
        private readonly DateTimePicker dateOfDeath = new DateTimePicker { Location = new Point(32, 40) };
        private readonly CheckBox childCare = new CheckBox { Location = new Point(12, 70), AutoSize = true };

        public HX()
        {
            ClientSize = new Size(420, 160);
            breakdown.Text = "of 90 days or more that included December 31, " + TaxEngineManager.V;
            Load += (s, e) => Init();
            Buttons.A += Save;
            widowed.CheckedChanged += (s, e) => WidowedChanged();
            childCare.Click += (s, e) => Data.QZ("UserT778", "WdwClm", childCare.Checked ? "Yes" : "No");
        }

        public char Q { get; set; }

        private static TaxEngineManager Data { get { return YFI.NV; } }

        /// <summary>True when a dependant has a child care expense above zero.</summary>
        private static bool HasChildCareExp
        {
            get
            {
                foreach (System.Data.DataRow row in Data.NZ("DependExp").Rows)
                {
                    TaxDataRep.DependExpRow expense = (TaxDataRep.DependExpRow)row;
                    if (!expense.IsexpNull() && expense.exp > 0)
                        return true;
                }
                return false;
            }
        }

        private void Init()
        {
            if (Q == 'W')
            {
                Controls.AddRange(new Control[] { widowed, dateOfDeath, childCare });
                widowed.Checked = Data.FV("NETFILE", "L5522_2");
                string date = Data.JU("UserInfo", "SpouseDOD").ToString();
                if (widowed.Checked && date.Length == 8)
                {
                    dateOfDeath.Value = new DateTime(Convert.ToInt32(date.Substring(0, 4)), Convert.ToInt32(date.Substring(4, 2)), Convert.ToInt32(date.Substring(6, 2)));
                    childCare.Checked = HasChildCareExp && Data.FV("UserT778", "WdwClm");
                }
                WidowedChanged();
            }
            else
            {
                Controls.AddRange(new Control[] { confirm, breakdown });
                breakdown.Visible = Q != 'M';
                confirm.Checked = Data.FV("NETFILE", Q == 'M' ? "L5522_4" : "L5522_5");
                breakdown.Checked = Q != 'M' && Data.FV("NETFILE", "L5522_b");
            }
        }

        /// <summary>The child care claim is offered only to a widow with a child care expense.</summary>
        private void WidowedChanged()
        {
            dateOfDeath.Enabled = widowed.Checked;
            childCare.Visible = widowed.Checked && HasChildCareExp;
            if (!childCare.Visible)
                childCare.Checked = false;
        }

        private void Save(object sender, EventArgs e)
        {
            if (Q == 'W')
            {
                Data.QZ("NETFILE", "L5522_b", "No");
                Data.QZ("NETFILE", "L5522_2", widowed.Checked ? "Yes" : "No");
                if (widowed.Checked)
                {
                    DateTime death = dateOfDeath.Value.Date;
                    Data.QZ("NETFILE", "L5522_3", death < new DateTime(TaxEngineManager.P, 6, 30) ? "Yes" : "No");
                    Data.QZ("NETFILE", "L5522_5", "Yes");
                    Data.QZ("UserInfo", "SpouseDOD", 0, death.ToString("yyyyMMdd"));
                }
                else
                {
                    Data.QZ("NETFILE", "L5522_3", "No");
                    Data.QZ("UserInfo", "SpouseDOD", 0, "");
                }
            }
            else if (Q == 'M')
            {
                Data.QZ("NETFILE", "L5522_b", "No");
                Data.QZ("NETFILE", "L5522_4", confirm.Checked ? "Yes" : "No");
            }
            else
            {
                Data.QZ("NETFILE", "L5522_5", confirm.Checked ? "Yes" : "No");
                Data.QZ("NETFILE", "L5522_b", breakdown.Checked ? "Yes" : "No");
            }
            Data.QZ("NETFILE", "L5522_1", widowed.Checked || confirm.Checked ? "Yes" : "No");
        }
    }

    /// <summary>
    /// Picks a dependant of the return (those with a child entry): L is the position chosen in the
    /// list, the first one until another is chosen.
    /// </summary>
    public class OB : ProgramDialog
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        public OB(TaxEngineManager data)
        {
            foreach (System.Data.DataRow row in data.NZ("Dependant").Rows)
            {
                TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                if (dependant != null && !dependant.IschildNull() && dependant.child.Length > 0)
                {
                    list.Items.Add(dependant.fname + " " + dependant.lname);
                }
            }
            if (list.Items.Count != 0)
            {
                list.SelectedIndex = 0;
            }
            Controls.Add(list);
            list.BringToFront();
        }

        public int L { get { return list.SelectedIndex; } }
    }

    /// <summary>A choice from a list for a field (P the table, V the column, Z the row).</summary>
    public class YU : ProgramDialog { public YU(string table, string column, int row) { } }

    /// <summary>As YU, for the other kinds of list (O).</summary>
    public class EX : ProgramDialog { public EX(LS kind, string table, string column, int row) { } }

    /// <summary>Asks for the name of a form to open (C).</summary>
    public class DM : ProgramDialog
    {
        private readonly TextBox name = new TextBox { Location = new Point(12, 20), Width = 300 };

        public DM()
        {
            ClientSize = new Size(330, 100);
            Controls.Add(name);
        }

        public string C { get { return name.Text; } }
    }

    /// <summary>A message with its title and icon.</summary>
    public class SL : ProgramDialog
    {
        public SL(string message, string title, Icon icon)
        {
            Text = title;
            ClientSize = new Size(420, 160);
            Controls.Add(new PictureBox { Image = icon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
            Controls.Add(new Label { Text = message, Location = new Point(56, 12), Size = new Size(350, 100) });
        }
    }

    /// <summary>A text in a window: messages (YY, KU), a help text (ZL with U), a text with its title (XN), the error that ended the program (XG).</summary>
    public class YY : ProgramDialog { public YY(string text) { AddText(text); } }
    public class KU : ProgramDialog { public KU(string text) { AddText(text); } }
    public class XG : ProgramDialog { public XG(string text) { AddText(text); } }
    public class XN : ProgramDialog { public XN(string text, string title) { Text = title; AddText(text); } }

    /// <summary>
    /// The detailed amounts of a line: the descriptions and amounts of the table's rows, edited in a
    /// grid under their total; OK writes them back in order, or the caller does later through
    /// Commit. U is the window's title.
    /// </summary>
    public class ZL : ProgramDialog
    {
        private readonly string table;

        public ZL(string table) : this(table, true) { }

        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = false };
        private readonly Label total = new Label { Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleRight };

        public ZL(string table, bool commitOnOk)
        {
            this.table = table;
            ClientSize = new Size(480, 360);
            grid.Columns.Add("Desc", "");
            grid.Columns.Add("Amount", "");
            grid.Columns[0].Width = 330;
            TaxEngineManager data = YFI.NV;
            for (int i = 0; i < data.PU(table); i++)
            {
                double amount = data.MU(table, "Amount", i);
                if (amount >= 0.0001 || amount <= -0.0001)
                {
                    grid.Rows.Add(data.RU(table, "Desc", i), amount.ToString("#.##"));
                }
            }
            Controls.Add(grid);
            Controls.Add(total);
            grid.BringToFront();
            grid.CellValueChanged += (s, e) => ReCalc();
            grid.RowsRemoved += (s, e) => ReCalc();
            Buttons.A += (s, e) => { if (commitOnOk) Commit(); };
            ReCalc();
        }

        public string U { get { return Text; } set { Text = value; } }

        public double Total
        {
            get
            {
                double sum = 0;
                foreach (KeyValuePair<string, double> entry in Entries())
                {
                    sum += entry.Value;
                }
                return sum;
            }
        }

        private IEnumerable<KeyValuePair<string, double>> Entries()
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                double amount;
                if (!row.IsNewRow && double.TryParse(Convert.ToString(row.Cells[1].Value).Replace(",", ""), out amount))
                {
                    yield return new KeyValuePair<string, double>(Convert.ToString(row.Cells[0].Value), amount);
                }
            }
        }

        private void ReCalc()
        {
            total.Text = Total.ToString("#.##");
        }

        /// <summary>Clears the table's rows, then writes the entries in order (descriptions of up to 127 characters).</summary>
        public void Commit()
        {
            TaxEngineManager data = YFI.NV;
            data.StartTransaction();
            try
            {
                for (int i = 0; i < data.PU(table); i++)
                {
                    data.QZ(table, "Desc", i, "");
                    data.QZ(table, "Amount", i, 0.0);
                }
                int row = 0;
                foreach (KeyValuePair<string, double> entry in Entries())
                {
                    data.QZ(table, "Desc", row, entry.Key.Length > 127 ? entry.Key.Substring(0, 127) : entry.Key);
                    data.QZ(table, "Amount", row++, entry.Value);
                }
            }
            finally
            {
                data.CommitTransaction();
            }
            data.JZ(table);
        }
    }

    /// <summary>Two texts, one under the other.</summary>
    public class ML : ProgramDialog
    {
        public ML(string first, string second) { AddText(first + Environment.NewLine + Environment.NewLine + second); }
    }

    /// <summary>The rows of a table (string[row, column]), the one at the index selected.</summary>
    public class IG : ProgramDialog
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public IG(string[,] rows) : this(rows, -1) { }

        public IG(string[,] rows, int index)
        {
            ClientSize = new Size(600, 360);
            for (int column = 0; column < rows.GetLength(1); column++)
            {
                list.Columns.Add("", 150);
            }
            for (int row = 0; row < rows.GetLength(0); row++)
            {
                string[] cells = new string[rows.GetLength(1)];
                for (int column = 0; column < cells.Length; column++)
                {
                    cells[column] = rows[row, column];
                }
                list.Items.Add(new ListViewItem(cells) { Selected = row == index });
            }
            Controls.Add(list);
            list.BringToFront();
        }
    }

    /// <summary>A date no later than M, starting at C; L is set when a date was chosen (OK).</summary>
    public class HQY : ProgramDialog
    {
        private readonly DateTimePicker picker = new DateTimePicker { Location = new Point(12, 20) };

        public HQY()
        {
            ClientSize = new Size(260, 100);
            Controls.Add(picker);
            Buttons.A += (s, e) => L = true;
        }

        public DateTime M { get { return picker.MaxDate; } set { picker.MaxDate = value; } }
        public DateTime C { get { return picker.Value; } set { picker.Value = value; } }
        public bool L { get; private set; }
    }

    /// <summary>Asked on exit while the program is not registered; Cancel keeps it open.</summary>
    public class KB : ProgramDialog { }

    /// <summary>About the program: its name, version and build date.</summary>
    public class UX : ProgramDialog
    {
        public UX()
        {
            AddText(OJ.V(23484) + TaxEngineManager.V + Environment.NewLine + TaxFormProcessor.JOP + Environment.NewLine + TaxFormProcessor.B);
        }
    }

    /// <summary>The file's password: A removes it, R is the new one.</summary>
    public class RL : ProgramDialog
    {
        private readonly CheckBox remove = new CheckBox { Text = "Remove the password", Location = new Point(12, 50), AutoSize = true };
        private readonly TextBox password = new TextBox { Location = new Point(12, 20), Width = 300, UseSystemPasswordChar = true };

        public RL()
        {
            ClientSize = new Size(330, 130);
            Controls.AddRange(new Control[] { password, remove });
        }

        public bool A { get { return remove.Checked; } }
        public string R { get { return password.Text; } }
    }

    /// <summary>
    /// Registration: the serial typed is checked by the licence (BP); a good one is stored where the
    /// main window reads it.
    /// </summary>
    public class SH : ProgramDialog
    {
        private static readonly int[] SerialKeys = { 74679, 74692, 74705, 74718, 74731 };
        private readonly TextBox serial = new TextBox { Location = new Point(12, 20), Width = 400 };

        public SH()
        {
            ClientSize = new Size(430, 100);
            Controls.Add(serial);
            Buttons.R = false;
            Buttons.A += Register;
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        public SeriousBit.Licensing.SerialsManager BP { get; set; }

        private void Register(object sender, EventArgs e)
        {
            if (!BP.IsValid(serial.Text))
            {
                MessageBox.Show(this, TaxEngineNLS.L(MSGID.InvalidPin), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            for (int i = 0; i < SerialKeys.Length; i++)
            {
                ApplicationStorage.SetProperty(OJ.V(SerialKeys[i]), i == 0 ? serial.Text : "");
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Adds and removes forms of the return: every form of the federal (JP) and provincial (AP)
    /// catalogs, checked when open; on OK the forms whose check changed are marked (K).
    /// </summary>
    public class SG : ProgramDialog
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly System.Collections.Generic.List<T> forms = new System.Collections.Generic.List<T>();

        public SG(Q federal, EP provincial)
        {
            ClientSize = new Size(480, 480);
            forms.AddRange(federal.GZ);
            forms.AddRange(((Q)provincial).GZ);
            foreach (T form in forms)
            {
                list.Items.Add(form.D + "  " + form.MP, form.XP);
            }
            Controls.Add(list);
            list.BringToFront();
            Buttons.A += (s, e) =>
            {
                for (int i = 0; i < forms.Count; i++)
                {
                    forms[i].K = list.GetItemChecked(i) != forms[i].XP;
                }
            };
        }
    }

    /// <summary>The window of a schedule's details (N), in gross-adjust mode or not.</summary>
    public class SY : ProgramDialog
    {
        public SY(bool grossAdjust) { }
        public string N { get; set; }
    }

    /// <summary>
    /// ReFILE: the return's last filing (its confirmation GP), to be confirmed before it is sent
    /// again; OK is enabled once both boxes are ticked.
    /// </summary>
    public class XU : ProgramDialog
    {
        private readonly CheckBox first = new CheckBox { Location = new Point(12, 60), AutoSize = true };
        private readonly CheckBox second = new CheckBox { Location = new Point(12, 84), AutoSize = true };

        public XU()
        {
            ClientSize = new Size(420, 160);
            GP = YFI.NV.GetString("UserInfo", "Confirmation");
            Controls.Add(new Label { Text = GP + "  " + YFI.NV.GetString("UserInfo", "FileTmDt"), Location = new Point(12, 20), AutoSize = true });
            Controls.AddRange(new Control[] { first, second });
            Buttons.R = false;
            Buttons.A += (s, e) => { if (first.Checked && second.Checked) DialogResult = DialogResult.OK; };
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        public string GP { get; private set; }
    }
}
