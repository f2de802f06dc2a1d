using System;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    // The panels the client wizard YB places on its pages, with the members YB calls. Their own
    // fields and captions are not in the code; each keeps only what YB shows of it.

    /// <summary>The panel of page BI (section JH of page GH): YV loads it from the current return, UV saves it.</summary>
    public class TC : UserControl
    {
        public TC() { Dock = DockStyle.Fill; }
        public void YV() { }
        public void UV() { }
    }

    /// <summary>The panel of page NI (section KH of page GH): GI loads it, XI saves it.</summary>
    public class FS : UserControl
    {
        public FS() { Dock = DockStyle.Fill; }
        public void GI() { }
        public void XI() { }
    }

    /// <summary>The panel of page BU (section RH of page GH): XP loads it, DP saves it.</summary>
    public class AH : UserControl
    {
        public void XP() { }
        public void DP() { }
    }

    /// <summary>The panel of page WB (section DH of page GH) for a return: BI saves it when the page is left.</summary>
    public class RB : UserControl
    {
        public RB(TaxEngineManager data) { Size = new Size(693, 468); }
        public void BI() { }
    }

    /// <summary>The panel of the wizard's last page; while VP is set it is busy and the wizard stays on the page.</summary>
    public class AU : UserControl
    {
        public bool VP { get; private set; }
    }

    /// <summary>
    /// The province questions of page SY under its land-residence question (Tlicho, which the page
    /// itself asks): U or V loads them, and each answer goes into UserInfo as it is given. The
    /// engine's NETFILE and barcode data show what each province adds: British Columbia (AZ) the
    /// First Nation's five-character id and the First Nation question (Tlicho2), the Northwest
    /// Territories (OC) the Deline lands question (Tlicho2) and the First Nation question
    /// (FirstNationId); Newfoundland and Labrador (QX) adds none.
    /// </summary>
    public class ProvinceQuestions : UserControl
    {
        private int top = 8;

        public ProvinceQuestions() { Size = new Size(652, 150); }

        private void AddRow(string column, params Control[] answers)
        {
            Panel row = new Panel { Location = new Point(10, top), Size = new Size(600, 24) };
            top += 28;
            row.Controls.Add(new Label { Text = column, Location = new Point(0, 3), AutoSize = true });
            row.Controls.AddRange(answers);
            Controls.Add(row);
        }

        protected void AddYesNo(string column)
        {
            TaxEngineManager data = YFI.NV;
            string answer = data.GetString("UserInfo", column);
            RadioButton yes = new RadioButton { Text = "Yes", Location = new Point(306, 0), AutoSize = true, Checked = answer.Equals("Yes") };
            RadioButton no = new RadioButton { Text = "No", Location = new Point(386, 0), AutoSize = true, Checked = answer.Equals("No") };
            yes.CheckedChanged += (s, e) => { if (yes.Checked) data.SetData("UserInfo", column, 0, "Yes"); };
            no.CheckedChanged += (s, e) => { if (no.Checked) data.SetData("UserInfo", column, 0, "No"); };
            AddRow(column, yes, no);
        }

        protected void AddText(string column, int length)
        {
            TaxEngineManager data = YFI.NV;
            TextBox box = new TextBox { MaxLength = length, Text = data.GetString("UserInfo", column), Location = new Point(306, 0), Width = 80 };
            box.TextChanged += (s, e) => data.SetData("UserInfo", column, 0, box.Text);
            AddRow(column, box);
        }
    }

    public class AZ : ProvinceQuestions { public void U() { AddText("FirstNationId", 5); AddYesNo("Tlicho2"); } }
    public class OC : ProvinceQuestions { public void U() { AddYesNo("Tlicho2"); AddYesNo("FirstNationId"); } }
    public class QX : UserControl { public void V() { } }

    /// <summary>
    /// The Québec questions that replace page SY's content: the sex that the TP-1 identification
    /// requires ("1" or "2", in TP_D.Sex). JP tells whether it is answered; BP is raised on each answer.
    /// </summary>
    public class HB : UserControl
    {
        public delegate void EB(HB sender);
        public event EB BP;

        private readonly TaxEngineManager taxData;
        private readonly RadioButton first = new RadioButton { Location = new Point(40, 40), AutoSize = true };
        private readonly RadioButton second = new RadioButton { Location = new Point(40, 70), AutoSize = true };

        public HB(TaxEngineManager data)
        {
            taxData = data;
            Size = new Size(693, 468);
            string sex = data.RU("TP_D", "Sex");
            first.Checked = sex.Equals("1");
            second.Checked = sex.Equals("2");
            first.CheckedChanged += Answered;
            second.CheckedChanged += Answered;
            Controls.AddRange(new Control[] { first, second });
        }

        public bool JP { get { return first.Checked || second.Checked; } }

        private void Answered(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked) return;
            taxData.QZ("TP_D", "Sex", 0, first.Checked ? "1" : "2");
            BP?.Invoke(this);
        }
    }

    /// <summary>The province page JB's panel for the return's province (one class per province it has).</summary>
    public class MC : UserControl { public MC(TaxEngineManager data) { } }
    public class HC : UserControl { public HC(TaxEngineManager data) { } }
    public class XC : UserControl { public XC(TaxEngineManager data) { } }
    public class CC : UserControl { public CC(TaxEngineManager data) { } }
    public class GC : UserControl { public GC(TaxEngineManager data) { } }
    public class DC : UserControl { public DC(TaxEngineManager data) { } }

    /// <summary>Asks for one line of text: M is the text shown and typed; OK or Cancel closes it.</summary>
    public class IU : Form
    {
        private readonly TextBox text = new TextBox { Location = new Point(12, 16), Width = 320 };

        public IU()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(344, 90);
            Controls.AddRange(new Control[] { text, new VC { Dock = DockStyle.Bottom, Height = 40, R = true } });
        }

        public string M { get { return text.Text; } set { text.Text = value; } }
    }
}
