// Stand-in for DevExpress.XtraGrid (DevExpress is not available): the grid is a Windows Forms
// DataGridView that shows its DataSource; its main view (GridView) reads and writes the bound
// rows, columns, focus and selection of that DataGridView. Row handles are row indexes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>The grid: a DataGridView showing DataSource through its main view.</summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;

        public GridControl()
        {
            AllowUserToAddRows = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            MainView = new GridView();
            DataBindingComplete += delegate(object sender, DataGridViewBindingCompleteEventArgs e)
            {
                GridView view = mainView as GridView;
                if (view != null)
                    view.SyncColumns();
            };
        }

        /// <summary>The view that shows the data.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        private readonly List<RepositoryItem> repositoryItems = new List<RepositoryItem>();
        private readonly List<BaseView> viewCollection = new List<BaseView>();
        private readonly GridNavigator embeddedNavigator = new GridNavigator();

        /// <summary>The editors the grid's columns use.</summary>
        public List<RepositoryItem> RepositoryItems
        {
            get { return repositoryItems; }
        }

        public List<BaseView> ViewCollection
        {
            get { return viewCollection; }
        }

        public GridNavigator EmbeddedNavigator
        {
            get { return embeddedNavigator; }
        }

        /// <summary>The print engine; none here.</summary>
        public object PrintingSystem { get; set; }

        /// <summary>Only the detail views set up beforehand are shown; no detail views here.</summary>
        public bool ShowOnlyPredefinedDetails { get; set; }

        /// <summary>The focused view: the main view.</summary>
        public BaseView FocusedView
        {
            get { return mainView; }
        }

        /// <summary>The handle of the new-item row, apart from the group rows' handles (-1, -2, ...); no such row is shown here.</summary>
        public const int NewItemRowHandle = -2147483647;
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>Whether a column filters by its values or by their shown text.</summary>
    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }

    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }

    /// <summary>The grid's record navigator; not shown.</summary>
    public class GridNavigator
    {
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle
    {
        None,
        Left,
        Right
    }

    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = true;
            ShowInCustomizationForm = true;
        }

        public DevExpress.Utils.DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowMerge { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; }

        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
    }

    public class OptionsColumnFilter
    {
        public OptionsColumnFilter()
        {
            AllowFilter = true;
            AllowAutoFilter = true;
        }

        public bool AllowFilter { get; set; }
        public bool AllowAutoFilter { get; set; }
    }

    /// <summary>A column of the view: the DataGridView column bound to FieldName.</summary>
    public class GridColumn
    {
        private readonly OptionsColumnFilter optionsFilter = new OptionsColumnFilter();
        private readonly DevExpress.Utils.FormatInfo displayFormat = new DevExpress.Utils.FormatInfo();
        private DevExpress.Data.ColumnSortOrder sortOrder;
        private int sortIndex = -1;

        public GridColumn()
        {
            displayFormat.Changed += delegate(object sender, EventArgs e) { GridViewColumn.DefaultCellStyle.Format = displayFormat.FormatString; };
        }

        public OptionsColumnFilter OptionsFilter
        {
            get { return optionsFilter; }
        }

        /// <summary>The format of the cells' text.</summary>
        public DevExpress.Utils.FormatInfo DisplayFormat
        {
            get { return displayFormat; }
        }

        /// <summary>Not Bound: the view asks CustomUnboundColumnData for the cells' values.</summary>
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }

        public ColumnSortMode SortMode { get; set; }

        /// <summary>The column's order among the sorted columns; -1 when it does not sort.</summary>
        public int SortIndex
        {
            get { return sortIndex; }
            set { sortIndex = value; if (View != null) View.ApplySort(); }
        }

        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (value == DevExpress.Data.ColumnSortOrder.None)
                    sortIndex = -1;
                else if (sortIndex < 0)
                    sortIndex = View == null ? 0 : View.SortedColumns.Count;
                if (View != null)
                    View.ApplySort();
            }
        }

        private readonly DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
        private readonly OptionsColumn optionsColumn = new OptionsColumn();
        private FixedStyle fixedStyle;

        internal DataGridViewColumn GridViewColumn
        {
            get { return boundColumn ?? column; }
        }

        private DataGridViewColumn boundColumn;

        internal static GridColumn Wrap(DataGridViewColumn generated)
        {
            GridColumn c = new GridColumn();
            c.boundColumn = generated;
            return c;
        }

        public string FieldName
        {
            get { return GridViewColumn.DataPropertyName; }
            set { GridViewColumn.DataPropertyName = value; GridViewColumn.Name = value; }
        }

        public string Name
        {
            get { return GridViewColumn.Name; }
            set { GridViewColumn.Name = value; }
        }

        public string Caption
        {
            get { return GridViewColumn.HeaderText; }
            set { GridViewColumn.HeaderText = value; }
        }

        public bool Visible
        {
            get { return GridViewColumn.Visible; }
            set { GridViewColumn.Visible = value; }
        }

        public int VisibleIndex
        {
            get { return GridViewColumn.Visible ? GridViewColumn.DisplayIndex : -1; }
            set
            {
                GridViewColumn.Visible = value >= 0;
                if (value >= 0 && GridViewColumn.DataGridView != null)
                    GridViewColumn.DisplayIndex = Math.Min(value, GridViewColumn.DataGridView.Columns.Count - 1);
            }
        }

        public int Width
        {
            get { return GridViewColumn.Width; }
            set { GridViewColumn.Width = value; }
        }

        public int MinWidth
        {
            get { return GridViewColumn.MinimumWidth; }
            set { GridViewColumn.MinimumWidth = Math.Max(2, value); }
        }

        public int VisibleWidth
        {
            get { return GridViewColumn.Visible ? GridViewColumn.Width : 0; }
        }

        /// <summary>The column's position in the view's column collection.</summary>
        public int ColumnHandle
        {
            get { return View == null ? -1 : View.Columns.IndexOf(this); }
        }

        public bool ReadOnly
        {
            get { return GridViewColumn.ReadOnly; }
            set { GridViewColumn.ReadOnly = value; }
        }

        /// <summary>The type of the bound column's values.</summary>
        public Type ColumnType
        {
            get
            {
                DataTable table = View == null ? null : View.DataTable;
                return table != null && table.Columns.Contains(FieldName) ? table.Columns[FieldName].DataType : typeof(object);
            }
        }

        /// <summary>Left or Right freezes the column.</summary>
        public FixedStyle Fixed
        {
            get { return fixedStyle; }
            set { fixedStyle = value; GridViewColumn.Frozen = value != FixedStyle.None; }
        }

        public OptionsColumn OptionsColumn
        {
            get { return optionsColumn; }
        }

        private readonly DevExpress.Utils.AppearanceObject appearanceCell = new DevExpress.Utils.AppearanceObject();
        private readonly DevExpress.Utils.AppearanceObject appearanceHeader = new DevExpress.Utils.AppearanceObject();

        public DevExpress.Utils.AppearanceObject AppearanceCell
        {
            get { return appearanceCell; }
        }

        public DevExpress.Utils.AppearanceObject AppearanceHeader
        {
            get { return appearanceHeader; }
        }

        /// <summary>The editor used in this column's cells: a lookup shows its display text for the value,
        /// and its key presses reach the editor's KeyPress.</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public ColumnFilterMode FilterMode { get; set; }

        public GridView View { get; internal set; }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> columns = new List<GridColumn>();
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public GridColumn this[int index]
        {
            get { return columns[index]; }
        }

        public int IndexOf(GridColumn column)
        {
            return columns.IndexOf(column);
        }

        /// <summary>The column of that name; null when there is none.</summary>
        public GridColumn ColumnByName(string name)
        {
            return columns.Find(delegate(GridColumn c) { return c.Name == name; });
        }

        public GridColumn this[string fieldName]
        {
            get { return columns.Find(delegate(GridColumn c) { return string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase); }); }
        }

        public GridColumn Add(GridColumn column)
        {
            AddWrapped(column);
            if (view.GridControl != null)
            {
                view.GridControl.AutoGenerateColumns = false;
                if (!view.GridControl.Columns.Contains(column.GridViewColumn))
                    view.GridControl.Columns.Add(column.GridViewColumn);
            }
            return column;
        }

        public void AddRange(GridColumn[] range)
        {
            foreach (GridColumn column in range)
                Add(column);
        }

        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            column.Caption = fieldName;
            return Add(column);
        }

        internal void AddWrapped(GridColumn column)
        {
            column.View = view;
            columns.Add(column);
        }

        internal bool Holds(DataGridViewColumn gridViewColumn)
        {
            return columns.Exists(delegate(GridColumn c) { return c.GridViewColumn == gridViewColumn; });
        }

        internal GridColumn Find(DataGridViewColumn gridViewColumn)
        {
            return columns.Find(delegate(GridColumn c) { return c.GridViewColumn == gridViewColumn; });
        }

        public void Clear()
        {
            if (view.GridControl != null)
                view.GridControl.Columns.Clear();
            columns.Clear();
        }

        public void RemoveAt(int index)
        {
            GridColumn column = columns[index];
            columns.RemoveAt(index);
            if (view.GridControl != null && view.GridControl.Columns.Contains(column.GridViewColumn))
                view.GridControl.Columns.Remove(column.GridViewColumn);
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of the grid's data.</summary>
    public class BaseView : Component
    {
        private GridControl gridControl;

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value)
                    return;
                gridControl = value;
                if (value != null)
                    OnGridControlSet();
            }
        }

        public string Name { get; set; }

        protected virtual void OnGridControlSet()
        {
        }

        public object DataSource
        {
            get { return gridControl == null ? null : gridControl.DataSource; }
        }

        /// <summary>The rows the grid shows when they are a DataView (a table, or a relation's child rows
        /// named by the grid's DataMember); null otherwise.</summary>
        internal DataView BoundList
        {
            get
            {
                object source = DataSource;
                if (source == null || gridControl.BindingContext == null)
                    return source as DataView;
                CurrencyManager manager = gridControl.BindingContext[source, gridControl.DataMember] as CurrencyManager;
                return manager == null ? null : manager.List as DataView;
            }
        }

        /// <summary>The DataTable behind the data source, if any.</summary>
        internal DataTable DataTable
        {
            get
            {
                DataView list = BoundList;
                if (list != null) return list.Table;
                object source = DataSource;
                if (source is DataView) return ((DataView)source).Table;
                if (source is DataTable) return (DataTable)source;
                if (source is DataSet && ((DataSet)source).Tables.Count > 0) return ((DataSet)source).Tables[0];
                return null;
            }
        }
    }

    /// <summary>A view with rows and columns.</summary>
    public abstract class ColumnView : BaseView
    {
        public abstract int DataRowCount { get; }
        public abstract DataRow GetDataRow(int rowHandle);
        public abstract void ClearSelection();
        public abstract void MoveFirst();
        public abstract void MovePrev();
        public abstract void MoveNext();
        public abstract void MoveLastVisible();
        public abstract void Focus();
    }

    /// <summary>A selected cell: its row handle and column.</summary>
    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public enum GridState
    {
        Normal,
        Editing
    }

    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowSort { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; }
    }

    public class GridOptionsPrint
    {
        public bool AutoWidth { get; set; }
    }

    public class GridOptionsSelection
    {
        private readonly GridView view;

        internal GridOptionsSelection(GridView view)
        {
            this.view = view;
        }

        public bool MultiSelect
        {
            get { return view.GridControl == null || view.GridControl.MultiSelect; }
            set { if (view.GridControl != null) view.GridControl.MultiSelect = value; }
        }

        public bool EnableAppearanceFocusedCell { get; set; }
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }

        public GridMultiSelectMode MultiSelectMode
        {
            get { return view.GridControl != null && view.GridControl.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? GridMultiSelectMode.RowSelect : GridMultiSelectMode.CellSelect; }
            set { if (view.GridControl != null) view.GridControl.SelectionMode = value == GridMultiSelectMode.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }
    }

    public class GridOptionsBehavior
    {
        private readonly GridView view;

        internal GridOptionsBehavior(GridView view)
        {
            this.view = view;
        }

        public bool Editable
        {
            get { return view.GridControl == null || !view.GridControl.ReadOnly; }
            set { if (view.GridControl != null) view.GridControl.ReadOnly = !value; }
        }
    }

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    /// <summary>What is drawn in a row's indicator cell.</summary>
    public class IndicatorObjectInfoArgs
    {
        public bool IsRowIndicator { get; set; }
        public string DisplayText { get; set; }
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle, Rectangle bounds)
        {
            RowHandle = rowHandle;
            Bounds = bounds;
            Info = new IndicatorObjectInfoArgs { IsRowIndicator = true };
        }

        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public IndicatorObjectInfoArgs Info { get; private set; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    /// <summary>
    /// The grid's main view over the DataGridView: rows are the bound DataRows (by row index),
    /// columns the bound columns.
    /// </summary>
    public class GridView : ColumnView
    {
        private readonly GridColumnCollection columns;
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();
        private readonly GridOptionsSelection optionsSelection;
        private readonly GridOptionsBehavior optionsBehavior;

        public GridView()
        {
            columns = new GridColumnCollection(this);
            optionsSelection = new GridOptionsSelection(this);
            optionsBehavior = new GridOptionsBehavior(this);
        }

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event GridMenuEventHandler ShowGridMenu;
        public event EventHandler DoubleClick;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        private int sortLock;

        /// <summary>The sorted columns in sort order.</summary>
        public List<GridColumn> SortedColumns
        {
            get
            {
                List<GridColumn> sorted = new List<GridColumn>();
                foreach (GridColumn column in columns)
                {
                    if (column.SortOrder != DevExpress.Data.ColumnSortOrder.None)
                        sorted.Add(column);
                }
                sorted.Sort(delegate(GridColumn a, GridColumn b) { return a.SortIndex.CompareTo(b.SortIndex); });
                return sorted;
            }
        }

        /// <summary>Sorts the bound rows by the sorted columns (not while a BeginSort is open).</summary>
        internal void ApplySort()
        {
            if (sortLock > 0 || GridControl == null)
                return;
            DataView dataView = GridControl.DataSource as DataView ?? (DataTable == null ? null : DataTable.DefaultView);
            if (dataView == null)
                return;
            if (StartSorting != null)
                StartSorting(this, EventArgs.Empty);
            List<string> keys = new List<string>();
            foreach (GridColumn column in SortedColumns)
            {
                if (dataView.Table.Columns.Contains(column.FieldName))
                    keys.Add("[" + column.FieldName + "] " + (column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? "DESC" : "ASC"));
            }
            dataView.Sort = string.Join(", ", keys.ToArray());
            if (EndSorting != null)
                EndSorting(this, EventArgs.Empty);
        }

        public void ClearSorting()
        {
            sortLock++;
            foreach (GridColumn column in columns)
                column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            sortLock--;
            ApplySort();
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.FirstDisplayedScrollingRowIndex = rowHandle;
        }

        /// <summary>Writes each column's field name, visibility, position and width, a line each.</summary>
        public void SaveLayoutToStream(System.IO.Stream stream)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            foreach (GridColumn column in columns)
                writer.WriteLine(column.FieldName + "\t" + column.Visible + "\t" + column.VisibleIndex + "\t" + column.Width);
            writer.Flush();
        }

        /// <summary>Sets the columns written by SaveLayoutToStream; columns not named keep their layout.</summary>
        public void RestoreLayoutFromStream(System.IO.Stream stream)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split('\t');
                GridColumn column = parts.Length == 4 ? columns[parts[0]] : null;
                if (column == null)
                    continue;
                column.Visible = bool.Parse(parts[1]);
                if (column.Visible)
                    column.VisibleIndex = int.Parse(parts[2]);
                column.Width = int.Parse(parts[3]);
            }
        }
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        private int lastFocusedRow = -1;
        private GridColumn lastFocusedColumn;
        public event InitNewRowEventHandler InitNewRow;
        public event CancelEventHandler ShowingEditor;
        public event MouseEventHandler MouseDown;
        public event KeyEventHandler KeyDown;

        protected override void OnGridControlSet()
        {
            GridControl grid = GridControl;
            foreach (GridColumn column in columns)
            {
                if (!grid.Columns.Contains(column.GridViewColumn))
                    grid.Columns.Add(column.GridViewColumn);
            }
            grid.MouseDown += delegate(object sender, MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); };
            grid.KeyDown += delegate(object sender, KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); };
            grid.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e)
            {
                GridColumn column = columns.Find(grid.Columns[e.ColumnIndex]);
                if (column != null && !column.OptionsColumn.AllowEdit)
                {
                    e.Cancel = true;
                    return;
                }
                CancelEventArgs args = new CancelEventArgs();
                if (ShowingEditor != null)
                    ShowingEditor(this, args);
                e.Cancel = args.Cancel;
                if (!e.Cancel && CustomRowCellEdit != null)
                    CustomRowCellEdit(this, new CustomRowCellEditEventArgs(e.RowIndex, column, column == null ? null : column.ColumnEdit));
            };
            grid.CurrentCellChanged += delegate(object sender, EventArgs e)
            {
                int row = FocusedRowHandle;
                GridColumn column = FocusedColumn;
                if (row != lastFocusedRow)
                {
                    int previous = lastFocusedRow;
                    lastFocusedRow = row;
                    if (FocusedRowChanged != null)
                        FocusedRowChanged(this, new FocusedRowChangedEventArgs(previous, row));
                }
                if (column != lastFocusedColumn)
                {
                    GridColumn previous = lastFocusedColumn;
                    lastFocusedColumn = column;
                    if (FocusedColumnChanged != null)
                        FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(previous, column));
                }
            };
            grid.SelectionChanged += delegate(object sender, EventArgs e)
            {
                if (SelectionChanged != null)
                    SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs(DevExpress.Data.CollectionChangeAction.Refresh, -1));
            };
            grid.DoubleClick += delegate(object sender, EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); };
            grid.CellValidating += delegate(object sender, DataGridViewCellValidatingEventArgs e)
            {
                if (CellValueChanging != null && grid.IsCurrentCellDirty && e.RowIndex >= 0)
                    CellValueChanging(this, new CellValueChangedEventArgs(e.RowIndex, columns.Find(grid.Columns[e.ColumnIndex]), e.FormattedValue));
            };
            grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                GridColumn column = e.ColumnIndex >= 0 ? columns.Find(grid.Columns[e.ColumnIndex]) : null;
                if (column == null || e.RowIndex < 0)
                    return;
                if (column.AppearanceCell.BackColor != Color.Empty)
                    e.CellStyle.BackColor = column.AppearanceCell.BackColor;
                if (Appearance.SelectedRow.BackColor != Color.Empty)
                    e.CellStyle.SelectionBackColor = Appearance.SelectedRow.BackColor;
                RepositoryItemLookUpEditBase lookup = column.ColumnEdit as RepositoryItemLookUpEditBase;
                object row = lookup == null || e.Value == null || e.Value == DBNull.Value ? null : lookup.GetDataSourceRowByKeyValue(e.Value);
                if (row != null && !string.IsNullOrEmpty(lookup.DisplayMember))
                {
                    e.Value = Convert.ToString(((DataRowView)row)[lookup.DisplayMember]);
                    e.FormattingApplied = true;
                }
            };
            grid.CellParsing += delegate(object sender, DataGridViewCellParsingEventArgs e)
            {
                // A lookup cell takes the text typed as the display text of one of its rows.
                GridColumn column = e.ColumnIndex >= 0 ? columns.Find(grid.Columns[e.ColumnIndex]) : null;
                RepositoryItemLookUpEditBase lookup = column == null ? null : column.ColumnEdit as RepositoryItemLookUpEditBase;
                DataView list = lookup == null ? null : lookup.DataSource as DataView ?? (lookup.DataSource is DataTable ? ((DataTable)lookup.DataSource).DefaultView : null);
                if (list == null || string.IsNullOrEmpty(lookup.DisplayMember) || string.IsNullOrEmpty(lookup.ValueMember))
                    return;
                foreach (DataRowView item in list)
                {
                    if (Convert.ToString(item[lookup.DisplayMember]) == Convert.ToString(e.Value))
                    {
                        e.Value = item[lookup.ValueMember];
                        e.ParsingApplied = true;
                        return;
                    }
                }
            };
            grid.EditingControlShowing += delegate(object sender, DataGridViewEditingControlShowingEventArgs e)
            {
                GridColumn column = FocusedColumn;
                e.Control.KeyPress -= RaiseColumnEditKeyPress;
                if (column != null && column.ColumnEdit != null)
                    e.Control.KeyPress += RaiseColumnEditKeyPress;
            };
            grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                GridColumn column = e.ColumnIndex >= 0 ? columns.Find(grid.Columns[e.ColumnIndex]) : null;
                if (column == null || column.UnboundType == DevExpress.Data.UnboundColumnType.Bound || CustomUnboundColumnData == null || e.RowIndex < 0)
                    return;
                CustomColumnDataEventArgs args = new CustomColumnDataEventArgs(column, e.RowIndex, null, true);
                CustomUnboundColumnData(this, args);
                e.Value = args.Value;
                e.FormattingApplied = false;
            };
            grid.CellValueChanged += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (CellValueChanged != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    GridColumn column = columns.Find(grid.Columns[e.ColumnIndex]);
                    CellValueChanged(this, new CellValueChangedEventArgs(e.RowIndex, column, grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
                }
            };
            grid.RowPostPaint += delegate(object sender, DataGridViewRowPostPaintEventArgs e)
            {
                if (!grid.RowHeadersVisible)
                    return;
                RowIndicatorCustomDrawEventArgs args = new RowIndicatorCustomDrawEventArgs(e.RowIndex, new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height));
                if (CustomDrawRowIndicator != null)
                    CustomDrawRowIndicator(this, args);
                if (!string.IsNullOrEmpty(args.Info.DisplayText))
                    TextRenderer.DrawText(e.Graphics, args.Info.DisplayText, grid.RowHeadersDefaultCellStyle.Font ?? grid.Font, args.Bounds, grid.RowHeadersDefaultCellStyle.ForeColor);
            };
        }

        private void RaiseColumnEditKeyPress(object sender, KeyPressEventArgs e)
        {
            GridColumn column = FocusedColumn;
            if (column != null && column.ColumnEdit != null)
                column.ColumnEdit.RaiseKeyPress(sender, e);
        }

        /// <summary>Wraps the columns the DataGridView generated from the data source.</summary>
        internal void SyncColumns()
        {
            foreach (DataGridViewColumn c in GridControl.Columns)
            {
                if (!columns.Holds(c))
                    columns.AddWrapped(GridColumn.Wrap(c));
            }
        }

        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        /// <summary>The visible columns in display order.</summary>
        public List<GridColumn> VisibleColumns
        {
            get
            {
                List<GridColumn> visible = new List<GridColumn>();
                foreach (GridColumn column in columns)
                {
                    if (column.Visible)
                        visible.Add(column);
                }
                visible.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
                return visible;
            }
        }

        public GridOptionsView OptionsView { get { return optionsView; } }
        public GridOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        /// <summary>The look of the view's parts: the selected rows' colour.</summary>
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        /// <summary>Raised when an edited cell is left with a new value, before the value is written to the row.</summary>
        public event CellValueChangedEventHandler CellValueChanging;

        /// <summary>The number of rows that hold a selected cell.</summary>
        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        /// <summary>Whether the handle is that of a data row.</summary>
        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < DataRowCount;
        }

        public string GroupPanelText { get; set; }

        /// <summary>The row header width; -1 for the default.</summary>
        public int IndicatorWidth
        {
            get { return GridControl == null ? -1 : GridControl.RowHeadersWidth; }
            set { if (GridControl != null && value > 0) GridControl.RowHeadersWidth = value; }
        }

        /// <summary>The client area of the grid.</summary>
        public Rectangle ViewRect
        {
            get { return GridControl == null ? Rectangle.Empty : GridControl.ClientRectangle; }
        }

        public GridState State
        {
            get { return GridControl != null && GridControl.IsCurrentCellInEditMode ? GridState.Editing : GridState.Normal; }
        }

        /// <summary>The number of data rows.</summary>
        public override int DataRowCount
        {
            get { return GridControl == null ? 0 : GridControl.Rows.Count; }
        }

        public int FocusedRowHandle
        {
            get { return GridControl == null || GridControl.CurrentCell == null ? -1 : GridControl.CurrentCell.RowIndex; }
            set
            {
                if (GridControl == null || value < 0 || value >= GridControl.Rows.Count)
                    return;
                int columnIndex = GridControl.CurrentCell != null ? GridControl.CurrentCell.ColumnIndex : FirstVisibleColumnIndex();
                if (columnIndex >= 0)
                    GridControl.CurrentCell = GridControl.Rows[value].Cells[columnIndex];
            }
        }

        public GridColumn FocusedColumn
        {
            get { return GridControl == null || GridControl.CurrentCell == null ? null : columns.Find(GridControl.Columns[GridControl.CurrentCell.ColumnIndex]); }
            set
            {
                int row = FocusedRowHandle;
                if (value != null && row >= 0)
                    GridControl.CurrentCell = GridControl.Rows[row].Cells[value.GridViewColumn.Index];
            }
        }

        private int FirstVisibleColumnIndex()
        {
            foreach (DataGridViewColumn c in GridControl.Columns)
            {
                if (c.Visible)
                    return c.Index;
            }
            return -1;
        }

        /// <summary>The DataRow shown in a row; null when there is none.</summary>
        public override DataRow GetDataRow(int rowHandle)
        {
            if (GridControl == null || rowHandle < 0 || rowHandle >= GridControl.Rows.Count)
                return null;
            DataRowView rowView = GridControl.Rows[rowHandle].DataBoundItem as DataRowView;
            return rowView == null ? null : rowView.Row;
        }

        /// <summary>The bound item of a row (a DataRowView for a table); null when there is none.</summary>
        public object GetRow(int rowHandle)
        {
            if (GridControl == null || rowHandle < 0 || rowHandle >= GridControl.Rows.Count)
                return null;
            return GridControl.Rows[rowHandle].DataBoundItem;
        }

        /// <summary>Sizes each column to its contents.</summary>
        public void BestFitColumns()
        {
            if (GridControl != null)
                GridControl.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            DataRow row = GetDataRow(rowHandle);
            return row == null || column == null || !row.Table.Columns.Contains(column.FieldName) ? null : row[column.FieldName];
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return GetRowCellValue(rowHandle, columns[fieldName]);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row != null && column != null && row.Table.Columns.Contains(column.FieldName) && !row.Table.Columns[column.FieldName].ReadOnly)
                row[column.FieldName] = value ?? DBNull.Value;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            SetRowCellValue(rowHandle, columns[fieldName], value);
        }

        /// <summary>Adds a row to the bound rows (a relation's child rows get their parent's key), focuses it and raises InitNewRow.</summary>
        public void AddNewRow()
        {
            DataTable table = DataTable;
            if (table == null)
                return;
            DataView list = BoundList;
            DataRow row;
            if (list != null)
            {
                DataRowView rowView = list.AddNew();
                rowView.EndEdit();
                row = rowView.Row;
            }
            else
            {
                row = table.NewRow();
                table.Rows.Add(row);
            }
            int handle = GridControl.Rows.Count - 1;
            for (int i = 0; i < GridControl.Rows.Count; i++)
            {
                if (GetDataRow(i) == row)
                    handle = i;
            }
            FocusedRowHandle = handle;
            if (InitNewRow != null)
                InitNewRow(this, new InitNewRowEventArgs(handle));
        }

        public void DeleteRow(int rowHandle)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row != null)
                row.Delete();
        }

        public void DeleteSelectedRows()
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (int handle in GetSelectedRows())
            {
                DataRow row = GetDataRow(handle);
                if (row != null)
                    rows.Add(row);
            }
            foreach (DataRow row in rows)
                row.Delete();
        }

        /// <summary>The handles of the rows that hold a selected cell, in order.</summary>
        public int[] GetSelectedRows()
        {
            SortedSet<int> rows = new SortedSet<int>();
            if (GridControl != null)
            {
                foreach (DataGridViewCell cell in GridControl.SelectedCells)
                    rows.Add(cell.RowIndex);
            }
            return new List<int>(rows).ToArray();
        }

        public GridCell[] GetSelectedCells()
        {
            List<GridCell> cells = new List<GridCell>();
            if (GridControl != null)
            {
                foreach (DataGridViewCell cell in GridControl.SelectedCells)
                    cells.Add(new GridCell(cell.RowIndex, columns.Find(GridControl.Columns[cell.ColumnIndex])));
                cells.Sort(delegate(GridCell a, GridCell b) { return a.RowHandle != b.RowHandle ? a.RowHandle.CompareTo(b.RowHandle) : a.Column.VisibleIndex.CompareTo(b.Column.VisibleIndex); });
            }
            return cells.ToArray();
        }

        public override void ClearSelection()
        {
            if (GridControl != null)
                GridControl.ClearSelection();
        }

        public void SelectRow(int rowHandle)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Selected = true;
        }

        public void UnselectRow(int rowHandle)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Selected = false;
        }

        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (GridControl != null && column != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Cells[column.GridViewColumn.Index].Selected = true;
        }

        public void UnselectCell(int rowHandle, GridColumn column)
        {
            if (GridControl != null && column != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Cells[column.GridViewColumn.Index].Selected = false;
        }

        public override void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = DataRowCount - 1; }
        public override void MoveLastVisible() { MoveLast(); }
        public override void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
        public override void MovePrev() { FocusedRowHandle = FocusedRowHandle - 1; }

        public void MoveBy(int delta)
        {
            FocusedRowHandle = Math.Max(0, Math.Min(DataRowCount - 1, FocusedRowHandle + delta));
        }

        public void RefreshRow(int rowHandle)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.InvalidateRow(rowHandle);
        }

        public void CloseEditor()
        {
            if (GridControl != null)
                GridControl.EndEdit();
        }

        public override void Focus()
        {
            if (GridControl != null)
                GridControl.Focus();
        }

        public void BeginUpdate() { if (GridControl != null) GridControl.SuspendLayout(); }
        public void EndUpdate() { if (GridControl != null) { GridControl.ResumeLayout(); GridControl.Invalidate(); } }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void BeginSort() { sortLock++; BeginUpdate(); }
        public void EndSort() { if (sortLock > 0) sortLock--; ApplySort(); EndUpdate(); }

        /// <summary>What lies at a point of the grid: the row and column there.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo();
            if (GridControl != null)
            {
                DataGridView.HitTestInfo hit = GridControl.HitTest(point.X, point.Y);
                info.RowHandle = hit.RowIndex;
                info.InRow = hit.RowIndex >= 0;
                info.Column = hit.ColumnIndex >= 0 ? columns.Find(GridControl.Columns[hit.ColumnIndex]) : null;
            }
            return info;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>The look of a grid view's parts.</summary>
    public class GridViewAppearances
    {
        private readonly DevExpress.Utils.AppearanceObject selectedRow = new DevExpress.Utils.AppearanceObject();

        public DevExpress.Utils.AppearanceObject SelectedRow
        {
            get { return selectedRow; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = -1;
        }

        public bool InRow { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
    }
}
