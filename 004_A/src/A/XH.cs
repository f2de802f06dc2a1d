/*
 * Collects and checks a filer's registration details, posts them to a remote gateway and shows the
 * reply as HTML. Load fills the two read-only boxes from values stored under section A24, and the
 * button stays disabled until the agreement box is ticked. The Click handler runs ValidateForm,
 * which first asks the user to confirm any access key already stored, then builds the request.
 * PostRequest sends it synchronously, and ShowResponse either stores the returned access key with
 * the entered fields or lists the reply's errors. The YFI.B language setting picks labels, error
 * wording and which reply element is read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZenleRex.TaxEngine;
namespace A {
public class
XH:Form {
/// <summary>
/// Page prefix that opens a styled body paragraph; every page sent to resultsBrowser is HtmlHeader,
/// then content, then HtmlFooter.
/// </summary>
internal const string HtmlHeader="<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=ISO-8859-1\" /><title>Untitled Document</title><style type=\"text/css\"><!--.style1 {font-size: 14px;font-weight: bold;color: #0000CC;font-family: Verdana, Arial, Helvetica, sans-serif;}.style2 {font-size: 14px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}.style3 {font-size: 16px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}.style4 {font-size: 16px;font-weight: bold;color: #FF0000;font-family: Verdana, Arial, Helvetica, sans-serif;}.style5 {font-size: 12px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}--></style></head><body><p class=\"style2\">";
internal const string HtmlFooter="</p></body></html>";
IContainer components;GroupBox registrationGroupBox;
TextBox effFeeTextBox,effectiveDateTextBox;Label effFeeLabel,effectiveDateLabel;GroupBox addressGroupBox;PictureBox pictureBox;Label efinLabel;TextBox efinTextBox,zipCodeTextBox,phoneTextBox;Label zipCodeLabel,phoneLabel;GroupBox agreementGroupBox;
/// <summary>
/// requestTemplate is the composite format string that activeButton_Click fills with ten arguments;
/// UP always returns false.
/// </summary>
Crownwood.Magic.Controls.GlassButton activeButton;CheckBox agreementCheckBox;VC fileMenu;GroupBox resultsGroupBox;WebBrowser resultsBrowser;public XH(){InitializeComponent();}static string requestTemplate=
">#285370.C!l`&RWe4CKXWcQq'N>^3JvYLZN:;><JX<KX7kpTpni2@jD6@$oXbHnr$C[+*~$RZQ+%nr,=E:]q@,[lPmfJgBoQ&QnoC";public static bool UP{get{return(false);}}
  void XH_Load(
object sender,System.EventArgs e)
  {
fileMenu.R=true;
// The button stays disabled until agreementCheckBox_CheckedChanged sees the box ticked.
activeButton.Enabled=false;
CG.SetThemeColor(activeButton);
Assembly assembly=Assembly.GetExecutingAssembly();
string
assemblyName=assembly.GetName().Name;
System.IO.Stream imageStream;
// Both branches load the same image resource; only the non-English branch rewrites the group
// titles, labels, button and window text.
if(YFI.B==TaxFormLanguage.English)
imageStream=assembly.GetManifestResourceStream(assemblyName+".Resources.MailICON.GIF");
else
{
resultsGroupBox.Text="Test ERO Mode"
;
this.registrationGroupBox.Text=
"STEP 1 - Complete the form below by entering your EFIN (Electronic Filing Identification Number), Effective Date, telephone number and size of Ewe amount to be filed with the E-File. * All fields are Required."
;
effFeeLabel.Text=
"EFIN"
;
effectiveDateLabel.Text=
"Effective Date (MM/DD/YYYY)"
;
addressGroupBox.Text=
"STEP 2 - Please enter the information for the location of where the taxpayer(s) received assistance. In some cases this is the physical location of the ERO."
;
efinLabel.Text=
"ERO Firm Name"
;
zipCodeLabel.Text=
"Address"
;
phoneLabel.Text=
"City, State, Zip Code"
;
agreementGroupBox.Text=
"STEP 3 - Please check the required agreement box before selecting the Test Connection button."
;
activeButton.Text=
"Test &Connection"
;
agreementCheckBox.Text=
"&The taxpayer(s) authorized an electronic return and signed a completed Form 8879 prior to the origination of the return."
;
Text=
"Test E-File"
;
imageStream=assembly.GetManifestResourceStream(assemblyName+".Resources.MailICON.GIF");
}
// A missing resource gives a null stream, and the picture box then gets no background image.
if(imageStream!=(Stream)null)
pictureBox.BackgroundImage=(Bitmap)Image.FromStream(imageStream);
pictureBox.BackgroundImageLayout=ImageLayout.Stretch;
string efin=YFI.NV.RU(
"A24","EFIN");
double effectiveFee=YFI.NV.MU(
"A24","EFFECTIVEFEE");
// An eight-character stored EFIN is shown in effectiveDateTextBox as a slash-separated value.
// Inserting at 6 and then at 4 turns 12345678 into 123456/78 and then 1234/56/78, the
// ten-character shape ValidateForm parses. Values of any other length leave the box unchanged.
if(efin.Length==8)
{
efin=efin.Insert(6,"/");
effectiveDateTextBox.Text=efin.Insert(4,"/");
}
// Zero means no fee is stored, so the fee box stays blank.
if(effectiveFee!=0)effFeeTextBox.Text=CG.FormatAmount(effectiveFee);
 }
/// <summary>
/// Returns true only when a stored access key of four or more characters exists and the user
/// answers anything but Yes. With no such key there is nothing to confirm, and it returns false.
/// </summary>
bool ConfirmCancelled() 
{
string accessKey=YFI.NV.RU("A24","EROACCESSKEY");
if(accessKey.Length<4)return false;
// The location line joins the stored phone, zip and firm EFIN with commas, in that order.
string agreementDate=YFI.NV.RU("A24","AGREEMENTDATETIME")
,phone=YFI.NV
.RU("A24","PHONE")
,zip=YFI.NV.RU("A24","ZIP"
)
,efin=YFI.NV.RU("A24","EROFIRMEFIN"
),location=phone+", "+zip+", "+efin;
string message="";
string caption="";
if(YFI.B==TaxFormLanguage.English)
{
caption="Valid Filing Agreement Selected";
message+="Please confirm the information below is correct before proceeding.\n\n   Agreement Date:\n"+agreementDate+"\n\n   ERO Agreement:\n"+accessKey+"\n\n   Firm Location:\n"+location+"\n\nProceed with filing using E-file?";
}
else
{
caption=
"Valid E-Filing Agreement Selected ";
message+=
" Is the following information correct before proceeding.\n\n AGREEMENT DATE ON FILE WITH IRS:\n"+agreementDate+"\n\n ERO ON FILE WITH IRS:\n"+accessKey+"\n\n LOCATION ON FILE WITH IRS : \n"+location+"\n\n(If information shown is incorrect please enter correct information in the E-Filing registration page) \nOr select yes to proceed with the current information";
}
if(MessageBox.
Show(message,caption,MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)return true;return false;
}
/// <summary>
/// Also true for an empty string, so callers check the length separately.
/// </summary>
bool IsAllDigits(string text){return text.All(char.IsDigit);}
/// <summary>
/// Counts weekdays from start to end, one day at a time, and skips weekdays found in the holiday
/// list. The list mixes dates in the current year with dates in a fixed year, and it puts New
/// Year's Day in the following year.
/// </summary>
static int CountBusinessDays(DateTime start,DateTime end)
  {
    int year=DateTime.Now.Year;
    var newYear = new DateTime(year+1,1,1);
    var goodFriday = new DateTime(2018,3,30);
    var easterMonday = new DateTime(2018,4,2);
    var victoriaDay = new DateTime(2018,5,21);
    var julyHoliday = new DateTime(year,7,2);
    var labourDay = new DateTime(2018,9,3);
    var thanksgiving = new DateTime(2018,10,8);
    var novemberHoliday = new DateTime(year,11,12);
    var christmas = new DateTime(year,12,25);
    var boxingDay = new DateTime(year,12,26);
    var holidays = new[] 
    {
    newYear, goodFriday, easterMonday, victoriaDay, julyHoliday, 
    labourDay, thanksgiving, novemberHoliday, christmas, boxingDay
    };
    // A span longer than ten days skips the walk and returns the raw day count, so a 12-day span
    // returns 12. A date already past leaves the loop unrun and returns zero.
    int count=0,days= (int)(end-start).TotalDays;
    if(days>10)return days;
    bool countNext=true,holiday,weekend;
    while(start<=end)
    {
       holiday=false;
      foreach(var day in holidays)if(day.Equals(start.Date)){holiday=true;break;}
       weekend=start.DayOfWeek==DayOfWeek.Saturday||start.DayOfWeek==DayOfWeek.Sunday;
       if(!weekend&&!holiday)
       {
         if(countNext)count++;
         countNext=true;
       }
       // Only a date that is both a weekend day and a holiday clears countNext, so the next
       // weekday is not counted; that weekday then sets countNext back to true.
       if(weekend&holiday)countNext=false;
       start=start.AddDays(1);
    }
    return count;
}
bool ValidateForm()
{
// A declined confirmation stops validation before any field is checked, and no message is shown.
if(ConfirmCancelled())return false;
// testMode is true for English and only chooses the message wording.
bool testMode=YFI.B==TaxFormLanguage.English;
string errors="";
// The date must be exactly ten characters. Year, month and day are read at positions 0, 5 and 8,
// so 1234/56/78 yields 1234, 56 and 78. Non-digits there make Convert.ToInt32 throw, and an
// impossible month or day makes the DateTime constructor throw, out through the Click handler.
if(effectiveDateTextBox.Text.Length!=10)errors+=testMode?"Invalid Effective Date formatting.  The correct format is YYYY/MM/DD\n\n":"\nInvalid starting date.  Please enter a valid date in the format of YYYY/MM/DD\n";else{
int day=Convert.ToInt32(effectiveDateTextBox.Text.Substring(8,2)),month=Convert.ToInt32(effectiveDateTextBox.Text.Substring(5,2)),year=Convert.ToInt32(effectiveDateTextBox.Text.Substring(0,4));
// From 19:00 local time onward, six business days are required instead of five.
DateTime effectiveDate = new DateTime(year,month,day);int minimumDays=5;if(DateTime.Now.Hour>18)minimumDays=6;
int dateDifferenec=CountBusinessDays(DateTime.Now,effectiveDate);
if(dateDifferenec<minimumDays)
errors+=String.Format(testMode?"Invalid Effective Date - Current rules in effect require worksheets being sent to IRS at least {0} \nbusiness days prior to the date the taxpayer would like the refund deposited.\nIf you did not enter a payout date, the earliest payout would be scheduled for {0} \nbusiness days from the current date.\n\nDon't know which date you should select? Consult the IRS Schedule for Refunds found on IRS.gov for assistance.":"Invalid Effective Date - Current rules in effect require worksheets being sent \nto IRS at least {0} business days prior to the date the taxpayer would like the refund deposited.\nIf you did not enter a payout date, the earliest payout would be scheduled \nfor {0} business days from the current date.\n\nDon't know which date you should select? Consult the IRS Schedule for Refunds found on IRS.gov \nfor assistance.",minimumDays);
}
// The fee is checked as stored under A24, not as shown, because its box is read-only.
double effectiveFee=YFI.NV.MU("A24","EFFECTIVEFEE");
// Each failed check adds its message: the phone must be exactly three digits, the zip exactly five
// and the firm EFIN one to twelve digits. Every message is longer than five characters, so
// errors.Length>5 means at least one check failed.
if(effectiveFee<2||effectiveFee>9999999.99)errors+=testMode?"Active payout value is out of range, Effective Fee value must be between 2-9999999.99.\n\n":"Active payout value is out of range, Effective Fee value must be between \n2-9999999.99.\n\n";if(phoneTextBox.Text.Length!=3||!
IsAllDigits(phoneTextBox.Text))errors+=testMode?"Invalid phone number entered.\n\n":"Invalid phone number.\nPlease verify the telephone number which allows the IRS to call if any questions about the return or correction.\n- it must consist of 10 digits including area code.\n- make sure no other characters were included.";if(zipCodeTextBox.Text.Length!=5||!
IsAllDigits(zipCodeTextBox.Text))errors+=testMode?"Invalid Zip code entered.\n\n":"Invalid zip code.\nZip Code Must have at least 5 digits if not already selected.";if(efinTextBox.Text.Length==0||(efinTextBox.Text.Length>12||!
IsAllDigits(efinTextBox.Text)))errors+=testMode?"Invalid ERO Firm EFIN.\n\n":"E-File Preparer / Firm EFIN Invalid.\nPreparer/Firm EFIN not located or does not meet criteria.  Please verify EFIN used\nis associated with the Preparer Tax Identification Number entered in registration or click on the\nView button to verify it is in correct format. (This must be a valid EIN and must start with the numeral \"5\").";if(errors.Length>5){
resultsBrowser.DocumentText=((HtmlHeader+(testMode?"<font size=4><b>Form Validation DataError:</b></font>":"<font size=4><b>Form Validation Data Error:</b></font>")+errors+HtmlFooter));
return false;}return true;}
void activeButton_Click(
object sender,System.EventArgs e)
  {
if(!ValidateForm())
return;
TaxEngineManager data=YFI.NV;
// Values reach String.Format in this order: YFI.YP, YFI.LP, the XML declaration, the opening
// request tag, data.RP, then the date, fee, phone, zip and EFIN text.
string request = System.String.Format(requestTemplate,YFI.YP,YFI.LP,
"<?xml version=\"1.0\" encoding=\"UTF-8\"?>",
"<OBTRequest>",
data.RP,
effectiveDateTextBox.Text,effFeeTextBox.Text,phoneTextBox.Text,zipCodeTextBox.Text,efinTextBox.Text),url=
"https://efile-gateway.example/gateway/a009xrefp/A.aspx";
// The post and the parse run on the UI thread, so the form waits for the gateway. A network or XML
// error throws out of this handler.
this.ShowResponse(
this.PostRequest(url,request));}
void ShowResponse(string response)
  {
bool testMode=YFI.B==TaxFormLanguage.
English;XmlDocument document=new XmlDocument();
// A null resolver stops the parser from fetching external DTDs or entities named in the reply.
document.XmlResolver=null;
document.LoadXml(response);
string accessKey="",html="";  
XmlNodeList nodes=document.
GetElementsByTagName("accessKey");
if(nodes!=null)
{
if(nodes.Count>0)
accessKey=nodes[0].InnerText;
}
// English reads the first test element and other languages the first active element; the text of
// its first child is used as the page HTML.
nodes=testMode?document.GetElementsByTagName(
"test"):document.GetElementsByTagName(
"active");
if(nodes!=null)
{
if(nodes.Count>0)
html=nodes[0].FirstChild.InnerText;
}
// A key longer than four characters counts as success: the key and the entered fields are stored,
// and the returned HTML is shown.
if(accessKey.Length>4)
{
// Any exception from the five stores or from AI is swallowed, so the success page is shown either
// way.
try
{
YFI.NV.QZ(
"A24"
,"EROACCESSKEY"
,(
object)accessKey);
YFI.NV.QZ(
"A24"
,"PHONE"
,(
object)phoneTextBox.Text);
YFI.NV.QZ(
"A24"
,"ZIP"
,(object)zipCodeTextBox.Text);
YFI.NV.QZ(
"A24"
,"EROFIRMEFIN"
,(
object)efinTextBox.Text);
DateTime now=DateTime.Now;
string agreementDate=now
.ToShortDateString()+" "
+now.ToString(
"HH:ss");
YFI.NV.QZ(
"A24"
,"AGREEMENTDATETIME"
,(
object)agreementDate
);
YFI.NV.AI();
}
catch(Exception)
{
 }

// Each occurrence of the key in the returned HTML becomes a labelled, HTML-encoded copy; the rest
// of the reply is inserted as received.
html=html.Replace(
accessKey,String.Format(
"Sample ERO Access Key = {0}",
WebUtility.HtmlEncode(accessKey)));
resultsBrowser.DocumentText=((HtmlHeader+html+HtmlFooter));
// Disabling both controls prevents a second submission from this form instance. The failure path
// then builds its page from the ats elements.
activeButton.Enabled=agreementCheckBox.Enabled=false;return;}html=HtmlHeader;
nodes=document.GetElementsByTagName(
"ats");
if(nodes!=null)
{
if(nodes.Count>0)
{                   
foreach(XmlNode node in nodes)
{
XmlNodeList children=node.
ChildNodes;
if(children!=null)
{
// An ats element needs at least three children. The first is the heading, the second holds the
// English items and the third the other language's items. Each item's text becomes an encoded list
// entry.
if(children.Count>2)
{
html+="<b><font size=4>"+WebUtility.HtmlEncode(children[0].InnerText)+":</font></b>";
XmlNodeList items=children[testMode?1
:2].
ChildNodes;
html+="<ul>";
foreach(XmlNode
item in items)
{
html+="<li>"
+WebUtility.HtmlEncode(item.InnerText)+"</li>"
;}
html+="</ul>";}}}}}
html+=HtmlFooter;
resultsBrowser.DocumentText=(html);}
string PostRequest(string url,string body)
{
// lock(this) makes concurrent posts from the same form run one at a time.
lock(this){
// SecurityProtocol is process-wide, so the protocol YFI.DP selects here applies to every later
// request in the process.
if(
YFI.DP()){
ServicePointManager.SecurityProtocol=SecurityProtocolType.Tls;
}else ServicePointManager.SecurityProtocol=SecurityProtocolType.Tls12;
HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
byte[] data = new UTF8Encoding().GetBytes(body);request.
Method="POST";
request.ContentType="application/x-www-form-urlencoded";
request.Headers.Add("SOAPAction",
"\"http://efile.la.gov/ObtRsEfile/OBTWebService.asmx?op=ATSandTestConnection\"");
request.AllowAutoRedirect=true;
request.ContentLength=data.Length
;request.Credentials=new NetworkCredential(AE.DV.Z,
AE.DV.S);
Stream requestStream = request.GetRequestStream();
requestStream.Write(data,0,data.Length);
requestStream.Close();
HttpWebResponse response = (HttpWebResponse)request.GetResponse();
Stream responseStream = response.GetResponseStream();
// ContentLength is -1 when the server sends no length, which keeps the 8192 default. Larger
// lengths set the buffer size up to 65536, so 20000 gives 20000 and 100000 gives 65536.
int read = (int)response.ContentLength,bufferSize = 8192;
if(read>bufferSize)
bufferSize=(read>
65536?65536:read);
byte[] buffer = new byte[bufferSize];
StringBuilder result = new StringBuilder(
bufferSize);
// Reads until Read returns 0; the buffer size only sets the chunk size, not the total read.
while((read=responseStream.Read(buffer,0,buffer.Length))!=0)
{
result.Append(
Encoding.UTF8.GetString(buffer,0,read));
}
response.Close();
return result.ToString();}}
void agreementCheckBox_CheckedChanged(
object sender,EventArgs e)
{
// Ticking the box enables the button, and clearing it disables the button again.
activeButton.Enabled=agreementCheckBox.Checked;
}
protected override void Dispose(bool disposing)
  {
if(disposing) {if(components!=null) {components.Dispose();}}
base.Dispose( disposing );
  }
void InitializeComponent()
{
  this.registrationGroupBox = new System.Windows.Forms.GroupBox();
  this.effFeeTextBox = new System.Windows.Forms.TextBox();
  effectiveDateTextBox = new System.Windows.Forms.TextBox();
  effFeeLabel = new System.Windows.Forms.Label();
  effectiveDateLabel = new System.Windows.Forms.Label();
  addressGroupBox = new System.Windows.Forms.GroupBox();
  pictureBox = new System.Windows.Forms.PictureBox();
  efinLabel = new System.Windows.Forms.Label();
  this.efinTextBox = new System.Windows.Forms.TextBox();
  this.zipCodeTextBox = new System.Windows.Forms.TextBox();
  this.phoneTextBox = new System.Windows.Forms.TextBox();
  this.zipCodeLabel = new System.Windows.Forms.Label();
  phoneLabel = new System.Windows.Forms.Label();
  this.agreementGroupBox = new System.Windows.Forms.GroupBox();
  activeButton=new Crownwood.Magic.Controls.GlassButton();
  agreementCheckBox = new System.Windows.Forms.CheckBox();
  resultsGroupBox=new GroupBox();
  resultsBrowser=new WebBrowser();
  fileMenu = new VC();
  this.registrationGroupBox.SuspendLayout();
  addressGroupBox.SuspendLayout();
  ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
  this.agreementGroupBox.SuspendLayout();
  resultsGroupBox.SuspendLayout();
  this.SuspendLayout();
  // 
  // groupBox1
  // 
  this.registrationGroupBox.Controls.Add(this.effFeeTextBox);
  this.registrationGroupBox.Controls.Add(effectiveDateTextBox);
  this.registrationGroupBox.Controls.Add(effFeeLabel);
  this.registrationGroupBox.Controls.Add(effectiveDateLabel);
  this.registrationGroupBox.Location = new System.Drawing.Point(18, 18);
  this.registrationGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.registrationGroupBox.Name = "groupBox1";
  this.registrationGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.registrationGroupBox.Size = new System.Drawing.Size(1007, 117);
  this.registrationGroupBox.TabIndex = 0;
  this.registrationGroupBox.TabStop = false;
  this.registrationGroupBox.Text = "Step 1:  Enter ERO Taxpayer Firm Information Submitted To IRS During Registratio" +
    "n Or Last Electronic Filing";
  // 
  // effFeeTextBox
  // 
  this.effFeeTextBox.Location = new System.Drawing.Point(382, 69);
  this.effFeeTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.effFeeTextBox.Name = "effFeeTextBox";
  this.effFeeTextBox.ReadOnly = true;
  this.effFeeTextBox.Size = new System.Drawing.Size(109, 26);
  this.effFeeTextBox.TabIndex = 3;
  this.effFeeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
  // 
  // effectiveDateTextBox
  // 
  effectiveDateTextBox.Location = new System.Drawing.Point(382, 29);
  effectiveDateTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  effectiveDateTextBox.Name = "effectiveDateTextBox";
  effectiveDateTextBox.ReadOnly = true;
  effectiveDateTextBox.Size = new System.Drawing.Size(194, 26);
  effectiveDateTextBox.TabIndex = 2;
  effectiveDateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
  // 
  // effFeeLabel
  // 
  effFeeLabel.Location = new System.Drawing.Point(118, 71);
  effFeeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
  effFeeLabel.Name = "effFeeLabel";
  effFeeLabel.Size = new System.Drawing.Size(255, 29);
  effFeeLabel.TabIndex = 1;
  effFeeLabel.Text = "Annual Amount Loan To Be Deducted *";
  effFeeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
  // 
  // effectiveDateLabel
  // 
  effectiveDateLabel.Location = new System.Drawing.Point(114, 29);
  effectiveDateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
  effectiveDateLabel.Name = "effectiveDateLabel";
  effectiveDateLabel.Size = new System.Drawing.Size(260, 31);
  effectiveDateLabel.TabIndex = 0;
  effectiveDateLabel.Text = "Last Date Loan To Be Deducted *";
  effectiveDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
  // 
  // groupBox2
  // 
  addressGroupBox.Controls.Add(pictureBox);
  addressGroupBox.Controls.Add(efinLabel);
  addressGroupBox.Controls.Add(this.efinTextBox);
  addressGroupBox.Controls.Add(this.zipCodeTextBox);
  addressGroupBox.Controls.Add(this.phoneTextBox);
  addressGroupBox.Controls.Add(this.zipCodeLabel);
  addressGroupBox.Controls.Add(phoneLabel);
  addressGroupBox.Location = new System.Drawing.Point(18, 145);
  addressGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  addressGroupBox.Name = "groupBox2";
  addressGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
  addressGroupBox.Size = new System.Drawing.Size(1007, 281);
  addressGroupBox.TabIndex = 4;
  addressGroupBox.TabStop = false;
  addressGroupBox.Text = "Step 2:  Enter ERO Taxpayer Firm Phone Number and Address";
  // 
  // pictureBox1
  // 
  pictureBox.Location = new System.Drawing.Point(410, 29);
  pictureBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  pictureBox.Name = "pictureBox1";
  pictureBox.Size = new System.Drawing.Size(589, 237);
  pictureBox.TabIndex = 6;
  pictureBox.TabStop = false;
  // 
  // efinLabel
  // 
  efinLabel.Location = new System.Drawing.Point(63, 194);
  efinLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
  efinLabel.Name = "efinLabel";
  efinLabel.Size = new System.Drawing.Size(181, 29);
  efinLabel.TabIndex = 5;
  efinLabel.Text = "ERO Firm EFIN/PTIN**";
  efinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
  // 
  // efinTextBox
  // 
  this.efinTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
  this.efinTextBox.Location = new System.Drawing.Point(253, 195);
  this.efinTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.efinTextBox.MaxLength = 12;
  this.efinTextBox.Name = "efinTextBox";
  this.efinTextBox.Size = new System.Drawing.Size(147, 26);
  this.efinTextBox.TabIndex = 4;
  // 
  // zipCodeTextBox
  // 
  this.zipCodeTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
  this.zipCodeTextBox.Location = new System.Drawing.Point(253, 131);
  this.zipCodeTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.zipCodeTextBox.MaxLength = 5;
  this.zipCodeTextBox.Name = "zipCodeTextBox";
  this.zipCodeTextBox.Size = new System.Drawing.Size(109, 26);
  this.zipCodeTextBox.TabIndex = 3;
  // 
  // phoneTextBox
  // 
  this.phoneTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
  this.phoneTextBox.Location = new System.Drawing.Point(253, 67);
  this.phoneTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.phoneTextBox.MaxLength = 3;
  this.phoneTextBox.Name = "phoneTextBox";
  this.phoneTextBox.Size = new System.Drawing.Size(74, 26);
  this.phoneTextBox.TabIndex = 2;
  // 
  // zipCodeLabel
  // 
  this.zipCodeLabel.Location = new System.Drawing.Point(34, 130);
  this.zipCodeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
  this.zipCodeLabel.Name = "zipCodeLabel";
  this.zipCodeLabel.Size = new System.Drawing.Size(210, 29);
  this.zipCodeLabel.TabIndex = 1;
  this.zipCodeLabel.Text = "Zip Code *";
  this.zipCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
  // 
  // phoneLabel
  // 
  phoneLabel.Location = new System.Drawing.Point(8, 57);
  phoneLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
  phoneLabel.Name = "phoneLabel";
  phoneLabel.Size = new System.Drawing.Size(236, 46);
  phoneLabel.TabIndex = 0;
  phoneLabel.Text = "Phone Number Include (Area Code) *";
  phoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
  // 
  // groupBox3
  // 
  this.agreementGroupBox.Controls.Add(activeButton);
  this.agreementGroupBox.Controls.Add(agreementCheckBox);
  this.agreementGroupBox.Location = new System.Drawing.Point(19, 436);
  this.agreementGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.agreementGroupBox.Name = "groupBox3";
  this.agreementGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.agreementGroupBox.Size = new System.Drawing.Size(1006, 96);
  this.agreementGroupBox.TabIndex = 5;
  this.agreementGroupBox.TabStop = false;
  this.agreementGroupBox.Text = "Step 3:  ERO choice to file and signed a completed Form 8879 prior to origination" +
    " of the return";
  // 
  // activeButton
  // 
  activeButton.Location = new System.Drawing.Point(746, 17);
  activeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  activeButton.Name = "activeButton";
  activeButton.Size = new System.Drawing.Size(252, 66);
  activeButton.TabIndex = 1;
  activeButton.Text="&Test E-File";
  activeButton.Click+=new System.EventHandler(activeButton_Click);  
  // 
  // checkBox1
  // 
  agreementCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
  agreementCheckBox.Location = new System.Drawing.Point(11, 27);
  agreementCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  agreementCheckBox.Name = "checkBox1";
  agreementCheckBox.Size = new System.Drawing.Size(727, 48);
  agreementCheckBox.TabIndex = 0;
  agreementCheckBox.Text = "The taxpayer(s) authorized an electronic return and signed a completed Form 8879 " +
    "prior to the origination of the return";
  agreementCheckBox.UseVisualStyleBackColor = false;
  agreementCheckBox.CheckedChanged+=new System.EventHandler(agreementCheckBox_CheckedChanged);
  // 
  // IP
  // 
  resultsGroupBox.Controls.Add(this.resultsBrowser);
  resultsGroupBox.Location = new System.Drawing.Point(18, 540);
  resultsGroupBox.Name = "IP";
  resultsGroupBox.Size = new System.Drawing.Size(1007, 179);
  resultsGroupBox.TabIndex = 7;
  resultsGroupBox.TabStop = false;
  resultsGroupBox.Anchor=System.Windows.Forms.AnchorStyles.Top|
  System.Windows.Forms.AnchorStyles.Bottom|
  System.Windows.Forms.AnchorStyles.Left|
  System.Windows.Forms.AnchorStyles.Right;
  resultsGroupBox.Text = "Step 4:  Results From Test E-File";
  // 
  // webBrowser1
  // 
  resultsBrowser.Dock=System.Windows.Forms.DockStyle.Fill;
  resultsBrowser.Location = new System.Drawing.Point(3, 22);
  resultsBrowser.MinimumSize = new System.Drawing.Size(20, 20);
  resultsBrowser.Name = "webBrowser1";
  resultsBrowser.Size = new System.Drawing.Size(1001, 154);
  resultsBrowser.TabIndex = 0;
  // 
  // vcFileMenu1
  // 
  fileMenu.BackColor = System.Drawing.Color.DeepSkyBlue;
  fileMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
  fileMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
  fileMenu.Location = new System.Drawing.Point(0, 730);
  fileMenu.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
  fileMenu.Name = "vcFileMenu1";
  fileMenu.Size = new System.Drawing.Size(1038, 70);
  fileMenu.TabIndex = 6;
  // 
  // Form1
  // 
  this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
  this.ClientSize = new System.Drawing.Size(1038, 800);
  this.Controls.Add(resultsGroupBox);
  this.Controls.Add(this.fileMenu);
  this.Controls.Add(this.agreementGroupBox);
  this.Controls.Add(addressGroupBox);
  this.Controls.Add(this.registrationGroupBox);
  this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
  this.Name = "Form1";
  this.Text = "E-File";
  this.Load+=new System.EventHandler(XH_Load);

  this.registrationGroupBox.ResumeLayout(false);
  this.registrationGroupBox.PerformLayout();
  addressGroupBox.ResumeLayout(false);
  addressGroupBox.PerformLayout();
  ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
  this.agreementGroupBox.ResumeLayout(false);
  resultsGroupBox.ResumeLayout(false);
  this.ResumeLayout(false);

}
}
}
