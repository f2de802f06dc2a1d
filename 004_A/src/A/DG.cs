/*
 * Shows two read-only grids of entries read from an XML file and exports them, under a six-row
 * summary box, as a paged PDF report. The caller sets the file path and the summary values through
 * the write-only properties before the form is shown. On Load, OnFormLoad localises the headers
 * and calls FillGrid once for each grid, and each call uses a different XPath query and column
 * mapping. The save button calls OnSaveClick, which asks for a target file and has RenderPages
 * draw the summary and both grids onto as many pages as needed. It then stamps page numbers in a
 * second pass and saves. The grids are the only source of table rows, so the PDF shows exactly
 * what FillGrid loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ZenleRex.TaxEngine;

using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace A
{
	/// <summary>
	/// Keeps the report's header values in private fields that only the setter properties change;
	/// RenderPages reads them at save time, while the path is also read on Load.
	/// </summary>
	public class DG : Form
	{
		private System.ComponentModel.IContainer components;
		private VC statusPanel;
		private DataGridView upperGrid;
		private OX saveButton;
		private SaveFileDialog saveFileDialog;
		private TextBox fileTextBox;
		private Label fileLabel;
		private DataGridViewTextBoxColumn spareCodeColumn;
		private DataGridViewTextBoxColumn spareFieldColumn;
		private DataGridViewTextBoxColumn spareDescriptionColumn;
		private DataGridViewTextBoxColumn spareDetailColumn;
		private DataGridViewTextBoxColumn upperCodeColumn;
		private DataGridViewTextBoxColumn upperFieldColumn;
		private DataGridViewTextBoxColumn upperDescriptionColumn;
		private DataGridViewTextBoxColumn upperDetailColumn;
		private DataGridView lowerGrid;
		private DataGridViewTextBoxColumn lowerCodeColumn;
		private DataGridViewTextBoxColumn lowerFieldColumn;
		private DataGridViewTextBoxColumn lowerDescriptionColumn;
		private DataGridViewTextBoxColumn lowerDetailColumn;
		private GroupBox lowerGroupBox;
		private GroupBox upperGroupBox;

		/// <summary>
		/// Read by FillGrid on Load, printed as the first summary row and used to build the
		/// suggested save name; with the default empty path, XmlDocument.Load throws and OnFormLoad
		/// reports it.
		/// </summary>
		private string filePath = "";
		/// <summary>
		/// Summary values start empty, so RenderPages can draw them even if the caller never sets
		/// them.
		/// </summary>
		private string thirdInfo = "";
		private string fourthInfo = "";
		private string fifthInfo = "";
		private string secondInfo = "";
		private string sixthInfo = "";
		/// <summary>
		/// When true, one header text is printed over the upper table's fourth column; when false,
		/// the upper table uses the same text the lower table always uses.
		/// </summary>
		private bool useOwnDetailHeader = true;

		public DG()
		{
			InitializeComponent();
			statusPanel.R = true;
		}

		/// <summary>
		/// Also mirrors the path into the read-only text box; it must be set before the form loads,
		/// because OnFormLoad reads the XML from this path.
		/// </summary>
		public string LP
		{
			set
			{
				filePath = value;
				fileTextBox.Text = filePath;
			}
		}

		/// <summary>
		/// XP, GP, MP, DP and TP fill summary rows three, four, five, two and six respectively; row
		/// one is always the file path.
		/// </summary>
		public string XP
		{
			set
			{
				thirdInfo = value;
			}
		}

		public string GP
		{
			set
			{
				fourthInfo = value;
			}
		}

		public string MP
		{
			set
			{
				fifthInfo = value;
			}
		}

		public string DP
		{
			set
			{
				secondInfo = value;
			}
		}

		public string TP
		{
			set
			{
				sixthInfo = value;
			}
		}

		public bool KP
		{
			set
			{
				useOwnDetailHeader = value;
			}
		}
 


		/// <summary>
		/// Draws the whole report and returns every page it added, in order, so OnSaveClick can
		/// number them. Coordinates are in points from the top left. rowBottom minus 10 is always
		/// the y of the latest horizontal rule, which is why each rule is drawn there.
		/// </summary>
		private ArrayList RenderPages(PdfDocument document)
		{
			ArrayList pages = new ArrayList();

			PdfPage page = document.AddPage();
			pages.Add(page);

			// draw header
			XGraphics gfx = XGraphics.FromPdfPage(page);
			XPen thinPen = new XPen(XColors.Black);
			XPen thickPen = new XPen(XColors.Black,2);
			XSolidBrush brush = new XSolidBrush(XColors.Black);

			XFont regularFont = new XFont(OJ.V(10286),9,XFontStyleEx.Regular,new XPdfFontOptions(PdfFontEncoding.WinAnsi));
			XFont boldFont = new XFont(OJ.V(10286),9,XFontStyleEx.Bold,new XPdfFontOptions(PdfFontEncoding.WinAnsi));
			XFont titleFont = new XFont(OJ.V(10286),11,XFontStyleEx.Bold,new XPdfFontOptions(PdfFontEncoding.WinAnsi));

			XPoint position = new XPoint(200, 50);
			gfx.DrawString(OJ.V(627254), titleFont, brush, position);

			position = new XPoint(500, 40);
			gfx.DrawString(DateTime.Now.ToString(OJ.V(113151)), regularFont, brush, position);

			// Four columns of 130 points make every full-width rule run from x 40 to x 560; the
			// summary's grey label column is 195 points wide.
			float left = 40;
			float rowHeight = 20;
			float columnWidth = 130;
			float infoTop = 100;
			float labelWidth = 200;
			// top box
			position = new XPoint(40, 80);
			gfx.DrawString(OJ.V(38024), titleFont, brush, position);
			// Grey band behind the labels spans y 90 to 210, exactly six 20-point rows, matching
			// the thick top and bottom borders.
			XRect rectangle = new XRect(left, infoTop - 10, labelWidth - 5, 5 * rowHeight + 20);
			gfx.DrawRectangle(new XSolidBrush(XColors.LightGray), rectangle);

			// box borders
			gfx.DrawLine(thickPen, new XPoint(left, infoTop - 10), new XPoint(left + 4f * columnWidth, infoTop - 10));
			gfx.DrawLine(thickPen, new XPoint(left, infoTop + 5 * rowHeight + 10), new XPoint(left + 4f * columnWidth, infoTop + 5 * rowHeight + 10));
			gfx.DrawLine(thickPen, new XPoint(left, infoTop - 11), new XPoint(left, infoTop + 5 * rowHeight + 11));
			gfx.DrawLine(thickPen, new XPoint(left + 4f * columnWidth, infoTop - 11), new XPoint(left + 4f * columnWidth, infoTop + 5 * rowHeight + 11));
			gfx.DrawLine(thinPen, new XPoint(left + labelWidth - 5, infoTop - 10), new XPoint(left + labelWidth - 5, infoTop + 5 * rowHeight + 10));

			// Each summary row has its label at x 45 and its value at x 240, with the baseline
			// 12.5 points below the row's top rule; for example, row one's rule is at 90 and its
			// text at 102.5.
			position = new XPoint(left + 5, infoTop + 2.5f);
			gfx.DrawString(OJ.V(627299), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + 2.5f);
			gfx.DrawString(filePath, regularFont, brush, position);

			gfx.DrawLine(thinPen, new XPoint(left, infoTop + rowHeight - 10), new XPoint(left + 4f * columnWidth, infoTop + rowHeight - 10));
			position = new XPoint(left + 5, infoTop + rowHeight + 2.5f);
			gfx.DrawString(OJ.V(627338), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + rowHeight + 2.5f);
			gfx.DrawString(secondInfo, regularFont, brush, position);

			gfx.DrawLine(thinPen, new XPoint(left, infoTop + 2.0f * rowHeight - 10), new XPoint(left + 4f * columnWidth, infoTop + 2.0f * rowHeight - 10));
			position = new XPoint(left + 5, infoTop + 2.0f * rowHeight + 2.5f);
			gfx.DrawString(OJ.V(627391), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + 2.0f * rowHeight + 2.5f);
			gfx.DrawString(thirdInfo, regularFont, brush, position);

			gfx.DrawLine(thinPen, new XPoint(left, infoTop + 3 * rowHeight - 10), new XPoint(left + 4f * columnWidth, infoTop + 3 * rowHeight - 10));
			position = new XPoint(left + 5, infoTop + 3 * rowHeight + 2.5f);
			gfx.DrawString(OJ.V(627440), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + 3 * rowHeight + 2.5f);
			gfx.DrawString(fourthInfo, regularFont, brush, position);

			gfx.DrawLine(thinPen, new XPoint(left, infoTop + 4 * rowHeight - 10), new XPoint(left + 4f * columnWidth, infoTop + 4 * rowHeight - 10));
			position = new XPoint(left + 5, infoTop + 4 * rowHeight + 2.5f);
			gfx.DrawString(OJ.V(627477), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + 4 * rowHeight + 2.5f);
			gfx.DrawString(fifthInfo, regularFont, brush, position);

			gfx.DrawLine(thinPen, new XPoint(left, infoTop + 5 * rowHeight - 10), new XPoint(left + 4f * columnWidth, infoTop + 5 * rowHeight - 10));
			position = new XPoint(left + 5, infoTop + 5 * rowHeight + 2.5f);
			gfx.DrawString(OJ.V(627508), boldFont, brush, position);
			position = new XPoint(left + labelWidth, infoTop + 5 * rowHeight + 2.5f);
			gfx.DrawString(sixthInfo, regularFont, brush, position);

			position = new XPoint(40, 230);
			gfx.DrawString(OJ.V(627561), titleFont, brush, position);
			float tableStart = 250;

			float tableTop = tableStart;

			// table header
			float textY = tableStart + 10;
			float textX = left + 5;

			// Header band of the upper table spans y 240 to 270; afterwards rowBottom is 280 and
			// textY 285, so the first data row's baseline is 285 and its bottom rule 290.
			float rowBottom = tableStart;
			XPoint headerTopLeft = new XPoint(left, rowBottom - 10);
			rowBottom += rowHeight + 10;
			XPoint headerBottomRight = new XPoint(left + 4f * columnWidth, rowBottom - 10);
			rectangle = new XRect(headerTopLeft.X, headerTopLeft.Y, headerBottomRight.X - headerTopLeft.X, headerBottomRight.Y - headerTopLeft.Y);
			gfx.DrawRectangle(new XSolidBrush(XColors.LightGray), rectangle);
			gfx.DrawLine(thickPen, headerTopLeft, new XPoint(left + 4f * columnWidth, tableStart - 10));
			gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), headerBottomRight);

			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(627594), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(500859), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(500880), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			if (useOwnDetailHeader)
			{
				gfx.DrawString(OJ.V(627641), boldFont, brush, position);
			}
			else
			{
				gfx.DrawString(OJ.V(627696), boldFont, brush, position);
			}
			textY += rowHeight + 5;

			// Rows are read straight from the grid, in the grid's current order.
			IEnumerator upperRows = ((IEnumerable)upperGrid.Rows).GetEnumerator();
			while (upperRows.MoveNext())
			{
				// The page check runs once per row, before the row is drawn, when rowBottom has
				// passed 740. The table is closed with a bottom rule and its verticals from
				// tableTop. The new page restarts rows near y 40 under a fresh top rule, without
				// repeating the header. A row with many detail words is never split, so it can run
				// past that limit.
				DataGridViewRow row = (DataGridViewRow)upperRows.Current;

				//Check for page end
				if (rowBottom > 740)
				{
					//Draw the final line
					gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
					// Outer verticals start one point higher and end one point lower than the thin
					// ones so they cover the ends of the 2-point thick rules.
					gfx.DrawLine(thickPen, new XPoint(left, tableTop - 11), new XPoint(left, rowBottom - 9));
					gfx.DrawLine(thinPen, new XPoint(left + columnWidth, tableTop - 10), new XPoint(left + columnWidth, rowBottom - 10));
					gfx.DrawLine(thinPen, new XPoint(left + 2f * columnWidth, tableTop - 10), new XPoint(left + 2f * columnWidth, rowBottom - 10));
					gfx.DrawLine(thinPen, new XPoint(left + 3f * columnWidth, tableTop - 10), new XPoint(left + 3f * columnWidth, rowBottom - 10));
					gfx.DrawLine(thickPen, new XPoint(left + 4f * columnWidth, tableTop - 11), new XPoint(left + 4f * columnWidth, rowBottom - 9));

					// Each page's graphics is disposed before the next page is opened, and the
					// last one at the end of the method, which leaves every page ready for the
					// page-number pass.
					gfx.Dispose();

					page = document.AddPage();
					pages.Add(page);
					gfx = XGraphics.FromPdfPage(page);

					// On continuation pages textY and rowBottom both start at 40, so the first
					// row's baseline is 40 and its bottom rule 50.
					textY = 40;
					rowBottom = textY;
					tableTop = textY;
					gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
				}

				textX = left + 5;
				position = new XPoint(textX, textY);
				// FillGrid sets cells 0 to 2 in every branch, so only the detail cell is
				// null-checked; the code column is never truncated.
				gfx.DrawString(row.Cells[0].Value.ToString(), regularFont, brush, position);

				textX += columnWidth;
				position = new XPoint(textX, textY);
				gfx.DrawString(TruncateText(row.Cells[1].Value.ToString()), regularFont, brush, position);

				textX += columnWidth;
				position = new XPoint(textX, textY);
				gfx.DrawString(TruncateText(row.Cells[2].Value.ToString()), regularFont, brush, position);

				// Detail text is truncated first and then split on spaces, each word on its own
				// 20-point line. The subtraction afterwards cancels one step, because the common
				// increment below adds it back. For example, three words make the row 60 points
				// tall, and an empty string still gives one empty word and one line.
				if (row.Cells[3].Value != null)
				{
					textX += columnWidth;
					string[] words = TruncateText(row.Cells[3].Value.ToString()).Split(new char[] { ' ' });
					foreach (string word in words)
					{
						position = new XPoint(textX, textY);
						gfx.DrawString(word, regularFont, brush, position);

						textY += rowHeight;
						rowBottom += rowHeight;
					}
					textY -= rowHeight;
					rowBottom -= rowHeight;
				}

				textY += rowHeight;
				rowBottom += rowHeight;
				gfx.DrawLine(thinPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
			}

			// Closing border for the table's last page: verticals run from tableTop, which is the
			// header's top edge on the first page and 40 on continuation pages.
			gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thickPen, new XPoint(left, tableTop - 11), new XPoint(left, rowBottom - 9));
			gfx.DrawLine(thinPen, new XPoint(left + columnWidth, tableTop - 10), new XPoint(left + columnWidth, rowBottom - 10));
			gfx.DrawLine(thinPen, new XPoint(left + 2f * columnWidth, tableTop - 10), new XPoint(left + 2f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thinPen, new XPoint(left + 3f * columnWidth, tableTop - 10), new XPoint(left + 3f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thickPen, new XPoint(left + 4f * columnWidth, tableTop - 11), new XPoint(left + 4f * columnWidth, rowBottom - 9));


			// When the upper table ends below 720, the lower table starts on a new page. There,
			// rowBottom 60 puts the title at 40 and the header band at 90 to 120.
			if (rowBottom > 720)
			{
				gfx.Dispose();

				page = document.AddPage();
				pages.Add(page);
				gfx = XGraphics.FromPdfPage(page);

				rowBottom = 60;

				position = new XPoint(left, 40);
			}
			else
			{
				position = new XPoint(left, rowBottom + 20);
			}
			gfx.DrawString(OJ.V(627719), titleFont, brush, position);

			// Same header geometry as the upper table, shifted; for example, with rowBottom 400
			// the title sits at 420, the band spans 430 to 460 and the first row's baseline is
			// 475.
			tableStart = rowBottom + 40;
			tableTop = tableStart;
			textY = tableStart + 10;
			textX = left + 5;

			rowBottom = tableStart;
			headerTopLeft = new XPoint(left, rowBottom - 10);
			rowBottom += rowHeight + 10;
			headerBottomRight = new XPoint(left + 4f * columnWidth, rowBottom - 10);
			rectangle = new XRect(headerTopLeft.X, headerTopLeft.Y, headerBottomRight.X - headerTopLeft.X, headerBottomRight.Y - headerTopLeft.Y);
			gfx.DrawRectangle(new XSolidBrush(XColors.LightGray), rectangle);
			gfx.DrawLine(thickPen, headerTopLeft, new XPoint(left + 4f * columnWidth, tableStart - 10));
			gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), headerBottomRight);

			// table header
			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(627594), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(500859), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			gfx.DrawString(OJ.V(500880), boldFont, brush, position);
			textX += columnWidth;
			position = new XPoint(textX, textY);
			// The lower table's fourth header is fixed, whatever KP was set to.
			gfx.DrawString(OJ.V(627696), boldFont, brush, position);
			textY += rowHeight + 5;

			// This loop repeats the upper table's layout and page-break rules, so a change to one
			// loop's geometry must be mirrored in the other to keep both tables aligned.
			IEnumerator lowerRows = ((IEnumerable)lowerGrid.Rows).GetEnumerator();
			while (lowerRows.MoveNext())
			{
				DataGridViewRow row = (DataGridViewRow)lowerRows.Current;

				//Check for page end
				if (rowBottom > 740)
				{
					//Draw the final line
					gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
					gfx.DrawLine(thickPen, new XPoint(left, tableTop - 11), new XPoint(left, rowBottom - 9));
					gfx.DrawLine(thinPen, new XPoint(left + columnWidth, tableTop - 10), new XPoint(left + columnWidth, rowBottom - 10));
					gfx.DrawLine(thinPen, new XPoint(left + 2f * columnWidth, tableTop - 10), new XPoint(left + 2f * columnWidth, rowBottom - 10));
					gfx.DrawLine(thinPen, new XPoint(left + 3f * columnWidth, tableTop - 10), new XPoint(left + 3f * columnWidth, rowBottom - 10));
					gfx.DrawLine(thickPen, new XPoint(left + 4f * columnWidth, tableTop - 11), new XPoint(left + 4f * columnWidth, rowBottom - 9));

					gfx.Dispose();

					page = document.AddPage();
					pages.Add(page);
					gfx = XGraphics.FromPdfPage(page);

					textY = 40;
					rowBottom = textY;
					tableTop = textY;

					gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
				}

				textX = left + 5;
				position = new XPoint(textX, textY);
				gfx.DrawString(row.Cells[0].Value.ToString(), regularFont, brush, position);

				textX += columnWidth;
				position = new XPoint(textX, textY);
				gfx.DrawString(TruncateText(row.Cells[1].Value.ToString()), regularFont, brush, position);

				textX += columnWidth;
				position = new XPoint(textX, textY);
				gfx.DrawString(TruncateText(row.Cells[2].Value.ToString()), regularFont, brush, position);

				if (row.Cells[3].Value != null)
				{
					textX += columnWidth;
					string[] words = TruncateText(row.Cells[3].Value.ToString()).Split(new char[] { ' ' });
					foreach (string word in words)
					{
						position = new XPoint(textX, textY);
						gfx.DrawString(word, regularFont, brush, position);

						textY += rowHeight;
						rowBottom += rowHeight;
					}
					textY -= rowHeight;
					rowBottom -= rowHeight;
				}

				textY += rowHeight;
				rowBottom += rowHeight;
				gfx.DrawLine(thinPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
			}

			gfx.DrawLine(thickPen, new XPoint(left, rowBottom - 10), new XPoint(left + 4f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thickPen, new XPoint(left, tableTop - 11), new XPoint(left, rowBottom - 9));
			gfx.DrawLine(thinPen, new XPoint(left + columnWidth, tableTop - 10), new XPoint(left + columnWidth, rowBottom - 10));
			gfx.DrawLine(thinPen, new XPoint(left + 2f * columnWidth, tableTop - 10), new XPoint(left + 2f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thinPen, new XPoint(left + 3f * columnWidth, tableTop - 10), new XPoint(left + 3f * columnWidth, rowBottom - 10));
			gfx.DrawLine(thickPen, new XPoint(left + 4f * columnWidth, tableTop - 11), new XPoint(left + 4f * columnWidth, rowBottom - 9));

			// Disposes the last page's graphics; the earlier ones were disposed at each page
			// break.
			gfx.Dispose();

			return pages;
		}

		/// <summary>
		/// Keeps at most 18 characters and appends a fixed suffix when cutting; for example, a
		/// 25-character value becomes its first 18 characters plus the suffix, while a value of 18
		/// or fewer is returned unchanged.
		/// </summary>
		private string TruncateText(string text)
		{
			if (text.Length > 18)
				return text.Substring(0, 18) + OJ.V(49187);
			else
				return text;
		}

		// save the report as PDF
		private void OnSaveClick(object sender, EventArgs e)
		{
			// bring up dialog
			try
			{
				// The suggested name is the XML path with one fixed substring replaced by another;
				// Replace changes every occurrence in the path.
				saveFileDialog.FileName = filePath.Replace(OJ.V(627752), OJ.V(38961));
				// Cancelling returns before any document is built, so no file is written.
				if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
				{
					saveFileDialog.Dispose();
					return;
				}

				// create the document
				PdfFonts.Use();
				PdfDocument document = new PdfDocument();
				// Rendering finishes before numbering because the total in each page label is only
				// known once every page has been added.
				ArrayList pages = RenderPages(document);

				//Write the page number on each page
				XSolidBrush brush = new XSolidBrush(XColors.Black);
				XFont font = new XFont(OJ.V(10286), 9, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
				// Each label sits at (490, 25), above the date drawn at y 40 on page one, and is
				// built from a format string with the 1-based page number and the page total.
				XPoint position = new XPoint(490, 25);
				int pageNumber = 1;
				int pageCount = pages.Count;
				foreach (PdfPage page in pages)
				{
					String pageText = string.Format(OJ.V(627761), pageNumber, pageCount);
					// A new graphics object is opened for each page; RenderPages already disposed
					// its own ones, so the pages accept further drawing.
					XGraphics.FromPdfPage(page).DrawString(pageText,font,brush,position);
					pageNumber++;
				}

				// save the document
				document.Save(saveFileDialog.FileName);

				//close the dialog
				saveFileDialog.Dispose();
			}
			catch (Exception ex)
			{
				// Any failure in the dialog, rendering or saving ends here, and the user sees the
				// exception message in an error box.
				MessageBox.Show(OJ.V(627796) + ex.Message, OJ.V(359276), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// set localized texts and fill the grids on load
		private void OnFormLoad(object sender, EventArgs e)
		{
			// Only the French setting replaces texts; otherwise the texts set in
			// InitializeComponent stay. The lower code column gets a different header from the
			// upper one.
			if (YFI.B == TaxFormLanguage.French)
			{
				upperCodeColumn.HeaderText = RG.O;
				upperFieldColumn.HeaderText = RG.P;
				upperDescriptionColumn.HeaderText = RG.V;
				upperDetailColumn.HeaderText = RG.Z;
				fileLabel.Text = RG.U;

				spareCodeColumn.HeaderText = lowerCodeColumn.HeaderText = RG.S;
				spareFieldColumn.HeaderText = lowerFieldColumn.HeaderText = RG.P;
				spareDescriptionColumn.HeaderText = lowerDescriptionColumn.HeaderText = RG.V;
				spareDetailColumn.HeaderText = RG.Z;

				saveButton.Text = RG.B;
				lowerDetailColumn.HeaderText = RG.N;
				lowerGroupBox.Text = RG.L;
				upperGroupBox.Text = RG.C;
				this.Text = RG.M;
			}

			// The grids are filled in order, so an exception while filling the upper grid leaves
			// the lower grid empty; both failures share one error message.
			try
			{
				FillGrid(true, upperGrid);
				FillGrid(false, lowerGrid);
			}
			catch (Exception ex)
			{
				MessageBox.Show(OJ.V(627867) + ex.Message, OJ.V(359276), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//add the information to our data grid
		private void FillGrid(bool isUpperList, DataGridView grid)
		{
			// Clearing first makes repeated calls replace the rows rather than append to them.
			grid.Rows.Clear();

			XmlDocument document = new XmlDocument();
			// A null resolver stops the loader from fetching external resources such as DTDs or
			// external entities.
			document.XmlResolver = null;
			document.Load(filePath);
			XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
			// Seven prefix-to-URI mappings are registered so the XPath queries below can use
			// prefixed names; the prefixes must match those used in the queries.
			namespaces.AddNamespace(OJ.V(627938), OJ.V(627947));
			namespaces.AddNamespace(OJ.V(484353), OJ.V(484360));
			namespaces.AddNamespace(OJ.V(484425), OJ.V(484432));
			namespaces.AddNamespace(OJ.V(484515), OJ.V(485349));
			namespaces.AddNamespace(OJ.V(484613), OJ.V(485440));
			namespaces.AddNamespace(OJ.V(484707), OJ.V(484716));
			namespaces.AddNamespace(OJ.V(484761), OJ.V(485529));

			// Both lists share this path prefix and differ only in the suffix that isUpperList
			// selects.
			string XPathBranch = OJ.V(628040);

			XmlNodeList nodes = null;
			if (isUpperList)
			{
				nodes = document.SelectNodes( XPathBranch + OJ.V(628099), namespaces);
			}
			else
			{
				nodes = document.SelectNodes(XPathBranch + OJ.V(628176), namespaces);
			}

			if (nodes == null)
				return;

			IEnumerator nodeEnumerator = nodes.GetEnumerator();
			while (nodeEnumerator.MoveNext())
			{
				XmlNode node = (XmlNode)nodeEnumerator.Current;

				int index = grid.Rows.Add();
				DataGridViewRow row = grid.Rows[index];

				// Each matched node needs at least two children, each with at least two children
				// of its own; otherwise these lookups throw and OnFormLoad reports it. The code
				// cell joins the first child's two texts with no separator.
				row.Cells[0].Value = node.ChildNodes[0].ChildNodes[0].InnerText + node.ChildNodes[0].ChildNodes[1].InnerText;
				row.Cells[1].Value = node.ChildNodes[1].ChildNodes[0].InnerText;
				string Description = node.ChildNodes[1].ChildNodes[1].InnerText;

				if (isUpperList)
				{
					//Break apart the description
					if (Description.EndsWith(OJ.V(475882)))
					{
						// Upper rows whose description ends with a fixed marker move that marker
						// into the detail cell, remove every occurrence of it from the description
						// and trim the result. Other upper rows leave the detail cell null, which
						// RenderPages treats as having no detail.
						row.Cells[3].Value = OJ.V(475882);
						row.Cells[2].Value = Description.Replace(OJ.V(475882), "").Trim();
					}
					else
					{
						row.Cells[2].Value = Description;
					}
				}
				else
				{
					// Lower rows build the detail from the third child onward, each text stripped
					// of leading zeros and joined with a fixed separator. For example, children
					// "007" and "120" give "7", the separator, then "120"; a child "000" adds an
					// empty string, and a node with only two children gives an empty detail.
					row.Cells[2].Value = Description;
					row.Cells[3].Value = "";
					for (int Count = 2; Count < node.ChildNodes.Count; Count++)
					{
						if (Count != 2)
							row.Cells[3].Value = row.Cells[3].Value.ToString() + OJ.V(8182);
						row.Cells[3].Value = row.Cells[3].Value.ToString() + node.ChildNodes[Count].InnerText.TrimStart(new char[] { '0' });
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the form: both grids are read-only to the user, allow no new rows and fill their
		/// width with four columns. Load is wired to OnFormLoad, and the save button's Click is
		/// wired to OnSaveClick.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle upperAlternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle lowerAlternatingStyle = new DataGridViewCellStyle();
			this.upperGrid = new DataGridView();
			this.upperCodeColumn = new DataGridViewTextBoxColumn();
			this.upperFieldColumn = new DataGridViewTextBoxColumn();
			this.upperDescriptionColumn = new DataGridViewTextBoxColumn();
			this.upperDetailColumn = new DataGridViewTextBoxColumn();
			this.saveFileDialog = new SaveFileDialog();
			this.fileTextBox = new TextBox();
			this.fileLabel = new Label();
			this.spareCodeColumn = new DataGridViewTextBoxColumn();
			this.spareFieldColumn = new DataGridViewTextBoxColumn();
			this.spareDescriptionColumn = new DataGridViewTextBoxColumn();
			this.spareDetailColumn = new DataGridViewTextBoxColumn();
			this.saveButton = new OX();
			this.statusPanel = new VC();
			this.lowerGrid = new DataGridView();
			this.lowerCodeColumn = new DataGridViewTextBoxColumn();
			this.lowerFieldColumn = new DataGridViewTextBoxColumn();
			this.lowerDescriptionColumn = new DataGridViewTextBoxColumn();
			this.lowerDetailColumn = new DataGridViewTextBoxColumn();
			this.lowerGroupBox = new GroupBox();
			this.upperGroupBox = new GroupBox();
			((ISupportInitialize)(this.upperGrid)).BeginInit();
			((ISupportInitialize)(this.lowerGrid)).BeginInit();
			this.lowerGroupBox.SuspendLayout();
			this.upperGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// upperGrid
			// 
			this.upperGrid.AllowUserToAddRows = false;
			upperAlternatingStyle.BackColor = Color.FromArgb(255, 255, 192);
			this.upperGrid.AlternatingRowsDefaultCellStyle = upperAlternatingStyle;
			this.upperGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.upperGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.upperGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.upperCodeColumn,
				this.upperFieldColumn,
				this.upperDescriptionColumn,
				this.upperDetailColumn});
			this.upperGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.upperGrid.Location = new Point(6, 19);
			this.upperGrid.Name = OJ.V(628253);
			this.upperGrid.RowHeadersVisible = false;
			this.upperGrid.Size = new Size(734, 192);
			this.upperGrid.TabIndex = 1;
			// 
			// upperCodeColumn
			// 
			this.upperCodeColumn.HeaderText = OJ.V(627594);
			this.upperCodeColumn.Name = OJ.V(480371);
			// 
			// upperFieldColumn
			// 
			this.upperFieldColumn.HeaderText = OJ.V(500859);
			this.upperFieldColumn.Name = OJ.V(160416);
			// 
			// upperDescriptionColumn
			// 
			this.upperDescriptionColumn.HeaderText = OJ.V(500880);
			this.upperDescriptionColumn.Name = OJ.V(160531);
			// 
			// upperDetailColumn
			// 
			this.upperDetailColumn.HeaderText = OJ.V(628284);
			this.upperDetailColumn.Name = OJ.V(628339);
			// 
			// fileTextBox
			// 
			this.fileTextBox.BackColor = SystemColors.Window;
			this.fileTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.fileTextBox.Location = new Point(129, 6);
			this.fileTextBox.Name = OJ.V(628360);
			this.fileTextBox.ReadOnly = true;
			this.fileTextBox.Size = new Size(623, 20);
			this.fileTextBox.TabIndex = 18;
			// 
			// fileLabel
			// 
			this.fileLabel.AutoSize = true;
			this.fileLabel.ForeColor = Color.Black;
			this.fileLabel.Location = new Point(15, 9);
			this.fileLabel.Name = OJ.V(9520);
			this.fileLabel.Size = new Size(108, 13);
			this.fileLabel.TabIndex = 19;
			this.fileLabel.Text = OJ.V(628383);
			// 
			// spareCodeColumn
			// 
			this.spareCodeColumn.HeaderText = OJ.V(627594);
			this.spareCodeColumn.Name = OJ.V(80753);
			this.spareCodeColumn.Width = 149;
			// 
			// spareFieldColumn
			// 
			this.spareFieldColumn.HeaderText = OJ.V(500859);
			this.spareFieldColumn.Name = OJ.V(80806);
			this.spareFieldColumn.Width = 148;
			// 
			// spareDescriptionColumn
			// 
			this.spareDescriptionColumn.HeaderText = OJ.V(500880);
			this.spareDescriptionColumn.Name = OJ.V(80878);
			this.spareDescriptionColumn.Width = 149;
			// 
			// spareDetailColumn
			// 
			this.spareDetailColumn.HeaderText = OJ.V(628424);
			this.spareDetailColumn.Name = OJ.V(113410);
			this.spareDetailColumn.Width = 148;
			// 
			// saveButton
			// 
			this.saveButton.ZV = Color.FromArgb(0, 64, 64);
			this.saveButton.UV = Color.Black;
			this.saveButton.AV = Color.Red;
			this.saveButton.YV = Color.White;
			this.saveButton.Location = new Point(306, 422);
			this.saveButton.Name = OJ.V(628479);
			this.saveButton.Size = new Size(160, 29);
			this.saveButton.TabIndex = 17;
			this.saveButton.Text = OJ.V(628510);
			this.saveButton.Click += new EventHandler(this.OnSaveClick);
			// 
			// statusPanel
			// 
			this.statusPanel.BackColor = Color.DeepSkyBlue;
			this.statusPanel.BorderStyle = BorderStyle.FixedSingle;
			this.statusPanel.Dock = DockStyle.Bottom;
			this.statusPanel.Location = new Point(0, 456);
			this.statusPanel.Name = OJ.V(1448);
			this.statusPanel.Size = new Size(770, 46);
			this.statusPanel.TabIndex = 0;
			// 
			// lowerGrid
			// 
			this.lowerGrid.AllowUserToAddRows = false;
			lowerAlternatingStyle.BackColor = Color.FromArgb(255, 255, 192);
			this.lowerGrid.AlternatingRowsDefaultCellStyle = lowerAlternatingStyle;
			this.lowerGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.lowerGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.lowerGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.lowerCodeColumn,
				this.lowerFieldColumn,
				this.lowerDescriptionColumn,
				this.lowerDetailColumn});
			this.lowerGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.lowerGrid.Location = new Point(6, 19);
			this.lowerGrid.Name = OJ.V(628539);
			this.lowerGrid.RowHeadersVisible = false;
			this.lowerGrid.Size = new Size(734, 134);
			this.lowerGrid.TabIndex = 20;
			// 
			// lowerCodeColumn
			// 
			this.lowerCodeColumn.HeaderText = OJ.V(627594);
			this.lowerCodeColumn.Name = OJ.V(113478);
			// 
			// lowerFieldColumn
			// 
			this.lowerFieldColumn.HeaderText = OJ.V(500859);
			this.lowerFieldColumn.Name = OJ.V(113544);
			// 
			// lowerDescriptionColumn
			// 
			this.lowerDescriptionColumn.HeaderText = OJ.V(500880);
			this.lowerDescriptionColumn.Name = OJ.V(503940);
			// 
			// lowerDetailColumn
			// 
			this.lowerDetailColumn.HeaderText = OJ.V(628576);
			this.lowerDetailColumn.Name = OJ.V(504046);
			this.lowerDetailColumn.Resizable = DataGridViewTriState.True;
			this.lowerDetailColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// lowerGroupBox
			// 
			this.lowerGroupBox.Controls.Add(this.lowerGrid);
			this.lowerGroupBox.Font = new Font(OJ.V(8505), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lowerGroupBox.ForeColor = Color.Black;
			this.lowerGroupBox.Location = new Point(12, 255);
			this.lowerGroupBox.Name = OJ.V(1331);
			this.lowerGroupBox.Size = new Size(746, 161);
			this.lowerGroupBox.TabIndex = 21;
			this.lowerGroupBox.TabStop = false;
			this.lowerGroupBox.Text = OJ.V(628599);
			// 
			// upperGroupBox
			// 
			this.upperGroupBox.Controls.Add(this.upperGrid);
			this.upperGroupBox.Font = new Font(OJ.V(8505), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.upperGroupBox.ForeColor = Color.Black;
			this.upperGroupBox.Location = new Point(12, 32);
			this.upperGroupBox.Name = OJ.V(16506);
			this.upperGroupBox.Size = new Size(746, 217);
			this.upperGroupBox.TabIndex = 22;
			this.upperGroupBox.TabStop = false;
			this.upperGroupBox.Text = OJ.V(628646);
			// 
			// DG
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(770, 502);
			this.Controls.Add(this.upperGroupBox);
			this.Controls.Add(this.lowerGroupBox);
			this.Controls.Add(this.fileLabel);
			this.Controls.Add(this.fileTextBox);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.statusPanel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = OJ.V(628693);
			this.ShowIcon = false;
			this.Text = OJ.V(628712);
			this.Load += new EventHandler(this.OnFormLoad);
			((ISupportInitialize)(this.upperGrid)).EndInit();
			((ISupportInitialize)(this.lowerGrid)).EndInit();
			this.lowerGroupBox.ResumeLayout(false);
			this.upperGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
