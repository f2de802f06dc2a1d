// Stand-in for Crownwood.Magic.Controls (tab control, tabbed groups, wizard, glass button): WinForms controls underneath.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>A page of a TabControl: a panel with a title shown on its tab; PropertyChanged tells of a new title or selection.</summary>
    public class TabPage : Panel
    {
        public enum Property { Title, Control, ImageIndex, ImageList, Icon, Selected }
        public delegate void PropChangeHandler(TabPage page, Property prop, object oldValue);
        public event PropChangeHandler PropertyChanged;

        private string title = "";
        private bool selected;
        internal System.Windows.Forms.TabPage Host;
        public TabPage() { Dock = DockStyle.Fill; }
        public string Title { get { return title; } set { string old = title; title = value ?? ""; if (Host != null) Host.Text = title; PropertyChanged?.Invoke(this, Property.Title, old); } }
        public Icon Icon { get; set; }
        public int ImageIndex { get { return Host != null ? Host.ImageIndex : -1; } set { if (Host != null) Host.ImageIndex = value; imageIndex = value; } }
        private int imageIndex = -1;
        public bool Selected { get { return selected; } set { if (selected == value) return; selected = value; PropertyChanged?.Invoke(this, Property.Selected, !value); } }
        /// <summary>The control the page shows: its first child.</summary>
        public Control Control { get { return Controls.Count > 0 ? Controls[0] : null; } }
        internal int StoredImageIndex { get { return imageIndex; } }
    }

    /// <summary>The pages of a TabControl, kept in step with the WinForms tabs that show them.</summary>
    public class TabPageCollection : IEnumerable<TabPage>
    {
        private readonly List<TabPage> pages = new List<TabPage>();
        private readonly System.Windows.Forms.TabControl tabs;
        internal TabPageCollection(System.Windows.Forms.TabControl tabs) { this.tabs = tabs; }
        public int Count { get { return pages.Count; } }
        public TabPage this[int index] { get { return pages[index]; } }
        public TabPage Add(TabPage page) { Insert(pages.Count, page); return page; }
        public void AddRange(TabPage[] range) { foreach (TabPage page in range) Add(page); }
        public void Insert(int index, TabPage page)
        {
            page.Host = new System.Windows.Forms.TabPage(page.Title);
            page.Host.ImageIndex = page.StoredImageIndex;
            page.Host.Controls.Add(page);
            pages.Insert(index, page);
            tabs.TabPages.Insert(index, page.Host);
        }
        public bool Contains(TabPage page) { return pages.Contains(page); }
        public int IndexOf(TabPage page) { return pages.IndexOf(page); }
        public void Remove(TabPage page)
        {
            if (!pages.Remove(page)) return;
            tabs.TabPages.Remove(page.Host);
            page.Host.Controls.Remove(page);
            page.Host = null;
        }
        public void Clear() { foreach (TabPage page in pages.ToArray()) Remove(page); }
        public IEnumerator<TabPage> GetEnumerator() { return pages.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A tab control whose pages carry titles; one theme colour is shared by all.</summary>
    public class TabControl : UserControl
    {
        internal readonly System.Windows.Forms.TabControl Tabs = new System.Windows.Forms.TabControl();
        public static Color ThemeColor = Color.LightSkyBlue;
        public TabControl()
        {
            Tabs.Dock = DockStyle.Fill;
            Controls.Add(Tabs);
            TabPages = new TabPageCollection(Tabs);
            Tabs.SelectedIndexChanged += (s, e) => { foreach (TabPage page in TabPages) page.Selected = page == SelectedTab; SelectionChanged?.Invoke(this, EventArgs.Empty); };
        }
        public TabPageCollection TabPages { get; }
        public bool IDEPixelArea { get; set; }
        public ImageList ImageList { get { return Tabs.ImageList; } set { Tabs.ImageList = value; } }
        public int SelectedIndex { get { return Tabs.SelectedIndex; } set { if (value < TabPages.Count) Tabs.SelectedIndex = value; } }
        public TabPage SelectedTab
        {
            get { return Tabs.SelectedIndex >= 0 && Tabs.SelectedIndex < TabPages.Count ? TabPages[Tabs.SelectedIndex] : null; }
            set { int index = TabPages.IndexOf(value); if (index >= 0) Tabs.SelectedIndex = index; }
        }
        public event EventHandler SelectionChanged;
    }

    public abstract class TabGroupBase
    {
        public abstract Control GroupControl { get; }
    }

    /// <summary>A leaf of tabbed groups: one TabControl and its pages.</summary>
    public class TabGroupLeaf : TabGroupBase
    {
        private readonly TabControl control = new TabControl();
        public TabGroupLeaf() { control.Dock = DockStyle.Fill; }
        public override Control GroupControl { get { return control; } }
        public TabPageCollection TabPages { get { return control.TabPages; } }
    }

    /// <summary>Tabbed groups with a single leaf, filling the control.</summary>
    public class TabbedGroups : UserControl, ISupportInitialize
    {
        private readonly List<TabGroupBase> rootSequence = new List<TabGroupBase>();
        public TabbedGroups()
        {
            TabGroupLeaf leaf = new TabGroupLeaf();
            rootSequence.Add(leaf);
            Controls.Add(leaf.GroupControl);
        }
        public IList<TabGroupBase> RootSequence { get { return rootSequence; } }
        public TabGroupLeaf ActiveLeaf { get { return rootSequence[0] as TabGroupLeaf; } }
        public bool AtLeastOneLeaf { get; set; }
        public bool LayoutLock { get; set; }
        public TabGroupLeaf ProminentLeaf { get; set; }
        public Color ResizeBarColor { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button drawn with the theme colour.</summary>
    public class GlassButton : Button
    {
        public GlassButton() { BackColor = TabControl.ThemeColor; }
    }

    /// <summary>
    /// A page of a wizard. The wizard moves the focus into the page it shows and out of it when one
    /// of its buttons is clicked or another page is shown, so the page's Enter and Leave follow.
    /// </summary>
    public class WizardPage : TabPage
    {
        private bool inside;
        internal void RaiseEnter() { OnEnter(EventArgs.Empty); }
        internal void RaiseLeave() { OnLeave(EventArgs.Empty); }
        protected override void OnEnter(EventArgs e) { if (inside) return; inside = true; base.OnEnter(e); }
        protected override void OnLeave(EventArgs e) { if (!inside) return; inside = false; base.OnLeave(e); }
        public string SubTitle { get; set; } = "";
        public string CaptionTitle { get; set; } = "";
        public bool FullPage { get; set; }
        public bool IsActive { get; set; } = true;
    }

    /// <summary>The pages of a wizard, kept in step with the tabs of its TabControl.</summary>
    public class WizardPageCollection : IEnumerable<WizardPage>
    {
        private readonly TabPageCollection pages;
        private readonly Action changed;
        internal WizardPageCollection(TabPageCollection pages, Action changed) { this.pages = pages; this.changed = changed; }
        public int Count { get { return pages.Count; } }
        public WizardPage this[int index] { get { return (WizardPage)pages[index]; } }
        public void Add(WizardPage page) { pages.Add(page); changed(); }
        public void AddRange(WizardPage[] range) { foreach (WizardPage page in range) pages.Add(page); changed(); }
        public void Insert(int index, WizardPage page) { pages.Insert(index, page); changed(); }
        public void Remove(WizardPage page) { pages.Remove(page); changed(); }
        public bool Contains(WizardPage page) { return pages.Contains(page); }
        public int IndexOf(WizardPage page) { return pages.IndexOf(page); }
        public IEnumerator<WizardPage> GetEnumerator() { foreach (TabPage page in pages) yield return (WizardPage)page; }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A wizard: a title band, one page at a time and Back, Next, Finish, Cancel, Close and Help
    /// buttons. Back and Next move through the pages unless their handlers cancel. WizardPageLeave and
    /// WizardPageEnter tell of each change of page.
    /// </summary>
    public class WizardControl : UserControl
    {
        public enum Status { Default, Yes, No }

        private readonly Label titleLabel = new Label();
        private readonly Label subTitleLabel = new Label();
        private readonly PictureBox picture = new PictureBox();
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
        private Status showBack = Status.Yes, showNext = Status.Yes, showCancel = Status.Yes, showFinish = Status.Yes, showClose = Status.No, showHelp = Status.No;
        private Status enableBack = Status.Default, enableNext = Status.Default, enableCancel = Status.Default, enableFinish = Status.Default, enableHelp = Status.Default;
        private WizardPage shown;

        public WizardControl()
        {
            TabControl = new TabControl { Dock = DockStyle.Fill };
            TabControl.Tabs.Appearance = TabAppearance.FlatButtons;
            TabControl.Tabs.ItemSize = new Size(0, 1);
            TabControl.Tabs.SizeMode = TabSizeMode.Fixed;
            WizardPages = new WizardPageCollection(TabControl.TabPages, () => { UpdateHeader(); UpdateButtons(); });
            Panel header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
            picture.Dock = DockStyle.Right;
            picture.Width = 64;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            titleLabel.Dock = DockStyle.Top;
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            subTitleLabel.Dock = DockStyle.Fill;
            header.Controls.AddRange(new Control[] { subTitleLabel, titleLabel, picture });
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            HelpButton = new Button { Text = "Help" };
            CloseButton = new Button { Text = "Close" };
            CancelButton = new Button { Text = "Cancel" };
            FinishButton = new Button { Text = "Finish" };
            NextButton = new Button { Text = "Next >" };
            BackButton = new Button { Text = "< Back" };
            buttons.Controls.AddRange(new Control[] { CloseButton, CancelButton, FinishButton, NextButton, BackButton, HelpButton });
            Controls.AddRange(new Control[] { TabControl, buttons, header });
            BackButton.Click += (s, e) => Clicked(() => Move(-1, BackClick));
            NextButton.Click += (s, e) => Clicked(() => Move(1, NextClick));
            FinishButton.Click += (s, e) => Clicked(() => FinishClick?.Invoke(this, EventArgs.Empty));
            CancelButton.Click += (s, e) => Clicked(() => CancelClick?.Invoke(this, EventArgs.Empty));
            CloseButton.Click += (s, e) => Clicked(() => CloseClick?.Invoke(this, EventArgs.Empty));
            HelpButton.Click += (s, e) => HelpClick?.Invoke(this, EventArgs.Empty);
            TabControl.SelectionChanged += (s, e) => { UpdateHeader(); UpdateButtons(); ShowSelected(); };
            UpdateButtons();
        }

        public TabControl TabControl { get; }
        public WizardPageCollection WizardPages { get; }
        public Button BackButton { get; }
        public Button NextButton { get; }
        public Button FinishButton { get; }
        public Button CancelButton { get; }
        public Button CloseButton { get; }
        public Button HelpButton { get; }
        public string Title { get { return titleText; } set { titleText = value ?? ""; UpdateHeader(); } }
        private string titleText = "";
        public Image Picture { get { return picture.Image; } set { picture.Image = value; } }
        public int SelectedIndex { get { return TabControl.SelectedIndex; } set { TabControl.SelectedIndex = value; UpdateHeader(); UpdateButtons(); } }

        public Status ShowBackButton { get { return showBack; } set { showBack = value; UpdateButtons(); } }
        public Status ShowNextButton { get { return showNext; } set { showNext = value; UpdateButtons(); } }
        public Status ShowCancelButton { get { return showCancel; } set { showCancel = value; UpdateButtons(); } }
        public Status ShowFinishButton { get { return showFinish; } set { showFinish = value; UpdateButtons(); } }
        public Status ShowCloseButton { get { return showClose; } set { showClose = value; UpdateButtons(); } }
        public Status ShowHelpButton { get { return showHelp; } set { showHelp = value; UpdateButtons(); } }
        public Status EnableBackButton { get { return enableBack; } set { enableBack = value; UpdateButtons(); } }
        public Status EnableNextButton { get { return enableNext; } set { enableNext = value; UpdateButtons(); } }
        public Status EnableCancelButton { get { return enableCancel; } set { enableCancel = value; UpdateButtons(); } }
        public Status EnableFinishButton { get { return enableFinish; } set { enableFinish = value; UpdateButtons(); } }
        public Status EnableHelpButton { get { return enableHelp; } set { enableHelp = value; UpdateButtons(); } }

        public event CancelEventHandler BackClick;
        public event CancelEventHandler NextClick;
        public event EventHandler FinishClick;
        public event EventHandler CancelClick;
        public event EventHandler CloseClick;
        public event EventHandler HelpClick;
        public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);
        public event WizardPageHandler WizardPageEnter;
        public event WizardPageHandler WizardPageLeave;

        /// <summary>A button takes the focus from the page before its action; if the page is still shown after it, the focus goes back.</summary>
        private void Clicked(Action action)
        {
            shown?.RaiseLeave();
            action();
            ShowSelected();
        }

        /// <summary>The page selected is shown and gets the focus: Leave for the page before, then Enter for it.</summary>
        private void ShowSelected()
        {
            if (!Visible) return;
            int index = SelectedIndex;
            WizardPage page = index >= 0 && index < WizardPages.Count ? WizardPages[index] : null;
            if (page != shown)
            {
                WizardPage old = shown;
                shown = page;
                if (old != null)
                {
                    old.RaiseLeave();
                    WizardPageLeave?.Invoke(old, this);
                }
                if (page != null) WizardPageEnter?.Invoke(page, this);
            }
            page?.RaiseEnter();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            ShowSelected();
        }

        private void Move(int step, CancelEventHandler handler)
        {
            CancelEventArgs args = new CancelEventArgs();
            handler?.Invoke(this, args);
            if (args.Cancel) return;
            int index = SelectedIndex + step;
            if (index >= 0 && index < WizardPages.Count) SelectedIndex = index;
        }

        private void UpdateHeader()
        {
            int index = SelectedIndex;
            WizardPage page = index >= 0 && index < WizardPages.Count ? WizardPages[index] : null;
            titleLabel.Text = page != null && page.Title.Length > 0 ? page.Title : titleText;
            subTitleLabel.Text = page != null ? page.SubTitle : "";
        }

        /// <summary>Default shows Back past the first page and Next before the last one.</summary>
        private void UpdateButtons()
        {
            int index = SelectedIndex;
            Apply(BackButton, showBack, enableBack, index > 0);
            Apply(NextButton, showNext, enableNext, index < WizardPages.Count - 1);
            Apply(FinishButton, showFinish, enableFinish, true);
            Apply(CancelButton, showCancel, enableCancel, true);
            Apply(CloseButton, showClose, Status.Default, true);
            Apply(HelpButton, showHelp, enableHelp, true);
        }

        private static void Apply(Button button, Status show, Status enable, bool byDefault)
        {
            button.Visible = show != Status.No;
            button.Enabled = enable == Status.Default ? byDefault : enable == Status.Yes;
        }
    }
}
