/*
 * A cell-based form field that differs from TaxFormCells only by reporting its own type name.
 */
using System.Drawing;

using ZenleRex.TaxEngine;

using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
    public class TaxFormSIN : TaxFormCells
    {
        public TaxFormSIN()
        {
        }

		public override string ToString()
		{
			return "TaxFormSIN";
		}
    }
}
