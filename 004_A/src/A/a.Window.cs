/*
 * Holds the main form's window-level behaviour. It saves the current return to a new SQLite file
 * under a save limit, runs the exit sequence, handles the help and zoom menus, builds and paints
 * the controls, provides the static entry point, and runs the transmit and check handlers. GN and
 * MN share the counter KP and the flag VP: a counted save in GN raises KP and sets VP, and MN
 * writes KP to ApplicationStorage only while VP is set. ApplicationStorage.OP() gates counting in
 * GN, the exit dialog in MN and the path taken in NE. HE and NE both finish by passing a string
 * collection to VY with a bool that depends on which source produced it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Win32;
using Crownwood.Magic.Controls;
using ZenleRex.TaxEngine;


namespace A
{
	public partial class a : System.Windows.Forms.Form, IFormLinkDriver, ITaxReturnsMgr
	{
		/// <summary>
		/// Saves OY, plus its partner return when OY.WV is set, into a newly created SQLite file
		/// chosen through MV. When a save would be counted, it first checks the limit from WB() and
		/// the state of XP, and refuses the save with message 212 before any file is touched. Any
		/// exception ends in a single error report through CU that includes the file name and the
		/// exception message.
		/// </summary>
		protected void GN()
		{
			// GN does nothing unless both LM.TP and LM.KP are true. Because of this early return,
			// the LM.TP test in the counting step below always passes, and only
			// ApplicationStorage.OP() decides there.
			if (LM.TP == false)
			{
				return;
			}
			if (LM.KP == false)
			{
				return;
			}

			// shownName starts as a default label, so the catch block has a name to report even
			// when the failure comes before a file is picked.
			string shownName = OJ.V(64208);
			try
			{
				this.MV.Filter = OJ.V(64223);
				// Pre-fills the dialog with XN.
				this.MV.FileName = this.XN;
				if (this.MV.ShowDialog(this) == DialogResult.OK)
				{
					string fileName = this.MV.FileName;
					if (fileName != null)
					{
						if (fileName.Length != 0)
						{
							// A name is kept as typed if it contains the OJ.V(23246) string (the
							// same string UE installs as the decimal separator) or already ends
							// with OJ.V(64199). Only a name with neither gets OJ.V(64199)
							// appended.
							if (fileName.IndexOf(OJ.V(23246)) == -1 && fileName.EndsWith(OJ.V(64199)) == false)
							{
								fileName += OJ.V(64199);
							}
						
							// counted records whether this save raised KP, so the remaining-saves
							// notice appears only after a counted save.
							bool counted = false;
							// The limit applies when GP is false, or whenever an XP object exists,
							// even if GP is true.
							if (this.GP == false || this.XP != null)
							{								
								if (HP == null || this.A.PYP == true)
								{
									// KP is compared with WB() before the old file is deleted, so
									// a refused save leaves any existing file at that path
									// untouched.
									int limit = this.WB();
									// The save is refused when KP has reached the limit, or when
									// XP exists and reports IsTrialActive false or IsHacked true.
									// For example, with a limit of 5 and KP at 5, message 212 is
									// shown with "5".
									if (this.KP >= limit || (this.XP != null && (this.XP.IsTrialActive == false || this.XP.IsHacked == true)))
									{
										// When YFI.B is language 1, the text moves to CU's second
										// slot and the first slot is left empty. The
										// remaining-saves notice below uses the same swap.
										string message = TaxEngineNLS.C((MSGID)212, Convert.ToString(limit));
										string altMessage = "";
										if (YFI.B == (TaxFormLanguage) 1)
										{
											altMessage = message;
											message = "";
										}
										CU(this, message, altMessage, (TaxEngineSeverity) 2);
										// MV is disposed on this refusal path as well as at the
										// end of the OK branch.
										this.MV.Dispose();
										return;
                                    }
								}
							}

							// From here on, an error report names the chosen file instead of the
							// default label.
							shownName = fileName;

							// Deleting first makes the driver start from a new database file
							// rather than from the old file's contents.
							if (File.Exists(fileName))
							{
								File.Delete(fileName);
							}
							// The writer is used in this order: RP(true), VP(), then DI for the
							// main return and any partner, and ZP last, after every DI call on it.
							SQLiteDbDriver writer = new SQLiteDbDriver(fileName);
							writer.RP(true);
							writer.VP();
							this.OY.DI(writer);
							if (this.OY.WV)
							{
								// QV is the partner's index into YFI's list; -1 means no partner
								// is found, so only OY is written.
								int partnerIndex = this.OY.QV;
								if (partnerIndex != -1)
								{
									YFI.MV(partnerIndex).DI(writer);
								}
							}
							writer.ZP();

							// Counting uses the same HP / A.PYP test as the limit check. Here only
							// ApplicationStorage.OP() decides, because LM.TP is known to be true.
							if (HP == null || this.A.PYP == true)
							{
								if ((LM.TP == false || ZenleRex.TaxEngine.ApplicationStorage.OP()))
								{
									if (this.XP != null)
									{
										this.XP.Update();
									}
									// A return with a partner counts twice. KP goes up by 2 and
									// XP.Update runs twice, so KP 3 becomes 5; without a partner,
									// KP 3 becomes 4 with one Update.
									this.KP++;
									if (this.OY.WV)
									{
										this.KP++;
										if (this.XP != null)
										{
											this.XP.Update();
										}
									}
									// VP tells MN that KP changed and must be written to storage
									// on exit.
									this.VP = true;
									counted = true;
								}
							}

							if (counted)
							{
								// The remaining count is WB() minus KP, capped at XP.UsageLeft.
								// For example, with a limit of 10 and KP at 7 the notice shows 3,
								// but if UsageLeft is 1 it shows 1.
								int remaining = this.WB() - this.KP;
								if (this.XP != null)
								{
									if (remaining > this.XP.UsageLeft)
									{
										remaining = this.XP.UsageLeft;
									}
								}
								string message = TaxEngineNLS.C((MSGID)210, Convert.ToString(remaining));
								string altMessage = "";
								if (YFI.B == (TaxFormLanguage) 1)
								{
									altMessage = message;
									message = "";
								}
								// The notice is shown only under the same GP/XP condition that
								// enables the limit check.
								if (this.GP == false || this.XP != null)
								{
									CU(this, message, altMessage, (TaxEngineSeverity) 0);
								}
							}
						}
					}
					// This dispose runs only when the dialog returned OK.
					this.MV.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Both CU slots get the same details: file name, exception message, TaxFormProcessor.JOP, TaxFormProcessor.B
				// and the runtime version.
				CU(this, OJ.V(65807) + shownName + OJ.V(65753) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + Environment.Version.ToString(), OJ.V(65672) + shownName + OJ.V(65788) + ex.Message + OJ.V(62775) + TaxFormProcessor.JOP + OJ.V(62816) + TaxFormProcessor.B + OJ.V(62833) + Environment.Version.ToString(), (TaxEngineSeverity) 2);
			}
		}

		
		/// <summary>
		/// Returns false to cancel the exit. When ApplicationStorage.OP() is true it shows KB, and
		/// choosing Cancel there stops the exit; an exception in that step is swallowed and the
		/// exit continues. It then calls DB() until DP is null or DP.OP reaches 0, and a false
		/// result from DB() cancels. Finally it stores KP if needed, along with the splitter
		/// position and window size.
		/// </summary>
		private bool MN()
		{
			try
			{
				if (ZenleRex.TaxEngine.ApplicationStorage.OP())
				{
					KB exitDialog = new KB();
					if (exitDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						exitDialog.Dispose();
						return false;
					}
				}
			}
			catch (Exception)
			{
			}
			// The loop ends only when DB() returns false or when DP becomes null or its OP becomes
			// 0. It depends on DB() changing one of these.
			while (DP != null&& DP.OP != 0)
			{
				if (this.DB() == false)
				{
					return false;
				}
			}
			// KP is written only after a counted save. Clearing VP keeps a second MN call from
			// writing it again.
			if (this.VP)
			{
				ZenleRex.TaxEngine.ApplicationStorage.QP(this.KP);
				this.VP = false;
			}

			// The splitter distance and the window width and height are stored as strings under
			// three separate keys.
			ZenleRex.TaxEngine.ApplicationStorage.Q(OJ.V(48796), Convert.ToString(this.VI.SplitterDistance));
			ZenleRex.TaxEngine.ApplicationStorage.Q(OJ.V(48761), Convert.ToString(this.Size.Width));
			ZenleRex.TaxEngine.ApplicationStorage.Q(OJ.V(48776), Convert.ToString(this.Size.Height));

			return true;
		}

		
		/// <summary>
		/// Exits the application only when MN allows it; otherwise the form stays open with nothing
		/// changed.
		/// </summary>
		protected void DN(object O, EventArgs P)
		{
			if (this.MN() == false)
			{
				return;
			}
			Application.Exit();
		}
		protected void TN(object O, EventArgs P)
		{
			// Opens the help file named by OJ.V(65890), with this form as its parent.
			Help.ShowHelp(this, OJ.V(65890));
		}
		protected void KN(object O, EventArgs P)
		{
			// SH receives ZP before it is shown.
			SH settingsDialog = new SH();
			settingsDialog.BP = this.ZP;
			DialogResult dialogResult = settingsDialog.ShowDialog(this);
			// Whatever the dialog result, XP is reloaded through PP(ZP), so the limit checks in GN
			// use values from after the dialog.
			this.XP = ZenleRex.TaxEngine.ApplicationStorage.PP(this.ZP);
			settingsDialog.Dispose();
		}
		protected void RN(object O, EventArgs P)
		{
			// Forwards the same sender and arguments to VL.
			this.VL(O, P);
		}

		protected void AN(object O, EventArgs P)
		{
			// Each call creates and shows a new UX window without waiting for it to close.
			UX window = new UX();
			window.Show();
		}

		protected void JN(object O, EventArgs P)
		{
			// The help path is InstallDir plus a suffix chosen by language: OJ.V(62004) for
			// English and OJ.V(62053) otherwise.
			string helpPath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (YFI.B == TaxFormLanguage.English)
			{
				helpPath += OJ.V(62004);
			}
			else
			{
				helpPath += OJ.V(62053);
			}
			// Backslashes become the platform's separator, so the same relative suffix resolves on
			// systems that use '/'.
			helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);

			// The help target is OJ.V(62102) followed by the path, and OJ.V(65963) selects the
			// topic. FN and WN build the identical path and differ only in the topic id.
			Help.ShowHelp(this, OJ.V(62102)
				+ helpPath, HelpNavigator.TopicId, OJ.V(65963));
		}

		private void FN(object O, EventArgs P)
		{
			// Same path building as JN; it opens topic OJ.V(65972).
			string helpPath  = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (YFI.B == TaxFormLanguage.English)
			{
				helpPath += OJ.V(62004);
			}
			else
			{
				helpPath += OJ.V(62053);
			}
			helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);

			Help.ShowHelp(this, OJ.V(62102)
				+ helpPath, HelpNavigator.TopicId, OJ.V(65972));
		}

		private void WN(object O, EventArgs P)
		{
			// Same path building as JN; it opens topic OJ.V(65981).
			string helpPath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
			if (YFI.B == TaxFormLanguage.English)
			{
				helpPath += OJ.V(62004);
			}
			else
			{
				helpPath += OJ.V(62053);
			}
			helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);

			Help.ShowHelp(this, OJ.V(62102)
				+ helpPath, HelpNavigator.TopicId, OJ.V(65981));
		}

		protected void QN(object O, EventArgs P)
		{
			// Handles the zoom menu. The previously checked item in QP is unchecked and the
			// clicked item becomes QP.
			ToolStripMenuItem menuItem = O as ToolStripMenuItem;
			if (menuItem != null)
			{
				this.QP.Checked = false;
				this.QP = menuItem;
				menuItem.Checked = true;
				// Tag must be set on every zoom item, or ToString throws here.
				string zoomTag = menuItem.Tag.ToString();
				// The six tags map to WU values from 75 to 200 in steps of 25. An unrecognised tag
				// leaves WU as it was, but the new item stays checked.
				if (zoomTag == OJ.V(54608))
				{
					this.WU = 75;
				}
				else if (zoomTag == OJ.V(54613))
				{
					this.WU = 100;
				}
				else if (zoomTag == OJ.V(54620))
				{
					this.WU = 125;
				}
				else if (zoomTag == OJ.V(54627))
				{
					this.WU = 150;
				}
				else if (zoomTag == OJ.V(54634))
				{
					this.WU = 175;
				}
				else if (zoomTag == OJ.V(54641))
				{
					this.WU = 200;
				}
			}
			// WU is stored and the form repainted even when the sender was not a
			// ToolStripMenuItem, in which case the old value is saved again.
			ZenleRex.TaxEngine.ApplicationStorage.Q(OJ.V(65990), Convert.ToString(this.WU));
			
			this.Refresh();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing ZI also disposes the components created with it (GV, CV and TV). T, K and
			// every element of R must be non-null here, or Dispose throws.
			if( disposing )
			{
				if (ZI != null) 
				{
					ZI.Dispose();
				}
				this.T.Dispose();
				this.K.Dispose();
				for (int index = 0; index < this.R.Length; index++)
				{
					this.R[index].Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void VE()
		{
            // ZI is created first because GV, CV and TV take it as their container.
            this.ZI = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(a));
            this.FP = new System.Windows.Forms.MenuStrip();
            this.ZV = new System.Windows.Forms.StatusBar();
            this.UV = new Crownwood.Magic.Controls.TabControl();
            this.GV = new System.Windows.Forms.ImageList(this.ZI);
            this.YV = new Crownwood.Magic.Controls.TabPage();
            this.EV = new Crownwood.Magic.Controls.TabbedGroups();
            this.SV = new Crownwood.Magic.Controls.TabPage();
            this.HV = new Crownwood.Magic.Controls.TabbedGroups();
            this.BV = new Crownwood.Magic.Controls.TabPage();
            this.XV = new Crownwood.Magic.Controls.TabbedGroups();
            this.NV = new Crownwood.Magic.Controls.TabPage();
            this.RV = new System.Windows.Forms.GroupBox();
            this.QV = new System.Windows.Forms.GroupBox();
            this.WV = new System.Windows.Forms.CheckBox();
            this.AV = new Crownwood.Magic.Controls.TabPage();
            this.JV = new Crownwood.Magic.Controls.TabPage();
            this.FV = new Crownwood.Magic.Controls.TabPage();
            this.CV = new System.Windows.Forms.MainMenu(this.ZI);
            this.MV = new System.Windows.Forms.SaveFileDialog();
            this.DV = new System.Windows.Forms.OpenFileDialog();
            this.TV = new System.Windows.Forms.Timer(this.ZI);
            this.OI = new System.Windows.Forms.TabControl();
            this.PI = new System.Windows.Forms.TabPage();
            this.II = new System.Windows.Forms.RichTextBox();
            this.VI = new System.Windows.Forms.SplitContainer();
            this.KV = new ZX();
            // Layout is suspended on every container, and BeginInit is called on the three
            // TabbedGroups, before properties are set. Everything is resumed at the end, so layout
            // runs once for the whole tree.
            this.UV.SuspendLayout();
            this.YV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EV)).BeginInit();
            this.SV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HV)).BeginInit();
            this.BV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XV)).BeginInit();
            this.NV.SuspendLayout();
            this.RV.SuspendLayout();
            this.OI.SuspendLayout();
            this.PI.SuspendLayout();
            this.VI.Panel1.SuspendLayout();
            this.VI.Panel2.SuspendLayout();
            this.VI.SuspendLayout();
            this.SuspendLayout();
            // 
            // FP
            // 
            this.FP.BackColor = System.Drawing.Color.White;
            this.FP.Font = new System.Drawing.Font(OJ.V(8505), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.FP.Location = new System.Drawing.Point(0, 0);
            this.FP.Name = OJ.V(66013);
            // 1120 is the client width; the menu strip is 24 pixels high.
            this.FP.Size = new System.Drawing.Size(1120, 24);
            this.FP.TabIndex = 0;
            this.FP.Text = OJ.V(66013);
            // 
            // ZV
            // 
            this.ZV.Location = new System.Drawing.Point(0, 903);
            this.ZV.Name = OJ.V(66038);
            this.ZV.Font = new System.Drawing.Font(OJ.V(8505), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.ZV.Size = new System.Drawing.Size(1120, 22);
            this.ZV.TabIndex = 1;
            this.ZV.Text = OJ.V(8182);
            // 
            // UV
            // 
            this.UV.AutoScroll = true;
            this.UV.BackColor = System.Drawing.SystemColors.Window;
            this.UV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UV.IDEPixelArea = true;
            this.UV.ImageList = this.GV;
            this.UV.Location = new System.Drawing.Point(0, 0);
            this.UV.Name = OJ.V(66059);
            this.UV.SelectedIndex = 0;
            this.UV.SelectedTab = this.YV;
            this.UV.Size = new System.Drawing.Size(1120, 695);
            this.UV.TabIndex = 99;
            // UV gets five pages in this order, so SelectedIndex 0 is YV.
            this.UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
            this.YV,
            this.SV,
            this.BV,
            this.NV,
            this.AV});
            // 
            // GV
            // 
            this.GV.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(OJ.V(66082))));
            this.GV.TransparentColor = System.Drawing.Color.Transparent;
            // Twenty-five images, indices 0 to 24, get empty keys. Pages refer to them by index
            // only: YV and SV use 4 and BV uses 5.
            this.GV.Images.SetKeyName(0, "");
            this.GV.Images.SetKeyName(1, "");
            this.GV.Images.SetKeyName(2, "");
            this.GV.Images.SetKeyName(3, "");
            this.GV.Images.SetKeyName(4, "");
            this.GV.Images.SetKeyName(5, "");
            this.GV.Images.SetKeyName(6, "");
            this.GV.Images.SetKeyName(7, "");
            this.GV.Images.SetKeyName(8, "");
            this.GV.Images.SetKeyName(9, "");
            this.GV.Images.SetKeyName(10, "");
            this.GV.Images.SetKeyName(11, "");
            this.GV.Images.SetKeyName(12, "");
            this.GV.Images.SetKeyName(13, "");
            this.GV.Images.SetKeyName(14, "");
            this.GV.Images.SetKeyName(15, "");
            this.GV.Images.SetKeyName(16, "");
            this.GV.Images.SetKeyName(17, "");
            this.GV.Images.SetKeyName(18, "");
            this.GV.Images.SetKeyName(19, "");
            this.GV.Images.SetKeyName(20, "");
            this.GV.Images.SetKeyName(21, "");
            this.GV.Images.SetKeyName(22, "");
            this.GV.Images.SetKeyName(23, "");
            this.GV.Images.SetKeyName(24, "");
            // 
            // YV
            // 
            this.YV.AutoScroll = true;
            this.YV.Controls.Add(this.EV);
            this.YV.ImageIndex = 4;
            this.YV.Location = new System.Drawing.Point(0, 0);
            this.YV.Name = OJ.V(66127);
            this.YV.Size = new System.Drawing.Size(1120, 670);
            this.YV.TabIndex = 0;
            this.YV.Title = OJ.V(66152);
            // 
            // EV
            // 
            this.EV.AllowDrop = true;
            this.EV.AtLeastOneLeaf = true;
            this.EV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EV.Location = new System.Drawing.Point(0, 0);
            this.EV.Name = OJ.V(66173);
            this.EV.ProminentLeaf = null;
            this.EV.ResizeBarColor = System.Drawing.SystemColors.Control;
            this.EV.Size = new System.Drawing.Size(1120, 670);
            this.EV.TabIndex = 0;
            // 
            // SV
            // 
            this.SV.AutoScroll = true;
            this.SV.Controls.Add(this.HV);
            this.SV.ImageIndex = 4;
            this.SV.Location = new System.Drawing.Point(0, 0);
            this.SV.Name = OJ.V(66206);
            this.SV.Selected = false;
            this.SV.Size = new System.Drawing.Size(1120, 670);
            this.SV.TabIndex = 1;
            this.SV.Title = OJ.V(66243);
            // 
            // HV
            // 
            this.HV.AllowDrop = true;
            this.HV.AtLeastOneLeaf = true;
            this.HV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HV.Location = new System.Drawing.Point(0, 0);
            this.HV.Name = OJ.V(66270);
            this.HV.ProminentLeaf = null;
            this.HV.ResizeBarColor = System.Drawing.SystemColors.Control;
            this.HV.Size = new System.Drawing.Size(1120, 670);
            this.HV.TabIndex = 0;
            // 
            // BV
            // 
            this.BV.AutoScroll = true;
            this.BV.Controls.Add(this.XV);
            this.BV.ImageIndex = 5;
            this.BV.Location = new System.Drawing.Point(0, 0);
            this.BV.Name = OJ.V(66315);
            this.BV.Selected = false;
            this.BV.Size = new System.Drawing.Size(1120, 670);
            this.BV.TabIndex = 2;
            this.BV.Title = OJ.V(66358);
            // 
            // XV
            // 
            this.XV.AllowDrop = true;
            this.XV.AtLeastOneLeaf = true;
            this.XV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XV.Location = new System.Drawing.Point(0, 0);
            this.XV.Name = OJ.V(66391);
            this.XV.ProminentLeaf = null;
            this.XV.ResizeBarColor = System.Drawing.SystemColors.Control;
            this.XV.Size = new System.Drawing.Size(1120, 670);
            this.XV.TabIndex = 0;
            // 
            // NV
            // 
            this.NV.AutoScroll = true;
            this.NV.BackColor = System.Drawing.SystemColors.Window;
            this.NV.Controls.Add(this.RV);
            this.NV.Icon = ((System.Drawing.Icon)(resources.GetObject(OJ.V(66442))));
            this.NV.Location = new System.Drawing.Point(0, 0);
            this.NV.Name = OJ.V(66479);
            this.NV.Selected = false;
            this.NV.Size = new System.Drawing.Size(1120, 670);
            this.NV.TabIndex = 3;
            this.NV.Title = OJ.V(66506);
            // 
            // RV
            // 
            this.RV.Controls.Add(this.QV);
            this.RV.Controls.Add(this.WV);
            this.RV.Dock = System.Windows.Forms.DockStyle.Left;
            this.RV.Location = new System.Drawing.Point(0, 0);
            this.RV.Name = OJ.V(66521);
            this.RV.Size = new System.Drawing.Size(112, 670);
            this.RV.TabIndex = 0;
            this.RV.TabStop = false;
            // RV and QV are painted with gradients by IE and ZE.
            this.RV.Paint += new System.Windows.Forms.PaintEventHandler(this.IE);
            // 
            // QV
            // 
            this.QV.Location = new System.Drawing.Point(0, 55);
            this.QV.Name = OJ.V(66550);
            this.QV.Size = new System.Drawing.Size(112, 300);
            this.QV.TabIndex = 1;
            this.QV.TabStop = false;
            this.QV.Paint += new System.Windows.Forms.PaintEventHandler(this.ZE);
            // 
            // WV
            // 
            this.WV.BackColor = System.Drawing.Color.Transparent;
            this.WV.Location = new System.Drawing.Point(8, 16);
            this.WV.Name = OJ.V(66581);
            this.WV.Size = new System.Drawing.Size(88, 40);
            this.WV.TabIndex = 0;
            this.WV.Text = OJ.V(66602);
            this.WV.UseVisualStyleBackColor = false;
            // Toggling WV calls TH.
            this.WV.CheckedChanged += new System.EventHandler(this.TH);
            // 
            // AV
            // 
            this.AV.BackColor = System.Drawing.Color.WhiteSmoke;
            this.AV.Location = new System.Drawing.Point(0, 0);
            this.AV.Name = OJ.V(66633);
            this.AV.Selected = false;
            this.AV.Size = new System.Drawing.Size(1120, 670);
            this.AV.TabIndex = 4;
            this.AV.Title = OJ.V(66652);
            // 
            // JV
            // 
            this.JV.Location = new System.Drawing.Point(0, 0);
            this.JV.Name = OJ.V(66673);
            this.JV.Selected = false;
            this.JV.Size = new System.Drawing.Size(1120, 814);
            this.JV.TabIndex = 5;
            this.JV.Title = OJ.V(54939);
            // 
            // FV
            // 
            this.FV.AutoScroll = true;
            this.FV.BackColor = System.Drawing.SystemColors.Control;
            this.FV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FV.Location = new System.Drawing.Point(0, 0);
            this.FV.Name = OJ.V(66690);
            this.FV.Selected = false;
            this.FV.Size = new System.Drawing.Size(1120, 814);
            this.FV.TabIndex = 6;
            this.FV.Title = OJ.V(66713);
            // 
            // OI
            // 
            this.OI.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.OI.Controls.Add(this.PI);
            this.OI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OI.Font = new System.Drawing.Font(OJ.V(8505), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OI.Location = new System.Drawing.Point(0, 0);
            this.OI.Multiline = true;
            this.OI.Name = OJ.V(66740);
            this.OI.SelectedIndex = 0;
            this.OI.Size = new System.Drawing.Size(1120, 114);
            this.OI.TabIndex = 6;
            // 
            // PI
            // 
            this.PI.Controls.Add(this.II);
            this.PI.Location = new System.Drawing.Point(25, 4);
            this.PI.Name = OJ.V(66763);
            this.PI.Padding = new System.Windows.Forms.Padding(3);
            this.PI.Size = new System.Drawing.Size(1091, 106);
            this.PI.TabIndex = 0;
            this.PI.Text = OJ.V(66780);
            this.PI.UseVisualStyleBackColor = true;
            // 
            // II
            // 
            this.II.BackColor = System.Drawing.SystemColors.Window;
            this.II.BulletIndent = 3;
            this.II.Dock = System.Windows.Forms.DockStyle.Fill;
            this.II.Font = new System.Drawing.Font(OJ.V(8505), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.II.Location = new System.Drawing.Point(3, 3);
            this.II.Name = OJ.V(66797);
            this.II.ReadOnly = true;
            this.II.Size = new System.Drawing.Size(1085, 100);
            this.II.TabIndex = 0;
            this.II.Text = "";
            // 
            // VI
            // 
            this.VI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VI.Location = new System.Drawing.Point(0, 90);
            this.VI.Name = OJ.V(66836);
            // With horizontal orientation, UV sits above OI. SplitterDistance 695 matches UV's
            // height, and 695 plus OI's 114 plus a 4-pixel splitter gives VI's 813.
            this.VI.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // VI.Panel1
            // 
            this.VI.Panel1.Controls.Add(this.UV);
            // 
            // VI.Panel2
            // 
            this.VI.Panel2.Controls.Add(this.OI);
            this.VI.Size = new System.Drawing.Size(1120, 813);
            // This is only the starting position; MN stores the user's current SplitterDistance on
            // exit.
            this.VI.SplitterDistance = 695;
            this.VI.TabIndex = 100;
            // 
            // KV
            // 
            this.KV.IV = System.Drawing.Color.RoyalBlue;
            this.KV.SV = 1;
            this.KV.Dock = System.Windows.Forms.DockStyle.Top;
            // KV starts at y 24, just below FP, and is 66 high, so VI begins at 24 + 66 = 90.
            this.KV.Location = new System.Drawing.Point(0, 24);
            this.KV.Name = OJ.V(66867);
            this.KV.Size = new System.Drawing.Size(1120, 66);
            this.KV.TabIndex = 5;
            // 
            // a
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1120, 925);
            this.Controls.Add(this.VI);
            this.Controls.Add(this.ZV);
            this.Controls.Add(this.KV);
            this.Controls.Add(this.FP);
            // The form's Menu is the MainMenu CV, while the MenuStrip FP is added as an ordinary
            // control.
            this.Menu = this.CV;
            this.Name = OJ.V(66886);
            this.Text = OJ.V(54081);
            // YE runs when the form loads.
            this.Load += new System.EventHandler(this.YE);
            this.UV.ResumeLayout(false);
            this.YV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EV)).EndInit();
            this.SV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HV)).EndInit();
            this.BV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.XV)).EndInit();
            this.NV.ResumeLayout(false);
            this.RV.ResumeLayout(false);
            this.OI.ResumeLayout(false);
            this.PI.ResumeLayout(false);
            this.VI.Panel1.ResumeLayout(false);
            this.VI.Panel2.ResumeLayout(false);
            this.VI.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		private void IE(object O, PaintEventArgs P)
		{
            // Fills RV's whole client area with a horizontal gradient that runs from the tab theme
            // colour at the left edge to white at the right.
            Graphics g = P.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.RV.Size.Width, this.RV.Size.Height);
            Brush b = new LinearGradientBrush(rect, Crownwood.Magic.Controls.TabControl.ThemeColor,
                          Color.White, LinearGradientMode.Horizontal);
            g.FillRectangle(b, rect);			
		}

        private void ZE(object O, PaintEventArgs P)
		{
            // Same gradient as IE, sized to QV.
            Graphics g = P.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.QV.Size.Width, this.QV.Size.Height);
            Brush b = new LinearGradientBrush(rect, Crownwood.Magic.Controls.TabControl.ThemeColor,
                          Color.White, LinearGradientMode.Horizontal);
            g.FillRectangle(b, rect);
		}
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void UE(string[] O)
		{
			// Entry point. It installs a culture based on the current one but with its number
			// format replaced: decimal separator OJ.V(23246), empty group separator, two decimals
			// and currency symbol OJ.V(66911), so no thousands grouping appears in formatted
			// numbers. It then runs form a with the command-line arguments.
			a mainForm = null;
			try
			{
				CultureInfo cultureInfo = null;
				NumberFormatInfo numberFormat = new NumberFormatInfo();
				numberFormat.NumberDecimalSeparator = OJ.V(23246);
				numberFormat.NumberGroupSeparator = "";
				numberFormat.NumberDecimalDigits = 2;
				numberFormat.CurrencySymbol = OJ.V(66911);
				try
				{
					// Building a culture from the LCID can throw; the error is swallowed and the
					// name-based fallback below is used instead.
					cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.LCID);
					cultureInfo.NumberFormat = numberFormat;
				}
				catch (Exception)
				{
				}
				if (cultureInfo != null)
				{
					Application.CurrentCulture = cultureInfo;
				}
				else
				{
					// The fallback copies the culture by name and applies the same number format,
					// so both paths end with that format installed.
					cultureInfo = new CultureInfo(Application.CurrentCulture.Name);
					cultureInfo.NumberFormat = numberFormat;
					Application.CurrentCulture = cultureInfo;
				}
				// Visual styles are enabled before any window is created, and TaxEngineNLS.Z() is
				// called before the form's constructor.
				Application.EnableVisualStyles();
				Application.DoEvents();
				TaxEngineNLS.Z();
				mainForm = new a(O);
				Application.Run(mainForm);
			}
			catch (Exception ex)
			{
				// mainForm is still null if the constructor threw, so BB runs only for a form that
				// was created.
				if (mainForm != null)
				{
					mainForm.BB();
				}
				// An exception whose message equals OJ.V(66914) ends the program silently; any
				// other shows its message, source and stack trace in XG.
				if (ex.Message.Equals(OJ.V(66914)) == false)
				{
					XG errorDialog = new XG(OJ.V(66933) + ex.Message + OJ.V(66968) + ex.Source + OJ.V(67003) + ex.StackTrace);
					errorDialog.ShowDialog();
					errorDialog.Dispose();
				}
			}
		}
		private void YE(object O, EventArgs P)
		{
			// The title is OJ.V(48268) followed by TaxEngineManager.V.
			this.Text = OJ.V(48268) + TaxEngineManager.V;
			// IL runs on a new thread, so Load returns without waiting for it.
			Thread thread = new Thread(new ThreadStart(IL));
			thread.Start();
		}
		private void SE(object O, EventArgs P)
		{
			// SE and BE differ only in the flag they pass to NE, which forwards it to TB.
			this.NE(true);
		}
		private void BE(object O, EventArgs P)
		{
			this.NE(false);
		}
		private void NE(bool O)
		{
			// isFirstLanguage is read up front but used only in the branch where V is true.
			bool isFirstLanguage = YFI.B == TaxFormLanguage.English;
			// When ApplicationStorage.OP() is true, OS takes over and no transmit dialog is shown.
			if (ZenleRex.TaxEngine.ApplicationStorage.OP())
			{
				this.OS();
				return;
			}
			// The steps stop, in this order, if EB() does not return Yes or if OY.WP is false.
			if (EB() != DialogResult.Yes)
			{
				return;
			}
			if (this.OY.WP == false)
			{
				return;
			}
			// When V is true, the user gets a message in the current language and no dialog opens.
			if (this.V == true)
			{
				if (isFirstLanguage)
				{
					DialogResult dialogResult = MessageBox.Show(this, OJ.V(67028), OJ.V(67490), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					DialogResult dialogResult = MessageBox.Show(this, OJ.V(67573), OJ.V(68397), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				return;
			}
			TB transmitDialog = new TB(this.OY, this.A, this.JP, this.AP, this.V, O);
			transmitDialog.ShowDialog(this);
			// If VN has items it is passed with true; IN is consulted only when VN is null or
			// empty, and is passed with false.
			if (transmitDialog.VN != null && transmitDialog.VN.Count > 0)
			{
				this.VY(transmitDialog.VN, true);
			}
			else if (transmitDialog.IN != null)
			{
				if (transmitDialog.IN.Count > 0)
				{
					this.VY(transmitDialog.IN, false);
				}
			}
			transmitDialog.Dispose();
		}
		private void EE(string O, string P)
		{
			// Callers pass both texts. O fills OJ.V(68506) for English, and P fills OJ.V(69625)
			// for the other language.
			if (YFI.B == TaxFormLanguage.English)
			{
				MessageBox.Show(this, string.Format(OJ.V(68506), O), OJ.V(69590), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show(this, string.Format(OJ.V(69625), P), OJ.V(70419), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		private void HE(object O, EventArgs P)
		{
			// Runs the check. OY.MZ is held true while FP's list is between DA and OJ. BA's result
			// goes to VY with true when non-empty, A.XA()'s result goes with false when non-empty,
			// and VY gets the empty collection with false when both are empty.
			StringCollection stringCollection = new StringCollection();
			NetfileEfileHandlerInterface formList = this.OY.FP;
			bool isOpen = false;
			try
			{
				this.OY.MZ = true;
				formList.DA();
				// isOpen is true only after DA succeeded and before OJ ran, so the finally block
				// calls OJ once if BA throws, and never a second time.
				isOpen = true;
				// A must be a TaxFormProcessor here, or the cast throws.
				stringCollection = formList.BA(((TaxFormProcessor)this.A).VJ.Equals(OJ.V(58061)));
				formList.OJ();
				isOpen = false;
				this.OY.MZ = false;
				if (stringCollection.Count != 0)
				{
					this.VY(stringCollection, true);
					return;
				}
				// XA is consulted only when BA returned an empty collection.
				stringCollection = ((TaxFormProcessor)this.A).XA();
				if (stringCollection.Count != 0)
				{
					this.VY(stringCollection, false);
					return;
				}
			}
			finally
			{
				// This cleanup also runs on the early returns, but by then OJ has already run and
				// MZ is false, so it does nothing.
				if (isOpen)
				{
					formList.OJ();
				}
				if (this.OY.MZ)
				{
					this.OY.MZ = false;
				}
			}
			// Reached only when both lists were empty; VY then receives the empty collection with
			// false.
			this.VY(stringCollection, false);
		}
	}
}
