/*
 * Holds static string tables that describe form lines and their detail lines, and loads matching
 * data rows from a DataFilterIndicators source into an Information object for display. In each
 * table, row 0 is a header: column 0 is the heading, columns 1 and 2 go to Information, and column
 * 3 names the data table. Each later row describes one field, with columns 0 to 2 passed through,
 * column 3 the field name and column 4 its data type. LoadTable walks every data row and keeps
 * only fields whose value is present, LoadTableRow refreshes a single row with every field of a
 * listed type, and LoadLine maps a line name to its table. The arrays start null and must be
 * assigned before any loader runs.
 */
using System;
using System.Data;

namespace OPS
{
    using DFI = OPS.DataFilterIndicators;
    public partial class LINE_Y
    {
        /// <summary>
        /// Line02 is loaded only through LoadLine, never by LoadGraphics.
        /// </summary>
        internal static string[,] Line01;
        internal static string[,] Line02;
        internal static string[,] Line03;
        internal static string[,] Line04;
        internal static string[,] Line05;
        internal static string[,] Line06;
        internal static string[,] Line07;
        internal static string[,] Line08;
        internal static string[,] Line09;
        internal static string[,] Line10;
        internal static string[,] Line11;
        internal static string[,] Line12;
        internal static string[,] Line13;
        internal static string[,] Line14;
        internal static string[,] Line15;
        internal static string[,] Line16;
        internal static string[,] Line17;
        internal static string[,] Line18;

        /// <summary>
        /// Detail01 is reachable only through LoadLine. Detail02 is loaded by LoadDetailGraphics
        /// and also, conditionally, by LoadGraphics.
        /// </summary>
        internal static string[,] Detail01;
        internal static string[,] Detail02;
        internal static string[,] Detail03;
        internal static string[,] Detail04;
        internal static string[,] Detail05;
        internal static string[,] Detail06;
        internal static string[,] Detail07;
        internal static string[,] Detail08;
        internal static string[,] Detail09;
        internal static string[,] Detail10;
        internal static string[,] Detail11;
        internal static string[,] Detail12;
        internal static string[,] Detail13;
        internal static string[,] Detail14;
        internal static string[,] Detail15;
        internal static string[,] Detail16;
        internal static string[,] Detail17;
        internal static string[,] Detail18;

        /// <summary>
        /// Returns the Detail03 array itself, so a caller that writes into it changes the shared
        /// static table.
        /// </summary>
        public static string[,] DetailLines
        {
            get
            {
                return Detail03;
            }
        }

        /// <summary>
        /// This static method loads the values of the line tables into 'gInformation',
        /// one record for each slip row.
        /// </summary>
        /// <param name="gInformation"> This field contains the an object to hold a value for the records display </param>
        /// <param name="dFilterInd"></param>
        public static void LoadGraphics(Information gInformation, DFI dFilterInd)
        {
            // The call order is the order in which groups are added to gInformation; Line14 is
            // loaded before Line13.
            LoadTable(gInformation, dFilterInd, Line01);
            LoadTable(gInformation, dFilterInd, Line03);
            LoadTable(gInformation, dFilterInd, Line04);
            LoadTable(gInformation, dFilterInd, Line06);
            LoadTable(gInformation, dFilterInd, Line07);
            LoadTable(gInformation, dFilterInd, Line08);
            LoadTable(gInformation, dFilterInd, Line09);
            LoadTable(gInformation, dFilterInd, Line10);
            LoadTable(gInformation, dFilterInd, Line11);
            LoadTable(gInformation, dFilterInd, Line12);
            LoadTable(gInformation, dFilterInd, Line14);
            LoadTable(gInformation, dFilterInd, Line13);
            LoadTable(gInformation, dFilterInd, Line15);
            LoadTable(gInformation, dFilterInd, Line16);
            LoadTable(gInformation, dFilterInd, Line17);
            LoadTable(gInformation, dFilterInd, Line18);

            // Detail02 is appended unless the filter's ReturnType equals string-table entry 58061.
            if (!dFilterInd.ReturnType.Equals(StringTable.Get(58061)))
            {
                LoadTable(gInformation, dFilterInd, Detail02);
            }
        }

        /// <summary>
        /// Loads the values of the detail tables into 'gInformation'.
        /// </summary>
        public static void LoadDetailGraphics(Information gInformation, DFI dFilterInd)
        {
            LoadTable(gInformation, dFilterInd, Detail02);
            LoadTable(gInformation, dFilterInd, Detail03);
            LoadTable(gInformation, dFilterInd, Detail04);
            LoadTable(gInformation, dFilterInd, Detail05);
            LoadTable(gInformation, dFilterInd, Detail06);
            LoadTable(gInformation, dFilterInd, Detail07);
            LoadTable(gInformation, dFilterInd, Detail08);
            LoadTable(gInformation, dFilterInd, Detail09);
            LoadTable(gInformation, dFilterInd, Detail10);
            LoadTable(gInformation, dFilterInd, Detail11);
            LoadTable(gInformation, dFilterInd, Detail12);
            LoadTable(gInformation, dFilterInd, Detail13);
            LoadTable(gInformation, dFilterInd, Detail14);
            LoadTable(gInformation, dFilterInd, Detail15);
            LoadTable(gInformation, dFilterInd, Detail16);
            LoadTable(gInformation, dFilterInd, Detail17);
            LoadTable(gInformation, dFilterInd, Detail18);
        }

        /// <summary>
        /// Loads a single row of the line table named by 'lineName' into 'gInformation'.
        /// </summary>
        public static void LoadLine(Information gInformation, DFI dFilterInd, string lineName, int row)
        {
            // Names are compared with ordinal string equality against string-table entries. A name
            // that matches none loads nothing and raises no error.
            if (lineName == StringTable.Get(48707))
            {
                LoadTableRow(gInformation, dFilterInd, Line01, row);
            }
            else if (lineName == StringTable.Get(57879))
            {
                LoadTableRow(gInformation, dFilterInd, Line03, row);
            }
            else if (lineName == StringTable.Get(57886))
            {
                LoadTableRow(gInformation, dFilterInd, Line04, row);
            }
            else if (lineName == StringTable.Get(57900))
            {
                LoadTableRow(gInformation, dFilterInd, Line06, row);
            }
            else if (lineName == StringTable.Get(57911))
            {
                LoadTableRow(gInformation, dFilterInd, Line07, row);
            }
            else if (lineName == StringTable.Get(57922))
            {
                LoadTableRow(gInformation, dFilterInd, Line08, row);
            }
            else if (lineName == StringTable.Get(114502))
            {
                LoadTableRow(gInformation, dFilterInd, Line09, row);
            }
            else if (lineName == StringTable.Get(109883))
            {
                LoadTableRow(gInformation, dFilterInd, Line10, row);
            }
            else if (lineName == StringTable.Get(114515))
            {
                LoadTableRow(gInformation, dFilterInd, Line11, row);
            }
            else if (lineName == StringTable.Get(57976))
            {
                LoadTableRow(gInformation, dFilterInd, Line12, row);
            }
            else if (lineName == StringTable.Get(57981))
            {
                LoadTableRow(gInformation, dFilterInd, Line14, row);
            }
            else if (lineName == StringTable.Get(57992))
            {
                LoadTableRow(gInformation, dFilterInd, Line13, row);
            }
            else if (lineName == StringTable.Get(58003))
            {
                LoadTableRow(gInformation, dFilterInd, Line15, row);
            }
            else if (lineName == StringTable.Get(58014))
            {
                LoadTableRow(gInformation, dFilterInd, Line16, row);
            }
            else if (lineName == StringTable.Get(58019))
            {
                LoadTableRow(gInformation, dFilterInd, Line17, row);
            }
            else if (lineName == StringTable.Get(58030))
            {
                LoadTableRow(gInformation, dFilterInd, Line18, row);
            }
            else if (lineName == StringTable.Get(57870))
            {
                LoadTableRow(gInformation, dFilterInd, Line02, row);
            }
            else if (lineName == StringTable.Get(114528))
            {
                LoadTableRow(gInformation, dFilterInd, Detail01, row);
            }
            else if (lineName == StringTable.Get(58054))
            {
                LoadTableRow(gInformation, dFilterInd, Detail02, row);
            }
        }

        /// <summary>
        /// Adds one group per data row that has at least one present field. A text field counts
        /// when non-empty and not equal to entry 10540. Two numeric types count when non-zero,
        /// another string type counts when it starts with entry 8417, and an int type counts when
        /// non-zero. Fields of any other type are ignored. GetTable must return a table, since its
        /// Rows are read directly.
        /// </summary>
        private static void LoadTable(Information gInformation, DFI dFilterInd, string[,] lines)
        {
            bool found = false;
            string tableName = lines[0, 3];
            string heading = lines[0, 0];
            DataTable table = dFilterInd.GetTable(tableName);

            for (int row = 0; row < table.Rows.Count; row++)
            {
                LineInformationGroup group = new LineInformationGroup();
                // found is reset per data row, so a row with nothing present adds no group even if
                // earlier rows did.
                found = false;

                // Starts at 1 to skip the header row.
                for (int i = 1; i < lines.GetLength(0); i++)
                {
                    string dataType = lines[i, 4];

                    if (dataType == StringTable.Get(25600))
                    {
                        string text = dFilterInd.GetString(tableName, lines[i, 3], row);
                        if (text.Length > 0 && !text.Equals(StringTable.Get(10540)))
                        {
                            group.Add(new LineInformation(lines[i, 0], lines[i, 1], lines[i, 2], tableName, lines[i, 3], lines[i, 4], row));
                            found = true;
                        }
                    }
                    else if (dataType == StringTable.Get(66911) || dataType == StringTable.Get(113002))
                    {
                        if (dFilterInd.GetDouble(tableName, lines[i, 3], row) != 0d)
                        {
                            group.Add(new LineInformation(lines[i, 0], lines[i, 1], lines[i, 2], tableName, lines[i, 3], lines[i, 4], row));
                            found = true;
                        }
                    }
                    else if (dataType == StringTable.Get(36908))
                    {
                        if (dFilterInd.GetString(tableName, lines[i, 3], row).StartsWith(StringTable.Get(8417)))
                        {
                            group.Add(new LineInformation(lines[i, 0], lines[i, 1], lines[i, 2], tableName, lines[i, 3], lines[i, 4], row));
                            found = true;
                        }
                    }
                    else if (dataType == StringTable.Get(112999))
                    {
                        if (dFilterInd.GetInt(tableName, lines[i, 3], row) != 0)
                        {
                            group.Add(new LineInformation(lines[i, 0], lines[i, 1], lines[i, 2], tableName, lines[i, 3], lines[i, 4], row));
                            found = true;
                        }
                    }
                }

                if (found)
                {
                    // The label is column 2 plus the row number wrapped in entries 41617 and
                    // 41620. row + 1 makes it 1-based: data row 0 is shown as 1.
                    gInformation.AddLines(heading, lines[0, 1], lines[0, 2] + StringTable.Get(41617) + (row + 1).ToString() + StringTable.Get(41620), group);
                    // Only the first added group carries the heading. Example: if rows 0 and 2
                    // have data, row 0 gets the heading and label number 1, and row 2 gets an
                    // empty heading and number 3.
                    heading = "";
                }
            }
        }

        /// <summary>
        /// Rebuilds one data row with no value check, adding every field whose type is in the list
        /// even when blank. The result goes to RefreshLines rather than AddLines, and is sent even
        /// when the group is empty. row is not checked against the table here.
        /// </summary>
        private static void LoadTableRow(Information gInformation, DFI dFilterInd, string[,] lines, int row)
        {
            string tableName = lines[0, 3];
            string heading = lines[0, 0];
            LineInformationGroup group = new LineInformationGroup();

            for (int i = 1; i < lines.GetLength(0); i++)
            {
                string dataType = lines[i, 4];

                // This type list is wider than LoadTable's, so a refresh can show field types that
                // LoadTable never adds.
                if (dataType == StringTable.Get(66911)
                    || dataType == StringTable.Get(36908)
                    || dataType == StringTable.Get(112601)
                    || dataType == StringTable.Get(113002)
                    || dataType == StringTable.Get(112996)
                    || dataType == StringTable.Get(25600)
                    || dataType == StringTable.Get(112991)
                    || dataType == StringTable.Get(113005)
                    || dataType == StringTable.Get(113010)
                    || dataType == StringTable.Get(114539)
                    || dataType == StringTable.Get(112999))
                {
                    group.Add(new LineInformation(lines[i, 0], lines[i, 1], lines[i, 2], tableName, lines[i, 3], lines[i, 4], row));
                }
            }

            gInformation.RefreshLines(heading, lines[0, 1], lines[0, 2] + StringTable.Get(41617) + (row + 1).ToString() + StringTable.Get(41620), group);
        }
    }
}
