using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The NETFILE dialog: the e-file panel (WN) for the current return, a ReFILE when L is set (C is
    /// the filing it replaces). After it closes, B holds the errors found, N the warnings, and M asks
    /// for the return's form to be shown.
    /// </summary>
    public class OM : Form
    {
        private WN panel;

        public OM()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(660, 560);
        }

        public bool L { get; set; }
        public string C { get; set; }
        public StringCollection B { get { return panel.TD; } }
        public StringCollection N { get { return panel.KD; } }
        public bool M { get { return panel.JX; } }

        /// <summary>Sets the panel up for the current return; false when no return is open.</summary>
        public bool V()
        {
            if (YFI.NV == null)
            {
                return false;
            }
            Controls.Clear();
            panel = new WN { Dock = DockStyle.Fill, R = L };
            Controls.Add(panel);
            Text = OJ.V(23484) + TaxEngineManager.V + (L ? " " + C : "");
            return true;
        }
    }
}
