using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The start page: links to start a new return (BP), open one (NP), the recent returns (YP,
    /// with the file's path), the language (EP, once YFI.B is switched), registration (HP) and help
    /// (LP), captioned like the menu items that do the same. Its statics are the client database
    /// of the enterprise edition (as in 005, this edition is not it: TP is false): the database
    /// open (RP, KP), its e-file dialog (JP) and extra page (AP), and what the main window asks of
    /// it; ZP tells the main window when a database opens (true) or closes.
    /// </summary>
    public class LM : UserControl
    {
        public delegate void UM(bool open);
        public delegate void Opened(object sender, string path);
        public delegate void Started(object sender, bool checkFirst);
        public delegate void Clicked(object sender);

        public static event UM ZP;
        public static DbDriverInterface RP;
        public static object JP;
        public static Control AP;
        private static readonly System.Collections.Generic.List<LM> pages = new System.Collections.Generic.List<LM>();

        public event Opened YP;
        public event Started BP;
        public event Clicked NP;
        public event Clicked EP;
        public event Clicked HP;
        public event Clicked LP;

        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(40), AutoScroll = true };

        public LM(TaxEngineManager taxData)
        {
            Dock = DockStyle.Fill;
            Controls.Add(links);
            pages.Add(this);
            Disposed += (s, e) => pages.Remove(this);
            NV();
        }

        public static bool TP { get { return false; } }
        public static bool KP { get { return RP != null; } }

        /// <summary>Captions the links in the current language and lists the recent returns.</summary>
        public void NV()
        {
            bool french = YFI.B == TaxFormLanguage.French;
            links.Controls.Clear();
            Add(french ? OJ.V(49355) : OJ.V(49151), () => BP?.Invoke(this, false));
            Add(french ? OJ.V(49421) : OJ.V(49194), () => NP?.Invoke(this));
            foreach (string entry in YFI.UV)
            {
                int separator = entry.IndexOf('|');
                if (separator == -1) continue;
                string path = entry.Substring(separator + 1);
                Add(entry.Substring(0, separator), () => YP?.Invoke(this, path));
            }
            Add(french ? OJ.V(54665) : OJ.V(54648), () =>
            {
                YFI.B = french ? TaxFormLanguage.English : TaxFormLanguage.French;
                EP?.Invoke(this);
            });
            Add(french ? OJ.V(55043) : OJ.V(54902), () => HP?.Invoke(this));
            Add(french ? OJ.V(54948) : OJ.V(54939), () => LP?.Invoke(this));
        }

        private void Add(string text, System.Action click)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true, Margin = new Padding(4, 8, 4, 8) };
            link.LinkClicked += (s, e) => click();
            links.Controls.Add(link);
        }

        private static void RefreshAll()
        {
            foreach (LM page in pages.ToArray())
                page.NV();
        }

        /// <summary>After a return was saved into or opened from the client database.</summary>
        public static void FP() { RefreshAll(); }
        public static void CI() { RefreshAll(); }

        /// <summary>A new return in the client database.</summary>
        public static void UV() { YH.NV(RP); }

        /// <summary>Opens a return of the client database, picked from its list.</summary>
        public static void ZV()
        {
            using (Form picker = new Form { StartPosition = FormStartPosition.CenterParent, Size = new System.Drawing.Size(400, 300) })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "SIN" };
                foreach (UserId entry in RP.UP(null))
                    list.Items.Add(entry);
                list.DoubleClick += (s, e) => picker.DialogResult = DialogResult.OK;
                picker.Controls.Add(list);
                if (picker.ShowDialog() == DialogResult.OK && list.SelectedItem != null)
                    YH.OV(RP, (UserId)list.SelectedItem);
            }
        }

        /// <summary>Opens a client database chosen by the user.</summary>
        public static void WP()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                QP();
                SQLiteDbDriver database = new SQLiteDbDriver(dialog.FileName);
                database.VP();
                RP = database;
            }
            ZP?.Invoke(true);
            RefreshAll();
        }

        /// <summary>Closes the client database.</summary>
        public static void QP()
        {
            if (RP == null) return;
            RP.ZP();
            RP = null;
            ZP?.Invoke(false);
            RefreshAll();
        }
    }
}
