/*
 * Matches the loaded federal and provincial forms to the forms the tax processor says will print.
 * OpenUsedForms adds each unloaded form whose name is in the print list. CloseUnusedForms removes
 * each loaded optional form whose name is not in it. Both methods take the federal list from
 * GetNonCondensedPrintForms and the provincial list from PrintForms. In Quebec they instead take
 * the provincial list from GetPrintForms, clear the engine's exclude list, and scan only the
 * AllForms slots below QC_MAX_PUB_FORMID.
 */
using System;
using ZenleRex.TaxEngine;
using ZenleRex.Forms;

namespace ZenleRex
{
    class CommonUIHandlers
    {
        /// <summary>
        /// Processor handed to the form collections when they build their print lists; it is set
        /// once, by the constructor.
        /// </summary>
        protected TaxProcessor taxProcessor = null;

        public CommonUIHandlers(TaxProcessor proc)
        {
            this.taxProcessor = proc;
        }

        /// <summary>
        /// For each print-list name, the inner loop adds at most one form: the first unloaded,
        /// non-null slot with that name, then it breaks. Forms that are already loaded are skipped,
        /// so this method never adds a loaded form again.
        /// </summary>
        public void OpenUsedForms(ZenleRexForms federalForms, ZenleRexForms provincialForms)
        {
            ZenleRexForm[] _forms;
            System.Collections.Specialized.StringCollection printForms = new System.Collections.Specialized.StringCollection();
            _forms = federalForms.AllForms;
            printForms = federalForms.GetNonCondensedPrintForms(taxProcessor);
            foreach (String form in printForms)
                foreach (ZenleRexForm jj in _forms)
                    if (jj != null)
                        if (jj.loaded == false)
                            if (jj.name.Equals(form))
                                { federalForms.AddForm(form); break; }

            // deal specifically with Foreign Form
            String fg = TaxApplication.CurrentEngineManager.GetData("UserIncome", "ForeignProperty").ToString();
            // FT1135 is added whenever the foreign property answer is ForeignPropYes, regardless
            // of the print list or whether it is already loaded.
            if (fg.Equals("ForeignPropYes"))
                federalForms.AddForm("FT1135");

            // work with the provincial printform side
            _forms = provincialForms.AllForms;
            printForms = provincialForms.PrintForms;
            int maxForm = _forms.Length;
            if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals("QC"))
            {
                printForms = provincialForms.GetPrintForms(taxProcessor);
                TaxApplication.CurrentEngineManager.ClearExcludeList();
                // In Quebec only indices 0 to QC_MAX_PUB_FORMID - 1 of AllForms are checked;
                // elsewhere the whole array is checked.
                maxForm = ZenleRexQCForms.QC_MAX_PUB_FORMID;
            }
            foreach (String form in printForms)
                for (int j = 0; j < maxForm; j++)
                {
                    ZenleRexForm jj = _forms[j];
                    if (jj != null)
                        if (jj.loaded == false)
                            if (jj.name.Equals(form))
                            { provincialForms.AddForm(form); break; }
                }
        }

        /// <summary>
        /// A slot is kept when it is not loaded or not optional. A loaded optional form is removed
        /// when no print-list name equals its name. Null slots pass the first test but are never
        /// removed, because removal also checks for null.
        /// </summary>
        public void CloseUnusedForms(ZenleRexForms federalForms, ZenleRexForms provincialForms)
        {
            ZenleRexForm[] _forms;
            System.Collections.Specialized.StringCollection printForms = new System.Collections.Specialized.StringCollection();

            _forms = federalForms.AllForms;
            printForms = federalForms.GetNonCondensedPrintForms(taxProcessor);
            foreach (ZenleRexForm jj in _forms)
            {
                if (jj != null)
                    if (jj.loaded == false || jj.optional == false)
                        continue;
                bool usedForm = false;
                foreach (String form in printForms)
                    if (jj != null)
                        if (jj.name.Equals(form))
                        { usedForm = true; break; }
                if (jj != null)
                    if (!usedForm)
                        federalForms.RemoveForm(jj.name);
            }
            _forms = provincialForms.AllForms;
            printForms = provincialForms.PrintForms;
            int maxForm = _forms.Length;
            if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals("QC"))
            {
                printForms = provincialForms.GetPrintForms(taxProcessor);
                TaxApplication.CurrentEngineManager.ClearExcludeList();
                maxForm = ZenleRexQCForms.QC_MAX_PUB_FORMID;
            }
            // Same keep-or-remove rule as the federal loop, applied over the index range chosen
            // just above.
            for (int j = 0; j < maxForm; j++)
            {
                ZenleRexForm jj = _forms[j];
                if (jj != null)
                    if (jj.loaded == false || jj.optional == false)
                        continue;
                bool usedForm = false;
                foreach (String form in printForms)
                    if (jj != null)
                        if (jj.name.Equals(form))
                        { usedForm = true; break; }
                if (jj != null)
                    if (!usedForm)
                        provincialForms.RemoveForm(jj.name);
            }
        }
    }
}
