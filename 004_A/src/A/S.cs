using System.Collections;
using ZenleRex.Forms;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The condensed print pages of a return (the forms' condensed-forms manager): the form catalogs
    /// and the slip lists add their parts, IV adds the additional information, SV gives the pages
    /// built, each ready to be drawn (EQY).
    /// </summary>
    public class S : ZenleRexDynamicFormMgr
    {
        public S(TaxEngineManager taxFile) : base(taxFile)
        {
        }

        public void IV()
        {
            GenerateAdditionalPrintInfo();
        }

        public ArrayList SV
        {
            get
            {
                ArrayList pages = new ArrayList();
                foreach (TaxComponentCollection page in FormList)
                    pages.Add(EQY.From(page));
                return pages;
            }
        }
    }
}
