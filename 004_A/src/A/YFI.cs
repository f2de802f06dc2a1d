using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The program's context: the engine's registry of open returns (TaxApplication), its language
    /// and its events, under the names 004_A gives them.
    /// </summary>
    public static partial class YFI
    {
        public static TaxEngineManager NV { get { return TaxApplication.CurrentEngineManager; } }
        public static TaxEngineManager MV(int id) { return TaxApplication.EngineForId(id); }
        public static TaxEngineManager DV(int sin) { return TaxApplication.Engine(sin); }
        public static int TV(int sin) { return TaxApplication.Activate(sin); }
        public static TaxEngineManager BV(bool activate) { return TaxApplication.NewReturn(activate); }
        public static void XV(int id) { TaxApplication.RemoveReturnById(id); }
        public static int RV(DbDriverInterface file, UserId taxpayer) { return TaxApplication.Load(file, taxpayer); }
        public static void JV(TaxEngineManager engine) { TaxApplication.InitListOfdependants(engine); }
        public static TaxFormLanguage B { get { return TaxApplication.taxFormLanguage; } set { TaxApplication.taxFormLanguage = value; } }
        public static StringCollection UV { get { return TaxApplication.RecentReturns; } }
        public static bool NP { get { return TaxApplication.IsProductVersionNetfile; } }

        /// <summary>
        /// The province processor of a loaded return, chosen and set up as the main window's ZB
        /// does it for a page it builds.
        /// </summary>
        public static TaxProcessor AV(TaxEngineManager taxReturn, int returnId)
        {
            string pageType = taxReturn.JU(returnId, OJ.V(8146), OJ.V(58629)).ToString();
            taxReturn.UZ = true;
            TaxProcessor page = null;
            if (pageType == OJ.V(58646))
                page = new OntarioTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58661))
                page = new AlbertaTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58676) || pageType == OJ.V(58709))
                page = new BCTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58750) || pageType == OJ.V(58801))
                page = new NewfoundlandTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58848) || pageType == OJ.V(58889))
                page = new PEITaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58932) || pageType == OJ.V(58955))
                page = new NovascotiaTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(58986) || pageType == OJ.V(59013))
                page = new NewBrunswickTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(59048))
                page = new QuebecTaxProcessor(taxReturn, returnId, false);
            else if (pageType == OJ.V(59061))
                page = new ManitobaTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(59078))
                page = new SaskatchewanTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(59103) || pageType == OJ.V(59146))
                page = new NWTTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(59197))
                page = new YukonTaxProcessor(taxReturn, returnId);
            else if (pageType == OJ.V(59208))
                page = new NunavutTaxProcessor(taxReturn, returnId);
            JV(taxReturn);
            taxReturn.JZ(OJ.V(40497));
            taxReturn.FZ();
            taxReturn.JZ(OJ.V(41602));
            taxReturn.UZ = false;
            return page;
        }

        public static event TaxApplication.ProcessErrorEventHandler A
        {
            add { TaxApplication.ProcessError += value; }
            remove { TaxApplication.ProcessError -= value; }
        }

        /// <summary>Raised when the return linked to the current one has been recalculated with it.</summary>
        public static event TaxApplication.ProcessRefreshLinkedReturnsEndHandler Q
        {
            add { TaxApplication.RefreshLinkedReturnsEnd += value; }
            remove { TaxApplication.RefreshLinkedReturnsEnd -= value; }
        }

        public static event TaxApplication.ProcessChangeFormEventHandler K
        {
            add { TaxApplication.ProcessChangeForm += value; }
            remove { TaxApplication.ProcessChangeForm -= value; }
        }
    }
}
