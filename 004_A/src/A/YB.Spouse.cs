/*
 * Moves values between ET and the controls of several wizard pages of YB. SF fills the controls
 * when a page is entered, BF checks them and decides whether D's Next button is enabled, and GF
 * writes them back when the page is left; GF can also push them into a second object from YFI.MV
 * through CF. Paired enter and leave handlers share the guard flags CD, GD, MD and TD, so the
 * enter work runs once until the matching leave clears the flag, and the leave handlers stop early
 * while YV is true. AF loads a file chosen in XB and allows up to three password attempts. The
 * remaining handlers fill panels according to ET.UI, keep PN exclusive with DY and MY, and load
 * two stored four-character dates.
 */
using System;
using System.Windows.Forms;
using A;
using ZenleRex.TaxEngine;

namespace A 
{
    public partial class YB : Form
    {
        /// <summary>
        /// Runs when the page is entered, and CD turns repeated calls into no-ops until GF clears
        /// it. The three SSN boxes are emptied first, so a stored value that fails the length
        /// checks below leaves them blank instead of showing old text.
        /// </summary>
        private void SF(object O, System.EventArgs P)
        {
            if (CD) {
                return;
            }
            CD = true;
            VL.Visible = false;
            MS.Text = GS.Text = CS.Text = "";
            // The stored value for OJ.V(61670) must be exactly one character. Any other length
            // leaves NH with no selection and disables ZS and LX, and BF then returns at once
            // because the index is -1.
            string vcsRevision = ET.JU(OJ.V(8146), OJ.V(61670)).ToString();
            if (vcsRevision.Length != 1) {
                NH.SelectedIndex = -1;
                ZS.Enabled = false;
                LX.Enabled = false;
            } else {
                // The stored digit is one more than NH's index, the same offset GF uses when it
                // writes the index back. A stored "3" selects index 2, and index 2 is saved again
                // as "3".
                int iRevisionNo = Convert.ToInt32(vcsRevision) - 1;
                // For indices other than 0 and 1, SH is forced off and disabled and FP is cleared
                // unless ET.FV reports OJ.V(41602)/OJ.V(353170). BF and GF test the same
                // condition.
                if ((iRevisionNo != 0 && iRevisionNo != 1) && !ET.FV(OJ.V(41602), OJ.V(353170)))
                {
                    A.Tag = OJ.V(25585);
                    SH.Enabled = false;
                    SH.Checked = false;
                    FP = false;
                }
                else
                {
                    // SH can be changed only while BV is true, and KF sets BV to false.
                    if (BV) {
                        SH.Enabled = true;
                    } else {
                        SH.Enabled = false;
                    }
                    // GF stores OJ.V(14625) under OJ.V(48712) when SH is checked and OJ.V(48756)
                    // when it is not, so this step restores SH from the last save.
                    string thisReturnType = ET.JU(OJ.V(8146), OJ.V(48712)).ToString();
                    if (thisReturnType.Equals(OJ.V(14625))) {
                        SH.Checked = true;
                        VL.Visible = true;
                        int color;
                        // GF saves these colours as ARGB integers, and a zero is treated as not
                        // saved, so the control keeps its colour. UL's value comes from the
                        // iDataId overload of ET.AU and YL's from the overload without it, which
                        // matches where GF writes them.
                        int iDataId = ET.QV;
                        if (iDataId != -1) {
                            color = ET.AU(iDataId, OJ.V(8146), OJ.V(73306));
                            if (color != 0) {
                                UL.BackColor = System.Drawing.Color.FromArgb(color);
                            }
                            color = ET.AU(OJ.V(8146), OJ.V(73306));
                            if (color != 0) {
                                YL.BackColor = System.Drawing.Color.FromArgb(color);
                            }
                        }
                    } else if (thisReturnType.Equals(OJ.V(48756)) || (!BV && !ET.WV)) {
                        SH.Checked = false;
                    }
                    // A stored value that matches neither OJ.V(14625) nor OJ.V(48756) leaves SH as
                    // it was. The exception is when BV and ET.WV are both false, which clears SH.
                    // A.Tag then follows the final state of SH.
                    if (SH.Checked) {
                        A.Tag = OJ.V(25585);
                    } else {
                        A.Tag = OJ.V(8417);
                    }
                }

                YD = false;
                NH.SelectedIndex = iRevisionNo;
                YD = true;
                LX.Enabled = true;
            }

            // II is checked only on an exact match with OJ.V(353282), so an empty stored value
            // leaves it unchecked.
            string reformReturn = ET.JU(OJ.V(8146), OJ.V(353185)).ToString();
            II.Checked = reformReturn.Length != 0 && reformReturn.Equals(OJ.V(353282));

            // YS reads the value under OJ.V(195009)/OJ.V(358449), which is the field GF writes
            // from YS as its last step.
            reformReturn = ET.JU(OJ.V(195009), OJ.V(358449)).ToString();
            YS.Checked = reformReturn.Length != 0 && reformReturn.Equals(OJ.V(14625));

            TS.Text = ET.JU(OJ.V(8146), OJ.V(63420)).ToString();
            AS.Text = ET.JU(OJ.V(8146), OJ.V(71483)).ToString();
            // GF stores this field as an int, so its text can be shorter than nine characters. An
            // eight-character value gets OJ.V(10540) in front before the three-way split, and any
            // other length leaves the boxes empty.
            string SSN = ET.JU(OJ.V(8146), OJ.V(48737)).ToString();
            if (SSN.Length == 8) {
                SSN = OJ.V(10540) + SSN;
            }
            if (SSN.Length == 9) {
                MS.Text = SSN.Substring(0, 3);
                GS.Text = SSN.Substring(3, 3);
                CS.Text = SSN.Substring(6, 3);
            }

            // Only an eight-character value is used. Characters 1–4 go to HS, and characters 5–6
            // and 7–8, each minus one, become the indices of BS and SS. For example, "12340506"
            // gives HS "1234", BS index 4 and SS index 5. GF rebuilds the same layout.
            string DOBString = ET.JU(OJ.V(8146), OJ.V(352965)).ToString();
            if (DOBString.Length == 8) {
                HS.Text = DOBString.Substring(0, 4);
                BS.SelectedIndex = Convert.ToInt32(DOBString.Substring(4, 2)) - 1;
                SS.SelectedIndex = Convert.ToInt32(DOBString.Substring(6, 2)) - 1;
            }
            // Next starts disabled, and BF turns it on only if the loaded values pass its checks.
            D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            BF();
        }

        /// <summary>
        /// Decides whether Next may be enabled. With no NH selection nothing changes. For indices
        /// other than 0 and 1 without the ET.FV flag, Next is enabled with no checks at all. With
        /// SH unchecked the SSN boxes are optional, but once all three hold three characters they
        /// must pass the checks. With SH checked every field must be filled and must pass them. A
        /// failed check reports an error, empties the SSN boxes, focuses MS and returns, leaving
        /// Next as it was.
        /// </summary>
        private void BF()
        {
            if (NH.SelectedIndex == -1) {
                return;
            }
            LX.Enabled = true;

            if ((NH.SelectedIndex != 0 && NH.SelectedIndex != 1) && !ET.FV(OJ.V(41602), OJ.V(353170)))
            {
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
            else if (!SH.Checked) {
                if ((MS.Text.Length == 3) && (GS.Text.Length == 3) && (CS.Text.Length == 3)) {
                    // Int32.TryParse leaves iSSN at 0 when parsing fails, so unparsable text gets
                    // the same MSGID.F error as a zero value.
                    int iSSN = 0;
                    bool parsed = Int32.TryParse(MS.Text + GS.Text + CS.Text, out iSSN);
                    bool isBad = false;
                    if ((iSSN == 0) || (!ZenleRex.Graphics.TaxFormBaseText.QN(iSSN))) {
                        ET.EY(TaxEngineSeverity.Error, MSGID.F);
                        isBad = true;
                    }
                    else if (iSSN == ET.RP)
                    {
                        // A number equal to ET.RP is refused with its own message, MSGID.N.
                        ET.EY(TaxEngineSeverity.Error, MSGID.N);
                        isBad = true;
                    }
                    if (isBad) {
                        MS.Text = GS.Text = CS.Text = "";
                        bool focused = MS.Focus();
                        return;
                    }
                }
                // In this branch Next is enabled even when the boxes are incomplete, and OL, QH
                // and WH are hidden. The SH-checked branch shows them.
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                OL.Visible = QH.Visible = WH.Visible = false;
            }
            else {
                OL.Visible = QH.Visible = WH.Visible = true;
                // Next is enabled only when TS and AS are non-empty, all three SSN boxes hold
                // three characters, HS holds four, and BS and SS both have selections. Anything
                // less leaves Next unchanged.
                if (TS.Text.Length != 0 && AS.Text.Length != 0 && MS.Text.Length == 3 && GS.Text.Length == 3 && CS.Text.Length == 3 && HS.Text.Length == 4 && BS.SelectedIndex != -1 && SS.SelectedIndex != -1) {
                    // iOldSSN is the stored number. The ET.IZ test below runs only when the
                    // entered number differs from it, so an unchanged stored number is never
                    // passed to ET.IZ.
                    int iOldSSN = Convert.ToInt32(ET.JU(OJ.V(8146), OJ.V(48737)));
                    int iNewSSN = Convert.ToInt32(MS.Text + GS.Text + CS.Text);
                    bool isBad = false;
                    if (iNewSSN == 0 || !ZenleRex.Graphics.TaxFormBaseText.QN(iNewSSN)) {
                        ET.EY(TaxEngineSeverity.Error, MSGID.F);
                        isBad = true;
                    } else if (iNewSSN == ET.RP) {
                        ET.EY(TaxEngineSeverity.Error, MSGID.N);
                        isBad = true;
                    }
                    if (iOldSSN != iNewSSN) { // Changed Primary SSN
                        if (ET.IZ(iNewSSN)) {
                            ET.EY(TaxEngineSeverity.Error, MSGID.IS);
                            isBad = true;
                        }
                    }
                    if (isBad) {
                        MS.Text = GS.Text = CS.Text = "";
                        bool focused = MS.Focus();
                        return; // No point in continuing 
                    }

                    D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                }
            }
            return;
        }

        /// <summary>
        /// Accepts only digits and control characters. KeyPress fires before the key reaches Text,
        /// so when a box already holds two characters the next key moves focus onward: MS to GS, GS
        /// to CS, and CS to HS.
        /// </summary>
        private void HF(object O, System.Windows.Forms.KeyPressEventArgs P)
        {
            if (char.IsDigit(P.KeyChar) || char.IsControl(P.KeyChar)) {
                P.Handled = false;
            } else {
                P.Handled = true;
            }

            if (O.Equals(MS)) {
                if (MS.Text.Length == 2) {
                    bool focused = GS.Focus();
                }
            } else if (O.Equals(GS)) {
                if (GS.Text.Length == 2) {
                    bool focused = CS.Focus();
                }
            } else if (O.Equals(CS)) {
                if (CS.Text.Length == 2) {
                    bool focused = HS.Focus();
                }
            }
            BF();
        }

        /// <summary>
        /// Calls BF only when all three boxes hold three characters, so partial input never
        /// triggers BF's error messages.
        /// </summary>
        private void XF(object O, System.EventArgs P)
        {
            if (MS.Text.Length == 3 && GS.Text.Length == 3 && CS.Text.Length == 3) {
                BF();
            }
        }

        /// <summary>
        /// Copies values from ET into O. The first four keys cross over: ET's OJ.V(8163),
        /// OJ.V(8185), OJ.V(48511) and OJ.V(352852) go into O's OJ.V(63420), OJ.V(71483),
        /// OJ.V(48737) and OJ.V(352965). Those are the keys GF writes from TS, AS, the SSN boxes
        /// and sBD. With BV false nothing else is copied.
        /// </summary>
        private void CF(TaxEngineManager O)
        {
            O.QZ(OJ.V(8146), OJ.V(63420), 0, ET.JU(OJ.V(8146), OJ.V(8163)));
            O.QZ(OJ.V(8146), OJ.V(71483), 0, ET.JU(OJ.V(8146), OJ.V(8185)));

            O.QZ(OJ.V(8146), OJ.V(48737), 0, ET.JU(OJ.V(8146), OJ.V(48511)));
            O.QZ(OJ.V(8146), OJ.V(352965), 0, ET.JU(OJ.V(8146), OJ.V(352852)));

            if (!BV) {
                return;
            }
            O.QZ(OJ.V(8146), OJ.V(48712), 0, OJ.V(48756));
            O.QZ(OJ.V(8146), OJ.V(48712), 0, OJ.V(14625));
            O.QZ(OJ.V(8146), OJ.V(353142), 0, "");
            // The keys from here on are copied from ET into O unchanged, each under its own key.
            O.QZ(OJ.V(8146), OJ.V(352995), 0, ET.JU(OJ.V(8146), OJ.V(352995)));
            O.QZ(OJ.V(8146), OJ.V(353010), 0, ET.JU(OJ.V(8146), OJ.V(353010)));
            O.QZ(OJ.V(8146), OJ.V(353031), 0, ET.JU(OJ.V(8146), OJ.V(353031)));
            O.QZ(OJ.V(8146), OJ.V(353063), 0, ET.JU(OJ.V(8146), OJ.V(353063)));
            O.QZ(OJ.V(8146), OJ.V(353068), 0, ET.JU(OJ.V(8146), OJ.V(353068)));
            O.QZ(OJ.V(8146), OJ.V(353052), 0, ET.JU(OJ.V(8146), OJ.V(353052)));
            O.QZ(OJ.V(8146), OJ.V(26146), 0, ET.JU(OJ.V(8146), OJ.V(26146)));
            O.QZ(OJ.V(8146), OJ.V(26160), 0, ET.JU(OJ.V(8146), OJ.V(26160)));
            O.QZ(OJ.V(8146), OJ.V(25826), 0, ET.JU(OJ.V(8146), OJ.V(25826)));

            // OJ.V(195069) is copied only when O has no value of its own, so an existing value in
            // O is kept.
            if (O.RU(OJ.V(8146), OJ.V(195069)).Length == 0) {
                O.QZ(OJ.V(8146), OJ.V(195069), 0, ET.JU(OJ.V(8146), OJ.V(195069)));
            }
            string sCountyResident = ET.RU(OJ.V(8146), OJ.V(58629));
            O.QZ(OJ.V(8146), OJ.V(58629), 0, sCountyResident);
            // O.BV() is called only when the OJ.V(58629) value equals OJ.V(59048). GF compares
            // AI's selected item with the same OJ.V(59048) before it creates UV.
            if (sCountyResident.Equals(OJ.V(59048))) {
                O.BV();
            }
            O.QZ(OJ.V(8146), OJ.V(353092), 0, ET.JU(OJ.V(8146), OJ.V(353092)));

            // With an eight-character OJ.V(358464) value, O receives that value under OJ.V(358483)
            // and gets 1 under OJ.V(61670), which SF would turn into NH index 0. Otherwise
            // OJ.V(61670) is copied and OJ.V(358483) is cleared.
            string sDOD = ET.RU(OJ.V(8146), OJ.V(358464));
            if (sDOD.Length == 8) {
                O.QZ(OJ.V(8146), OJ.V(358483), 0, sDOD);
                O.QZ(OJ.V(8146), OJ.V(61670), 0, 1);
            } else {
                O.QZ(OJ.V(8146), OJ.V(61670), 0, ET.JU(OJ.V(8146), OJ.V(61670)));
                O.QZ(OJ.V(8146), OJ.V(358483), 0, "");
            }
        }

        /// <summary>
        /// Runs when the page is left. It clears CD so SF runs again on the next entry, and while
        /// YV is true it does nothing else. The Tags of A, Q, u and JS are set first, using the
        /// same index and ET.FV condition as SF and BF. After that it writes, in order, the NH
        /// choice, the reset for other indices, and the field values.
        /// </summary>
        private void GF(object O, System.EventArgs P)
        {
            CD = false;
            if (YV) {
                return;
            }

            if ((NH.SelectedIndex == 0 || NH.SelectedIndex == 1) || ET.FV(OJ.V(41602), OJ.V(353170))) {
                if (SH.Checked) {
                    A.Tag = OJ.V(25585);
                    Q.Tag = OJ.V(25585);
                    u.Tag = OJ.V(8417);
                    // JS.Tag gets OJ.V(8417) only while SV is false and BV is true, and KF
                    // reverses both of those. Otherwise JS.Tag gets OJ.V(25585) and Back is
                    // enabled.
                    if (!SV && BV) {
                        JS.Tag = OJ.V(8417);
                    } else {
                        JS.Tag = OJ.V(25585);
                        D.EnableBackButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                    }
                } else {
                    A.Tag = OJ.V(8417);
                    Q.Tag = OJ.V(8417);
                    JS.Tag = OJ.V(25585);
                    u.Tag = OJ.V(25585);
                }
            } else {
                A.Tag = OJ.V(25585);
                u.Tag = OJ.V(25585);
                JS.Tag = OJ.V(25585);
            }
            // The index is stored one-based as text, so index 0 becomes "1". IV is set only when
            // this differs from the stored value.
            if (NH.SelectedIndex != -1) {
                string vcsRevision = ET.JU(OJ.V(8146), OJ.V(61670)).ToString();
                string sIdx = System.Convert.ToString(NH.SelectedIndex + 1);
                if (!sIdx.Equals(vcsRevision)) {
                    ET.QZ(OJ.V(8146), OJ.V(61670), 0, sIdx);
                    IV = true;
                }
            }
            // ET.WV and ET.OI.WV are turned off for indices other than 0, 1 and 3, but only after
            // AF has succeeded (DD) and while ET.WV is set.
            if (NH.SelectedIndex != 0 && NH.SelectedIndex != 1 && NH.SelectedIndex != 3 && DD && ET.WV) {
                ET.OI.WV = false;
                ET.WV = false;
            }

            // For the other indices, unless either ET.FV flag is set, the fields this page edits
            // are reset (text to empty, numbers to zero) and ET.WV is cleared. The method then
            // returns before any control is read.
            if ((NH.SelectedIndex != 0 && NH.SelectedIndex != 1) && !ET.FV(OJ.V(41602), OJ.V(353170)) && !ET.FV(OJ.V(41602), OJ.V(61697))) {
                ET.QZ(OJ.V(8146), OJ.V(353185), 0, OJ.V(353222));
                ET.QZ(OJ.V(8146), OJ.V(48546), 0, 0.0);
                ET.QZ(OJ.V(8146), OJ.V(63420), 0, "");
                ET.QZ(OJ.V(8146), OJ.V(71483), 0, "");
                ET.QZ(OJ.V(8146), OJ.V(48737), 0, 0);
                ET.QZ(OJ.V(8146), OJ.V(352965), 0, "");
                ET.QZ(OJ.V(195009), OJ.V(358449), 0, "");
                ET.WV = false;
                return;
            }

            // A name that fails DK is reported through MSGID.JN but is still stored as typed.
            if (TS.Text.Length != 0 && !DK(TS.Text)) {
                ET.XY(TaxEngineSeverity.Error, MSGID.JN, TS.Text);
            }
            ET.QZ(OJ.V(8146), OJ.V(63420), 0, TS.Text);
            if (AS.Text.Length != 0 && !DK(AS.Text)) {
                ET.XY(TaxEngineSeverity.Error, MSGID.JN, AS.Text);
            }
            ET.QZ(OJ.V(8146), OJ.V(71483), 0, AS.Text);
            string sBD = "";
            // sBD stays empty unless HS has four characters and BS and SS both have selections.
            // Indices below 9 get OJ.V(10540) in front, so BS index 4 and SS index 11 give HS +
            // OJ.V(10540) + "5" + "12". IV is set and the two ET.JZ calls run only when the result
            // differs from the stored value.
            if (HS.Text.Length == 4 && BS.SelectedIndex != -1 && SS.SelectedIndex != -1) {
                sBD = HS.Text + ((BS.SelectedIndex < 9) ? OJ.V(10540) : "") + Convert.ToString(BS.SelectedIndex + 1) + ((SS.SelectedIndex < 9) ? OJ.V(10540) : "") + Convert.ToString(SS.SelectedIndex + 1);
                if (!sBD.Equals(ET.JU(OJ.V(8146), OJ.V(352965)).ToString())) {
                    IV = true;
                    ET.QZ(OJ.V(8146), OJ.V(352965), 0, sBD);
                    ET.JZ(OJ.V(41403));
                    ET.JZ(OJ.V(41243));
                }
            }
            // If all three boxes are empty, OJ.V(48737) is set to 0. Otherwise only a
            // nine-character value is stored, and a shorter one raises MSGID.F and focuses MS.
            if (MS.Text.Length != 0 || GS.Text.Length != 0 || CS.Text.Length != 0) {
                string sSSN = MS.Text + GS.Text + CS.Text;
                int iSSN = Convert.ToInt32(sSSN);
                if (sSSN.Length == 9) {
                    ET.QZ(OJ.V(8146), OJ.V(48737), 0, iSSN);
                }

                if (sSSN.Length != 9) {
                    ET.EY(TaxEngineSeverity.Error, MSGID.F);
                    bool focused = MS.Focus();
                } else if (SH.Checked) {
                    // When SV is false and ET.QV is -1, ET.XV() supplies the iDataId used below.
                    // Otherwise ET.QV is used as it is.
                    int iDataId = ET.QV;
                    if (!SV && iDataId == -1) {
                        iDataId = ET.XV();
                    } else {
                        iDataId = ET.QV;
                    }
                    // SF reads these writes back: OJ.V(14625) under OJ.V(48712) checks SH again,
                    // and the ARGB values of YL and UL restore their colours.
                    ET.QZ(OJ.V(8146), OJ.V(48712), 0, OJ.V(14625));
                    ET.QZ(OJ.V(8146), OJ.V(73306), 0, YL.BackColor.ToArgb());
                    // The object YFI.MV returns for iDataId gets the number under OJ.V(48511) and
                    // in RP. ET then receives TS, AS, sBD and UL's colour through the iDataId
                    // overload, using the crossover keys, and CF finally copies ET's values into
                    // that object.
                    TaxEngineManager returnObj = YFI.MV(iDataId);
                    returnObj.QZ(OJ.V(8146), OJ.V(48511), 0, iSSN);
                    returnObj.RP = iSSN;

                    ET.QZ(iDataId, OJ.V(8146), OJ.V(8163), 0, TS.Text);
                    ET.QZ(iDataId, OJ.V(8146), OJ.V(8185), 0, AS.Text);
                    ET.QZ(iDataId, OJ.V(8146), OJ.V(352852), 0, sBD);
                    ET.QZ(iDataId, OJ.V(8146), OJ.V(73306), 0, UL.BackColor.ToArgb());

                    CF(returnObj);
                    // TmpQuebecTaxProcessor is built at most once, while UV is null.
                    if (BV && UV == null && AI.SelectedItem.Equals(OJ.V(59048))) {
                        UV = new TmpQuebecTaxProcessor(returnObj);
                    }
                } else {
                    // With SH unchecked, ET.WV is cleared and OJ.V(48756) is stored, so SF leaves
                    // SH unchecked on the next entry.
                    ET.WV = false;
                    ET.QZ(OJ.V(8146), OJ.V(48712), 0, OJ.V(48756));
                }
            } else {
                ET.QZ(OJ.V(8146), OJ.V(48737), 0, 0);
            }

            // YS is saved as OJ.V(14625) or OJ.V(48756), and SF checks YS only for OJ.V(14625).
            string sReform = YS.Checked ? OJ.V(14625) : OJ.V(48756);
            ET.QZ(OJ.V(195009), OJ.V(358449), 0, sReform);
            ET.JZ(OJ.V(41602));
        }

        /// <summary>
        /// Runs once per entry, because GD blocks repeats until DF clears it. Next stays disabled
        /// in the meantime.
        /// </summary>
        private void MF(object O, System.EventArgs P)
        {
            if (GD) {
                return;
            }
            GD = true;
            D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
        }

        /// <summary>
        /// Re-enables Next and calls ET.VZ() only while BV is true. With YV true it only clears GD.
        /// </summary>
        private void DF(object O, System.EventArgs P)
        {
            GD = false;
            if (YV) {
                return;
            }

            if (BV) {
                D.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
                ET.VZ();
            }
        }

        /// <summary>
        /// Disables Back and Finish once per entry, with MD blocking repeats until KF clears it.
        /// </summary>
        private void TF(object O, System.EventArgs P)
        {
            if (MD) {
                return;
            }
            MD = true;

            D.EnableBackButton  = Crownwood.Magic.Controls.WizardControl.Status.No;
            D.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
        }

        /// <summary>
        /// While BV is true, calls ET.VZ(), passes ET's OJ.V(8163) and OJ.V(8185) values to NK,
        /// sets SV, clears BV, and disables NH and AI. With BV cleared, later calls skip this
        /// block, CF copies only its first four values, and SF keeps SH disabled.
        /// </summary>
        private void KF(object O, System.EventArgs P)
        {
            MD = false;
            if (YV) {
                return;
            }

            if (BV) {
                ET.VZ();
                NK(ET.RU(OJ.V(8146), OJ.V(8163)), ET.RU(OJ.V(8146), OJ.V(8185)));
                SV = true;
                BV = false;
                NH.Enabled = false;
                AI.Enabled = false;
            }
        }

        private void RF(object O, System.EventArgs P)
        {
            BF();
        }

        /// <summary>
        /// Returns true and moves D one page forward only after ET.HI accepts the chosen file. A
        /// cancelled file dialog returns false without a message, while a missing file, a refused
        /// first line or a load failure is reported before returning false.
        /// </summary>
        public bool AF()
        {
            // Set up the file dialog

            System.Collections.Specialized.StringCollection sc_1 = YFI.YV;

            // The first entry of YFI.YV holds a name and a path separated by OJ.V(49725). Only the
            // path is used, split at its last directory separator into InitialDirectory and
            // FileName.
            if (sc_1.Count != 0) {
                string first = sc_1[0];
                int sep = first.IndexOf(OJ.V(49725));
                string fileNameText = first.Substring(0, sep);
                string filePath = first.Substring(sep + 1);

                XB.InitialDirectory = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                XB.FileName = filePath.Substring(filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
            }
            // The filter gets TaxEngineManager.P minus one as text from index 2 onward, so a P of
            // 3456 gives "55".
            string taxYear = Convert.ToString(TaxEngineManager.P-1).Substring(2);
            if (global::A.LM.TP) {
                XB.Filter = string.Format(OJ.V(59634), taxYear);
            } else {
                XB.Filter = string.Format(OJ.V(59729), taxYear);
            }


            // Now show the user the file selection dialog

            if (XB.ShowDialog(this) != DialogResult.OK) {
                XB.Dispose();
                return false;
            }

            // ...and handle the selected path returned from it.

            try {
                string fileOpenOK = XB.FileName;
                if (!System.IO.File.Exists(fileOpenOK)) {
                    ET.XY(TaxEngineSeverity.Error, MSGID.ND, fileOpenOK);
                    XB.Dispose();
                    return false;
                }
                // A file whose last four characters match OJ.V(64277) in upper case is also
                // checked by its first line, and one starting with OJ.V(358506) is refused with
                // MSGID.DO.
                if (fileOpenOK.Substring(fileOpenOK.Length - 4).ToUpper().Equals(OJ.V(64277))) {
                    if (System.IO.File.OpenText(fileOpenOK).ReadLine().StartsWith(OJ.V(358506))) {
                        ET.EY(TaxEngineSeverity.Error, MSGID.DO);
                        XB.Dispose();
                        return false;
                    }
                }

                // The first attempt uses an empty password. Only the OJ.V(210096) message leads to
                // the password prompt; any other error goes to the outer catch and is reported
                // with MSGID.NN.
                var userPassword = "";
                try {
                    Cursor = Cursors.WaitCursor;
                    ET.HI(XB.FileName, userPassword);
                    Cursor = Cursors.Default;
                } catch (System.Exception exception) {
                    Cursor = Cursors.Default;
                    // Any message other than OJ.V(210096) is rethrown to the outer catch.
                    if (!exception.Message.Equals(OJ.V(210096))) {
                        throw exception;
                    }
                    var passwordString = "";
                    const byte maximumPasswordTries = 3;
                    // Shows at most three password dialogs. JL gets passwordString in L, which is
                    // empty the first time and a language-dependent OJ.V text after a rejected
                    // password. A successful ET.HI stores the password in ET.EI and leaves the
                    // loop.
                    for (byte passwordTries = 0; passwordTries < maximumPasswordTries; passwordTries++) {
                        try {
                            var sr = new JL() { L = passwordString };
                            if (sr.ShowDialog(this) == DialogResult.Cancel) {
                                sr.Dispose();
                                throw exception;
                            }

                            userPassword = sr.M;
                            Cursor = Cursors.WaitCursor;

                            ET.HI(XB.FileName, userPassword);

                            ET.EI = userPassword;
                            Cursor = Cursors.Default;
                            sr.Dispose();
                            break;
                        } catch (System.Exception ex) { 
                            // The throw of exception after a cancelled dialog is caught here as
                            // well, and the ex == exception test passes it on instead of counting
                            // it as a try. After the third failure the first exception is
                            // rethrown, so the outer catch reports its message. A failure with any
                            // other message is rethrown unchanged.
                            if (passwordTries == maximumPasswordTries - 1 || ex == exception) {
                                throw exception;
                            }
                            if (ex.Message.Equals(OJ.V(210096))) {
                                if (YFI.B == TaxFormLanguage.English) {
                                    passwordString = OJ.V(358533);
                                } else {
                                    passwordString = OJ.V(358620);
                                }
                            } else {
                                throw ex;
                            }
                        }
                    }
                }
                XB.Dispose();
            } catch (System.Exception exception2) {
                Cursor = Cursors.Default;
                ET.XY(TaxEngineSeverity.Error, MSGID.NN, exception2.Message);
                return false;
            }
            // DD records the successful load, and GF checks it before clearing ET.WV.
            DD = true;
            D.SelectedIndex++;
            return true;
        }

        private void JF(object O, System.EventArgs P)
        {
            WV.SelectedIndex = -1;
        }

        private void FF(Crownwood.Magic.Controls.TabPage O, Crownwood.Magic.Controls.TabPage.Property P, object V)
        {
        }

        /// <summary>
        /// Refills RB with a new BB. JB.Tag is set to OJ.V(8417) only for the six ET.UI values that
        /// QF has a control for, and any other value keeps OJ.V(25585).
        /// </summary>
        private void WF(object O, System.EventArgs P)
        {
            this.RB.Controls.Clear();
            this.RB.Controls.Add(new BB(ET));
            JB.Tag = OJ.V(25585);
            string entityType2 = ET.UI;
            if (entityType2 == OJ.V(38444) || entityType2 == OJ.V(289661) || entityType2 == OJ.V(289656)
                || entityType2 == OJ.V(289666) || entityType2 == OJ.V(289671) || entityType2 == OJ.V(71528)) {
                JB.Tag = OJ.V(8417);
            }

        }

        /// <summary>
        /// Puts one control, built from ET, into JB according to ET.UI. A value outside the six
        /// leaves JB empty.
        /// </summary>
        private void QF(object O, System.EventArgs P)
        {
            JB.Controls.Clear();
            string entityType = ET.UI;
            if (entityType == OJ.V(38444)) {
                JB.Controls.Add(new MC(ET));
            } else if (entityType == OJ.V(289661)) {
                JB.Controls.Add(new HC(ET));
            } else if (entityType == OJ.V(289656)) {
                JB.Controls.Add(new XC(ET));
            } else if (entityType == OJ.V(289666)) {
                JB.Controls.Add(new CC(ET));
            } else if (entityType == OJ.V(289671)) {
                JB.Controls.Add(new GC(ET));
            } else if (entityType == OJ.V(71528)) {
                JB.Controls.Add(new DC(ET));
            }
        }

        /// <summary>
        /// TD limits this to once per entry. WB is emptied, and a new RB built from ET is placed at
        /// its origin and kept in NV for PW.
        /// </summary>
        private void OW(object O, System.EventArgs P)
        {
            if (TD) {
                return;
            }
            TD = true;
            WB.Controls.Clear();
            NV = new RB(ET);
            NV.Location = new System.Drawing.Point(0, 0);
            WB.Controls.Add(NV);
        }

        /// <summary>
        /// Clears TD, then calls NV.BI() unless YV is true or NV has not been built.
        /// </summary>
        private void PW(object O, System.EventArgs P)
        {
            TD = false;
            if (YV) {
                return;
            }

            if (NV != null) {
                NV.BI();
            }
        }

        /// <summary>
        /// VW and IW uncheck DY and MY whenever PN is checked.
        /// </summary>
        private void VW(object O, System.EventArgs P)
        {
            if (PN.Checked) {
                DY.Checked = false;
                MY.Checked = false;
            }
        }

        private void IW(object O, System.EventArgs P)
        {
            if (PN.Checked) {
                DY.Checked = false;
                MY.Checked = false;
            }
        }

        /// <summary>
        /// ZW and UW keep the same rule but assign only when DY or MY is actually checked.
        /// </summary>
        private void ZW(object O, System.EventArgs P)
        {
            if (PN.Checked) {
                if (DY.Checked || MY.Checked) {
                    DY.Checked = false;
                    MY.Checked = false;
                }
            }
        }

        private void UW(object O, System.EventArgs P)
        {
            if (PN.Checked) {
                if (DY.Checked || MY.Checked) {
                    DY.Checked = false;
                    MY.Checked = false;
                }
            }
        }

        /// <summary>
        /// KD makes later calls return at once.
        /// </summary>
        private void YW(object O, System.EventArgs P)
        {
            if (KD) {
                return;
            }
            KD = true;
            string marriedDateString = ET.JU(OJ.V(8146), OJ.V(71167)).ToString();
            // Stored as MMdd in 4 characters and placed in year TaxEngineManager.P: "0315" gives March 15.
            if (marriedDateString.Length == 4) {
                // Convert.ToInt32 and the DateTime constructor throw on text that is not a valid
                // month and day, such as "1340".
                int month = Convert.ToInt32(marriedDateString.Substring(0, 2));
                int day = Convert.ToInt32(marriedDateString.Substring(2, 2));
                GE.Checked = true;
                CE.Value = new System.DateTime(TaxEngineManager.P, month, day);
            } else {
                GE.Checked = false;
                CE.Enabled = false;
            }

            // The second value, under OJ.V(358747), drives XE and the OJ.V(40497) fields. SC and
            // YC, plus FC and WC when HW is true, show their values through format OJ.V(8427), and
            // the check boxes are checked only for OJ.V(14625). Without this value all eight are
            // cleared.
            marriedDateString = ET.JU(OJ.V(8146), OJ.V(358747)).ToString();
            if (marriedDateString.Length == 4) {
                int month2 = Convert.ToInt32(marriedDateString.Substring(0, 2));
                int day2 = Convert.ToInt32(marriedDateString.Substring(2, 2));
                ME.Checked = true;
                XE.Value = new System.DateTime(TaxEngineManager.P, month2, day2);
                SC.Text = string.Format(OJ.V(8427), ET.JU(OJ.V(40497), OJ.V(358766)).ToString());
                YC.Text = string.Format(OJ.V(8427), ET.JU(OJ.V(40497), OJ.V(358777)).ToString());
                DG.Checked = ET.JU(OJ.V(40497), OJ.V(358788)).ToString().Equals(OJ.V(14625));
                KG.Checked = ET.JU(OJ.V(40497), OJ.V(358805)).ToString().Equals(OJ.V(14625));

                // With HW false, CC is left as it was, and FC, WC, KC and MC keep their earlier
                // contents.
                if (HW) {
                    CC.Visible = true;
                    CC.Enabled = true;

                    FC.Text = string.Format(OJ.V(8427), ET.JU(OJ.V(40497), OJ.V(353271)).ToString());
                    WC.Text = string.Format(OJ.V(8427), ET.JU(OJ.V(40497), OJ.V(353260)).ToString());
                    KC.Checked = ET.JU(OJ.V(40497), OJ.V(358822)).ToString().Equals(OJ.V(14625));
                    MC.Checked = ET.JU(OJ.V(40497), OJ.V(358839)).ToString().Equals(OJ.V(14625));
                }
            } else {
                ME.Checked = false;
                XE.Enabled = false;
                SC.Text = YC.Text = FC.Text = WC.Text = "";
                DG.Checked = KG.Checked = KC.Checked = MC.Checked = false;
            }
            // LW runs after either branch, with null for both of its arguments.
            LW(null, null);
        }
    }
}
