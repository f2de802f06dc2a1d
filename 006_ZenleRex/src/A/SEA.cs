/*
 * Handles one change event given a name, key and index. It stores these in UO, OO and HO so the
 * handlers it calls can read them, and resolves the name to the text it switches on. Most branches
 * run an update step, then run follow-ups such as CS, XMP, HMP or PMP only when ZO is false. Some
 * branches instead add their name to DO when ZO is set. Names that no case matches go to AS. The
 * finally block runs JAP or MS when handlers raised MO or AO, then resets the shared fields and
 * R.RM.
 */
using System;

#nullable disable
namespace A;

public abstract partial class SEA : OSO
{
	private void VZP(string name, string key, int index)
	{
		// The incoming R.RM value is kept so the finally block can put it back on every exit,
		// including exceptions and early returns, after it is forced to true for the duration of
		// this call.
		bool flag = R.RM;
		try
		{
			// AO and MO start false so that only flags raised by handlers during this call trigger
			// JAP or MS in the finally block.
			AO = false;
			MO = false;
			R.RM = true;
			string text = name;
			// UO, OO and HO hold the current name, key and index for the methods called below (the
			// branch at the OO check reads OO). The finally block resets them to "", "" and -1.
			UO = name;
			OO = key;
			HO = index;
			// One specific name is turned into the dispatch text by FSP from the key and index,
			// and GF then runs. Any other name is looked up with R.JO by name and index. If an
			// entry is found, its SC result replaces the text; otherwise the original name is
			// used.
			if (text.Equals(VEO.K(135)))
			{
				text = FSP(key, index);
				GF();
			}
			else
			{
				REA entry = R.JO(text, index);
				if (entry != null)
				{
					text = entry.SC(name, key);
				}
			}
			// An empty resolved text ends the call with no handler run, though the finally block
			// still runs.
			if (text.Length == 0)
			{
				R.RM = flag;
				return;
			}
			// NEO.V narrows the text to a case, and each case then checks the exact strings. Case
			// values shared by several names compare every candidate, and a text that matches no
			// string breaks out to AS.
			switch (NEO.V(text))
			{
			case 1876671786u:
				if (text == VEO.K(905))
				{
					// Any exception from JF is caught and dropped, so this branch always returns
					// normally.
					try
					{
						JF(key);
					}
					catch (Exception)
					{
					}
					return;
				}
				break;
			case 1506714030u:
				if (text == VEO.K(5989))
				{
					// ZO gates the follow-up steps throughout the switch. When it is true, a
					// branch runs only the steps placed outside the check.
					if (!ZO)
					{
						QUP();
						HMP(false);
					}
					return;
				}
				break;
			case 2012073472u:
			case 3529502102u:
				if (text == VEO.K(4845) || text == VEO.K(15813))
				{
					if (!ZO)
					{
						HMP(false);
					}
					return;
				}
				break;
			case 554522795u:
				if (text == VEO.K(15828))
				{
					if (!ZO)
					{
						WE();
						HMP(false);
					}
					return;
				}
				break;
			case 213638180u:
				if (text == VEO.K(5772))
				{
					if (!ZO)
					{
						AMP();
					}
					return;
				}
				break;
			case 1730861578u:
			case 1738501134u:
				if (text == VEO.K(3422) || text == VEO.K(15861))
				{
					if (!ZO)
					{
						PMP();
					}
					return;
				}
				break;
			case 25156362u:
			case 41933981u:
			case 3557438332u:
			case 524058977u:
			case 425051867u:
				if (text == VEO.K(5446) || text == VEO.K(15884) || text == VEO.K(15893) || text == VEO.K(15908) || text == VEO.K(13425))
				{
					if (!ZO)
					{
						XMP();
					}
					return;
				}
				break;
			case 2454280956u:
				if (text == VEO.K(3249))
				{
					if (!ZO)
					{
						XMP();
						// OO still holds the key stored above, so CS runs only for two particular
						// keys.
						if (OO.Equals(VEO.K(12209)) || OO.Equals(VEO.K(12235)))
						{
							CS();
						}
					}
					return;
				}
				break;
			case 3257511327u:
				if (text == VEO.K(5211))
				{
					if (!ZO)
					{
						KUP();
						XMP();
					}
					return;
				}
				break;
			case 3223956089u:
			case 1914694995u:
				if (text == VEO.K(15927) || text == VEO.K(15954))
				{
					if (!ZO)
					{
						OUP();
						HHP();
						CS();
					}
					return;
				}
				break;
			case 1722826993u:
			case 4284870717u:
				if (text == VEO.K(4140) || text == VEO.K(14059))
				{
					NUP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 642354798u:
				if (text == VEO.K(15981))
				{
					SOP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 1638938898u:
			case 1370637460u:
			case 4153559615u:
				if (text == VEO.K(4169) || text == VEO.K(15996) || text == VEO.K(16007))
				{
					LUP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 865823799u:
			case 558930148u:
				if (text == VEO.K(16016) || text == VEO.K(16025))
				{
					if (!ZO)
					{
						HMP(false);
					}
					return;
				}
				break;
			case 1128835297u:
				if (text == VEO.K(6252))
				{
					MF();
					return;
				}
				break;
			case 3408509898u:
			case 425557945u:
				if (text == VEO.K(5057) || text == VEO.K(16048))
				{
					POP();
					if (!ZO)
					{
						XMP();
					}
					return;
				}
				break;
			case 1033798073u:
			case 105396385u:
				if (text == VEO.K(3293) || text == VEO.K(14591))
				{
					ZZP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 1615469452u:
				if (text == VEO.K(4958))
				{
					WHP();
					if (!ZO)
					{
						XMP();
					}
					return;
				}
				break;
			case 1649024690u:
				if (text == VEO.K(16067))
				{
					YHP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 362639590u:
				if (text == VEO.K(16078))
				{
					ROP();
					if (!ZO)
					{
						HMP(false);
					}
					return;
				}
				break;
			case 3799290477u:
				if (text == VEO.K(16089))
				{
					DHP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 2862507555u:
				if (text == VEO.K(4786))
				{
					HHP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 4215809872u:
				if (text == VEO.K(3797))
				{
					VOP();
					if (!ZO)
					{
						XMP();
					}
					return;
				}
				break;
			case 3713256317u:
			case 2305872405u:
				if (text == VEO.K(7106) || text == VEO.K(16100))
				{
					ZHP();
					if (!ZO)
					{
						HMP(false);
					}
					return;
				}
				break;
			case 800141810u:
				if (text == VEO.K(16111))
				{
					THP();
					return;
				}
				break;
			case 2255101545u:
			case 3749251810u:
				if (text == VEO.K(4890) || text == VEO.K(7711))
				{
					if (!ZO)
					{
						JAP();
					}
					return;
				}
				break;
			case 1819990643u:
				if (text == VEO.K(4548))
				{
					// With ZO set, this name is added to DO and the branch stops before any work,
					// unlike most branches, which still run their update step.
					if (ZO)
					{
						DO.Add(VEO.K(4548));
						return;
					}
					// When R.XA is true, QOP and COP are bracketed by SM and FM calls on R.KA with
					// the same name.
					if (R.XA)
					{
						R.KA.SM(VEO.K(4548));
					}
					QOP();
					COP();
					if (R.XA)
					{
						R.KA.FM(VEO.K(4548));
					}
					// BU is true only while this CS call runs.
					BU = true;
					CS();
					BU = false;
					return;
				}
				break;
			case 1555328167u:
				if (text == VEO.K(16122))
				{
					MZP();
					return;
				}
				break;
			case 3173623232u:
			case 2498795749u:
			case 3545844970u:
			case 1521625834u:
			case 2610987631u:
			case 1383634625u:
			case 735084769u:
			case 3368744793u:
			case 2640636654u:
			case 692534354u:
			case 3208926941u:
			case 3138335253u:
			case 2522853070u:
				if (text == VEO.K(5015) || text == VEO.K(16131) || text == VEO.K(16156) || text == VEO.K(13165) || text == VEO.K(4993) || text == VEO.K(16181) || text == VEO.K(16192) || text == VEO.K(5953) || text == VEO.K(4337) || text == VEO.K(4621) || text == VEO.K(12942) || text == VEO.K(16213) || text == VEO.K(7161))
				{
					ZZP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 2364935253u:
				if (text == VEO.K(1177))
				{
					ZZP();
					DZP();
					// PZP runs only for one particular key, after ZZP and DZP.
					if (key.Equals(VEO.K(14833)))
					{
						PZP();
					}
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 3840210686u:
				if (text == VEO.K(5238))
				{
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 507281358u:
				if (text == VEO.K(4289))
				{
					ZZP();
					WF();
					// Because && short-circuits, MXP on R.DM.UserT5007 and KT are evaluated only
					// when both the key and YR match. R.NO runs only when all three conditions
					// hold.
					if (key.Equals(VEO.K(4308)) && YR.Equals(VEO.K(436)) && KT(MXP(R.DM.UserT5007, VEO.K(4308))))
					{
						R.NO(null, VEO.K(16441));
					}
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 867252286u:
				if (text == VEO.K(13872))
				{
					VF();
					NHP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 1281367699u:
				if (text == VEO.K(16236))
				{
					UHP();
					NHP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 237117531u:
			case 832619611u:
			case 663269303u:
				if (text == VEO.K(4676) || text == VEO.K(13342) || text == VEO.K(7777))
				{
					ZZP();
					UF();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 833997205u:
				if (text == VEO.K(4719))
				{
					ZZP();
					HF();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 116967247u:
				if (text == VEO.K(5633))
				{
					ZF();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 783664348u:
				if (text == VEO.K(6046))
				{
					PZP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 766886729u:
			case 2866046718u:
				if (text == VEO.K(4245) || text == VEO.K(16247))
				{
					ZZP();
					KZP(key);
					OF();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 224958867u:
				if (text == VEO.K(4393))
				{
					// ZZP runs before the ZO check, so it runs even when the name is only queued
					// in DO.
					ZZP();
					if (ZO)
					{
						DO.Add(VEO.K(4393));
						return;
					}
					YF();
					NHP();
					// CS is called twice: once with false before HHP, and once with no argument
					// after it.
					CS(false);
					HHP();
					CS();
					return;
				}
				break;
			case 2348157634u:
				if (text == VEO.K(3882))
				{
					ZZP();
					if (ZO)
					{
						DO.Add(VEO.K(3882));
						return;
					}
					DF();
					CS(false);
					HHP();
					CS();
					return;
				}
				break;
			case 8378743u:
				if (text == VEO.K(6986))
				{
					MOP();
					if (!ZO)
					{
						XMP();
					}
					return;
				}
				break;
			case 1672494136u:
				if (text == VEO.K(5430))
				{
					if (!ZO)
					{
						PMP();
					}
					return;
				}
				break;
			case 1572105786u:
				if (text == VEO.K(416))
				{
					AZP();
					return;
				}
				break;
			case 1609091263u:
			case 1692979358u:
			case 1709756977u:
				if (text == VEO.K(8140) || text == VEO.K(8162) || text == VEO.K(8188))
				{
					if (!ZO)
					{
						HMP(false);
					}
					return;
				}
				break;
			case 1216697078u:
				if (text == VEO.K(16260))
				{
					// The row at index S of R.DM.RC383 is taken with an as cast. D, U and V are
					// computed as the sums A+M, N+W and O+Z.
					ZenleRex.TaxEngine2016.TaxDataRep.ZHM row = R.DM.RC383.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.ZHM;
					row.D = row.A + row.M;
					row.U = row.N + row.W;
					row.V = row.O + row.Z;
					// If V exceeds U, O is first replaced through YXP when it alone exceeds U,
					// then Z is recomputed from U and O and V is summed again. For example, with
					// N=5, W=5, O=8 and Z=4: U=10 and V=12>10. O=8 is not above 10 and stays, Z
					// becomes YXP(10, 8), and V becomes 8 plus that value.
					if (row.V > row.U)
					{
						if (row.O > row.U)
						{
							row.O = YXP(row.U, row.O);
						}
						row.Z = YXP(row.U, row.O);
						row.V = row.O + row.Z;
					}
					return;
				}
				break;
			case 604295147u:
			case 727488717u:
				if (text == VEO.K(16271) || text == VEO.K(16282))
				{
					UZP();
					return;
				}
				break;
			case 1599383381u:
			case 243591486u:
			case 226813867u:
			case 210036248u:
			case 327479581u:
			case 310701962u:
			case 293924343u:
			case 277146724u:
				if (text == VEO.K(1963) || text == VEO.K(16297) || text == VEO.K(16316) || text == VEO.K(16335) || text == VEO.K(16354) || text == VEO.K(16373) || text == VEO.K(16392) || text == VEO.K(16411))
				{
					HZP();
					return;
				}
				break;
			case 2728578059u:
				if (text == VEO.K(16430))
				{
					IOP();
					if (!ZO)
					{
						CS();
					}
					return;
				}
				break;
			case 3448846843u:
				if (text == VEO.K(6634))
				{
					// CXP decides whether R.KU receives UFO.A with the VEO.K(16469) text appended
					// or UFO.A alone.
					if (CXP(VEO.K(6634), VEO.K(16456)))
					{
						R.KU(VEO.K(6634), VEO.K(11258), UFO.A + VEO.K(16469));
						return;
					}
					R.KU(VEO.K(6634), VEO.K(11258), UFO.A);
					return;
				}
				break;
			}
			// Reached by every text that no case accepted. XMP follows only when AS returns true
			// and ZO is false.
			if (AS(text, key, index) && !ZO)
			{
				XMP();
			}
		}
		finally
		{
			// JAP runs when MO was raised and MS when AO was raised, in that order. Both run even
			// if the body threw an exception.
			if (MO)
			{
				JAP();
			}
			if (AO)
			{
				MS();
			}
			MO = false;
			AO = false;
			UO = "";
			OO = "";
			HO = -1;
			R.RM = flag;
		}
	}
}
