/*
 * Wraps a group of form components so they can be cloned and configured as one unit. Both
 * constructors start with an empty table name, an empty column name, zero options and an empty
 * element list. The selection-set constructor adopts each component as a child. Clone deep-copies
 * each child through its own Clone. The draw and print overrides are empty, so the group itself
 * renders nothing.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;
using System.Collections;

namespace ZenleRex.Graphics
{
	public class TaxFormCRAPrintElm : TaxFormBaseCRAPrintElm
	{
		public TaxFormCRAPrintElm()
		{
			this._tableName = this._colName = "";
			this._options = 0;
			this._elements = new ArrayList();
		} // end TaxFormCRAPrintElm::ctor()

		public TaxFormCRAPrintElm(TaxComponentCollection selectionSet)
		{
			this._tableName = this._colName = "";
			this._options = 0;
			this._elements = new ArrayList();
			// White clear areas are dropped from the group. Every other component is flagged
			// HasParent before it is added.
			foreach (TaxFormComponent component in selectionSet) {
				if (component is TaxFormClearArea && 
                    ((TaxFormClearArea)component).FormColor.Equals("White"))
					continue;
				component.HasParent = true;
				this._elements.Add(component);
			}
		} // end TaxFormCRAPrintElm::ctor()

		public override TaxFormComponent Clone()
		{
			TaxFormCRAPrintElm res = new TaxFormCRAPrintElm();
			res._colName = _colName;
			res._tableName = _tableName;
			res._options = _options;
			// Each copy gets HasParent set again, so the cloned group owns its children just as
			// the original does.
			foreach(TaxFormComponent comp in CompList)
			{
				TaxFormComponent newcomp= comp.Clone();
				newcomp.HasParent = true;
				res._elements.Add(newcomp);
			}
			return res;
		}

		public bool DollarsOnly
		{
			set{
				// Only TaxFormInputLine children receive the flag, and every other child type is
				// skipped.
				foreach (TaxFormComponent pc in CompList){
					if (pc is TaxFormInputLine)
					{
						((TaxFormInputLine) pc).DollarsOnly = value;
					}
				}
			}
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
		}

		public override void Draw (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}

		public override void Print (TaxFormDrawContext ctx, int xoff, int yoff)
		{
		}
	}
}
