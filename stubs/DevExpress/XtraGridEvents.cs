// Stand-in for DevExpress.XtraGrid (continued): the focus, cell-value and cell-editor events of the
// grid view, raised from the DataGridView under it, and the banded view: its bands and their columns.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }

        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus
    }

    /// <summary>Asks for the editor of one cell; RepositoryItem starts as the column's editor.</summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A column of a banded view: its band's caption is shown above its own in the header.</summary>
    public class BandedGridColumn : GridColumn
    {
        internal GridBand OwnerBand;
    }

    /// <summary>A band: a caption over a group of columns; a hidden band hides its columns.</summary>
    public class GridBand
    {
        private readonly GridBandColumnCollection columns;
        private bool visible = true;

        internal GridBand()
        {
            columns = new GridBandColumnCollection(this);
        }

        public string Caption { get; set; }
        public string Name { get; set; }

        public GridBandColumnCollection Columns
        {
            get { return columns; }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (BandedGridColumn column in columns)
                    column.Visible = value;
            }
        }
    }

    /// <summary>The columns of a band.</summary>
    public class GridBandColumnCollection : List<BandedGridColumn>
    {
        private readonly GridBand band;

        internal GridBandColumnCollection(GridBand band)
        {
            this.band = band;
        }

        /// <summary>Puts a column under the band: the band's caption goes on the first line of its header.</summary>
        public new void Add(BandedGridColumn column)
        {
            base.Add(column);
            column.OwnerBand = band;
            column.Caption = band.Caption + System.Environment.NewLine + column.Caption;
        }
    }

    public class GridBandCollection : List<GridBand>
    {
        public GridBand Add()
        {
            GridBand band = new GridBand();
            Add(band);
            return band;
        }
    }

    /// <summary>A grid view whose columns stand under bands; the header shows two lines, band and column.</summary>
    public class BandedGridView : GridView
    {
        private readonly GridBandCollection bands = new GridBandCollection();

        public GridBandCollection Bands
        {
            get { return bands; }
        }

        protected override void OnGridControlSet()
        {
            base.OnGridControlSet();
            GridControl.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            GridControl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A time editor: a text editor whose values are times.</summary>
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }
}
