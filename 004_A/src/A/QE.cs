using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// Told when the federal and Quebec returns are chosen to print together: the Quebec return
    /// prints from its net file, and no 2D barcode is printed.
    /// </summary>
    public class QE : MG
    {
        public QE() : base(YFI.B == TaxFormLanguage.French
            ? "Les déclarations fédérale et du Québec seront imprimées ensemble. La déclaration du Québec est imprimée à partir de son fichier de transmission, sans code à barres 2D."
            : "The federal and Quebec returns will be printed together. The Quebec return is printed from its net file, without 2D barcodes.")
        {
        }
    }
}
