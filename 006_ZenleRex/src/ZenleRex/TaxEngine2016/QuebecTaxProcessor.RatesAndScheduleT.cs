/*
 * Holds the Quebec return's rate and threshold constants and computes Schedule T, where an RL8
 * amount and the schedule's own entries yield lines that draw on one remaining amount derived from
 * TP_D. ProcessST reads several TP_D lines, so those must be filled first; it also writes
 * TP_D.Line398, so code that reads that line should run after it. The remaining amount goes first
 * to Line38 and then to Line46, each getting no more than its own line's value. ErrorST then
 * checks the Line68 entry and the person fields it needs.
 */
using System;
using System.Collections.Specialized;
using ZenleRex;

namespace ZenleRex.TaxEngine {
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor {
		/// <summary>
		/// Static, so this counter and the message below are shared by every processor instance,
		/// not kept per return.
		/// </summary>
		private static Int32 ErrorsCount = 0;
		private static String ErrorMessage = "";
		private static char cr = Convert.ToChar(13);
		/// <summary>
		/// Static cache of the Netfile data set, shared by all instances and starting out unset.
		/// </summary>
		private static QCNetfileDS _ds = null; // Donnees Netfile

		/// <summary>
		/// Yearly amounts and rates used by the schedule computations; the fields named Per hold
		/// fractions, such as 0.08 for 8%.
		/// </summary>
		private static double Line97Max = 391.82;
		private static double Line98Max = 2737.05;
		private static double Line201Max = 1130; //A201
		private static double VAL_Line358Max = 10395; //Ligne 358
		private static double Line350 = 11550; // Ligne 350
		private static double dividDeterm = 1.38;
		private static double dividOrdin = 1.17;
		private static double L166CreditPerc = 0.16422;
		private static double L167CreditPerc = 0.082485;
		private static double QPPReqContrib = 0.00548;
		private static double L376Base = 2625;
		private static double L390Max = 480;
		private static double MaxChildActInc = 134095;
		private static double ChildActMaxCredit = 400;
		private static double ChildActMaxCreditInfirm = 800;
		private static double Line438 = 34;
		private static double VAL_L297_1 = 15000;
		private static double VAL_L297_3 = 30000;
		private static double VAL_L297_5Per = 0.5;
		private static double Line_A7_Max = 4260;
		private static double Line_C37_Max = 3100;
		private static double Line_C40 = 258.33;
		private static double L391_25Per = 0.1504;
		private static double L391_29Per = 0.05;
		private static double L391_38Per = 0.2;
		private static double L391_6 = 5000;
		private static double L391_7Max1 = 6000;
		private static double L391_7Max2 = 4000;
		private static double VAL_L401_3b = 42390;
		private static double VAL_L401_3c = 84780;
		private static double VAL_L401_3d = 103150;
		private static double VAL_L401_5aPer = 0.16;
		private static double VAL_L401_5bPer = 0.2;
		private static double VAL_L401_5cPer = 0.24;
		private static double VAL_L401_5dPer = 0.2575;
		private static double VAL_L401_7b = 6782.4;
		private static double VAL_L401_7c = 15260.4;
		private static double VAL_L401_7d = 19669.2;
		private static double VAL_L414_1Max = 200;
		private static double VAL_L414_2Max = 50;
		private static double VAL_L414_Per1 = 0.85;
		private static double VAL_L414_Per2 = 0.75;
		private static double VAL_L414_Max = 155;
		private static double VAL_L432_4Per = 0.6;
		private static double VAL_L432_17Per = 0.6;
		private static double VAL_L432_19 = 40000;
		private static double VAL_L432_24Per = 0.16;
		private static double VAL_L445_5Per = 18.7793;
		private static double VAL_L445_6 = 3500;
		private static double VAL_L445_16Max = 54900;
		private static double VAL_L445_17 = 3500;
		private static double VAL_L445_19Per = 0.1065;
		private static double VAL_L445_19Max = 5474.1;
		private static double VAL_L445_20 = 2;
		private static double VAL_L445_37Per = 0.5;
		private static double VAL_L445_roundingOffError = 0.03;
		private static double VAL_SBLine16 = 33505;
		private static double VAL_SBLine20 = 1355;
		private static double VAL_SBLine21 = 1675;
		private static double VAL_SBLine21_1 = 139.58;
		private static double VAL_SBLine22 = 2485;
		private static double VAL_SBLine23 = 2485;
		private static double VAL_SBLine31Per = 0.15;
		private static double VAL_SBLine7Max = 2210;
		private static double VAL_SBLine39Per = 0.03;
		private static double VAL_SBLine41Thr = 45880;
		private static double VAL_SBLine41Min = 2985;
		private static double VAL_SBLine44Per = 0.25;
		private static double VAL_SBLine44Max = 1166;
		private static double VAL_SBLine46 = 22560;
		private static double VAL_SBLine48Per = 0.05;
		private static double VAL_SFThresholdA = 14440;
		private static double VAL_SFThresholdC = 50200;
		private static double VAL_SFLine77A = VAL_SFThresholdA;
		private static double VAL_SFLine77B = VAL_SFThresholdC;
		private static double VAL_SFLine81B = 150;
		private static double VAL_SFLine82A = 150;
		private static double VAL_SFLine82B = 1000;
		private static double VAL_SFLine80B = 850;
		private static double VAL_SHLine84 = 1000;
		private static double VAL_SHLine41 = 1167;
		private static double VAL_SHLine43 = 23330;
		private static double VAL_SHLine46Per = 0.16;
		private static double VAL_SHLine47 = 525;
		private static double VAL_Pera = 0.65;
		private static double VAL_Perb = 0.75;
		private static double VAL_Pera2 = 0.7;
		private static double VAL_Perb2 = 0.8;
		private static double VAL_SJLine31Per = 0.05;
		private static double VAL_SJLine83 = 56515;
		private static double VAL_SJLine88Per = 0.34;
		private static double VAL_SJLine88Max1Dep0 = 6630;
		private static double VAL_SJLine88Max1Dep1 = 8670;
		private static double VAL_SJLine88Max2Dep0 = 13260;
		private static double VAL_SJLine88Max2Dep1 = 15300;
		private static double VAL_SJLine88Max2Dep2 = 17340;
		private static double VAL_SJLine90Max = 17340;
		private static double VAL_SJLine89Per = 0.03;
		private static double VAL_SJLine30 = 600;
		private static double Box27Threshold = 9287;
		private static double Box28Threshold = 5848;
		private static double Box29Threshold = 5397;
		private static double Box31Threshold = 8669;
		private static double Box32Threshold = 15570;
		private static double Box34Threshold = 25230;
		private static double VAL_SKLine41a = 25230;
		private static double VAL_SKLine41b = 15570;
		private static double VAL_SKLine42a = 3355;
		private static double VAL_SKLine42b = 6455;
		private static double VAL_SKLine44a = 9660;
		private static double VAL_SKLine44b = 13015;
		private static double VAL_SKLine78b1 = 5000;
		private static double VAL_SKLine78b2 = 5000;
		private static double VAL_SKLine80a1 = 0.0674;
		private static double VAL_SKLine80b1 = 0.1013;
		private static double VAL_SKLine80a2 = 0.034;
		private static double VAL_SKLine80b2 = 0.0508;
		private static double VAL_SKLine82b1 = 337;
		private static double VAL_SKLine82b2 = 170;
		private static double VAL_SKLine87 = 650;
		private static double VAL_SKLine88_1 = 53.33;
		private static double VAL_SKLine88_2 = 55;
		private static double VAL_SKLine94 = 650;
		private static double VAL_SKLine95_1 = 53.33;
		private static double VAL_SKLine95_2 = 55;
		private static double VAL_SKTheshold1 = 5000;
		private static double VAL_SKTheshold2 = 14646;
		private static double VAL_SKMax = 660;
		private static double VAL_SNLine28Per = 0.5;
		private static double VAL_SOLine23 = 56515;
		private static double VAL_SOLine30Max = 5200;
		private static double VAL_SOLine32Per = 0.30;
		private static double VAL_SOLine33Per = 0.03;
		private static double VAL_SPLine56 = 200;
		private static double VAL_SPLine66_1_1 = 16190;
		private static double VAL_SPLine66_1_2 = 19444;
		private static double VAL_SPLine66_2_1 = 10464;
		private static double VAL_SPLine66_2_2 = 13366;
		private static double VAL_SPLine70_1_1 = 3600;
		private static double VAL_SPLine70_1_2 = 1200;
		private static double VAL_SPLine70_2_1 = 2400;
		private static double VAL_SPLine70_2_2 = 1200;
		private static double VAL_SPLine80_1_1 = 16190;
		private static double VAL_SPLine80_1_2 = 19444;
		private static double VAL_SPLine80_2_1 = 10464;
		private static double VAL_SPLine80_2_2 = 13366;
		private static double QPIP_MAX = 2000;
		private static double VAL_SRLine13 = 71500;
		private static double VAL_SRLine24Per = 0.00973;
		private static double VAL_SRLine24Max = 695.7;
		private static double VAL_SRLine26Per = 0.43679;
		private static double VAL_SRLine33 = 71500;
		private static double VAL_SRLine37Per = 0.00548;
		private static double VAL_SSLine2 = 3350;
		private static double VAL_SSLine4 = 4260;
		private static double VAL_SSLine8 = 279.16;
		private static double VAL_STLine52Per = 0.08;
		private static double VAL_STLine56Per = 0.20;

		private static double TP_BLine62 = 500;

		/// <summary>
		/// Table of integer pairs, each an income bound followed by a whole number; the bounds rise
		/// from row to row.
		/// </summary>
		private static int[,] _rates = new int[,] {
			{34800, 75}, {36090, 74}, {37385, 73}, {38665, 72}, {39955, 71}, {41240, 70}, {42545, 69}, {43830, 68},
			{45110, 67}, {46390, 66}, {47695, 65}, {48985, 64}, {50270, 63}, {51555, 62}, {52850, 61}, {95380, 60},
			{136925, 57}, {138230, 54}, {139525, 52}, {140820, 50}, {142120, 48}, {143420, 46}, {144710, 44}, {146015, 42},
			{147310, 40}, {148595, 38}, {149900, 36}, {151195, 34}, {152505, 32}, {153800, 30}, {155095, 28}
		};

		/// <summary>
		/// Shared across instances and starts unset.
		/// </summary>
		private static StringCollection _incomeTables = null;

		#region Schedule T
		/// <summary>
		/// Fills Schedule T lines in a fixed order, because Line38 takes its share of the remaining
		/// amount before Line46 does; TP_T.Line50, Line34, Line44 and Line68 must hold the user's
		/// entries before the call.
		/// </summary>
		private void ProcessST() {
			// Line398 is added back because this method overwrites it at the end with the amounts
			// it takes. A later run therefore starts again from the full amount instead of having
			// the previous run's share subtracted twice.
			double remPerte = TP_D.Line401 - TP_D.Line425 - TP_D.Line399 + TP_D.Line398;

			if (remPerte < 0.0)
				remPerte = 0.0;

			//main Routine
			TP_T.Line41 = GetMultiValue(_qcDataRep.RL8, "LineB2");
			// Amounts of 100.00 or less count as nothing, while 100.01 is kept as is.
			if (TP_T.Line41 < 100.01)
				TP_T.Line41 = 0.0;
			TP_T.Line51 = TP_T.Line41;
			// For example, an RL8 amount of 1000 gives Line52 = 80 at 8%.
			TP_T.Line52 = DolMultiply(TP_T.Line51, VAL_STLine52Per);

			TP_T.Line52_1 = TP_T.Line50 + TP_T.Line52;
			TP_T.Line53 = TP_D.Line401;
			TP_T.Line54 = TP_D.Line359 + TP_D.Line361 + TP_D.Line367 + TP_D.Line376 + TP_D.Line378 + TP_D.Line381;
			// For example, a Line54 sum of 500 gives Line56 = 100 at 20%.
			TP_T.Line56 = DolMultiply(TP_T.Line54, VAL_STLine56Per);

			TP_T.Line58 = TP_D.Line390 + TP_D.Line391 + TP_D.Line392 + TP_D.Line395 + TP_D.Line397;
			TP_T.Line60 = TP_T.Line56 + TP_T.Line58;
			TP_T.Line62 = Sub(TP_T.Line53, TP_T.Line60);
			TP_T.Line66 = Sub(TP_T.Line52_1, TP_T.Line62);
			// A user entry in Line68 can't exceed Line66; the cap is applied before Line42 uses
			// Line68.
			if(TP_T.Line68 > TP_T.Line66)
				TP_T.Line68 = TP_T.Line66;
			// Line37 is 20% of Line34, so Line34 = 1000 gives Line37 = 200.
			TP_T.Line37 = DolMultiply(TP_T.Line34, VAL_STLine56Per);
			// Ajust loss to Line 37
			if (!IsChecked(TP_T, "L38Over")) {
				// With no override, Line38 takes whichever is smaller, Line37 or the remaining
				// amount. For example, Line37 = 200 and 150 remaining give Line38 = 150 and leave
				// 0.
				if (TP_T.Line37 <= remPerte) {
					TP_T.Line38 = TP_T.Line37;
					remPerte -= TP_T.Line37;
				} else {
					TP_T.Line38 = remPerte;
					remPerte = 0.0;
				}
			} else {
				// With the override set, the user's Line38 is kept, but only up to Line37 is taken
				// from the remaining amount, which stays at or above zero.
				remPerte -= Math.Min(TP_T.Line38, TP_T.Line37);
				if (remPerte < 0.0)
					remPerte = 0.0;
			}
			// Caps an overridden Line38 that is larger than Line37, so Line39 below can't go
			// negative from it.
			if (TP_T.Line38 > TP_T.Line37)
				TP_T.Line38 = TP_T.Line37;
			TP_T.Line39 = Sub(TP_T.Line37, TP_T.Line38);
			// Multiplying by 5 undoes the 20% rate, bringing the amount not covered back to the
			// scale of Line34. For example, Line39 = 50 gives Line40 = 250.
			TP_T.Line40 = DolMultiply(TP_T.Line39, 5);
			TP_T.Line42 = 0.0;
			// Multiplying by 12.5 scales Line68 to match the 8% rate used at Line45, since 0.08 ×
			// 12.5 = 1.
			TP_T.Line42 = DolMultiply(TP_T.Line68, 12.5); 
			TP_T.Line43 = Sub(TP_T.Line41, TP_T.Line42);
			TP_T.Line44_1 = TP_T.Line43 + TP_T.Line44;
			// For example, Line44_1 = 1000 gives Line45 = 80.
			TP_T.Line45 =DolMultiply(TP_T.Line44_1, 0.08);
			if (!IsChecked(TP_T, "L46Over")) {
				// Line46 draws on what Line38 left, so it only gets the remaining amount after
				// Line38's share. With the override set, the user's Line46 is kept and the
				// remaining amount is not reduced, because nothing later reads it.
				if (TP_T.Line45 <= remPerte) {
					TP_T.Line46 = TP_T.Line45;
					remPerte -= TP_T.Line45;
				} else {
					TP_T.Line46 = remPerte;
					remPerte = 0.0;
				}
			}
			// Same cap as for Line38, so that Line47 stays non-negative.
			if (TP_T.Line46 > TP_T.Line45)
				TP_T.Line46 = TP_T.Line45;
			TP_T.Line47 = Sub(TP_T.Line45, TP_T.Line46);
			// Undoes the 8% rate. For example, Line45 = 80 and Line46 = 30 give Line47 = 50 and
			// Line48 = 625.
			TP_T.Line48 = DolMultiply(TP_T.Line47, 12.5);
			// Writes back the total taken from the remaining amount; the next call adds this value
			// back at its start.
			TP_D.Line398 = TP_T.Line38 + TP_T.Line46;
			
			// The T-prefixed copies carry the computed lines only when a Line68 amount is present,
			// and are cleared otherwise.
			if (Zero(TP_T.Line68)) {
				TP_T.T51 = 0.0;
				TP_T.T54 = 0.0;
				TP_T.T58 = 0.0;
				TP_T.T66 = 0.0;
			} else {
				TP_T.T51 = TP_T.Line51;
				TP_T.T54 = TP_T.Line54;
				TP_T.T58 = TP_T.Line58;
				TP_T.T66 = TP_T.Line66;
			}
		}

		/// <summary>
		/// Adds localized messages to errors only when Line68 holds an amount: one when it exceeds
		/// Line66, and one when any of the first name, last name or relationship fields is missing.
		/// </summary>
		private void ErrorST(StringCollection errors) {
			if (Nzero(TP_T.Line68)) {
				if (TP_T.Line68 > TP_T.Line66)
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleTL66));
				// A field counts as missing when it is null in the data row or is an empty string;
				// the null checks come first so that Length is never read on a null value.
				if (TP_T.IsFnameNull() || TP_T.IsLnameNull() || TP_T.IsRelNull() || TP_T.Fname.Length == 0 || TP_T.Lname.Length == 0 || TP_T.Rel.Length == 0)
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleTL68));
			}
		}
		#endregion
	}
}
