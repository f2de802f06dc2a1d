/*
 * Attachment form for Schedule 12 rows. The constructor overload chosen, by its count of bool
 * arguments, selects the Ontario, British Columbia, New Brunswick or federal page file. Printing
 * adds extra sheets based on how many rows the matching engine table holds.
 */
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
namespace ZenleRex.Forms
{
	public class ZenleRexS12AttachForm : ZenleRexForm
	{
		/// <summary>
		/// The engine table whose row count sets the number of extra sheets: PS12Att for provincial
		/// forms and FS12Att for the federal one.
		/// </summary>
		private string tabName = "PS12Att";
		public ZenleRexS12AttachForm (int index)
			: base (index, "PS12Att", "Ontario\\5006-s12Att.tfd",
		    "Schedule12(Continue): Ontario Healthy Homes Renovation Tax Credit",
		    "Annexe12(Suite): Crédit d'impôt de l'Ontario pour l'aménagement du logement axé sur le bien-être", true)
		{
			tabName = "PS12Att";
		}

		/// <summary>
		/// The bool values are never read; only the overload chosen decides the file.
		/// </summary>
		public ZenleRexS12AttachForm (int index, bool bc)
			: base (index, "PS12Att", "BC\\5010-s12Att.tfd",
		    "Schedule12(Continue): British Columbia Seniors’ Home Renovation Tax Credit",
		    "Annexe12(Suite): Crédit d'impôt de la Colombie-Britannique pour la rénovation domiciliaire pour les personnes âgées", true)
		{
			tabName = "PS12Att";
		}

		public ZenleRexS12AttachForm (int index, bool bc, bool isnb)
			: base (index, "PS12Att", "NewBrunswick\\5004-s12Att.tfd",
		    "Schedule12(Continue): New Brunswick Seniors' Home Renovation Tax Credit",
		    "Annexe12(Suite): Crédit d'impôt du Nouveau-Brunswick pour la rénovation domiciliaire pour les personnes âgées", true)
		{
			tabName = "PS12Att";
		}

		public ZenleRexS12AttachForm (int index, bool bc, bool isnb, bool isfed)
			: base (index, "FS12Att", "Federal\\5000-s12Att.tfd",
		    "Schedule12(Continue): Attachment for Home Renovation Expenses",
		   "Annexe12(Suite): Dépenses pour la rénovation domiciliaire", true)
		{
			tabName = "FS12Att";
		}

		// Extra sheets for the rows beyond the first 15
		public override int[] AddPrintForms (StringCollection col)
		{
			int j = 0;
			int i = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.RowCount (tabName);
			// 15 rows or fewer need no extra sheet. With 80 rows, (80 - 15) / 46 = 1, and 65 % 46
			// = 19 is non-zero, so 2 sheets print with offsets 0 and 46.
			if (i > 15) {
				j = (i - 15) / 46;
				if ((i - 15) % 46 != 0)
					j++;
			}
			// With 15 rows or fewer, j is 0, so nothing is added and an empty array is returned.
			int[] rows = new int[j];
			string Form = this.formFiles [0];
			for (int m = 0; m < j; m++) {
				col.Add (Form);
				rows [m] = m * 46;
			}
			return rows;
		}
	}
}
