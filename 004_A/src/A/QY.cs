using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The data page of one section of the return (a schedule of LY) shown in a panel, as the
    /// schedule grid NY. S is the section shown ("" for none); each section method shows its page,
    /// rebuilding it when reload is set or another section was shown. C is the language: changing
    /// it rebuilds the page shown.
    /// </summary>
    public class QY
    {
        private readonly Control panel;
        private NY page;
        private string[,] shown;
        private bool c;
        public string S = "";

        /// <summary>The pages edit the current return (taxData, YFI.NV), in panel.</summary>
        public QY(TaxEngineManager taxData, Control panel)
        {
            this.panel = panel;
        }

        public bool C
        {
            get { return c; }
            set
            {
                c = value;
                if (shown != null) Show(shown, true);
            }
        }

        /// <summary>Takes the page away; the next section shown is built afresh.</summary>
        public void M()
        {
            if (page != null)
            {
                panel.Controls.Remove(page);
                page.Dispose();
            }
            page = null;
            shown = null;
            S = "";
        }

        private void Show(string[,] schedule, bool reload)
        {
            if (page != null && schedule == shown && !reload) return;
            M();
            page = new NY();
            page.Dock = DockStyle.Fill;
            panel.Controls.Add(page);
            page.BringToFront();
            shown = schedule;
            S = schedule[0, 3];
            page.NP(schedule);
        }

        public void D(bool reload) { Show(LY.O, reload); }
        public void EP(bool reload) { Show(LY.P, reload); }
        public void T(bool reload) { Show(LY.V, reload); }
        public void K(bool reload) { Show(LY.Z, reload); }
        public void R(bool reload) { Show(LY.U, reload); }
        public void A(bool reload) { Show(LY.S, reload); }
        public void W(bool reload) { Show(LY.B, reload); }
        public void Q(bool reload) { Show(LY.N, reload); }
        public void OP(bool reload) { Show(LY.L, reload); }
        public void PP(bool reload) { Show(LY.C, reload); }
        public void VP(bool reload) { Show(LY.D, reload); }
        public void ZP(bool reload) { Show(LY.T, reload); }
        public void IP(bool reload) { Show(LY.K, reload); }
        public void BP(bool reload) { Show(LY.R, reload); }
        public void NP(bool reload) { Show(LY.A, reload); }
        public void HP(bool reload) { Show(LY.W, reload); }
        public void UP(bool reload) { Show(LY.Q, reload); }
        public void YP(bool reload) { Show(LY.IP, reload); }

        /// <summary>The provincial schedule whose link text is name; other names show nothing.</summary>
        public void LP(bool reload, string name)
        {
            foreach (string[,] schedule in new[] { LY.UP, LY.BP, LY.MP, LY.DP, LY.EP, LY.HP, LY.LP, LY.XP, LY.TP, LY.KP, LY.RP, LY.AP, LY.JP, LY.NP, LY.GP, LY.FP })
                if (schedule[0, 2] == name)
                {
                    Show(schedule, reload);
                    return;
                }
        }
    }
}
