/*
 * Runs a wizard that writes filing files either for the one active return or for a batch of
 * returns picked into list N. For the active return, MX runs the handler P's checks and turns
 * wizard pages on or off depending on which result lists (Z, B, S, U) are empty, and SC stores the
 * option values and writes the file. Handler calls DA and OJ are each made with the return's MZ
 * flag raised, and V records that DA has run while its OJ is still owed. For a batch, IG checks
 * each return on a background worker and tags it with a ReturnStatus that CG paints as an icon,
 * and EG writes one file per return. EG records each display name and path in YP, which MG lists
 * in GB once the progress dialog closes. NX reacts to pages loading in the browser VI, filling in
 * form fields and storing the values read back into the active return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;
using ApplicationStorage = ZenleRex.TaxEngine.ApplicationStorage;
using WizardControl = Crownwood.Magic.Controls.WizardControl;
using WizardPage = Crownwood.Magic.Controls.WizardPage;

namespace A
{
    public partial class WN : UserControl, KFI
    {
        /// <summary>
        /// The branch is chosen by the loaded page: first by two URL fragments, then by two title
        /// fragments, so a page that matches none of them is ignored. An exception thrown while
        /// reading or filling the page is caught below, and its message is shown in FZ.
        /// </summary>
        private void NX(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HtmlDocument htmlDocument = VI.Document;
            string title = htmlDocument.Title;
            try
            {
                if (e.Url.AbsoluteUri.Contains(OJ.V(470275)) || e.Url.AbsoluteUri.Contains(OJ.V(470300)))
                {
                    htmlDocument.All.GetElementsByName(OJ.V(470331))[0].InnerText = AE.DV.Z;
                    htmlDocument.All.GetElementsByName(OJ.V(470348))[0].InnerText = RL;
                    HtmlElement htmlElement = htmlDocument.All.GetElementsByName(OJ.V(470367))[0];
                    if (htmlElement != null)
                    {
                        // SendKeys types into whichever element has focus, so the third field must
                        // be focused before NI.Text is sent.
                        htmlElement.Focus();
                        SendKeys.Send(NI.Text);
                    }
                    PU.Visible = true;
                    WZ.Visible = true;
                    FZ.Text = OJ.V(470394);
                }
                else if (title.Contains(OJ.V(470840)))
                {
                    // The value read from the page goes to PU and is stored in the return together
                    // with the detail element's HTML. The date and time follow, then a fixed
                    // value, and AI runs only after all three have been set.
                    string confirmationNumber = htmlDocument.All.GetElementsByName(OJ.V(470857))[0].InnerHtml;
                    HtmlElement detailElement = htmlDocument.All.GetElementsByName(OJ.V(470880))[0];
                    PU.Text = confirmationNumber;
                    YFI.NV.QZ(OJ.V(41551), OJ.V(12600), confirmationNumber + OJ.V(48577) + detailElement.InnerHtml);
                    DateTime now = DateTime.Now;
                    // Joins the local short date and short time with the same separator string
                    // that other values here use.
                    string filedAt = now.ToShortDateString() + OJ.V(8182) + now.ToShortTimeString();
                    YFI.NV.QZ(OJ.V(41551), OJ.V(12625), filedAt);
                    YFI.NV.QZ(OJ.V(41602), OJ.V(385864), OJ.V(391053));
                    YFI.NV.AI();
                    FZ.Text = OJ.V(470887);
                }
                else if (title.Contains(OJ.V(471037)))
                {
                    PU.Visible = false;
                    WZ.Visible = false;
                    FZ.Text = OJ.V(471050);
                }
            }
            catch (Exception ex)
            {
                FZ.Text = OJ.V(471316) + ex.Message;
            }
            finally
            {
                htmlDocument = null;
            }
        }

        /// <summary>
        /// Linear search that returns the first element with a non-empty OuterHtml whose Name
        /// equals the trimmed name, or null if none matches. Only the argument is trimmed, and the
        /// comparison is case-sensitive.
        /// </summary>
        private HtmlElement EX(string name, HtmlElementCollection elements)
        {
            foreach (HtmlElement htmlElement in elements)
            {
                if (!string.IsNullOrEmpty(htmlElement.OuterHtml))
                {
                    if (htmlElement.Name == name.Trim())
                    {
                        return htmlElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as EX, but it matches on TagName instead of Name.
        /// </summary>
        private HtmlElement HX(string tagName, HtmlElementCollection elements)
        {
            foreach (HtmlElement htmlElement in elements)
            {
                if (!string.IsNullOrEmpty(htmlElement.OuterHtml))
                {
                    if (htmlElement.TagName == tagName.Trim())
                    {
                        return htmlElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies SD into the Next button state only in L mode. Otherwise it leaves the button as
        /// it is.
        /// </summary>
        private void LX(object sender, EventArgs e)
        {
            if (L)
            {
                RP.EnableNextButton = SD;
            }
        }

        /// <summary>
        /// XX and CX are the only switches used here to take wizard pages out of the flow or put
        /// them back in.
        /// </summary>
        private void XX(WizardPage page)
        {
            page.IsActive = false;
        }

        private void CX(WizardPage page)
        {
            page.IsActive = true;
        }

        /// <summary>
        /// OP works as a guard: it is false while the body runs, so a nested call returns at once,
        /// and it is set back to true at the end. Each of the five check boxes saves one of two
        /// values under its own key. After that, BV runs DX, or else NV runs MX, and if neither is
        /// checked nothing more happens.
        /// </summary>
        private void GX(object sender, EventArgs e)
        {
            if (!OP)
            {
                return;
            }
            OP = false;
            if (BV.Checked)
            {
                ApplicationStorage.Q(OJ.V(469995), OJ.V(470018));
            }
            else
            {
                ApplicationStorage.Q(OJ.V(469995), OJ.V(47096));
            }
            if (EV.Checked)
            {
                ApplicationStorage.Q(OJ.V(470037), OJ.V(470060));
            }
            else
            {
                ApplicationStorage.Q(OJ.V(470037), OJ.V(471351));
            }
            if (LU.Checked)
            {
                ApplicationStorage.Q(OJ.V(470075), OJ.V(470100));
            }
            else
            {
                ApplicationStorage.Q(OJ.V(470075), OJ.V(471360));
            }
            if (TV.Checked)
            {
                ApplicationStorage.Q(OJ.V(470113), OJ.V(470060));
            }
            else
            {
                ApplicationStorage.Q(OJ.V(470113), OJ.V(471351));
            }
            if (RV.Checked)
            {
                ApplicationStorage.Q(OJ.V(470144), OJ.V(470100));
            }
            else
            {
                ApplicationStorage.Q(OJ.V(470144), OJ.V(471360));
            }
            if (BV.Checked)
            {
                DX();
            }
            else if (NV.Checked)
            {
                MX();
            }
            OP = true;
        }

        /// <summary>
        /// Does nothing when PP is set. Z holds the FA messages. If there are any, L mode with KS
        /// checked calls TL and keeps WP, while the other case keeps only ZI among the listed
        /// pages. If Z is empty, JP is dropped.
        /// </summary>
        private void MX()
        {
            if (PP)
            {
                return;
            }
            TaxEngineManager activeReturn = YFI.NV;
            P = activeReturn.FP;
            Z = P.FA(L && KS.Checked);
            if (Z.Count != 0)
            {
                if (L && KS.Checked)
                {
                    TL();
                    CX(WP);
                }
                else
                {
                    XX(FP);
                    XX(II);
                    XX(WP);
                    XX(QP);
                    XX(OV);
                    XX(XU);
                    CX(ZI);
                }
            }
            else
            {
                XX(JP);
            }
            // DA, NA, XA and BA all run while MZ is raised. V = true marks that DA has run and OJ
            // is still owed, and RX, AX or SC later pays that by calling OJ.
            activeReturn.MZ = true;
            P.DA();
            V = true;
            B = P.NA();
            S = P.XA();
            U = P.BA(L);
            activeReturn.MZ = false;
            // Non-empty BA results (U) again reduce the wizard to ZI. For example, with Z, U and S
            // empty and B holding two items, JP, WP and FP are dropped and the question page II
            // remains.
            if (U.Count != 0)
            {
                XX(FP);
                XX(II);
                XX(QP);
                XX(OV);
                XX(XU);
                CX(ZI);
            }
            else
            {
                XX(WP);
            }
            if (B.Count == 0)
            {
                XX(II);
            }
            if (S.Count == 0)
            {
                XX(FP);
            }
        }

        private void DX()
        {
        }

        /// <summary>
        /// Hides Cancel, Next and Back together.
        /// </summary>
        private void TX()
        {
            RP.ShowCancelButton = WizardControl.Status.No;
            RP.ShowNextButton = WizardControl.Status.No;
            RP.ShowBackButton = WizardControl.Status.No;
        }

        private void KX(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If DA is still outstanding, this calls OJ under MZ and clears V, so OJ runs at most once
        /// per DA.
        /// </summary>
        private void RX(object sender, EventArgs e)
        {
            if (V)
            {
                TaxEngineManager activeReturn = YFI.NV;
                activeReturn.MZ = true;
                P.OJ();
                V = false;
                activeReturn.MZ = false;
            }
        }

        /// <summary>
        /// Does the same OJ step as RX, then stores C in VP, which is read through JX.
        /// </summary>
        private void AX(object sender, EventArgs e)
        {
            if (V)
            {
                TaxEngineManager activeReturn = YFI.NV;
                activeReturn.MZ = true;
                P.OJ();
                V = false;
                activeReturn.MZ = false;
            }
            VP = C;
        }

        public bool JX
        {
            get
            {
                return VP;
            }
        }

        /// <summary>
        /// Clears the page before adding a fresh CM, so only one list of the Z messages is shown at
        /// a time.
        /// </summary>
        private void FX(object sender, EventArgs e)
        {
            JP.Controls.Clear();
            CM cm = new CM();
            cm.V(Z);
            cm.Dock = DockStyle.Fill;
            JP.Controls.Add(cm);
        }

        /// <summary>
        /// Builds the question controls from B through QX. When at least one exists, Next stays
        /// disabled until the CM raises O, which OC handles. With no controls the page stays empty
        /// and Next is not changed.
        /// </summary>
        private void WX(object sender, EventArgs e)
        {
            II.Controls.Clear();
            CM cm = new CM();
            ArrayList controls = new ArrayList();
            foreach (object item in B)
            {
                QX(controls, item);
            }
            if (controls.Count != 0)
            {
                RP.EnableNextButton = WizardControl.Status.No;
                cm.V(controls);
                cm.Dock = DockStyle.Fill;
                cm.O += OC;
                II.Controls.Add(cm);
            }
        }

        private static void QX(ArrayList controls, object item)
        {
            // Only NetfilePrompt entries produce controls; any other item is skipped. WX and the batch check
            // in IG both use this.
            NetfilePrompt entry = item as NetfilePrompt;
            if (entry != null)
            {
                JX checkControl;
                // Entries whose N equals NetfilePrompt.O become a JX control. Every other entry
                // becomes an FX control, built with the S and B arguments when S is set and with U
                // otherwise. Each control gets entry.P in VP.
                if (entry.N == NetfilePrompt.O)
                {
                    checkControl = new JX(YFI.NV);
                    checkControl.VP = entry.P;
                    checkControl.Location = new Point(10, 0);
                    controls.Add(checkControl);
                    return;
                }
                FX fieldControl = null;
                if (entry.S == null)
                {
                    fieldControl = new FX(YFI.NV, entry.V, entry.Z, entry.L, entry.U);
                }
                else
                {
                    fieldControl = new FX(YFI.NV, entry.V, entry.Z, entry.L, entry.S, entry.B);
                }
                fieldControl.VP = entry.P;
                fieldControl.Location = new Point(10, 0);
                controls.Add(fieldControl);
            }
        }

        private void OC(object sender)
        {
            RP.EnableNextButton = WizardControl.Status.Yes;
        }

        /// <summary>
        /// Shows the S list in a new CM sized 10 pixels narrower than FP before it is docked.
        /// </summary>
        private void VC(object sender, EventArgs e)
        {
            FP.Controls.Clear();
            CM cm = new CM();
            cm.Size = new Size(FP.Size.Width - 10, FP.Size.Height);
            cm.V(S);
            cm.Dock = DockStyle.Fill;
            FP.Controls.Add(cm);
        }

        /// <summary>
        /// Shows the U list. In L mode it then shows MY.Text and hides all three buttons, so this
        /// page ends the wizard.
        /// </summary>
        private void ZC(object sender, EventArgs e)
        {
            WP.Controls.Clear();
            CM cm = new CM();
            cm.Size = new Size(WP.Size.Width - 10, WP.Size.Height);
            cm.V(U);
            cm.Dock = DockStyle.Fill;
            WP.Controls.Add(cm);
            if (L)
            {
                DialogResult dialogResult = MessageBox.Show(MY.Text, ZI.SubTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                RP.ShowCancelButton = WizardControl.Status.No;
                RP.ShowNextButton = WizardControl.Status.No;
                RP.ShowBackButton = WizardControl.Status.No;
            }
        }

        private void UC(object sender, EventArgs e)
        {
            if (L)
            {
                RP.ShowCancelButton = WizardControl.Status.No;
                RP.ShowNextButton = WizardControl.Status.No;
                RP.ShowBackButton = WizardControl.Status.No;
            }
        }

        /// <summary>
        /// In L mode this rewrites part of the path in NI and keeps QZ equal to NI.
        /// </summary>
        private void YC(object sender, EventArgs e)
        {
            if (L)
            {
                NI.Text = NI.Text.Replace(OJ.V(471387), OJ.V(471396));
                QZ.Text = NI.Text;
            }
        }

        /// <summary>
        /// Writes the file for the active return and returns true when it succeeds. U and S are
        /// cleared first.
        /// </summary>
        private bool SC()
        {
            U.Clear();
            S.Clear();
            bool alternateText = YFI.B == TaxFormLanguage.French;
            if (L)
            {
                // TrimEnd with an empty array trims white space, so a setting made only of spaces
                // counts as missing. In that case the message comes in French or the other
                // language depending on YFI.B, JU is disabled, and nothing is written.
                string firstSetting = AE.DV.U.TrimEnd(new char[0]);
                string secondSetting = AE.DV.B.TrimEnd(new char[0]);
                if (string.IsNullOrEmpty(firstSetting) || string.IsNullOrEmpty(secondSetting))
                {
                    MessageBox.Show(alternateText ? OJ.V(471721) : OJ.V(471411), alternateText ? OJ.V(472070) : OJ.V(472037), MessageBoxButtons.OK);
                    JU.Enabled = false;
                    PN.Text = (alternateText ? OJ.V(472196) : OJ.V(472113));
                    RY.Text = (alternateText ? OJ.V(472340) : OJ.V(472251));
                    JY.Text = (alternateText ? OJ.V(472196) : OJ.V(472113));
                    return false;
                }
            }
            else if (!FL())
            {
                return false;
            }
            // The three option fields are reset to 0 before HB or EB sets them, so values from an
            // earlier run do not carry over. For example, HB with SB checked stores 1 in the first
            // field and 2 in the third, and leaves the second at 0.
            YFI.JP = 0;
            TaxEngineManager activeReturn = YFI.NV;
            activeReturn.QZ(OJ.V(254656), OJ.V(353120), EN.Checked ? OJ.V(14625) : OJ.V(48756));
            activeReturn.QZ(OJ.V(8137), OJ.V(472403), JS.Checked ? OJ.V(14625) : OJ.V(48756));
            activeReturn.QZ(OJ.V(8137), OJ.V(472414), 0);
            activeReturn.QZ(OJ.V(8137), OJ.V(472425), 0);
            activeReturn.QZ(OJ.V(8137), OJ.V(472436), 0);
            if (HB.Checked)
            {
                activeReturn.QZ(OJ.V(8137), OJ.V(472414), 1);
                int value = 0;
                if (BB.Checked)
                {
                    value = 1;
                }
                else if (SB.Checked)
                {
                    value = 2;
                }
                else
                {
                    value = 3;
                }
                activeReturn.QZ(OJ.V(8137), OJ.V(472436), value);
            }
            else if (EB.Checked)
            {
                activeReturn.QZ(OJ.V(8137), OJ.V(472425), 1);
            }
            try
            {
                // When O is set no file is written, but the OJ step still runs. Otherwise L mode
                // writes with GA, R mode with NJ, and any other case with BJ, each to the path in
                // NI.Text.
                if (!O)
                {
                    if (L)
                    {
                        P.GA(NI.Text, this, false);
                    }
                    else if (R)
                    {
                        P.NJ(NI.Text, this);
                    }
                    else
                    {
                        P.BJ(NI.Text, this);
                    }
                }
                activeReturn.MZ = true;
                P.OJ();
                V = false;
                activeReturn.MZ = false;
                // The counter AE.DV.D goes up once for each successful write.
                int count = AE.DV.D;
                AE.DV.D = count + 1;
                return true;
            }
            catch (Exception ex)
            {
                // On failure MZ is lowered but V stays set, so a later RX or AX still calls OJ.
                // The wizard is also moved to ZI.
                activeReturn.MZ = false;
                MessageBox.Show(this, TaxEngineNLS.C(MSGID.FileCreationError, ex.Message), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                XX(OV);
                CX(ZI);
                return false;
            }
        }

        /// <summary>
        /// The whole selection is refused if N would then hold more than 30 returns. For example,
        /// 25 listed plus 6 selected reports 31 and adds none. The check is made before HC removes
        /// duplicates, so repeated returns still count toward the limit.
        /// </summary>
        private void NC(object sender, EventArgs e)
        {
            List<UserId> selected = WI.MP;
            if (N.Count + selected.Count > 30)
            {
                DialogResult dialogResult = MessageBox.Show(OJ.V(472447) + Convert.ToString(N.Count + selected.Count) + OJ.V(472506), OJ.V(472070), MessageBoxButtons.OK);
                return;
            }
            foreach (UserId item in selected)
            {
                HC(item);
            }
        }

        /// <summary>
        /// The cell keyed OJ.V(472555) holds the return id L. XC, CC and GC find rows by reading
        /// this cell.
        /// </summary>
        private void EC(UserId item)
        {
            int index = RI.Rows.Add();
            DataGridViewRow dataGridViewRow = RI.Rows[index];
            dataGridViewRow.Cells[OJ.V(160416)].Value = item.O;
            dataGridViewRow.Cells[OJ.V(160531)].Value = item.P;
            dataGridViewRow.Cells[OJ.V(472555)].Value = item.L;
            RI.ClearSelection();
        }

        /// <summary>
        /// Skips an item whose L is already in N, so each return appears only once in N and in RI.
        /// PS shows the count.
        /// </summary>
        private void HC(UserId item)
        {
            foreach (UserId existing in N)
            {
                if (existing.L == item.L)
                {
                    return;
                }
            }
            N.Add(item);
            EC(item);
            PS.Text = Convert.ToString(N.Count);
        }

        /// <summary>
        /// Removes the first grid row and the first N item carrying this id. Each removal happens
        /// only if a match is found, and PS is updated either way.
        /// </summary>
        private void XC(int returnId)
        {
            DataGridViewRow rowToRemove = null;
            foreach (DataGridViewRow row in RI.Rows)
            {
                if (Convert.ToInt32(RI.Rows[row.Index].Cells[OJ.V(472555)].Value) == returnId)
                {
                    rowToRemove = row;
                    break;
                }
            }
            if (rowToRemove != null)
            {
                RI.Rows.Remove(rowToRemove);
            }
            UserId itemToRemove = null;
            foreach (UserId item in N)
            {
                if (item.L == returnId)
                {
                    itemToRemove = item;
                    break;
                }
            }
            if (itemToRemove != null)
            {
                N.Remove(itemToRemove);
            }
            PS.Text = Convert.ToString(N.Count);
        }

        /// <summary>
        /// Ids are collected first because XC removes rows from RI, which changes the selected rows
        /// while they would still be looped over.
        /// </summary>
        private void CC(object sender, EventArgs e)
        {
            List<int> returnIds = new List<int>();
            foreach (DataGridViewRow row in RI.SelectedRows)
            {
                returnIds.Add(Convert.ToInt32(RI.Rows[row.Index].Cells[OJ.V(472555)].Value));
            }
            foreach (int returnId in returnIds)
            {
                XC(returnId);
            }
        }

        private void GC(object sender, DataGridViewCellEventArgs e)
        {
            XC(Convert.ToInt32(RI.Rows[e.RowIndex].Cells[OJ.V(472555)].Value));
        }

        /// <summary>
        /// Adds the OP of each DbDriverInterface in BE.O to KI, selects the first entry when none
        /// is selected, and rebuilds RI from N.
        /// </summary>
        private void MC(object sender, EventArgs e)
        {
            foreach (object value in BE.O.Values)
            {
                DbDriverInterface category = value as DbDriverInterface;
                if (category != null)
                {
                    KI.Items.Add(category.OP);
                }
                if (KI.SelectedIndex == -1)
                {
                    if (KI.Items.Count > 0)
                    {
                        KI.SelectedIndex = 0;
                    }
                }
            }
            RI.Rows.Clear();
            foreach (UserId item in N)
            {
                EC(item);
            }
        }

        /// <summary>
        /// The default name, file filter, mode property (LP or HP) and the text boxes chosen here
        /// all follow YFI.GP == RJI.CA. A non-empty chosen path is copied to NI, QZ and BZ, and
        /// everything before its last separator is stored as the folder.
        /// </summary>
        private void DC(TextBox textBox)
        {
            if (YFI.GP == RJI.CA)
            {
                HI.FileName = BZ.Text;
                HI.Filter = OJ.V(472564);
            }
            else
            {
                HI.FileName = NI.Text.Replace(OJ.V(472591), OJ.V(472598));
                HI.Filter = OJ.V(472605);
            }
            if (YFI.B == TaxFormLanguage.English)
            {
                HI.Title = OJ.V(472632);
            }
            else
            {
                HI.Title = OJ.V(472717);
            }
            HI.CheckPathExists = true;
            HI.ValidateNames = true;
            if (HI.ShowDialog(this) == DialogResult.OK)
            {
                string fileName = HI.FileName;
                if (fileName != null)
                {
                    if (fileName.Length != 0)
                    {
                        NI.Text = fileName;
                        QZ.Text = fileName;
                        BZ.Text = fileName;
                        if (YFI.GP == RJI.CA)
                        {
                            AE.DV.LP = fileName.Substring(0, fileName.LastIndexOf(OJ.V(62578)));
                        }
                        else
                        {
                            AE.DV.HP = fileName.Substring(0, fileName.LastIndexOf(OJ.V(62578)));
                        }
                    }
                }
            }
            HI.Dispose();
        }

        private void TC(object sender, EventArgs e)
        {
            DC(NI);
        }

        private void KC(object sender, EventArgs e)
        {
            DC(BZ);
        }

        /// <summary>
        /// Points WI at the driver for the selected KI entry and passes WI.DP the id of each return
        /// in N that belongs to that driver.
        /// </summary>
        private void RC(object sender, EventArgs e)
        {
            DbDriverInterface selected = BE.O[KI.SelectedItem] as DbDriverInterface;
            WI.YP = selected;
            foreach (UserId item in N)
            {
                if (item.K.OP.Equals(KI.SelectedItem))
                {
                    WI.DP(item.L);
                }
            }
        }

        private void JC(UserId item)
        {
            HC(item);
        }

        /// <summary>
        /// These three resize handlers keep WI 30, RI 10 and EZ 30 pixels shorter than their
        /// containers.
        /// </summary>
        private void FC(object sender, EventArgs e)
        {
            WI.Size = new Size(WI.Size.Width, HZ.Height - 30);
        }

        private void WC(object sender, EventArgs e)
        {
            RI.Size = new Size(RI.Size.Width, EZ.Height - 10);
        }

        private void OG(object sender, EventArgs e)
        {
            EZ.Size = new Size(EZ.Size.Width, QI.Height - 30);
        }

        /// <summary>
        /// Removes every item from startIndex to the end of N. The ids are copied first because XC
        /// shrinks N. For example, with 5 items and startIndex 3, the items at 3 and 4 are removed.
        /// </summary>
        private void PG(int startIndex)
        {
            List<int> returnIds = new List<int>();
            int index = startIndex;
            while (index < N.Count)
            {
                returnIds.Add(N[index].L);
                index++;
            }
            foreach (int returnId in returnIds)
            {
                XC(returnId);
            }
        }

        /// <summary>
        /// True when IP is null or IP.A rejects the return's RP. IG calls WI on a failed return
        /// only in that case.
        /// </summary>
        internal static bool VG(TaxEngineManager taxReturn)
        {
            return WN.IP == null || !WN.IP.A(taxReturn.RP);
        }

        /// <summary>
        /// Runs on the worker and checks the returns in N in order. When cancelled, PG runs on the
        /// UI thread through Invoke and drops the current and all later returns, and the method
        /// ends without the final report.
        /// </summary>
        private void IG(BackgroundWorker worker)
        {
            int index = 0;
            while (index < N.Count)
            {
                if (JZ.CancellationPending)
                {
                    this.Invoke(new MethodInvoker(delegate { PG(index); }));
                    return;
                }
                UserId item = N[index];
                int returnId = YFI.RV(item.K, item);
                TaxEngineManager taxReturn = YFI.MV(returnId);
                TaxProcessor view = YFI.AV(taxReturn, returnId);
                taxReturn.JZ(OJ.V(8146));
                NetfileEfileHandlerInterface processor = taxReturn.FP;
                // FA and then BA messages mark the return DA. Otherwise NA questions mark it CL,
                // XA messages mark it EN, and a return with none of these is CA. M holds messages
                // for DA and EN, controls for CL, and null for CA.
                StringCollection messages = processor.FA(false);
                if (messages.Count != 0)
                {
                    item.T = ReturnStatus.DA;
                    item.M = messages;
                    if (WN.VG(taxReturn))
                    {
                        taxReturn.WI();
                    }
                    worker.ReportProgress(index);
                }
                else
                {
                    taxReturn.MZ = true;
                    processor.DA();
                    messages = processor.BA();
                    if (messages.Count != 0)
                    {
                        item.T = ReturnStatus.DA;
                        item.M = messages;
                        if (WN.VG(taxReturn))
                        {
                            taxReturn.WI();
                        }
                        worker.ReportProgress(index);
                    }
                    else
                    {
                        ArrayList questions = processor.NA();
                        if (questions.Count != 0)
                        {
                            ArrayList controls = new ArrayList();
                            foreach (object question in questions)
                            {
                                WN.QX(controls, question);
                            }
                            // For a CL return, the question controls go in M and the XA results
                            // are kept in D.
                            item.T = ReturnStatus.CL;
                            item.M = controls;
                            item.D = processor.XA();
                            worker.ReportProgress(index);
                        }
                        else
                        {
                            messages = processor.XA();
                            if (messages.Count != 0)
                            {
                                item.T = ReturnStatus.EN;
                                item.M = messages;
                                worker.ReportProgress(index);
                            }
                            else
                            {
                                item.T = ReturnStatus.CA;
                                item.M = null;
                                worker.ReportProgress(index);
                            }
                        }
                    }
                }
                index++;
            }
            // The final report passes N.Count, which is one past the last item index reported.
            worker.ReportProgress(N.Count);
        }

        private void YG(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the status grid and, if N is not empty, builds BZ from the LP folder plus an
        /// upper-cased name. It disables all four buttons, sets UP to false (MG sets it to true
        /// before the same worker starts), and shows the ZM progress window without blocking.
        /// Returning early on an empty N also means N[0] is never read from an empty list.
        /// </summary>
        private void SG(object sender, EventArgs e)
        {
            UZ.Rows.Clear();
            if (N.Count == 0)
            {
                return;
            }
            string path = OJ.V(472794) + YFI.EP + Convert.ToString(YFI.RP) + OJ.V(472805);
            string folder = AE.DV.LP;
            if (!folder.EndsWith(OJ.V(62578)))
            {
                folder += OJ.V(62578);
            }
            BZ.Text = folder + path.ToUpper();
            YFI.R = true;
            this.RP.EnableNextButton = WizardControl.Status.No;
            this.RP.EnableBackButton = WizardControl.Status.No;
            this.RP.EnableCancelButton = WizardControl.Status.No;
            this.RP.EnableFinishButton = WizardControl.Status.No;
            this.UP = false;
            this.JZ.RunWorkerAsync();
            this.ZP = new ZM();
            this.ZP.O += this.BG;
            this.ZP.C(this.N.Count);
            UserId first = this.N[0];
            string progressTitle = OJ.V(472814) + this.N.Count.ToString();
            string progressText = OJ.V(472861) + first.O + OJ.V(8182) + first.P;
            this.ZP.M(progressTitle, progressText, 0);
            this.ZP.Show();
        }

        /// <summary>
        /// Only requests cancellation. IG looks for it between returns.
        /// </summary>
        private void BG(object sender)
        {
            this.JZ.CancelAsync();
        }

        /// <summary>
        /// displayName is the full text of the two parts joined with the separator. The file name
        /// takes the two cut parts with separators replaced, and the folder is HP, or
        /// NetFileSaveDir when HP is empty.
        /// </summary>
        private string NG(TaxEngineManager taxReturn, out string displayName)
        {
            string firstPart = taxReturn.JU(OJ.V(8146), OJ.V(8163)).ToString();
            string secondPart = taxReturn.JU(OJ.V(8146), OJ.V(8185)).ToString();
            displayName = firstPart + OJ.V(8182) + secondPart;
            int firstLength = (firstPart.Length > 10) ? 10 : firstPart.Length;
            int secondLength = (secondPart.Length > 10) ? 10 : secondPart.Length;
            // Only the first 10 characters of each part are kept. For example, parts of 14 and 6
            // characters give a 16-character base name, so returns whose parts share those leading
            // characters share a base name; the number added below keeps their paths apart.
            string baseName = firstPart.Substring(0, firstLength) + secondPart.Substring(0, secondLength);
            baseName = baseName.Replace(OJ.V(8182), OJ.V(18423));
            baseName = baseName.Replace(OJ.V(18426), OJ.V(18423));
            string folder = AE.DV.HP;
            if (folder == null || folder.Equals(string.Empty))
            {
                folder = ApplicationStorage.NetFileSaveDir;
            }
            if (!folder.EndsWith(OJ.V(62578)))
            {
                folder += OJ.V(62578);
            }
            // A path that an earlier return of this run already took gets a number, so each
            // return keeps a file of its own.
            string uniqueName = baseName;
            // Numbering starts at 2, so with base ABCD taken it tries ABCD2, then ABCD3. Names are
            // upper-cased before checking, so names differing only in case collide. YP must exist
            // before this runs, which MG ensures.
            for (int copy = 2; this.YP.ContainsValue(folder + uniqueName.ToUpper() + OJ.V(472914)); copy++)
            {
                uniqueName = baseName + copy;
            }
            return folder + uniqueName.ToUpper() + OJ.V(472914);
        }

        /// <summary>
        /// Returns not found by id are skipped without a progress report. YFI.JP counts the files
        /// written in this run.
        /// </summary>
        private void EG(BackgroundWorker worker)
        {
            YFI.TP = 1;
            YFI.KP = AE.DV.NP;
            int progress = 1;
            YFI.JP = 0;
            foreach (UserId item in this.N)
            {
                TaxEngineManager taxReturn = YFI.DV(item.L);
                if (taxReturn != null)
                {
                    NetfileEfileHandlerInterface processor = taxReturn.FP;
                    if (processor != null && !WN.O)
                    {
                        // pending is true while DA's OJ is still owed, so the finally block calls
                        // OJ even when NG or BJ throws. The exception then continues out of the
                        // loop.
                        bool pending = false;
                        try
                        {
                            taxReturn.MZ = true;
                            processor.DA();
                            pending = true;
                            taxReturn.MZ = false;
                            string displayName;
                            string fileName = this.NG(taxReturn, out displayName);
                            processor.BJ(fileName, this);
                            this.YP.Add(displayName, fileName);
                            taxReturn.MZ = true;
                            processor.OJ();
                            pending = false;
                            taxReturn.MZ = false;
                        }
                        finally
                        {
                            if (pending)
                            {
                                taxReturn.MZ = true;
                                processor.OJ();
                                pending = false;
                                taxReturn.MZ = false;
                            }
                        }
                        YFI.JP++;
                        AE.DV.D++;
                    }
                    worker.ReportProgress(progress++);
                }
            }
            worker.CancelAsync();
        }

        private void HG(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After the PM dialog closes, Next is enabled only when no return is DA or CL, so EN
        /// returns do not block it. Next is never disabled here.
        /// </summary>
        private void XG(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                PM pm = new PM();
                UserId item = this.N[e.RowIndex];
                pm.U(item);
                DialogResult dialogResult = pm.ShowDialog();
                bool allResolved = true;
                for (int i = 0; i < this.N.Count; i++)
                {
                    item = this.N[i];
                    if (item.T == ReturnStatus.DA || item.T == ReturnStatus.CL)
                    {
                        allResolved = false;
                    }
                }
                if (allResolved)
                {
                    this.RP.EnableNextButton = WizardControl.Status.Yes;
                }
                pm.Dispose();
                this.UZ.Refresh();
            }
        }

        /// <summary>
        /// Paints column 0 itself. The UserId stored in the cell's Tag selects the text and image:
        /// CA 2, DA 3, EN 4, CL 5. The image is drawn 3 pixels inside the cell after the normal
        /// paint.
        /// </summary>
        private void CG(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (e.RowIndex >= 0)
                {
                    DataGridViewButtonCell dataGridViewButtonCell = this.UZ[0, e.RowIndex] as DataGridViewButtonCell;
                    if (dataGridViewButtonCell.Tag != null)
                    {
                        UserId item = dataGridViewButtonCell.Tag as UserId;
                        int imageIndex = 0;
                        switch (item.T)
                        {
                            case ReturnStatus.CA:
                                dataGridViewButtonCell.Value = OJ.V(112437);
                                imageIndex = 2;
                                break;
                            case ReturnStatus.DA:
                                dataGridViewButtonCell.Value = OJ.V(24778);
                                imageIndex = 3;
                                break;
                            case ReturnStatus.EN:
                                dataGridViewButtonCell.Value = OJ.V(472933);
                                imageIndex = 4;
                                break;
                            case ReturnStatus.CL:
                                dataGridViewButtonCell.Value = OJ.V(472948);
                                imageIndex = 5;
                                break;
                        }
                        e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                        if (imageIndex >= 2 && imageIndex <= 5)
                        {
                            Image image = this.PZ.Images[imageIndex];
                            e.Graphics.DrawImage(image, e.CellBounds.Left + 3, e.CellBounds.Top + 3);
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Runs the batch through MG only when FL passes. The browser navigates to AE.DV.K only
        /// after MG returns, that is, after the progress dialog has closed.
        /// </summary>
        private void GG(object sender, EventArgs e)
        {
            bool valid = this.FL();
            if (!valid)
            {
                return;
            }
            this.MG();
            this.BU.Navigate(AE.DV.K);
        }

        /// <summary>
        /// YP is recreated on each run so that NG numbers names only against this run. ShowDialog
        /// blocks until the progress dialog closes, so the results are added to GB only after that.
        /// </summary>
        private void MG()
        {
            this.UU.Text = this.BZ.Text;
            this.YP = new StringDictionary();
            YFI.R = true;
            this.UP = true;
            this.JZ.RunWorkerAsync(this);
            this.ZP = new ZM();
            this.ZP.O += this.BG;
            this.ZP.C(this.N.Count);
            UserId first = this.N[0];
            string progressTitle = OJ.V(472814) + this.N.Count.ToString();
            string progressText = OJ.V(472861) + first.O + OJ.V(8182) + first.P;
            this.ZP.M(progressTitle, progressText, 0);
            DialogResult dialogResult = this.ZP.ShowDialog();
            foreach (DictionaryEntry dictionaryEntry in this.YP)
            {
                int index = this.GB.Rows.Add();
                DataGridViewRow dataGridViewRow = this.GB.Rows[index];
                dataGridViewRow.Cells[OJ.V(472967)].Value = dictionaryEntry.Key;
                dataGridViewRow.Cells[OJ.V(54320)].Value = dictionaryEntry.Value;
            }
            System.GC.Collect();
        }
    }
}
