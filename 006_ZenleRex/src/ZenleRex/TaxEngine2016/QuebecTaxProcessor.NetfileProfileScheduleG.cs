/*
 * Builds the Quebec netfile: it loads a cached netfile dataset from an embedded XML resource,
 * assembles the financial-statement children of the TP1D declaration, and computes Schedule G,
 * TP1129 and TP1029.8.36 lines from cached data rows. It also maps relationship names to codes and
 * hands out ISA and DCN numbers kept in ApplicationStorage. GenQCNetFile is the entry point. It
 * turns off change notifications and runs the netfile-only processing. It then overrides a few
 * user values for the output only and calls the XML generator. A finally block restores those
 * values, post-processes and turns notifications back on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Xml.Serialization;

using ZenleRex.TaxEngine.MRQXML;
namespace ZenleRex.TaxEngine
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		/// <summary>
		/// Created on first access and cached in the static _ds, so the resource is read once per
		/// process.
		/// </summary>
		public static QCNetfileDS DS
		{
			get 
			{
				
				if(_ds != null)
					return _ds;
				_ds = new QCNetfileDS();

				System.IO.Stream stream;

				  // The name must match the embedded resource's manifest name exactly, built from
				  // TaxFormProcessor.assemblyName plus the provinces path.
				  stream =  System.Reflection.Assembly.
					GetExecutingAssembly().
					GetManifestResourceStream
					(TaxFormProcessor.assemblyName+".Provinces.Quebec.QCNetfileDS.xml");
				

				_ds.ReadXml(stream);

				return _ds;

			}
			
		}

	
		private void GenProfNetfile(MRQXML.TP1DDeclarationFormulaire_TP1D formulaire, NetfileProgress progress)
		{

			// Sized for every statement the four loops can produce. folioNo numbers the
			// statements in the order they are generated.
			object[] childFormulaires = new object[6 + 6 + 18 + TaxFormT776Processor.T776COUNT];
			int formulaireCounter =0;

			byte folioNo = 1;
			
			// The T2124P1 statements are taken from processor indexes 18 to 23, not 0 to 5.
			for(int year = 18; year<24; year++)
			{
				TaxFormT2124Processor processor = engMgr.GetProcessor("T2124P1", year) as TaxFormT2124Processor;
				
				if(processor != null && processor.HasSFDRecords)
				{
					MRQXML.TP1DDeclarationFormulaire_TP1DFederales f = new ZenleRex.TaxEngine.MRQXML.TP1DDeclarationFormulaire_TP1DFederales();
					childFormulaires[formulaireCounter++] = f;
					processor.GenerateQCXMLNetfileSFD(f, folioNo++);					
					progress.NewStep();
				}				
			}

			// T2042P1 statements use processor indexes 0 to 5.
			for(int year = 0; year<6; year++)
			{
				TaxFormT2042Processor processor = engMgr.GetProcessor("T2042P1", year) as TaxFormT2042Processor;
				
				if(processor != null && processor.HasSFDRecords)
				{
					MRQXML.TP1DDeclarationFormulaire_TP1DFederales f = new ZenleRex.TaxEngine.MRQXML.TP1DDeclarationFormulaire_TP1DFederales();
					childFormulaires[formulaireCounter++] = f;

					processor.GenerateQCXMLNetfileSFD(f, folioNo++);					
					progress.NewStep();
				}				
			}

			// Looks up the "T2124P1" key but keeps only processors that are TP80Processor; for any
			// other type, as gives null and the index is skipped.
			for(int year = 0; year<18; year++)
			{
				TP80Processor processor = engMgr.GetProcessor("T2124P1", year) as TP80Processor;
				
				if(processor != null && processor.HasSFDRecords)
				{
					MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 f = new ZenleRex.TaxEngine.MRQXML.TP1DDeclarationFormulaire_TP1DTP_80();

					// Unlike the first two loops, the object returned by the generator is what
					// gets stored, and only after generation.
					f = processor.GenerateQCXMLNetfileSFD(f, folioNo++);
					childFormulaires[formulaireCounter++] = f;

					progress.NewStep();
				}				
			}


			for(int year = 0; year<TaxFormT776Processor.T776COUNT; year++)
			{
				TP128Processor processor = engMgr.GetProcessor("TP128", year) as TP128Processor;
				
				if(processor != null && processor.HasSFDRecords)
				{
					childFormulaires[formulaireCounter++] = processor.GenerateQCXMLNetfileSFD(new MRQXML.TP1DDeclarationFormulaire_TP1DTP_128(), folioNo++);
					progress.NewStep();
				}				
			}

			// Copies into an array of exactly the used length. Example: two T2124 statements and
			// one TP128 give three entries with folios 1, 2, 3. When nothing was generated,
			// Donnees_Financieres_Choisies is left as it was.
			if(formulaireCounter != 0)
			{
				object[] childs = new object[formulaireCounter];

				for(int ind=0;ind<formulaireCounter; ind++)
				{
					childs[ind] = childFormulaires[ind];
				}

				formulaire.Donnees_Financieres_Choisies = childs;
			}

		}

		/// <summary>
		/// Maps English and French relationship names to the XML enum; the grouping matches GetRel
		/// below.
		/// </summary>
		private MRQXML.lienParente GetXmlRel(string rel)
		{
			switch (rel)
			{
				case "Daughter":
				case "Fille":
				case "Son":
				case "Fils":
				case "Granddaughter":
				case "Petite-fille":
				case "Grandson":
				case "Petit-fils":
					return MRQXML.lienParente.Item1;
				case "Niece":
				case "Nièce":
				case "Nephew":
				case "Neveu":
				case "Sister":
				case "Soeur":
				case "Brother":
				case "Frère":
					return MRQXML.lienParente.Item2;
				case "Mother":
				case "Mère":
				case "Father":
				case "Père":
					return MRQXML.lienParente.Item3;
				case "Aunt":
				case "Uncle":
				case "Grantuncle":
				case "Grantaunt":
					return MRQXML.lienParente.Item4;
				case "Great Grandmother":
				case "Great Grandfather":
					return MRQXML.lienParente.Item5;				
				case "Grand-mère":
				case "Grandmother":
				case "Grandfather":
				case "Grand-père":
					return MRQXML.lienParente.Item7;				
				case "Conjoint":
					return MRQXML.lienParente.Item8;				
				// An unknown or null name falls back to Item1, the same code as a child.
				default:
					return MRQXML.lienParente.Item1;
			}
		}

		/// <summary>
		/// Clears the T691 L4 and L16 boxes (stored as 1.00) when the income lines below make them
		/// inapplicable.
		/// </summary>
		public void ClearT691_1_Fields()
		{

			if(NzeroDol(userNetIncome.Line221) || NzeroDol(userNetIncome.Line232))
			{
				if(GetValue("T691", "L4") == 1.00)
					SetValue("T691", "L4", 0.00);
				if(GetValue("T691", "L16") == 1.00)
					SetValue("T691", "L16", 0.00);
			}

			if(GetValue("T691", "L16") == 1.00 && NzeroDol(userNetIncome.Line224))
				SetValue("T691", "L16", 0.00);

			// Each line is truncated to int before summing, so cents drop out. Example: Line224 =
			// 0.60, Line232 = 0.50 and Line232_5 = 0 give 0 + 0 - 0 = 0, so L16 stays set.
			if(GetValue("T691", "L16") == 1.00 && (int) userNetIncome.Line224 + (int) userNetIncome.Line232 - (int) userNetIncome.Line232_5 > 0.00 )
				SetValue("T691", "L16", 0.00);

			if(ZeroDol(GetValue("T691", "L95")) && GetValue("T691", "L4") == 1.00 && (int) userNetIncome.Line232 - (int) userNetIncome.Line232_5 > 0.00 )
				SetValue("T691", "L4", 0.00);

		}

		/// <summary>
		/// True when any listed line is non-zero, including TP_G Line98 as last computed by
		/// ProcessSG.
		/// </summary>
		public bool RequireSG
		{
			get
			{
				return (Nzero(GetValue(_qcDataRep.TP_G, "Line98")) 
					|| Nzero(GetValue(engMgr.DataCache.UserCapitalGain, "Line131"))
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line151"))					
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line136"))					
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line158"))					
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line159Pd"))					
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line109"))					
					|| Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line106"))					
					);
			}

		}

		/// <summary>
		/// Assumes TP_G, UserSchedule3 and UserCapitalGain each already hold a first row.
		/// </summary>
		private void ProcessSG()
		{
			TaxQCDataRep.TP_GRow TP_G = _qcDataRep.TP_G.Rows[0] as TaxQCDataRep.TP_GRow;

			TaxDataRep.UserSchedule3Row CH = engMgr.DataCache.UserSchedule3.Rows[0]  as TaxDataRep.UserSchedule3Row;
			
			TaxDataRep.UserCapitalGainRow CG = engMgr.DataCache.UserCapitalGain.Rows[0]  as TaxDataRep.UserCapitalGainRow;

			// Runs first, and it also writes TP_D.Line443_6.
			ProcessTP1129(TP_G);

			TP_G.Line36 = GetValue(engMgr.DataCache.T2017, "L6691") + GetValue(engMgr.DataCache.T2017, "L6696");
			TP_G.Line38 = Sub(GetValue(engMgr.DataCache.T2017, "L6692") + GetValue(engMgr.DataCache.T2017, "L6699"), TP_G.Line32);
			TP_G.Line72 = GetValue(engMgr.DataCache.T2017, "L6681");
			TP_G.Line77 = GetValue(engMgr.DataCache.T2017, "L6684");

			TP_G.Line86 = CH.Line173;
			TP_G.Line94 = CH.Line161;
			// Line22 must be set before Line26, which adds it in.
			TP_G.Line22 = GetMultiValue(_qcDataRep.RL3, "LineI")
			+ GetMultiValue(engMgr.DataCache.T5013, "Line70")
				+ (GetMultiValue(_qcDataRep.RL16, "LineA") - GetMultiValue(_qcDataRep.RL16, "LineH"))
				+ GetMultiValue(_qcDataRep.RL25, "LineB");
			TP_G.Line26 = CG.Line132 + CH.Line153 + CH.Line138 + CH.Line158 + CH.Line159 + TP_G.Line22 + TP_G.Line24;
			TP_G.Line30 = TP_G.Line26 - TP_G.Line28;
			TP_G.Line34 = TP_G.Line30 - TP_G.Line32;
			TP_G.Line40 = TP_G.Line36 - TP_G.Line38;
			TP_G.Line44 = TP_G.Line34 + TP_G.Line40;
			TP_G.Line46 = TP_G.Line46A - (TP_G.Line46B + TP_G.Line46C);
			TP_G.Line50 = TP_G.Line46 + TP_G.Line47 + TP_G.Line48;

			// Reset before the += steps below, so repeated recalculation does not accumulate.
			TP_G.GC01 = 0.00;
			TP_G.GC02 = 0.00;
			TP_G.GC03 = 0.00;
			TP_G.GC04 = 0.00;

			// Each of the two entries goes to GC01/GC02 when its box is unchecked and to GC03/GC04
			// when checked. Example: entry 1 unchecked with 1000/1200 and entry 2 checked with
			// 500/700 give GC01=1000, GC02=1200, GC03=500, GC04=700.
			if(Nzero(CH.Line110))
			{
				if(!IsChecked(CH, "Line110Pv_1"))
				{
					TP_G.GC01 = CH.Line109_1;
					TP_G.GC02 = CH.Line110_1;

				}
				else if(IsChecked(CH, "Line110Pv_1"))
				{
					TP_G.GC03 = CH.Line109_1;
					TP_G.GC04 = CH.Line110_1;
				}



				if(!IsChecked(CH, "Line110Pv_2"))
				{
					TP_G.GC01 += CH.Line109_2;
					TP_G.GC02 += CH.Line110_2;

				}
				else if(IsChecked(CH, "Line110Pv_2"))
				{
					TP_G.GC03 += CH.Line109_2;
					TP_G.GC04 += CH.Line110_2;
				}
			}


			TP_G.Line54 = CH.Line110 + CH.Line107;
			TP_G.Line56 = GetMultiValue(_qcDataRep.RL16, "LineH") + GetMultiValue(_qcDataRep.RL25, "LineC");
			TP_G.Line60 = TP_G.Line54 + TP_G.Line56 + TP_G.Line58;
			TP_G.Line68 = TP_G.Line60 - TP_G.Line63;
			TP_G.Line73 = TP_G.Line71 - TP_G.Line72;
			TP_G.Line80 = TP_G.Line74 - TP_G.Line77;
			TP_G.Line84 = TP_G.Line68 + TP_G.Line73 + TP_G.Line80;
			TP_G.Line88 = TP_G.Line44 + TP_G.Line50 + TP_G.Line84;
			TP_G.Line96 = TP_G.Line88 - TP_G.Line94;
			// Line98 is half of Line96; only a positive result is carried to TP_D.Line139,
			// otherwise that line is 0.
			TP_G.Line98 = DolMultiplyQC(TP_G.Line96 , 0.50);

			if(TP_G.Line98 > 0.00)
				TP_D.Line139 = TP_G.Line98;
			else
				TP_D.Line139 = 0.00;
		}
		
		private void ProcessTP1129(TaxQCDataRep.TP_GRow TP_G)
		{
			TaxQCDataRep.TP1129Row TP1129 = _qcDataRep.TP1129.Rows[0] as TaxQCDataRep.TP1129Row;

			// Line1_1 is a percentage. Example: Line1 = 2000 and Line1_1 = 15 give 2000 × 0.15 =
			// 300, through DolMultiply.
			TP1129.Line2 = DolMultiply(TP1129.Line1 , TP1129.Line1_1 / 100.00);

			// Line4 is the smaller of Line1 and Line3.
			TP1129.Line4 = TP1129.Line1;
			if(TP1129.Line4 > TP1129.Line3)
				TP1129.Line4 = TP1129.Line3;

			// A plain multiplication, not DolMultiply.
			TP1129.Line6 = TP1129.Line5 * .50 ;
			


			TP_D.Line443_6 = TP1129.Line6;
			
		
		}


		/// <summary>
		/// Reads the first TP1129 row as left by the last ProcessTP1129 run.
		/// </summary>
		public bool RequireTP1129
		{
			get
			{
				TaxQCDataRep.TP1129Row TP1129 = _qcDataRep.TP1129.Rows[0] as TaxQCDataRep.TP1129Row;

				return (Nzero(TP1129.Line2) ||  Nzero(TP1129.Line4) || Nzero(TP1129.Line6));
				
			
			}
		}

		public bool RequireTP1029_8_36
		{
			get
			{
				return Nzero(GetValue(_qcDataRep.TP1029_8_36, "L24"));
			}
		}

		private void ProcessTP1029_8_36()
		{
			TaxQCDataRep.TP1029_8_36Row TP1029_8_36 = _qcDataRep.TP1029_8_36.Rows[0] as TaxQCDataRep.TP1029_8_36Row;
			// Computes only while TP1029_8_36 is the table being processed; otherwise stored
			// values are left unchanged.
			if(!ProcessingTableName.Equals("TP1029_8_36"))
				return;

			TP1029_8_36.L06 = TaxEngineManager.TAX_YEARST;

			// An 8-character L14_1 with no valid 8-character L16_1 takes the amount without a
			// rate. A valid L16_1 applies the month-based rate from L17_1. Otherwise column 1 is
			// zeroed.
			if((!TP1029_8_36.IsL14_1Null() && TP1029_8_36.L14_1.Length==8) && (TP1029_8_36.IsL16_1Null() || TP1029_8_36.L16_1.Length != 8))
			{
				// A non-zero L10 is used as the percentage, otherwise 100.
				if(Nzero(TP1029_8_36.L10))
					TP1029_8_36.L19_1 = TP1029_8_36.L10; 
				else
					TP1029_8_36.L19_1 = 100.00; 
			
				TP1029_8_36.L20_1 = DolMultiply(TP1029_8_36.L18_1 , TP1029_8_36.L19_1 / 100.00);
			
				TP1029_8_36.L21_1 = 0.00; 
			
				TP1029_8_36.L22_1 = 0.00; 
			
				TP1029_8_36.L23_1 = TP1029_8_36.L20_1; 
			}
			else if(!TP1029_8_36.IsL16_1Null() && TP1029_8_36.L16_1.Length == 8)
			{
				if(Nzero(TP1029_8_36.L10))
					TP1029_8_36.L19_1 = TP1029_8_36.L10; 
				else
					TP1029_8_36.L19_1 = 100.00; 
			
				TP1029_8_36.L20_1 = DolMultiply(TP1029_8_36.L18_1 , TP1029_8_36.L19_1 / 100.00);

				// Example: L18_1 = 10000, L10 = 0 and L17_1 = 30 months give L20_1 = 10000, a rate
				// of 40 and L22_1 = L23_1 = 4000.
				TP1029_8_36.L21_1 = Rate(TP1029_8_36.L17_1); 

				TP1029_8_36.L22_1 = DolMultiply(TP1029_8_36.L20_1 , TP1029_8_36.L21_1 / 100.00);

				TP1029_8_36.L23_1 = TP1029_8_36.L22_1; 
				 
				
			}
			else
			{
				TP1029_8_36.L19_1 = 0.00; 
			
				TP1029_8_36.L20_1 = 0.00; 
			
				TP1029_8_36.L21_1 = 0.00; 
			
				TP1029_8_36.L22_1 = 0.00; 
			
				TP1029_8_36.L23_1 = 0.00; 
				 			
			
			}

			// Only column 1 is computed here; L23_2 to L23_4 keep their stored values.
			TP1029_8_36.L24 = TP1029_8_36.L23_1 + TP1029_8_36.L23_2 + TP1029_8_36.L23_3 + TP1029_8_36.L23_4;
			

		}

		/// <summary>
		/// Month brackets: under 12 gives 0, 12–23 gives 25, 24–35 gives 40, 36–47 gives 55, 48–59
		/// gives 70, 60–71 gives 80, and 72 or more gives 85.
		/// </summary>
		private double Rate(int months)
		{
			if(months < 12)
				return 0.00;
			else if(months>=12 && months < 24)
				return 25.00;
			else if(months>=24 && months < 36)
				return 40.00;
			else if(months>=36 && months < 48)
				return 55.00;
			else if(months>=48 && months < 60)
				return 70.00;
			else if(months>=60 && months < 72)
				return 80.00;
			else if(months>=72)
				return 85.00;

			return 0.00;
		}

		public string Next_QC_ISA
		{
			get
			{
				// Each read consumes a number, since the new counter is stored before returning.
				// An unparsable stored value restarts at a random 1 to 9998.
				int result = 1;
				string lastISA = ApplicationStorage.GetProperty("QC_ISA");
				if(!String.IsNullOrEmpty(lastISA))
				{
					if(Int32.TryParse(lastISA, out result))
						result++;
					else
						result = new Random().Next(1, 9999);
				}

				String resultStr = Convert.ToString(result);

                ApplicationStorage.SetProperty("QC_ISA", resultStr);

				String dcc = FixStrSize(resultStr, 9, '0');
				// The first two characters of the sized string are replaced by the two-digit
				// computer id.
				dcc = ComputerId + dcc.Substring(2);
				return dcc; 

			}
		}

		public string ComputerId
		{
			get
			{
				String result = ApplicationStorage.GetProperty("ComputerId");
				// A stored id is accepted only if it has exactly two characters and parses to
				// 10–99, so "07" or "ab" yields "21".
				String Id = (result != null && result.Length==2)?result:"21";
				
				int IntId = 0;
				if(Int32.TryParse(Id, out IntId) && (IntId > 9 && IntId < 100))
					return Id;
				else 
					return "21";
			}
		}

		
		public int DCN_Number
		{
			set
			{
				String valStr;

				valStr = Convert.ToString(value);

				// Keeps the last 8 digits or left-pads to 8, then forces the first two to "00".
				// Example: 1234567890 gives "34567890", stored as "00567890"; 123 is stored as
				// "00000123".
				if(valStr.Length > 8)
				{
					valStr = valStr.Substring(valStr.Length - 8);
				}
				else if(valStr.Length < 8)
				{
					valStr = valStr.PadLeft(8, '0');
				}

				valStr = "00" + valStr.Substring(2);

                ApplicationStorage.SetProperty("QC_DCN", Convert.ToString(valStr));
				
			}

			get
			{

				int DCN;

				string DCCStr = ApplicationStorage.GetProperty("QC_DCN");
				if(DCCStr == null || DCCStr.Equals(String.Empty))
				{
					// First use: the base is 111111 plus the computer id times 1,000,000. Example:
					// id "21" gives 21111111. Only the base is stored, since the next read adds
					// the prefix.
					DCN = 111111;

					int transTypeMultiplier = 0;
					if(Int32.TryParse(ComputerId + "000000", out transTypeMultiplier))
						DCN += transTypeMultiplier;

					ApplicationStorage.SetProperty("QC_DCN", Convert.ToString(DCN - transTypeMultiplier));

					return DCN;
				}
				else
				{
					int intValue;

					// The stored base gets the computer id times 1,000,000 added. Example:
					// "00000123" with id 21 returns 21000123.
					if(Int32.TryParse(DCCStr, out intValue))
					{

						int transTypeMultiplier = 0;
						if(Int32.TryParse(ComputerId + "000000", out transTypeMultiplier))
							intValue += transTypeMultiplier;
						else
							intValue += 11000000;

						return intValue;
					}
					else
					{
						// An unparsable stored value yields a random base of 111111–999998 plus
						// the prefix, and nothing is stored.
						intValue = new Random().Next(111111, 999999);
						
						int transTypeMultiplier = 0;
						if(Int32.TryParse(ComputerId + "000000", out transTypeMultiplier))
							intValue += transTypeMultiplier;
						else
							intValue += 11000000;
							

						return intValue;
					}
				}
				
			}
		}

		public void ProcessForNetfile()
		{
			if(!TP_D.IsLine437Null() && TP_D.Line437.Length != 0)
			{
                // Recomputed on each netfile run from Line437, overwriting any earlier Line437_1.
                TP_D.Line437_1 = "22" + TP_D.Line437;
			}
			
		}

		public override void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint)
		{
			double oldValueL9903 = 0.00;
			double userNetIncomeL214 = 0.00;
			double userTanResultL450 = 0.00;
			bool saved = false;
			try
			{
                // Reset to false in the finally block, whatever happens during generation.
                engMgr.DisableNotification = true;

				ProcessNetfileOnlyLines();
				ProcessForNetfile();


				// Line476 is kept only when Line470 is negative.
				if(!(TP_D.Line470 < 0.00))
					TP_D.Line476 = 0.00;


				// Netfile.L9903, userNetIncome.Line214 and userTaxResult.Line450 are saved here
				// and put back in the finally block, so the overrides below only affect the
				// filed output.
				oldValueL9903 = Netfile.L9903;
				userNetIncomeL214 = userNetIncome.Line214;
				userTanResultL450 = userTaxResult.Line450;
				saved = true;

				// Only when no L9903 amount is entered, the computed dependant total is used. If
				// that is non-zero while Line214 is zero, Line214 is given 10.0 for the output.
				if(Zero(Netfile.L9903))
				{
					Netfile.L9903 = L9903;
					if(Nzero(Netfile.L9903) && Zero(userNetIncome.Line214))
						userNetIncome.Line214 = 10.0;
				}


				// Line450 is zeroed for output when all five TP_R lines are zero.
				if(
					!(Nzero(TP_R.Line26) || Nzero(TP_R.Line24) || Nzero(TP_R.Line30) || Nzero(TP_R.Line31) || Nzero(TP_R.Line44))
					)
				{
					userTaxResult.Line450 = 0.00;
				}

				GenXMLNetFileForMRQ(fileName, progress, forPrint);

			}
			finally{
				// Runs even if generation throws, so the saved values above are restored then too.
				if(saved)
				{
					Netfile.L9903 = oldValueL9903;

					userNetIncome.Line214 = userNetIncomeL214;

					//restore

					userTaxResult.Line450 = userTanResultL450;
				}
				// Runs whether generation succeeded or threw.
				PostProcessNetfile();

				engMgr.DisableNotification = false;
			}
		   
		}

		private void GetFandLname(string childQc, ref string fname, ref string lname)
		{
			fname="";
			lname="";

			foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow dependant = dr as TaxDataRep.DependantRow;

				if(dr == null || dependant.IslnameNull() || dependant.IsfnameNull())
					continue;

				// Matches "lname fname" with one space; the first match wins, and both outputs
				// stay empty when none matches.
				if(childQc.Equals(dependant.lname + " " + dependant.fname))
				{
					fname = dependant.fname;
					lname = dependant.lname;
					break;
				}

			}
		}


		/// <summary>
		/// Sums DependExp for dependants with a birth date and first name whose age, counted by
		/// year only, is at most 6. Each must either have no infirm flag equal to "2" or be born
		/// after the tax year.
		/// </summary>
		private double L9903
		{
			get
			{
				double val=0.00;
				foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
				{
					TaxDataRep.DependantRow dependant = dr as TaxDataRep.DependantRow;

					if(dr == null || dependant.IsdobNull() || dependant.IsfnameNull())
						continue;

					string dob = dependant.dob;
					string fname = dependant.fname;

					double dexp = DependExp(fname);

					if(dob.Length !=0)
					{
						int year_dob = System.Convert.ToInt32(dob.Substring(0,4));
						// A birth year after the tax year gives a negative age, which also passes
						// the age test.
						int age = TaxEngineManager.TAX_YEAR - year_dob;	
					
						if((year_dob > TaxEngineManager.TAX_YEAR || dependant.IsinfirmNull() || !dependant.infirm.Equals("2"))
						&& age <= 6)		// age is 6 or under
						{
							val += dexp;
						}
					}
							
				}
				return val;
			}		
		}
		
		/// <summary>
		/// The same grouping as GetXmlRel, but as string codes, and an unknown name gives an empty
		/// string.
		/// </summary>
		private string GetRel(String rel)
		{
			switch (rel)
			{
				case "Daughter":
				case "Fille":
				case "Son":
				case "Fils":
				case "Granddaughter":
				case "Petite-fille":
				case "Grandson":
				case "Petit-fils":
					return "1"; 
				case "Niece":
				case "Nièce":
				case "Nephew":
				case "Neveu":
				case "Sister":
				case "Soeur":
				case "Brother":
				case "Frère":
					return "2"; 
				case "Mother":
				case "Mère":
				case "Father":
				case "Père":
					return "3";
				case "Aunt":
				case "Uncle":
				case "Grantuncle":
				case "Grantaunt":
					return "4";
				case "Great Grandmother":
				case "Great Grandfather":
					return "5";				
				case "Grand-mère":
				case "Grandmother":
				case "Grandfather":
				case "Grand-père":
					return "7";				
				case "Conjoint":
					return "8";				
				default:
					return "";
			}
			
		}

	}

}
