#region Using Directives

using System;
using System.Collections;
using SG = ZenleRex.Graphics;
#endregion

namespace ZenleRex.Forms
{
	/// <summary>
	/// Holds the table and description of an additional information search
	/// </summary>
	public class AdditionalInfo
	{
		/// <summary>
		/// Table that the information is pulled from
		/// </summary>
		public string tableName;

		/// <summary>
		/// Description in the current form language
		/// </summary>
		public string desc;


		/// <summary>
		/// extensions applying for this search- comma separated
		/// </summary>
		public string extid;

		/// <summary>
		/// The language is read once, when the object is constructed, so desc does not follow a
		/// later language change.
		/// </summary>
		public AdditionalInfo(string tb, string desc_en, string desc_fr, string ext)
		{
			tableName = tb;
			extid = ext;
			// Any language other than FR_CA gets the English description.
			desc = TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FR_CA ? desc_fr : desc_en;
		}

	}

	/// <summary>
	/// Typed wrapper over CollectionBase that only accepts AdditionalInfo through Add.
	/// </summary>
	public class AdditionaInfoCollection : System.Collections.CollectionBase
	{
		// Adding AdditionalInfo
		public virtual void Add(AdditionalInfo info)
		{
			this.List.Add(info);
		}


		// Accessing AdditionalInfo
		public virtual AdditionalInfo this[int Index]
		{
			get
			{
				// The cast fails if an item of another type reaches List by some other route; an
				// out-of-range index throws.
				return (AdditionalInfo)List[Index];
			}
		}


	}

	/// <summary>
	/// Collects the necessary information for matching tax forms to T-slip stuffers
	/// </summary>
	public class TslipInfo
	{
		public string desc_en;
		public string desc_fr;
		public string box;
		public string tabName;
		public string colName;
		public string type;
		public int rowId;
		public TslipInfo(string descen, string descfr, string boxNumber, string tName, string cName, string thetype, int rowid)
		{
			desc_en = descen;
			desc_fr = descfr;
			box = boxNumber;
			tabName = tName;
			colName = cName;
			type = thetype;
			rowId = rowid;
		}
	}

	/// <summary>
	/// Typed wrapper over CollectionBase for TslipInfo items.
	/// </summary>
	public class TslipInfoCollection : System.Collections.CollectionBase
	{
		public virtual void Add(TslipInfo info)
		{
			this.List.Add(info);
		}

		public virtual TslipInfo this[int Index]
		{
			get
			{
				// An out-of-range index throws; the cast assumes only TslipInfo items were added.
				return (TslipInfo)List[Index];
			}
		}
	}
}
