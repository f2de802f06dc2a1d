/*
 * Edits a stored text of up to 255 characters: the form's Load reads it from YFI.NV under section
 * A10, and the fileMenu A event writes the box back under the same key.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace A {
public class CH : Form {
IContainer components;
GroupBox groupBox;
TextBox addressTextBox;
VC fileMenu;
public CH(){InitializeComponent();}
void SaveAddressText(
object sender,EventArgs e) {
YFI.NV.QZ("A10"
,"NEWEFILEADDRESSTEXT"
,(
object)addressTextBox.Text);
}
void LoadAddressText(
object sender,EventArgs e) {
addressTextBox.Text=YFI.NV.RU(
"A10"
,"NEWEFILEADDRESSTEXT");
// Puts the caret at the start with nothing selected, so the loaded text is not highlighted.
addressTextBox.Select(
0,0);
 }
protected override void Dispose(bool disposing){if(disposing&&components!=null)components.Dispose();base.Dispose(disposing);}
  void InitializeComponent()
{
  groupBox=new GroupBox();
fileMenu=new VC();
addressTextBox=new TextBox();
  groupBox.SuspendLayout();
  this.SuspendLayout();
  
  //
  // groupBox1
  //
  groupBox.Controls.Add(addressTextBox);
  groupBox.Location=new System.Drawing.Point(13,13);
groupBox.Name="groupBox1";
groupBox.Size=new System.Drawing.Size(600,272);
groupBox.TabIndex=0;
groupBox.TabStop=false;
groupBox.Text="New E-File Home Page Settings";
  //
  // vcFileMenu1
  //
  fileMenu.BackColor=System.Drawing.Color.DeepSkyBlue;
  
  fileMenu.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
  fileMenu.Dock=System.Windows.Forms.DockStyle.Bottom;
  fileMenu.Location=new System.Drawing.Point(0,302);
  fileMenu.Name="vcFileMenu1";
  fileMenu.Size=new System.Drawing.Size(625,46);
  fileMenu.TabIndex=1;
  fileMenu.A+=new System.EventHandler(this.SaveAddressText);
  // 
  // textBox1
  // 
  addressTextBox.Font=new System.Drawing.Font((
"Courier New"),9.75f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
  addressTextBox.Location = new System.Drawing.Point(7, 19);
addressTextBox.MaxLength=255;
addressTextBox.Multiline=true;
addressTextBox.Name="textBox1";
addressTextBox.Size=new System.Drawing.Size(587,238);
addressTextBox.TabIndex=0;
  AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
  AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
  ClientSize=new System.Drawing.Size(625,348);
  Controls.Add(fileMenu);
  Controls.Add(groupBox);
Name="AddressCustomization";
Text="AddressCustomization";
  Load += new System.EventHandler(this.LoadAddressText);
  groupBox.ResumeLayout(false);
groupBox.PerformLayout();
  this.ResumeLayout(false);
}
}
}
