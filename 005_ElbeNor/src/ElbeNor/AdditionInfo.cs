/*
 * Builds a dialog at run time from a string table, loads each row's value from the current tax
 * engine, and keeps a running total in the last row. When OK is pressed it writes the edited
 * values back to the engine. Initialize stores the table and a row override, then calls Init,
 * which sizes the window and adds the title, labels, checkboxes, text fields and detail buttons to
 * _topView; ShowModal follows it. Editing a numeric field calls ValueChanged, which recomputes the
 * total. Checkboxes write to the engine at once and register an undo for Cancel, and both buttons
 * end the modal loop that ShowModal starts.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using Foundation;
using ZenleRex.TaxEngine;
using AppKit;
using ZenleRex.Graphics;
using CoreGraphics;

namespace ElbeNor
{
	[Register("AdditionInfo")]
	public class AdditionInfo : NSWindowController
	{
		#region Variables privadas
		/// <summary>
		/// Read on every use, so the dialog always works with whatever engine manager the
		/// application holds as current at that moment.
		/// </summary>
		ZenleRex.TaxEngine.TaxEngineManager taxEngine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>
		/// Detail-list dialog for "D" rows; it is created on the first detail-button click, reused
		/// by later clicks, and committed and disposed by OK.
		/// </summary>
		private EditAmountList _editList;
		/// <summary>
		/// -1 means each row reads and writes its own line number from column 5; any other value is
		/// used as the line for every row.
		/// </summary>
		private int _row;
		/// <summary>
		/// Row 0 holds the title. Each later row holds the English text, the non-English text, the
		/// table, the field, a type code and a line number in columns 0 to 5. The last row is the
		/// total.
		/// </summary>
		private String[,] _infoList;
		/// <summary>
		/// Indexed like _infoList; entries stay null for row 0, skipped rows and checkbox rows,
		/// which is why every loop checks for null.
		/// </summary>
		private NSTextField[] _textFields;
		// A checkbox writes to the engine as it is clicked; Cancel runs this to put back the values
		// read at open.
		private Action _cancelChecks;

		private const int WinWidth = 700;

		#endregion

		/// <summary>
		/// Checkea que la entra sea en efecto numerica
		/// </summary>
		/// <returns><c>true</c>, if amount was ised, <c>false</c> otherwise.</returns>
		/// <param name="val">Value.</param>
		/// <param name="cc">Cc.</param>
		public static Boolean IsAmount (string val, char cc)
		{
			// Accepts digits and control keys such as backspace, and accepts '.' only when some
			// text exists and has no '.' yet; with val "12" a '.' passes, with val "1.2" it fails.
			return (Char.IsDigit (cc) || Char.IsControl (cc) || (((val.Length > 0) && cc.Equals ('.')) && (val.IndexOf (".") == -1)));
		}

		/// <summary>
		/// Formatea y retorna un texto numerico con dos digitos decimales.
		/// </summary>
		/// <returns>The to string.</returns>
		/// <param name="amount">Amount.</param>
		public static String AmountToString (double amount)
		{
			// Zero shows as an empty string; otherwise two rounded decimals with no forced leading
			// zero, so 0.5 gives ".50" and 3.456 gives "3.46".
			return (amount != 0)? string.Format ("{0:#.00}", amount) : "";
		}

		/// <summary>
		/// Retorna un numero segun el texto escrito
		/// </summary>
		/// <returns>The to double.</returns>
		/// <param name="str">String.</param>
		public static double ConvertToDouble (object str)
		{
			double value = 0;
			// Thousand separators and spaces are removed before parsing, so "1,234.50 " becomes
			// 1234.5; null or unparsable text yields 0.
			String s = (str == null) ? "" : str.ToString ().Replace (",", "").Replace (" ", "").Trim ();

			return (str == null || !double.TryParse (s, out value))? 0 : value;
		}

		public AdditionInfo(IntPtr handle) : base(handle)
		{
		}

		public AdditionInfo() : base("AdditionInfo")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		public void Initialize (String[,] infoList)
		{
			_infoList = infoList;
			_row = -1;
			Init ();
		}

		public void Initialize (String[,] infoList, int row)
		{
			_infoList = infoList;
			_row = row;
			Init ();
		}

		private NSFont _fontText = NSFontManager.SharedFontManager.FontWithFamily ("Arial Narrow", NSFontTraitMask.Unbold, 2, 16);
		private NSFont _fontPaze = NSFontManager.SharedFontManager.FontWithFamily ("Arial", NSFontTraitMask.Unbold, 2, 12);
		private NSFont _fontTitle = NSFontManager.SharedFontManager.FontWithFamily ("Arial", NSFontTraitMask.Poster, 2, 16);

		void Init ()
		{
			int YY = 25;

			int cLen = _infoList.GetLength (0);
			int lLen = cLen-1;
			// Each row takes 35 points, plus 100 for the title and margins. With 4 rows, locY is
			// 240, the window is 295 high, and rows 1 to 3 sit at y 105, 70 and 35 (y grows
			// upward).
			int locY = _infoList.GetLength (0) * 35 + 100;
			_textFields = new NSTextField[_infoList.GetLength (0)];

			// Dibujo la ventana
			Window.SetFrame (new CGRect (0.0f, 0.0f, WinWidth, locY + 55), false);

			// Ponemos los titulos del dialogo
			NSTextField label = new NSTextField (new CGRect (0, locY-70, WinWidth, 20));
			label.SetFrameOrigin (new CGPoint(0, locY-70));
			label.Editable = false;
			label.DrawsBackground = false;
			label.Bezeled = false;
			label.LineBreakMode = NSLineBreakMode.ByWordWrapping;
			label.Alignment = NSTextAlignment.Center;
			label.Selectable = false;
			// FontWithFamily gives null when the family is not installed, so the title falls back
			// to the field font.
			label.Font = _fontTitle ?? _fontText;
			// Column 0 is shown for English and column 1 for any other language; buttons and
			// descriptions make the same choice.
			label.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.en? _infoList[0,0] : _infoList[0,1];

			_topView.AddSubview (label);

			for (int i = 1; i < cLen; i++) {
				_textFields[i] = null;

				// A row with no English text gets no controls and leaves a null text field, so
				// totals and saving pass over it.
				if (_infoList[i,0].Length == 0) continue;

				YY = locY - i*35 - 100;

				// "B" rows become checkboxes; every other type code becomes a text field.
				if (_infoList [i, 4].Equals ("B")) {
					// Checkbox a la derecha, solo texto a la izquierda
					CGRect boxrect = new CGRect (536, YY, 20, 20);
					NSButton checkBox = new NSButton (boxrect);
					checkBox.SetButtonType (NSButtonType.Switch);
					checkBox.Tag = i;
					// The click is written to the engine at once as "Y" or "No", not on OK.
					checkBox.Activated += (sender, e) => {
						int idx = (int)checkBox.Tag;
						int line = Convert.ToInt32 (_infoList [idx, 5]);
						if (checkBox.State == NSCellStateValue.On)
							taxEngine.SetData (_infoList [idx, 2], _infoList [idx, 3], line, "Y");
						else
							taxEngine.SetData (_infoList [idx, 2], _infoList [idx, 3], line, "No");
					};
					// Carga el campo del checkbox
					String check = taxEngine.GetData (_infoList [i, 2], _infoList [i, 3]).ToString();
					// The value read now is captured per checkbox; on Cancel it is written back
					// only if the engine's value differs from it.
					_cancelChecks += () => {
						int idx = (int)checkBox.Tag;
						if (!taxEngine.GetData (_infoList [idx, 2], _infoList [idx, 3]).ToString ().Equals (check))
							taxEngine.SetData (_infoList [idx, 2], _infoList [idx, 3], Convert.ToInt32 (_infoList [idx, 5]), check);
					};
					// Any stored value starting with "Y" counts as checked.
					if (check.StartsWith ("Y"))
						checkBox.State = NSCellStateValue.On;
					else
						checkBox.State = NSCellStateValue.Off;

					_topView.AddSubview (checkBox);
				} else {
					// Cuadyo para introducir datos
					CGRect rect = new CGRect (536, YY, 120, 20);
					NSTextField field = new NSTextField (rect);
					field.Font = _fontPaze;
					// Only "T" text fields stay left aligned.
					if (!_infoList [i, 4].Equals ("T")) field.Alignment = NSTextAlignment.Right;
					if (i != lLen && !_infoList [i, 4].Equals ("T")) {
						if (!_infoList [i, 4].Equals ("i"))
							field.StringValue = "0.0";
					}
					// "N" rows are display-only, and "D" rows change only through the detail
					// dialog; other types are editable and recount the total on each change.
					if (_infoList [i, 4].Equals ("N") || _infoList [i, 4].Equals ("D")) {
						field.Editable = false;
						field.BackgroundColor = NSColor.White;
					} else {
						field.Changed += ValueChanged;
						field.Editable = true;
						field.BackgroundColor = TaxFormMacDrawContext._inputNSColor;
					}
					field.Tag = i;
					if (_infoList [i, 4].Equals ("D"))
						field.StringValue = AmountToString (taxEngine.GetDetailedAmount (_infoList [i, 2]));
					else {
						// The row's own line is used when _row is -1; otherwise the override row
						// is used.
						if (_row == -1) {
							int line = Convert.ToInt32 (_infoList [i, 5]);
							field.StringValue = taxEngine.GetData (_infoList [i, 2], _infoList [i, 3], line).ToString ();
						} else field.StringValue = taxEngine.GetData (_infoList [i, 2], _infoList [i, 3], _row).ToString ();
					}

					// Values are shown with one or two decimals: "12" becomes "12.0", "3.14159" is
					// cut (not rounded) to "3.14", and "3.1" stays as it is.
					if (!_infoList [i, 4].Equals ("T") && !_infoList [i, 4].Equals ("i")) {
						if (field.StringValue.IndexOf (".") == -1)
							field.StringValue += ".0";
						else if (field.StringValue.IndexOf (".") + 3 < field.StringValue.Length)
							field.StringValue = field.StringValue.Substring (0, field.StringValue.IndexOf (".") + 3);
					}

					_textFields[i] = field;

					_topView.AddSubview (field);
				}

				// "D" rows get a button titled with the row text in place of the description
				// label.
				if (_infoList [i, 4].Equals ("D")) {
					// Generar un boton para launch el Dialog para poner detalles
					CGRect buttonrect = new CGRect (40, YY, 189, 24);
					NSButton button = new NSButton (buttonrect);
					button.SetButtonType (NSButtonType.MomentaryChange);
					button.BezelStyle = NSBezelStyle.RoundRect;
					button.Tag = i;
					button.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.en? _infoList [i, 0] : _infoList [i, 1];
					button.Activated += (sender, e) => {
						NSButton btn = sender as NSButton;

						if (btn == null) return;

						// The tag holds the row index, so one handler serves every detail row.
						int idx = Convert.ToInt32 ((long)btn.Tag);
						if (_editList == null)
							_editList = new EditAmountList (_infoList [idx, 2], false);

						// Only an accepted detail dialog replaces the field with the list total;
						// the total is recounted either way.
						if (_editList.ShowModal (Window))
							_textFields [idx].StringValue = AmountToString (_editList.Total);

						ValueChanged(null, null);
					};
					_topView.AddSubview (button);
				} else {
					// Texto descriptivo para cada campo
					CGRect descrect = new CGRect (40, YY, 530, 20);
					NSTextField desc = new NSTextField (descrect);
					desc.Editable = false;
					desc.DrawsBackground = false;
					desc.LineBreakMode = NSLineBreakMode.ByWordWrapping;
					desc.Bezeled = false;
					desc.Selectable = false;
					desc.Alignment = NSTextAlignment.Left;
					desc.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.en ? _infoList [i, 0] : _infoList [i, 1];
					desc.Font = _fontText;
					_topView.AddSubview (desc);
				}
			}
		}


		private bool _dialogReturn = true;
		/// <summary>
		/// Muestra el dialogo de forma modal y retorna si fue aceptado al cierre
		/// </summary>
		/// <returns><c>true</c>, for show modal, <c>false</c> otherwise.</returns>
		public bool ShowModal (NSWindow NewParent)
		{
			// BeginSheet attaches the window to NewParent, and RunModalForWindow blocks until a
			// button handler calls StopModal; _dialogReturn then tells which button ended it.
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);

			return _dialogReturn;
		}

		/// <summary>
		/// Calcula el total siempre que se cambia un campo y lo pone en campo del total
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void ValueChanged (object sender, EventArgs e)
		{
			double total = 0;
			try {
				// The loop sums rows 1 up to the next-to-last row, and the last row receives the
				// sum. Unparsable text counts as 0, and read-only "N" and "D" rows are included.
				int lLen = _infoList.GetLength (0) - 1;

				// Ignoro el ultimo campo de la lista que tiene el total
				for (int i = 1; i < lLen; i++) {
					if (_textFields [i] != null && _textFields [i].StringValue.Length != 0)
						total += ConvertToDouble (_textFields [i].StringValue);
				}

				// A total row with no English text has no field, so nothing is shown.
				if (_infoList [lLen, 0].Length == 0)
					return;

				if (_textFields [lLen] != null) {
					// Invariant culture keeps '.' as the separator so the trimming finds it; 10.5
					// plus 2.255 gives 12.755, shown as "12.75". For a sum such as 1.5, Substring
					// reaches past the end, the exception is caught, and "1.5" stays as already
					// set.
					_textFields [lLen].StringValue = total.ToString (System.Globalization.CultureInfo.InvariantCulture);
					if (_textFields [lLen].StringValue.IndexOf (".") == -1)
						_textFields [lLen].StringValue += ".0";
					else
						_textFields [lLen].StringValue = _textFields [lLen].StringValue.Substring (0, _textFields [lLen].StringValue.IndexOf (".") + 3);
				}
			} catch (Exception) {
			}

		}

		private void ReportError (MSGID msgId)
		{
			// The title joins the product name with the engine's tax-year text.
			Utilities.ShowMessage (Window, TaxEngineNLS.ErrorMessage (msgId),
				"ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.Close, MessageBoxIcon.Error);
		}


		[Action("CancelBntClick:")]
		void CancelBntClick (NSObject sender)
		{
			// Checkbox edits already reached the engine, so they are put back. Text fields were
			// never written, and the detail list is not committed.
			_dialogReturn = false;
			if (_cancelChecks != null)
				_cancelChecks ();
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (Window);
			Window.OrderOut (sender);
		}

		[Action("OKBntClick:")]
		void OKBntClick (NSObject sender)
		{
			_dialogReturn = true;
			StringCollection refreshCollection = new StringCollection ();
			double amount = 0;

			try {
				// Engine processing is held while rows are written and resumed before the total is
				// stored; the finally block resumes it again on every exit.
				taxEngine.SuspendProcessing (true);
				int lLen = _infoList.GetLength (0) - 1;
				for (int i = 1; i < lLen; i++) {
					if (_textFields[i] != null && _textFields[i].StringValue.Length != 0) {
						// Only "Y" rows are saved as numbers, and a negative amount is refused
						// unless the engine allows it for that field.
						if (_infoList [i, 4].Equals ("Y")) {
							amount = ConvertToDouble (_textFields[i].StringValue);
							if (amount < 0) {
								if (!taxEngine.CanBeNegative (_infoList [i, 2], _infoList [i, 3])) {
									ReportError (MSGID.MsgNeg);
									_textFields [i].StringValue = "";
									// Returning here skips StopModal, so the dialog stays open
									// with the offending field cleared; rows before it have
									// already been saved.
									return;
								}
							}
							int line = Convert.ToInt32 (_infoList [i, 5]);
							if (_row == -1)
								taxEngine.SetData (_infoList [i, 2], _infoList [i, 3], line, amount);
							else
								taxEngine.SetData (_infoList [i, 2], _infoList [i, 3], _row, amount);
							// Each table is recorded once so it is refreshed once at the end,
							// however many of its rows changed.
							if (!refreshCollection.Contains (_infoList [i, 2]))
								refreshCollection.Add (_infoList [i, 2]);
						} else if (_infoList [i, 4].Equals ("T") || _infoList [i, 4].Equals ("i")) {
							// "T" and "i" rows are saved as text, and an empty one clears the
							// stored text; "B", "N" and "D" rows are not written here.
							taxEngine.SetData (_infoList [i, 2], _infoList [i, 3], _textFields [i].StringValue);
						}
					} else if (_infoList [i, 4].Equals ("T")) {
						taxEngine.SetData (_infoList [i, 2], _infoList [i, 3], "");
					} else if (_infoList [i, 4].Equals ("i")) {
						taxEngine.SetData (_infoList [i, 2], _infoList [i, 3], "");
					}
				}

				taxEngine.ResumeProcessing ();
				// The total row is saved after processing resumes, and only when it has a label
				// and some text.
				if (_infoList [lLen, 0].Length != 0 && _textFields [lLen].StringValue.Length != 0) {
					amount = ConvertToDouble (_textFields [lLen].StringValue);
					int line = Convert.ToInt32 (_infoList [lLen, 5]);
					if (_row == -1)
						taxEngine.SetData (_infoList [lLen, 2], _infoList [lLen, 3], line, amount);
					else
						taxEngine.SetData (_infoList [lLen, 2], _infoList [lLen, 3], _row, amount);
				}

				// Confirmar los cambios del importe detallado y liberar el dialogo
				if (_editList != null) {
					_editList.Commit ();
					_editList.Dispose ();
				}
				_editList = null;

				//Mostrar  los cambios con los calculos hechos
				foreach (string tbl in refreshCollection)
					taxEngine.RefreshTable (tbl);
			} catch (Exception) {
			} finally {
				taxEngine.ResumeProcessing ();
			}

			// Any exception during saving is swallowed, so the dialog still closes with a true
			// result.
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (Window);
			Window.OrderOut (sender);
		}

		#region teasting
		/// <summary>
		/// _topView is the container for every control Init adds; it is connected when the nib
		/// loads.
		/// </summary>
		[Outlet]
		private NSButton _bntCancel {get;set;}

		[Outlet]
		private NSBox _topView {get;set;}

		/// <summary>
		/// Each connected outlet is disposed and nulled, so a second call does nothing.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_bntCancel != null) {
				_bntCancel.Dispose ();
				_bntCancel = null;
			}

			if (_topView != null) {
				_topView.Dispose ();
				_topView = null;
			}
		}

		#endregion
	}
}
