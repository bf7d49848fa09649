// Stand-in for DevExpress.XtraVerticalGrid (DevExpress is not available): the vertical grid is a
// Windows Forms DataGridView with one line per editor row (its caption and value); an edited
// value is written back to the row's Properties.Value.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridRows
    {
        private readonly VGridControl grid;
        private readonly List<BaseRow> rows = new List<BaseRow>();

        internal VGridRows(VGridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public BaseRow this[int index]
        {
            get { return rows[index]; }
        }

        public void Add(BaseRow row)
        {
            rows.Add(row);
            EditorRow editorRow = row as EditorRow;
            int index = grid.Grid.Rows.Add(editorRow == null ? "" : editorRow.Properties.Caption, editorRow == null ? null : editorRow.Properties.Value);
            grid.Grid.Rows[index].Height = Math.Max(row.Height, 20);
            grid.Grid.Rows[index].Tag = row;
            grid.Grid.Rows[index].ReadOnly = editorRow != null && editorRow.Properties.ReadOnly;
        }

        public void Clear()
        {
            rows.Clear();
            grid.Grid.Rows.Clear();
        }
    }

    /// <summary>The vertical grid: captions in the first column, values in the second.</summary>
    public class VGridControl : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly VGridRows rows;
        private readonly List<RepositoryItem> repositoryItems = new List<RepositoryItem>();

        public VGridControl()
        {
            rows = new VGridRows(this);
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersVisible = false;
            grid.Columns.Add("Caption", "Caption");
            grid.Columns.Add("Value", "Value");
            grid.Columns[0].ReadOnly = true;
            grid.CellValueChanged += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex != 1)
                    return;
                EditorRow row = grid.Rows[e.RowIndex].Tag as EditorRow;
                if (row != null)
                    row.Properties.Value = grid.Rows[e.RowIndex].Cells[1].Value;
            };
            Controls.Add(grid);
        }

        internal DataGridView Grid
        {
            get { return grid; }
        }

        public VGridRows Rows
        {
            get { return rows; }
        }

        /// <summary>The editors the rows use.</summary>
        public List<RepositoryItem> RepositoryItems
        {
            get { return repositoryItems; }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class VGridOptionsRow
    {
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
    }

    public class BaseRow
    {
        private readonly VGridOptionsRow optionsRow = new VGridOptionsRow();

        public string Name { get; set; }
        public int Height { get; set; }

        public VGridOptionsRow OptionsRow
        {
            get { return optionsRow; }
        }
    }

    /// <summary>A row's settings: caption, bound field, editor, format and value.</summary>
    public class RowProperties
    {
        private readonly DevExpress.Utils.FormatInfo format = new DevExpress.Utils.FormatInfo();

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public string RowEditName { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public object Value { get; set; }

        public DevExpress.Utils.FormatInfo Format
        {
            get { return format; }
        }
    }

    /// <summary>A row with an editor.</summary>
    public class EditorRow : BaseRow
    {
        private readonly RowProperties properties = new RowProperties();

        public RowProperties Properties
        {
            get { return properties; }
        }
    }
}
