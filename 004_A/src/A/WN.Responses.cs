/*
 * Part of the WN control that handles the per-ID rows in the grid UZ and the server responses for
 * them. A background worker runs IG or EG, and KG adds one grid row per UserId in N as progress
 * arrives. RG then reads the error text that TG gathered in BP and unlocks the wizard buttons on
 * RP. Two send paths read the file named in QZ.Text: ZM posts XML through BM, and YM calls
 * ServicesPrep. PM turns the XML reply into HTML for FB, with help from VM and IM, and records
 * results on a TaxEngineManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using System.Text;
using Crownwood.Magic.Controls;
using System.Data;
using ZenleRex.TaxEngine;
using ZenleRex.WCFH_ServicesPrep;

namespace A
{
    public partial class WN : UserControl, KFI
    {
        /// <summary>
        /// Removes every selected grid row and, for each of those IDs, the matching UserId from N.
        /// It works in two passes: first it collects the IDs, then it removes the rows and entries
        /// by ID.
        /// </summary>
        private void DG(object sender, EventArgs e)
        {

            // Construire une liste des numero d'ID de caisse a effacer
            List<int> L = new List<int>();
            // IDs are gathered before anything is removed, so the removal loop below does not
            // shrink the selection while it is being read.
            foreach (DataGridViewRow row in UZ.SelectedRows)
            {
                // Convert.ToInt32 turns an empty (null) cell into 0 and throws on text that is not
                // a number.
                L.Add(Convert.ToInt32(UZ.Rows[row.Index].Cells[OJ.V(48511)].Value));
            }


            // If two selected rows share an ID, that ID is in L twice, so each pass removes one of
            // those rows and one matching UserId.
            foreach (int ID in L)
            {
                DataGridViewRow dr = null;
                // Linear search: only the first row whose ID cell equals ID is taken on this pass.
                foreach (DataGridViewRow current in UZ.Rows)
                {
                    if (Convert.ToInt32(UZ.Rows[current.Index].Cells[OJ.V(48511)].Value) == ID)
                    {
                        dr = current;
                        break;
                    }
                }

                // dr stays null when no row carries this ID any more, for example after an earlier
                // pass took the only match.
                if (dr != null)
                {
                    this.UZ.Rows.Remove(dr);
                }

                // effacer aussi de la liste N
                UserId K = null;
                // Matches on the UserId's L value, which KG writes into the same ID column. This
                // keeps N and the grid in step.
                foreach (UserId k in N)
                {
                    if (k.L == ID)
                    {
                        K = k;
                        break;
                    }
                }
                if (K != null)
                {
                    bool ok = N.Remove(K);
                }
            }
        }

        /// <summary>
        /// DoWork handler for the background worker. A null argument runs IG. Any other argument
        /// clears BP and runs EG. Exceptions are not rethrown: their message is appended to BP, and
        /// RG reads BP once the worker completes.
        /// </summary>
        private void TG(object sender, DoWorkEventArgs e)
        {
            try
            {
                // YFI.UP stays true only while the work runs; the finally block resets it even
                // when an exception is thrown.
                YFI.UP = true;
                if (e.Argument == null)
                {
                    // In this path BP is not cleared, so any text left from an earlier run still
                    // makes RG report an error.
                    this.IG(sender as BackgroundWorker);
                }

                else
                {
                    this.BP = "";
                    this.EG(sender as BackgroundWorker);
                }

            }
            catch (Exception ex)
            {
                this.BP += ex.Message;
            }
            finally
            {
                YFI.UP = false;
            }
        }

        /// <summary>
        /// Progress handler. ProgressPercentage is used as an index into N, not as a percentage.
        /// Unless this.UP is set, it adds a grid row for N[I]. It then reports the next item to ZP.
        /// For example, with 3 entries, I=0 adds row 0 and passes 1. I=2 is the last index, so it
        /// sends the closing message and passes 3.
        /// </summary>
        private void KG(object sender, ProgressChangedEventArgs e)
        {
            int I = e.ProgressPercentage;
            // this.UP is the instance member, separate from YFI.UP, which TG sets.
            if (!this.UP)
            {
                // An index past the end of N adds no row, but it still reaches the closing message
                // below.
                if (I < this.N.Count)
                {
                    UserId C = this.N[I];
                    int i = this.UZ.Rows.Add();
                    DataGridViewRow dr = this.UZ.Rows[i];
                    dr.Cells[OJ.V(472978)].Value = C.O;
                    dr.Cells[OJ.V(472991)].Value = C.P;
                    dr.Cells[OJ.V(48511)].Value = C.L;
                    dr.Cells[OJ.V(473004)].Value = C.Z;
                    dr.Cells[OJ.V(473027)].Value = C.U;
                    // The cast gives null when that column holds no button cell, and then no tag
                    // is set.
                    DataGridViewButtonCell cell = dr.Cells[OJ.V(473042)] as DataGridViewButtonCell;
                    if (cell != null)
                    {
                        // The tag keeps a reference to the UserId itself, so the button can reach
                        // the entry without searching N.
                        cell.Tag = C;
                    }
                }
            }

            // Every index except the last announces the entry after this one.
            if (I < this.N.Count - 1)
            {
                UserId C = this.N[I + 1];
                string s = OJ.V(473055) + (I + 1) + OJ.V(473092) + N.Count;
                string o = OJ.V(472861) + C.O + OJ.V(8182) + C.P;
                this.ZP.M(s, o, (I + 1));
            }
            else
            {
                string s = OJ.V(473101) + I + OJ.V(473092) + N.Count;
                string o = OJ.V(473122);
                this.ZP.M(s, o, N.Count);
            }
        }

        /// <summary>
        /// Completion handler. It hides ZP and sets it to null, so ZP must be set again before the
        /// worker runs a second time, because KG uses it. A non-empty BP shows an error box and
        /// disables KU. Otherwise the wizard buttons are unlocked.
        /// </summary>
        private void RG(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ZP.Hide();
            this.ZP = null;
            YFI.R = false;

            if (this.BP.Length > 0)
            {
                DialogResult R = MessageBox.Show(this, TaxEngineNLS.C((MSGID)52, this.BP), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                // désactiver la création de fichier nonfoncier :
                this.KU.Enabled = false;
            }
            else
            {
                // When this.UP is set, no button is re-enabled here.
                if (!this.UP)
                {

                    // acgtiver le bouton pour suivant : 
                    bool Po = true;
                    // Next is allowed only when no UserId has status DA or CL. For example,
                    // statuses [X, DA] set Po to false. The loop does not stop early, but the
                    // result is the same.
                    for (int I = 0; I < this.N.Count; I++)
                    {
                        UserId C = this.N[I];
                        if (C.T == ReturnStatus.DA || C.T == ReturnStatus.CL)
                        {
                            Po = false;
                        }
                    }
                    if (Po)
                    {
                        this.RP.EnableNextButton = WizardControl.Status.Yes;
                    }
                    // dans tous les cas liberer les boutons cancel 
                    // et back
                    this.RP.EnableBackButton = WizardControl.Status.Yes;
                    this.RP.EnableCancelButton = WizardControl.Status.Yes;
                    this.RP.EnableFinishButton = WizardControl.Status.Yes;
                }
            }
        }

        private void AG(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs FL first and stops with a message box when it returns false. It copies NI's text
        /// into KY, then sets RY and JY only if SC() returns true.
        /// </summary>
        private void JG(object sender, EventArgs e)
        {

            try
            {

                bool QZ = YFI.B == TaxFormLanguage.English;

                if (!FL())
                {
                    DialogResult R = MessageBox.Show(QZ ? OJ.V(473407) : OJ.V(473209), OJ.V(472070), MessageBoxButtons.OK);
                    return;
                }

                this.KY.Text = this.NI.Text;
                this.Cursor = Cursors.WaitCursor;
                if (this.SC())
                {
                    // The text depends on the language chosen in YFI.B.
                    this.RY.Text = QZ ? OJ.V(473626) : OJ.V(473549); // xml reponse de réception des déclarations transmises
                    this.JY.Text = OJ.V(473719); // case verte

                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception L)
            {
                // Exceptions here only restore the cursor; the user is not told.
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// After FL passes, it runs MG and sets three text fields. It then calls WI on the
        /// TaxEngineManager of each UserId that YFI.DV resolves and that VG accepts. Unlike JG, it
        /// shows any exception in a message box.
        /// </summary>
        private void FG(object sender, EventArgs e)
        {
            try
            {
                bool QZ = YFI.B == TaxFormLanguage.English;
                if (!FL())
                {
                    DialogResult R = MessageBox.Show(QZ ? OJ.V(473407) : OJ.V(473209), OJ.V(472070), MessageBoxButtons.OK);
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                this.MG();
                this.FY.Text = this.BZ.Text;

                this.WY.Text = OJ.V(473851); // ed_log pour impression
                this.OS.Text = OJ.V(473954); // ed_log pour .Z
                foreach (UserId C in this.N)
                {
                    // DV can return null for an ID. That entry is then skipped, and the loop goes
                    // on to the next one.
                    TaxEngineManager VA = YFI.DV(C.L);
                    if (VA != null)
                    {
                        if (VG(VA))
                        {
                            VA.WI();
                        }
                    }
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception L)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, L.Message, OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Stops silently when FL fails. L selects which text goes into PY, and AU is set only in
        /// the L path. SC then runs under a wait cursor.
        /// </summary>
        private void WG(object sender, EventArgs e)
        {
            bool QZ = YFI.B == TaxFormLanguage.English;

            // preparation 
            if (!FL())
            {
                return;
            }


            if (!this.L)
            {
                this.PY.Text = global::A.AE.DV.EP;
            }
            else
            {

                this.PY.Text = OJ.V(474043);
                this.AU.Text = QZ ? OJ.V(474368) : OJ.V(474259);
            }


            // this.QZ is the member control whose text is the file path. The bare QZ in this
            // method is the local bool.
            this.OY.Text = this.QZ.Text;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (this.SC())
                {

                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception L)
            {
                this.Cursor = Cursors.Default;
            }



        }

        /// <summary>
        /// Reads the whole file named in QZ.Text as bytes and decodes it with Encoding.Default. The
        /// resulting characters therefore depend on the runtime's default code page. YM and ZM both
        /// use this value as the request payload.
        /// </summary>
        private string QG
        {
            get
            {
                Stream S = File.Open(this.QZ.Text, FileMode.Open);
                BinaryReader R = new BinaryReader(S);
                byte[] A = R.ReadBytes((int)S.Length);
                R.Close();
                S.Close();
                Encoding.GetEncoding(OJ.V(474471));
                return Encoding.Default.GetString(A);
            }
        }

        /// <summary>
        /// Same read as QG, but it decodes with the fixed Windows-1252 code page whatever the
        /// machine setting. For example, byte 0xE9 becomes 'é'.
        /// </summary>
        private string OM(string filename)
        {
            Stream S = File.Open(filename, FileMode.Open);
            BinaryReader R = new BinaryReader(S);
            byte[] A = R.ReadBytes((int)S.Length);
            R.Close();
            S.Close();
            return Encoding.GetEncoding(1252/*windows-1252*/).GetString(A);
        }



        /// <summary>
        /// Turns an XML reply into HTML for FB and records the outcome. munNo selects which
        /// declaration receives the results; when it is null, empty or unmatched, YFI.NV is used.
        /// The status text H chooses one of three branches: a group of six codes, a group of three
        /// codes, or everything else.
        /// </summary>
        private void PM(string response, string munNo)
        {
            // je pense que response est une reponse XML en provenance de rq\client
            // on doit le mappper sur FB (le control web qui sert a rendre compte)


            bool QZ = YFI.B == TaxFormLanguage.English;

            TaxEngineManager VA = YFI.NV;
            if (munNo != null)
            {
                if (munNo.Length > 0)
                {
                    // search raw declaration des this.N
                    foreach (UserId N in this.N)
                    {
                        // The key is O, a separator and P, compared in upper case. With munNo "ab
                        // x", an entry whose key upper-cases to "AB X" matches.
                        if ((N.O + OJ.V(8182) + N.P).ToUpper().Equals(munNo.ToUpper()))
                        {
                            VA = YFI.DV(N.L);
                            break;
                        }
                    }
                }
            }

            XmlDocument I = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // reply.
            I.XmlResolver = null;
            I.LoadXml(response);
            // HE and QZ hold the same value here; both come from YFI.B.
            bool HE = YFI.B == TaxFormLanguage.English;
            XmlNodeList I1N1 = I.GetElementsByTagName(OJ.V(474492));
            // When the main status tag is absent, the code tries a second layout. If it holds
            // exactly one node, its trimmed text is shown HTML-encoded between DP and TP. If not,
            // a non-empty tag list is passed to IM.
            if (I1N1 == null || I1N1.Count == 0)
            {
                // 2015 format, lower case, dashes etc ....
                string NC = "";
                I1N1 = I.GetElementsByTagName(OJ.V(474527));
                if (I1N1 != null)
                {
                    if (I1N1.Count == 1)
                    {
                        NC = I1N1[0].InnerText.TrimEnd();
                        string SP = DP;
                        SP += (HE ? OJ.V(474595) : OJ.V(474548));
                        // Extra text is added only when the trimmed node text is not empty.
                        if (NC.Length > 0)
                        {
                            SP += (HE ? OJ.V(474689) : OJ.V(474658));
                        }
                        // HtmlEncode makes markup in the server text display as characters instead
                        // of being rendered by FB.
                        SP += WebUtility.HtmlEncode(NC) + OJ.V(26177);
                        SP += OJ.V(474714);
                        SP += (HE ? OJ.V(474735) : OJ.V(475031));
                        SP += TP;
                        this.FB.DocumentText = SP;
                        return;
                    }
                }
                I1N1 = I.GetElementsByTagName(OJ.V(475339));
                if (I1N1 != null)
                {
                    if (I1N1.Count != 0)
                    {
                        this.PN.Text = HE ? OJ.V(475423) : OJ.V(475374);
                        this.FB.DocumentText = IM(I1N1);
                        return;
                    }
                }
            }

            string H = I1N1[0].InnerText;

            // First group of six status codes: the reply fields are shown, stored on VA and used
            // to build the receipt page.
            if (H.Equals(OJ.V(102726)) || H.Equals(OJ.V(156527)) || H.Equals(OJ.V(475462))
                || H.Equals(OJ.V(475469)) || H.Equals(OJ.V(475476)) || H.Equals(OJ.V(475489)))
            {
                this.RU.Visible = false;
                this.JB.Visible = true;
                I1N1 = I.GetElementsByTagName(OJ.V(475496));
                // PN collects three tag texts joined by a separator. The same combined text is
                // then stored on VA and passed to FP.XJ.
                this.PN.Text = I1N1[0].InnerText;
                I1N1 = I.GetElementsByTagName(OJ.V(475547));
                this.PN.Text += OJ.V(18426) + I1N1[0].InnerText;
                I1N1 = I.GetElementsByTagName(OJ.V(475600));
                this.PN.Text += OJ.V(18426) + I1N1[0].InnerText;
                // The null-conditional calls skip storage when no declaration was resolved. The
                // FP.XJ call below is inside a try, so a null VA ends up in its empty catch.
                VA?.QZ(OJ.V(41551), OJ.V(12600), this.PN.Text);
                DateTime CP = DateTime.Now;
                // The receipt time is the local clock at parsing time, formatted as short date,
                // separator, short time.
                string RP = CP.ToShortDateString() + OJ.V(8182) + CP.ToShortTimeString();
                VA?.QZ(OJ.V(41551), OJ.V(12625), RP);


                string rh = "";
                // Only this one code of the group carries the extra value read below.
                if (H.Equals(OJ.V(156527)))
                {
                    // extraire le rôle d'évaluation foncière
                    I1N1 = I.GetElementsByTagName(OJ.V(475667));
                    if (I1N1 != null)
                    {
                        if (I1N1.Count == 1)
                        {
                            // Leading zeros are trimmed, so "000123" becomes "123". It is stored
                            // only when the tag occurs exactly once.
                            rh = I1N1[0].InnerText.TrimStart(new char[] { '0' });
                            VA?.QZ(OJ.V(41551), OJ.V(74253), rh);
                        }
                    }
                }

                VA?.AI();

                try
                {
                    VA.FP.XJ(this.PN.Text, RP);
                }
                catch (Exception E)
                {
                }




                I1N1 = I.GetElementsByTagName(OJ.V(475704));
                string xml = I1N1[0].InnerXml;
                // The detail block is used only when there is exactly one such node with exactly
                // two children. Child 0 is read for English and child 1 otherwise.
                if (I1N1.Count == 1 && I1N1[0].ChildNodes.Count == 2)
                {
                    VA.FP.CJ();
                    I1N1 = I1N1[0].ChildNodes;
                    I1N1 = I1N1[QZ == true ? 0 : 1].ChildNodes;
                    XmlNodeList VB = I1N1[0].ChildNodes;
                    string C = VB[0].InnerText;
                    // ajouter la possibilité d'héberger des caractères speciaux
                    if (C.StartsWith(OJ.V(102726)))
                    {
                        // The first six characters are wrapped in a pair of markup strings, and
                        // Replace wraps every occurrence of that prefix in C.
                        string s = C.Substring(0, 6);
                        C = C.Replace(s, OJ.V(475741) + s + OJ.V(475788));
                    }

                    string S = DP + C;
                    S += OJ.V(474714);
                    // For this one code, the second node's first text is added as a second
                    // paragraph.
                    if (H.Equals(OJ.V(475462)))
                    {
                        //le rapport de transmission
                        if (I1N1.Count == 2)
                        {
                            VB = I1N1[1].ChildNodes;
                            S += VB[0].InnerText;
                            S += OJ.V(474714);
                        }
                    }
                    // traiter les liens codes vers lib
                    if (I1N1.Count == 2)
                    {
                        VB = I1N1[1].ChildNodes;
                        if (VB.Count == 2)
                        {
                            XmlNodeList Po = VB[0].ChildNodes;
                            XmlNodeList Ho = VB[1].ChildNodes;
                            if (Po.Count == 1)
                            {
                                if (Ho.Count == 1)
                                {
                                    S = S.Replace(Po[0].InnerText, string.Format(OJ.V(475807), Ho[0].InnerText, Po[0].InnerText));
                                }
                            }
                        }
                    }
                    // tell the user that we have an EI or an EF with this return , choix fait par l'equipe
                    if (rh.Length > 1)
                    {
                        if (rh.Contains(OJ.V(475882)))
                        {
                            S += (HE ? OJ.V(476319) : OJ.V(475891));
                        }
                        else if (rh.Contains(OJ.V(107856)))
                        {
                            S += (HE ? OJ.V(477231) : OJ.V(476713));
                        }
                    }
                    if (HE)
                    {
                        S += OJ.V(477673);
                    }
                    else
                    {
                        S += OJ.V(478683);
                    }
                    S += TP;
                    this.FB.DocumentText = S;
                }
            }
            else if (H.Equals(OJ.V(479845)) ||
                     H.Equals(OJ.V(479852)) ||
                     H.Equals(OJ.V(479859)))
            {
                // Ajouter info supplémentaire : 
                this.P.CJ();

                this.JB.Visible = true;
                this.PN.Text = HE ? OJ.V(475423) : OJ.V(475374);
                I1N1 = I.GetElementsByTagName(OJ.V(479866));
                // If that tag occurs zero times or more than once, nothing below sets FB, and FB
                // keeps its previous content.
                if (I1N1 == null || I1N1.Count == 1)
                {
                    XmlNodeList MP = I.GetElementsByTagName(OJ.V(479915));
                    if (I1N1 != null)
                    {
                        if (I1N1.Count == 1)
                        {
                            string S = "";
                            I1N1 = I.GetElementsByTagName(OJ.V(475496));
                            S = I1N1[0].InnerText;
                            I1N1 = I.GetElementsByTagName(OJ.V(475547));
                            S += OJ.V(18426) + I1N1[0].InnerText;
                            I1N1 = I.GetElementsByTagName(OJ.V(475600));
                            S += OJ.V(18426) + I1N1[0].InnerText;
                            DateTime V1 = DateTime.Now;
                            string V = V1.ToShortDateString() + OJ.V(8182) + V1.ToShortTimeString();
                            S += OJ.V(479958) + V;

                            this.FB.DocumentText = VM(MP, S, VA);
                            return;
                        }
                    }
                    // Fallback when VM's tag is not exactly one: a non-empty message list goes to
                    // IM, which needs at least one node.
                    I1N1 = I.GetElementsByTagName(OJ.V(475339));
                    if (I1N1 != null)
                    {
                        if (I1N1.Count != 0)
                        {
                            this.FB.DocumentText = IM(I1N1);
                            return;
                        }
                    }
                }

            }
            else
            {
                // generalisation pour erreurs suite a un envoi
                this.P.CJ();

                this.RU.Visible = false;
                this.JB.Visible = true;
                this.PN.Text = (HE ? OJ.V(479992) : OJ.V(479977)) + H;
                bool hasErrorList = false;
                I1N1 = I.GetElementsByTagName(OJ.V(480005));
                if (I1N1 != null)
                {
                    if (I1N1.Count != 0)
                    {
                        // Once the error-list tag is found, the general message fallback below is
                        // skipped, even when the language-specific tag is missing.
                        hasErrorList = true;
                        if (QZ == true)
                        {
                            // QZ picks the English tag name; otherwise the other language's tag is
                            // used.
                            I1N1 = I.GetElementsByTagName(OJ.V(480036));
                        }
                        else
                        {
                            I1N1 = I.GetElementsByTagName(OJ.V(480077));
                        }
                        if (I1N1 != null)
                        {
                            if (I1N1.Count != 0)
                            {
                                XmlNodeList PB = I1N1[0].ChildNodes;
                                string S = DP;
                                S += PB[0].InnerText;
                                S += OJ.V(474714);
                                // Link replacement works as in the first branch, using the second
                                // node of the language list.
                                if (I1N1.Count == 2)
                                {
                                    PB = I1N1[1].ChildNodes;
                                    if (PB.Count == 2)
                                    {
                                        XmlNodeList AT = PB[0].ChildNodes;
                                        XmlNodeList LE = PB[1].ChildNodes;
                                        if (AT.Count == 1)
                                        {
                                            if (LE.Count == 1)
                                            {
                                                S = S.Replace(AT[0].InnerText, string.Format(OJ.V(475807), LE[0].InnerText, AT[0].InnerText));
                                            }
                                        }
                                    }
                                }
                                S += TP;
                                this.FB.DocumentText = S;
                                return;
                            }
                        }
                    }
                }

                if (!hasErrorList)
                {
                    I1N1 = I.GetElementsByTagName(OJ.V(475339));
                    if (I1N1 != null)
                    {
                        if (I1N1.Count != 0)
                        {
                            this.FB.DocumentText = IM(I1N1);
                            return;
                        }
                    }
                }
                // Last resort: the whole raw reply is shown HTML-encoded after a localized
                // heading, so the user can still see what the server sent.
                string UZ = OJ.V(480116);
                if(YFI.B == TaxFormLanguage.English)
                {
                    UZ = OJ.V(480177);
                }
                this.FB.DocumentText = DP+ UZ + OJ.V(480224) + WebUtility.HtmlEncode(response) + TP;


            }
        }

        /// <summary>
        /// Builds an HTML page from nodes[0] and header. It picks the language child (0 for
        /// English, 1 otherwise), adds the header, the first text and its link substitution, then
        /// walks the message items in the third child. If the first node has fewer than two
        /// children, only its plain text is returned.
        /// </summary>
        private static string VM(XmlNodeList nodes, string header, TaxEngineManager declaration)
        {
            bool QZ = YFI.B == TaxFormLanguage.English;

            try
            {
                XmlNodeList I = nodes[0].ChildNodes;


                if (I.Count >= 2)
                {
                    I = I[(QZ == true ? 0 : 1)].ChildNodes;
                }
                else
                {
                    return DP + nodes[0].InnerText + TP;
                }
                XmlNodeList F = I[0].ChildNodes;
                string c = DP;
                c += (QZ ? OJ.V(480322) : OJ.V(480269)) + header + OJ.V(474714);
                c += F[0].InnerText;
                c += OJ.V(474714);
                if (I.Count == 2)
                {
                    F = I[1].ChildNodes;
                    if (F.Count == 2)
                    {
                        XmlNodeList RP = F[0].ChildNodes;
                        XmlNodeList CP = F[1].ChildNodes;
                        if (RP.Count == 1)
                        {
                            if (CP.Count == 1)
                            {
                                c = c.Replace(RP[0].InnerText, string.Format(OJ.V(475807), CP[0].InnerText, RP[0].InnerText));
                            }
                        }
                    }
                }
                I = nodes[0].ChildNodes;
                if (I.Count < 3)
                {
                    // With fewer than three children, the text built so far is dropped and only
                    // the node's plain text is returned.
                    return DP + nodes[0].InnerText + TP;
                }
                I = I[2].ChildNodes;
                if (I != null)
                {
                    if (I.Count > 0)
                    {
                        // Items come in groups of three: a title, an English list, then the other
                        // language's list. With 6 children, k=0 uses 0 and 1 or 2, and k=3 uses 3
                        // and 4 or 5. With 4 children, the title at 3 is shown without a list,
                        // because 5 < 4 fails.
                        for (int k = 0; k < I.Count; k += 3)
                        {
                            XmlNodeList F1 = I[k].ChildNodes;
                            if (F1 != null)
                            {
                                if (F1.Count == 1)
                                {
                                    c += OJ.V(475741) + F1[0].InnerText + OJ.V(475788);
                                    // A title matching this code also records YFI.AP on the
                                    // declaration and calls AI. When no declaration was passed,
                                    // both steps are skipped.
                                    if (F1[0].InnerText.Trim().Equals(OJ.V(120213)))
                                    {
                                        declaration?.QZ(OJ.V(41551), OJ.V(480371), YFI.AP);
                                        declaration?.AI();
                                    }
                                }
                            }
                            if (k + 2 < I.Count)
                            {
                                XmlNodeList R = I[(QZ == true ? (k + 1) : (k + 2))].ChildNodes;
                                c += OJ.V(480378);
                                foreach (XmlNode n in R)
                                {
                                    XmlNodeList v = n.ChildNodes;
                                    if (v != null)
                                    {
                                        if (v.Count == 1)
                                        {
                                            c += OJ.V(480403) + v[0].InnerText + OJ.V(480410);
                                        }
                                    }
                                }
                                c += OJ.V(480419);
                            }
                        }
                    }
                }
                c += TP;
                return c;
            }
            catch (Exception L)
            {
                // On any exception the result is a localized prefix plus the raw text, without the
                // DP/TP wrapper.
                return (QZ == true ? OJ.V(480446) : OJ.V(480489)) + nodes[0].InnerText;
            }


        }

        /// <summary>
        /// Builds a page from the first node of a message list, which callers check is non-empty.
        /// With two or more children, the language child gives the text and an optional link
        /// substitution. Otherwise a fixed localized page is returned.
        /// </summary>
        private static string IM(XmlNodeList nodes)
        {
            bool QZ = YFI.B == TaxFormLanguage.English;
            XmlNodeList I = nodes[0].ChildNodes;
            if (I.Count >= 2)
            {
                I = I[(QZ == true ? 0 : 1)].ChildNodes;
                XmlNodeList C = I[0].ChildNodes;
                string c = DP;
                c += C[0].InnerText;
                c += OJ.V(474714);
                if (I.Count == 2)
                {
                    C = I[1].ChildNodes;
                    if (C.Count == 2)
                    {
                        XmlNodeList P = C[0].ChildNodes;
                        XmlNodeList Z = C[1].ChildNodes;
                        // The replacement needs both link parts to be single-text nodes; otherwise
                        // the text is kept as it is.
                        if (P.Count == 1 && Z.Count == 1)
                        {
                            c = c.Replace(P[0].InnerText, string.Format(OJ.V(475807), Z[0].InnerText, P[0].InnerText));
                        }
                    }
                }
                c += TP;
                return c;
            }
            else
            {
                string c = "";
                if (QZ == true)
                {
                    c = DP + OJ.V(480542) + TP;
                }
                else
                {
                    c = DP + OJ.V(481146) + TP;
                }
                return c;
            }
        }

        /// <summary>
        /// HTTP send path. It hides the wizard buttons and reads the file through QG. It takes two
        /// marked sections out of the file, fills NP with them, posts the result through BM and
        /// passes the reply to PM. The buttons are not shown again in this method.
        /// </summary>
        private void ZM()
        {
            string y = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.RP.ShowCancelButton = WizardControl.Status.No;
                this.RP.ShowNextButton = WizardControl.Status.No;
                this.RP.ShowBackButton = WizardControl.Status.No;

                string O = this.QG;
                string O1 = O;
                // The first IndexOf searches the whole file. The end marker is then searched
                // within the cut text, so it is the first one after the start. For "ab[S]1[E]c", P
                // becomes "[S]1[E]c" and then "[S]1". A missing marker gives -1 and Substring
                // throws, which the catch below handles.
                string P = O1.Substring(O1.IndexOf(OJ.V(481804)));
                P = P.Substring(0, P.IndexOf(OJ.V(481835)));
                P = P.Replace(OJ.V(481866), "");
                P = P.Replace(OJ.V(481883), "");
                string H = O.Substring(O.IndexOf(OJ.V(481888)));
                H = H.Substring(0, H.IndexOf(OJ.V(481923)));
                H = H.Replace(OJ.V(481866), "");
                H = H.Replace(OJ.V(481883), "");
                // NP receives JL, RL and the two extracted sections as arguments {0} to {3}.
                string v = string.Format(NP, this.JL, this.RL, P, H);
                string url = global::A.AE.DV.EP.Replace(OJ.V(481952), "");
                y = this.BM(url, v);

                // Passing null makes PM record results on YFI.NV.
                this.PM(y, null);// last argument assumes that we hit the main munincipality
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                // On failure, a localized page is fetched first. Only when that fetch fails or
                // returns nothing does the error text appear together with the HTML-encoded raw
                // reply, which is empty if BM itself failed.
                bool M = true;
                try
                {
                    string url1 = YFI.B == TaxFormLanguage.English ? OJ.V(482048) : OJ.V(481963);
                    Stream Y = WebRequest.Create(url1).GetResponse().GetResponseStream();
                    string L = string.Empty;
                    using (StreamReader R = new StreamReader(Y))
                    {
                        L = R.ReadToEnd();
                        if (!string.IsNullOrEmpty(L))
                        {
                            this.FB.DocumentText = L;
                            M = false;
                        }
                    }
                }
                catch (Exception _)
                {

                }
                if (M)
                {
                    string S = OJ.V(482139) + WebUtility.HtmlEncode(ex.Message);
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        S = OJ.V(482218) + WebUtility.HtmlEncode(ex.Message);
                    }
                    this.FB.DocumentText = DP + S + OJ.V(480224) + WebUtility.HtmlEncode(y) + TP;
                }
            }

        }

        private async static void UM()
        {
        }

        /// <summary>
        /// Service send path. ServicesPrep receives the trimmed credentials from AE.DV, a language
        /// code chosen by YFI.B and the file contents from QG. It returns a result body and fills U
        /// and RC through ref.
        /// </summary>
        private void YM()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.RP.ShowCancelButton = WizardControl.Status.No;
                this.RP.ShowNextButton = WizardControl.Status.No;
                this.RP.ShowBackButton = WizardControl.Status.No;

                ServicesPrep I = new ServicesPrep();

                I.C = OJ.V(474043);
                I.RequestEncoding = Encoding.UTF8;
                string O = global::A.AE.DV.U.TrimEnd();
                string P = global::A.AE.DV.B.TrimEnd();
                string H = OJ.V(25567);
                if (YFI.B == TaxFormLanguage.English)
                {
                    H = OJ.V(161033);
                }

                string Z = OJ.V(482283);
                string U = "";
                string RC = "";
                string R = I.TransmettreDeclarationPrepTedi(O, P, H, Z, QG, ref U, ref RC);

                // Success requires a non-empty U that differs from one specific value, with RC
                // empty. The reply and a local timestamp are then stored on YFI.NV. If NV is null,
                // the exception goes to the catch below.
                if (U.Length > 0 && !U.Equals(OJ.V(482292)) && RC.Length == 0)
                {
                    // tout va bien on l'enregistre comme un rapport de réception
                    this.PN.Text = U;
                    // c'est un xml transformer aussi
                    YFI.NV.QZ(OJ.V(41551), OJ.V(73589), U);

                    DateTime RT = DateTime.Now;
                    string LT = RT.ToShortDateString() + OJ.V(8182) + RT.ToShortTimeString();
                    YFI.NV.QZ(OJ.V(41551), OJ.V(73608), LT);
                }
                else
                {
                    // il y a un problme
                    if (YFI.B == TaxFormLanguage.English)
                        this.PN.Text = OJ.V(479992) + RC;
                    else
                        this.PN.Text = OJ.V(479977) + RC;
                    // affciher le resultat
                    this.FB.DocumentText = R;
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception L)
            {
                this.Cursor = Cursors.Default;
                this.PN.Text = (YFI.B == TaxFormLanguage.English ? OJ.V(479992) : OJ.V(479977)) + L.Message;
                MessageBox.Show(this, L.Message, OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Send handler. It returns silently when the file in QZ.Text does not exist, and it
        /// disables JU before sending. L chooses the service path YM; otherwise the HTTP path ZM is
        /// used, matching the choice WG makes for PY.
        /// </summary>
        private void SM(object sender, EventArgs e)
        {
            bool W = File.Exists(this.QZ.Text);
            if (!W)
            {
                return;
            }

            this.JU.Enabled = false;
            if (L)
            {
                this.YM();
            }
            else
            {
                this.ZM();
            }
        }

        /// <summary>
        /// Posts xml as UTF-8 to address with credentials and returns the whole response body as a
        /// string. lock(this) lets only one call per control instance run at a time.
        /// </summary>
        private string BM(string address, string xml)
        {
            lock (this)
            {
                string L = global::A.AE.DV.Z;
                string C = this.RL;

                // SecurityProtocol is a process-wide setting, so this choice also applies to later
                // requests made anywhere in the process.
                if (YFI.DP())
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                }
                else
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                HttpWebRequest N = (HttpWebRequest)WebRequest.Create(address);
                ServicePoint P = ServicePointManager.FindServicePoint(new Uri(address));
                Encoding H = new UTF8Encoding();
                byte[] T = H.GetBytes(xml);
                N.Method = OJ.V(482307);
                N.ContentType = OJ.V(482316);
                N.Headers.Add(OJ.V(482363), OJ.V(482384));
                N.AllowAutoRedirect = true;
                // ContentLength is the byte count, not the character count: "é" gives 1 character
                // but 2 bytes.
                N.ContentLength = T.Length;
                N.Credentials = new NetworkCredential(global::A.AE.DV.Z, this.RL);
                Stream D = N.GetRequestStream();
                D.Write(T, 0, T.Length);
                D.Close();
                HttpWebResponse Z = (HttpWebResponse)N.GetResponse();
                Stream U = Z.GetResponseStream();
                // The buffer size follows the response's ContentLength. Values up to 8192,
                // including -1 when the length is unknown, use 8192; larger ones up to 65536 use
                // the length; anything more is capped. For example, 20000 gives 20000 and 100000
                // gives 65536.
                int V = (int)Z.ContentLength;
                int M = 8192;
                if (V > M)
                {
                    M = ((V > 65536) ? 65536 : V);
                }
                byte[] A = new byte[M];
                System.Text.StringBuilder B = new System.Text.StringBuilder(M);

                // V is reused to hold the number of bytes read; Read returns 0 only at the end of
                // the stream.
                while ((V = U.Read(A, 0, A.Length)) != 0)
                {
                    B.Append(Encoding.UTF8.GetString(A, 0, V));
                }
                Z.Close();
                return B.ToString();
            }
        }

    }
}
