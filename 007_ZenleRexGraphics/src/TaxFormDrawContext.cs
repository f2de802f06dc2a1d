/*
 * Shared drawing state: per-axis scale factors and current drawing language.
 */
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public abstract class TaxFormDrawContext
	{
		public float xScale;
		public float yScale;
		public TaxFormLanguage drawLg;

		protected TaxFormDrawContext ()
		{
		}
	}
}
