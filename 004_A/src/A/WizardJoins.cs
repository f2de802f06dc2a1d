// The client wizard's names for engine and form-page members. TaxFormBaseText's static QN is the
// SIN check (mod 10) that 005's wizard pages make with CheckMod10.

using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace A
{
    public static class WizardJoins
    {
        extension(TaxFormBaseText)
        {
            public static bool QN(int sin) { return TaxFormBaseText.CheckMod10(sin); }
        }

        extension(TaxEngineManager m)
        {
            /// <summary>Makes the spouse's linked return the current one (the wizard then goes on with it).</summary>
            public void VZ() { m.ActivateSpouseReturn(); }

            /// <summary>Adds a federal or a provincial form to the return.</summary>
            public void ZU(string form) { m.AddFedForm(form); }
            public void UU(string form) { m.AddProvForm(form); }

            /// <summary>The province's two-letter code, as the mailing-address list shows it, for a province's name.</summary>
            public string BI(string province) { return m.ProvicialSymbol(province); }
        }
    }
}
