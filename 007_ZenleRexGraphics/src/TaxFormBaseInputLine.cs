/*
 * Defines the common base for numeric input lines on a tax form. Read and Write serialise the form
 * type flag, origin, decimal-point position and size, and Read adjusts legacy layouts before
 * calling the subclass hook InitComp. Editing methods nudge size and origin one step at a time.
 * Hit testing comes in two forms: an unscaled one against a selection rectangle, and one that
 * applies xScale and yScale for screen coordinates. The drawing entry points only filter by
 * language, and the remaining helpers cover linked-form navigation, hover notes and keystroke
 * validation.
 */
using System;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// Line Component of a Tax Form
	/// </summary>
	public abstract class TaxFormBaseInputLine : TaxFormWinFormComponent
	{

		/// <summary>
		/// Default layout metrics shared as statics by all input lines. DefaultHeight takes its
		/// value from AutomaticHeight when the class initialises.
		/// </summary>
		protected static int AutomaticHeight = 23;
		protected static int DefaultWidth = 110;
		protected static int DefaultHeight = AutomaticHeight;
		protected static int DefaultMidlePoint = 85;
		protected static int DefaultSize = 14;
		protected static int QCdefaultSize = 9;

		/// <summary>
		/// Static, so XPos and nextElem are shared across every input line instance.
		/// </summary>
		static protected float XPos = 0;
		static protected int nextElem = 0;

		protected STPointF origin;
		protected STSize size;

		protected STPoint sepP1;
		protected STPoint sepP2;
		/// <summary>
		/// Horizontal position of the decimal point, stored under the "DecimalPoint" key.
		/// </summary>
		protected int midle;
		protected int defaultSize = DefaultSize;
		protected float xScale;
		protected float yScale;
		protected double amount;
		protected double currentAmount;

		protected string dollarStr;
		protected string centsStr;

		protected bool noDecimalPrecision;
		protected bool notLinkedToDb;
		protected bool canBeNegative;
		protected bool isQC;
		protected TaxEngine.TaxFormLanguage _currentLG;

        /// <summary>
        /// Called by Read with the final, possibly shifted origin, after every field has been
        /// loaded.
        /// </summary>
        protected abstract void InitComp(STPointF p1);

        protected bool _printZero;
        protected bool _dollarsOnly;

		protected TaxFormBaseInputLine()
		{
		}

		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Pushes the edited amount to the base value only when it differs, so a tick with no
			// change does nothing.
			if (currentAmount != amount)
			{
				amount = currentAmount;
				base.SetValue(amount);
			}
		}

		private void invoke_link(object sender, System.EventArgs e)
		{
			  GoToForm();
		}

		public void GoToForm()
		{
			// Navigation happens only when a linked form name is set. An empty name is a no-op.
			if (LinkedForm.Length != 0)
			{
				CurrentTaxEngineMgr.GotoForm(this, LinkedForm);
			}
		}

		public override void SetFont(string fontFamily, bool isBold, bool isItalic)
		{
		}

		public bool DollarsOnly
		{
			set
			{
				_dollarsOnly = value;
			}
		}


		public override string ToString()
		{
			return "TaxFormInputLine";
		}


		public override void Write(TaxFormWriterReader outFile)
		{
			// A "Q" form type marks an isQC line. Read restores it by comparing against "Q".
			outFile.Write("FormType", isQC ? "Q" : "");
			outFile.Write("Origin", origin);
			outFile.Write("DecimalPoint", midle);
			outFile.Write("Width", size.Width);
			outFile.Write("Height", size.Height);
			base.Write(outFile);
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			isQC = inFile.ReadString("FormType").Equals("Q");
			origin = inFile.ReadPointF("Origin");
			midle = inFile.ReadInt("DecimalPoint");
			int width = inFile.ReadInt("Width");
			int height = inFile.ReadInt("Height");
			// The base data is read before the size is built and InitComp runs, so FunctionName
			// and the other base members are loaded for the checks below.
			base.Read(inFile);
			size = new STSize(width, height);
			if (midle == 110)
				size = new STSize(145, 23);
			if (midle == 85 && size.Width == 110)
				origin = new STPointF(origin.X + 10, origin.Y);
			InitComp(origin);
			// Only a line whose FunctionName is exactly "Q1" prints a zero amount.
			_printZero = FunctionName.Equals("Q1");
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			pt1 = new STPoint((int)origin.X, (int)origin.Y);
			pt2 = new STPoint(pt1.X + size.Width, pt1.Y + size.Height);
		}

		public override object WinForm
		{
			get
			{
				return null;
			}
		}

		public override bool Within(STPoint pt1, STPoint pt2)
		{
			// Only the origin has to fall inside the selection rectangle, not the whole box.
			return origin.X >= pt1.X && origin.X <= pt2.X && origin.Y >= pt1.Y && origin.Y <= pt2.Y;
		}

		public bool Within(double x, double y)
		{
			// Scales both edges before comparing. With origin (100,50), size 145x23 and xScale 2,
			// the accepted x range is 200 to 490.
			return x >= origin.X * xScale && x <= (origin.X + size.Width) * xScale && y >= origin.Y * yScale && y <= (origin.Y + size.Height) * yScale;
		}

		public override void PlusWidth()
		{
			size = new STSize(size.Width + 1, size.Height);
		}

		public override void MinusWidth()
		{
			size = new STSize(size.Width - 1, size.Height);
		}

		public override void PlusHeight()
		{
			size = new STSize(size.Width, size.Height + 1);
		}

		public override void MinusHeight()
		{
			size = new STSize(size.Width, size.Height - 1);
		}

		public override void PlusX(float dlt)
		{
			origin = new STPointF(origin.X + dlt, origin.Y);
		}

		public override void MinusX(float dlt)
		{
			origin = new STPointF(origin.X - dlt, origin.Y);
		}

		public override void PlusY(float dlt)
		{
			origin = new STPointF(origin.X, origin.Y + dlt);
		}

		public override int DistanceTo(STPoint pt)
		{
			// The far corner uses the truncated origin plus the integer size. The result is the
			// smallest of the four corner distances, with no snap to zero.
			STPoint pt2 = new STPoint((int)origin.X + size.Width, (int)origin.Y + size.Height);

			int d1 = (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
			int d2 = (int)System.Math.Sqrt((double)((pt.X - pt2.X) * (pt.X - pt2.X) + (pt.Y - pt2.Y) * (pt.Y - pt2.Y)));
			int d3 = (int)System.Math.Sqrt((double)((pt.X - pt2.X) * (pt.X - pt2.X) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
			int d4 = (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - pt2.Y) * (pt.Y - pt2.Y)));

			int res = d1 < d2 ? d1 : d2;
			res = res < d3 ? res : d3;
			res = res < d4 ? res : d4;
			return res;
		}

		public override void MinusY(float dlt)
		{
			origin = new STPointF(origin.X, origin.Y - dlt);
		}

        public virtual bool Highlight
        {
            set
            {
            }
        }

        public override void Draw(TaxFormDrawContext ctx)
		{
			 // Lines tagged with a specific language are skipped when the context draws a
			 // different language. Print and PrintToPdf apply the same filter.
			 if(FormLanguage != TaxEngine.TaxFormLanguage.Independent && FormLanguage != ctx.drawLg)
				return;
		}

		public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
		{
			if (FormLanguage != TaxEngine.TaxFormLanguage.Independent && FormLanguage != ctx.drawLg)
				return;
		}

		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
            if (FormLanguage != TaxEngine.TaxFormLanguage.Independent && FormLanguage != ctx.drawLg)
                return;
		}

		public override TaxFormComponent Clone(STPointF pt1)
		{
			return this;

		}
		#region Add After Note Implementation
		private void panel_MouseHover(object sender, System.EventArgs e)
		{
			string note="";
			bool eng = !TaxEngine.TaxEngineNLS.IsFrensh;
			// Chooses an English or French note by field type. Any other field type leaves the
			// note empty.
			switch(ComponentFieldType)
			{
				case FieldType.Computed:
					note = eng ? "This is a computed field" : "C'est un champ calcul�";
					break;
				case FieldType.Linked:
					note = eng ? "This is a linked field.\n double click to go to the form from which this field is set" : "C'est un champ qui poss�de un lien.\ndouble-cliquez dessus pour aller � la formulaire\nde laquelle ce champ est initialis�";
					break;
				case FieldType.NotSupported:
					note = eng ? "This field is not supported yet" : "Ce champ n'est pas soutenu encore";
					break;
			}
		}
		#endregion
		public override bool SupportsTab
		{
			get
			{
				return true;
			}
		}

		protected override STPoint StartPoint
		{
			get
			{
				return new STPoint((int)origin.X, (int)origin.Y);
			}
		}
		private bool IsAmount(string val, char cc)
		{
			// Accepts digits and control keys, a '.' only if val has none yet, and a '-' only if
			// canBeNegative is set and val has none. For val "12.5", the key '.' is rejected.
			if (!char.IsDigit(cc) && !char.IsControl(cc)
				&& !(cc.Equals('.') && val.IndexOf(".")==-1 ) && !(canBeNegative && cc.Equals('-') && val.IndexOf("-")==-1))
			{
				return false;
			}
			return true;
		}
	}
}
