/*
 * Shows a rich-text document embedded in the assembly. The caller sets O to a resource file name
 * before the form loads, and Load reads "<assembly name>.Resources." plus O into the RichTextBox.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
namespace A {
public class GH:Form {
public string O;
System.ComponentModel.IContainer components;
VC fileMenu;
private System.Windows.Forms.RichTextBox richTextBox;
public GH(){InitializeComponent();}
void GH_Load(
object sender,EventArgs e) {
fileMenu.R=true;
// Any exception from the lookup or the load is swallowed, leaving the box empty.
try
{
Assembly assembly=Assembly.GetExecutingAssembly();
string assemblyName=assembly.GetName().Name;
Stream stream=assembly.GetManifestResourceStream(assemblyName+".Resources."+this.O);
this.richTextBox.LoadFile(stream,RichTextBoxStreamType.RichText);
}
catch(Exception){}
}
protected override void Dispose(bool disposing){if(disposing){if(components!=null){components.Dispose();}}base.Dispose(disposing);}
  void InitializeComponent()
{
fileMenu=new VC();
this.richTextBox=new System.Windows.Forms.RichTextBox();
this.SuspendLayout();
  //
  // vcFileMenu1
  //
  fileMenu.BackColor=System.Drawing.Color.DeepSkyBlue;
  fileMenu.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
  fileMenu.Dock=System.Windows.Forms.DockStyle.Bottom;
  fileMenu.Location=new System.Drawing.Point(0,697);
  fileMenu.Margin=new System.Windows.Forms.Padding(4,5,4,5);
  fileMenu.Name="vcFileMenu1";
  fileMenu.Size=new System.Drawing.Size(1180,70);
  fileMenu.TabIndex=0;
//
// richTextBox1
//
this.richTextBox.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
this.richTextBox.Location=new System.Drawing.Point(0,1);
this.richTextBox.Name="richTextBox1";
this.richTextBox.Size=new System.Drawing.Size(1180,700);
this.richTextBox.TabIndex=1;
this.richTextBox.Text="";
  AutoScaleDimensions=new System.Drawing.SizeF(9F,20F);
  AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
  ClientSize=new System.Drawing.Size(1180,767);
  Controls.Add(this.richTextBox);
  Controls.Add(fileMenu);
  FormBorderStyle=System.Windows.Forms.FormBorderStyle.SizableToolWindow;
  Name="TermsAndConditions";
  Text="Terms And Conditions";
  Load += new System.EventHandler(this.GH_Load);
  this.ResumeLayout(false);
}
}
}
