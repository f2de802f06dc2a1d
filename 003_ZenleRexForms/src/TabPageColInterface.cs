/*
 * Contract for a collection of tab pages built from one or several TaxFormPage objects, with add,
 * lookup by name or index, removal and a count.
 */
using ZenleRex.Graphics;

namespace ZenleRex.Forms
{
	public interface TabPageColInterface
	{
		TabPageInterface CreatePage(string name, TaxFormPage tfp);
		TabPageInterface CreatePage(string name, TaxFormPage[] tps);
		TabPageInterface Add(TabPageInterface value);
		TabPageInterface Get(string name);
		TabPageInterface Get(int indx);
		/// <summary>
		/// True selects French text for the pages.
		/// </summary>
		void UpdateLanguage(bool isFrensh);
		void Remove(TabPageInterface value);
		bool Remove(string name);
		int Count { get; }
	}
}
