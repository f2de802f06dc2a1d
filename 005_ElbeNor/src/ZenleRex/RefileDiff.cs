using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex
{
    /// <summary>
    /// Builds an HTML table of line values that differ between the freshly generated filing data
    /// and the previous filing, and records survey codes and pension split from the changed lines.
    /// </summary>
    public class RefileDiff
    {
        /// <summary>
        /// This map is used to find the associated tab names based on the netfile form id.
        /// </summary>
        private static Dictionary<int, string> NetfileMap = new Dictionary<int, string>();

        /// <summary>
        /// This map translates the TabTypeName, which mostly duplicates the FormID, to a more 
        /// user friendly name
        /// </summary>
        private static Dictionary<string, string> TabMap = new Dictionary<string, string>();

        /// <summary>
        /// html message header to display the changes
        /// </summary>
        public static string HTMLmessageHeader = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=ISO-8859-1\" /><title>Untitled Document</title>"
        + "<style type=\"text/css\"><!--"
        + ".style1 {font-size: 14px;font-weight: bold;color: #FFFFFF;font-family: Verdana, Arial, Helvetica, sans-serif;}"
        + ".style2 {font-size: 10px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}"
        + ".style3 {font-size: 14px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}"
        + ".style4 {font-size: 16px;font-weight: bold;color: #FF0000;font-family: Verdana, Arial, Helvetica, sans-serif;}"
        + ".style5 {font-size: 12px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}"
        + "--></style></head><body><p class=\"style2\">";

        public static string HTMLmessageTail = "</p></body></html>";

        private ZenleRex.TaxEngine.TaxEngineManager engMgr = null;
        public string LastConfirmation = "";
        public string LastFileDate = "";
        public string DiffHTMLContent = "";

        private ZenleRex.TaxEngine.NetfileEfileHandlerInterface _NetfileEfileHandler = null;

        private int lastFLid;
        private int[] _surveyCodes = new int[5];
        private bool _hasPensionSplit = false;


        public int[] SurveyCodes { get { return _surveyCodes; } }
        public bool HasPensionSplit { get { return _hasPensionSplit; } }
        /// <summary>
        /// _currentTabSeq is consumed by GetTabName to record the tab seqn number.
        /// In the face of two tabs representing the same form (multiple copies),
        /// only one will be detected, but without an index. GetTabName uses the actual TB array
        /// to look for a tab with the same name and then adds the index to the tab name.
        ///
        /// e.g. T5008[3], FSST2[4], etc.
        /// </summary>
        private int _currentTabSeq = 0;

        private string _currentTabName;

        public RefileDiff()
        {
            // All the work, including regenerating the filing data and building the HTML, runs in
            // the constructor, so creating an instance has those side effects.
            InitMaps();
        }


        private void InitMaps()
        {
            // The maps are static and filled only once, so their names keep the language in force
            // at the first construction even if the language changes later.
            bool isEnglish = TaxApplication.taxFormLanguage == TaxFormLanguage.English;

            // Initialize NetfileMap for netfile forms and the associated form name.

            if (NetfileMap.Keys.Count == 0)
            {
                NetfileMap.Add(308, isEnglish ? "Schedule 1" : "Annexe 1");
                NetfileMap.Add(310, isEnglish ? "Schedule 1" : "Annexe 1");
                NetfileMap.Add(312, isEnglish ? "Schedule 1" : "Annexe 1");
                NetfileMap.Add(371, isEnglish ? "Schedule 8" : "Annexe 8");
                NetfileMap.Add(373, isEnglish ? "Schedule 8" : "Annexe 8");
                NetfileMap.Add(399, isEnglish ? "Schedule 8" : "Annexe 8");
            }

            // Initialize tab names that may need to be translated into a more friendly name.

            if (TabMap.Keys.Count == 0)
            {
                TabMap.Add("UserIncome", "T1 Page 2");
                TabMap.Add("UserNetIncome", "T1 Page 3");
                TabMap.Add("UserTaxableIncome", "T1 Page 3");
                TabMap.Add("UserTaxResult", "T1 Page 4");
                TabMap.Add("UserFederalTax", isEnglish ? "Schedule 1" : "Annexe 1");
                TabMap.Add("UserNetFederalTax", isEnglish ? "Schedule 1" : "Annexe 1");
                TabMap.Add("UserSchedule3", isEnglish ? "Schedule 3" : "Annexe 3");
                TabMap.Add("UserCapitalGain", isEnglish ? "Schedule 3" : "Annexe 3");
                TabMap.Add("UserSchedule7", isEnglish ? "Schedule 7" : "Annexe 7");
                TabMap.Add("UserSchedule9", isEnglish ? "Schedule 9" : "Annexe 9");
                TabMap.Add("FS10", isEnglish ? "Schedule 10" : "Annexe 10");
                TabMap.Add("FS5", isEnglish ? "Schedule 5" : "Annexe 5");
                TabMap.Add("FS6", isEnglish ? "Schedule 6" : "Annexe 6");
                TabMap.Add("UserT778", "T778");
                TabMap.Add("FS13", isEnglish ? "Schedule 13" : "Annexe 13");
                TabMap.Add("UserSchedule11", isEnglish ? "Schedule 11" : "Annexe 11");
                TabMap.Add("UserSchedule2", isEnglish ? "Schedule 2" : "Annexe 2");
                TabMap.Add("PS11", isEnglish ? "Provincial schedule 11" : "Annexe 11 provincial");
                TabMap.Add("PS2", isEnglish ? "Provincial schedule 2" : "Annexe 2 provincial");
            }

            engMgr = TaxApplication.CurrentEngineManager;
            _NetfileEfileHandler = engMgr.NetfileEfileHandler;
            // The sequence number of the last filing selects which cached filing rows count as the
            // previous copy.
            lastFLid = engMgr.GetInt("SequenceNumb", "Fillings");
            LastConfirmation = engMgr.GetString("UserInfo", "Confirmation");
            LastFileDate = engMgr.GetString("UserInfo", "FileTmDt");

            // Notifications stay off while the filing data is rebuilt and are switched back on
            // before the diff is built; an exception from the handler calls would leave them off.
            engMgr.DisableNotification = true;
            _NetfileEfileHandler.ProcessNetfileOnlyLines();

            // Generate netfile table - no multithreading.
            _NetfileEfileHandler.GenNetFile((string)null, (NetfileProgress)null);

            // Post process netfile to generate survery code and total amount values.
            _NetfileEfileHandler.PostProcessNetfile();
            engMgr.DisableNotification = false;
            // DumpHistory must run after PostProcessNetfile, because it reads the regenerated
            // FilingsValues table.
            DiffHTMLContent = HTMLmessageHeader + DumpHistory() + HTMLmessageTail;
        }

        /// <summary>
        /// A file diff comparison is done with every tab line value of the current tax file. 
        /// Each tab line value has a form id associated with it. The form id is then used
        /// to obtain the user friendly tab name that should be displayed. If the tab is a
        /// netfile form then we need to use the NetfileMap to translate it into a more 
        /// user friendly name as well. In the end, we either return a translated form id/tab 
        /// name or the original tab name if there is no translation.
        /// </summary>
        /// <param name="tid">source form id (tab id)</param>
        /// <param name="fid">form id (netfile form id)</param>
        private string GetTabName(int tid, int fid)
        {
            // Records the tab sequence for the current lookup even when no filings tab row
            // matches.
            _currentTabSeq = tid;    // see private property for explanation

            string section = "";
            int index = -1;

            // The loop does not stop at the first match, so if several rows share the sequence
            // number the last one wins; with no match the section stays empty.
            foreach (DataRow row in _NetfileEfileHandler.FilingsTab.Rows)
            {
                FilingsTabRow tabrow = row as FilingsTabRow;
                if (tabrow.Seq == tid)
                {
                    section = tabrow.Tname;
                    index = tabrow.Idx;
                }
            }

            // Provincial forms are named by prefixing the province symbol, e.g. "ON" gives
            // "ON428"; these bypass the index suffix.
            if (section.Equals("P428"))
            {
                section = engMgr.ProvSymbol + "428";
                _currentTabName = section;
                return section;
            }
            else if (section.Equals("P479"))
            {
                section = engMgr.ProvSymbol + "479";
                _currentTabName = section;
                return section;
            }

            // Try to translate the form based on the id.
            if (section.Equals("NETFILE"))
            {
                if (NetfileMap.ContainsKey(fid))
                    section = NetfileMap[fid];
                else
                {
                    // Netfile lines with no mapping are grouped under a generic label rather than
                    // dropped.
                    section = TaxApplication.taxFormLanguage == TaxFormLanguage.English ? "OTHER" : "AUTRE";
                }
            }
            else
            {
                if (TabMap.ContainsKey(section))
                {
                    section = TabMap[section];

                    // An index of -1 means a single-instance form, so no suffix is added;
                    // otherwise e.g. index 3 gives "T5008[3]".
                    if (index == -1) // take index into account because can be multi occurrence/instance form
                    { }
                    else
                        section = section + "[" + index + "]";    // index start with 1
                }
            }

            // An unmapped, non-netfile section is returned as is, possibly empty, and the callers
            // skip empty names.
            _currentTabName = section;
            return _currentTabName;
        }

        /// <summary>
        /// Find the FilingsValuesRow based on the tabid and flid.
        /// We select the first filing values row that matches the lastFLid as the 
        /// sequence number. This record can be null.
        /// </summary>
        /// <param name="inRow">The row where tid and fn belong to.</param>
        /// <param name="inValuesTab">The filing values table to find a row in.</param>
        /// <param name="FLid">lastFLid</param>
        private FilingsValuesRow FindValue(FilingsValuesRow inRow, FilingsValuesDataTable inValuesTab, int FLid)
        {
            foreach (FilingsValuesRow rr in inValuesTab.Rows)
            {
                FilingsValuesRow outRow = rr as FilingsValuesRow;
                // Rows from other filings are ignored so that only the last filed copy is
                // compared.
                if (FLid == outRow.Flid && inRow.Tid == outRow.Tid && inRow.Fn == outRow.Fn)

                    return outRow;
            }

            return null;
        }

        /// <summary>
        /// Select the FilingsValuesRow specified by the given tab id and the line number.
        /// </summary>
        private FilingsValuesRow FindValue(FilingsValuesRow inRow, FilingsValuesDataTable inValuesTab)
        {
            foreach (FilingsValuesRow rr in inValuesTab.Rows)
            {
                FilingsValuesRow outRow = rr as FilingsValuesRow;
                // No filing id check here, because the current generation table is searched; the
                // first match on tab and line wins.
                if (inRow.Tid == outRow.Tid && inRow.Fn == outRow.Fn)
                    return outRow;
            }

            return null;
        }


        /// <summary>
        /// Check if two doubles are basically equal to each other, within a tolerance +/- 0.001.
        /// </summary>
        private bool IsEqual(double val1, double val2)
        {
            const double tolerance = 0.001;

            // Both bounds are strict, so values exactly 0.001 apart count as different.
            return (val1 > (val2 - tolerance)) && (val1 < (val2 + tolerance));
        }

        /// <summary>
        /// Create the diff display string in html format.
        /// </summary>
        private string DumpHistory()
        {
            bool isEnglish = TaxApplication.taxFormLanguage == TaxFormLanguage.English;

            TaxEngineManager engMgr = TaxApplication.CurrentEngineManager;
            string HdrStr = "<table width=\"100%\"><tr><td width=\"5%\" bgcolor=\"#B0D8FF\">&nbsp;</td><td width=\"28%\">{0}</td><td width=\"5%\" bgcolor=\"#FFFF93\">&nbsp;</td><td width=\"28%\">{1}</td><td width=\"5%\" bgcolor=\"#FF8282\">&nbsp;</td><td width=\"29%\">{2}</td></tr></table>";

            HdrStr = isEnglish ? string.Format(HdrStr, "Modified", "Added", "Removed") : string.Format(HdrStr, "Modifié", "Ajoutée", "Supprimé");
            string _diffstr = "<table border=\"1\" cellpadding=\"2\" cellspacing=\"2\">";
            _diffstr += "<colgroup><col span=\"1\" style=\"width: 30%;\"></colgroup>";
            _diffstr += String.Format("<thead><tr><td colspan=\"5\"><span class=\"style3\">{0}</span></td></tr></thead>", isEnglish ? "Review the changes and press OK to continue." : "Examinez les modifications et appuyez sur OK pour continuer.");
            _diffstr = _diffstr + "<tr><td colspan=\"5\">" + HdrStr + "</td></tr>";
            if (isEnglish)
                _diffstr = _diffstr + "<tr><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Source</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Line number</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Previous value</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">New value</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Difference</span></th></tr>";
            else
                _diffstr = _diffstr + "<tr><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Source</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Numéro de ligne</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Valeur précédente</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Nouvelle valeur</span></th><th bgcolor=\"#005984\" scope=\"col\"><span class=\"style1\">Différence</span></th></tr>";

            string rowstrNew = "<tr><td bgcolor=\"#FFFF93\">{0}</td><td bgcolor=\"#FFFF93\">{1}</td><td bgcolor=\"#FFFF93\">{2}</td><td bgcolor=\"#FFFF93\">{3}</td><td bgcolor=\"#FFFF93\">{4}</td></tr>";
            string rowstrOld = "<tr><td bgcolor=\"#FF8282\">{0}</td><td bgcolor=\"#FF8282\">{1}</td><td bgcolor=\"#FF8282\">{2}</td><td bgcolor=\"#FF8282\">{3}</td><td bgcolor=\"#FF8282\">{4}</td></tr>";
            string rowstrMod = "<tr><td bgcolor=\"#B0D8FF\">{0}</td><td bgcolor=\"#B0D8FF\">{1}</td><td bgcolor=\"#B0D8FF\">{2}</td><td bgcolor=\"#B0D8FF\">{3}</td><td bgcolor=\"#B0D8FF\">{4}</td></tr>";

            FilingsValuesDataTable tab = _NetfileEfileHandler.FilingsValues;

            // Keyed by line number so the table comes out sorted by line; a second entry with the
            // same line number throws in Add and is dropped by the catch below.
            var SortDic = new SortedDictionary<int, string>();
            foreach (DataRow row in tab.Rows)
            {
                try
                {
                    FilingsValuesRow frow = row as FilingsValuesRow;
                    string tabname = "";

                    // find the previously filed row that matches the Tid & Fn
                    FilingsValuesRow fvrow = FindValue(frow, engMgr.DataCache.FilingsValues, lastFLid);
                    if (fvrow == null)
                    {
                        // A line with no previous counterpart is shown as added, with the previous
                        // value shown as zero.
                        tabname = GetTabName(frow.Tid, frow.Fn);

                        if (tabname.Length != 0)
                        {
                            const string defvalue = "0.0";

                            SortDic.Add(frow.Fn, string.Format(rowstrNew, tabname, frow.Fn, defvalue, UtilityCtrl.AmountToString(frow.Tv), 
                                UtilityCtrl.AmountToString(frow.Tv)));
                        }
                    }
                    else
                    {
                        // Unchanged values within the tolerance produce no row, and only differing
                        // lines get a tab name lookup.
                        if (!IsEqual(frow.Tv, fvrow.Tv))
                        {
                            tabname = GetTabName(frow.Tid, frow.Fn);
                            if (tabname.Length != 0)
                            {
                               // Difference is new minus previous, e.g. 150.00 against 100.00
                               // shows 50.00.
                               SortDic.Add(frow.Fn, string.Format(rowstrMod, tabname, frow.Fn, UtilityCtrl.AmountToString(fvrow.Tv), UtilityCtrl.AmountToString(frow.Tv),
                                   UtilityCtrl.AmountToString(frow.Tv - fvrow.Tv)));
                            }
                        }
                    }

                }
                catch (System.Exception)
                {

                }
            }


            // get netfile lines not present in current netfile generation

            foreach (FilingsValuesRow frow in engMgr.DataCache.FilingsValues.Rows)
            {
                try
                {
                    string tabname = "";
                    // Only rows of the last filing are checked for removal; older filings in the
                    // cache are skipped.
                    if (lastFLid != frow.Flid)
                        continue;

                    // A previous line absent from the current generation is shown as removed, with
                    // the new value shown as zero.
                    FilingsValuesRow fvrow = FindValue(frow, tab);
                    if (fvrow == null)
                    {
                        tabname = GetTabName(frow.Tid, frow.Fn);
                        if (tabname.Length != 0)
                            SortDic.Add(frow.Fn, string.Format(rowstrOld, tabname, frow.Fn, UtilityCtrl.AmountToString(frow.Tv), "0.0", UtilityCtrl.AmountToString(frow.Tv)));
                    }
                }

                catch (System.Exception)
                {

                }
            }


            // Survey codes and the pension split flag are only computed when there are
            // differences; with no differences the earlier values remain.
            if (SortDic.Keys.Count != 0)
            {
                _surveyCodes[0] = 0;
                _surveyCodes[1] = 0;
                _surveyCodes[2] = 0;
                _surveyCodes[3] = 0;
                _surveyCodes[4] = 0;

                // Each code slot holds its own fixed value when any of its lines changed, and zero
                // otherwise.
                foreach (var row in SortDic)
                {
                    try
                    {
                        _diffstr += row.Value;
                        switch (row.Key)
                        {
                            // identify NR4 survey code
                            case 245:
                                _surveyCodes[0] = 1;
                                break;

                            // identify NR5 survey code
                            case 208:
                                _surveyCodes[1] = 2;
                                break;

                            // identify OPTN (personal) survey code
                            case 129:
                                _surveyCodes[2] = 3;
                                break;

                            // identify OPTN (business) survey code
                            case 316:
                            case 318:
                                _surveyCodes[3] = 4;
                                break;

                            // identify OPTC survey code
                            case 330:
                            case 331:
                                _surveyCodes[4] = 5;
                                break;

                            // a pension split was detected 
                            // this will be used to decide whether to include the T1032 form
                            case 116:
                            case 210:
                                _hasPensionSplit = true;
                                break;

                            default:
                                break;
                        }


                    }
                                    catch (System.Exception)
                                    {
                                    }
                }
                                // The table is closed only in the branch that opened rows; the
                                // no-change path returns a plain paragraph instead.
                                _diffstr += "</table>";


                return _diffstr;
            }
            else
            {
                return isEnglish ? "<p>There doesn't seem to be any changes that can be refiled. Press OK to refile the return or Cancel to stop the refile.</p>" :
                                "<p>Il ne semble pas y avoir de changements qui peuvent être retransmis. Appuyez sur OK pour continuer ou sur Annuler pour arrêter la retransmission.</p>";
            }

        }
    }
}
