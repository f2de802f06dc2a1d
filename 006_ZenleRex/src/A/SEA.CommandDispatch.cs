/*
 * Runs a named action against this object and keeps a shared flag, R.RM, set to true while the
 * action runs. GZP first settles on a final command: one special action goes through FSP and GF,
 * and any other can be rewritten by a handler that R.JO returns. The command then selects a fixed
 * sequence of private calls, each usually ending in a refresh such as CS, XMP or HMP(false).
 * Commands that match no case go to AS. A finally block runs any follow-ups requested with MO or
 * AO, clears the per-dispatch fields UO, OO and HO, and restores R.RM. JZP and IZP are two outside
 * entry points, both gated on JM.
 */
namespace A
{
	public abstract partial class SEA : OSO
	{
		private void GZP(string action, string argument, int index)
		{
			// R.RM is saved so that a dispatch started while it is already true hands back that
			// value, not false, when it ends.
			bool previousState = R.RM;
			try
			{
				// MO and AO are cleared here, so only something set during this dispatch can make
				// the finally block call JAP or MS.
				AO = false;
				MO = false;
				R.RM = true;
				string command = action;
				// UO, OO and HO expose the raw action, argument and index to code called below,
				// and keep them only until the finally block resets them.
				UO = action;
				OO = argument;
				HO = index;
				// For this one action the argument and index are turned into the real command by
				// FSP, and GF runs after that, before dispatch.
				if (command.Equals(VEO.K(135)))
				{
					command = FSP(argument, index);
					GF();
				}
				else
				{
					// R.JO looks up a handler by command and index. A null result leaves the
					// action as the command, while a handler's SC may replace it.
					REA handler = R.JO(command, index);
					if (handler != null)
					{
						command = handler.SC(action, argument);
					}
				}
				// An empty command means there is nothing to dispatch, so the method leaves early.
				if (command.Length == 0)
				{
					R.RM = previousState;
					return;
				}
				// NEO.V picks a case by number, and each case then checks the full string. A
				// command whose number matches but whose text differs hits break and falls through
				// to AS.
				switch (NEO.V(command))
				{
				case 213638180u:
					if (command == VEO.K(5772))
					{
						AMP();
						return;
					}
					break;
				case 1506714030u:
					if (command == VEO.K(5989))
					{
						QUP();
						HMP(false);
						return;
					}
					break;
				case 1876671786u:
					if (command == VEO.K(905))
					{
						// Any exception from JF is caught and dropped, so this command returns
						// normally and the finally block still runs.
						try
						{
							JF(argument);
						}
						catch (System.Exception)
						{
						}
						return;
					}
					break;
				case 2012073472u:
					if (command == VEO.K(4845))
					{
						HMP(false);
						return;
					}
					break;
				case 3529502102u:
					if (command == VEO.K(15813))
					{
						HMP(false);
						return;
					}
					break;
				case 554522795u:
					if (command == VEO.K(15828))
					{
						WE();
						HMP(false);
						return;
					}
					break;
				case 1730861578u:
					if (command == VEO.K(3422))
					{
						PMP();
						return;
					}
					break;
				case 1738501134u:
					if (command == VEO.K(15861))
					{
						PMP();
						return;
					}
					break;
				case 2454280956u:
					if (command == VEO.K(3249))
					{
						XMP();
						return;
					}
					break;
				case 25156362u:
					if (command == VEO.K(5446))
					{
						XMP();
						return;
					}
					break;
				case 41933981u:
					if (command == VEO.K(15884))
					{
						XMP();
						return;
					}
					break;
				case 3557438332u:
					if (command == VEO.K(15893))
					{
						XMP();
						return;
					}
					break;
				case 425051867u:
					if (command == VEO.K(13425))
					{
						XMP();
						return;
					}
					break;
				case 3257511327u:
					if (command == VEO.K(5211))
					{
						KUP();
						XMP();
						return;
					}
					break;
				case 3223956089u:
					if (command == VEO.K(15927))
					{
						OUP();
						HHP();
						CS();
						return;
					}
					break;
				case 1914694995u:
					if (command == VEO.K(15954))
					{
						OUP();
						HHP();
						CS();
						return;
					}
					break;
				case 1722826993u:
					if (command == VEO.K(4140))
					{
						NUP();
						CS();
						return;
					}
					break;
				case 4284870717u:
					if (command == VEO.K(14059))
					{
						NUP();
						CS();
						return;
					}
					break;
				case 642354798u:
					if (command == VEO.K(15981))
					{
						SOP();
						CS();
						return;
					}
					break;
				case 1638938898u:
					if (command == VEO.K(4169))
					{
						LUP();
						CS();
						return;
					}
					break;
				case 865823799u:
					if (command == VEO.K(16016))
					{
						HMP(false);
						return;
					}
					break;
				case 558930148u:
					if (command == VEO.K(16025))
					{
						HMP(false);
						return;
					}
					break;
				case 1128835297u:
					if (command == VEO.K(6252))
					{
						MF();
						return;
					}
					break;
				case 3408509898u:
					if (command == VEO.K(5057))
					{
						POP();
						XMP();
						return;
					}
					break;
				case 425557945u:
					if (command == VEO.K(16048))
					{
						POP();
						XMP();
						return;
					}
					break;
				case 1033798073u:
					if (command == VEO.K(3293))
					{
						CS();
						return;
					}
					break;
				case 1615469452u:
					if (command == VEO.K(4958))
					{
						WHP();
						XMP();
						return;
					}
					break;
				case 1649024690u:
					if (command == VEO.K(16067))
					{
						YHP();
						CS();
						return;
					}
					break;
				case 362639590u:
					if (command == VEO.K(16078))
					{
						ROP();
						HMP(false);
						return;
					}
					break;
				case 3799290477u:
					if (command == VEO.K(16089))
					{
						DHP();
						CS();
						return;
					}
					break;
				case 2862507555u:
					if (command == VEO.K(4786))
					{
						HHP();
						CS();
						return;
					}
					break;
				case 4215809872u:
					if (command == VEO.K(3797))
					{
						VOP();
						XMP();
						return;
					}
					break;
				case 3713256317u:
					if (command == VEO.K(7106))
					{
						ZHP();
						HMP(false);
						return;
					}
					break;
				case 2305872405u:
					if (command == VEO.K(16100))
					{
						ZHP();
						HMP(false);
						return;
					}
					break;
				case 800141810u:
					if (command == VEO.K(16111))
					{
						THP();
						return;
					}
					break;
				case 2255101545u:
					if (command == VEO.K(4890))
					{
						JAP();
						return;
					}
					break;
				case 3749251810u:
					if (command == VEO.K(7711))
					{
						JAP();
						return;
					}
					break;
				case 1819990643u:
					if (command == VEO.K(4548))
					{
						// When R.XA is set, R.KA.SM and R.KA.FM bracket QOP and COP with the same
						// key. BU is true only for the CS call that follows.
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
						BU = true;
						CS();
						BU = false;
						return;
					}
					break;
				case 3173623232u:
					if (command == VEO.K(5015))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 2498795749u:
					if (command == VEO.K(16131))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 3545844970u:
					if (command == VEO.K(16156))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 1521625834u:
					if (command == VEO.K(13165))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 2610987631u:
					if (command == VEO.K(4993))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 1383634625u:
					if (command == VEO.K(16181))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 735084769u:
					if (command == VEO.K(16192))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 3368744793u:
					if (command == VEO.K(5953))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 2640636654u:
					if (command == VEO.K(4337))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 692534354u:
					if (command == VEO.K(4621))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 3208926941u:
					if (command == VEO.K(12942))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 3138335253u:
					if (command == VEO.K(16213))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 2522853070u:
					if (command == VEO.K(7161))
					{
						ZZP();
						CS();
						return;
					}
					break;
				case 2364935253u:
					if (command == VEO.K(1177))
					{
						ZZP();
						DZP();
						// PZP runs only when the argument equals one specific value. The other
						// steps run for every argument.
						if (argument.Equals(VEO.K(14833)))
						{
							PZP();
						}
						CS();
						return;
					}
					break;
				case 507281358u:
					if (command == VEO.K(4289))
					{
						ZZP();
						WF();
						// Because && short-circuits, MXP and KT are evaluated only when both the
						// argument and YR match. R.NO is called only if all three conditions hold.
						if (argument.Equals(VEO.K(4308)) && YR.Equals(VEO.K(436)) && KT(MXP(R.DM.UserT5007, VEO.K(4308))))
						{
							R.NO(null, VEO.K(16441));
						}
						CS();
						return;
					}
					break;
				case 867252286u:
					if (command == VEO.K(13872))
					{
						VF();
						NHP();
						CS();
						return;
					}
					break;
				case 1281367699u:
					if (command == VEO.K(16236))
					{
						UHP();
						NHP();
						CS();
						return;
					}
					break;
				case 832619611u:
					if (command == VEO.K(13342))
					{
						ZZP();
						UF();
						CS();
						return;
					}
					break;
				case 237117531u:
					if (command == VEO.K(4676))
					{
						ZZP();
						UF();
						CS();
						return;
					}
					break;
				case 663269303u:
					if (command == VEO.K(7777))
					{
						ZZP();
						UF();
						CS();
						return;
					}
					break;
				case 833997205u:
					if (command == VEO.K(4719))
					{
						ZZP();
						HF();
						CS();
						return;
					}
					break;
				case 116967247u:
					if (command == VEO.K(5633))
					{
						ZZP();
						ZF();
						CS();
						return;
					}
					break;
				case 783664348u:
					if (command == VEO.K(6046))
					{
						PZP();
						CS();
						return;
					}
					break;
				case 766886729u:
					if (command == VEO.K(4245))
					{
						ZZP();
						KZP(argument);
						OF();
						CS();
						return;
					}
					break;
				case 2866046718u:
					if (command == VEO.K(16247))
					{
						ZZP();
						KZP(argument);
						OF();
						CS();
						return;
					}
					break;
				case 224958867u:
					if (command == VEO.K(4393))
					{
						ZZP();
						YF();
						NHP();
						// The refresh runs twice here: CS(false) after the first steps, then a
						// plain CS once HHP has run.
						CS(false);
						HHP();
						CS();
						return;
					}
					break;
				case 2348157634u:
					if (command == VEO.K(3882))
					{
						ZZP();
						DF();
						CS(false);
						HHP();
						CS();
						return;
					}
					break;
				case 8378743u:
					if (command == VEO.K(6986))
					{
						MOP();
						XMP();
						return;
					}
					break;
				case 1672494136u:
					if (command == VEO.K(5430))
					{
						PMP();
						return;
					}
					break;
				case 1572105786u:
					if (command == VEO.K(416))
					{
						AZP();
						return;
					}
					break;
				// Three case numbers share one check, which accepts any of three strings and leads
				// to the same HMP(false).
				case 1609091263u:
				case 1692979358u:
				case 1709756977u:
					if (command == VEO.K(8140) || command == VEO.K(8162) || command == VEO.K(8188))
					{
						HMP(false);
						return;
					}
					break;
				case 604295147u:
				case 727488717u:
					if (command == VEO.K(16271) || command == VEO.K(16282))
					{
						UZP();
						return;
					}
					break;
				case 2728578059u:
					if (command == VEO.K(16430))
					{
						IOP();
						CS();
						return;
					}
					break;
				}
				// Commands that no case handled are offered to AS, and XMP runs only when AS
				// returns true.
				if (AS(command, argument, index))
				{
					XMP();
				}
			}
			finally
			{
				// These follow-ups run after every dispatch, whether it returned early or threw,
				// as long as a flag was set during it.
				if (MO)
				{
					JAP();
				}
				if (AO)
				{
					MS();
				}
				// After a dispatch the fields read as empty strings and an index of -1, and R.RM
				// returns to its saved value.
				MO = false;
				AO = false;
				UO = "";
				OO = "";
				HO = -1;
				R.RM = previousState;
			}
		}

		/// <summary>
		/// IF is an empty virtual hook. JZP calls it before CS, so a derived class can override it
		/// to update its state first.
		/// </summary>
		protected virtual void IF()
		{
		}

		public void JZP(object message)
		{
			// Any message that is not a UFO becomes null through the as cast and is ignored, as is
			// any UFO whose RP differs from R.RP.
			UFO update = message as UFO;
			if (JM && update != null && update.RP == R.RP)
			{
				// R.RM is true only while IF and CS run. The finally block always sets it back to
				// false, even if one of them throws.
				R.RM = true;
				try
				{
					IF();
					CS();
				}
				finally
				{
					R.RM = false;
				}
			}
		}

		/// <summary>
		/// IZP is an event-style handler that forwards the received value to VZP with a fixed
		/// action and index 0, but only while JM is true.
		/// </summary>
		private void IZP(object sender, string value)
		{
			if (JM)
			{
				VZP(value, VEO.K(15596), 0);
			}
		}
	}
}
