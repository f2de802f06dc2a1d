using System.Windows.Forms;

namespace A
{
    /// <summary>The help page of the main window: R shows a page of the install folder.</summary>
    public class YX : WebBrowser
    {
        public void R(string path) { Navigate(path); }
    }
}
