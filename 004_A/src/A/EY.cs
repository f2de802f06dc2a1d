/*
 * Hosts a dialog that pairs a tree of form names with a panel that shows the selected form.
 * Picking a leaf node passes the matching LY value to the panel's NP method, and the static
 * last-selected name is kept across instances of the dialog. When the dialog loads, it reselects
 * that remembered node, narrows the second group to one node unless a setting matches, and
 * switches captions to French when that language is active.
 */
namespace A {
	using System;
	using System.Windows.Forms;
	using ZenleRex.TaxEngine;
	public class EY : System.Windows.Forms.Form {
		public EY() {
			InitializeComponent();
			formsTree.ExpandAll();
			CG.SetThemeColor(closeButton);
		}
		/// <summary>
		/// Static, so every instance of the dialog shares it. It starts as the first group's first
		/// leaf, which is the node the first Load selects.
		/// </summary>
		private static string lastSelectedNode = OJ.V(48707);
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TreeView formsTree;
		private NY formPanel;
		private OX closeButton;
		private void FormsTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			// Skips redrawing when the node picked is the one already shown.
			if (!formsTree.SelectedNode.Name.Equals(EY.lastSelectedNode)) {
				ShowForm(formsTree.SelectedNode.Name);
			}
		}
		private void ShowForm(string nodeName) {
			try {
				// Each branch compares against a leaf's Name, and each leaf's Name is set to the
				// same string in InitializeComponent. A name with no branch, such as a group node,
				// shows nothing but is still recorded.
				if (nodeName == OJ.V(48707)) {
					formPanel.NP(LY.O);
				} else if (nodeName == OJ.V(57879)) {
					formPanel.NP(LY.V);
				} else if (nodeName == OJ.V(57886)) {
					formPanel.NP(LY.Z);
				} else if (nodeName == OJ.V(57900)) {
					formPanel.NP(LY.S);
				} else if (nodeName == OJ.V(57911)) {
					formPanel.NP(LY.B);
				} else if (nodeName == OJ.V(57922)) {
					formPanel.NP(LY.N);
				} else if (nodeName == OJ.V(113674)) {
					formPanel.NP(LY.L);
				} else if (nodeName == OJ.V(109883)) {
					formPanel.NP(LY.C);
				} else if (nodeName == OJ.V(58014)) {
					formPanel.NP(LY.A);
				} else if (nodeName == OJ.V(57976)) {
					formPanel.NP(LY.D);
				} else if (nodeName == OJ.V(58003)) {
					formPanel.NP(LY.R);
				} else if (nodeName == OJ.V(58019)) {
					formPanel.NP(LY.W);
				} else if (nodeName == OJ.V(58054)) {
					formPanel.NP(LY.UP);
				} else if (nodeName == OJ.V(58066)) {
					formPanel.NP(LY.BP);
				} else if (nodeName == OJ.V(58073)) {
					formPanel.NP(LY.MP);
				} else if (nodeName == OJ.V(58080)) {
					formPanel.NP(LY.DP);
				} else if (nodeName == OJ.V(58087)) {
					formPanel.NP(LY.EP);
				} else if (nodeName == OJ.V(58094)) {
					formPanel.NP(LY.HP);
				} else if (nodeName == OJ.V(58101)) {
					formPanel.NP(LY.LP);
				} else if (nodeName == OJ.V(58108)) {
					formPanel.NP(LY.XP);
				} else if (nodeName == OJ.V(58115)) {
					formPanel.NP(LY.TP);
				} else if (nodeName == OJ.V(58124)) {
					formPanel.NP(LY.KP);
				} else if (nodeName == OJ.V(58133)) {
					formPanel.NP(LY.RP);
				} else if (nodeName == OJ.V(58142)) {
					formPanel.NP(LY.AP);
				} else if (nodeName == OJ.V(58151)) {
					formPanel.NP(LY.JP);
				} else if (nodeName == OJ.V(58160)) {
					formPanel.NP(LY.NP);
				} else if (nodeName == OJ.V(58178)) {
					formPanel.NP(LY.GP);
				} else if (nodeName == OJ.V(58187)) {
					formPanel.NP(LY.FP);
				}
				// This line is reached only when NP succeeds. After a failure the old name is
				// kept, so picking the same node again retries it.
				EY.lastSelectedNode = nodeName;
			} catch (System.Exception ex) {
				System.Windows.Forms.DialogResult result = MessageBox.Show((YFI.B == TaxFormLanguage.French ? OJ.V(113722) : OJ.V(113685)) + ex.Message, OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void Form_Load(object sender, System.EventArgs e) {
			// Unless the setting matches, the second group keeps only a node named like
			// secondNode1.
			if (!(YFI.NV.UI.Equals(OJ.V(58061)))) {
				System.Windows.Forms.TreeNode singleNode = new System.Windows.Forms.TreeNode(OJ.V(58054));
				singleNode.Name = OJ.V(58054);
				singleNode.Text = OJ.V(58054);
				System.Windows.Forms.TreeNode groupNode = formsTree.Nodes[OJ.V(113759)];
				groupNode.Nodes.Clear();
				groupNode.Nodes.Add(singleNode);
			}
			string previousNode = EY.lastSelectedNode;
			// Clears the remembered name so that setting SelectedNode below makes the AfterSelect
			// handler redraw the fresh panel.
			EY.lastSelectedNode = "";
			// The prefix check decides which group is searched for the remembered name.
			if (previousNode.StartsWith(OJ.V(110648))) {
				formsTree.SelectedNode = formsTree.Nodes[OJ.V(113759)].Nodes[previousNode];
			} else {
				formsTree.SelectedNode = formsTree.Nodes[OJ.V(113774)].Nodes[previousNode];
			}
			if (YFI.B == TaxFormLanguage.French) {
				closeButton.Text = OJ.V(92789);
				this.Text = OJ.V(113787);
				formsTree.Nodes[OJ.V(113774)].Text = OJ.V(73056);
			}
		}
		private void CloseButton_Click(object sender, System.EventArgs e) {
			// Hides the dialog so the instance can be shown again later.
			this.Hide();
		}
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Load finds each group by its Name, and a group's Name is not the text it shows.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.TreeNode firstNode1 = new System.Windows.Forms.TreeNode(OJ.V(48707));
			System.Windows.Forms.TreeNode firstNode2 = new System.Windows.Forms.TreeNode(OJ.V(57879));
			System.Windows.Forms.TreeNode firstNode3 = new System.Windows.Forms.TreeNode(OJ.V(57886));
			System.Windows.Forms.TreeNode firstNode4 = new System.Windows.Forms.TreeNode(OJ.V(57900));
			System.Windows.Forms.TreeNode firstNode5 = new System.Windows.Forms.TreeNode(OJ.V(57911));
			System.Windows.Forms.TreeNode firstNode6 = new System.Windows.Forms.TreeNode(OJ.V(57922));
			System.Windows.Forms.TreeNode firstNode7 = new System.Windows.Forms.TreeNode(OJ.V(113674));
			System.Windows.Forms.TreeNode firstNode8 = new System.Windows.Forms.TreeNode(OJ.V(109883));
			System.Windows.Forms.TreeNode firstNode9 = new System.Windows.Forms.TreeNode(OJ.V(58014));
			System.Windows.Forms.TreeNode firstNode10 = new System.Windows.Forms.TreeNode(OJ.V(57976));
			System.Windows.Forms.TreeNode firstNode11 = new System.Windows.Forms.TreeNode(OJ.V(58003));
			System.Windows.Forms.TreeNode firstNode12 = new System.Windows.Forms.TreeNode(OJ.V(58019));
			System.Windows.Forms.TreeNode firstGroupNode = new System.Windows.Forms.TreeNode(OJ.V(113848), new System.Windows.Forms.TreeNode[] {
				firstNode1,
				firstNode2,
				firstNode3,
				firstNode4,
				firstNode5,
				firstNode6,
				firstNode7,
				firstNode8,
				firstNode9,
				firstNode10,
				firstNode11,
				firstNode12
			});
			System.Windows.Forms.TreeNode secondNode1 = new System.Windows.Forms.TreeNode(OJ.V(58054));
			System.Windows.Forms.TreeNode secondNode2 = new System.Windows.Forms.TreeNode(OJ.V(58066));
			System.Windows.Forms.TreeNode secondNode3 = new System.Windows.Forms.TreeNode(OJ.V(58073));
			System.Windows.Forms.TreeNode secondNode4 = new System.Windows.Forms.TreeNode(OJ.V(58080));
			System.Windows.Forms.TreeNode secondNode5 = new System.Windows.Forms.TreeNode(OJ.V(58087));
			System.Windows.Forms.TreeNode secondNode6 = new System.Windows.Forms.TreeNode(OJ.V(58094));
			System.Windows.Forms.TreeNode secondNode7 = new System.Windows.Forms.TreeNode(OJ.V(58101));
			System.Windows.Forms.TreeNode secondNode8 = new System.Windows.Forms.TreeNode(OJ.V(58108));
			System.Windows.Forms.TreeNode secondNode9 = new System.Windows.Forms.TreeNode(OJ.V(58115));
			System.Windows.Forms.TreeNode secondNode10 = new System.Windows.Forms.TreeNode(OJ.V(58124));
			System.Windows.Forms.TreeNode secondNode11 = new System.Windows.Forms.TreeNode(OJ.V(58133));
			System.Windows.Forms.TreeNode secondNode12 = new System.Windows.Forms.TreeNode(OJ.V(58142));
			System.Windows.Forms.TreeNode secondNode13 = new System.Windows.Forms.TreeNode(OJ.V(58151));
			System.Windows.Forms.TreeNode secondNode14 = new System.Windows.Forms.TreeNode(OJ.V(58160));
			System.Windows.Forms.TreeNode secondNode15 = new System.Windows.Forms.TreeNode(OJ.V(58178));
			System.Windows.Forms.TreeNode secondNode16 = new System.Windows.Forms.TreeNode(OJ.V(58187));
			System.Windows.Forms.TreeNode secondGroupNode = new System.Windows.Forms.TreeNode(OJ.V(113759), new System.Windows.Forms.TreeNode[] {
				secondNode1,
				secondNode2,
				secondNode3,
				secondNode4,
				secondNode5,
				secondNode6,
				secondNode7,
				secondNode8,
				secondNode9,
				secondNode10,
				secondNode11,
				secondNode12,
				secondNode13,
				secondNode14,
				secondNode15,
				secondNode16
			});
			splitContainer = new System.Windows.Forms.SplitContainer();
			formsTree = new System.Windows.Forms.TreeView();
			formPanel = new NY();
			closeButton = new OX();
			((System.ComponentModel.ISupportInitialize) (splitContainer)).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			SuspendLayout();
			splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainer.Location = new System.Drawing.Point(0, 0);
			splitContainer.Name = OJ.V(66836);
			splitContainer.Panel1.Controls.Add(formsTree);
			splitContainer.Panel2.Controls.Add(closeButton);
			splitContainer.Panel2.Controls.Add(formPanel);
			splitContainer.Size = new System.Drawing.Size(800, 452);
			splitContainer.SplitterDistance = 131;
			splitContainer.TabIndex = 0;
			formsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			formsTree.Location = new System.Drawing.Point(0, 0);
			formsTree.Name = OJ.V(113863);
			firstNode1.Name = OJ.V(48707);
			firstNode1.Text = OJ.V(48707);
			firstNode2.Name = OJ.V(57879);
			firstNode2.Text = OJ.V(57879);
			firstNode3.Name = OJ.V(57886);
			firstNode3.Text = OJ.V(57886);
			firstNode4.Name = OJ.V(57900);
			firstNode4.Text = OJ.V(57900);
			firstNode5.Name = OJ.V(57911);
			firstNode5.Text = OJ.V(57911);
			firstNode6.Name = OJ.V(57922);
			firstNode6.Text = OJ.V(57922);
			firstNode7.Name = OJ.V(113674);
			firstNode7.Text = OJ.V(113674);
			firstNode8.Name = OJ.V(109883);
			firstNode8.Text = OJ.V(109883);
			firstNode9.Name = OJ.V(58014);
			firstNode9.Text = OJ.V(58014);
			firstNode10.Name = OJ.V(57976);
			firstNode10.Text = OJ.V(57976);
			firstNode11.Name = OJ.V(58003);
			firstNode11.Text = OJ.V(58003);
			firstNode12.Name = OJ.V(58019);
			firstNode12.Text = OJ.V(58019);
			firstGroupNode.Name = OJ.V(113774);
			firstGroupNode.Text = OJ.V(113848);
			secondNode1.Name = OJ.V(58054);
			secondNode1.Text = OJ.V(58054);
			secondNode2.Name = OJ.V(58066);
			secondNode2.Text = OJ.V(58066);
			secondNode3.Name = OJ.V(58073);
			secondNode3.Text = OJ.V(58073);
			secondNode4.Name = OJ.V(58080);
			secondNode4.Text = OJ.V(58080);
			secondNode5.Name = OJ.V(58087);
			secondNode5.Text = OJ.V(58087);
			secondNode6.Name = OJ.V(58094);
			secondNode6.Text = OJ.V(58094);
			secondNode7.Name = OJ.V(58101);
			secondNode7.Text = OJ.V(58101);
			secondNode8.Name = OJ.V(58108);
			secondNode8.Text = OJ.V(58108);
			secondNode9.Name = OJ.V(58115);
			secondNode9.Text = OJ.V(58115);
			secondNode10.Name = OJ.V(58124);
			secondNode10.Text = OJ.V(58124);
			secondNode11.Name = OJ.V(58133);
			secondNode11.Text = OJ.V(58133);
			secondNode12.Name = OJ.V(58142);
			secondNode12.Text = OJ.V(58142);
			secondNode13.Name = OJ.V(58151);
			secondNode13.Text = OJ.V(58151);
			secondNode14.Name = OJ.V(58160);
			secondNode14.Text = OJ.V(58160);
			secondNode15.Name = OJ.V(58178);
			secondNode15.Text = OJ.V(58178);
			secondNode16.Name = OJ.V(58187);
			secondNode16.Text = OJ.V(58187);
			secondGroupNode.Name = OJ.V(113759);
			secondGroupNode.Text = OJ.V(113882);
			formsTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				firstGroupNode,
				secondGroupNode
			});
			formsTree.Size = new System.Drawing.Size(131, 452);
			formsTree.TabIndex = 0;
			formsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(FormsTree_AfterSelect);
			formPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			formPanel.Location = new System.Drawing.Point(0, 0);
			formPanel.Name = OJ.V(113897);
			formPanel.Size = new System.Drawing.Size(665, 408);
			formPanel.TabIndex = 0;
			closeButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			closeButton.Location = new System.Drawing.Point(534, 420);
			closeButton.Name = OJ.V(113928);
			closeButton.Size = new System.Drawing.Size(75, 23);
			closeButton.TabIndex = 1;
			closeButton.Text = OJ.V(93416);
			closeButton.Click += new System.EventHandler(CloseButton_Click);
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(800, 452);
			Controls.Add(splitContainer);
			Name = OJ.V(113945);
			Text = OJ.V(113982);
			Load += new System.EventHandler(Form_Load);
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (splitContainer)).EndInit();
			splitContainer.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
