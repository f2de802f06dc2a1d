using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>The returns open (MS, as 005's ITaxExplorer), each by the SIN of its taxpayer.</summary>
    public interface MS
    {
        bool A(int sin);
        void W(string name, int sin, TaxProcessor page);
        void Q(string coupleName, string name, int sin, TaxProcessor page);
        int OP { get; }
        void PP(int index);
    }

    /// <summary>
    /// The returns panel (005's TaxExplorer and forms explorer): the open returns, a couple as one
    /// entry holding both, and under them the forms open in the current return. Choosing a return
    /// raises Z (its SIN and page), choosing a form raises U (its name).
    /// </summary>
    public class XL : UserControl, MS
    {
        public delegate void Chosen(object sender, int sin, TaxProcessor page);
        public delegate void FormChosen(object sender, string form);

        public event Chosen Z;
        public event FormChosen U;

        private readonly TreeView returns = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListBox forms = new ListBox { Dock = DockStyle.Bottom, Height = 200, DisplayMember = "MP" };

        private class Entry
        {
            public int Sin;
            public TaxProcessor Page;
        }

        public XL(TaxEngineManager taxData)
        {
            Controls.Add(returns);
            Controls.Add(forms);
            returns.NodeMouseDoubleClick += (s, e) => Raise();
            forms.DoubleClick += (s, e) => { T form = forms.SelectedItem as T; if (form != null) U?.Invoke(this, form.D); };
        }

        private static TreeNode Node(string name, int sin, TaxProcessor page)
        {
            return new TreeNode(name) { Tag = new Entry { Sin = sin, Page = page } };
        }

        private Entry Selected { get { return returns.SelectedNode == null ? null : returns.SelectedNode.Tag as Entry; } }

        private void Raise()
        {
            Entry entry = Selected;
            if (entry != null && entry.Page != null) Z?.Invoke(this, entry.Sin, entry.Page);
        }

        private TreeNode Find(int sin)
        {
            foreach (TreeNode top in returns.Nodes)
            {
                if (top.Nodes.Count == 0 && ((Entry)top.Tag).Sin == sin) return top;
                foreach (TreeNode child in top.Nodes)
                    if (((Entry)child.Tag).Sin == sin) return child;
            }
            return null;
        }

        public bool A(int sin) { return Find(sin) != null; }

        /// <summary>The province page of a return, null when it is not open.</summary>
        public TaxProcessor HP(int sin)
        {
            TreeNode node = Find(sin);
            return node == null ? null : ((Entry)node.Tag).Page;
        }

        /// <summary>Adds a return on its own and makes it the current one.</summary>
        public void W(string name, int sin, TaxProcessor page)
        {
            TreeNode node = Node(name, sin, page);
            returns.Nodes.Add(node);
            returns.SelectedNode = node;
            Raise();
        }

        /// <summary>Adds a return as the partner of the last one added, in a couple entry.</summary>
        public void Q(string coupleName, string name, int sin, TaxProcessor page)
        {
            TreeNode partner = returns.Nodes[returns.Nodes.Count - 1];
            returns.Nodes.Remove(partner);
            TreeNode node = Node(name, sin, page);
            TreeNode couple = new TreeNode(coupleName, new[] { node, partner }) { Tag = new Entry() };
            returns.Nodes.Add(couple);
            couple.Expand();
            returns.SelectedNode = node;
        }

        /// <summary>Puts the current return and the one of that SIN in one couple entry.</summary>
        public void Q(string coupleName, int sin)
        {
            TreeNode other = Find(sin);
            TreeNode current = returns.SelectedNode;
            if (other == null || current == null) return;
            returns.Nodes.Remove(other);
            returns.Nodes.Remove(current);
            TreeNode couple = new TreeNode(coupleName, new[] { other, current }) { Tag = new Entry() };
            returns.Nodes.Add(couple);
            couple.Expand();
            returns.SelectedNode = current;
        }

        /// <summary>Splits the couple of the current return into two entries.</summary>
        public void LP()
        {
            TreeNode current = returns.SelectedNode;
            TreeNode couple = current == null ? null : current.Parent;
            if (couple == null) return;
            TreeNode[] partners = { couple.Nodes[0], couple.Nodes[1] };
            couple.Nodes.Clear();
            returns.Nodes.Remove(couple);
            returns.Nodes.AddRange(partners);
            returns.SelectedNode = current;
        }

        public int OP { get { return returns.Nodes.Count; } }

        /// <summary>Makes the return at that place current, a couple counting as two.</summary>
        public void PP(int index)
        {
            int count = 0;
            foreach (TreeNode top in returns.Nodes)
            {
                TreeNode first = top.Nodes.Count != 0 ? top.Nodes[0] : top;
                if (count == index)
                {
                    returns.SelectedNode = first;
                    break;
                }
                count += top.Nodes.Count != 0 ? 2 : 1;
            }
            Raise();
        }

        /// <summary>Takes the entry of the current return (or of that SIN) out.</summary>
        public void GP()
        {
            Entry entry = Selected;
            if (entry != null) GP(entry.Sin);
        }

        public void GP(int sin)
        {
            TreeNode node = Find(sin);
            if (node == null) return;
            returns.Nodes.Remove(node.Parent ?? node);
            forms.Items.Clear();
        }

        /// <summary>A SIN changed: the entry's (EP) or the current return's (XP).</summary>
        public void EP(int oldSin, int newSin)
        {
            TreeNode node = Find(oldSin);
            if (node != null) ((Entry)node.Tag).Sin = newSin;
        }

        public void XP(int newSin)
        {
            Selected.Sin = newSin;
        }

        /// <summary>A return got a new page: the one of that SIN (NP) or the current one (BP).</summary>
        public void NP(int sin, TaxProcessor page)
        {
            TreeNode node = Find(sin);
            if (node != null) ((Entry)node.Tag).Page = page;
        }

        public void BP(int sin, TaxProcessor page)
        {
            Entry entry = Selected;
            entry.Sin = sin;
            entry.Page = page;
        }

        /// <summary>Lists the forms open in the current return.</summary>
        public void MP(Q federal, EP provincial)
        {
            forms.Items.Clear();
            foreach (Q view in new Q[] { federal, provincial })
                if (view != null)
                    foreach (T form in view.GZ)
                        if (form != null && form.XP) forms.Items.Add(form);
        }
    }
}
