// Stand-in for Crownwood.Magic.Docking and Crownwood.Magic.Common: docked panels with a caption, placed beside the inner control.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Common
{
    public enum VisualStyle { IDE, Plain }
}

namespace Crownwood.Magic.Docking
{
    public enum State { Floating, DockTop, DockBottom, DockLeft, DockRight }

    /// <summary>A control shown in a docked panel under a caption.</summary>
    public class Content
    {
        internal readonly Label Caption = new Label { Dock = DockStyle.Top, Height = 24 };
        internal Window Window;
        public Content(Control control, string title) { Control = control; FullTitle = title; }
        public Control Control { get; }
        public string FullTitle { get { return Caption.Text; } set { Caption.Text = value; } }
        public Size DisplaySize { get; set; }
        public Point DisplayLocation { get; set; }
        public Size AutoHideSize { get; set; }
        public bool CloseButton { get; set; } = true;
    }

    public class ContentCollection : List<Content>
    {
        public Content Add(Control control, string title) { Content content = new Content(control, title); Add(content); return content; }
    }

    /// <summary>The panel that holds one docked content.</summary>
    public class Window : Panel
    {
        public bool RedockAllowed { get; set; } = true;
    }

    /// <summary>
    /// Docks contents at an edge of the container, between its outer control (laid out before
    /// them) and its inner control (which fills what is left).
    /// </summary>
    public class DockingManager
    {
        private readonly ContainerControl container;
        public DockingManager(ContainerControl container, Common.VisualStyle style) { this.container = container; }
        public Control InnerControl { get; set; }
        public Control OuterControl { get; set; }
        public Font CaptionFont { get; set; }
        public Color ActiveTextColor { get; set; }
        public Color InactiveTextColor { get; set; }
        public ContentCollection Contents { get; } = new ContentCollection();

        public Window AddContentWithState(Content content, State state)
        {
            Window window = new Window { Width = content.DisplaySize.Width, Height = content.DisplaySize.Height };
            window.Dock = state == State.DockLeft ? DockStyle.Left : state == State.DockRight ? DockStyle.Right : state == State.DockTop ? DockStyle.Top : state == State.DockBottom ? DockStyle.Bottom : DockStyle.None;
            content.Caption.Font = CaptionFont ?? content.Caption.Font;
            content.Caption.ForeColor = ActiveTextColor;
            content.Caption.BackColor = Controls.TabControl.ThemeColor;
            content.Control.Dock = DockStyle.Fill;
            window.Controls.Add(content.Control);
            window.Controls.Add(content.Caption);
            content.Window = window;
            container.Controls.Add(window);
            // Laid out after every control but the inner one, so it sits inside the outer control.
            if (InnerControl != null)
                container.Controls.SetChildIndex(window, container.Controls.GetChildIndex(InnerControl) + 1);
            return window;
        }

        public void HideAllContents() { foreach (Content content in Contents) if (content.Window != null) content.Window.Visible = false; }
        public void ShowAllContents() { foreach (Content content in Contents) if (content.Window != null) content.Window.Visible = true; }
    }
}
