/*
 * Part of form a: it builds the status text in ZV, opens dialogs and starts processes from event
 * handlers, runs two background HTTP checks, and implements the cursor, error, message, password,
 * title and return callbacks that its interfaces expose. Most members only forward to other
 * members of a, so they take their state from fields and static flags such as LM.TP, YFI.B and
 * a.M. HTTP and process failures are swallowed, so no caller ever sees them.
 */
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using PdfSharp.Drawing;
using ZenleRex.TaxEngine;
using SeriousBit.Licensing;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
namespace A
{
  public partial class a : System.Windows.Forms.Form, IFormLinkDriver, ITaxReturnsMgr
  {
    /// <summary>
    /// Two-string holder; InitT183 stores one in Q.Tag.
    /// </summary>
    private class b
    {
      public string O;
      public string P;
      public b(string O, string P)
      {
        this.O = O;
        this.P = P;
      }
    }
    /// <summary>
    /// Rebuilds ZV.Text in order: optional prefix with remaining count, then a formatted pair (or
    /// two pairs) of values, then an optional suffix. Any exception ends building early, but
    /// ZV.Update after the catch still repaints whatever text was set.
    /// </summary>
    private void BH()
    {
      try
      {
        string text = this.OY.RU(OJ.V(8146), OJ.V(12600));
        string text2 = this.OY.RU(OJ.V(8146), OJ.V(41534));
        if (LM.TP)
        {
          text = this.OY.RU(OJ.V(41551), OJ.V(12600));
          // An 8-character value is blanked here and so falls into the defaults at the length
          // check below.
          if (text.Length == 8)
          {
            text = "";
          }
          text2 = this.OY.RU(OJ.V(41551), OJ.V(12625));
        }
        if (!this.GP || this.XP != null)
        {
          if (LM.TP)
          {
            if (YFI.B == TaxFormLanguage.English)
            {
              this.ZV.Text = OJ.V(73321);
            }
            else
            {
              this.ZV.Text = OJ.V(73354);
            }
          }
          else
          {
            this.ZV.Text = "";
          }
          // Example: WB()=10, KP=3 gives 7; if XP.UsageLeft is 5 the shown count becomes 5.
          int num = this.WB() - this.KP;
          if (this.XP != null && num > this.XP.UsageLeft)
          {
            num = this.XP.UsageLeft;
          }
          if (YFI.B == TaxFormLanguage.English)
          {
            this.ZV.Text = this.ZV.Text + OJ.V(73379) + num.ToString();
          }
          else
          {
            this.ZV.Text = this.ZV.Text + OJ.V(73450) + num.ToString();
          }
        }
        else
        {
          this.ZV.Text = "";
        }
        // Values shorter than 4 characters are swapped for language defaults, and both values are
        // replaced together.
        if (text.Length < 4)
        {
          if (YFI.B == TaxFormLanguage.English)
          {
            text = OJ.V(73517);
            text2 = OJ.V(73552);
          }
          else
          {
            text = OJ.V(73557);
            text2 = OJ.V(73584);
          }
        }
        // Selects the four-value format only for this OY.UI value; the second pair gets the same
        // under-4-characters fallback.
        if (this.OY.UI.Equals(OJ.V(58061)))
        {
          string text3 = this.OY.RU(OJ.V(41551), OJ.V(73589));
          string text4 = this.OY.RU(OJ.V(41551), OJ.V(73608));
          if (text3.Length < 4)
          {
            if (YFI.B == TaxFormLanguage.English)
            {
              text3 = OJ.V(73517);
              text4 = OJ.V(73552);
            }
            else
            {
              text3 = OJ.V(73557);
              text4 = OJ.V(73584);
            }
          }
          if (YFI.B == TaxFormLanguage.English)
          {
            this.ZV.Text += string.Format(OJ.V(73629), new object[]
            {
              text,
              text2,
              text3,
              text4
            });
          }
          else
          {
            this.ZV.Text += string.Format(OJ.V(73827), new object[]
            {
              text,
              text2,
              text3,
              text4
            });
          }
        }
        else if (YFI.B == TaxFormLanguage.English)
        {
          this.ZV.Text += string.Format(OJ.V(74021), text, text2);
        }
        else
        {
          this.ZV.Text += string.Format(OJ.V(74138), text, text2);
        }
        if (LM.TP)
        {
          string text5 = this.OY.RU(OJ.V(41551), OJ.V(74253));
          // The suffix is appended only when text5 has more than one character.
          if (text5.Length > 1)
          {
            if (YFI.B == TaxFormLanguage.English)
            {
              this.ZV.Text = this.ZV.Text + OJ.V(74264) + text5;
            }
            else
            {
              this.ZV.Text = this.ZV.Text + OJ.V(74333) + text5;
            }
          }
        }
      }
      catch (Exception)
      {
      }
      this.ZV.Update();
    }
    private void NH(object sender, string text)
    {
      this.FB(sender, text);
    }
    /// <summary>
    /// Cancels the event whenever MN() returns false.
    /// </summary>
    private void EH(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (!MN())
      {
        e.Cancel = true;
      }
    }
    /// <summary>
    /// On each paint, AutoScroll is switched off and on again for a Crownwood tab page. VP acts as
    /// a one-shot flag, so QP(KP) runs on the first paint after VP is set.
    /// </summary>
    private void HH(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      Crownwood.Magic.Controls.TabPage tabPage = sender as Crownwood.Magic.Controls.TabPage;
      if (tabPage != null)
      {
        tabPage.AutoScroll = false;
        tabPage.AutoScroll = true;
      }
      if (this.VP)
      {
        ZenleRex.TaxEngine.ApplicationStorage.QP(this.KP);
        this.VP = false;
      }
    }
    /// <summary>
    /// ShowDialog does not dispose a modal form when it closes, so the dialog is disposed
    /// explicitly afterwards; CH and GH follow the same pattern.
    /// </summary>
    private void XH(object sender, System.EventArgs e)
    {
      OL oL = new OL();
      oL.ShowDialog(this);
      oL.Dispose();
    }
    private void CH(object sender, System.EventArgs e)
    {
      KC kC = new KC();
      kC.ShowDialog(this);
      kC.Dispose();
    }
    private void GH(object sender, System.EventArgs e)
    {
      EY eY = new EY();
      eY.ShowDialog(this);
      eY.Dispose();
    }
    /// <summary>
    /// When YN.BV is false, a message box is shown instead of the dialog; its caption joins a fixed
    /// string with TaxEngineManager.V.
    /// </summary>
    private void MH(object sender, System.EventArgs e)
    {
      if (!global::A.YN.BV)
      {
        System.Windows.Forms.MessageBox.Show(this, TaxEngineNLS.L(MSGID.FHI), OJ.V(23484) + TaxEngineManager.V, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
      }
      else
      {
        YN yN = new YN();
        yN.ShowDialog(this);
        yN.Dispose();
      }
    }
    /// <summary>
    /// The state argument is ignored; RN is called with null sender and args.
    /// </summary>
    private void DH(object state)
    {
      this.RN(null, null);
    }
    /// <summary>
    /// EP.M() runs before either branch, and WV.Checked picks MS over GS.
    /// </summary>
    private void TH(object sender, System.EventArgs e)
    {
      this.EP.M();
      if (this.WV.Checked)
      {
        this.MS();
        return;
      }
      this.GS();
    }
    private void KH(object sender, System.EventArgs e)
    {
      base.Close();
    }
    /// <summary>
    /// The same XN dialog is opened with an empty first argument, and only the second argument
    /// differs between RH, AH and JH.
    /// </summary>
    private void RH(object sender, System.EventArgs e)
    {
      XN xN = new XN("", OJ.V(13042));
      xN.ShowDialog(this);
    }
    private void AH(object sender, System.EventArgs e)
    {
      XN xN = new XN("", OJ.V(25591));
      xN.ShowDialog(this);
    }
    private void JH(object sender, System.EventArgs e)
    {
      XN xN = new XN("", OJ.V(25564));
      xN.ShowDialog(this);
    }
    private void FH(object sender, System.EventArgs e)
    {
      JE jE = new JE();
      jE.ShowDialog(this);
    }
    private void WH(object sender, System.EventArgs e)
    {
      HH hH = new HH();
      hH.ShowDialog(this);
    }
    /// <summary>
    /// While a.L is set, EE is called with the same string twice and the XE dialog is never shown;
    /// OL does the same with a.S and VU.
    /// </summary>
    private void QH(object sender, System.EventArgs e)
    {
      if (a.L)
      {
        this.EE(OJ.V(74394), OJ.V(74394));
        return;
      }
      XE xE = new XE();
      xE.ShowDialog(this);
    }
    private void OL(object sender, System.EventArgs e)
    {
      if (a.S)
      {
        this.EE(OJ.V(12589), OJ.V(12589));
        return;
      }
      VU vU = new VU();
      vU.ShowDialog(this);
    }
    private void PL(object sender, System.EventArgs e)
    {
      try
      {
        // Close frees the Process object without ending the started process; launch errors are
        // ignored.
        System.Diagnostics.Process.Start(a.M, OJ.V(74405)).Close();
      }
      catch (Exception)
      {
      }
    }
    private void VL(object sender, System.EventArgs e)
    {
      try
      {
        System.Diagnostics.Process.Start(a.M, OJ.V(74426)).Close();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Started on its own thread by LL, so the ten-second Sleep blocks only that thread before a.M
    /// is launched.
    /// </summary>
    private static void IL()
    {
      try
      {
        System.Threading.Thread.Sleep(10000);
        System.Diagnostics.Process.Start(a.M, OJ.V(74445)).Close();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Because this is async void, no caller can observe its exceptions, so they are all caught
    /// here. A null body or one shorter than 30 characters leaves storage untouched.
    /// </summary>
    private static async void JL()
    {
      try
      {
        using (HttpClient httpClient = new HttpClient())
        using (HttpResponseMessage response = await httpClient.GetAsync(OJ.V(741110)))
        using (HttpContent httpContent = response.Content)
        {
          string body = await httpContent.ReadAsStringAsync();
          if (body != null && body.Length >= 30)
          {
            ZenleRex.TaxEngine.ApplicationStorage.Q(OJ.V(741217), OJ.V(14625));
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// The launch happens only when the body is longer than 4 characters and contains TaxFormProcessor.FOP.
    /// </summary>
    private async void LL()
    {
      try
      {
        // IL gets a new thread because the continuation after the await can run on the calling
        // thread, which the ten-second Sleep would otherwise block.
        string url = OJ.V(741254);
        using (HttpClient httpClient = new HttpClient())
        using (HttpResponseMessage response = await httpClient.GetAsync(url))
        using (HttpContent httpContent = response.Content)
        {
          string text = await httpContent.ReadAsStringAsync();
          if (text != null && text.Length > 4)
          {
            if (text.Contains(TaxFormProcessor.FOP))
            {
              System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(a.IL));
              thread.Start();
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    public MS TaxFileExplorer
    {
      get
      {
        return this.DP;
      }
    }
    public bool Enterprise
    {
      get
      {
        return LM.TP;
      }
    }
    public bool DBServicesEnabled
    {
      get
      {
        return LM.KP;
      }
    }
    /// <summary>
    /// true selects the wait cursor; false restores the default.
    /// </summary>
    public void SetCursor(bool O)
    {
      System.Windows.Forms.Cursor cursor;
      if (!O)
      {
        cursor = System.Windows.Forms.Cursors.Default;
      }
      else
      {
        cursor = System.Windows.Forms.Cursors.WaitCursor;
      }
      this.Cursor = cursor;
    }
    /// <summary>
    /// Passes this form as the first argument to CU.
    /// </summary>
    public void ReportError(string O, string P, TaxEngineSeverity V)
    {
      CU(this, O, P, V);
    }
    /// <summary>
    /// Returns true only for Yes. The box is shown without an owner window.
    /// </summary>
    public bool ShowMessage(string O, string P)
    {
      return System.Windows.Forms.MessageBox.Show(O, P, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
    }
    /// <summary>
    /// V reports the outcome: 0 for Cancel and 2 for Retry, both with an empty string, or 1 with
    /// the entered jL.M for any other result.
    /// </summary>
    public string GetPassword(string O, string P, out int V)
    {
      JL jL = new JL();
      V = 0;
      jL.L = O;
      jL.C = P;
      System.Windows.Forms.DialogResult result = jL.ShowDialog(this);
      if (result == System.Windows.Forms.DialogResult.Cancel)
      {
        jL.Dispose();
        return "";
      }
      if (result == System.Windows.Forms.DialogResult.Retry)
      {
        V = 2;
        return "";
      }
      V = 1;
      return jL.M;
    }
    public void CreateReturnUI()
    {
      this.XY();
    }
    public void SetTitle(string O)
    {
      this.Text = O;
    }
    /// <summary>
    /// KV is enabled and MY(true) runs on every call; HP is cleared only when O is true.
    /// </summary>
    public void ReturnLoaded(bool O)
    {
      this.KV.Enabled = true;
      this.MY(true);
      if (O)
      {
        this.HP = null;
      }
    }
    /// <summary>
    /// Forwards to OH with this form as sender.
    /// </summary>
    public void ReturnSelected(int O, TaxProcessor P)
    {
      this.OH(this, O, P);
    }
    /// <summary>
    /// Does nothing unless LM.TP is set, and calls LM.CI before any labels change. In the first
    /// branch, BP gets the same text for both languages. In the second branch, Q.Tag pairs the
    /// non-English Q text with the English one.
    /// </summary>
    public void InitT183()
    {
      if (LM.TP)
      {
        LM.CI();
        if (this.OY.UI.Equals(OJ.V(58061)))
        {
          if (YFI.B == TaxFormLanguage.English)
          {
            this.BP.Text = OJ.V(74460);
            this.Q.Text = OJ.V(74491);
          }
          else
          {
            this.BP.Text = OJ.V(74460);
            this.Q.Text = OJ.V(74548);
          }
          this.Q.Tag = new a.b(OJ.V(74599), OJ.V(74491));
        }
        else
        {
          if (YFI.B == TaxFormLanguage.English)
          {
            this.BP.Text = OJ.V(72356);
            this.Q.Text = OJ.V(52546);
          }
          else
          {
            this.BP.Text = OJ.V(56527);
            this.Q.Text = OJ.V(52517);
          }
          this.Q.Tag = new a.b(OJ.V(52517), OJ.V(52546));
        }
      }
    }
  }
}
