/*
 * Opens, creates and backs up tax return files and picks a province-specific tax processor for
 * each loaded return. It also adapts an AppKit tab view to the forms tab-page interface.
 * TaxReturnsMgr sends all user-facing effects (errors, cursor, title, password prompts, return
 * explorer) through the ITaxReturnsMgr it is given. It works on whichever engine
 * TaxApplication.CurrentEngineManager returns at each access, so activating a return changes what
 * later taxEngine reads and writes refer to. OpenFile validates and opens the database, loads the
 * primary and any linked spouse return, builds a processor for each, registers them in the
 * explorer and ends with a backup copy, while NewReturn does the same set-up for data already
 * entered. FormTabPages keeps each page object in the Tag of an ST_NSTabViewItem, finds pages by
 * name through that tag, and mirrors each added page into the forms explorer as a federal or
 * provincial form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using AppKit;

namespace ZenleRex
{
    /// <summary>
    /// Holds the file, id and processor of the return being worked on, and performs opening,
    /// new-return set-up and backup through the host callbacks.
    /// </summary>
    public class TaxReturnsMgr
    {
        /// <summary>
        /// Set by OpenFile from the Load and Activate results; CreateTaxProcessorForCurrentId
        /// builds its processor from whatever value is here.
        /// </summary>
        public int CurrentReturnId;
        /// <summary>
        /// Path of the open return file, assigned by OpenFile only after loading succeeds;
        /// CreateBackup does nothing while it is null or empty.
        /// </summary>
        public string FileName;
        /// <summary>
        /// Processor of the return built most recently; after a linked OpenFile or NewReturn it
        /// ends on the primary return, because the spouse's processor is built first and then
        /// replaced.
        /// </summary>
        public TaxEngine.TaxProcessor taxProcessor;
        /// <summary>
        /// Paths opened successfully through this manager, created on the first OpenFile call. A
        /// path already in the list makes OpenFile return false without any message; the comparison
        /// is exact and case-sensitive.
        /// </summary>
        public System.Collections.Specialized.StringCollection LoadedFiles;

        /// <summary>
        /// Host callbacks for reporting, cursor, title, password prompt and the return explorer;
        /// used without null checks, so the constructor argument must not be null.
        /// </summary>
        ITaxReturnsMgr ReturnMgrInt;

        public TaxReturnsMgr(ITaxReturnsMgr retMgrInt)
        {
            ReturnMgrInt = retMgrInt;
        }

        /// <summary>
        /// Re-read on every access instead of cached, so it always refers to the engine
        /// TaxApplication.CurrentEngineManager returns at that moment.
        /// </summary>
        TaxEngine.TaxEngineManager taxEngine { get { return TaxEngine.TaxApplication.CurrentEngineManager; } }

        /// <summary>
        /// Copies the return file to FileName + ".backup", replacing an older backup. With
        /// testLoad, the database is first opened and closed so that a file which cannot be opened
        /// is reported and no backup is written. Without testLoad, any failure is swallowed
        /// silently; OpenFile calls it that way.
        /// </summary>
        void CreateBackup(bool testLoad)
        {
            if (FileName == null || FileName.Length == 0)
                return;

            try
            {
                if (testLoad)
                {
                    // A null or empty engine password selects the constructor without a password;
                    // any other password is passed to the driver.
                    var db = taxEngine.Password != null && taxEngine.Password.Length > 0 ? new TaxEngine.SQLiteDbDriver(FileName, taxEngine.Password) : new TaxEngine.SQLiteDbDriver(FileName);
                    db.Open();
                    db.Close();
                    db = null;
                    // Drops the driver reference and forces a collection before the copy below.
                    GC.Collect();
                }

                // For example, a return at taxes.16t is backed up as taxes.16t.backup in the same
                // folder.
                string backupFileName = FileName + ".backup";
                // File.Copy without the overwrite flag throws when the target exists, so an older
                // backup is deleted first.
                if (System.IO.File.Exists(backupFileName))
                    System.IO.File.Delete(backupFileName);

                System.IO.File.Copy(FileName, backupFileName);
            }
            catch (Exception ex)
            {
                // Only the test-load path reports a failure; with testLoad false a failed delete
                // or copy leaves no trace.
                if (testLoad)
                {
                    ReturnMgrInt.ReportError("Unable to properly save the return. Please use Save as to try save to a new file name and location. Error details: " + ex.Message,
                        "Unable to properly save the return. Please use Save as to try save to a new file name and location. Error details: " + ex.Message,
                        TaxEngine.TaxEngineSeverity.Error);
                }
            }
        }

        /// <summary>
        /// Builds the processor for CurrentReturnId into the taxProcessor field and, when one was
        /// built, sets the engine's PrintMappingTable from the processor's GetProvNetFileTable. The
        /// cast expects every processor built here to be a TaxFormProcessor.
        /// </summary>
        void CreateTaxProcessorForCurrentId(bool newRet, bool clearInputFields)
        {
            taxProcessor = CreateTaxProcessorForId(newRet, CurrentReturnId, clearInputFields);
            if (taxProcessor != null)
                taxEngine.PrintMappingTable = (taxProcessor as TaxEngine.TaxFormProcessor).GetProvNetFileTable();
        }

        /// <summary>
        /// Reads the ResDec31 province field of return retId and maps its English or French name to
        /// the matching province processor, then refreshes engine tables while Loading is set.
        /// newRet reaches only the Quebec processor; clearInputFields wipes the input fields of the
        /// new processor. The refreshes go through the current engine.
        /// </summary>
        internal TaxEngine.TaxProcessor CreateTaxProcessorForId(bool newRet, int retId, bool clearInputFields)
        {
            var prov = taxEngine.GetData(retId, "UserInfo", "ResDec31").ToString();
            // Loading stays true through processor construction and all the refreshes below and is
            // cleared just before returning.
            taxEngine.Loading = true;
            TaxEngine.TaxProcessor tp = null;
            // These two checks rewrite French names by prefix or by fragment before the switch, so
            // any text that starts with, or contains, these pieces reaches the English case
            // regardless of the remaining characters.
            if (prov.StartsWith("Nouvelle-"))
                prov = "Nova Scotia";
            if (prov.Contains("le-du-Prince-"))
                prov = "Prince Edward Island";
            // Each case matches the stored text exactly; the English and French names of a
            // province share a case and the same processor.
            switch (prov)
            {
                case "Ontario":
                    tp = new TaxEngine.OntarioTaxProcessor(taxEngine, retId);
                    break;
                case "Alberta":
                    tp = new TaxEngine.AlbertaTaxProcessor(taxEngine, retId);
                    break;
                case "British Columbia":
                case "Colombie-Britannique":
                    tp = new TaxEngine.BCTaxProcessor(taxEngine, retId);
                    break;
                case "Newfoundland and Labrador":
                case "Terre-Neuve-et-Labrador":
                    tp = new TaxEngine.NewfoundlandTaxProcessor(taxEngine, retId);
                    break;
                case "Prince Edward Island":
                case "le-du-Prince-douard":
                    tp = new TaxEngine.PEITaxProcessor(taxEngine, retId);
                    break;
                case "Nova Scotia":
                case "Nouvelle-cosse":
                    tp = new TaxEngine.NovascotiaTaxProcessor(taxEngine, retId);
                    break;
                case "New Brunswick":
                case "Nouveau-Brunswick":
                    tp = new TaxEngine.NewBrunswickTaxProcessor(taxEngine, retId);
                    break;
                case "Qubec":
                    tp = new TaxEngine.QuebecTaxProcessor(taxEngine, retId, newRet);
                    break;
                case "Manitoba":
                    tp = new TaxEngine.ManitobaTaxProcessor(taxEngine, retId);
                    break;
                case "Saskatchewan":
                    tp = new TaxEngine.SaskatchewanTaxProcessor(taxEngine, retId);
                    break;
                case "Northwest Territories":
                case "Territoires du Nord-Ouest":
                    tp = new TaxEngine.NWTTaxProcessor(taxEngine, retId);
                    break;
                case "Yukon":
                    tp = new TaxEngine.YukonTaxProcessor(taxEngine, retId);
                    break;
                case "Nunavut":
                    tp = new TaxEngine.NunavutTaxProcessor(taxEngine, retId);
                    break;
                // Any text beginning with "Qu" and ending with "bec" also selects the Quebec
                // processor, catching spellings the exact case above does not match. Anything else
                // is reported as unsupported in both languages and no processor is created.
                default:
                    if (prov.StartsWith("Qu") && prov.EndsWith("bec"))
                    {
                        tp = new TaxEngine.QuebecTaxProcessor(taxEngine, retId, newRet);
                    }
                    else
                    {
                        ReturnMgrInt.ReportError("Province or territory " + prov + " not supported yet", "Province ou territoire " + prov + " non traiter", TaxEngine.TaxEngineSeverity.Error);
                    }
                    break;
            }

            if (clearInputFields)
                tp.ClearInputFields();

            // Once the processor exists, the dependants list is rebuilt and the income table, the
            // whole return and the NETFILE table are refreshed in that order.
            TaxEngine.TaxApplication.InitListOfdependants(taxEngine);
            
            taxEngine.RefreshTable("UserIncome");
            taxEngine.RefreshReturn();
            taxEngine.RefreshTable("NETFILE");

            // The T4 Line78 refresh runs only when that value is positive; zero or negative skips
            // it.
            if (taxEngine.GetValue("T4", "Line78") > 0.0)
                taxEngine.RefreshTable("T4", "Line78");

            taxEngine.Loading = false;
            return tp;
        }

        /// <summary>
        /// Opens a return database and makes its return, plus a linked spouse return, current,
        /// returning true on success. It returns false without loading when the path does not
        /// exist, is already in LoadedFiles, the password prompt is cancelled, a SIN in the file is
        /// already in the explorer, or the file cannot be read. The duplicate-path and cancel cases
        /// return quietly; every other failure is reported.
        /// </summary>
        public bool OpenFile(string fname)
        {
            if (!System.IO.File.Exists(fname))
            {
                ReturnMgrInt.SetCursor(false);
                ReturnMgrInt.ReportError("Tax file not found: " + fname, "Uncapable de trouver le fichier de tax: " + fname, TaxEngine.TaxEngineSeverity.Error);
                return false;
            }

            // Created lazily so that the duplicate-path check below can always iterate it.
            if (LoadedFiles == null)
                LoadedFiles = new System.Collections.Specialized.StringCollection();

            foreach (string sfn in LoadedFiles)
            {
                if (sfn.Equals(fname))
                    return false;
            }

            // Stays empty unless the password prompt runs; the value that opened the file is
            // stored as the engine password and reused for the spouse engine.
            string pwd = "";
            bool openFile = true;
            try
            {
                ReturnMgrInt.SetCursor(true);

                if (fname != null)
                {
                    try
                    {
                        try
                        {
                            if (openFile)
                            {
                                // True while no driver has opened yet; it decides both whether a
                                // failure may lead to the password prompt and whether a last open
                                // attempt is made after the prompt loop.
                                bool newpm = true;
                                TaxEngine.SQLiteDbDriver pdo = new TaxEngine.SQLiteDbDriver(fname);
                                List<TaxEngine.UserId> uids;
                                string linked;

                                try
                                {
                                    // A successful open clears newpm, so a later failure in the
                                    // version check is rethrown instead of being treated as a
                                    // password request.
                                    pdo.Open();
                                    newpm = false;

                                    // In Enterprise mode without database services the schema
                                    // check tries Any, then EnterprisePre2012, then Standard, and
                                    // only the exception of the last attempt reaches the handler
                                    // below. In every other mode only Any is tried.
                                    if (ReturnMgrInt.Enterprise && !ReturnMgrInt.DBServicesEnabled)
                                    {
                                        try
                                        {
                                            TaxEngine.SchemaVersion.VersionCheck(pdo, TaxEngine.ProductVersionType.Any);
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                TaxEngine.SchemaVersion.VersionCheck(pdo, TaxEngine.ProductVersionType.EnterprisePre2012);
                                            }
                                            catch
                                            {
                                                TaxEngine.SchemaVersion.VersionCheck(pdo, TaxEngine.ProductVersionType.Standard);
                                            }
                                        }
                                    }
                                    else
                                        TaxEngine.SchemaVersion.VersionCheck(pdo, TaxEngine.ProductVersionType.Any);
                                }
                                catch (Exception pdoex)
                                {
                                    bool throwex = false;
                                    // The extension checks come before the password logic, so
                                    // files with these extensions get an explicit format message
                                    // whether the open or the version check failed. The message
                                    // names TAX_YEAR-1 as the year of the file.
                                    if (fname.ToLower().EndsWith(".15t") || fname.ToLower().EndsWith(".15f"))    //ZenleRex file
                                    {
                                        ReturnMgrInt.SetCursor(false);
                                        ReturnMgrInt.ReportError("You cannot open a " + (TaxEngine.TaxEngineManager.TAX_YEAR-1) + " file using the " + TaxEngine.TaxEngineManager.TAX_YEARST + " version. You can import the " + (TaxEngine.TaxEngineManager.TAX_YEAR-1) + " file to " + TaxEngine.TaxEngineManager.TAX_YEARST + " when you create a new return.",
                                            "Vous ne pouvez pas ouvrir un dossier " + (TaxEngine.TaxEngineManager.TAX_YEAR-1) + " avec la version " + TaxEngine.TaxEngineManager.TAX_YEARST + ". Vous pouvez importer le dossier " + (TaxEngine.TaxEngineManager.TAX_YEAR-1) + " quand vous crez une nouvelle dclaration",
                                            TaxEngine.TaxEngineSeverity.Error);
                                        return false;
                                    }
                                    else if (fname.ToLower().EndsWith(".tax"))
                                    {
                                        ReturnMgrInt.ReportError("It appears that you are trying to open a Netfile .TAX file.\nYou can only open a ZenleRex .16t file.\n",
                                                "Il s'avre que vous essayez d'ouvrir un fichier .TAX dIMPTNET.\nVous pouvez seulement ouvrir un dossier .16t de ZenleRex.\n",
                                                TaxEngine.TaxEngineSeverity.Error);
                                        return false;
                                    }

                                    string msg = pdoex.Message;

                                    // Rethrows to the outer handler unless this was the first open
                                    // and it failed with exactly the message PASSWORD; only that
                                    // case leads to the prompt loop.
                                    if (!throwex && (!newpm || msg.Equals("PASSWORD") == false))
                                        throw;

                                    var pwdMsg = "";
                                    var defFileName = "";
                                    // Prompts until an open succeeds (break), the user cancels
                                    // (return false), or an attempt fails with a message other
                                    // than PASSWORD, which ends the loop with newpm still true.
                                    while (msg.Equals("PASSWORD"))
                                    {
                                        msg = "";
                                        try
                                        {
                                            int ik;
                                            // A result of 2 means the suggested file name was
                                            // chosen, so after a failed attempt has offered the
                                            // backup path, that path replaces fname for this and
                                            // every later attempt.
                                            pwd = ReturnMgrInt.GetPassword(pwdMsg, defFileName, out ik);
                                            if (ik == 0)  //user press cancel
                                                return false;
                                            else if (ik == 2) //user select a database name from combo
                                                fname = defFileName;

                                            pdo = new TaxEngine.SQLiteDbDriver(fname, pwd);
                                            pdo.Open();
                                            newpm = false;
                                            break;
                                        }
                                        catch (Exception pdoex2)
                                        {
                                            // After a failed attempt the next prompt carries a
                                            // retry message in the current form language and, if a
                                            // .backup file exists next to fname, offers it as the
                                            // default file name.
                                            msg = pdoex2.Message;
                                            if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.French)
                                                pwdMsg = "Le mot de passe est incorrect ou non valide. Essayez encore ou pressez sur Annuler. Si vous navez pas un mot de passe, alors votre dclaration peut tre endommag.";
                                            else
                                                pwdMsg = "The password is incorrect or invalid. Try again or press Cancel. If you did not set a password, then the return file may be corrupt.";

                                            //Check if a backup exists
                                            string backupFile = fname + ".backup";
                                            if (System.IO.File.Exists(backupFile))
                                            {
                                                if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.French)
                                                    pwdMsg += "Dans ce cas vous pouvez essayer douvrir le fichier de sauvegarde:";
                                                else
                                                    pwdMsg += "If the file is corrupt, then you can try to load the backup file: ";
                                                defFileName = backupFile;
                                            }
                                        }
                                    }
                                }

                                // Reached with newpm true only when the prompt loop ended on a
                                // non-password error; one more open is made with the last
                                // password, the schema check runs on it, and any failure goes to
                                // the outer handler.
                                if (newpm)
                                {
                                    pdo = new TaxEngine.SQLiteDbDriver(fname, pwd);
                                    pdo.Open();
                                    TaxEngine.SchemaVersion.VersionCheck(pdo, TaxEngine.ProductVersionType.Any);
                                }

                                // The first user listed is taken as the primary return; an empty
                                // list is treated as a file that was not saved properly.
                                uids = pdo.ListUsers(null);
                                if (uids.Count == 0)
                                {
                                    throw new Exception(TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.French ? 
                                        "Erreur inattendue lors de la lecture du fichier. Fichier n'a pas ?t? enregistr? correctement."
                                        : "Unexpected error while reading the file. File may not have been saved properly.");
                                }

                                // Refuses a file whose primary SIN is already shown in the
                                // explorer before anything is loaded, closing the driver first.
                                if (ReturnMgrInt.TaxFileExplorer != null && ReturnMgrInt.TaxFileExplorer.SinExists(uids[0].SIN))
                                {
                                    ReturnMgrInt.SetCursor(false);
                                    taxEngine.ReportError(TaxEngine.TaxEngineSeverity.Error, TaxEngine.MSGID.Return_SINAlreadyUsed);
                                    pdo.Close();
                                    return false;
                                }

                                // Loading the primary return and activating it by SIN makes it
                                // current, so the taxEngine reads that follow refer to this
                                // return.
                                CurrentReturnId = TaxEngine.TaxApplication.Load(pdo, uids[0]);
                                TaxEngine.TaxApplication.Activate(uids[0].SIN);
                                taxEngine.Password = pwd;
                                linked = taxEngine.GetString("UserInfo", "LinkedReturn");

                                // A linked return stores the spouse's SIN; the matching user is
                                // looked up in the same file, loaded from the same driver, given
                                // the same password and linked both ways. When no user has that
                                // SIN, the link flag is cleared and loading continues with a
                                // corruption warning.
                                if (linked.Equals("Yes"))
                                {
                                    int spsin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));
                                    TaxEngine.UserId spouse = null;
                                    foreach (TaxEngine.UserId uid in uids)
                                    {
                                        if (uid.SIN == spsin)
                                        {
                                            spouse = uid;
                                            break;
                                        }
                                    }

                                    if (spouse != null)
                                    {
                                        int id = TaxEngine.TaxApplication.Load(pdo, spouse);
                                        TaxEngine.TaxEngineManager eng = TaxEngine.TaxApplication.EngineForId(id);
                                        eng.Password = pwd;

                                        eng.LinkReturns(taxEngine.SIN);
                                        taxEngine.LinkReturns(spouse.SIN);
                                    }
                                    else
                                    {
                                        taxEngine.SetData("UserInfo", "LinkedReturn", "No");
                                        taxEngine.IsLinkedReturns = false;
                                        ReturnMgrInt.ReportError("This return file appear to be corrupt. Not all the data was loaded.",
                                            "This return file appear to be corrupt. Not all the data was loaded",
                                            TaxEngine.TaxEngineSeverity.Error);
                                    }
                                }
                            }

                            // A second duplicate check after loading also covers the spouse SIN;
                            // because the returns are already loaded, it asks the host to select
                            // the existing return and closes the loaded engines, and the database
                            // unless Enterprise with database services, before returning false.
                            int cursin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
                            // -1 means there is no spouse SIN to check or close.
                            int spsin2 = -1;
                            if (taxEngine.IsLinkedReturns)
                                spsin2 = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));

                            if (ReturnMgrInt.TaxFileExplorer != null && (ReturnMgrInt.TaxFileExplorer.SinExists(cursin) || (spsin2 != -1 && ReturnMgrInt.TaxFileExplorer.SinExists(spsin2))))
                            {
                                ReturnMgrInt.SetCursor(false);
                                taxEngine.ReportError(TaxEngine.TaxEngineSeverity.Error, TaxEngine.MSGID.Return_SINAlreadyUsed);
                                ReturnMgrInt.ReturnSelected(cursin, taxProcessor);
                                if (!ReturnMgrInt.Enterprise || !ReturnMgrInt.DBServicesEnabled)
                                    taxEngine.CloseDb();

                                taxEngine.Close();
                                if (spsin2 != -1)
                                {
                                    TaxEngine.TaxEngineManager eng = TaxEngine.TaxApplication.Engine(spsin2);
                                    eng.Close();
                                }
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            ReturnMgrInt.SetCursor(false);
                            // The last four characters are upper-cased, so .tax, .Tax and .TAX all
                            // get the file-type message instead of the generic one.
                            string exts = fname.Substring(fname.Length - 4).ToUpper();
                            if (exts.Equals(".TAX"))
                                ReturnMgrInt.ReportError("It appears that you are trying to open a Netfile .TAX file.\nYou can only open a ZenleRex .16t file.\nVisit www.product-help.example/en/faq.htm to learn more about the difference between .TAX and .16t file types",
                                    "Il s'avre que vous essayez d'ouvrir un fichier .TAX dIMPTNET.\nVous pouvez seulement ouvrir un dossier .16t de ZenleRex.\nVisitez www.product-help.example/fr/faq.htm pour apprendre plus au sujet de la diffrence entre les types de fichier .TAX et .16t.",
                                    TaxEngine.TaxEngineSeverity.Error);
                            else
                            {
                                // A message containing "Could not load" is treated as a broken
                                // installation and gets the reinstall text; other errors show the
                                // raw message, with the runtime version added to the English text
                                // only.
                                if (e.Message.Contains("Could not load"))
                                    ReturnMgrInt.ReportError("Failed to open " + fname + LibMissingError(e),
                                                "Echec d'ouvrir le fichier " + fname + LibMissingError(e),
                                                TaxEngine.TaxEngineSeverity.Error);
                                else
                                    ReturnMgrInt.ReportError("Failed to open " + fname + "; error details: " + e.Message +
                                            "\nFramework version: " + System.Environment.Version.ToString(),
                                            "Echec d'ouvrir le fichier " + fname + "\nD?tails de l'erreur: " + e.Message,
                                            TaxEngine.TaxEngineSeverity.Error);
                            }
                            return false;
                        }
                    }
                    finally
                    {
                        // Restores the normal cursor on every exit from the loading block,
                        // including the early returns inside it.
                        ReturnMgrInt.SetCursor(false);
                    }

                    // Assigned only after loading succeeded, so the backup at the end copies the
                    // file just opened.
                    FileName = fname;

                    ReturnMgrInt.CreateReturnUI();
                    string name = (taxEngine.GetData("UserInfo", "FirstName") as string) + " " + (taxEngine.GetData("UserInfo", "LastName") as string);
                    ReturnMgrInt.SetTitle("ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - " + name + " - " + FileName);
                    taxEngine.AddFileToHistory(FileName);

                    // The primary SIN is captured before any switch, so the primary can be
                    // reactivated after the spouse's processor is built.
                    int sin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
                    // For a linked pair the spouse is activated first and gets its own processor
                    // and explorer entry; the primary is then reactivated and its processor
                    // replaces the field, so taxProcessor ends on the primary.
                    if (taxEngine.IsLinkedReturns)
                    {
                        int spid = taxEngine.SpouseReturnId;
                        string spname = (taxEngine.GetData(spid, "UserInfo", "FirstName") as string) + " " + (taxEngine.GetData(spid, "UserInfo", "LastName") as string);
                        int spsin = Convert.ToInt32(taxEngine.GetData(spid, "UserInfo", "SIN"));

                        CurrentReturnId = taxEngine.Activate(spsin);

                        int idsp = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));                
                        CreateTaxProcessorForCurrentId(false, false);

                        if (ReturnMgrInt.TaxFileExplorer != null)
                            ReturnMgrInt.TaxFileExplorer.AddReturn(spname, spsin, taxProcessor);
                    }

                    CurrentReturnId = taxEngine.Activate(sin);
                    CreateTaxProcessorForCurrentId(false, false);

                    ReturnMgrInt.CreateReturnUI();

                    // A linked primary is joined to the spouse's existing explorer entry;
                    // activating the spouse and then the primary leaves the primary as the current
                    // return.
                    if (taxEngine.IsLinkedReturns)
                    {
                        sin = taxEngine.SIN;
                        if (ReturnMgrInt.TaxFileExplorer != null) 
                            ReturnMgrInt.TaxFileExplorer.LinkReturn(taxEngine.ReturnName, name, sin, taxProcessor);

                        int spsin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));
                        TaxEngine.TaxApplication.Activate(spsin);
                        TaxEngine.TaxApplication.Activate(sin);
                    }
                    else
                    {
                        if (ReturnMgrInt.TaxFileExplorer != null)
                            ReturnMgrInt.TaxFileExplorer.AddReturn(name, sin, taxProcessor);
                    }

                    // false marks an opened file; NewReturn passes true for a new return.
                    ReturnMgrInt.ReturnLoaded(false);

                    // Backs up without a test load, so a failed copy is not reported.
                    CreateBackup(false);
                }

                // Only a successful open records the path; every early false return leaves
                // LoadedFiles unchanged.
                LoadedFiles.Add(fname);

                ReturnMgrInt.InitT183();
                return true;
            }
            finally
            {
                ReturnMgrInt.SetCursor(false);
            }
        }

        /// <summary>
        /// Builds the reinstall text appended after the file name in the open error. The English
        /// text also carries the exception message and runtime version, the French text only the
        /// message, and any language other than English gets the French text.
        /// </summary>
        internal static string LibMissingError(Exception exp)
        {
            return TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.English ? 
                    "\n\nZenleRex is not installed or updated properly. You need to uninstall, download and install it again. You will not lose any saved returns by reinstalling the software.\n\nerror details: " + exp.Message + "\nFramework version: " + System.Environment.Version.ToString() :
                    "\n\nZenleRex n'est pas install? ou mis ? jour correctement. Vous devez d?sinstaller, t?l?charger et l'installer ? nouveau. Vous ne perdrez pas les d?clarations enregistr?s en r?installant le logiciel.\n\nD?tails de l'erreur: " + exp.Message;
        }

        /// <summary>
        /// Sets up processors and explorer entries for a return whose data has already been entered
        /// on the current engine, and does nothing unless a first name, last name and non-zero SIN
        /// are present. For a linked pair the spouse is processed first and its net income is
        /// captured before the primary's credits are decided.
        /// </summary>
        public void NewReturn()
        {
            int sin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
            if (((taxEngine.GetData("UserInfo", "FirstName") as string).Length == 0 || (taxEngine.GetData("UserInfo", "LastName") as string).Length == 0) || sin == 0)
                return;

            try
            {
                ReturnMgrInt.SetCursor(true);
                ReturnMgrInt.CreateReturnUI();

                // Spouse's Line236 net income; stays 0.0 unless a spouse return exists.
                double sptotalIncome = 0.0;
                if (taxEngine.IsLinkedReturns)
                {
                    int spid = taxEngine.SpouseReturnId;

                    // A linked flag without a spouse return id (-1) is resolved by unlinking the
                    // returns.
                    if (spid != -1)
                    {
                        string spname = (taxEngine.GetData(spid, "UserInfo", "FirstName") as string) + " " + (taxEngine.GetData(spid, "UserInfo", "LastName") as string);
                        int spsin = Convert.ToInt32(taxEngine.GetData(spid, "UserInfo", "SIN"));
                        taxEngine.Activate(spsin);

                        // Fills the spouse's SpouseSIN with the primary SIN only while it is still
                        // 0, so an existing value is kept.
                        int _idsp = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));
                        if (_idsp == 0)
                            taxEngine.SetData("UserInfo", "SpouseSIN", sin);

                        // The spouse's processor is built with newRet true, its explorer entry
                        // added and its net income read before its federal credits are claimed.
                        taxProcessor = CreateTaxProcessorForId(true, spid, false);
                        ReturnMgrInt.TaxFileExplorer.AddReturn(spname, spsin, taxProcessor);

                        sptotalIncome = taxEngine.GetValue("UserNetIncome", "Line236");
                        taxProcessor.ClaimCredits(true);
                    }
                    else
                        taxEngine.UnlinkReturns();
                }

                // Switches back to the primary and, for a linked pair, stores the spouse's income
                // on it as SpouceNetIncome before the primary's processor is built.
                taxEngine.Activate(sin);
                if (taxEngine.IsLinkedReturns)
                {
                    taxEngine.SetData("UserInfo", "SpouceNetIncome", sptotalIncome);
                }
               
                CreateTaxProcessorForCurrentId(true, false);
                string name = (taxEngine.GetData("UserInfo", "FirstName") as string) + " " + (taxEngine.GetData("UserInfo", "LastName") as string);

                // The Enterprise title leaves out the return name; the standard title includes it.
                ReturnMgrInt.SetTitle(ReturnMgrInt.Enterprise ? "ZenleRex Enterprise " + TaxEngine.TaxEngineManager.TAX_YEARST + " - " :
                    "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - " + name);

                // A new return has no saved file, so the history entry is removed from the primary
                // and, when linked, from the spouse.
                taxEngine.RemoveFileFromHistory();

                if (taxEngine.IsLinkedReturns)
                {
                    taxEngine.SpouseEngineMgr.RemoveFileFromHistory();
                    ReturnMgrInt.TaxFileExplorer.LinkReturn(taxEngine.ReturnName, name, sin, taxProcessor);
                }
                else
                    ReturnMgrInt.TaxFileExplorer.AddReturn(name, sin, taxProcessor);

                // Provincial credits are claimed here only for a return whose processor does not
                // report it as married.
                if (!(taxProcessor as TaxEngine.TaxFormProcessor).IsMaried)
                    taxProcessor.ClaimProvincialCredits(true);

                ReturnMgrInt.ReturnLoaded(true);
                if (taxEngine.IsLinkedReturns)
                {
                    double tsInc = taxEngine.GetValue("UserNetIncome", "Line236");
                    // Writes the primary's net income into the spouse's record, then claims
                    // federal credits on the primary return only when its net income exceeds the
                    // spouse's. For example, 50000 against 30000 claims them here; 30000 against
                    // 50000 leaves the claims made for the spouse.
                    taxEngine.SetData(taxEngine.SpouseReturnId, "UserInfo", "SpouceNetIncome", tsInc);

                    if (tsInc > sptotalIncome)
                        taxProcessor.ClaimCredits(true);
                }

                // The T4A table is refreshed when Line20 or Line48 is positive across its entries,
                // the T4F table when its Line14 is positive, and T4 Line78 when T4F Line78 is
                // positive.
                if (taxEngine.GetMultiValue("UserT4A", "Line20") > 0.0 || taxEngine.GetMultiValue("UserT4A", "Line48") > 0.0)
                    taxEngine.RefreshTable("UserT4A");

                if (taxEngine.GetValue("UserT4F", "Line14") > 0.0)
                    taxEngine.RefreshTable("UserT4F");

                if (taxEngine.GetValue("UserT4F", "Line78") > 0.0)
                    taxEngine.RefreshTable("T4", "Line78");

                // Both NewReturn and a successful OpenFile end by calling InitT183.
                ReturnMgrInt.InitT183();
            }
            finally
            {
                ReturnMgrInt.SetCursor(false);
            }
        }
    }

    /// <summary>
    /// NSTabViewItem with a Tag slot; FormTabPages stores each page object there and finds pages by
    /// reading it back.
    /// </summary>
    internal class ST_NSTabViewItem : AppKit.NSTabViewItem
    {
        public ST_NSTabViewItem()
            : base()
        {
        }

        public object Tag { get; set; }
    }

    /// <summary>
    /// Tab-page collection backed by an NSTabView; the tab view's items are its only storage, so
    /// Count and both lookups read them live.
    /// </summary>
    internal class FormTabPages : ZenleRex.Forms.TabPageColInterface
    {
        NSTabView _tabCtrl;
        ElbeNor.FormsExplorer _formsExplorer;
        bool _isFedForms;

        /// <summary>
        /// Empties the tab view, removing from the last item to the first so the indexes of items
        /// not yet removed stay valid.
        /// </summary>
        public FormTabPages(AppKit.NSTabView tabCtrl, ElbeNor.FormsExplorer explorer, bool isfed)
        {
            _tabCtrl = tabCtrl;
            _formsExplorer = explorer;
            _isFedForms = isfed;

            if (_tabCtrl.Items != null){
                for (int i = _tabCtrl.Items.Length-1; i >= 0; i--)
                    _tabCtrl.Remove(_tabCtrl.Items[i]);
            }
        }

        /// <summary>
        /// Both overloads only create the page; it appears in the tab view and explorer once passed
        /// to Add.
        /// </summary>
        public ZenleRex.Forms.TabPageInterface CreatePage(string name, ZenleRex.Graphics.TaxFormPage[] tps)
        {
            return new FormTabPage(name, tps);
        }

        public ZenleRex.Forms.TabPageInterface CreatePage(string name, ZenleRex.Graphics.TaxFormPage tfp)
        {
            return new FormTabPage(name, tfp);
        }

        /// <summary>
        /// Accepts only pages whose Control is an ST_NSTabViewItem, returning null otherwise and
        /// adding nothing. The page is stored in the item's Tag, appended to the tab view and
        /// listed in the forms explorer under federal or provincial forms per the constructor flag.
        /// Names are not checked for duplicates, and lookups return the first match.
        /// </summary>
        public ZenleRex.Forms.TabPageInterface Add(ZenleRex.Forms.TabPageInterface value)
        {
            ST_NSTabViewItem nstvi = value.Control as ST_NSTabViewItem;
            if (nstvi == null)
                return null;
            
            nstvi.Tag = value;
            _tabCtrl.Add(nstvi);
            
            if (_isFedForms)
                _formsExplorer.AddFedForm(value.Name, value.Title);
            else
                _formsExplorer.AddProvForm(value.Name, value.Title);

            return value;
        }

        /// <summary>
        /// Scans in tab order and returns the first page whose name equals name exactly, or null
        /// when none does.
        /// </summary>
        public ZenleRex.Forms.TabPageInterface Get(string name)
        {
            foreach (NSTabViewItem nstvi in _tabCtrl.Items)
            {
                ZenleRex.Forms.TabPageInterface tpi = (nstvi as ST_NSTabViewItem).Tag as ZenleRex.Forms.TabPageInterface;
                if (tpi != null && tpi.Name.Equals(name))
                    return tpi;
            }
            return null;
        }

        /// <summary>
        /// Returns the page at that tab index, or null when the index is past the end; with 3 tabs,
        /// index 2 is the last page and index 3 gives null.
        /// </summary>
        public ZenleRex.Forms.TabPageInterface Get(int indx)
        {
            if (indx < _tabCtrl.Items.Length)
                return (_tabCtrl.Items[indx] as ST_NSTabViewItem).Tag as ZenleRex.Forms.TabPageInterface;
            return null;
        }

        public void UpdateLanguage(bool isFrensh)
        {
        }

        /// <summary>
        /// Removes by name, so the first tab with that name goes even if it holds a different page
        /// object; the result is discarded.
        /// </summary>
        public void Remove(ZenleRex.Forms.TabPageInterface value)
        {
            Remove(value.Name);
        }

        /// <summary>
        /// Removes the first tab whose page name matches exactly and returns whether one was found.
        /// </summary>
        public bool Remove(string name)
        {
            NSTabViewItem nstvi=null;
            foreach (NSTabViewItem nstviObj in _tabCtrl.Items)
            {
                ZenleRex.Forms.TabPageInterface tpi = (nstviObj as ST_NSTabViewItem).Tag as ZenleRex.Forms.TabPageInterface;
                if (tpi != null && tpi.Name.Equals(name))
                {
                    nstvi = nstviObj;
                    break;
                }
            }
            if (nstvi!=null)
            {
                _tabCtrl.Remove(nstvi);
                return true;
            }
            return false;
        }

        public int Count
        {
            get { return _tabCtrl.Items.Length; }
        }

        /// <summary>
        /// Selects the first tab whose page name matches; an unknown name leaves the selection
        /// unchanged.
        /// </summary>
        public void ActivateTab(string name)
        {
            NSTabViewItem nstvi = null;
            foreach (NSTabViewItem nstviObj in _tabCtrl.Items)
            {
                ZenleRex.Forms.TabPageInterface tpi = (nstviObj as ST_NSTabViewItem).Tag as ZenleRex.Forms.TabPageInterface;
                if (tpi != null && tpi.Name.Equals(name))
                {
                    nstvi = nstviObj;
                    break;
                }
            }
            if (nstvi != null)
            {
                _tabCtrl.Select(nstvi);
            }
        }
    }
}
