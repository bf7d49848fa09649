/*
 * Wraps a DevExpress GridView to add row numbers, column freezing, row moving and copying,
 * proportional column widening and keyboard shortcuts. The constructor applies default settings
 * through ResetGridView and subscribes to five view events. The event handlers share state with
 * the public methods. The first row-indicator draw records the indicator width that mouse hit
 * tests use. AddFocusedRowBackup raises a flag that makes the new-row handler copy the previously
 * focused row. An optional callback can veto editing of a cell. The public add and delete methods
 * return early when the view is not editable.
 */
using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraGrid.Views ;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns ;
using System.Drawing;
using System.Windows.Forms ;
using DevExpress.XtraGrid.Views.Base;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 对DevExpress.XtraGrid.Views.Grid.GridView进行装饰, 便于复用和功能增强.
    /// </summary>
    public class GridViewDecorator
    {
        /// <summary>
        /// 允许修改类型的CB
        /// </summary>
        public CheckCellAllowEditDelegate CheckCellAllowEditHandler
        {
            // Consulted each time an editor is about to open. A false result cancels the editor,
            // and a null handler allows every edit.
            get { return _checkCellAllowEditDelegate; }
            set { _checkCellAllowEditDelegate = value; }
        }
        /// <summary>
        /// Indicator width in pixels used when row numbers are shown.
        /// </summary>
        private const int DEFAULT_INDEX_COLUMNWIDTH = 50;

        private CheckCellAllowEditDelegate _checkCellAllowEditDelegate;
        private GridView _gridView = null;
        private bool _displayIndex = true;
        /// <summary>
        /// Indicator width taken from the first row-indicator draw. It is added to the column
        /// widths when deciding whether a click lands in the data area.
        /// </summary>
        private int _otherColWidth = 0;
        /// <summary>
        /// When true, the next row-indicator draw records its width and clears this flag, so
        /// measuring happens once until InitCalculateRow resets it.
        /// </summary>
        private bool _allowCalcRowIndicator = true;
        /// <summary>
        /// Row handle whose cell values the new-row handler copies while a backup row is being
        /// added.
        /// </summary>
        private int _previousFocusedRowHandle = -1;
        private bool _isClickClientArea = false;
        /// <summary>
        /// True only for the span of AddFocusedRowBackup's AddNewRow call, so the InitNewRow raised
        /// by that call copies the focused row.
        /// </summary>
        private bool _initNewRowWithCurrentRow = false;
        private bool _enterDown = true;
        /// <summary>
        /// Enables the Ctrl+Insert and Ctrl+Delete shortcuts in the key handler; off by default.
        /// </summary>
        private bool _allowModifyRow = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        public GridViewDecorator(GridView view)
        {
            _gridView = view;
            if (_gridView == null)
            {
                throw new ArgumentNullException();
            }
            // Defaults are applied before the event handlers are attached.
            ResetGridView();
            _gridView.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(_gridView_CustomDrawRowIndicator);
            _gridView.MouseDown += new MouseEventHandler(_gridView_MouseDown);
            _gridView.InitNewRow += new InitNewRowEventHandler(_gridView_InitNewRow);
            _gridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
            _gridView.ShowingEditor += new CancelEventHandler(_gridView_ShowingEditor);
        }
        private void _gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView view = sender as GridView;
            // The callback receives the view that raised the event, its focused column and its
            // focused row handle.
            if (CheckCellAllowEditHandler != null && !CheckCellAllowEditHandler(view, view.FocusedColumn, view.FocusedRowHandle))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// A GridControl whose MainView is not a GridView passes null to the chained constructor,
        /// which then throws ArgumentNullException.
        /// </summary>
        public GridViewDecorator( GridControl gridControl)
            : this(gridControl.MainView as GridView)
        {
        }
        /// <summary>
        /// 得到该装饰器处理的GridView
        /// </summary>
        public GridView GridView
        {
            get { return _gridView; }
        }
        /// <summary>
        /// 在某单元格上按回车键时，是否跳转至下一行
        /// </summary>
        public bool EnterDown
        {
            get { return _enterDown; }
            set { _enterDown = value; }
        }
        public bool AllowModifyRow
        {
            get { return _allowModifyRow; }
            set { _allowModifyRow = value; }
        }
        /// <summary>
        /// 标识是否允许显示在表格左侧显示 行号，默认显示
        /// </summary>
        public bool DisplayIndex
        {
            get
            {
                return _displayIndex;
            }
            set
            {
                _displayIndex = value;
                // The indicator is 50 pixels wide when numbers are shown and -1 otherwise. For any
                // non-positive value, RefreshGridColumnWidth allows 19 pixels instead.
                _gridView.IndicatorWidth = _displayIndex ? DEFAULT_INDEX_COLUMNWIDTH : -1;
            }
        }
        /// <summary>
        /// 标识用户是否在表格的“客户区”中选择
        /// </summary>
        public bool IsClickClientArea
        {
            get
            {
                // Reflects only the latest MouseDown; nothing resets it between clicks.
                return this._isClickClientArea;
            }
        }
        /// <summary>
        /// 是否中选择了数据行
        /// </summary>
        public bool IsSelectDataRow
        {
            get
            {
                // True when at least one selected handle is zero or greater. Negative handles
                // belong to non-data rows such as group rows.
                int[] selectedRows = _gridView.GetSelectedRows();
                int i = 0;
                for (; i < selectedRows.Length; i++)
                {
                    if (selectedRows[i] >= 0)
                    {
                        break;
                    }
                }
                return i < selectedRows.Length;
            }
        }
        /// <summary>
        /// 初始化行序计算所占的宽度
        /// </summary>
        private void InitCalculateRow()
        {
            // Lets the next indicator draw measure the indicator width afresh.
            _allowCalcRowIndicator = true;
            _otherColWidth = 0;
        }
        private bool IsMultiSelected()
        {
            return _gridView.OptionsSelection.MultiSelect;
        }
        private bool IsReadOnly()
        {
            return !_gridView.OptionsBehavior.Editable;
        }
        private void FreezeGridColumn(int fixedColumnCount, FixedStyle fixedStyle)
        {
            GridView view = _gridView;
            if (view == null || fixedColumnCount <= 0)
            {
                return;
            }

            int startIndex = 0;
            int visibleCount = view.VisibleColumns.Count;
            //添加到冻结列的类型
            switch (fixedStyle)
            {
                case FixedStyle.Left:
                    startIndex = 0;
                    break;
                case FixedStyle.Right:
                    // Right freezing takes the last columns. For example, 8 visible columns and a
                    // count of 3 give indices 5, 6 and 7. A count above the visible total starts
                    // at 0.
                    startIndex = visibleCount - fixedColumnCount;
                    if (startIndex < 0) startIndex = 0;
                    break;
                default:
                    // Any other style, such as None, changes nothing.
                    return;
            }
            int j = 0;
            for (int i = startIndex; i < visibleCount; i++)
            {
                GridColumn column = view.VisibleColumns[i];
                column.Fixed = fixedStyle;
                j++;
                // Stops after fixedColumnCount columns or at the last visible column, whichever
                // comes first.
                if (j >= fixedColumnCount)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 判断某点是否在表格的详细区域
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsInGridDetailClientArea(Point point)
        {
            GridView view = _gridView;
            GridHitInfo gridHitInfo = view.CalcHitInfo(point);
            //如果在行上
            if (gridHitInfo.InRow && gridHitInfo.RowHandle >= 0)
            {
                //判断X坐标
                int clientW1 = view.ViewRect.X;
                // Right edge of the data area: the view's left edge plus the recorded indicator
                // width plus every visible column width.
                int clientW2 = clientW1 + _otherColWidth;
                foreach (GridColumn column in view.VisibleColumns)
                {
                    clientW2 += column.VisibleWidth;
                }
                // Accepts a point inside that span or any hit on a column cell. Headers, group
                // rows and blank space below the rows fail the InRow test above and count as
                // outside.
                return (point.X <= clientW2 && point.X >= clientW1) || (gridHitInfo.Column != null);
            }
            return false;
        }
        /// <summary>
        /// 重新设置表格设置
        /// </summary>
        public void ResetGridView()
        {
            InitCalculateRow();

            // Setting the property rather than the field also resets IndicatorWidth to 50.
            DisplayIndex = true;
            // Columns keep their own widths; RefreshGridColumnWidth widens them on request
            // instead.
            _gridView.OptionsView.ColumnAutoWidth = false;
            _gridView.OptionsPrint.AutoWidth = false;
            _gridView.GroupPanelText = ResManager.LoadKDString("拖拽列分组", "005042050244", SubSystemType.HR);
            if (IsReadOnly())
            {
                //解决只读框架, 背景色依然显示
                _gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            }
        }
        /// <summary>
        /// 冻结列表左边的列
        /// </summary>
        /// <param name="fixedColumnCount"></param>
        public void FreezeLeftGridColumn(int fixedColumnCount)
        {
            FreezeGridColumn(fixedColumnCount, FixedStyle.Left);
        }
        /// <summary>
        /// 冻结表格右边的列
        /// </summary>
        /// <param name="fixedColumnCount"></param>
        public void FreezeRigthGridColumn(int fixedColumnCount)
        {
            FreezeGridColumn(fixedColumnCount, FixedStyle.Right);
        }
        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            if (IsReadOnly())
            {
                return;
            }
            _gridView.AddNewRow();
        }
        public void AddFocusedRowBackup()
        {
            if (IsReadOnly())
            {
                return;
            }
            // Remembers the focused row so the InitNewRow handler can copy its cells into the row
            // being added.
            _previousFocusedRowHandle = _gridView.FocusedRowHandle;
            _initNewRowWithCurrentRow = true;
            _gridView.AddNewRow();
            // Cleared right after the add, so later new rows are not filled from this row.
            _initNewRowWithCurrentRow = false;
        }
        /// <summary>
        /// 删除指定的行
        /// </summary>
        /// <param name="rowHandle"></param>
        public void DeleteRow(int rowHandle)
        {
            if (IsReadOnly())
            {
                return;
            }
            _gridView.DeleteRow(rowHandle);
        }
        /// <summary>
        /// 删除当前选择的行
        /// </summary>
        public void DeleteSelectedRows()
        {
            if (IsReadOnly())
            {
                return;
            }
            _gridView.DeleteSelectedRows();
        }
        /// <summary>
        /// 得到当前选中的数据行
        /// </summary>
        /// <returns></returns>
        public DataRow[] GetSelectedDataRows()
        {
            GridView view = _gridView;
            DataRow[] rows = null;
            // A null or empty selection makes this method return null, not an empty array.
            int[] selectedRows = ControlSetting.GetSelectedRows(view);
            if (null == selectedRows || selectedRows.Length == 0)
            {
                return rows;
            }
            int lenth = selectedRows.Length;
            rows = new DataRow[lenth];
            for (int i = 0; i < lenth; i++)
            {
                rows[i] = (DataRow)view.GetDataRow(selectedRows[i]);
            }
            return rows;
        }
        /// <summary>
        /// 移动表格控件的游标
        /// </summary>
        /// <param name="direction"></param>
        public void MoveGridControlCursor(string direction)
        {
            GridView view = _gridView;
            view.ClearSelection();
            // The direction is matched case-insensitively. An unknown word only clears the
            // selection and focuses the view.
            switch (direction.ToUpper())
            {
                case "FIRST":
                    view.MoveFirst();
                    break;
                case "PREVIOUS":
                    view.MovePrev();
                    break;
                case "NEXT":
                    view.MoveNext();
                    break;
                case "LAST":
                    view.MoveLast();
                    break;
                default:
                    break;
            }
            view.Focus();
        }
        /// <summary>
        /// 移动表格控件的游标
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="isFromStartPosition"></param>
        public void MoveGridControlCursor(int offset, bool isFromStartPosition)
        {
            GridView view = _gridView;
            int newOffset = offset;
            int currentRowHandle = view.FocusedRowHandle;
            if (isFromStartPosition)
            {
                // Absolute mode ignores negative targets.
                if (offset < 0)
                {
                    return;
                }
                // Converts the absolute row into a relative step. For example, focused row 2 and
                // offset 5 give MoveBy(3).
                newOffset = offset - currentRowHandle;
            }
            view.MoveBy(newOffset);
        }
        /// <summary>
        /// 将当前行向上或向下移动
        /// </summary>
        /// <param name="delta">移行的量(移动方向), delta大于0向下移动; delta小于0向上移动</param>
        public void MoveGridControlRow(int delta)
        {
            GridView view = _gridView;
            int startRowHandle = view.FocusedRowHandle;
            int endRowHandle = startRowHandle + delta;
            // A target outside the data rows, or a zero delta, leaves the grid untouched.
            if (endRowHandle >= view.DataRowCount || endRowHandle < 0 || delta == 0)
            {
                return;
            }

            // Batching the cell writes between BeginDataUpdate and EndDataUpdate stops the view
            // from refreshing after each write.
            view.BeginDataUpdate();
            if (delta > 0)
            {
                // Rotates each column's values through the range. For example, start 1 and delta 2
                // move rows 2 and 3 up by one and put the old row 1 values at row 3.
                foreach (GridColumn column in view.Columns)
                {
                    object firstCellValue = view.GetRowCellValue(startRowHandle, column);
                    for (int j = startRowHandle + 1; j <= endRowHandle; j++)
                    {
                        view.SetRowCellValue(j - 1, column, view.GetRowCellValue(j, column));
                    }
                    view.SetRowCellValue(endRowHandle, column, firstCellValue);
                }
            }
            else
            {
                // Mirrors the downward case. For example, start 3 and delta -2 shift rows 1 and 2
                // down by one and put the old row 3 values at row 1.
                foreach (GridColumn column in view.Columns)
                {
                    object firstCellValue = view.GetRowCellValue(startRowHandle, column);
                    for (int j = startRowHandle - 1; j >= endRowHandle; j--)
                    {
                        view.SetRowCellValue(j + 1, column, view.GetRowCellValue(j, column));
                    }
                    view.SetRowCellValue(endRowHandle, column, firstCellValue);
                }
            }
            view.EndDataUpdate();
            // Focus then follows the moved values to their new row.
            view.MoveBy(delta);
        }
        /// <summary>
        /// 复制表格控件的某行到指定的行
        /// </summary>
        /// <param name="startRowHandle"></param>
        /// <param name="endRowHandle"></param>
        public void CopyGridControlRow(int startRowHandle, int endRowHandle)
        {
            CopyGridControlRow(startRowHandle, endRowHandle, true);
        }
        /// <summary>
        /// 复制表格控件的某行到指定的行
        /// </summary>
        /// <param name="startRowHandle"></param>
        /// <param name="endRowHandle"></param>
        /// <param name="focusEndRow">标识拷贝结束后，将游标定位到目标行</param>
        public void CopyGridControlRow(int startRowHandle, int endRowHandle, bool focusEndRow)
        {
            GridView view = _gridView;
            int rowCount = view.DataRowCount;
            // Out-of-range handles, a copy onto the same row or a read-only view make this call do
            // nothing.
            if (startRowHandle < 0 || startRowHandle >= rowCount || endRowHandle < 0 || endRowHandle >= rowCount || (startRowHandle == endRowHandle) || IsReadOnly())
            {
                return;
            }
            view.BeginDataUpdate();
            // Copies every column, hidden ones included, overwriting the target row.
            foreach (GridColumn column in view.Columns)
            {
                object cellValue = view.GetRowCellValue(startRowHandle, column);
                view.SetRowCellValue(endRowHandle, column, cellValue);
            }
            view.EndDataUpdate();
            if (focusEndRow)
            {
                view.FocusedRowHandle = endRowHandle;
            }
        }
        /// <summary>
        /// 调整表格的宽度
        /// </summary>
        public void RefreshGridColumnWidth()
        {
            GridView view = _gridView;
            double colTotalWidth = 0;
            int columnCount = view.Columns.Count;
            // The available width is the control width less the indicator width, or less 19 pixels
            // when no positive indicator width is set.
            int controlWidth = view.GridControl.Width;
            if (view.IndicatorWidth > 0)
            {
                controlWidth -= view.IndicatorWidth;
            }
            else
            {
                controlWidth -= 19;
            }

            if (columnCount == 0)
            {
                return;
            }

            for (int i = 0; i < columnCount; i++)
            {
                colTotalWidth += view.Columns[i].Width;
            }

            double interval = controlWidth - colTotalWidth;

            // Columns are only ever widened; when they already fill the control, nothing changes.
            if (interval > 0)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    // Spreads the spare width by each column's share of the original total,
                    // rounded down so the widths never exceed the space. For example, 300 spare
                    // pixels over widths 100 and 200 add 100 and 200.
                    view.Columns[j].Width += (int)Math.Floor(interval * (view.Columns[j].Width / colTotalWidth));
                }
            }
        }
        private void _gridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            //如果允许显示行号，则显示
            if (_displayIndex && e.RowHandle > -1 && e.Info.IsRowIndicator)
            {
                // Row handles start at 0, so the displayed number is one higher.
                e.Info.DisplayText = ((e.RowHandle) + 1).ToString();
            }
            if (_allowCalcRowIndicator)
            {
                // The width of the first indicator cell drawn is kept for hit testing.
                this._otherColWidth += e.Bounds.Width;
                this._allowCalcRowIndicator = false;
            }
        }
        private void _gridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Recorded on each press for the IsClickClientArea property.
            _isClickClientArea = IsInGridDetailClientArea(e.Location);
        }
        private void _gridView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            GridView view = _gridView;
            // Acts only during AddFocusedRowBackup; otherwise the new row is left as the view
            // created it.
            if (_initNewRowWithCurrentRow)
            {
                foreach (GridColumn column in view.Columns)
                {
                    object cellValue = view.GetRowCellValue(_previousFocusedRowHandle, column);
                    view.SetRowCellValue(e.RowHandle, column, cellValue);
                }
            }
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is GridView)
            {
                // Arrow keys are marked handled while a cell editor is open, so the view does not
                // move focus with them.
                if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    GridView grid = (GridView)sender;
                    if (grid.State == GridState.Editing)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            // Enter (key value 13) moves the cell selection and focus one row down. In row-select
            // mode it also moves the whole-row selection.
            if (e.KeyValue == 13 && _enterDown)
            {
                GridView grid = (GridView)sender;
                grid.UnselectCell(grid.FocusedRowHandle, grid.FocusedColumn);
                if (grid.OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect)
                {
                    grid.UnselectRow(grid.FocusedRowHandle);
                }
                grid.SelectCell(grid.FocusedRowHandle + 1, grid.FocusedColumn);
                grid.FocusedRowHandle = grid.FocusedRowHandle + 1;
                if (grid.OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect)
                {
                    grid.SelectRow(grid.FocusedRowHandle);
                }
            }
            // Ctrl+Insert adds a row when AllowModifyRow is on.
            if (e.Control && e.KeyCode == Keys.Insert && _allowModifyRow)
            {
                GridView grid = (GridView)sender;
                grid.AddNewRow();
            }
            // Ctrl+Delete removes the selected rows, or the focused row when nothing is selected,
            // and does nothing on an empty grid.
            if (e.Control && e.KeyCode == Keys.Delete && _allowModifyRow)
            {
                GridView grid = (GridView)sender;
                if (grid.DataRowCount > 0)
                {
                    if (grid.GetSelectedRows().Length > 0)
                    {
                        grid.DeleteSelectedRows();
                    }
                    else
                    {
                        grid.DeleteRow(grid.FocusedRowHandle);
                    }
                }
            }
        }
    }
}
