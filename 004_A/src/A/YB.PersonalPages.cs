/*
 * Handles the personal and entity pages of a wizard form. Load handlers copy values from the ET
 * engine into the page controls, validation runs as the user types to lock or unlock the wizard's
 * Next button, and save handlers write changed values back through ET.QZ when a page is left. The
 * DM and TM flags let each load run only once until its matching save (EK or HK) clears the flag.
 * Number, name and date changes are also mirrored to a second record (index ET.QV or engine ET.OI)
 * when ET.WV is set. Navigation skips pages whose Tag equals a marker value, and YV marks a
 * confirmed cancel so the saves do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using ZenleRex.TaxEngine;
namespace A {
	public partial class YB:Form {
		/// <summary>
		/// Releases the TmpQuebecTaxProcessor instances that HK may create, calling OYP and
		/// clearing each field so a later HK can create fresh ones; GC.Collect runs only when UV
		/// was set.
		/// </summary>
		private void GT(object sender, System.EventArgs e) {
			if (this.ZV != null) {
				this.ZV.OYP();
				this.ZV = null;
			}
			if (UV != null) {
				UV.OYP();
				UV = null;
				System.GC.Collect();
			}
		}
		private void MT(object sender, System.EventArgs e) {
			this.VL.Visible = this.SH.Checked;
		}
		private void DT(object sender, System.EventArgs e) {
			// Only a text of exactly four characters moves focus to BS and runs BF; other lengths
			// do nothing.
			if (this.HS.Text.Length == 4) {
				this.BS.Focus();
				BF();
			}
		}
		/// <summary>
		/// Only page K triggers EK; EK ignores its sender and arguments, so nulls are passed.
		/// </summary>
		private void TT(WizardPage page, WizardControl wizard) {
			if (page == this.K) {
				EK(null, null);
			}
		}
		private void KT(object sender, System.EventArgs e) {
			this.Hide();
		}
		private void RT(object sender, System.EventArgs e) {
			JT();
		}

		/// <summary>Checks the common fields.
		/// Enables or locks "Next" button.</summary>
		private void JT() {
			// Next is locked first, so every early return below leaves it locked; only the final
			// birth-date branch can unlock it.
			D.EnableNextButton = WizardControl.Status.No;
			if(this.TU.Checked==false && this.KU.Checked==false && this.QE.Checked==false) {
				return;
			}
			if(this.ZP.Text.Length==0) {
				return;
			}
			if(this.UP.Text.Length==0) {
				return;
			}
			// Each of the three parts must hold exactly three characters, so the value built below
			// always has nine characters.
			if(this.RP.Text.Length!=3) {
				return;
			}
			if(this.AP.Text.Length!=3) {
				return;
			}
			if(this.JP.Text.Length!=3) {
				return;
			}
			// The stored value is compared with the typed one so the duplicate check runs only
			// when the user changed it.
			int nOldSSN=System.Convert.ToInt32(ET.JU(OJ.V(8146),OJ.V(48511)));
			int nSSN=System.Convert.ToInt32(this.RP.Text+this.AP.Text+this.JP.Text);

			// this checks if the number was changed and the new one is legal:
			if(nOldSSN!=nSSN && ET.IZ(nSSN) ) {
				// bChecked true means the typed number is rejected as a duplicate.
				bool bChecked=true;
				// This is the value stored in the other record at index ET.QV.
				int nReportedSSN=System.Convert.ToInt32(ET.JU(ET.QV,OJ.V(8146),OJ.V(48511)));
				if(this.SV==true && nReportedSSN==nSSN) {
					bChecked=false;
				}
				if(nReportedSSN==nSSN) {
					// When a second engine exists, the user decides; Yes sets VV, which EK later
					// uses to swap numbers between the engines, and cancels the rejection.
					if(ET.WV==true) {
						DialogResult result=System.Windows.Forms.MessageBox.Show(TaxEngineNLS.L(MSGID.CoupleClientQuestion),OJ.V(23484)+TaxEngineManager.V,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						this.VV=(result==DialogResult.Yes);
						bChecked=!this.VV;
					}
				}
				if(bChecked==true) {
					ET.EY(TaxEngineSeverity.Error,MSGID.DuplicatePin);
					// All three parts are cleared and focus returns to the first, with Next still
					// locked.
					this.RP.Text=this.AP.Text=this.JP.Text="";
					this.RP.Focus();
					return;
				}
			}

			// Zero or a value failing QN is rejected even when unchanged.
			if(nSSN==0 || ZenleRex.Graphics.TaxFormBaseText.QN(nSSN)==false) {
				ET.EY(TaxEngineSeverity.Error,MSGID.InvalidPin);
				this.RP.Text=this.AP.Text=this.JP.Text="";
				this.RP.Focus();
				return;
			}

			// this checks if the birth date is already valid
			if(this.LP.Text.Length==4 && this.PS.SelectedIndex!=-1 && this.GP.SelectedIndex!=-1) {
				int nYear=0;
				// The year must parse and lie between 1900 and TaxEngineManager.P inclusive;
				// otherwise only the year box is cleared.
				if(Int32.TryParse(this.LP.Text,out nYear)==false || nYear<1900 || nYear>TaxEngineManager.P) {
					ET.EY(TaxEngineSeverity.Error,MSGID.InvalidYear);
					this.LP.Text="";
					return;
				}
				// Birth date is already full and Ok
				this.D.EnableNextButton=WizardControl.Status.Yes;
			}
		}

		private void FT(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Setting Handled to true drops the key, so only digits and control keys such as
			// Backspace reach the boxes.
			if(Char.IsDigit(e.KeyChar)==true || Char.IsControl(e.KeyChar)==true) {
				e.Handled=false;
			} else {
				e.Handled=true;
			}
			if(sender.Equals(this.RP)) {
				// KeyPress fires before the key is added to Text, so a length of two means this
				// keystroke is the third and focus advances.
				if(RP.Text.Length==2) {
					this.AP.Focus();
				}
			} else if(sender.Equals(this.AP)) {
				if(this.AP.Text.Length==2) {
					this.JP.Focus();
				}
			} else if(sender.Equals(this.JP)) {
				if(this.JP.Text.Length==2) {
					// From the last part, focus jumps to the year only if a full four-digit year
					// is not already there.
					if(this.LP.Text.Length!=4) {
						this.LP.Focus();
					}
				}
			}
			// JT sees the text as it was before this keystroke.
			JT();
		}

		private void WT(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			JT();
		}

		private void QT(object sender, System.EventArgs e) {
			// The form is hidden, not closed, with XD and an OK result for the caller to read.
			this.XD=true;
			this.DialogResult=DialogResult.OK;
			this.Hide();
		}

		private void PK(object sender, System.ComponentModel.CancelEventArgs e) {
            try
            {
                // While AD.VP is true, Next is blocked and a message is shown in the current UI
                // language.
                if (this.AD != null && this.AD.VP == true)
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        DialogResult result = System.Windows.Forms.MessageBox.Show(this, OJ.V(351989));
                    }
                    else
                    {
                        DialogResult res = System.Windows.Forms.MessageBox.Show(this, OJ.V(352193));
                    }
                    e.Cancel = true;
                    return;
                }

                // Scans forward past marked pages; e.g. on page 2 with pages 3 and 4 marked, i
                // ends at 5.
                int i = this.D.SelectedIndex;
                while (++i < this.D.WizardPages.Count && this.D.WizardPages[i].Tag != null && (this.D.WizardPages[i].Tag.Equals(OJ.V(25585)))) ;

                // From page JS, Next returns to page 1 instead of moving forward.
                if (this.D.SelectedIndex == this.D.WizardPages.IndexOf(this.JS))
                {
                    e.Cancel = true;
                    this.D.SelectedIndex = 1;
                    return;
                }

                // do not proceed with next until we pass tag for marked pages
                if (i != (this.D.SelectedIndex + 1))
                {
                    // The default one-page move is cancelled and the wizard jumps straight to i.
                    e.Cancel = true;
                    this.D.SelectedIndex = i;
                }
            }
            catch (Exception cE) { }
		}
		private void VK(object sender, System.ComponentModel.CancelEventArgs e) {
            try
            {
                // Mirrors the forward scan; e.g. on page 5 with page 4 marked and page 3 not, i
                // ends at 3.
                int i = this.D.SelectedIndex;
                while (--i >= 0 && this.D.WizardPages[i].Tag != null && (this.D.WizardPages[i].Tag.Equals(OJ.V(25585)))) ;
                // do not proceed with back until we pass tag for marked pages
                if (i != (this.D.SelectedIndex - 1))
                {
                    e.Cancel = true;
                    this.D.SelectedIndex = i;
                }
            }
            catch (Exception cE) { }
		}
		private void IK(object sender, System.EventArgs e) {
			if(ZK()==true) {
				// YV makes EK and HK return at once, so nothing typed is saved after a confirmed
				// cancel.
				this.YV=true;
				this.Hide();
			}
		}

		/// <summary>Asks a user to confirm entry abort.</summary>
		private bool ZK() {
			// The question text depends on the UI language; only a Yes answer returns true.
			string strQuestion=OJ.V(352449);
			if(YFI.B==TaxFormLanguage.French) {
				strQuestion=OJ.V(352562);
			}
			DialogResult result=MessageBox.Show(strQuestion,OJ.V(23484)+TaxEngineManager.V,MessageBoxButtons.YesNo);
			if(result==DialogResult.Yes) {
				return true;
			}
			return false;
		}
		private void UK(object sender, System.EventArgs e) {

		}

		private void YK(object sender, System.EventArgs e) {
		}

		/// <summary>Initializes the personal page controls with the current data.</summary>
		private void BK(object sender, System.EventArgs e) {
			// The guard keeps edits from being overwritten when the page is re-entered before EK
			// clears DM.
			if(this.DM==true) {
				return;
			}
			this.DM=true;

			// BV locks Finish and SV locks Back for this page.
			if(this.BV) {
				D.EnableFinishButton=WizardControl.Status.No;
			} else {
				D.EnableFinishButton=WizardControl.Status.Yes;
			}
			D.EnableNextButton=WizardControl.Status.No;
			if(this.SV) {
				D.EnableBackButton=WizardControl.Status.No;
			}

			this.ZP.Text=ET.JU(OJ.V(8146),OJ.V(8163)).ToString();
			this.UP.Text=ET.JU(OJ.V(8146),OJ.V(8185)).ToString();
			if(this.ZP.Text.Length!=0) {
				if(YFI.B==TaxFormLanguage.English) {
					this.Text=OJ.V(352692)+this.ZP.Text+OJ.V(8182)+this.UP.Text;
				}else{
					this.Text=OJ.V(352755)+this.ZP.Text+OJ.V(8182)+this.UP.Text;
				}
			}
			this.AU.Text=ET.JU(OJ.V(8146),OJ.V(195198)).ToString();
			string strTaxType=ET.JU(OJ.V(8146),OJ.V(352818)).ToString();
			// The stored type selects one of three boxes; any other value clears all three, which
			// keeps Next locked.
			if(strTaxType.Equals(OJ.V(14625))==true) {
				this.TU.Checked=true;
			} else if(strTaxType.Equals(OJ.V(48756))==true) {
				this.KU.Checked=true;
			} else if(strTaxType.Equals(OJ.V(73584))==true) {
				this.QE.Checked=true;
			} else {
				this.TU.Checked=false;
				this.KU.Checked=false;
				this.QE.Checked=false;
			}

			// IndexOf gives -1 for a value not in the list, leaving nothing selected.
			this.GU.SelectedIndex=this.GU.Items.IndexOf(ET.JU(OJ.V(8146),OJ.V(352841)));

			int nSSN=System.Convert.ToInt32(ET.JU(OJ.V(8146),OJ.V(48511)));
			string strDOB=ET.JU(OJ.V(8146),OJ.V(352852)).ToString();
			// 555555555 and 0 both count as no value and leave the three parts blank.
			if(nSSN==555555555 || nSSN==0) {
				this.RP.Text="";
				this.AP.Text="";
				this.JP.Text="";
			} else {
				string strPIN=System.Convert.ToString(nSSN);
				// An eight-digit value is prefixed with OJ.V(10540), the prefix EK uses to pad
				// months and days; only a nine-character result is split into three groups of
				// three.
				if(strPIN.Length==8) {
					strPIN=OJ.V(10540)+strPIN;
				}
				if(strPIN.Length==9) {
					this.RP.Text=strPIN.Substring(0,3);
					this.AP.Text=strPIN.Substring(3,3);
					this.JP.Text=strPIN.Substring(6,3);
				}
			}
			// The date is stored as year, month, day in eight characters; e.g. 19750304 gives year
			// 1975, month index 2 and day index 3.
			if(strDOB.Length==8) {
				this.LP.Text=strDOB.Substring(0,4);
				int nMonth=System.Convert.ToInt32(strDOB.Substring(4,2));
				int nDay=System.Convert.ToInt32(strDOB.Substring(6,2));
				this.PS.SelectedIndex=nMonth-1;
				this.GP.SelectedIndex=nDay-1;
			}

			// set locked/unlocked next status:
			if(this.ZP.Text.Length==0 || this.UP.Text.Length==0 || this.RP.Text.Length==0 || this.AP.Text.Length==0 || this.JP.Text.Length==0 ||
				this.TU.Checked==false && this.KU.Checked==false && this.QE.Checked==false ) {
				D.EnableNextButton=WizardControl.Status.No;
			} else {
				D.EnableNextButton=WizardControl.Status.Yes;
			}
			// store previous values:
			this.WP=ZP.Text;
			this.QP=UP.Text;
			this.OV=nSSN;
			this.PV=-1;
			this.VV=false;
		}

		private void NK(string firstName,string lastName) {
			string sTitle=OJ.V(23484);
			// Both the window text and the wizard title get the same string, with a prefix chosen
			// by LM.TP.
			if(global::A.LM.TP==true) {
				sTitle=OJ.V(48268);
			}

			if(YFI.B==TaxFormLanguage.English) {
				this.Text=((this.D.Title=sTitle+TaxEngineManager.V+OJ.V(352875)+firstName+OJ.V(8182)+lastName));
			} else {
				this.Text=((this.D.Title=sTitle+TaxEngineManager.V+OJ.V(352920)+firstName+OJ.V(8182)+lastName));
			}
		}

		private void EK(object sender, System.EventArgs e) {
			// DM is cleared before the cancel check, so BK reloads the page on its next entry
			// either way.
			this.DM=false;
			if(YV==true) {
				return;
			} // cancel clicked

			this.Cursor=Cursors.WaitCursor;
			this.NK(this.ZP.Text,this.UP.Text);
			// The number is saved only if at least one part has text; an invalid value reports
			// InvalidPin but the fields below are still saved.
			if(this.RP.Text.Length!=0 || this.AP.Text.Length!=0 || this.JP.Text.Length!=0) {
				string strPIN=this.RP.Text + this.AP.Text + this.JP.Text;
				int nSSN=System.Convert.ToInt32(strPIN);
				if(strPIN.Length!=9 || nSSN==0 || ZenleRex.Graphics.TaxFormBaseText.QN(nSSN)==false) {
					ET.EY(TaxEngineSeverity.Error,MSGID.InvalidPin);
				} else {
					// The engine is updated only when the number differs from the one loaded in
					// BK, and IV records the change.
					if(this.OV!=nSSN) {
						int nOldSSN=this.OV;
						this.IV=true;
						ET.RP=nSSN;
						ET.QZ(OJ.V(8146),OJ.V(48511),0,nSSN);
						ET.RP=nSSN; // To set new SSN
						this.OV=nSSN;
						// The second engine dFI records the new number under another field. If the
						// user chose Yes in JT (VV), this engine records the old number in that
						// field, dFI takes the old number as its own, and PV keeps it.
						if(ET.WV==true) {
							if(ET.QV!=-1) {
								TaxEngineManager dFI=ET.OI;

								dFI.QZ(OJ.V(8146),OJ.V(48737),0,nSSN);
								if(this.VV==true) {
									ET.QZ(OJ.V(8146),OJ.V(48737),0,nOldSSN);
									dFI.RP=nOldSSN;
									dFI.QZ(OJ.V(8146),OJ.V(48511),0,nOldSSN);
									dFI.RP=nOldSSN;
									PV=nOldSSN;
								}
							}
						}
					}
				}
			}
			// Names are written only when changed since BK, and are mirrored to record ET.QV when
			// a second record exists.
			if(this.WP.Equals(this.ZP.Text)==false) {
				ET.QZ(OJ.V(8146),OJ.V(8163),0,this.ZP.Text);
				if(ET.WV==true) {
					if(ET.QV!=-1) {
						ET.QZ(ET.QV,OJ.V(8146),OJ.V(63420),0,this.ZP.Text);
					}
				}
			}
			if(this.QP.Equals(this.UP.Text)==false) {
				ET.QZ(OJ.V(8146),OJ.V(8185),0,this.UP.Text);
				if(ET.WV==true) {
					if(ET.QV!=-1) {
						ET.QZ(ET.QV,OJ.V(8146),OJ.V(71483),0,this.UP.Text);
					}
				}
			}
			ET.QZ(OJ.V(8146),OJ.V(195198),0,this.AU.Text);

			// Any state other than TU or KU checked writes the third value.
			if(TU.Checked==true) {
				ET.QZ(OJ.V(8146),OJ.V(352818),0,OJ.V(14625));
			} else if(this.KU.Checked==true) {
				ET.QZ(OJ.V(8146),OJ.V(352818),0,OJ.V(48756));
			} else { // QE.Checked
				ET.QZ(OJ.V(8146),OJ.V(352818),0,OJ.V(73584));
			}
			if(GU.SelectedIndex!=-1) {
				ET.QZ(OJ.V(8146),OJ.V(352841),0,GU.SelectedItem);
			}

			if(this.LP.Text.Length==4 && this.PS.SelectedIndex!=-1 && this.GP.SelectedIndex!=-1) {
				// Indices below 9 (months or days 1 to 9) get the prefix, giving the
				// eight-character form BK parses; e.g. year 1975, month index 2 and day index 3
				// give 1975, prefix, 3, prefix, 4.
				string strMonth=(PS.SelectedIndex<9 ? OJ.V(10540):"") + System.Convert.ToString(PS.SelectedIndex+1);
				string strDay=(GP.SelectedIndex<9 ? OJ.V(10540):"") + System.Convert.ToString(GP.SelectedIndex+1);
				string strBirthDate=ET.JU(OJ.V(8146),OJ.V(352852)).ToString();
				string sNewDOB = this.LP.Text + strMonth + strDay;
				// The date is written and mirrored only when it differs from the stored one.
				if(sNewDOB.Equals(strBirthDate)==false) {

					ET.QZ(OJ.V(8146),OJ.V(352852),0,sNewDOB);
					this.IV=true;
					if(ET.WV==true) {
						if(ET.QV!=-1) {
							ET.QZ(ET.QV,OJ.V(8146),OJ.V(352965),0,sNewDOB);
						}
					}
				}
			}
			// The PM box is stored under a separate section key as one of two values.
			ET.QZ(OJ.V(41602),OJ.V(352984),(this.PM.Checked==true?OJ.V(14625):OJ.V(48756)));
			this.Cursor=Cursors.Default;
		}

		private void HK(object sender, System.EventArgs e) { // Entity last page:
			if(YV==true) {
				return;
			} // cancel clicked

			// Clearing TM lets CK reload the entity page on its next entry.
			this.TM=false;
			try {
				this.Cursor=Cursors.WaitCursor;

				// check a tag for entity type:
				if(this.AI.SelectedItem!=null && this.AI.SelectedIndex!=-1) {
					// The listed entity types give page SY a normal tag; any other type gives it
					// the marker tag, so PK and VK skip SY.
					if(this.AI.SelectedItem.Equals(OJ.V(59048)) || this.AI.SelectedItem.Equals(OJ.V(59103)) || 
						this.AI.SelectedItem.Equals(OJ.V(58750)) || this.AI.SelectedItem.Equals(OJ.V(58676)) ||
						this.AI.SelectedItem.Equals(OJ.V(58709)) || this.AI.SelectedItem.Equals(OJ.V(59146)) ||
						this.AI.SelectedItem.Equals(OJ.V(58801)) ) {
						this.SY.Tag=OJ.V(8417);
					} else {
						this.SY.Tag=OJ.V(25585); 
					}
				}
				// Client data for any type, place it here to use for personal tax too
				this.ET.QZ(OJ.V(8146),OJ.V(26146),0,this.GV.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(352995),0,this.IX.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(353010),0,this.ZX.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(353031),0,this.XV.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(353052),0,this.FU.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(353063),0,this.DE.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(353068),0,this.VH.Text);
				this.ET.QZ(OJ.V(8146),OJ.V(26160),0,this.DV.SelectedItem);

				// A number is saved only when every part has its full length; otherwise an empty
				// string replaces any stored value.
				if(this.WI.Text.Length==3 && this.QI.Text.Length==3) {
					string strWorkNumberPart = this.WI.Text + this.QI.Text;
					this.ET.QZ(OJ.V(8146),OJ.V(25826),0,strWorkNumberPart);
				} else {
					this.ET.QZ(OJ.V(8146),OJ.V(25826),0,"");
				}

				if(this.PZ.Text.Length==3 && this.JI.Text.Length==3 && this.VZ.Text.Length==4) {
					string strHomeNumberPart = this.PZ.Text + this.JI.Text + this.VZ.Text;
					this.ET.QZ(OJ.V(8146), OJ.V(195069), 0, strHomeNumberPart);
				} else {
					this.ET.QZ(OJ.V(8146),OJ.V(195069),0,"");
				}

				if(this.OZ.Text.Length==3 && this.FI.Text.Length==3 && this.IZ.Text.Length==4) {
					string strCellNumberPart = this.OZ.Text + this.FI.Text + this.IZ.Text;
					this.ET.QZ(OJ.V(8146),OJ.V(195099),0,strCellNumberPart);
					if(this.SX.Text.Length!=0) {
						int nPinPart = 0;
						// SX is saved only if it parses as an integer; non-numeric text leaves the
						// stored value unchanged.
						if(Int32.TryParse(this.SX.Text,out nPinPart)==true) {
							this.ET.QZ(OJ.V(8146),OJ.V(353081),0,this.SX.Text);
						}
					} else {
						this.ET.QZ(OJ.V(8146),OJ.V(353081),0,"");
					}
				} else {
					this.ET.QZ(OJ.V(8146),OJ.V(195099),0,"");
					this.ET.QZ(OJ.V(8146),OJ.V(353081),0,"");
				}

				if(this.AI.SelectedItem!=null && this.AI.SelectedIndex!=-1) {
					// A changed entity type is written, mirrored to record ET.QV when ET.WV is
					// set, and flagged in IV.
					if(this.AI.SelectedItem.Equals(ET.JU(OJ.V(8146), OJ.V(58629)))==false) {
						this.ET.QZ(OJ.V(8146),OJ.V(58629),0,this.AI.SelectedItem);
						if(this.ET.WV==true) {
							this.ET.QZ(this.ET.QV,OJ.V(8146),OJ.V(58629),0,this.AI.SelectedItem);
						}
						this.IV=true;
					}
				}
				// For this type, BV is called on each engine and a processor is created only when
				// BV is set and none exists yet; GT releases them.
				if(this.AI.SelectedItem!=null && this.AI.SelectedItem.Equals(OJ.V(59048))) {
					this.ET.BV();
					if(this.BV==true && this.ZV==null) {
						this.ZV=new TmpQuebecTaxProcessor(ET);
					}
					if(this.ET.WV==true) {
						TaxEngineManager uET=this.ET.OI;
						if(uET!=null) {
							uET.BV();
							if(this.BV==true && this.UV==null) {
								this.UV=new TmpQuebecTaxProcessor(uET);
							}
						}
					}
				}

				if(this.JV.SelectedIndex!=-1) {
					if(this.JV.SelectedItem.Equals(this.ET.JU(OJ.V(8146),OJ.V(353092)))==false) {
						this.ET.QZ(OJ.V(8146),OJ.V(353092),0,this.JV.SelectedItem);
					}
				}
				if(WV.SelectedIndex!=-1) {
					if(this.WV.SelectedItem.Equals(this.ET.JU(OJ.V(8146),OJ.V(353105)))==false) {
						this.ET.QZ(OJ.V(8146),OJ.V(353105),0,this.WV.SelectedItem);
					}
				}
				// With neither box checked, the stored value is left as it was.
				if(this.MX.Checked==true) {
					this.ET.QZ(OJ.V(8146),OJ.V(353120),OJ.V(14625));
				} else if(this.GX.Checked==true) {
					this.ET.QZ(OJ.V(8146),OJ.V(353120),OJ.V(48756));
				}

				if(this.KX.Checked==true) {
					// The date is formatted as year, month, day with one-digit parts padded; e.g.
					// 2023-3-7 gives 2023, prefix, 3, prefix, 7.
					string strTerminationDate = System.Convert.ToString(this.TX.Value.Year) + 
						(this.TX.Value.Month<10 ? OJ.V(10540):"") + System.Convert.ToString(this.TX.Value.Month) + 
						(this.TX.Value.Day<10 ? OJ.V(10540):"") + System.Convert.ToString(this.TX.Value.Day);
					this.ET.QZ(OJ.V(8146),OJ.V(353131),strTerminationDate);
				} else {
					this.ET.QZ(OJ.V(8146),OJ.V(353131),"");
				}
				this.Cursor=Cursors.Default;
			} catch(Exception ex) {
				this.Cursor=Cursors.Default;
			}
		}
		/// <summary>Checks if the required entity fields are entered.
		/// Then enables Next button.</summary>
		private void XK() {
			// Next needs GV text, a DV choice, both three-character WI and QI parts, and an AI
			// choice.
			if(this.GV.Text.Length!=0 && this.DV.SelectedIndex!=-1 && this.WI.Text.Length==3 && this.QI.Text.Length==3 && this.AI.SelectedIndex!=-1) {
				this.D.EnableNextButton=WizardControl.Status.Yes;
			} else {
				this.D.EnableNextButton=WizardControl.Status.No;
			}
		}

		private void CK(object sender, System.EventArgs e) {
			// TM keeps the load to one run until HK clears it.
			if(this.TM==true) {
				return;
			}
			this.TM=true;

			if(this.BV) {
				D.EnableFinishButton=WizardControl.Status.No;
			} else {
				D.EnableFinishButton=WizardControl.Status.Yes;
			}
			D.EnableNextButton=WizardControl.Status.No;
			// entity names autocomplete
			string strAgentName=ET.JU(OJ.V(8146), OJ.V(353142)).ToString();
			string strBusinessName=ET.JU(OJ.V(8146), OJ.V(353031)).ToString();
			// When DD is set and no business name is stored, a stored agent name is used in its
			// place.
			if(this.DD==true) {
				if(strBusinessName.Length==0) {
					if(strAgentName.Length>0) {
						this.XV.Text=strAgentName;
					} else {
						this.XV.Text=strBusinessName;
					}
				} else {
					this.XV.Text=strBusinessName;
				}
			} else {
				this.XV.Text=strBusinessName;
			}
			this.IX.Text=ET.JU(OJ.V(8146), OJ.V(352995)).ToString();
			this.ZX.Text=ET.JU(OJ.V(8146), OJ.V(353010)).ToString();
			this.FU.Text=ET.JU(OJ.V(8146), OJ.V(353052)).ToString();
			this.VH.Text=ET.JU(OJ.V(8146), OJ.V(353068)).ToString();
			this.DE.Text=ET.JU(OJ.V(8146), OJ.V(353063)).ToString();
			this.GV.Text=ET.JU(OJ.V(8146), OJ.V(26146)).ToString();
			// Empty GV and an unmatched DV fall back to values from YFI.S when it exists.
			if(GV.Text.Length==0) {
				if(YFI.S!=null) {
					GV.Text=YFI.S.Q;
				}
			}
			this.DV.SelectedIndex=this.DV.Items.IndexOf(ET.JU(OJ.V(8146), OJ.V(26160)));
			if(this.DV.SelectedIndex==-1) {
				if(YFI.S!=null) {
					DV.SelectedIndex=DV.Items.IndexOf(ET.BI(YFI.S.OP));
				}
			}
			string strWorkNumber=ET.JU(OJ.V(8146),OJ.V(25826)).ToString();
			// Six characters split 3 and 3, ten characters split 3, 3 and 4, matching how HK saves
			// them; other lengths leave the boxes as they were.
			if(strWorkNumber.Length==6) {
				this.WI.Text=strWorkNumber.Substring(0,3);
				this.QI.Text=strWorkNumber.Substring(3,3);
			}
			strWorkNumber=ET.JU(OJ.V(8146),OJ.V(195069)).ToString();
			if(strWorkNumber.Length==10) {
				this.PZ.Text=strWorkNumber.Substring(0,3);
				this.JI.Text=strWorkNumber.Substring(3,3);
				this.VZ.Text=strWorkNumber.Substring(6,4);
			}
			strWorkNumber=ET.JU(OJ.V(8146),OJ.V(195099)).ToString();
			if(strWorkNumber.Length==10) {
				this.OZ.Text=strWorkNumber.Substring(0,3);
				this.FI.Text=strWorkNumber.Substring(3,3);
				this.IZ.Text=strWorkNumber.Substring(6,4);
			}
			this.SX.Text=ET.JU(OJ.V(8146),OJ.V(353081)).ToString();
			// Stored values pass through UF before being looked up in the lists.
			this.AI.SelectedIndex=this.AI.Items.IndexOf(this.UF(this.ET.JU(OJ.V(8146),OJ.V(58629))));
			if(this.AI.SelectedIndex==-1) {
				if(YFI.S!=null) {
					this.AI.SelectedIndex=this.AI.Items.IndexOf(UF(YFI.S.OP));
				}
			}
			this.JV.SelectedIndex=this.JV.Items.IndexOf(this.UF(this.ET.JU(OJ.V(8146),OJ.V(353092))));
			WV.SelectedIndex=WV.Items.IndexOf(this.UF(this.ET.JU(OJ.V(8146),OJ.V(353105))));
			this.MX.Checked=this.ET.RU(OJ.V(8146),OJ.V(353120)).Equals(OJ.V(14625));
			GX.Checked=this.ET.RU(OJ.V(8146),OJ.V(353120)).Equals(OJ.V(48756));
			string strDate=this.ET.RU(OJ.V(8146),OJ.V(353131));
			// Only an eight-character date checks KX and sets TX; anything else unchecks KX.
			if(strDate.Length==8) {
				int nMonth=System.Convert.ToInt32(strDate.Substring(4,2));
				int nDay=System.Convert.ToInt32(strDate.Substring(6,2));
				int nYear=System.Convert.ToInt32(strDate.Substring(0,4));
				this.KX.Checked=true;
				this.TX.Value=new System.DateTime(nYear,nMonth,nDay);
			} else {
				this.KX.Checked=false;
			}

			this.JG.Text=this.ET.RU(OJ.V(8146),OJ.V(353159));

			this.XK(); // enable or disable the Next button
		}

		private void GK() { // Sub menu check
			// Indices above 1 unlock Next directly; 0 or 1 need an amount of at least 1 or LY
			// checked, e.g. an amount of 0.5 keeps Next locked unless LY is checked.
			if(this.NH.SelectedIndex==-1) {
				return;
			}
			D.EnableNextButton=WizardControl.Status.No;
			if(this.NH.SelectedIndex>1) {
				D.EnableNextButton=WizardControl.Status.Yes;
			} else {
				if(this.NH.SelectedIndex!=-1) {
					double nIncome=0;
					if(VI.Text.Length!=0) {
						nIncome=global::A.CG.ParseAmount(this.VI.Text);
					}
					if(nIncome<1 && this.LY.Checked==false) {
						// require income unless the minister box is checked
						D.EnableNextButton=WizardControl.Status.No;
					} else {
						D.EnableNextButton=WizardControl.Status.Yes;
					}
				}
			}
		}
		/// <summary>Checks the first and last characters and that there are no control symbols (# and &amp;).</summary>
		/// <param name="O">Input string.</param>
		/// <returns>true if standard number format.</returns>
		public bool MK(string O) {
			// E.g. "A1B" passes, while "-A1" or "A#1" fails.
			char[] cC=O.ToCharArray();
			int nLast=cC.Length-1;
			if(char.IsLetter(cC[nLast])==false && char.IsNumber(cC[nLast])==false || char.IsLetter(cC[0])==false && char.IsNumber(cC[0])==false) {
				return false;
			}
			for(int i=0; i<=nLast; i++) {
				if(cC[i]=='#') {
					return false;
				} else if(cC[i]=='&') {
					return false;
				}
			}
			return true;
		}
		/// <summary>Checks that the text starts with a letter, ends with a letter or a dot
		/// and has no digits, slashes or ampersands.</summary>
		/// <param name="text">Input string.</param>
		/// <returns>true if standard text format.</returns>
		private bool DK(string text) {
			// E.g. "St. Jean." passes; "Jean2", ".Jean" and "A/B" fail.
			char[] cC=text.ToCharArray();
			int nLast=cC.Length-1;
			if(char.IsLetter(cC[nLast])==false && cC[nLast]!='.' || char.IsLetter(cC[0])==false) {
				return false;
			}
			if(cC[0]=='.') {
				return false;
			}
			for(int i=0; i<=nLast; i++) {
				if(char.IsNumber(cC[i])==true) {
					return false;
				}
				if(cC[i]=='\\' || cC[i]=='/') {
					return false;
				} else if(cC[i]=='&') {
					return false;
				}
			}
			return true;
		}
		private bool TK(string text) {
			// Returns false on any '&'; an empty string returns true.
			char[] cC=text.ToCharArray();
			int nLast=cC.Length-1;
			for(int i=0; i<=nLast; i++) {
				if(cC[i]=='&') {
					return false;
				}
			}
			return true;
		}
		private bool KK(string text) {
			// Returns false on a slash, backslash or '&'; an empty string returns true.
			char[] cC=text.ToCharArray();
			int nLast=cC.Length-1;
			for(int i=0; i<=nLast; i++) {
				if(cC[i]=='\\' || cC[i]=='/') {
					return false;
				} else if(cC[i]=='&') {
					return false;
				}
			}
			return true;
		}
	}
}
