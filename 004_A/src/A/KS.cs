using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// Opens a return file for the main window (005's TaxReturnsMgr.OpenFile): O the return's id,
    /// V its page, P the file and Z the files open are the window's, given before and read back
    /// after C.
    /// </summary>
    public class KS
    {
        private readonly ITaxReturnsMgr main;
        public int O;
        public TaxProcessor V;
        public string P;
        public StringCollection Z;

        public KS(ITaxReturnsMgr main) { this.main = main; }

        /// <summary>The details of an error opening a file: its message and the runtime version.</summary>
        public static string M(Exception error)
        {
            return error.Message + Environment.NewLine + Environment.Version;
        }

        /// <summary>
        /// Opens the file and the spouse return linked in it, and shows them. False when the file
        /// is missing, already open, refused or cannot be read; errors are reported, not thrown.
        /// </summary>
        public bool C(string fileName)
        {
            if (!File.Exists(fileName))
            {
                main.ReportError(TaxEngineNLS.C(MSGID.ND, fileName), TaxEngineNLS.C(MSGID.ND, fileName), TaxEngineSeverity.Error);
                return false;
            }
            if (Z == null) Z = new StringCollection();
            if (Z.Contains(fileName)) return false;
            main.SetCursor(true);
            try
            {
                string password = "";
                SQLiteDbDriver file = new SQLiteDbDriver(fileName);
                try
                {
                    file.VP();
                    SchemaVersion.VersionCheck(file, ProductVersionType.Any);
                }
                catch (Exception error)
                {
                    if (error.Message != "PASSWORD") throw;
                    string message = "";
                    while (true)
                    {
                        int choice;
                        password = main.GetPassword(message, "", out choice);
                        if (choice == 0) return false;
                        try
                        {
                            file = new SQLiteDbDriver(fileName, password);
                            file.VP();
                            break;
                        }
                        catch (Exception retry)
                        {
                            message = retry.Message;
                        }
                    }
                }
                List<UserId> taxpayers = file.UP(null);
                if (taxpayers.Count == 0) throw new InvalidDataException(fileName);
                if (main.TaxFileExplorer != null && main.TaxFileExplorer.A(taxpayers[0].L))
                {
                    YFI.NV.EY(TaxEngineSeverity.Error, MSGID.Return_SINAlreadyUsed);
                    file.ZP();
                    return false;
                }
                O = YFI.RV(file, taxpayers[0]);
                YFI.TV(taxpayers[0].L);
                TaxEngineManager taxReturn = YFI.NV;
                taxReturn.EI = password;
                // A linked return's spouse is in the same file; without it the link is dropped.
                if (taxReturn.RU(OJ.V(8146), OJ.V(48712)).Equals(OJ.V(14625)))
                {
                    int spouseSin = Convert.ToInt32(taxReturn.JU(OJ.V(8146), OJ.V(48737)));
                    UserId spouse = taxpayers.Find(entry => entry.L == spouseSin);
                    if (spouse != null)
                    {
                        TaxEngineManager spouseReturn = YFI.MV(YFI.RV(file, spouse));
                        spouseReturn.EI = password;
                        spouseReturn.PI(taxReturn.RP);
                        taxReturn.PI(spouse.L);
                    }
                    else
                    {
                        taxReturn.WV = false;
                        taxReturn.QZ(OJ.V(8146), OJ.V(48712), OJ.V(48756));
                    }
                }
                int sin = taxReturn.RP;
                if (main.TaxFileExplorer != null && (main.TaxFileExplorer.A(sin) || taxReturn.WV && main.TaxFileExplorer.A(taxReturn.OI.RP)))
                {
                    taxReturn.EY(TaxEngineSeverity.Error, MSGID.Return_SINAlreadyUsed);
                    if (taxReturn.WV) taxReturn.OI.WI();
                    taxReturn.WI();
                    return false;
                }
                main.CreateReturnUI();
                MS returns = main.TaxFileExplorer;
                string name = taxReturn.JU(OJ.V(8146), OJ.V(8163)) + OJ.V(8182) + taxReturn.JU(OJ.V(8146), OJ.V(8185));
                taxReturn.OV(fileName);
                if (taxReturn.WV)
                {
                    TaxEngineManager spouseReturn = taxReturn.OI;
                    taxReturn.PZ(spouseReturn.RP);
                    TaxProcessor spousePage = YFI.AV(spouseReturn, spouseReturn.AP);
                    returns.W(spouseReturn.JU(OJ.V(8146), OJ.V(8163)) + OJ.V(8182) + spouseReturn.JU(OJ.V(8146), OJ.V(8185)), spouseReturn.RP, spousePage);
                }
                O = taxReturn.PZ(sin);
                V = YFI.AV(taxReturn, O);
                if (taxReturn.WV)
                    returns.Q(taxReturn.VV, name, sin, V);
                else
                    returns.W(name, sin, V);
                main.ReturnSelected(sin, V);
                main.ReturnLoaded(false);
                P = fileName;
                Z.Add(fileName);
                main.InitT183();
                return true;
            }
            catch (Exception error)
            {
                main.ReportError(TaxEngineNLS.C(MSGID.NN, M(error)), TaxEngineNLS.C(MSGID.NN, M(error)), TaxEngineSeverity.Error);
                return false;
            }
            finally
            {
                main.SetCursor(false);
            }
        }
    }
}
