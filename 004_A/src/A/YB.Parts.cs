using System;
using System.Drawing;
using System.Windows.Forms;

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
        public RB(DFI data) { Size = new Size(693, 468); }
        public void BI() { }
    }

    /// <summary>The panel of the wizard's last page; while VP is set it is busy and the wizard stays on the page.</summary>
    public class AU : UserControl
    {
        public bool VP { get; private set; }
    }

    /// <summary>The province questions of page SY for British Columbia (AZ), Northwest Territories (OC) and Newfoundland and Labrador (QX): U or V loads them.</summary>
    public class AZ : UserControl { public void U() { } }
    public class OC : UserControl { public void U() { } }
    public class QX : UserControl { public void V() { } }

    /// <summary>
    /// The Québec questions that replace page SY's content: the sex that the TP-1 identification
    /// requires ("1" or "2", in TP_D.Sex). JP tells whether it is answered; BP is raised on each answer.
    /// </summary>
    public class HB : UserControl
    {
        public delegate void EB(HB sender);
        public event EB BP;

        private readonly DFI taxData;
        private readonly RadioButton first = new RadioButton { Location = new Point(40, 40), AutoSize = true };
        private readonly RadioButton second = new RadioButton { Location = new Point(40, 70), AutoSize = true };

        public HB(DFI data)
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
    public class MC : UserControl { public MC(DFI data) { } }
    public class HC : UserControl { public HC(DFI data) { } }
    public class XC : UserControl { public XC(DFI data) { } }
    public class CC : UserControl { public CC(DFI data) { } }
    public class GC : UserControl { public GC(DFI data) { } }
    public class DC : UserControl { public DC(DFI data) { } }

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
