using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using ZenleRex.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// One form of a forms view: a form of the catalog (ZenleRex.Forms) with its number LP, name D,
    /// titles MP (short) and GP, whether it is open (XP), marked for a change (K), and its tab.
    /// </summary>
    public class T
    {
        internal readonly ZenleRexForm F;
        internal DL Page;

        internal T(ZenleRexForm form) { F = form; }

        /// <summary>A form of one page; one that is not real-time opens with the return.</summary>
        public T(int no, string name, string file, string enTitle, string frTitle, bool bIsRealTime)
            : this(new ZenleRexForm(no, name, file, enTitle, frTitle, bIsRealTime)) { }

        public int LP { get { return F.ID; } }
        public string D { get { return F.name; } }
        public string MP { get { return F.ShortDesc; } }
        public string GP { get { return F.Desc; } }
        public bool XP { get { return F.loaded; } set { F.loaded = value; } }
        public bool K { get { return F.changed; } set { F.changed = value; } }

        /// <summary>Adds the form's page files to a print list; returns the data row of each.</summary>
        public int[] NP(StringCollection pageFiles) { return F.AddPrintForms(pageFiles); }

        internal string Title(bool french)
        {
            string title = french ? F.frDesc : F.enDesc;
            int colon = title.IndexOf(':');
            return colon == -1 ? title : title.Substring(0, colon);
        }
    }

    /// <summary>
    /// The tabs a forms view opens its forms in (as the catalog's TabPageColInterface does on the
    /// Mac).
    /// </summary>
    public abstract class RP
    {
        public abstract void Add(DL page);
        public abstract void Remove(DL page);
        public abstract void Select(DL page);
    }

    /// <summary>The tabs of a Crownwood tab group leaf.</summary>
    public class TL : RP
    {
        private readonly TabGroupLeaf leaf;
        public TL(TabGroupLeaf leaf) { this.leaf = leaf; }

        public override void Add(DL page) { leaf.TabPages.Add(page.B); }
        public override void Remove(DL page) { leaf.TabPages.Remove(page.B); }
        public override void Select(DL page) { ((Crownwood.Magic.Controls.TabControl)leaf.GroupControl).SelectedTab = page.B; }
    }

    /// <summary>A tab (B) named N that shows the pages of a form, one under the other.</summary>
    public class DL
    {
        public readonly Crownwood.Magic.Controls.TabPage B = new Crownwood.Magic.Controls.TabPage();
        internal readonly ZOS[] Views;

        public DL(string title, params ZOS[] views)
        {
            Views = views;
            B.Title = title;
            Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            int top = 0;
            foreach (ZOS view in views)
            {
                view.Location = new System.Drawing.Point(0, top);
                top += view.Height + 20;
                panel.Controls.Add(view);
            }
            B.Controls.Add(panel);
        }

        public string N { get { return B.Name; } set { B.Name = value; } }
    }

    /// <summary>
    /// A forms view: the forms of a catalog of ZenleRex.Forms shown in WinForms tabs (RP), with
    /// the catalog's print lists. The shown form's pages reload after each recalculation.
    /// </summary>
    public class Q
    {
        private static readonly Dictionary<Type, ZenleRexForms> catalogs = new Dictionary<Type, ZenleRexForms>();
        private static readonly string folder = ApplicationStorage.InstallDir + "Support" + Path.DirectorySeparatorChar + "Forms" + Path.DirectorySeparatorChar;
        internal readonly ZenleRexForms forms;
        private readonly RP pages;
        private readonly int width;
        private readonly int height;
        public T[] GZ = new T[0];

        /// <summary>The catalog is made once per view class; it reads the current return itself.</summary>
        protected Q(TaxEngineManager taxEngine, RP pages, int width, int height, Func<ZenleRexForms> catalog)
        {
            lock (catalogs)
            {
                if (!catalogs.TryGetValue(GetType(), out forms))
                    catalogs[GetType()] = forms = catalog();
            }
            this.pages = pages;
            this.width = width;
            this.height = height;
            TaxApplication.ProcessEndProcessing += Reload;
        }

        private static TaxEngineManager Engine { get { return TaxApplication.CurrentEngineManager; } }

        /// <summary>The forms the return keeps open.</summary>
        protected virtual StringCollection Held { get { return Engine.GetFedForms(); } }

        /// <summary>Builds the list of forms, none open.</summary>
        public void FU()
        {
            forms.InitForms();
            ZenleRexForm[] all = forms.AllForms;
            GZ = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
                if (all[i] != null) GZ[i] = new T(all[i]);
        }

        /// <summary>Opens the forms that open with a return and those the return keeps open.</summary>
        public void WZ()
        {
            foreach (T form in GZ)
                if (form != null && !form.F.optional && !form.XP) Open(form);
            foreach (string name in Held)
                PY(name);
            foreach (T form in GZ)
                if (form != null && form.Page != null)
                {
                    pages.Select(form.Page);
                    return;
                }
        }

        private void Open(T form)
        {
            string[] files = form.F.formFiles;
            ZOS[] views = new ZOS[files.Length];
            for (int i = 0; i < files.Length; i++)
                views[i] = new ZOS(Engine, form.F.row, width, height, i, folder + files[i], true);
            form.Page = new DL(form.MP, views) { N = form.D };
            pages.Add(form.Page);
            pages.Select(form.Page);
            foreach (ZOS view in views)
                view.JP();
            forms.FormAdded(form.D);
            form.XP = true;
        }

        /// <summary>Opens the first form of that name that is not open yet.</summary>
        public void PY(string name)
        {
            foreach (T form in GZ)
                if (form != null && form.D.Equals(name) && !form.XP)
                {
                    Open(form);
                    return;
                }
        }

        /// <summary>Closes the form of that name.</summary>
        public void IY(string name)
        {
            foreach (T form in GZ)
                if (form != null && form.D.Equals(name) && form.Page != null)
                {
                    pages.Remove(form.Page);
                    Close(form);
                    form.XP = false;
                    forms.FormRemoved(name);
                }
        }

        private static void Close(T form)
        {
            foreach (ZOS view in form.Page.Views)
                view.Dispose();
            form.Page = null;
        }

        /// <summary>Shows the form of that name, opening it first; false when there is none.</summary>
        public virtual bool PU(string name, out bool changed)
        {
            changed = false;
            foreach (T form in GZ)
                if (form != null && form.D.Equals(name))
                {
                    if (form.Page == null)
                    {
                        PY(name);
                        changed = true;
                    }
                    if (form.Page != null) pages.Select(form.Page);
                    return true;
                }
            return false;
        }

        /// <summary>Titles the open forms in the language chosen.</summary>
        public void VU(bool french)
        {
            foreach (T form in GZ)
                if (form != null && form.Page != null) form.Page.B.Title = form.Title(french);
        }

        /// <summary>Lets go of the open forms' pages; the view is not used again.</summary>
        public void BY()
        {
            TaxApplication.ProcessEndProcessing -= Reload;
            foreach (T form in GZ)
                if (form != null && form.Page != null) Close(form);
        }

        private void Reload(object sender)
        {
            TaxEngineManager engine = sender as TaxEngineManager;
            if (TaxApplication.SuspendUI || engine != null && engine != Engine) return;
            foreach (T form in GZ)
                if (form != null && form.Page != null && form.Page.B.Visible)
                    foreach (ZOS view in form.Page.Views)
                        view.JP();
        }

        /// <summary>The print lists of the catalog: the forms printed as they are (DZ), the full set (TZ), the condensed set (QZ), the client copy (IU).</summary>
        public StringCollection DZ { get { return forms.PrintForms; } }
        public StringCollection TZ(TaxProcessor processor) { return forms.GetNonCondensedPrintForms(processor); }
        public StringCollection QZ(TaxProcessor processor) { return forms.GetPrintForms(processor); }
        public StringCollection IU(TaxProcessor processor) { return forms.GetRecordPrintForms(processor); }

        /// <summary>Adds the catalog's condensed pages to the schedule set.</summary>
        public void OU(TaxProcessor processor, S schedules) { forms.BuildCondensedPrintForms(processor, schedules); }
    }

    /// <summary>
    /// A provincial forms view: the province's T1 pages (KZ EU HU BU, condensed page 2 RZ), its
    /// changes to the federal forms (MZ), and the touch-ups of printed T1 pages (GU).
    /// </summary>
    public class EP : Q
    {
        private readonly ZenleRexProvForms province;

        protected EP(TaxEngineManager taxEngine, RP pages, int width, int height, Func<ZenleRexProvForms> catalog)
            : base(taxEngine, pages, width, height, catalog)
        {
            province = (ZenleRexProvForms)forms;
        }

        protected override StringCollection Held { get { return TaxApplication.CurrentEngineManager.GetProvForms(); } }

        public string KZ { get { return province.T1P1; } }
        public string EU { get { return province.T1P2; } }
        public string HU { get { return province.T1P3; } }
        public string BU { get { return province.T1P4; } }
        public string RZ { get { return province.T1PD2; } }

        public void MZ(Q federal) { province.ReplaceFedForms(federal.forms); }

        /// <summary>
        /// Touches up a printed T1 page as the catalog says (TouchUpPage): on a condensed page 1
        /// the barcode regions are deleted or shifted and the T1RC content appended; a condensed
        /// page 4 is numbered 3.
        /// </summary>
        public void GU(string pageName, ZOS page, bool isCondensed)
        {
            if (!isCondensed) return;
            if (pageName.IndexOf("T1GenP1") != -1)
            {
                foreach (BarCodeSpace space in province.BarCodeOffsetP1)
                {
                    if (space.Delete)
                        page.DeleteWhithin(space.pt1, space.pt2);
                    else
                        page.ShiftY(space.pt1, space.pt2, space.y_off);
                }
                page.AppendList(ApplicationStorage.InstallDir + "Support\\Forms\\Federal\\T1RC.tfd");
            }
            else if (pageName.IndexOf("T1GenP4") != -1)
                page.SubstLabel(new ZenleRex.Graphics.STPoint(1190, 47), "4", "3");
        }

        /// <summary>Every name counts: one that is no form of the province opens nothing.</summary>
        public override bool PU(string name, out bool changed)
        {
            if (!base.PU(name, out changed)) changed = true;
            return true;
        }
    }
}
