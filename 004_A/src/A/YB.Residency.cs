using System;
using System.Windows.Forms;

namespace A
{
    public partial class YB : Form
    {
        /// <summary>
        /// The departure and entry amounts of the spouse (CC) belong to a married return only, as on
        /// 005's "more information" page.
        /// </summary>
        private bool HW
        {
            get { return ET.GV; }
        }

        /// <summary>Each date picker of page EE is usable only while its box is ticked.</summary>
        private void LW(object O, EventArgs P)
        {
            CE.Enabled = GE.Checked;
            XE.Enabled = ME.Checked;
        }

        /// <summary>
        /// Saves page EE as YW reads it: the two dates as MMdd (empty when unticked), and with the
        /// entry date its amounts and boxes, those of CC only when HW. Clearing KD lets YW load the page
        /// again. An amount that does not parse leaves the ones after it unsaved.
        /// </summary>
        private void SW()
        {
            KD = false;
            if (YV) {
                return;
            }
            ET.QZ(OJ.V(8146), OJ.V(71167), 0, GE.Checked ? MonthDay(CE.Value) : "");
            if (!ME.Checked) {
                ET.QZ(OJ.V(8146), OJ.V(358747), 0, "");
                foreach (int column in new int[] { 358766, 358777, 353271, 353260 }) {
                    ET.QZ(OJ.V(40497), OJ.V(column), 0, 0.0);
                }
                return;
            }
            ET.QZ(OJ.V(8146), OJ.V(358747), 0, MonthDay(XE.Value));
            try {
                ET.QZ(OJ.V(40497), OJ.V(358766), 0, SC.Text.Length == 0 ? 0.0 : global::A.CG.ParseAmount(SC.Text));
                ET.QZ(OJ.V(40497), OJ.V(358777), 0, YC.Text.Length == 0 ? 0.0 : global::A.CG.ParseAmount(YC.Text));
                ET.QZ(OJ.V(40497), OJ.V(358788), 0, DG.Checked ? OJ.V(14625) : OJ.V(48756));
                ET.QZ(OJ.V(40497), OJ.V(358805), 0, KG.Checked ? OJ.V(14625) : OJ.V(48756));
                if (HW) {
                    ET.QZ(OJ.V(40497), OJ.V(353271), 0, FC.Text.Length == 0 ? 0.0 : global::A.CG.ParseAmount(FC.Text));
                    ET.QZ(OJ.V(40497), OJ.V(353260), 0, WC.Text.Length == 0 ? 0.0 : global::A.CG.ParseAmount(WC.Text));
                    ET.QZ(OJ.V(40497), OJ.V(358822), 0, KC.Checked ? OJ.V(14625) : OJ.V(48756));
                    ET.QZ(OJ.V(40497), OJ.V(358839), 0, MC.Checked ? OJ.V(14625) : OJ.V(48756));
                } else {
                    ET.QZ(OJ.V(40497), OJ.V(353271), 0, 0.0);
                    ET.QZ(OJ.V(40497), OJ.V(353260), 0, 0.0);
                }
            } catch (Exception) {
            }
        }

        private static string MonthDay(DateTime date)
        {
            return (date.Month < 10 ? OJ.V(10540) : "") + Convert.ToString(date.Month) + (date.Day < 10 ? OJ.V(10540) : "") + Convert.ToString(date.Day);
        }

        /// <summary>
        /// The marital status change: for a widow (index 2) whose spouse is recorded as deceased
        /// (V(353170)), the spouse section opens again and, on a new return not linked, the page is
        /// loaded afresh. Next then follows BF. CA calls it with null when the status becomes one with
        /// no spouse.
        /// </summary>
        private void BQ(object O, EventArgs P)
        {
            if (NH.SelectedIndex == 2 && ET.FV(OJ.V(41602), OJ.V(353170))) {
                ZS.Enabled = true;
                if (BV && !SH.Checked) {
                    CD = false;
                    SF(null, null);
                }
            }
            BF();
        }

        /// <summary>The options field is recalculated after each change of its tokens.</summary>
        private void GW()
        {
            ET.JZ(OJ.V(358922));
        }
    }
}
