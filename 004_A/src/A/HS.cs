using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// Tidies the forms open in a return from what its page says it fills in (the catalogs' full
    /// print lists): P opens those forms, V also closes the optional ones it does not fill in.
    /// </summary>
    public class HS
    {
        private readonly TaxProcessor page;

        public HS(TaxProcessor page) { this.page = page; }

        public void P(Q federal, EP provincial)
        {
            foreach (Q view in new Q[] { federal, provincial })
                foreach (string name in view.TZ(page))
                    view.PY(name);
        }

        public void V(Q federal, EP provincial)
        {
            P(federal, provincial);
            foreach (Q view in new Q[] { federal, provincial })
            {
                StringCollection used = view.TZ(page);
                foreach (T form in view.GZ)
                    if (form != null && form.XP && form.F.optional && !used.Contains(form.D))
                        view.IY(form.D);
            }
        }
    }
}
