/*
 * Event handlers of the wizard form YB change D's Next button, filter typed keys, and move values
 * between controls and ET through ET.JU reads and ET.QZ calls. Several handler pairs share a bool
 * flag (VD, ZD, UD, BD, ND, ED, HD). The first handler of a pair works only while its flag is
 * false and then sets it. Its partner clears the flag and, unless YV is true, passes control
 * values back. The twelve handlers from MR to IA share one flag, QM, and once it is true all of
 * them return without work. ZF fills texts, date ranges, the help path and item lists by YFI.B; UF
 * maps a choice to its counterpart for YFI.B; and YF decides whether the form may close, setting
 * YV when it may.
 */
namespace A
{
    using Crownwood.Magic.Controls;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.AcroForms;
    using PdfSharp.Pdf.IO;
    using ZenleRex.TaxEngine;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public partial class YB : Form
    {
        /// <summary>
        /// MR and the eleven handlers after it, through IA, share one pattern: test QM, set it,
        /// pass a V string and a field to ER, then call a PD method with false. Only those
        /// arguments and the PD method differ.
        /// </summary>
        private void MR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                // QM is set before ER runs, so a nested event that reaches any handler of the
                // group during ER or the PD call returns at once.
                this.QM = true;
                ER(global::A.OJ.V(114528), this.WX);
                this.PD.YP(false);
            }
        }

        private void DR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                // SelectedItem is null-checked because Equals on a null reference throws. With no
                // selection only the TaxProcessor step is skipped.
                if (AI.SelectedItem != null)
                {
                    // When AI holds the V(59048) item, TaxProcessor.PHP runs on ET before the page is
                    // loaded.
                    if (AI.SelectedItem.Equals(global::A.OJ.V(59048)))
                    {
                        TaxProcessor.PHP(ET, global::A.OJ.V(58061));
                    }
                }
                // ER and PD.LP run whether or not PHP ran. PD.LP is the only PD call in the group
                // that also gets a string, the same V(58054) that ER gets.
                ER(global::A.OJ.V(58054), IE);
                this.PD.LP(false, global::A.OJ.V(58054));
            }
        }

        private void KR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(87728), this.VU);
                this.PD.K(false);
            }
        }

        private void AR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(87779), this.IU);
                this.PD.A(false);
            }
        }

        private void JR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(87760), this.ZU);
                this.PD.W(false);
            }
        }

        private void FR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(135182), this.GM);
                this.PD.Q(false);
            }
        }

        private void WR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(137274), this.UU);
                this.PD.OP(false);
            }
        }

        private void QR(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(87743), this.YU);
                this.PD.PP(false);
            }
        }

        private void OA(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(57976), SU);
                this.PD.VP(false);
            }
        }

        private void PA(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(48640), this.PY);
                this.PD.NP(false);
            }
        }

        private void VA(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(48707), this.KP);
                this.PD.D(false);
            }
        }

        private void IA(object O, EventArgs P)
        {
            if (!this.QM)
            {
                this.QM = true;
                ER(global::A.OJ.V(57870), this.YN);
                this.PD.EP(false);
            }
        }

        /// <summary>
        /// ZA and YA pair around VD. ZA calls the YV method of the TC found as BI's first child
        /// (not the YV field) once per cycle, and YA clears VD so the next ZA repeats the work.
        /// </summary>
        private void ZA(object O, EventArgs P)
        {
            if (!this.VD)
            {
                this.VD = true;
                // The first child is cast with as, so a child of another type gives null and only
                // the Next button is enabled. Controls[0] itself throws when BI has no children.
                TC e = ((Control)BI).Controls[0] as TC;
                if (e != null)
                {
                    e.YV();
                }
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
        }

        private void YA(object O, EventArgs P)
        {
            // VD is cleared before the YV test, so the pair resets even when UV is skipped because
            // YV was set, as YF does when a close is accepted.
            this.VD = false;
            if (!YV)
            {
                this.Cursor = Cursors.WaitCursor;
                TC e = ((Control)BI).Controls[0] as TC;
                if (e != null)
                {
                    e.UV();
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// BA mirrors ZA for ZD and the FS child of NI. It also passes two V keys to ET.ZU once per
        /// cycle, after Next is enabled.
        /// </summary>
        private void BA(object O, EventArgs P)
        {
            if (!this.ZD)
            {
                this.ZD = true;
                FS e = ((Control)NI).Controls[0] as FS;
                if (e != null)
                {
                    e.GI();
                }
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                ET.ZU(global::A.OJ.V(353487));
                ET.ZU(global::A.OJ.V(41005));
            }
        }

        private void NA(object O, EventArgs P)
        {
            // NA mirrors YA: ZD is cleared unconditionally, and the FS's XI runs only while YV is
            // false.
            this.ZD = false;
            if (!YV)
            {
                this.Cursor = Cursors.WaitCursor;
                FS e = ((Control)NI).Controls[0] as FS;
                if (e != null)
                {
                    e.XI();
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// EA sets OS.Text by AI's selection and YFI.B, then disables Next until HA enables it. AI
        /// needs a selection here, since SelectedItem.Equals is called without a null check.
        /// </summary>
        private void EA(object O, EventArgs P)
        {
            if (!this.UD)
            {
                // With AI on V(59048) the text depends on YFI.B. Any other selection gets
                // V(353962) in either language.
                if (AI.SelectedItem.Equals(global::A.OJ.V(59048)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        this.OS.Text = global::A.OJ.V(353498);
                    }
                    else
                    {
                        this.OS.Text = global::A.OJ.V(353764);
                    }
                }
                else
                {
                    this.OS.Text = global::A.OJ.V(353962);
                }
                this.UD = true;
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            }
        }

        private void HA(object O, EventArgs P)
        {
            // HA clears UD unconditionally and enables Next, so the next EA run sets OS.Text
            // again.
            this.UD = false;
            D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        }

        /// <summary>
        /// XA enables SH and asks a Yes/No question in YFI.B's language, captioned with V(23484)
        /// plus TaxEngineManager.V. Yes sets FP and checks SH. No leaves SH enabled but unchecked
        /// and FP unchanged.
        /// </summary>
        private void XA()
        {
            this.SH.Enabled = true;
            string text = global::A.OJ.V(354228);
            if (YFI.B == TaxFormLanguage.English)
            {
                text = global::A.OJ.V(354442);
            }
            if (MessageBox.Show(text, global::A.OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                FP = true;
                this.SH.Checked = true;
            }
        }

        private void CA(object O, EventArgs P)
        {
            // With YD set, six keys in section V(41602) all receive V(48756) through ET.QZ before
            // the condition below reads two of those keys with ET.FV.
            if (this.YD)
            {
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(61697), global::A.OJ.V(48756));
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(353170), global::A.OJ.V(48756));
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(354537), global::A.OJ.V(48756));
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(354552), global::A.OJ.V(48756));
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(354567), global::A.OJ.V(48756));
                ET.QZ(global::A.OJ.V(41602), global::A.OJ.V(354582), global::A.OJ.V(48756));
            }
            // The enabling branch runs for NH index 0 or 1, for index 2 only if FV of V(353170) is
            // true, and for any index when FV of V(61697) is true and FV of V(354582) is false.
            // Example: index 3 with V(61697) true and V(354582) false enables; index 3 with both
            // false resets.
            if ((this.NH.SelectedIndex == 0) || (this.NH.SelectedIndex == 1) || ((this.NH.SelectedIndex == 2) && ET.FV(global::A.OJ.V(41602), global::A.OJ.V(353170))) || (ET.FV(global::A.OJ.V(41602), global::A.OJ.V(61697)) && !ET.FV(global::A.OJ.V(41602), global::A.OJ.V(354582))))
            {
                this.ZS.Enabled = true;
                // XA is offered only when BV holds, SH is unchecked and FV of V(61697) is false.
                // In every other case SH is disabled and keeps any check it already has.
                if (BV && (!this.SH.Checked && !ET.FV(global::A.OJ.V(41602), global::A.OJ.V(61697))))
                {
                    this.XA();
                }
                else
                {
                    this.SH.Enabled = false;
                }
                this.JK();
            }
            else
            {
                // The reset branch clears SH and FP, disables SH and ZS, unchecks II, LY and YS,
                // empties six text boxes and deselects BS and SS. It then calls BQ with null
                // arguments only when YD is set.
                this.SH.Checked = false;
                FP = false;
                this.SH.Enabled = false;
                this.ZS.Enabled = false;
                this.II.Checked = false;
                this.LY.Checked = false;
                this.TS.Text = "";
                this.AS.Text = "";
                this.MS.Text = "";
                this.GS.Text = "";
                this.CS.Text = "";
                this.HS.Text = "";
                this.BS.SelectedIndex = -1;
                this.SS.SelectedIndex = -1;
                this.YS.Checked = false;
                if (this.YD)
                {
                    this.BQ(null, null);
                }
            }
            // BF runs after either branch.
            this.BF();
        }

        private void GA(object O, EventArgs P)
        {
            // Next is enabled only when at least one of TI and DI and at least one of CI and GI
            // are checked. For example, TI with GI gives true, but TI with DI alone gives false.
            this.D.NextButton.Enabled = (this.TI.Checked || this.DI.Checked) && (this.CI.Checked || this.GI.Checked);
        }

        /// <summary>
        /// DA, TA, KA, RA and AA all forward to GK; JA and FA forward to BF.
        /// </summary>
        private void DA(object O, EventArgs P)
        {
            this.GK();
        }

        private void TA(object O, EventArgs P)
        {
            this.GK();
        }

        private void KA(object O, EventArgs P)
        {
            this.GK();
        }

        private void RA(object O, EventArgs P)
        {
            this.GK();
        }

        private void AA(object O, EventArgs P)
        {
            this.GK();
        }

        private void JA(object O, EventArgs P)
        {
            this.BF();
        }

        private void FA(object O, EventArgs P)
        {
            this.BF();
        }

        private void WA(object O, KeyPressEventArgs P)
        {
            // Digits and control characters such as Backspace pass. Any other key is marked
            // handled so it is not entered.
            P.Handled = !char.IsDigit(P.KeyChar) && !char.IsControl(P.KeyChar);
        }

        /// <summary>
        /// QA filters WI by its current length: the first character must be a letter, the second a
        /// digit and the third a letter, after which focus moves to QI. Example: A, 1, B are each
        /// accepted and then QI gets focus, while a first key of 1 is rejected. From length 3 on no
        /// rule applies.
        /// </summary>
        private void QA(object O, KeyPressEventArgs P)
        {
            // The rule is picked by Text.Length, not by caret position, so an edit inside existing
            // text is checked against the rule for the end.
            int length = this.WI.Text.Length;
            P.Handled = false;
            // Control keys return before the switch and before XK, so Backspace is never blocked
            // and never triggers XK.
            if (char.IsControl(P.KeyChar))
            {
                return;
            }
            switch (length)
            {
                case 0:
                    // A digit is never a letter, so this test amounts to IsLetter.
                    if (!char.IsDigit(P.KeyChar) && char.IsLetter(P.KeyChar))
                    {
                        break;
                    }
                    P.Handled = true;
                    break;

                case 1:
                    if (!char.IsDigit(P.KeyChar))
                    {
                        P.Handled = true;
                    }
                    break;

                case 2:
                    if (char.IsDigit(P.KeyChar) || !char.IsLetter(P.KeyChar))
                    {
                        P.Handled = true;
                        break;
                    }
                    this.QI.Focus();
                    break;
            }
            // XK runs during KeyPress, before the accepted character reaches the box, so it sees
            // the text as it was before this key.
            if (!P.Handled)
            {
                this.XK();
            }
        }

        /// <summary>
        /// LJ applies the mirrored pattern to QI: digit, letter, digit, with focus moving to PZ
        /// after the third. Together with QA this gives letter-digit-letter in WI and
        /// digit-letter-digit in QI.
        /// </summary>
        private void LJ(object O, KeyPressEventArgs P)
        {
            int length = this.QI.Text.Length;
            P.Handled = false;
            if (char.IsControl(P.KeyChar))
            {
                return;
            }
            switch (length)
            {
                case 0:
                    if (!char.IsDigit(P.KeyChar))
                    {
                        P.Handled = true;
                    }
                    break;

                case 1:
                    // As in QA, this test amounts to IsLetter.
                    if (!char.IsDigit(P.KeyChar) && char.IsLetter(P.KeyChar))
                    {
                        break;
                    }
                    P.Handled = true;
                    break;

                case 2:
                    if (char.IsDigit(P.KeyChar))
                    {
                        this.PZ.Focus();
                        break;
                    }
                    P.Handled = true;
                    break;
            }
            if (!P.Handled)
            {
                this.XK();
            }
        }

        private void PJ(object O, EventArgs P)
        {
            this.XK();
        }

        private void VJ(object O, EventArgs P)
        {
            this.XK();
        }

        private void IJ(object O, EventArgs P)
        {
            this.JT();
        }

        private void ZJ(object O, EventArgs P)
        {
            this.JT();
        }

        private void UJ(object O, KeyPressEventArgs P)
        {
            this.XK();
        }

        private void YJ(object O, KeyPressEventArgs P)
        {
            this.XK();
        }

        private void SJ(object O, EventArgs P)
        {
            this.XK();
        }

        /// <summary>
        /// BJ also sets SD, after XK.
        /// </summary>
        private void BJ(object O, EventArgs P)
        {
            this.XK();
            this.SD = true;
        }

        private void NJ(object O, EventArgs P)
        {
            this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            // PM takes the V(41602)/V(352984) flag from YFI.NV.FV and OM the opposite, so exactly
            // one of the two ends up checked.
            this.PM.Checked = YFI.NV.FV(global::A.OJ.V(41602), global::A.OJ.V(352984));
            this.OM.Checked = !this.PM.Checked;
        }

        /// <summary>
        /// EJ always accepts digits and control characters. It accepts '.' only when O already has
        /// text and does not contain V(23246). Example: an empty O with '.' returns false, and any
        /// other character returns false.
        /// </summary>
        private bool EJ(string O, char P)
        {
            return (char.IsDigit(P) || char.IsControl(P)) || ((O.Length > 0) && P.Equals('.') && (O.IndexOf(global::A.OJ.V(23246)) == -1));
        }

        private void HJ(object O, KeyPressEventArgs P)
        {
            // A minus sign is rejected before EJ is asked, and neither LY nor GK is touched for
            // it.
            if (P.KeyChar.Equals('-'))
            {
                P.Handled = true;
            }
            else if (this.EJ(this.VI.Text, P.KeyChar))
            {
                P.Handled = false;
                // An accepted key unchecks LY and calls GK before the character lands in VI, so GK
                // sees the previous text.
                this.LY.Checked = false;
                this.GK();
            }
            else
            {
                P.Handled = true;
            }
        }

        private void XJ(object O, KeyPressEventArgs P)
        {
            // XJ applies EJ to whichever TextBox raised the event. A sender that is not a TextBox
            // leaves Handled at its incoming value.
            TextBox box = O as TextBox;
            if (box != null)
            {
                if (this.EJ(box.Text, P.KeyChar))
                {
                    P.Handled = false;
                }
                else
                {
                    P.Handled = true;
                }
            }
        }

        /// <summary>
        /// CJ and GJ reuse WA's digits-and-control filter.
        /// </summary>
        private void CJ(object O, KeyPressEventArgs P)
        {
            this.WA(O, P);
        }

        private void GJ(object O, KeyPressEventArgs P)
        {
            this.WA(O, P);
        }

        /// <summary>
        /// MJ and DJ pair around BD. MJ fills IY and UY from ET.JU once per cycle, and DJ passes
        /// them to ET.QZ under the same section and key pairs.
        /// </summary>
        private void MJ(object O, EventArgs P)
        {
            if (!this.BD)
            {
                this.BD = true;
                this.IY.Text = ET.JU(global::A.OJ.V(40693), global::A.OJ.V(354597)).ToString();
                this.UY.Text = ET.JU(global::A.OJ.V(41570), global::A.OJ.V(354612)).ToString();
            }
        }

        private void DJ(object O, EventArgs P)
        {
            // BD is cleared before the YV test, so MJ reloads on its next run even when the
            // write-back is skipped.
            this.BD = false;
            if (!YV)
            {
                // Both writes share one try, so an exception from the IY step skips the UY step
                // and is dropped with no message.
                try
                {
                    // An empty box is sent as 0.0 without calling ParseAmount; other text goes
                    // through CG.ParseAmount.
                    if (this.IY.Text.Length == 0)
                    {
                        ET.QZ(global::A.OJ.V(40693), global::A.OJ.V(354597), 0, 0.0);
                    }
                    else
                    {
                        ET.QZ(global::A.OJ.V(40693), global::A.OJ.V(354597), 0, global::A.CG.ParseAmount(this.IY.Text));
                    }
                    if (this.UY.Text.Length == 0)
                    {
                        ET.QZ(global::A.OJ.V(41570), global::A.OJ.V(354612), 0, 0.0);
                    }
                    else
                    {
                        ET.QZ(global::A.OJ.V(41570), global::A.OJ.V(354612), 0, global::A.CG.ParseAmount(this.UY.Text));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// TJ and KJ pair around ND: FH.XP runs once per cycle, and FH.DP runs on the partner call
        /// unless YV is set.
        /// </summary>
        private void TJ(object O, EventArgs P)
        {
            if (!this.ND)
            {
                this.ND = true;
                this.FH.XP();
            }
        }

        private void KJ(object O, EventArgs P)
        {
            this.ND = false;
            if (!YV)
            {
                this.FH.DP();
            }
        }

        /// <summary>
        /// RJ selects the first item, in list order, whose text starts with the typed key in lower
        /// or upper case. It marks the key handled so the ComboBox does not process it further.
        /// Example: with items "Alpha" and "beta", the key 'B' selects "beta" through the
        /// lower-case test. With no match the selection is unchanged.
        /// </summary>
        private void RJ(object O, KeyPressEventArgs P)
        {
            ComboBox box = O as ComboBox;
            if (box != null)
            {
                foreach (object obj2 in box.Items)
                {
                    if (obj2.ToString().StartsWith(P.KeyChar.ToString().ToLower()) || obj2.ToString().StartsWith(P.KeyChar.ToString().ToUpper()))
                    {
                        box.SelectedItem = obj2;
                        break;
                    }
                }
                P.Handled = true;
            }
        }

        /// <summary>
        /// AJ and JJ pair around ED. AJ calls ET.ZU and ET.UU, then reads GB and DB from ET.JU
        /// under key V(157104) in two sections. DB's text is filled even when it is hidden.
        /// </summary>
        private void AJ(object O, EventArgs P)
        {
            if (!this.ED)
            {
                this.ED = true;
                // AI needs a selection here, since Equals is called on SelectedItem directly.
                if (AI.SelectedItem.Equals(global::A.OJ.V(59048)))
                {
                    this.KB.Visible = false;
                    this.DB.Visible = false;
                }
                ET.ZU(global::A.OJ.V(354623));
                ET.UU(global::A.OJ.V(41308));
                this.GB.Text = ET.JU(global::A.OJ.V(41172), global::A.OJ.V(157104)).ToString();
                this.DB.Text = ET.JU(global::A.OJ.V(41308), global::A.OJ.V(157104)).ToString();
            }
        }

        /// <summary>
        /// JJ mirrors DJ for GB and DB: empty text is sent as 0.0, other text goes through
        /// CG.ParseAmount, and one exception ends both writes silently.
        /// </summary>
        private void JJ(object O, EventArgs P)
        {
            this.ED = false;
            if (!YV)
            {
                try
                {
                    if (this.GB.Text.Length == 0)
                    {
                        ET.QZ(global::A.OJ.V(41172), global::A.OJ.V(157104), 0, 0.0);
                    }
                    else
                    {
                        ET.QZ(global::A.OJ.V(41172), global::A.OJ.V(157104), 0, global::A.CG.ParseAmount(this.GB.Text));
                    }
                    if (this.DB.Text.Length == 0)
                    {
                        ET.QZ(global::A.OJ.V(41308), global::A.OJ.V(157104), 0, 0.0);
                    }
                    else
                    {
                        ET.QZ(global::A.OJ.V(41308), global::A.OJ.V(157104), 0, global::A.CG.ParseAmount(this.DB.Text));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void FJ(object O, EventArgs P)
        {
            this.JT();
        }

        private void WJ(object O, EventArgs P)
        {
            this.JT();
        }

        /// <summary>
        /// QJ fills BY, NY, EY and HY by AI's selected text and YFI.B. It adds a choice-specific
        /// child to FY or, for V(59048), places an HB in SY. It then sets EY and HY from ET.JU for
        /// V(8146)/V(358163). HD limits this to once per cycle until PF clears it.
        /// </summary>
        private void QJ(object O, EventArgs P)
        {
            if (!this.HD)
            {
                this.HD = true;
                string str = AI.SelectedItem.ToString();
                // Each branch accepts both strings of a pair that UF maps between, so the choice
                // matches in either of its two forms.
                if ((str == global::A.OJ.V(59103)) || (str == global::A.OJ.V(59146)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        this.BY.Text = global::A.OJ.V(338353);
                        // NY's text puts TaxEngineManager.V between a language-specific prefix and
                        // the shared suffix V(307051).
                        this.NY.Text = global::A.OJ.V(354632) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(354836);
                        this.HY.Text = global::A.OJ.V(354933);
                    }
                    else
                    {
                        this.BY.Text = global::A.OJ.V(306794);
                        this.NY.Text = global::A.OJ.V(355042) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(355240);
                        this.HY.Text = global::A.OJ.V(355363);
                    }
                    // The child is added to FY before its setup call. If the setup throws, the
                    // child stays in FY and the exception is dropped.
                    try
                    {
                        OC oc = new OC();
                        this.FY.Controls.Add(oc);
                        oc.U();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if ((str == global::A.OJ.V(58750)) || (str == global::A.OJ.V(58801)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        this.BY.Text = global::A.OJ.V(355499);
                        this.NY.Text = global::A.OJ.V(355608) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(355770);
                        this.HY.Text = global::A.OJ.V(355942);
                    }
                    else
                    {
                        this.BY.Text = global::A.OJ.V(356124);
                        this.NY.Text = global::A.OJ.V(356272) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(356492);
                        this.HY.Text = global::A.OJ.V(356702);
                    }
                    try
                    {
                        QX qx = new QX();
                        this.FY.Controls.Add(qx);
                        qx.V();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if ((str == global::A.OJ.V(58676)) || (str == global::A.OJ.V(58709)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        this.BY.Text = global::A.OJ.V(356924);
                        this.NY.Text = global::A.OJ.V(356983) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(357088);
                        this.HY.Text = global::A.OJ.V(357195);
                    }
                    else
                    {
                        this.BY.Text = global::A.OJ.V(357314);
                        this.NY.Text = global::A.OJ.V(357385) + TaxEngineManager.V + global::A.OJ.V(307051);
                        this.EY.Text = global::A.OJ.V(357490);
                        this.HY.Text = global::A.OJ.V(357615);
                    }
                    try
                    {
                        AZ az = new AZ();
                        this.FY.Controls.Add(az);
                        az.U();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (str == global::A.OJ.V(59048))
                {
                    // For V(59048) the HB gets ET, FY, BY and UY are hidden, and SY's existing
                    // children are cleared so only the HB remains.
                    HB hb = new HB(ET);
                    this.FY.Visible = false;
                    this.BY.Visible = false;
                    this.UY.Visible = false;
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        this.YY.Text = global::A.OJ.V(357753);
                    }
                    else
                    {
                        this.YY.Text = global::A.OJ.V(357939);
                    }
                    this.SY.Controls.Clear();
                    this.SY.Controls.Add(hb);
                    // OF is subscribed after the HB is built, so Next is also set from JP right
                    // away rather than only on a later BP event.
                    hb.BP += new HB.EB(this.OF);
                    if (hb.JP)
                    {
                        this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                    }
                    else
                    {
                        this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                    }
                }
                // text stays empty when JU throws, and that empty value goes through the same
                // comparisons as a value that was read.
                string text = "";
                try
                {
                    text = ET.JU(global::A.OJ.V(8146), global::A.OJ.V(358163)).ToString();
                }
                catch (Exception)
                {
                }
                // A stored V(14625) checks EY only, V(48756) checks HY only, and anything else
                // unchecks both. Each case sets both boxes, so no earlier state survives.
                if (text.Equals(global::A.OJ.V(14625)))
                {
                    this.EY.Checked = true;
                    this.HY.Checked = false;
                }
                else if (text.Equals(global::A.OJ.V(48756)))
                {
                    this.HY.Checked = true;
                    this.EY.Checked = false;
                }
                else
                {
                    this.EY.Checked = false;
                    this.HY.Checked = false;
                }
            }
        }

        /// <summary>
        /// OF keeps D's Next button in step with the HB's JP each time BP is raised.
        /// </summary>
        private void OF(HB O)
        {
            if (O.JP)
            {
                this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
            else
            {
                this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            }
        }

        /// <summary>
        /// PF clears HD and, unless YV is set, passes a value to ET.QZ under the key QJ reads. EY
        /// wins if both boxes are checked, and V(358176) is sent when neither is.
        /// </summary>
        private void PF(object O, EventArgs P)
        {
            this.HD = false;
            if (!YV)
            {
                string str = global::A.OJ.V(358176);
                if (this.EY.Checked)
                {
                    str = global::A.OJ.V(14625);
                }
                else if (this.HY.Checked)
                {
                    str = global::A.OJ.V(48756);
                }
                ET.QZ(global::A.OJ.V(8146), global::A.OJ.V(358163), str);
            }
        }

        /// <summary>
        /// VF and IF keep EY and HY exclusive: checking one unchecks the other and enables Next.
        /// Unchecking does nothing, so Next stays as it was.
        /// </summary>
        private void VF(object O, EventArgs P)
        {
            if (this.EY.Checked)
            {
                this.HY.Checked = false;
                this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
        }

        private void IF(object O, EventArgs P)
        {
            if (this.HY.Checked)
            {
                this.EY.Checked = false;
                this.D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
        }

        private void ZF(object O, EventArgs P)
        {
            // Every V(295181) in these texts becomes TaxEngineManager.V.
            this.D.Title = this.D.Title.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.KX.Text = this.KX.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.RV.Text = this.RV.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.HE.Text = this.HE.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.NC.Text = this.NC.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.LY.Text = this.LY.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.PI.Text = this.PI.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.II.Text = this.II.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.NY.Text = this.NY.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.KI.Text = this.KI.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            this.HU.Text = this.HU.Text.Replace(global::A.OJ.V(295181), TaxEngineManager.V);
            // HG is left out of the year-end MaxDate chain below, so its upper bound is today.
            this.HG.MaxDate = DateTime.Today;
            // MaxDate is set before MinDate because a DateTimePicker throws when MinDate would
            // exceed MaxDate. These pickers then run from January 1 to December 31 (0x1f) of year
            // TaxEngineManager.P.
            this.HC.MaxDate = this.YG.MaxDate = CE.MaxDate = this.XE.MaxDate = TX.MaxDate = new DateTime(TaxEngineManager.P, 12, 0x1f, 0, 0, 0, 0);
            this.HC.MinDate = this.HG.MinDate = this.YG.MinDate = CE.MinDate = this.XE.MinDate = TX.MinDate = TX.Value = new DateTime(TaxEngineManager.P, 1, 1, 0, 0, 0, 0);
            // Every picker here except TX starts at December 31 of TaxEngineManager.P. TX got January 1 through
            // the chain above.
            this.HC.Value = this.HG.Value = this.YG.Value = CE.Value = this.XE.Value = new DateTime(TaxEngineManager.P, 12, 0x1f, 0, 0, 0, 0);
            // The form can grow at most to the primary screen's working area, less 20 pixels of
            // height.
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height - 20);
            // With BV, the title is built from a prefix (V(48268) when LM.TP), TaxEngineManager.V and a suffix
            // chosen by YFI.B. Otherwise NK gets two stored values.
            if (BV)
            {
                string str = global::A.OJ.V(23484);
                if (global::A.LM.TP)
                {
                    str = global::A.OJ.V(48268);
                }
                if (YFI.B == TaxFormLanguage.English)
                {
                    this.Text = this.D.Title = str + TaxEngineManager.V + global::A.OJ.V(358181);
                }
                else
                {
                    this.Text = this.D.Title = str + TaxEngineManager.V + global::A.OJ.V(358220);
                }
            }
            else
            {
                this.NK(ET.RU(global::A.OJ.V(8146), global::A.OJ.V(8163)), ET.RU(global::A.OJ.V(8146), global::A.OJ.V(8185)));
            }
            // The help path is InstallDir plus a language-specific suffix. Backslashes are then
            // replaced with the platform separator, so the same suffix works where that separator
            // is '/'.
            string installDir = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
            if (YFI.B == TaxFormLanguage.English)
            {
                installDir = installDir + global::A.OJ.V(62004);
                installDir = installDir.Replace('\\', Path.DirectorySeparatorChar);
                this.VX.HelpNamespace = installDir;
                this.PS.Items.Clear();
                this.PS.Items.AddRange(U);
                this.BS.Items.Clear();
                this.BS.Items.AddRange(U);
                this.WV.Items.Clear();
                // WV and JV get an empty first item before the list, so a blank entry is
                // selectable and list entries start at index 1. AI, NH, GN and KN get the list
                // alone.
                this.WV.Items.Add("");
                this.WV.Items.AddRange(B);
                this.JV.Items.Clear();
                this.JV.Items.Add("");
                this.JV.Items.AddRange(B);
                this.AI.Items.Clear();
                this.AI.Items.AddRange(B);
                this.NH.Items.Clear();
                this.NH.Items.AddRange(L);
                this.GN.Items.Clear();
                this.GN.Items.AddRange(YB.O);
                this.KN.Items.Clear();
                this.KN.Items.AddRange(V);
                // This text uses the year before TaxEngineManager.P.
                this.CB.Text = global::A.OJ.V(358259) + Convert.ToString(TaxEngineManager.P - 1) + global::A.OJ.V(358354);
            }
            else
            {
                installDir = installDir + global::A.OJ.V(62053);
                installDir = installDir.Replace('\\', Path.DirectorySeparatorChar);
                this.VX.HelpNamespace = installDir;
                this.PS.Items.Clear();
                this.PS.Items.AddRange(S);
                this.BS.Items.Clear();
                this.BS.Items.AddRange(S);
                this.WV.Items.Clear();
                this.WV.Items.Add("");
                this.WV.Items.AddRange(N);
                this.JV.Items.Clear();
                this.JV.Items.Add("");
                this.JV.Items.AddRange(N);
                this.AI.Items.Clear();
                this.AI.Items.AddRange(N);
                this.NH.Items.Clear();
                this.NH.Items.AddRange(C);
                this.GN.Items.Clear();
                this.GN.Items.AddRange(YB.P);
                this.KN.Items.Clear();
                this.KN.Items.AddRange(Z);
                // PH follows the same order: max, then value, then min. For a TaxEngineManager.P of N, PH runs
                // from January 1 of N+1 to December 31 of N+10 and starts at December 31 of N+1.
                this.PH.MaxDate = new DateTime(TaxEngineManager.P + 10, 12, 0x1f, 0, 0, 0, 0);
                this.PH.Value = new DateTime(TaxEngineManager.P + 1, 12, 0x1f, 0, 0, 0, 0);
                this.PH.MinDate = new DateTime(TaxEngineManager.P + 1, 1, 1, 0, 0, 0, 0);
                // InitializeComponentResources runs only in the non-English branch, after the
                // lists and PH are set.
                this.InitializeComponentResources();
            }
        }

        /// <summary>
        /// This maps a choice to its counterpart for YFI.B. Under TaxFormLanguage.English the second string of each
        /// of six pairs becomes the first; elsewhere the first becomes the second. Unmatched values
        /// come back as O.ToString(), and a null O throws.
        /// </summary>
        private string UF(object O)
        {
            // Example: V(58801) gives V(58750), while V(58750) matches no test and comes back
            // unchanged. Applying UF twice in the same language therefore changes nothing more.
            if (YFI.B == TaxFormLanguage.English)
            {
                string str = O.ToString();
                // V(58709) is caught by this outer test instead of the chain and returns V(58676).
                if (str != global::A.OJ.V(58709))
                {
                    if (str == global::A.OJ.V(58801))
                    {
                        return global::A.OJ.V(58750);
                    }
                    if (str == global::A.OJ.V(58889))
                    {
                        return global::A.OJ.V(58848);
                    }
                    if (str == global::A.OJ.V(58955))
                    {
                        return global::A.OJ.V(58932);
                    }
                    if (str == global::A.OJ.V(59013))
                    {
                        return global::A.OJ.V(58986);
                    }
                    if (str == global::A.OJ.V(59146))
                    {
                        return global::A.OJ.V(59103);
                    }
                    return O.ToString();
                }
                return global::A.OJ.V(58676);
            }
            // The reverse direction: V(58676) falls to the final return of V(58709), and V(59103)
            // to the return of V(59146).
            string str2 = O.ToString();
            if (str2 != global::A.OJ.V(58676))
            {
                if (str2 == global::A.OJ.V(58750))
                {
                    return global::A.OJ.V(58801);
                }
                if (str2 == global::A.OJ.V(58848))
                {
                    return global::A.OJ.V(58889);
                }
                if (str2 == global::A.OJ.V(58932))
                {
                    return global::A.OJ.V(58955);
                }
                if (str2 == global::A.OJ.V(58986))
                {
                    return global::A.OJ.V(59013);
                }
                if (str2 != global::A.OJ.V(59103))
                {
                    return O.ToString();
                }
                return global::A.OJ.V(59146);
            }
            return global::A.OJ.V(58709);
        }

        /// <summary>
        /// Closing after Finish (XD, which sets the dialog's result) is accepted without asking:
        /// under Mono the windows a modal wizard disabled are enabled again only when a close with
        /// a result goes through, not when it is just hidden. Otherwise closing is
        /// accepted only when ZK returns true; YV is then set so the page-leave handlers stop
        /// writing answers back while the wizard closes. XD is cleared on every attempt.
        /// </summary>
        private void YF(object O, CancelEventArgs P)
        {
            // Because of the short-circuit &&, ZK is called only when XD is false, so a close
            // after Finish never reaches it.
            if (!this.XD && this.ZK())
            {
                YV = true;
            }
            else if (!this.XD)
            {
                // Cancel keeps the form open when ZK returns false, and YV stays as it was.
                P.Cancel = true;
            }
            this.XD = false;
        }
    }
}
