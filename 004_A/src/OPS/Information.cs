using System.Collections.Generic;
using System.Windows.Forms;

namespace OPS
{
    /// <summary>One field of a line: its captions, and the table, column, type and row it shows.</summary>
    public class LineInformation
    {
        public string Number, Caption, Help, TableName, ColumnName, DataType;
        public int Row;

        public LineInformation(string number, string caption, string help, string tableName, string columnName, string dataType, int row)
        {
            Number = number;
            Caption = caption;
            Help = help;
            TableName = tableName;
            ColumnName = columnName;
            DataType = dataType;
            Row = row;
        }
    }

    public class LineInformationGroup : List<LineInformation>
    {
    }

    /// <summary>
    /// Holds the line groups of the records display, each under its heading and title, one row
    /// per field. RefreshLines replaces the group that has the same title.
    /// </summary>
    public class Information : ListView
    {
        private readonly Dictionary<string, LineInformationGroup> groups = new Dictionary<string, LineInformationGroup>();

        public Information()
        {
            View = View.Details;
            Columns.Add("");
            Columns.Add("");
        }

        public void AddLines(string heading, string subHeading, string title, LineInformationGroup group)
        {
            groups[title] = group;
            ListViewGroup shown = new ListViewGroup(title, heading.Length > 0 ? heading : subHeading);
            shown.Name = title;
            Groups.Add(shown);
            foreach (LineInformation line in group)
                Items.Add(new ListViewItem(new string[] { line.Number, line.Caption }, shown));
        }

        public void RefreshLines(string heading, string subHeading, string title, LineInformationGroup group)
        {
            ListViewGroup old = Groups[title];
            if (old != null)
            {
                foreach (ListViewItem item in new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(old.Items)))
                    Items.Remove(item);
                Groups.Remove(old);
            }
            AddLines(heading, subHeading, title, group);
        }
    }
}
