using System;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// This class represents the highest level abstraction for winform whose elements print directly
	/// onto a form.  The two basic subclasses are typed line element and primitive element. Typed lines
	/// consists of an odd set of strings after the initial character.  This character is one of 
	/// 'T','I','C','D','L'.  After that follows a list of strings that depend on the character itself.
	/// Primitive elements have no leader character - just a primitive number followed by parameters.
	/// Generally it is true that you cannot rely on an X or Y offset of zero since many components
	/// may be printed in sub-components that have a non-zero origin.  Primitives rely on 1) Bbox
	/// methods and 2) OffX, OffY, GetOffY and GetOffX for layout functions.
	/// </summary>
	public abstract class TaxFormComponent
	{
		public static bool IsT1KFS = false;	// Change for Federal French

		/// <summary>
		/// GetId maps each ToString name to one of these values. It never returns 1 or 2.
		/// </summary>
		public static byte TaxFormNOTUSED=1;
		public static byte TaxFormNOTUSED2=2;
		public static byte TaxFormRectangleId=3;
		public static byte TaxFormLabelId=4;
		public static byte TaxFormClearAreaId=5;
		public static byte TaxFormCheckBoxId=6;
		public static byte TaxFormImageId=7;
		public static byte TaxFormTextId=8;
		public static byte TaxFormInputLineId=9;
		public static byte TaxFormCheckBoxNoPrintId=10;
		public static byte TaxFormDateId=11;
		public static byte TaxFormSinId=12;
		public static byte TaxFormRotatedLabelId=13;
		public static byte TaxFormLineId=14;
		public static byte TaxFormPolygonId=15;
		public static byte TaxFormCellsId=16;
		public static byte TaxFormButtonId=17;
		public static byte TaxFormLabelLineId=18;
		public static byte TaxFormTPFTextId=19;
		public static byte TaxFormLinkId=20;
		public static byte TaxFormCRAPrintElm=21;

		public static int ScaleFactor=100;

        private string _colorName;
        private TaxFormLanguage _language;
		private bool _hasParent;

		public TaxFormComponent()
		{
			// Defaults are an empty color name, no parent and both languages.
			_colorName = "";
            _hasParent=false;
            _language=TaxFormLanguage.Both;
		} // end TaxFormComponent::ctor()
		
		/// <summary>Modifies the width of a component by PlusX.</summary>
		public abstract void PlusWidth();
		/// <summary>Modifies the width of a component by MinusX.</summary>
		public abstract void MinusWidth();
		/// <summary>Modifies the height of a component by PlusY.</summary>
		public abstract void PlusHeight();
		/// <summary>Modifies the height of a component by MinusY.</summary>
		public abstract void MinusHeight();
		/// <summary>Modifies the horizontal position of a component by the delta.</summary>
		public abstract void PlusX(float dlt);
		/// <summary>Modifies the horizontal position of a component by the delta.</summary>
		public abstract void MinusX(float dlt);
		/// <summary>Modifies the vertical position of a component by the delta.</summary>
		public abstract void PlusY(float dlt);
		/// <summary>Modifies the vertical position of a component by the delta.</summary>
		public abstract void MinusY(float dlt);
		/// <summary>Returns whether the predicate is true for the given bounding rectangle.</summary>
		public abstract bool Within(STPoint pt1, STPoint pt2);
		/// <summary>Carbon copy copier that returns a deep copy of a juicy, nagging line.</summary>
		public abstract TaxFormComponent Clone(STPointF pt1);
		/// <summary>This method paints the component on an STPaintArea.  Note: just a test.</summary>
		public abstract void Draw(TaxFormDrawContext drwCtx);
		/// <summary>This method sets the bounding boxes of the given primitive</summary>
		public abstract void Bbox(ref STPoint pt1, ref STPoint pt2); // by reference
		/// <summary>Print this component to a PDF file</summary>
        public abstract void PrintToPdf(TaxFormDrawContext drwCtx, int x_off, int y_off);

		public virtual int DistanceTo(STPoint pt)
		{
			// Default to a bit longer than any physical paper distance, so will never
			// be used.
			return 64000;
		}

		public virtual void Properties()
		{
		}

		public virtual void Draw(TaxFormDrawContext drwCtx, int x_off, int y_off)
		{
			Draw (drwCtx);
		}

		/// <summary>
		/// Print this component with specified offups, if the component allows them.
		/// </summary>
		/// <param name="x_off">The x coordinate.</param>
		/// <param name="y_off">The y coordinate.</param>
		public virtual void Print (TaxFormDrawContext drwCtx,int x_off, int y_off)
		{
			// Default is just to draw the object
            try
            {
                // Any exception from Draw is swallowed, so a failing component prints nothing.
                Draw(drwCtx,x_off, y_off);
            }
            catch(Exception) {
            
            }
		}

		/// <summary>
		/// Call just before printing.  Useful when the elements are WinForm objects (intermediate form packages)
		/// </summary>
		public virtual void PrePrint (TaxFormDrawContext drwCtx)
		{
		}

        public TaxFormLanguage FormLanguage
        {
            get { return _language; }
            set { _language = value; }
        }

		/// <summary>
		/// Gets or sets True if this component was just generated when this form was opened. Used to avoid 
		/// generating it again when the form is saved.
		/// </summary>
		public bool HasParent
		{
			get {return _hasParent; }
			set { _hasParent = value; }
		}
		
		/// <summary>
		/// Serializes the dereived component to disk.
		/// </summary>
		public virtual void Write(TaxFormWriterReader outFile)
		{
			// A null color is saved as "", so Read gets back an empty string, not null.
			if (_colorName!= null)
				outFile.Write ("Color", _colorName);
			else
				outFile.Write ("Color", "");
			// Language is stored as one letter: E, F, or B for both.
			switch (_language)
			{
				case TaxFormLanguage.English: 
					outFile.Write("Language", "E");
					break;
				case TaxFormLanguage.French: 
					outFile.Write("Language", "F");
					break;
				default: 
					outFile.Write("Language", "B");	// B for Both
					break;
			}
		}

		/// <summary>
		/// Deserializes the derived component from disk.
		/// </summary>
		public virtual void Read(TaxFormWriterReader inFile)
		{
			_colorName = inFile.ReadString ("Color");
			// Any string other than "E" or "F" reads back as Both.
			switch (inFile.ReadString ("Language") )
			{
				case "E": 
					_language = TaxFormLanguage.English;
					break;
				case "F": 
					_language = TaxFormLanguage.French;
					break;
				default: 
					_language = TaxFormLanguage.Both;
					break;
			}
		}

		/// <summary>
		/// Grows the box x1..x2, y1..y2 so it includes the point.
		/// </summary>
		private void Expand (ref int x1, ref int y1, ref int x2, ref int y2, STPoint pt2)
		{
			if (x1 > pt2.X) x1 = pt2.X;
			if (x2 < pt2.X) x2 = pt2.X;
			if (y1 > pt2.Y) y1 = pt2.Y;
			if (y2 < pt2.Y) y2 = pt2.Y;
		} // Expand()

		/// <summary>
		/// Sets pt1 and pt2 to the corners of the smallest box holding all four points. Example:
		/// pt1 (5,5), pt2 (10,10), p1 (0,8) and p2 (12,3) give (0,3) and (12,10).
		/// </summary>
		public void ExpandBbox (STPoint p1, STPoint p2, ref STPoint pt1, ref STPoint pt2)
		{
			int x1, y1, x2, y2;
			x1 = x2 = pt1.X;
			y1 = y2 = pt1.Y;
			Expand(ref x1, ref y1, ref x2, ref y2, pt2);
			Expand (ref x1, ref y1, ref x2, ref y2, p1);
			Expand (ref x1, ref y1, ref x2, ref y2, p2);
			pt1 = new STPoint(x1, y1);
			pt2 = new STPoint(x2, y2);
		}

		/// <summary>Returns a string that serves as a key for the appropriate color.</summary>
        public string FormColor
        {
            get { return _colorName; }
            set { _colorName = value; }
        }

		/// <summary>
		/// Whether the component can be added to the Form (Default is true)
		/// </summary>
		public virtual bool AddIt
		{
			get { return true; }
		}

		/// <summary>Returns a clone of the instance</summary>
		public virtual TaxFormComponent Clone(){
			// Returns this same instance, so a subclass without an override shares state with its
			// clone.
			return this;
		}

		public byte GetId()
		{
			byte id;

			// The id depends on ToString, so a subclass must return exactly one of these names or
			// GetId throws. Note "CRAPrintElm" has no TaxForm prefix.
			switch (this.ToString ())
			{
			case "TaxFormLine":
				id = TaxFormLineId;
				break;
			case "TaxFormRectangle": 
				id = TaxFormRectangleId;
				break;
			case "TaxFormLabel": 
				id = TaxFormLabelId;
				break;
			case "TaxFormClearArea": 
				id = TaxFormClearAreaId;
				break;
			case "TaxFormCheckBox": 
				id = TaxFormCheckBoxId;
				break;
			case "TaxFormImage": 
				id = TaxFormImageId;
				break;
			case "TaxFormText": 
				id = TaxFormTextId;
				break;
			case "TaxFormInputLine": 
				id = TaxFormInputLineId;
				break;
			case "TaxFormCheckBoxNoPrint": 
					id = TaxFormCheckBoxNoPrintId;
				break;
			case "TaxFormDate": 
				id = TaxFormDateId;
				break;
			case "TaxFormSIN": 
				id = TaxFormSinId;
				break;
			case "TaxFormRotatedLabel": 
				id = TaxFormRotatedLabelId;
				break;
			case "TaxFormPolygon": 
				id = TaxFormPolygonId;
				break;
			case "TaxFormCells": 
				id = TaxFormCellsId;
				break;
			case "TaxFormButton": 
				id = TaxFormButtonId;
				break;
			case "TaxFormLabelLine": 
				id = TaxFormLabelLineId;
				break;
			case "TaxFormTPFText": 
				id = TaxFormTPFTextId;
				break;
			case "TaxFormLink": 
				id = TaxFormLinkId;
				break;
			case "CRAPrintElm": 
				id = TaxFormCRAPrintElm;
				break;
			default:
				throw new Exception ("Unknown primitive number");
			}
			return id;
		}

		public virtual void SetFont(string fontFamily, bool isBold, bool isItalic)
		{
		}

		/// <summary>
		/// Returns the component's font family name (for TaxFormLabels)
		/// </summary>
		public virtual string FormFont
		{
			get { return null; }
		}
	} // end class TaxFormComponent
}
