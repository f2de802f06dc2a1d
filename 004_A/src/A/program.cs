/*
 * Event handlers and helpers of a Windows Forms form that work on tax returns. Most actions
 * confirm through EB, show a modal dialog, pass its result collections to VY and then refresh
 * through BH. The shared state is the field A (the current TaxProcessor), with HP (a file path
 * checked with File.Exists), UP and NP (the highlighted OX item). OH installs a new A and rebuilds
 * the title, enabled controls and theme color from it; ME and DE end in OH, and ZH swaps A
 * directly. Language switching sets YFI.B before calling JE, which reads it to relabel menus, W
 * entries and panes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Collections.Specialized;
using System.Drawing;
using System.Net.Http;
using System.Net.Mail;
using System.Diagnostics;

using ZenleRex.TaxEngine;
using Crownwood.Magic.Controls;

namespace A
{
    public partial class a : System.Windows.Forms.Form, IFormLinkDriver, ITaxReturnsMgr
    {
        /// <summary>
        /// The switch has only a default label, so this runs for every YFI.B value. The order is:
        /// confirm with EB, stop if OY.WP is false, stop with a message through EE if B is true,
        /// then run OS, the OM dialog or the JG dialog depending on ApplicationStorage.OP() and
        /// YFI.NP.
        /// </summary>
        private void XE(System.Object O, System.EventArgs P)
        {
            switch (YFI.B)
            {
                default:
                    try
                    {
                        // Only Yes lets the handler continue. If EB throws, CU reports it and
                        // control falls through to the checks below instead of returning.
                        if (EB() != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    catch (System.Exception E)
                    {
                        CU(this, OJ.V(70458), OJ.V(70660), TaxEngineSeverity.Error);
                    }
                    if (OY.WP == false) return;

                    if (B == true)
                    {
                        EE(OJ.V(47096), OJ.V(47124));
                        return;
                    }

                    switch (YFI.NP)
                    {
                        case true:
                            // When ApplicationStorage.OP() is true, OS runs in place of the dialog
                            // and the handler ends.
                            if (ApplicationStorage.OP())
                            {
                                OS();
                                return;
                            }
                            try
                            {
                                // The as cast yields null when LM.JP is not an OM, and then
                                // nothing is shown. Any exception in this block is caught and
                                // ignored, so the handler ends quietly.
                                OM V = LM.JP as OM;
                                if (V != null)
                                {
                                    if (V.V())
                                    {
                                        DialogResult M;
                                        M = V.ShowDialog(this);
                                        // V.B takes priority, and V.N is passed only when V.B is
                                        // null or empty; VY's second argument records which one
                                        // was passed. Example: B with 2 items and N with 5 calls
                                        // VY(B, true) only; B empty and N with 5 calls VY(N,
                                        // false); both empty skip VY.
                                        if (V.B != null && V.B.Count > 0)
                                        {
                                            VY(V.B, true);
                                        }
                                        else
                                        {
                                            if (V.N != null)
                                            {
                                                if (V.N.Count > 0)
                                                {
                                                    VY(V.N, false);
                                                }
                                            }
                                        }
                                        // BH runs whenever the dialog was shown, even if neither
                                        // collection had items.
                                        BH();
                                        if (V.M == true)
                                        {
                                            FB(this, OJ.V(41050));
                                        }
                                        V.Dispose();
                                    }
                                }
                            }
                            catch (Exception E)
                            {
                            }
                            break;

                        // YFI.NP is a bool, so reaching here means it is false and the inner false
                        // case always matches. JG is shown modally and disposed, and the break
                        // below is not reached.
                        default:
                            switch (YFI.NP)
                            {
                                case false:
                                    {
                                        JG I = new JG();
                                        I.ShowDialog(this);
                                        I.Dispose();
                                        return;
                                    }
                            }
                            break;
                    }
                    return;
            }
        }
        /// <summary>
        /// Follows the same dialog path as XE, with extra gates first. a.P true shows a message and
        /// stops, and ApplicationStorage.OP() diverts to OS. After confirmation, B (from OY.FP)
        /// must report no entries and OY.RU must return fewer than four items before the XU choice
        /// is made.
        /// </summary>
        private void CE(System.Object O, System.EventArgs P)
        {
            switch (YFI.B)
            {
                default:
                    if (a.P == true)
                    {
                        EE(OJ.V(70860), OJ.V(38970));
                        return;
                    }

                    if (ApplicationStorage.OP())
                    {
                        OS();
                        return;
                    }

                    NetfileEfileHandlerInterface B;
                    OM V;
                    StringCollection I;

                    B = OY.FP;
                    try
                    {
                        if (EB() != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    catch (System.Exception E)
                    {
                        CU(this, OJ.V(70458), OJ.V(70660), TaxEngineSeverity.Error);
                    }
                    // OY.MZ is true only while DA, BA(false) and OJ run on B, and it is set back
                    // to false before the result is checked.
                    OY.MZ = true;
                    B.DA();
                    I = B.BA(false);
                    B.OJ();
                    OY.MZ = false;
                    // Any entry in the collection returned by BA(false) stops the flow: CU shows
                    // an error and HE is called with a null sender and null arguments.
                    if (I.Count != 0)
                    {
                        CU(this, OJ.V(70873), OJ.V(71005), TaxEngineSeverity.Error);
                        HE(null, null);
                        return;
                    }
                    // The array from OY.RU must have at most three elements. Three lets the flow
                    // continue; four or more reports through CU and returns.
                    if (OY.RU(OJ.V(8146), OJ.V(71167)).Length >= 4)
                    {
                        CU(this, OJ.V(71194), OJ.V(71293), TaxEngineSeverity.Error);
                        return;
                    }
                    XU L = new XU();
                    // Only Cancel from XU aborts, and any other result continues. XU is shown
                    // without an owner, unlike the other dialogs here.
                    if (L.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    V = LM.JP as OM;
                    if (V != null)
                    {
                        // V.L and V.C are set from the XU choice before V.V() is called. The
                        // result handling that follows mirrors XE.
                        V.L = true;
                        V.C = L.GP;
                        if (V.V())
                        {
                            DialogResult M;
                            M = V.ShowDialog(this);
                            if (V.B != null && V.B.Count > 0)
                            {
                                VY(V.B, true);
                            }
                            else
                            {
                                if (V.N != null)
                                {
                                    if (V.N.Count > 0)
                                    {
                                        VY(V.N, false);
                                    }
                                }
                            }
                            BH();
                            if (V.M == true)
                            {
                                FB(this, OJ.V(41050));
                            }
                            V.Dispose();
                        }
                    }
                    return;
            }
        }
        /// <summary>
        /// Returns true when O equals P, or when the two form one of six fixed pairs. Each pair is
        /// tested in both directions, so GE(x, y) and GE(y, x) agree. O must not be null, and a
        /// null P throws when O matches one of the twelve keys.
        /// </summary>
        private bool GE(string O, string P)
        {
            bool C;
            C = false;
            if (O.Equals(P))
            {
                return true;
            }
            if (O == OJ.V(58709))
                C = P.Equals(OJ.V(58676));
            else if (O == OJ.V(58801))
                C = P.Equals(OJ.V(58750));
            else if (O == OJ.V(58889))
                C = P.Equals(OJ.V(58848));
            else if (O == OJ.V(58955))
                C = P.Equals(OJ.V(58932));
            else if (O == OJ.V(59013))
                C = P.Equals(OJ.V(58986));
            else if (O == OJ.V(59146))
                C = P.Equals(OJ.V(59103));
            else if (O == OJ.V(58676))
                C = P.Equals(OJ.V(58709));
            else if (O == OJ.V(58750))
                C = P.Equals(OJ.V(58801));
            else if (O == OJ.V(58848))
                C = P.Equals(OJ.V(58889));
            else if (O == OJ.V(58932))
                C = P.Equals(OJ.V(58955));
            else if (O == OJ.V(58986))
                C = P.Equals(OJ.V(59013));
            else if (O == OJ.V(59103))
                C = P.Equals(OJ.V(59146));
            // Any O that is not equal to P and is not one of the twelve keys leaves C false.
            return C;
        }
        /// <summary>
        /// Wraps the YB dialog. It reads J, U, T and H before the dialog and compares them with
        /// fresh reads afterwards to decide what to update. It then hands the R.BR entries to OY.JZ
        /// and calls KE.
        /// </summary>
        private void ME(System.Object O, System.EventArgs P)
        {
            DialogResult Q;
            string T;
            int H;
            bool J = OY.GV;
            // U stays -1 unless OY.WV is true.
            int U = -1;
            if (OY.WV)
            {
                U = Convert.ToInt32(OY.JU(OY.QV, OJ.V(8146), OJ.V(48511)));
            }

            T = OY.JU(OJ.V(8146), OJ.V(58629)).ToString();
            H = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));
            YB R = new YB(false);
            Q = R.ShowDialog(this);
            StringCollection BB = R.BR;
            int I = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));
            if (H != I)
            {
                if (I == U)
                {
                    TaxProcessor F;

                    F = DP.HP(U);
                    F.PYP = true;
                    F.VYP = U;

                    DP.EP(U, H);
                }
                this.A.PYP = true;
                this.A.VYP = H;
                DP.XP(I);
            }
            // Fires only when OY.GV went from true before the dialog to false after it. Three
            // numeric values are zeroed and three string values are emptied under the same first
            // key.
            if (J == true)
            {
                if (OY.GV == false)
                {
                    OY.QZ(OJ.V(8146), OJ.V(48546), 0d);
                    OY.QZ(OJ.V(8146), OJ.V(71441), 0d);
                    OY.QZ(OJ.V(8146), OJ.V(71462), 0d);
                    OY.QZ(OJ.V(8146), OJ.V(63420), "");
                    OY.QZ(OJ.V(8146), OJ.V(71483), "");
                    OY.QZ(OJ.V(8146), OJ.V(48737), "");
                }
            }
            if ((R.HT))
            {
                R.Dispose();
                System.GC.Collect();
                OY.JZ(OJ.V(71512));

                // GE treats paired values as equal, so a change from one member of a pair to its
                // partner takes the else branch and only calls OY.JZ. Any other change replaces
                // the processor.
                if ((GE(T, OY.JU(OJ.V(8146), OJ.V(58629)).ToString())) != true)
                {
                    MessageBox.Show(this, TaxEngineNLS.L((MSGID)50), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The old processor gets OYP, and the field is cleared before OY.HY. When
                    // OY.WV is true, a new processor is built with ZB, registered with DP.NP and
                    // installed through OH before DE runs.
                    A.OYP();
                    this.A = null;
                    OY.HY();

                    if (OY.WV == true)
                    {
                        int PCO;
                        int ACO;
                        int GNP;

                        PCO = OY.QV;
                        ACO = Convert.ToInt32(OY.JU(PCO, OJ.V(8146), OJ.V(48511)));
                        GNP = OY.PZ(ACO);
                        A = ZB(true, PCO, true);
                        OY.MZ = true;
                        string clientType = ((TaxFormProcessor)A).VJ;
                        switch (clientType)
                        {
                            default:
                                {
                                    // The four listed client types skip the call, and any other
                                    // value calls JP.IY. DE repeats this same test.
                                    if (clientType.Equals(OJ.V(38444)) || clientType.Equals(OJ.V(71523)) || clientType.Equals(OJ.V(71528)) || clientType.Equals(OJ.V(71533)))
                                    {
                                    }
                                    else
                                    {
                                        JP.IY(OJ.V(71538));
                                    }
                                }
                                break;
                        }
                        OY.MZ = false;
                        DP.NP(ACO, A);
                        OH(this, ACO, A);
                        double EBO;
                        int FWO;
                        // EBO from OY.MU is written back under the key that the GV reset above
                        // sets to 0.
                        EBO = OY.MU(OJ.V(40537), OJ.V(48518));
                        FWO = OY.PZ(I);
                        OY.QZ(OJ.V(8146), OJ.V(48546), EBO);
                    }
                    DE();
                }
                else
                {
                    OY.JZ(OJ.V(40497));
                }
            }
            else
            {
                R.Dispose();
                System.GC.Collect();
            }
            // BB was captured from R.BR before the dialog was disposed, so its strings are still
            // available here. Each one is passed to OY.JZ in order.
            if (BB != null)
            {
                foreach (String GEC in BB)
                {
                    OY.JZ(GEC);
                }
            }
            this.Refresh();
            // Calling KE with null arguments re-runs the HS.P update for the current A.
            this.KE(null, null);
        }
        /// <summary>
        /// Finishes a processor switch. It calls IB(true, true), then runs the client-type check
        /// and OY.GI inside an OY.MZ bracket. It then reads the integer key, registers A with DP.BP
        /// under it and lets OH refresh the form.
        /// </summary>
        private void DE()
        {
            IB(true, true);

            OY.MZ = true;
            string typeClient;
            typeClient = ((TaxFormProcessor)A).VJ;
            switch (typeClient)
            {
                default:
                    {
                        if (typeClient.Equals(OJ.V(38444))
                            || typeClient.Equals(OJ.V(71523))
                            || typeClient.Equals(OJ.V(71528))
                            || typeClient.Equals(OJ.V(71533)))
                        {
                        }
                        else
                        {
                            JP.IY(OJ.V(71538));
                        }
                    }
                    break;
            }
            OY.GI();
            OY.MZ = false;

            // Convert.ToInt32 turns a null value into 0 and throws if the stored value cannot be
            // converted.
            int GMV = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));
            DP.BP(GMV, A);

            OH(this, GMV, A);
        }
        /// <summary>
        /// Exceptions from Process.Start, such as a missing target, are swallowed, so a failure has
        /// no visible effect.
        /// </summary>
        private void TE(System.Object O, System.EventArgs P)
        {
            try
            {
                Process O0 = Process.Start(OJ.V(71551));
            }
            catch (System.Exception E)
            {
            }
        }
        /// <summary>
        /// Builds a new HS around the current A on each call and passes JP and AP to its P method;
        /// exceptions are ignored. RE does the same through V.
        /// </summary>
        private void KE(System.Object O, System.EventArgs P)
        {
            try
            {
                HS G;
                G = new HS(A);
                G.P(JP, AP);
            }
            catch (Exception E)
            {
            }
        }
        private void RE(System.Object O, System.EventArgs P)
        {
            try
            {
                HS G;
                G = new HS(A);
                G.V(JP, AP);
            }
            catch (Exception E)
            {
            }
        }
        /// <summary>
        /// Changes the password held in OY.EI, and the RL dialog decides whether it changes. If it
        /// does, the file at HP is copied to OutputPath, deleted and recreated through a new
        /// SQLiteDbDriver under the new password. If any step throws, the copy is put back when HP
        /// is gone and the old password is restored.
        /// </summary>
        private void AE(System.Object O, System.EventArgs P)
        {
            string OutputPath;

            OutputPath = HP + OJ.V(63616);
            string PreviousPassword = OY.EI;
            try
            {
                string T;
                RL O0 = new RL();
                T = OY.EI;
                if (O0.ShowDialog(this) != DialogResult.OK)
                {
                    O0.Dispose();
                    return;
                }

                bool Changed;
                Changed = false;
                // Worked cases: a current "abc" with O0.A true clears it. A current "abc" with R
                // "abc" changes nothing. An empty current value with O0.A true falls to the else
                // branch, so any nonempty R sets it.
                if (O0.A && T.Length != 0)
                {
                    OY.EI = "";
                    Changed = true;
                }
                else
                {
                    if (O0.R.Length != 0)
                    {
                        if (false == O0.R.Equals(T))
                        {
                            OY.EI = O0.R;
                            Changed = true;
                        }
                    }
                }
                if (Changed == true)
                {
                    // The file work runs only when HP is a nonempty path to an existing file;
                    // otherwise only OY.EI changes.
                    if (HP != null)
                    {
                        if (HP.Length != 0)
                        {
                            if (File.Exists(HP))
                            {
                                OY.AI();
                                OY.TI();
                                // The copy overwrites any existing OutputPath, and HP is deleted
                                // only after the copy returns, so the backup exists before the
                                // original is removed.
                                File.Copy(HP, OutputPath, true);
                                File.Delete(HP);
                                // The new driver opens at the original path with the password now
                                // in OY.EI; RP runs on it before OY.RI receives it.
                                SQLiteDbDriver O2 = new SQLiteDbDriver(HP, OY.EI);
                                O2.RP();
                                OY.RI(O2);

                                // With OY.WV true and OY.QV not -1, the TaxEngineManager from
                                // YFI.MV gets the same driver and O0.R as its EI.
                                if (OY.WV)
                                {
                                    int OWC;
                                    OWC = OY.QV;
                                    if (OWC != -1)
                                    {
                                        TaxEngineManager O1;
                                        O1 = YFI.MV(OWC);
                                        O1.RI(O2);
                                        O1.EI = O0.R;
                                    }
                                }
                            }
                        }
                    }
                }
                O0.Dispose();
            }
            catch (System.Exception E)
            {
                // The backup is copied back only when the original is missing, which covers a
                // failure after File.Delete; an existing HP is left as it is.
                if ((File.Exists(HP)) != true)
                {
                    if (File.Exists(OutputPath) == true)
                    {
                        File.Copy(OutputPath, HP, true);
                    }
                }
                // The previous password is restored whichever step failed.
                OY.EI = PreviousPassword;
                MessageBox.Show(this, E.Message, OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block runs on every exit path, including the early return on a
                // non-OK dialog, so the backup is removed whether or not the change succeeded.
                if (OutputPath != null)
                {
                    if (OutputPath.Length != 0)
                    {
                        if (File.Exists(OutputPath))
                        {
                            File.Delete(OutputPath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Relabels the interface for YFI.B: French labels when it equals TaxFormLanguage.French,
        /// and the other set for any other value. Menu texts come from the b object in each item's
        /// Tag (P in the French branch, O in the other). The W entries, pane titles, JP, AP and the
        /// first YX in JV are updated to match.
        /// </summary>
        private void JE()
        {
            ToolStripMenuItem B;
            B = null;

            b C;
            C = null;
            ToolStripMenuItem D;
            C = null;
            b L;
            L = null;
            // DP.MP(JP, AP) runs only when DP, JP and AP are all non-null.
            if (DP != null)
            {
                if (JP != null)
                {
                    if (AP != null)
                    {
                        DP.MP(JP, AP);
                    }
                }
            }
            if (YFI.B == TaxFormLanguage.French)
            {
                if (LP != null)
                {
                    LP.Contents[0].FullTitle = OJ.V(71560);
                }
                OV.Checked = true;
                PV.Checked = false;
                YP.Text = OJ.V(54665);
                TaxEngineNLS.U = true;

                foreach (ToolStripItem K in FP.Items)
                {
                    B = K as ToolStripMenuItem;
                    if (B != null)
                    {
                        if (B.Tag != null)
                        {
                            // Tag is cast directly, so a non-null Tag that is not a b throws
                            // InvalidCastException.
                            C = (b)B.Tag;
                            B.Text = C.P;
                        }
                        // This branch relabels only ToolStripMenuItem drop-down entries, while the
                        // other branch relabels any tagged ToolStripItem.
                        foreach (ToolStripItem B0 in B.DropDownItems)
                        {
                            D = B0 as ToolStripMenuItem;
                            if (D != null)
                            {
                                if (D.Tag != null)
                                {
                                    L = (b)D.Tag;
                                    D.Text = L.P;
                                }
                            }
                        }
                    }
                }
                W[0].Text = OJ.V(71601);
                W[0].NV = OJ.V(71616);

                W[1].Text = OJ.V(71679);
                W[1].NV = OJ.V(71692);

                // A non-null W[2] is taken to mean entries up to W[11] exist. When W[2] is null,
                // only W[10] is updated, and only if it is present.
                if (W[2] != null)
                {
                    W[2].Text = OJ.V(71759);
                    W[2].NV = OJ.V(71782);

                    W[3].Text = OJ.V(17942);
                    W[3].NV = OJ.V(71843);

                    W[4].Text = OJ.V(71898);
                    W[4].NV = OJ.V(71917);

                    W[5].Text = OJ.V(71994);
                    W[5].NV = OJ.V(72009);

                    W[6].Text = OJ.V(72161);
                    W[6].NV = OJ.V(72184);

                    // LM.TP selects between two labels for W[7], and in this branch it also sets
                    // BP.Text.
                    if (LM.TP == true)
                    {
                        W[7].Text = OJ.V(47124);
                        W[7].NV = OJ.V(72303);
                        BP.Text = OJ.V(72356);
                    }
                    else
                    {
                        W[7].Text = OJ.V(47107);
                        W[7].NV = OJ.V(72383);
                    }
                    W[8].Text = OJ.V(72450);
                    W[8].NV = OJ.V(72479);

                    W[9].Text = OJ.V(72600);
                    W[9].NV = OJ.V(72637);

                    W[10].NV = OJ.V(72748);
                    YP.NV = OJ.V(72795);
                    W[10].Text = OJ.V(54948);
                    W[11].Text = OJ.V(72856);
                    W[11].NV = OJ.V(72877);
                }
                else if (W[10] != null)
                {
                    W[10].Text = OJ.V(54948);
                    W[10].NV = OJ.V(72748);
                }
                SV.Title = OJ.V(72968);
                BV.Title = OJ.V(73009);
                NV.Title = OJ.V(73056);
                AV.Title = OJ.V(73075);
                JV.Title = OJ.V(54948);
                FV.Title = OJ.V(73102);
                YV.Title = OJ.V(73141);
                if (JP != null)
                {
                    JP.VU(true);
                }
                if (AP != null)
                {
                    ((Q)AP).VU(true);
                }
                // Both branches load the same path under ApplicationStorage.InstallDir into JV's
                // first control when that control is a YX.
                if (JV.Controls.Count >= 1)
                {
                    YX V;
                    V = JV.Controls[0] as YX;

                    if (V != null)
                    {
                        V.R(ApplicationStorage.InstallDir + OJ.V(73164));
                    }
                }
            }
            else
            {
                if (LP != null)
                {
                    LP.Contents[0].FullTitle = OJ.V(55301);
                }
                OV.Checked = false;
                PV.Checked = true;
                YP.Text = OJ.V(54648);
                TaxEngineNLS.U = false;
                foreach (ToolStripItem K in FP.Items)
                {
                    B = K as ToolStripMenuItem;
                    if (B != null)
                    {
                        if (B.Tag != null)
                        {
                            C = (b)B.Tag;
                            B.Text = C.O;
                        }
                        foreach (ToolStripItem B0 in B.DropDownItems)
                        {
                            if (B0.Tag != null)
                            {
                                L = (b)B0.Tag;
                                B0.Text = L.O;
                            }
                        }
                    }
                }

                W[0].Text = OJ.V(55358);
                W[1].Text = OJ.V(55438);
                W[0].NV = OJ.V(55365);
                W[1].NV = OJ.V(55447);
                YP.NV = OJ.V(56701);

                // Unlike the French branch, a null W[2] leaves W[10] untouched here.
                if (W[2] != null)
                {
                    W[2].Text = OJ.V(55528);
                    W[3].Text = OJ.V(37365);
                    W[4].Text = OJ.V(55653);
                    W[5].Text = OJ.V(56150);
                    W[6].Text = OJ.V(56288);

                    W[11].Text = OJ.V(56035);

                    if (LM.TP == true)
                    {
                        W[7].Text = OJ.V(47096);
                        W[7].NV = OJ.V(56370);
                    }
                    else
                    {
                        W[7].Text = OJ.V(41602);
                        W[7].NV = OJ.V(56442);
                    }
                    W[8].Text = OJ.V(55756);

                    W[9].Text = OJ.V(55878);

                    W[10].Text = OJ.V(54939);

                    W[2].NV = OJ.V(55537);
                    W[3].NV = OJ.V(55595);
                    W[4].NV = OJ.V(55666);
                    W[5].NV = OJ.V(56167);
                    W[6].NV = OJ.V(56299);

                    W[8].NV = OJ.V(55777);

                    W[9].NV = OJ.V(73213);

                    W[10].NV = OJ.V(56779);
                    W[11].NV = OJ.V(56054);

                }

                SV.Title = OJ.V(66243);
                BV.Title = OJ.V(66358);
                NV.Title = OJ.V(66506);
                AV.Title = OJ.V(66652);
                JV.Title = OJ.V(54939);
                FV.Title = OJ.V(66713);
                YV.Title = OJ.V(66152);
                if (JP != null)
                {
                    JP.VU(false);
                }
                if (AP != null)
                {
                    ((Q)AP).VU(false);
                }
                if (JV.Controls.Count >= 1)
                {
                    YX V;
                    V = JV.Controls[0] as YX;
                    if (V != null)
                    {
                        V.R(ApplicationStorage.InstallDir + OJ.V(73164));
                    }
                }
            }
            Refresh();
        }
        /// <summary>
        /// Reads and writes ApplicationStorage.Language directly, so the value is shared by
        /// everything that uses that static.
        /// </summary>
        public static TaxFormLanguage FE
        {
            get
            {
                return ZenleRex.TaxEngine.ApplicationStorage.Language;
            }
            set
            {
                ApplicationStorage.Language = value;
            }
        }
        /// <summary>
        /// OV as the sender selects French, and any other ToolStripMenuItem selects English. Any
        /// other sender, including null, toggles between the two; for example, French with a null
        /// sender becomes English.
        /// </summary>
        private void WE(System.Object O, System.EventArgs P)
        {
            ToolStripMenuItem B;
            B = O as ToolStripMenuItem;
            if (B != null)
            {
                if (B == OV)
                {
                    YFI.B = TaxFormLanguage.French;
                }
                else
                {
                    YFI.B = TaxFormLanguage.English;
                }
            }
            else
            {
                YFI.B = YFI.B == TaxFormLanguage.French ? TaxFormLanguage.English : TaxFormLanguage.French;
            }
            // YFI.B must be set before EP.C, FE and JE, because JE reads it to pick labels. Each
            // LM in AV then gets NV, and BH runs last.
            EP.C = YFI.B == TaxFormLanguage.French ? true : false;
            FE = YFI.B;
            JE();
            for (int F = 0; F < AV.Controls.Count; F++)
            {
                LM D = AV.Controls[F] as LM;
                if (D != null)
                {
                    D.NV();
                }
            }
            BH();
        }
        /// <summary>
        /// Moves the highlight to the clicked OX. The previous NP loses its image and gets DarkBlue
        /// and transparent colors; the new item gets image 9 from GV and black colors. Its text
        /// then picks the action by an exact, case-sensitive match.
        /// </summary>
        private void QE(System.Object O, System.EventArgs P)
        {
            OX F;
            F = O as OX;
            // A sender that is not an OX leaves the selection unchanged.
            if (F == null)
            {
                return;
            }
            if (NP != null)
            {
                NP.ImageList = null;
                NP.ZV = Color.DarkBlue;
                NP.KV = Color.Transparent;
                NP.YV = Color.Transparent;
            }
            // If F is already NP, it is reset and then re-highlighted, so it ends up highlighted.
            NP = F;
            F.ImageList = GV;
            F.ImageIndex = 9;
            F.ImageAlign = ContentAlignment.TopLeft;
            F.ZV = Color.Black;
            F.KV = Color.Black;
            F.YV = Color.Black;
            string C;
            C = F.Text;
            if (C.Equals(OJ.V(48707)))
            {
                EP.D(true);
            }
            else if (C.Equals(OJ.V(57879)))
            {
                EP.T(true);
            }
            else if (C.Equals(OJ.V(57886)))
            {
                EP.K(true);
            }
            else if (C.Equals(OJ.V(57893)))
            {
                EP.R(true);
            }
            else if (C.Equals(OJ.V(57900)))
            {
                EP.A(true);
            }
            else if (C.Equals(OJ.V(57911)))
            {
                EP.W(true);
            }
            else if (C.Equals(OJ.V(57922)))
            {
                EP.Q(true);
            }
            else if (C.Equals(OJ.V(57931)))
            {
                EP.OP(true);
            }
            else if (C.Equals(OJ.V(57948)))
            {
                EP.PP(true);
            }
            else if (C.Equals(OJ.V(57976)))
            {
                EP.VP(true);
            }
            else if (C.Equals(OJ.V(57981)))
            {
                EP.IP(true);
            }
            else if (C.Equals(OJ.V(57992)))
            {
                EP.ZP(true);
            }
            else if (C.Equals(OJ.V(58003)))
            {
                EP.BP(true);
            }
            else if (C.Equals(OJ.V(58014)))
            {
                EP.NP(true);
            }
            else if (C.Equals(OJ.V(57870)))
            {
                EP.EP(true);
            }
            else if (C.Equals(OJ.V(58019)))
            {
                EP.HP(true);
            }
            else if (C.Equals(OJ.V(58030)))
            {
                EP.UP(true);
            }
            else if (C.Equals(OJ.V(58037)))
            {
                EP.YP(true);
            }
            else if (C.Equals(OJ.V(58169)))
            {
                TB();
            }
            else if (C.Equals(OJ.V(58196)))
            {
                KB();
            }
            else if (C.Equals(OJ.V(58205)))
            {
                RB();
            }
            else
            {
                EP.LP(true, F.Text);
            }
        }
        public void YU(System.Object O)
        {
        }
        public void SU(string O)
        {
            string JUE;
            // Substring(1, 1) takes the second character, so O needs at least two characters or
            // ArgumentOutOfRangeException is thrown. For "A7", KU receives the fixed prefix
            // followed by "7".
            JUE = O.Substring(1, 1);

            KU KUK;
            KUK = new KU(OJ.V(13052) + JUE);

            KUK.ShowDialog(this);
        }
        public void BU(string O, string P)
        {
            DialogResult H;
            // O becomes the caption and P the message body.
            H = MessageBox.Show(this, P, O, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Installs V as the current processor and rebuilds the form from it: the enabled state of
        /// IV and VV, the window title, HP, DP's view, the tab theme color and the selected OX
        /// action.
        /// </summary>
        private void OH(System.Object O, int P, TaxProcessor V)
        {
            Cursor = Cursors.WaitCursor;

            KS();
            A = V;
            UP = OY.PZ(P);
            // With OY.GV false, both IV and VV are disabled. Otherwise exactly one is enabled: VV
            // when OY.WV is true, IV when it is false.
            if (OY.GV == false)
            {
                IV.Enabled = false;
                VV.Enabled = false;
            }
            else
            {
                bool I;
                I = OY.WV;
                if (VV != null)
                {
                    VV.Enabled = I;
                }
                if (IV != null)
                {
                    IV.Enabled = !I;
                }
            }
            TS();
            OY.JZ(OJ.V(8146));
            string E, Z, X;
            E = OY.JU(OJ.V(8146), OJ.V(8163)).ToString();
            Z = OY.JU(OJ.V(8146), OJ.V(8185)).ToString();
            X = OY.VV;
            // With LM.TP and LM.KP both true, HP is not recomputed and the title leaves out the
            // path. In the other cases HP comes from OY.YV(OY.VV) and is appended after the E and
            // Z values.
            if (LM.TP == true)
            {
                if (LM.KP)
                {
                    Text = OJ.V(48268) + TaxEngineManager.V + OJ.V(48577) + E + OJ.V(8182) + Z;
                }
                else
                {
                    HP = OY.YV(X);
                    Text = OJ.V(48268) + TaxEngineManager.V + OJ.V(48577) + E + OJ.V(8182) + Z + OJ.V(48577) + HP;
                }
            }
            else
            {
                HP = OY.YV(X);
                Text = OJ.V(23484) + TaxEngineManager.V + OJ.V(48577) + E + OJ.V(8182) + Z + OJ.V(48577) + HP;
            }
            Cursor = Cursors.Default;
            DP.MP(JP, AP);
            MY(true);
            int RGE;
            // Color.FromArgb(int) reads the 32 bits as alpha, red, green and blue, so 0 would be
            // fully transparent black. Here 0 instead means no stored color, and LightSkyBlue is
            // used.
            RGE = OY.AU(OJ.V(8146), OJ.V(73306));
            if (RGE != 0)
            {
                Crownwood.Magic.Controls.TabControl.ThemeColor = Color.FromArgb(RGE);
                Refresh();
            }
            else
            {
                Crownwood.Magic.Controls.TabControl.ThemeColor = Color.LightSkyBlue;
                Refresh();
            }
            // EP.M() followed by QE re-applies the selected OX item for the new processor. The
            // three texts that QE routes to TB, KB or RB are excluded, so they are not
            // re-triggered.
            if (NP != null)
            {
                string C;
                C = NP.Text;
                if (!C.Equals(OJ.V(58196)) && !C.Equals(OJ.V(58205)) && !C.Equals(OJ.V(58169)))
                {
                    EP.M();
                    QE(NP, null);
                }
            }
            BH();
            try
            {
                System.GC.Collect();
            }
            catch (System.Exception E0)
            {
            }
        }
        private void PH(System.Object O)
        {
            CB(null, null);
        }
        private void VH(System.Object O, bool P)
        {
            SB(P);
        }
        private void IH(System.Object O, string P)
        {
            // Only Cancel stops here, so a No still lets HB run, whereas XE and CE require Yes.
            if (EB() == DialogResult.Cancel) return;

            HB(P);
        }
        /// <summary>
        /// Saves the current A. If DP.HP returns a processor for the NAE key, that processor
        /// becomes current and OY.JZ runs under it. If the saved one is non-null, it is put back
        /// with UP for MAE and OY.JZ runs again. Example: saved X and NAE 4 mapping to Y runs JZ
        /// under Y, then under X, and A ends as X.
        /// </summary>
        private void ZH()
        {
            TaxProcessor LAE;
            LAE = A;
            int MAE;
            MAE = OY.AU(OJ.V(8146), OJ.V(48511));
            int NAE;
            NAE = OY.AU(OJ.V(8146), OJ.V(48737));
            TaxProcessor OAE;
            // The switch has only a default label, so it runs for every NAE.
            switch (NAE)
            {
                default:
                    OAE = DP.HP(NAE);
                    if (OAE != null)
                    {
                        A = OAE;
                        UP = OY.PZ(NAE);
                        OY.JZ(OJ.V(40497));
                    }
                    if (LAE != null)
                    {
                        A = LAE;
                        UP = OY.PZ(MAE);
                        OY.JZ(OJ.V(40497));
                    }
                    break;
            }
        }
        private void UH(System.Object O)
        {
            ZH();
        }
        /// <summary>
        /// Re-applies the labels for the current YFI.B without changing it.
        /// </summary>
        private void YH(System.Object O)
        {
            JE();
        }
        /// <summary>
        /// Owner-draws a StatusBar panel: an outline with pen T over the bounds, a fill with brush
        /// R[P.Index], then the text with brush K in the same rectangle. The sender is cast to
        /// StatusBar, and R needs an entry for each panel index.
        /// </summary>
        private void SH(System.Object O, System.Windows.Forms.StatusBarDrawItemEventArgs P)
        {
            Graphics D;
            D = P.Graphics;
            System.Windows.Forms.StatusBar E;
            E = (System.Windows.Forms.StatusBar)O;
            RectangleF G;
            G = new RectangleF((float)P.Bounds.X, (float)P.Bounds.Y, (float)P.Bounds.Width, (float)P.Bounds.Height);
            D.DrawRectangle(T, P.Bounds);
            P.Graphics.FillRectangle((Brush)R[P.Index], P.Bounds);
            // Every panel drawn here shows the StatusBar's own Text, not a per-panel text.
            D.DrawString(E.Text, E.Font, (Brush)K, G);
        }
    }
}
