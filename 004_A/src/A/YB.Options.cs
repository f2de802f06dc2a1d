/*
 * Event handlers for a WinForms form that pass checkbox, date picker and text values to ET through
 * calls keyed by pairs of OJ.V strings, and show message boxes in English or French. VOP turns the
 * dates from HG and YG into year-month-day strings, checks the HG date against year
 * TaxEngineManager.P, and makes further calls on ET.OI for dates inside that year. NOP, EOP, HOP
 * and LOP share one pattern: each adds or removes its own token in the string read through ET.RU
 * under one key pair, shows a message when its box is checked, then calls GW. UOP and XOP open an
 * IU dialog seeded with a value and pass the edited text back on OK. The nested IB class and the
 * UB and ZB enums hold fixed numeric constants.
 */
using System;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class YB : System.Windows.Forms.Form
    {
        private void VOP(object sender, EventArgs e)
        {
            if (this.EG.Checked)
            {
                // Builds the date as year, month and day with no separators. A month or day below
                // 10 gets OJ.V(10540) placed before its digits, so month 3 gets that prefix while
                // month 11 is written as is.
                String value = System.Convert.ToString(HG.Value.Year) + (HG.Value.Month < 10 ? OJ.V(10540) : "") + System.Convert.ToString(HG.Value.Month) + (HG.Value.Day < 10 ? OJ.V(10540) : "") + System.Convert.ToString(HG.Value.Day);
                if (ET.WV)
                {
                    // Dates on or before 31 December of the year before TaxEngineManager.P are rejected. The
                    // handler warns, unchecks EG and returns before anything is stored.
                    if (HG.Value.Date <= new DateTime(TaxEngineManager.P - 1, 12, 31))
                    {
                        ET.XY(TaxEngineSeverity.Warning, MSGID.AuthorizationDateOutOfRange, TaxEngineManager.V);
                        EG.Checked = false;
                        return;
                    }
                }
                // This runs before the ET.QZ call below with the same key pair, so IV is set from
                // what ET.JU returned before that call. When the strings match, IV keeps whatever
                // value it already had.
                if (!ET.JU(OJ.V(8146), OJ.V(358483)).ToString().Equals(value))
                {
                    IV = true;
                }

                ET.QZ(OJ.V(8146), OJ.V(358483), 0, value);
                if (ET.WV)
                {
                    // Only dates up to 31 December of TaxEngineManager.P are copied to ET.OI. The flags below
                    // are set only when the date also falls on or after 1 January of that year.
                    if (HG.Value.Date <= new DateTime(TaxEngineManager.P, 12, 31))
                    {
                        TaxEngineManager gf = ET.OI;
                        gf.QZ(OJ.V(8146), OJ.V(358464), 0, value);
                        if (HG.Value >= new DateTime(TaxEngineManager.P, 1, 1))
                        {
                            gf.QZ(OJ.V(41602), OJ.V(353170), OJ.V(14625));
                            gf.QZ(OJ.V(41602), OJ.V(61697), OJ.V(14625));
                            // Only dates from July of year P onward add this third call. A date of
                            // 30 June does not, because the test is strictly greater.
                            if (HG.Value.Date > new DateTime(TaxEngineManager.P, 6, 30))
                            {
                                gf.QZ(OJ.V(41602), OJ.V(354537), OJ.V(14625));
                            }
                            // sendFilerSPONWebsite is a local fixed to true, so this call always
                            // passes OJ.V(14625).
                            bool sendFilerSPONWebsite = true;
                            gf.QZ(OJ.V(41602), OJ.V(354567), (sendFilerSPONWebsite ? OJ.V(14625) : OJ.V(48756)));
                            gf.QZ(OJ.V(41602), OJ.V(354582), OJ.V(48756));
                        }
                        // Made for every date up to the end of year P, whether or not the flag
                        // calls above ran.
                        gf.QZ(OJ.V(8146), OJ.V(61670), 0, 3);
                    }
                }
            }
            else
            {
                // With EG unchecked, the same key pair gets an empty string and ET.OI gets no
                // call.
                ET.QZ(OJ.V(8146), OJ.V(358483), 0, "");
            }
            if (this.BG.Checked)
            {
                // The year part is always TaxEngineManager.V, not YG's own year. Only YG's month and day are
                // taken from the picker.
                String value = TaxEngineManager.V + (YG.Value.Month < 10 ? OJ.V(10540) : "") + System.Convert.ToString(YG.Value.Month) + (YG.Value.Day < 10 ? OJ.V(10540) : "") + System.Convert.ToString(YG.Value.Day);
                ET.QZ(OJ.V(8146), OJ.V(360499), 0, value);
                // dt stays 0 when VG is empty. double.TryParse also sets it to 0 when the text
                // does not parse under the current culture, so unreadable input is passed on as 0
                // without any message.
                double dt = 0;
                if (VG.Text.Length != 0)
                {
                    double.TryParse(VG.Text, out dt);
                }
                ET.QZ(OJ.V(8146), OJ.V(360528), 0, dt);
            }
            else
            {
                // Unchecking BG passes an empty string and 0.0 for the two keys that the checked
                // branch fills.
                ET.QZ(OJ.V(8146), OJ.V(360499), 0, "");
                ET.QZ(OJ.V(8146), OJ.V(360528), 0, 0.0);
            }
        }

        private void IOP(object sender, EventArgs e)
        {
            SW();
        }

        private void ZOP(object sender, EventArgs e)
        {
            GK();
        }

        private void UOP(object sender, EventArgs e)
        {
            // global:: makes LM resolve to the member of namespace A, not to this form's LM field
            // whose Checked is read in HOP. When TP is true, only the message box appears and no
            // dialog opens.
            if (global::A.LM.TP)
            {
                DialogResult dlgResult = MessageBox.Show(YFI.B == TaxFormLanguage.English ? OJ.V(361105) : OJ.V(360559), OJ.V(359276) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The dialog is seeded from JG.Text. On OK its M value replaces JG.Text and is passed
            // to ET.QZ; any other result leaves both untouched.
            IU dialog = new IU();

            dialog.M = JG.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                JG.Text = dialog.M;
                ET.QZ(OJ.V(8146), OJ.V(353159), JG.Text);
            }
            // ShowDialog does not dispose the form when it closes, so Dispose is called here once
            // the result has been read.
            dialog.Dispose();
        }

        private void YOP(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Any language other than French, English included, opens the second help target.
            if (YFI.B == TaxFormLanguage.French)
            {
                Help.ShowHelp(this, OJ.V(82905));
            }
            else
            {
                Help.ShowHelp(this, OJ.V(82978));
            }
        }

        private void SOP(object sender, EventArgs e)
        {
            // An existing AD whose VP is true is kept and the handler returns. Otherwise,
            // including when AD is null, SM's controls are cleared and a new AU is added.
            if (null != AD)
            {
                if (AD.VP)
                {
                    return;
                }
            }
            SM.Controls.Clear();
            this.AD = new AU();
            // Anchoring to all four sides makes AD stretch with SM when SM is resized.
            this.AD.Anchor = AnchorStyles.Top
                        | AnchorStyles.Bottom
                        | AnchorStyles.Left
                        | AnchorStyles.Right;
            SM.Controls.Add(AD);
        }

        private void BOP(object sender, EventArgs e)
        {
        }

        private void NOP(object sender, EventArgs e)
        {
            // While IT is true the handler returns before touching ET or calling GW. The same
            // guard opens EOP, HOP and LOP.
            if (IT)
            {
                return;
            }

            // The string is used as a set of tokens. Checking CM appends OJ.V(367) if it is
            // absent, and unchecking removes every occurrence through Replace. ET.QZ is called
            // only when the string actually changed, so re-checking a box whose token is already
            // present makes no call.
            String va = ET.RU(OJ.V(358922), OJ.V(358931));

            if (CM.Checked)
            {
                if (!va.Contains(OJ.V(367)))
                {
                    va = va + OJ.V(367);
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }
            else
            {
                if (va.Contains(OJ.V(367)))
                {
                    va = va.Replace(OJ.V(367), "");
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }

            if (CM.Checked)
            {
                // The message is shown only on checking, with FD appended for English and WD
                // otherwise. GW runs in both cases.
                DialogResult dr = System.Windows.Forms.MessageBox.Show(YFI.B == TaxFormLanguage.English ? OJ.V(361727) + FD : OJ.V(361507) + WD, OJ.V(359276) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            GW();
        }

        private void EOP(object sender, EventArgs e)
        {
            if (IT)
            {
                return;
            }

            String va = ET.RU(OJ.V(358922), OJ.V(358931));

            if (XM.Checked)
            {
                if (!va.Contains(OJ.V(13809)))
                {
                    va = va + OJ.V(13809);
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }
            else
            {
                if (va.Contains(OJ.V(13809)))
                {
                    va = va.Replace(OJ.V(13809), "");
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }

            // EM is enabled only while XM is checked.
            EM.Enabled = XM.Checked;

            if (XM.Checked)
            {
                // e16 compares the ET.RU result for this key pair with OJ.V(14625) and chooses
                // which of two opening texts the message uses.
                bool e16 = ET.RU(OJ.V(40618), OJ.V(361955)).Equals(OJ.V(14625));


                String message = "";
                if (e16)
                {
                    message = YFI.B == TaxFormLanguage.English ? OJ.V(362374) : OJ.V(361972);
                }
                else
                {
                    message = YFI.B == TaxFormLanguage.English ? OJ.V(362886) : OJ.V(362672);
                }

                // The English text gets QD and FD appended, and the other language gets VT and WD.
                DialogResult ee = MessageBox.Show(message + (YFI.B == TaxFormLanguage.English ? QD + FD : VT + WD),
                                                  OJ.V(359276) + TaxEngineManager.V,
                                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            GW();
        }

        private void HOP(object sender, EventArgs e)
        {
            if (IT)
            {
                return;
            }

            String va = ET.RU(OJ.V(358922), OJ.V(358931));

            if (LM.Checked)
            {
                if (!va.Contains(OJ.V(13812)))
                {
                    va = va + OJ.V(13812);
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }
            else
            {
                if (va.Contains(OJ.V(13812)))
                {
                    va = va.Replace(OJ.V(13812), "");
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }

            if (LM.Checked)
            {
                // k20Amount is read under the same key pair that UOP and XOP pass to ET.QZ.
                String k20Amount = ET.RU(OJ.V(8146), OJ.V(353159));

                bool e16 = ET.RU(OJ.V(40618), OJ.V(361955)).Equals(OJ.V(14625));
                String message = "";

                // e16 takes priority, and the length test runs only when e16 is false. A
                // five-character k20Amount such as 12345 selects the second text. Four characters
                // or fewer leave message empty, so the box shows only the closing text.
                if (e16)
                {
                    message = YFI.B == TaxFormLanguage.English ? OJ.V(363272) + QD : OJ.V(363056) + VT;
                }
                else if (k20Amount.Length > 4)
                {
                    message = YFI.B == TaxFormLanguage.English ? OJ.V(362886) + QD : OJ.V(362672) + VT;
                }

                MessageBox.Show(message + (YFI.B == TaxFormLanguage.English ? OJ.V(364034) + FD : OJ.V(363484) + WD),
                                OJ.V(359276) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            GW();
        }

        private void LOP(object sender, EventArgs e)
        {
            if (IT)
            {
                return;
            }

            String va = ET.RU(OJ.V(358922), OJ.V(358931));

            if (HM.Checked)
            {
                if (!va.Contains(OJ.V(13815)))
                {
                    va = va + OJ.V(13815);
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }
            else
            {
                if (va.Contains(OJ.V(13815)))
                {
                    va = va.Replace(OJ.V(13815), "");
                    ET.QZ(OJ.V(358922), OJ.V(358931), va);
                }
            }

            if (HM.Checked)
            {
                bool e16 = ET.RU(OJ.V(40618), OJ.V(361955)).Equals(OJ.V(14625));
                // Unlike EOP and HOP, the text here depends only on the language.
                MessageBox.Show(YFI.B == TaxFormLanguage.English ? OJ.V(365254) :
                                                       OJ.V(364500),
                                OJ.V(359276) + TaxEngineManager.V, MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            GW();
        }

        private void XOP(object sender, EventArgs e)
        {
            IU dialog = new IU();
            // Unlike UOP, the dialog is seeded from ET.RU rather than JG.Text. There is no LM.TP
            // check, and JG.Text is not updated afterwards.
            String qq = ET.RU(OJ.V(8146), OJ.V(353159));
            dialog.M = qq;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // ET.QZ is skipped when the text comes back unchanged.
                if (!dialog.M.Equals(qq))
                {
                    ET.QZ(OJ.V(8146), OJ.V(353159), dialog.M);
                }
            }
            dialog.Dispose();
        }

        /// <summary>
        /// IB holds 32 static uint fields, each a distinct power of two from 1 (2^0) to 2147483648
        /// (2^31). Each one therefore sets a single bit, and any set of them can be combined with |
        /// and tested with &amp;.
        /// </summary>
        private class IB
        {
            public IB()
            {
            }
            public static uint O = 1u;
            public static uint P = 2u;
            public static uint V = 4u;
            public static uint Z = 8u;
            public static uint U = 16u;
            public static uint S = 32u;
            public static uint B = 64u;
            public static uint N = 128u;
            public static uint L = 256u;
            public static uint C = 512u;
            public static uint M = 1024u;
            public static uint D = 2048u;
            public static uint T = 4096u;
            public static uint K = 8192u;
            public static uint R = 16384u;
            public static uint A = 32768u;
            public static uint W = 65536u;
            public static uint Q = 131072u;
            public static uint OP = 262144u;
            public static uint PP = 524288u;
            public static uint VP = 1048576u;
            public static uint IP = 2097152u;
            public static uint ZP = 4194304u;
            public static uint UP = 8388608u;
            public static uint YP = 16777216u;
            public static uint BP = 33554432u;
            public static uint NP = 67108864u;
            public static uint EP = 134217728u;
            public static uint HP = 268435456u;
            public static uint LP = 536870912u;
            public static uint XP = 1073741824u;
            public static uint GP = 2147483648u;
        }

        /// <summary>
        /// UB numbers its ten members 0 to 9 in order.
        /// </summary>
        private enum UB
        {
            O = 0,
            P = 1,
            V = 2,
            Z = 3,
            U = 4,
            S = 5,
            B = 6,
            N = 7,
            L = 8,
            C = 9
        }

        /// <summary>
        /// ZB numbers its sixteen members 0 to 15 in order, so every value fits in four bits.
        /// </summary>
        private enum ZB
        {
            O = 0,
            P = 1,
            V = 2,
            Z = 3,
            U = 4,
            S = 5,
            B = 6,
            N = 7,
            L = 8,
            C = 9,
            M = 10,
            D = 11,
            T = 12,
            K = 13,
            R = 14,
            A = 15
        }
    }
}
