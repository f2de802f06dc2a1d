/*
 * Main-form code that opens the modal dialogs behind menu commands, shows messages in English or
 * French, and writes tax returns to SQLite files. Saving goes through IN. IN either writes into
 * the file named by HP via UN or, when HP is empty, falls to CN, which asks for a path, creates
 * the file and stores it in HP; YN and EN clear HP so the next save asks again. A counter KP is
 * capped by WB() or XP.MaxUsage; it is checked before a save and raised after one. A return linked
 * through OY.WV and OY.QV is written alongside the main one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class a : System.Windows.Forms.Form, IFormLinkDriver, ITaxReturnsMgr
    {
        /// <summary>
        /// Shows OL modally and disposes it, then runs the KE handler with null sender and
        /// arguments so the form reacts to what OL changed.
        /// </summary>
        public void BZ()
        {
            OL dialog = new OL();
            dialog.ShowDialog(this);
            dialog.Dispose();
            this.KE(null, null);
        }

        /// <summary>
        /// On OK, the text from DM goes to OZ. When OY.UI equals OJ.V(58061), OZ first gets a copy
        /// with OJ.V(61597) replaced by OJ.V(61606), and then the unchanged text, as in every other
        /// OK case.
        /// </summary>
        public void NZ()
        {
            using (DM dialog = new DM())
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (this.OY.UI.Equals(OJ.V(58061)))
                    {
                        OZ(dialog.C.Replace(OJ.V(61597), OJ.V(61606)));
                    }
                    OZ(dialog.C);
                }
            }
        }

        /// <summary>
        /// Forwards VN's DP value to OZ unless the dialog is cancelled or DP equals OJ.V(61617);
        /// that value is not passed on.
        /// </summary>
        public void EZ()
        {
            using (VN dialog = new VN(this.OY))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && !dialog.DP.Equals(OJ.V(61617)))
                {
                    OZ(dialog.DP);
                }
            }
        }

        /// <summary>
        /// HZ, LZ, XZ and CZ share one pattern. A result equal to OJ.V(58019) does not reach OZ: it
        /// selects tab NV, unchecks WV and calls QE with control index 13 of QV. A result of
        /// OJ.V(61617) is ignored, and anything else goes to OZ.
        /// </summary>
        public void HZ()
        {
            using (YG dialog = new YG(this.OY))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.EV.Equals(OJ.V(58019)))
                    {
                        UV.SelectedTab = NV;
                        WV.Checked = false;
                        this.QE(QV.Controls[13], null);
                    }
                    else if (!dialog.EV.Equals(OJ.V(61617)))
                    {
                        // When OY.UI equals OJ.V(58061), OZ gets a copy with OJ.V(61626) replaced
                        // by OJ.V(61637) before the unchanged result.
                        if (this.OY.UI.Equals(OJ.V(58061)))
                        {
                            string str = dialog.EV;
                            str = str.Replace(OJ.V(61626), OJ.V(61637));
                            OZ(str);
                        }
                        OZ(dialog.EV);
                    }
                }
            }
        }

        public void LZ()
        {
            using (NG dialog = new NG(this.OY))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.EV.Equals(OJ.V(58019)))
                    {
                        UV.SelectedTab = NV;
                        WV.Checked = false;
                        this.QE(QV.Controls[13], null);
                    }
                    else if (!dialog.EV.Equals(OJ.V(61617)))
                    {
                        OZ(dialog.EV);
                    }
                }
            }
        }

        public void XZ()
        {
            using (GL dialog = new GL(this.OY))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.KV.Equals(OJ.V(58019)))
                    {
                        UV.SelectedTab = NV;
                        WV.Checked = false;
                        this.QE(QV.Controls[13], null);
                    }
                    // The else branch keeps the OJ.V(58019) value from reaching OZ.
                    else if (!dialog.KV.Equals(OJ.V(61617)))
                    {
                        OZ(dialog.KV);
                    }
                }
            }
        }

        /// <summary>
        /// O is passed to RH and also gates the substitution below. With O equal to 18 the replaced
        /// copy is never sent, so OZ gets only the unchanged CV.
        /// </summary>
        public void CZ(int O)
        {
            using (RH dialog = new RH(this.OY, O))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.CV.Equals(OJ.V(58019)))
                    {
                        UV.SelectedTab = NV;
                        WV.Checked = false;
                        this.QE(QV.Controls[13], null);
                    }
                    else if (!dialog.CV.Equals(OJ.V(61617)))
                    {
                        if (O != 18)
                        {
                            if (this.OY.UI.Equals(OJ.V(58061)))
                            {
                                string str = dialog.CV;
                                str = str.Replace(OJ.V(61648), OJ.V(61661));
                                OZ(str);
                            }
                        }
                        OZ(dialog.CV);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the dialog's L on OK and -1 otherwise. The dialog is disposed on both paths
        /// before the return.
        /// </summary>
        public int GZ()
        {
            OB dialog = new OB(this.OY);
            if (dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                dialog.Dispose();
                return -1;
            }
            int selected = dialog.L;
            dialog.Dispose();
            return selected;
        }

        /// <summary>
        /// Same sequence as BZ but with GG: modal display, disposal, then the KE handler.
        /// </summary>
        public void MZ()
        {
            GG dialog = new GG();
            dialog.ShowDialog(this);
            dialog.Dispose();
            this.KE(null, null);
        }

        /// <summary>
        /// LS.P picks the YU dialog. Every other LS value goes to EX, which also receives O itself.
        /// </summary>
        public void DZ(LS O, string P, string V, int Z)
        {
            if (O == global::A.LS.P)
            {
                YU dialog = new YU(P, V, Z);
                dialog.ShowDialog(this);
                dialog.Dispose();
                return;
            }
            EX messageDialog = new EX(O, P, V, Z);
            messageDialog.ShowDialog(this);
            messageDialog.Dispose();
        }

        /// <summary>
        /// Presets HX.Q from a field read through OY.JU: OJ.V(367) or OJ.V(13809) gives 'M',
        /// OJ.V(13812) gives 'W', and anything else gives 'S'. The dialog can change Q before it is
        /// read again below.
        /// </summary>
        public void TZ()
        {
            HX dialog = new HX();
            string item = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(61670)));
            if (item.Equals(OJ.V(367)) || item.Equals(OJ.V(13809)))
            {
                dialog.Q = 'M';
            }
            else if (item.Equals(OJ.V(13812)))
            {
                dialog.Q = 'W';
            }
            else
            {
                dialog.Q = 'S';
            }
            dialog.ShowDialog(this);
            // Runs only when Q is still 'S' after the dialog and OY.FV returns true. JS.OZ is then
            // called, and called again after an error message for as long as the OY.MU value stays
            // within 1E-06 of zero and the other field does not start with OJ.V(8417). The loop
            // ends only when one of those two changes.
            if (dialog.Q == 'S' && this.OY.FV(OJ.V(41602), OJ.V(61697)))
            {
                global::A.JS.OZ();
                while (this.IsZero(this.OY.MU(OJ.V(8146), OJ.V(48546))) && !Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(61712))).StartsWith(OJ.V(8417)))
                {
                    this.KZ(TaxEngineNLS.L(MSGID.K));
                    global::A.JS.OZ();
                }
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Modal error box with the Hand icon. Its title is OJ.V(23484) plus TaxEngineManager.V,
        /// the same prefix the CU dialogs use.
        /// </summary>
        public void KZ(string O)
        {
            System.Windows.Forms.MessageBox.Show(this, O, OJ.V(23484) + TaxEngineManager.V, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }

        public void RZ()
        {
            WX dialog = new WX(this.OY);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// Both texts go to the two-language CU, which shows P instead of O whenever YFI.B is not
        /// English.
        /// </summary>
        public void KZ(string O, string P, TaxEngineSeverity V)
        {
            CU(this, O, P, V);
        }

        /// <summary>
        /// Calls JS.QI only when the processor's VJ equals OJ.V(61735) or OJ.V(58061).
        /// </summary>
        public void AZ()
        {
            // The cast throws if A is not a TaxFormProcessor.
            if (((TaxFormProcessor)this.A).VJ.Equals(OJ.V(61735)) || ((TaxFormProcessor)this.A).VJ.Equals(OJ.V(58061)))
            {
                global::A.JS.QI();
            }
        }

        public void JZ()
        {
            LX dialog = new LX(this.OY);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        public void FZ()
        {
            EG dialog = new EG(this.OY);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// Runs the QH handler directly with null sender and arguments.
        /// </summary>
        public void WZ()
        {
            this.QH(null, null);
        }

        /// <summary>
        /// Runs the OL handler directly with null sender and arguments.
        /// </summary>
        public void QZ()
        {
            this.OL(null, null);
        }

        public void OU(string O)
        {
            System.Windows.Forms.Help.ShowHelp(this, O);
        }

        /// <summary>
        /// EU is shown modeless with Show, so PU returns at once and the window stays open after
        /// the call.
        /// </summary>
        public void PU(bool O)
        {
            EU window = new EU(O);
            window.Show();
        }

        /// <summary>
        /// Chooses the help target by language: OJ.V(61740) for English and OJ.V(61872) for every
        /// other language.
        /// </summary>
        public void VU()
        {
            if (YFI.B == TaxFormLanguage.English)
            {
                System.Windows.Forms.Help.ShowHelp(this, OJ.V(61740));
                return;
            }
            System.Windows.Forms.Help.ShowHelp(this, OJ.V(61872));
        }

        public void IU(string O, string P)
        {
            LU dialog = new LU(O, P);
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Builds the help path from the install directory plus a language-specific suffix, turning
        /// each backslash into the platform separator, then opens topic OJ.V(62113) with
        /// OJ.V(62102) in front of that path. On a system whose separator is '/', a backslash in
        /// the suffix becomes '/'.
        /// </summary>
        public void ZU()
        {
            string text = ApplicationStorage.InstallDir;
            if (YFI.B == TaxFormLanguage.English)
            {
                text += OJ.V(62004);
            }
            else
            {
                text += OJ.V(62053);
            }
            text = text.Replace('\\', Path.DirectorySeparatorChar);
            System.Windows.Forms.Help.ShowHelp(this, OJ.V(62102) + text, System.Windows.Forms.HelpNavigator.TopicId, OJ.V(62113));
        }

        public void UU()
        {
            JZ dialog = new JZ();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// Hands this form, O and P to CS.B, then repaints the form so the change shows.
        /// </summary>
        public void FB(object O, string P)
        {
            global::A.CS.B(this, O, P);
            this.Refresh();
        }

        /// <summary>
        /// Default cap for KP: the first two characters of OJ.V(62122) parsed as an integer.
        /// int.Parse throws a FormatException if they are not digits. IN's LM.KP path swaps in
        /// XP.MaxUsage when XP is set; the other checks use this value directly.
        /// </summary>
        private int WB()
        {
            return int.Parse(OJ.V(62122).Substring(0, 2));
        }

        /// <summary>
        /// Tolerance test for stored doubles. Values strictly between -0.000001 and 0.000001 count
        /// as zero, so 5E-07 is zero while 1E-06 itself is not.
        /// </summary>
        private bool IsZero(double value)
        {
            return value > -1E-06 && value < 1E-06;
        }

        /// <summary>
        /// Shows message when YFI.B is TaxFormLanguage.English and alternateMessage otherwise. The title and icon
        /// follow severity, defaulting to error.
        /// </summary>
        private void CU(object owner, string message, string alternateMessage, TaxEngineSeverity severity)
        {
            System.Drawing.Icon icon = System.Drawing.SystemIcons.Error;
            string text = OJ.V(62131);
            string text2 = OJ.V(62144);
            switch (severity)
            {
                case TaxEngineSeverity.Information:
                    icon = System.Drawing.SystemIcons.Information;
                    text = OJ.V(62159);
                    text2 = OJ.V(62159);
                    break;
                case TaxEngineSeverity.Warning:
                    icon = System.Drawing.SystemIcons.Warning;
                    text = OJ.V(62184);
                    text2 = OJ.V(62201);
                    break;
            }
            using (SL dialog = (YFI.B != TaxFormLanguage.English) ? (new SL(alternateMessage, OJ.V(23484) + TaxEngineManager.V + text2, icon)) : (new SL(message, OJ.V(23484) + TaxEngineManager.V + text, icon)))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Single-text variant: message shows in any language. The title starts as OJ.V(62131) and
        /// switches to OJ.V(62144) for French. Information and Warning both replace it with
        /// OJ.V(62159), so only the icon tells those two apart.
        /// </summary>
        private void CU(object owner, string message, TaxEngineSeverity severity)
        {
            System.Drawing.Icon icon = System.Drawing.SystemIcons.Error;
            string text = OJ.V(62131);
            if (YFI.B == TaxFormLanguage.French)
            {
                text = OJ.V(62144);
            }
            switch (severity)
            {
                case TaxEngineSeverity.Information:
                    icon = System.Drawing.SystemIcons.Information;
                    text = OJ.V(62159);
                    break;
                case TaxEngineSeverity.Warning:
                    icon = System.Drawing.SystemIcons.Warning;
                    text = OJ.V(62159);
                    break;
            }
            using (SL dialog = new SL(message, OJ.V(23484) + TaxEngineManager.V + text, icon))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Handler for SG, which edits the items of JP and AP. On OK, each item with K set is
        /// applied to its owner, with PY when XP is false and IY when XP is true, and K is cleared
        /// so it is not applied again. DP.MP runs once afterwards and only if at least one item was
        /// applied. A cancelled dialog changes nothing.
        /// </summary>
        protected void PN(object sender, System.EventArgs e)
        {
            bool flag = false;
            using (SG dialog = new SG(JP, AP))
            {
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    T[] items = JP.GZ;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i].K)
                        {
                            if (!items[i].XP)
                            {
                                JP.PY(items[i].D);
                            }
                            else
                            {
                                JP.IY(items[i].D);
                            }
                            items[i].K = false;
                            flag = true;
                        }
                    }
                    // AP is cast to Q to reach the same GZ, PY and IY members as JP; the cast
                    // throws if AP is of another type.
                    items = ((Q)AP).GZ;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i].K)
                        {
                            if (!items[i].XP)
                            {
                                ((Q)AP).PY(items[i].D);
                            }
                            else
                            {
                                ((Q)AP).IY(items[i].D);
                            }
                            items[i].K = false;
                            flag = true;
                        }
                    }
                }
            }
            if (flag)
            {
                DP.MP(JP, AP);
            }
        }

        /// <summary>
        /// Reports whether returnId is already the L of a UserId in LM.RP. On a match it raises
        /// MSGID.U through OY.XY with the id and returns true, which makes IN stop before writing.
        /// With LM.RP null there is nothing to check and the answer is false.
        /// </summary>
        private bool VN(int returnId)
        {
            if (LM.RP == null)
            {
                return false;
            }
            using (List<UserId>.Enumerator enumerator = LM.RP.UP((string)null).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.L == returnId)
                    {
                        this.OY.XY(TaxEngineSeverity.Error, MSGID.U, Convert.ToString(returnId));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Save handler with two paths. With LM.KP set, the return is written into the shared store
        /// LM.RP, with duplicate-id and usage-cap checks, an optional backup and a remaining-uses
        /// message. Otherwise it saves to the file in HP, or calls CN when HP is empty.
        /// </summary>
        protected void IN(object sender, System.EventArgs e)
        {
            bool flag = false;
            TaxProcessor partnerState = null;
            try
            {
                if (LM.KP)
                {
                    bool flag2 = false;
                    bool flag3 = false;
                    // When OY has no JP of its own, it borrows LM.RP, and flag2 records this so
                    // LM.FP() is called after the write. If LM.RP is also null, the save stops
                    // with an error.
                    if (this.OY.JP == null)
                    {
                        if (LM.RP == null)
                        {
                            CU(this, OJ.V(62230), OJ.V(62376), TaxEngineSeverity.Error);
                            return;
                        }
                        flag2 = true;
                        this.OY.JP = LM.RP;
                    }
                    // Runs only when A has PYP or IYP set. With OY.WV, partnerState is the linked
                    // return's state from DP.HP. The duplicate-id check in VN runs unless that
                    // state exists with PYP set.
                    if (this.A.PYP || this.A.IYP)
                    {
                        if (this.OY.WV)
                        {
                            partnerState = DP.HP(this.OY.OI.RP);
                        }
                        if ((partnerState == null || !partnerState.PYP) && this.VN(this.OY.RP))
                        {
                            return;
                        }
                        // With PYP set, A's VYP goes to LM.RP.TP, followed by the partner's VYP
                        // when it too has PYP. flag3 records that so the partner block below does
                        // not pass it a second time.
                        if (this.A.PYP)
                        {
                            LM.RP.TP(this.A.VYP);
                            if (partnerState != null && partnerState.PYP)
                            {
                                LM.RP.TP(partnerState.VYP);
                                flag3 = true;
                            }
                        }
                    }
                    if (this.A.IYP || this.A.PYP)
                    {
                        // Cap check. The cap is WB(), or XP.MaxUsage when XP is set. It runs when
                        // GP is false or XP exists; inside, a true GP means XP is non-null.
                        // Example: with a cap of 10 and KP at 10, the save stops, KP is set to 10,
                        // BH runs and MSGID.R shows with "10". An inactive trial or IsHacked stops
                        // it the same way.
                        int num = this.WB();
                        if (this.XP != null)
                        {
                            num = this.XP.MaxUsage;
                        }
                        if (!this.GP || this.XP != null)
                        {
                            if (this.KP >= num || (this.GP && !this.XP.IsTrialActive) || (this.GP && this.XP.IsHacked))
                            {
                                this.KP = num;
                                this.BH();
                                string text = TaxEngineNLS.C(MSGID.R, Convert.ToString(num));
                                string text2 = "";
                                // CU shows its first text only when YFI.B is TaxFormLanguage.English and its second
                                // text otherwise, so for TaxFormLanguage.French the text is moved into the second
                                // slot.
                                if (YFI.B == TaxFormLanguage.French)
                                {
                                    text2 = text;
                                    text = "";
                                }
                                CU(this, text, text2, TaxEngineSeverity.Error);
                                return;
                            }
                        }
                    }
                    // PYP chooses RI with LM.RP; otherwise OY.AI runs.
                    if (this.A.PYP)
                    {
                        this.OY.RI(LM.RP);
                    }
                    else
                    {
                        this.OY.AI();
                    }
                    // The linked return is handled after the main one. It borrows LM.RP as JP if
                    // it has none and repeats the duplicate-id check when it has PYP or IYP. It is
                    // written with RI when it has PYP and with AI otherwise, raises KP under the
                    // same rule as the main return, and then has its flags reset.
                    if (this.OY.WV)
                    {
                        int partnerId = this.OY.QV;
                        if (partnerId != -1)
                        {
                            TaxEngineManager partner = YFI.MV(partnerId);
                            if (partner.JP == null)
                            {
                                partner.JP = LM.RP;
                            }
                            TaxProcessor partnerFileState = DP.HP(partner.RP);
                            if (partnerFileState != null && (partnerFileState.PYP || partnerFileState.IYP) && this.VN(partner.RP))
                            {
                                return;
                            }
                            if (partnerFileState != null && partnerFileState.PYP)
                            {
                                if (!flag3)
                                {
                                    LM.RP.TP(partnerFileState.VYP);
                                }
                                partner.RI(LM.RP);
                            }
                            else
                            {
                                partner.AI();
                            }
                            if (partnerFileState != null && (partnerFileState.IYP || partnerFileState.PYP) && (!LM.TP || ApplicationStorage.OP()))
                            {
                                this.KP++;
                                if (this.XP != null)
                                {
                                    this.XP.Update();
                                }
                            }
                            if (partnerFileState != null)
                            {
                                partnerFileState.IYP = false;
                                partnerFileState.PYP = false;
                                partnerFileState.VYP = -1;
                            }
                        }
                    }
                    // KP rises by one when A had PYP or IYP, unless LM.TP is set and
                    // ApplicationStorage.OP() is false. flag records the increment so the
                    // remaining-uses message below is shown.
                    if ((this.A.PYP || this.A.IYP) && (!LM.TP || ApplicationStorage.OP()))
                    {
                        this.KP++;
                        if (this.XP != null)
                        {
                            this.XP.Update();
                        }
                        flag = true;
                    }
                    // Flags are cleared so the next save of this return does not raise KP again.
                    this.A.IYP = false;
                    this.A.PYP = false;
                    this.A.VYP = -1;
                    if (flag2)
                    {
                        LM.FP();
                    }
                    // With AE.DV.UP set, ZN writes a backup copy into the directory AE.DV.GP.
                    if (global::A.AE.DV.UP)
                    {
                        this.ZN(global::A.AE.DV.GP);
                    }
                    // Remaining uses are WB() minus KP, capped at XP.UsageLeft. Example: WB() of
                    // 10 and KP of 3 give 7, and a UsageLeft of 5 lowers that to 5. The message
                    // appears only when the number is below WB(), so nothing is shown while KP is
                    // 0.
                    if (((!this.GP || this.XP != null) & flag))
                    {
                        int num2 = this.WB();
                        int num3 = num2 - this.KP;
                        if (this.XP != null && num3 > this.XP.UsageLeft)
                        {
                            num3 = this.XP.UsageLeft;
                        }
                        string text3 = TaxEngineNLS.M(MSGID.S, Convert.ToString(num2), Convert.ToString(num3));
                        string text4 = "";
                        if (YFI.B == TaxFormLanguage.French)
                        {
                            text4 = text3;
                            text3 = "";
                        }
                        if (!this.GP || this.XP != null)
                        {
                            if (num3 < num2)
                            {
                                CU(this, text3, text4, TaxEngineSeverity.Information);
                            }
                        }
                    }
                    this.BH();
                    return;
                }
                // File path: with no current file, CN asks for a path. BH runs afterwards in both
                // cases.
                if (this.HP == null || this.HP.Length == 0)
                {
                    this.CN(sender, e);
                    this.BH();
                }
                else
                {
                    flag = false;
                    partnerState = null;
                    if (this.OY.WV)
                    {
                        partnerState = DP.HP(this.OY.OI.RP);
                    }
                    // When A has PYP and the partner does not, the cap is checked before HP is
                    // rewritten. The count from ApplicationStorage.WP on HP up to its last
                    // OJ.V(62578), KP reaching WB(), or an inactive or IsHacked trial each stop
                    // the save with MSGID.L.
                    if (this.A.PYP)
                    {
                        if (partnerState == null || !partnerState.PYP)
                        {
                            if (!this.GP || this.XP != null)
                            {
                                int num4 = this.WB();
                                int num5 = 0;
                                if (this.HP != null)
                                {
                                    num5 = ApplicationStorage.WP(this.HP.Substring(0, this.HP.LastIndexOf(OJ.V(62578))));
                                }
                                if (num5 >= num4 || this.KP >= num4 || (this.XP != null && (!this.XP.IsTrialActive || this.XP.IsHacked)))
                                {
                                    string text5 = TaxEngineNLS.C(MSGID.L, Convert.ToString(num4));
                                    string text6 = "";
                                    if (YFI.B == TaxFormLanguage.French)
                                    {
                                        text6 = text5;
                                        text5 = "";
                                    }
                                    CU(this, text5, text6, TaxEngineSeverity.Error);
                                    return;
                                }
                            }
                        }
                    }
                    // With PYP on both returns, UN rewrites the file, both flag sets are cleared
                    // and KP is not raised. Otherwise A goes through UN when it has PYP and
                    // through OY.AI when it does not; a failed UN ends the save.
                    if (this.A.PYP && partnerState != null && partnerState.PYP)
                    {
                        if (!this.UN())
                        {
                            return;
                        }
                        this.A.PYP = false;
                        this.A.VYP = -1;
                        partnerState.PYP = false;
                        partnerState.VYP = -1;
                    }
                    else
                    {
                        if (this.A.PYP)
                        {
                            if (!this.UN())
                            {
                                return;
                            }
                        }
                        else
                        {
                            this.OY.AI();
                        }
                        // Same counting rule as the LM.KP path. VP is also set when KP rises.
                        if (this.A.PYP)
                        {
                            if (!LM.TP || ApplicationStorage.OP())
                            {
                                this.KP++;
                                if (this.XP != null)
                                {
                                    this.XP.Update();
                                }
                                this.VP = true;
                                flag = true;
                            }
                            this.A.PYP = false;
                            this.A.VYP = -1;
                        }
                        if (this.OY.WV)
                        {
                            int partnerId2 = this.OY.QV;
                            if (partnerId2 != -1)
                            {
                                YFI.MV(partnerId2).AI();
                            }
                        }
                        // Remaining uses are WB() minus KP, capped at XP.UsageLeft and shown as
                        // information. For example, 10 - 4 gives 6.
                        if (flag && (!this.GP || this.XP != null))
                        {
                            int num6 = this.WB() - this.KP;
                            if (this.XP != null && num6 > this.XP.UsageLeft)
                            {
                                num6 = this.XP.UsageLeft;
                            }
                            string text7 = TaxEngineNLS.C(MSGID.M, Convert.ToString(num6));
                            string text8 = "";
                            if (YFI.B == TaxFormLanguage.French)
                            {
                                text8 = text7;
                                text7 = "";
                            }
                            CU(this, text7, text8, TaxEngineSeverity.Information);
                        }
                    }
                    this.BH();
                }
            }
            catch (System.Exception ex)
            {
                // The report carries TaxFormProcessor.JOP, TaxFormProcessor.B and the runtime version along with the exception
                // text.
                CU(this, OJ.V(62581) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), OJ.V(62884) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), TaxEngineSeverity.Error);
            }
        }

        /// <summary>
        /// Writes a backup copy of the current return, and of its linked return, into directory.
        /// The name is built as in XN but with OJ.V(63451) as suffix and without TaxFileSaveDir,
        /// and any existing file at that path is deleted first. The driver is opened with RP(true),
        /// VP runs, each return is written with DI, and ZP ends the driver. A missing directory
        /// only shows a message box, and an exception becomes an error dialog instead of
        /// propagating into IN.
        /// </summary>
        private void ZN(string directory)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    System.Windows.Forms.MessageBox.Show(this, OJ.V(63176), OJ.V(23484) + TaxEngineManager.V, System.Windows.Forms.MessageBoxButtons.OK);
                }
                else
                {
                    string text = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8163)));
                    string text2 = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8185)));
                    if (this.OY.WV)
                    {
                        text2 = this.OY.RU(OJ.V(8146), OJ.V(63420));
                    }
                    string text3 = text + text2 + OJ.V(63451);
                    text3 = text3.Replace(OJ.V(8182), OJ.V(18423));
                    text3 = text3.Replace(OJ.V(18426), OJ.V(18423));
                    string text4 = "";
                    // A separator is added only when directory lacks one, so "/backups" and
                    // "/backups/" both lead to "/backups/" followed by the name.
                    text4 = ((!directory.EndsWith(Path.DirectorySeparatorChar.ToString())) ? (directory + Path.DirectorySeparatorChar + text3) : (directory + text3));
                    if (File.Exists(text4))
                    {
                        File.Delete(text4);
                    }
                    SQLiteDbDriver backupFile = new SQLiteDbDriver(text4, global::A.AE.DV.BP);
                    backupFile.RP(true);
                    backupFile.VP();
                    this.OY.DI(backupFile);
                    if (this.OY.WV)
                    {
                        int partnerId = this.OY.QV;
                        if (partnerId != -1)
                        {
                            YFI.MV(partnerId).DI(backupFile);
                        }
                    }
                    backupFile.ZP();
                }
            }
            catch (System.Exception ex)
            {
                CU(this, OJ.V(63460) + ex.Message, OJ.V(63545) + ex.Message, TaxEngineSeverity.Error);
            }
        }

        /// <summary>
        /// Rewrites the file at HP from scratch. After OY.TI(), HP is copied to HP plus OJ.V(63616)
        /// and deleted, then created again with OY.EI, and OY and the linked return are written
        /// into it with RI. On failure, the copy is put back when the original is gone, an error
        /// shows and false is returned. The finally block deletes the copy in both outcomes and
        /// ignores delete errors.
        /// </summary>
        private bool UN()
        {
            string text = this.HP + OJ.V(63616);
            try
            {
                this.OY.TI();
                File.Copy(this.HP, text, true);
                File.Delete(this.HP);
                SQLiteDbDriver taxFile = new SQLiteDbDriver(this.HP, this.OY.EI);
                taxFile.RP();
                this.OY.RI(taxFile);
                if (this.OY.WV)
                {
                    int partnerId = this.OY.QV;
                    if (partnerId != -1)
                    {
                        TaxEngineManager partner = YFI.MV(partnerId);
                        partner.RI(taxFile);
                        // The linked return takes over OY.EI, the value the new file was created
                        // with.
                        partner.EI = this.OY.EI;
                    }
                }
                return true;
            }
            catch (System.Exception)
            {
                if (!File.Exists(this.HP) && File.Exists(text))
                {
                    File.Copy(text, this.HP, true);
                }
                CU(this, OJ.V(63625), OJ.V(63839), TaxEngineSeverity.Error);
            }
            finally
            {
                if (text != null && text.Length != 0 && File.Exists(text))
                {
                    try
                    {
                        File.Delete(text);
                    }
                    catch
                    {
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Closes the current return: DP.LP and OY.VI run, OY.JZ gets OJ.V(40497), and HP is
        /// emptied so the next save in IN goes to CN for a new path.
        /// </summary>
        protected void YN(object sender, System.EventArgs e)
        {
            DP.LP();
            this.OY.VI();
            this.OY.JZ(OJ.V(40497));
            this.HP = "";
        }

        /// <summary>
        /// Links OY to the return whose id is stored in OY's OJ.V(48737) field; nothing happens
        /// when OY.GV is false or the id is 0. The link is refused with MSGID.N when no such return
        /// exists or its AP is -1, and with MSGID.O when UI differs. It is refused with MSGID.P
        /// unless the other return has GV set and its own field points back at OY.RP.
        /// </summary>
        protected void EN(object sender, System.EventArgs e)
        {
            if (!this.OY.GV)
            {
                return;
            }
            int num = Convert.ToInt32(this.OY.JU(OJ.V(8146), OJ.V(48737)));
            if (num == 0)
            {
                return;
            }
            TaxEngineManager partner = YFI.DV(num);
            if (partner == null || partner.AP == -1)
            {
                CU(this, TaxEngineNLS.L(MSGID.N), TaxEngineSeverity.Error);
            }
            else if (!this.OY.UI.Equals(partner.UI))
            {
                CU(this, TaxEngineNLS.L(MSGID.O), TaxEngineSeverity.Error);
            }
            else
            {
                int num2 = partner.AU(OJ.V(8146), OJ.V(48737));
                if (!partner.GV || num2 != this.OY.RP)
                {
                    CU(this, TaxEngineNLS.L(MSGID.P), TaxEngineSeverity.Error);
                }
                else
                {
                    // Both sides record the link through PI, DP.Q updates, both get JZ, and HP is
                    // emptied so the next save asks for a path. MSGID.Q shows when either PU count
                    // for OJ.V(64171) is nonzero.
                    this.OY.PI(num);
                    partner.PI(this.OY.RP);
                    DP.Q(partner.VV, num);
                    partner.JZ(OJ.V(40497));
                    this.OY.JZ(OJ.V(40497));
                    this.HP = "";
                    int num3 = partner.PU(OJ.V(64171));
                    int num4 = this.OY.PU(OJ.V(64171));
                    if (num3 != 0 || num4 != 0)
                    {
                        System.Windows.Forms.MessageBox.Show(TaxEngineNLS.L(MSGID.Q));
                    }
                }
            }
        }

        /// <summary>
        /// Product of 1 through O, by recursion: Factorial(5) = 5·4·3·2·1 = 120. The recursion ends only
        /// for O of 1 or more; O below 1 recurses until the stack overflows. In the default
        /// unchecked context, results past Factorial(20) wrap, since 21! exceeds long.
        /// </summary>
        public static long Factorial(int O)
        {
            if (O != 1)
            {
                return (long)O * a.Factorial(O - 1);
            }
            return (long)O;
        }

        /// <summary>
        /// Suggested file name for CN: the two OJ.V(8146) fields joined, with OJ.V(64190) appended,
        /// or OJ.V(64199) under LM.TP, then with OJ.V(8182) and OJ.V(18426) replaced by
        /// OJ.V(18423). A linked return takes its second part from OY.RU instead. The name is
        /// placed in ApplicationStorage.TaxFileSaveDir only when that is set and exists; otherwise
        /// it is returned bare.
        /// </summary>
        private string XN
        {
            get
            {
                string text = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8163)));
                string text2 = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8185)));
                if (this.OY.WV)
                {
                    text2 = this.OY.RU(OJ.V(8146), OJ.V(63420));
                }
                string text3;
                if (!LM.TP)
                {
                    text3 = OJ.V(64190);
                }
                else
                {
                    text3 = OJ.V(64199);
                }
                string str = text3;
                string text4 = text + text2 + str;
                text4 = text4.Replace(OJ.V(8182), OJ.V(18423));
                text4 = text4.Replace(OJ.V(18426), OJ.V(18423));
                string taxFileSaveDir = ApplicationStorage.TaxFileSaveDir;
                string result = text4;
                if (taxFileSaveDir != null)
                {
                    if (Directory.Exists(taxFileSaveDir))
                    {
                        result = Path.Combine(taxFileSaveDir, text4);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Save-as. With LM.KP set, GN does the work. Otherwise MV asks for a path, with a filter
        /// chosen by LM.TP and the default name from XN, and file holds the chosen path for the
        /// error text. A name whose last four characters, uppercased, equal OJ.V(64277) is refused.
        /// A name shorter than four characters makes Substring throw, which the catch below
        /// reports.
        /// </summary>
        protected void CN(object sender, System.EventArgs e)
        {
            if (LM.KP)
            {
                this.GN();
                return;
            }
            string file = OJ.V(64208);
            try
            {
                if (LM.TP)
                {
                    this.MV.Filter = OJ.V(64223);
                }
                else
                {
                    this.MV.Filter = OJ.V(64250);
                }
                this.MV.FileName = this.XN;
                if (this.MV.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string text = this.MV.FileName;
                    if (text != null && text.Length != 0)
                    {
                        if (text.Substring(text.Length - 4).ToUpper().Equals(OJ.V(64277)))
                        {
                            CU(this, OJ.V(64286), OJ.V(64968), TaxEngineSeverity.Error);
                            this.MV.Dispose();
                        }
                        else
                        {
                            // The extension is appended only when the name contains no OJ.V(23246)
                            // and does not already end with it. Outside LM.TP, a name "x" becomes
                            // "x" plus OJ.V(64190).
                            if (LM.TP)
                            {
                                if (text.IndexOf(OJ.V(23246)) == -1 && !text.EndsWith(OJ.V(64199)))
                                {
                                    text += OJ.V(64199);
                                }
                            }
                            else if (text.IndexOf(OJ.V(23246)) == -1 && !text.EndsWith(OJ.V(64190)))
                            {
                                text += OJ.V(64190);
                            }
                            bool flag = false;
                            // Cap check for a first save (HP null) or when A has PYP. The count
                            // from ApplicationStorage.WP on the chosen folder, KP reaching WB(),
                            // or an inactive or IsHacked trial stop the save. KP is then set to
                            // the cap and BH runs before MSGID.L shows.
                            if (!this.GP || this.XP != null)
                            {
                                if (this.HP == null || this.A.PYP)
                                {
                                    int num = this.WB();
                                    int num2 = 0;
                                    if (text != null)
                                    {
                                        num2 = ApplicationStorage.WP(text.Substring(0, text.LastIndexOf(OJ.V(62578))));
                                    }
                                    if (num2 >= num || this.KP >= num || (this.XP != null && (!this.XP.IsTrialActive || this.XP.IsHacked)))
                                    {
                                        this.KP = num;
                                        this.BH();
                                        string text2 = TaxEngineNLS.C(MSGID.L, Convert.ToString(num));
                                        string text3 = "";
                                        if (YFI.B == TaxFormLanguage.French)
                                        {
                                            text3 = text2;
                                            text2 = "";
                                        }
                                        CU(this, text2, text3, TaxEngineSeverity.Error);
                                        this.MV.Dispose();
                                        return;
                                    }
                                }
                            }
                            file = text;
                            // An existing file at the path is deleted first, so SQLiteDbDriver starts on an
                            // empty path.
                            if (File.Exists(text))
                            {
                                File.Delete(text);
                            }
                            SQLiteDbDriver taxFile = new SQLiteDbDriver(text, this.OY.EI);
                            taxFile.RP();
                            this.OY.RI(taxFile);
                            // For a first save or A with PYP, KP rises by one, and by one more
                            // when OY.WV links a second return, each time with its own XP.Update.
                            // Example: KP of 3 becomes 5 for a linked pair.
                            if (this.HP == null || this.A.PYP)
                            {
                                if (!LM.TP || ApplicationStorage.OP())
                                {
                                    if (this.XP != null)
                                    {
                                        this.XP.Update();
                                    }
                                    this.KP++;
                                    if (this.OY.WV)
                                    {
                                        this.KP++;
                                        if (this.XP != null)
                                        {
                                            this.XP.Update();
                                        }
                                    }
                                    this.VP = true;
                                    flag = true;
                                }
                                this.A.PYP = false;
                                this.A.VYP = -1;
                            }
                            // From here HP names the current file, so later saves through IN go to
                            // UN instead of this dialog. The path is added to EI, its folder
                            // becomes TaxFileSaveDir for the next XN, and the window title shows
                            // the two fields and the path.
                            this.HP = text;
                            if (this.OY.WV)
                            {
                                int partnerId = this.OY.QV;
                                if (partnerId != -1)
                                {
                                    YFI.MV(partnerId).RI(taxFile);
                                }
                            }
                            if (this.EI == null)
                            {
                                this.EI = new System.Collections.Specialized.StringCollection();
                            }
                            this.EI.Add(this.HP);
                            ApplicationStorage.TaxFileSaveDir = this.HP.Substring(0, this.HP.LastIndexOf(Path.DirectorySeparatorChar));
                            string text4 = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8163)));
                            string text5 = Convert.ToString(this.OY.JU(OJ.V(8146), OJ.V(8185)));
                            this.Text = ((!LM.TP) ? OJ.V(23484) : OJ.V(48268)) + TaxEngineManager.V + OJ.V(48577) + text4 + OJ.V(8182) + text5 + OJ.V(48577) + this.HP;
                            this.OY.OV(this.HP);
                            // Same remaining-uses message as in IN, shown only when KP was raised
                            // above.
                            if (flag)
                            {
                                int num3 = this.WB() - this.KP;
                                if (this.XP != null && num3 > this.XP.UsageLeft)
                                {
                                    num3 = this.XP.UsageLeft;
                                }
                                string text6 = TaxEngineNLS.C(MSGID.M, Convert.ToString(num3));
                                string text7 = "";
                                if (YFI.B == TaxFormLanguage.French)
                                {
                                    text7 = text6;
                                    text6 = "";
                                }
                                if (!this.GP || this.XP != null)
                                {
                                    CU(this, text6, text7, TaxEngineSeverity.Information);
                                }
                            }
                        }
                    }
                    this.MV.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // Messages containing OJ.V(48825) are detailed through KS.M(ex), and others carry
                // ex.Message directly. Both name the path held in file.
                if (ex.Message.Contains(OJ.V(48825)))
                {
                    CU(this, OJ.V(65550) + file + global::A.KS.M(ex) + OJ.V(65629) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), OJ.V(65672) + file + global::A.KS.M(ex) + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), TaxEngineSeverity.Error);
                }
                else
                {
                    CU(this, OJ.V(65550) + file + OJ.V(65753) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), OJ.V(65672) + file + OJ.V(65788) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + System.Environment.Version.ToString(), TaxEngineSeverity.Error);
                }
            }
        }
    }
}
