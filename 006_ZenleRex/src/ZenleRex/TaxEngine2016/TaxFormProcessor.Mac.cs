using System.Data;
using System.IO;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor
    {
        /// <summary>
        /// A NAICS code list (for example "NAICS2017", with CODE, DESC_EN and DESC_FR columns), read once
        /// from Support/NAICS.xml; empty when the list is not installed.
        /// </summary>
        public static DataTable GetNAICStable(string name)
        {
            if (NAICS_ds == null)
            {
                NAICS_ds = new DataSet();
                string file = Path.Combine(ApplicationStorage.InstallDir, "Support", "NAICS.xml");
                if (File.Exists(file))
                    NAICS_ds.ReadXml(file);
            }
            return NAICS_ds.Tables[name] ?? new DataTable(name);
        }
    }
}
