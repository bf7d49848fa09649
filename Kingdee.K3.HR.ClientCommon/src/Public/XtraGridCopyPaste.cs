/*
 * Adds copy, paste and backspace-clear to DevExpress grid views, triggered by key presses through
 * OnKeyPress or by the copy and paste context menu built in InitMenuStrip. Copy packs a
 * rectangular selection into a DataSet with one table of visible values and one of F7-linked
 * hidden column values, and puts it on the clipboard under a private format. Paste reads that
 * DataSet back, or splits tab- and newline-separated text into a table, then tiles the values over
 * the selected cells. Every write goes through IsCellAllowEdit, which combines the view and column
 * edit flags with the optional CheckCellAllowEditHandler. F7ColumnCollection maps a source column
 * to hidden columns that are copied, pasted and cleared along with it, and AfterPaste is raised
 * after a paste that runs to completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Kingdee.K3.HR.Common.Model;
namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// An instance holds one context menu, one clipboard format and one F7 mapping; the key and
    /// menu handlers act on whichever grid raised the event, so one instance can serve more than
    /// one GridControl.
    /// </summary>
    public sealed class XtraGridCopyPaste
    {
        /// <summary>
        /// Signature of AfterPaste; the argument is the view that was pasted into.
        /// </summary>
        public delegate void CopyPasteHandler(GridView grid);

        public event CopyPasteHandler AfterPaste;
        /// <summary>
        /// Name of the clipboard format. Copy stores the DataSet under it, and paste checks for it
        /// to choose between the DataSet path and the plain-text path.
        /// </summary>
        private const string DFName = "DS";
        /// <summary>
        /// Names of the DataSet and its two tables. Paste looks the tables up by ShowTableName and
        /// HideTableName, so copy and paste must use the same names.
        /// </summary>
        private const string DSName = "CLIPBOARD";
        private const string ShowTableName = "SHOWCOLS";
        private const string HideTableName = "HIDECOLS";

        /// <summary>
        /// Optional per-cell veto. IsCellAllowEdit consults it only after the view and column flags
        /// pass, and null means no extra check.
        /// </summary>
        private CheckCellAllowEditDelegate _checkCellAllowEditDelegate = null;

        /// <summary>
        /// 判断单元格可编辑委托
        /// </summary>
        public CheckCellAllowEditDelegate CheckCellAllowEditHandler
        {
            get { return _checkCellAllowEditDelegate; }
            set { _checkCellAllowEditDelegate = value; }
        }



        private ContextMenuStrip menuStrip;
        /// <summary>
        /// Clipboard format obtained by name from DataFormats.GetFormat; only its Name is used,
        /// both when setting and when reading clipboard data.
        /// </summary>
        private DataFormats.Format format;
        /// <summary>
        /// Null until set through F7ColumnCollection; while it is null or empty, no hidden columns
        /// are copied, pasted or cleared.
        /// </summary>
        private F7ColumnCollection f7Columns;

        public XtraGridCopyPaste()
        {
            menuStrip = new ContextMenuStrip();
            this.format = DataFormats.GetFormat(DFName);
            this.f7Columns = null;
            // InitMenuStrip replaces the strip created above with one that holds the copy and
            // paste items and the click handler.
            this.InitMenuStrip();
        }

        /// <summary>
        /// F7RefColumn设置
        /// </summary>
        public F7ColumnCollection F7ColumnCollection
        {
            get { return this.f7Columns; }
            set { this.f7Columns = value; }
        }

        /// <summary>
        /// 复制粘贴菜单
        /// </summary>
        public ContextMenuStrip MenuStrip
        {
            get
            {
                return menuStrip;
            }
        }

        /// <summary>
        /// GridControl 复制快捷键事件
        /// </summary>
        /// <param name="sender">gridcontrol</param>
        /// <param name="e">键盘事件</param>
        public void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Every action works on the grid's focused view, which may be a detail view, not on
            // the main view.
            GridControl gc = sender as GridControl;
            GridView view = gc.FocusedView as GridView;
            // Only paste marks the key as handled; copy and backspace still pass on to the grid's
            // own key processing.
            switch (e.KeyChar)
            {
                //ctrl+c
                case (char)3:
                    this.CopyCellsContent(view);
                    break;
                //ctrl+v
                case (char)22:
                    PasteCellsContent(view);
                    e.Handled = true;
                    break;
                // backspace
                case (char)8:
                    DeleteCellsContent(view);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// GridControl 复制快捷键事件，粘贴时跳过 columnList 中的列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="columnList"></param>
        public void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e, List<DevExpress.XtraGrid.Columns.GridColumn> columnList)
        {
            // Works like the two-argument handler except that paste receives columnList. Only the
            // area paste of data copied by this class consults it; single-cell pastes and pasted
            // text still write those columns.
            GridControl gc = sender as GridControl;
            GridView view = gc.FocusedView as GridView;
            switch (e.KeyChar)
            {
                //ctrl+c
                case (char)3:
                    this.CopyCellsContent(view);
                    break;
                //ctrl+v
                case (char)22:
                    PasteCellsContent(view, columnList);
                    e.Handled = true;
                    break;
                // backspace
                case (char)8:
                    DeleteCellsContent(view);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the field to DBNull for every column type.
        /// </summary>
        private void ClearData(DataRow dr, string colName, Type type)
        {
            dr[colName] = DBNull.Value;
        }

        /// <summary>
        /// 删除单元格内容
        /// </summary>
        /// <param name="view">gridcontrol.focusview</param>
        private void DeleteCellsContent(GridView view)
        {
            // A cell is cleared only when the view, its column and the per-cell check handler
            // all allow editing.
            GridCell[] cells = view.GetSelectedCells();
            foreach (GridCell cell in cells)
            {
                string colName = cell.Column.FieldName;
                Type type = cell.Column.ColumnType;
                DataRow dr = view.GetDataRow(cell.RowHandle);
                if (IsCellAllowEdit(view, cell))
                {
                    ClearData(dr, colName, type);

                    // The hidden F7-linked columns of the cleared field are emptied with it, so
                    // the row keeps no reference values for a display value that is gone.
                    ArrayList f7NameList = GetF7RefColumns(colName);
                    if (f7NameList != null && f7NameList.Count > 0)
                    {
                        for (int i = 0; i < f7NameList.Count; i++)
                        {
                            ClearData(dr, f7NameList[i].ToString(), dr[f7NameList[i].ToString()].GetType());
                        }
                    }
                    // RefreshRow redraws the row because the DataRow was changed directly rather
                    // than through the cell editor.
                    view.RefreshRow(cell.RowHandle);
                }
            }
        }



        /// <summary>
        /// 粘贴格选择是否连续
        /// </summary>
        /// <param name="view">gridcontrol.focusview</param>
        /// <returns></returns>
        private bool IsConsecutiveCells(GridView view)
        {
            GridCell[] cells = view.GetSelectedCells();
            if (cells.Length < 1)
            {
                // An empty selection counts as not consecutive.
                return false;
            }

            // Builds the bounding box of the selection: rows come from GetSelectedRows, columns
            // from the cells' visible indexes, with colFocusedIndex tracking the largest and
            // colFocusedVisibleIndex the smallest.
            int colFocusedIndex = 0;
            int colFocusedVisibleIndex = cells[0].Column.VisibleIndex;
            int[] selRows = view.GetSelectedRows();
            int maxRowHandle = selRows[0];
            int minRowHandle = selRows[0];
            for (int i = 0; i < selRows.Length; i++)
            {
                if (selRows[i] > maxRowHandle)
                {
                    maxRowHandle = selRows[i];
                }
                if (selRows[i] < minRowHandle)
                {
                    minRowHandle = selRows[i];
                }
            }
            foreach (GridCell c in cells)
            {
                if (c.Column.VisibleIndex > colFocusedIndex)
                {
                    colFocusedIndex = c.Column.VisibleIndex;
                }
                if (c.Column.VisibleIndex < colFocusedVisibleIndex)
                {
                    colFocusedVisibleIndex = c.Column.VisibleIndex;
                }
            }

            // For selected rows 2, 3 and 4 and visible columns 1 to 2, the box is 3 × 2 = 6 cells;
            // if only 5 cells are selected, one is missing and false is returned.
            if ((maxRowHandle - minRowHandle + 1) * (colFocusedIndex - colFocusedVisibleIndex + 1) > cells.Length)
            {
                return false;
            }
            return true;
        }

        private bool IsCellAllowEdit(GridView view, GridCell cell)
        {
            // Checks the view and column flags first and calls CheckCellAllowEditHandler, with the
            // column and row handle, only when all of them allow editing.
            if (!view.OptionsBehavior.Editable || cell.Column.ReadOnly || !cell.Column.OptionsColumn.AllowEdit)
            {
                return false;
            }
            else if (this.CheckCellAllowEditHandler != null && !this.CheckCellAllowEditHandler(view, cell.Column, cell.RowHandle))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 复制内容
        /// </summary>
        /// <param name="view">gridcontrol.focusview</param>
        private void CopyCellsContent(GridView view)
        {
            //编辑模式退出
            view.CloseEditor();
            // CloseEditor above posts the active editor's value to the row, so the cells read
            // below include what the user was typing.
            GridCell[] cells = view.GetSelectedCells();
            //有选择数据，才进行执行操作
            if (cells.Length > 0)
            {
                // A selection with gaps cannot be packed into one rectangle, so copy stops with a
                // message.
                if (!IsConsecutiveCells(view))
                {
                    DialogFactory.ShowMessage(ResManager.LoadKDString("不能对多重选区使用此命令！", "005034010984", Common.Resource.SubSystemType.STANDARD));
                    return;
                }
                //将选中数据行添加到临时表中，通过datatable进行处理

                //计算出GridView中选择的单元格数
                int selectColumn = view.GetSelectedCells().Length;
                //计算出GridView中选择的行数
                int selectRow = view.GetSelectedRows().Length;

                // 计算出要复制的列数
                int selectColumns = selectColumn / selectRow;

                // selectColumns assumes every selected row has the same number of cells, which
                // IsConsecutiveCells has just checked. For 6 cells over 3 rows it is 2.
                ArrayList arr = null;

                //用于保存选中的列信息，包括粘贴列列名，类型
                DataTable showTable = new DataTable(ShowTableName);
                //用于保存隐藏的列信息，包括粘贴列列名，类型
                DataTable hideTable = new DataTable(HideTableName);

                //初始化表的列
                for (int i = 0; i < selectColumns; i++)
                {
                    // Column names and types come from the first selectColumns cells, so those
                    // cells must cover one row. Types are read from the bound table, so the view's
                    // DataSource must be a DataView.
                    string colName = cells[i].Column.FieldName;
                    Type colType = ((DataView)view.DataSource).Table.Columns[colName].DataType;
                    showTable.Columns.Add(colName, colType);

                    // Each F7-linked hidden column of a copied column gets its own column in
                    // hideTable, typed from the bound table.
                    arr = GetF7RefColumns(colName);
                    if (arr != null && arr.Count > 0)
                    {
                        for (int j = 0; j < arr.Count; j++)
                        {
                            hideTable.Columns.Add(arr[j].ToString(), ((DataView)view.DataSource).Table.Columns[arr[j].ToString()].DataType);

                        }
                    }
                }
                //初始化表的行
                for (int i = 0; i < selectRow; i++)
                {
                    // One table row is created per selected grid row. hideTable gets matching rows
                    // only when an F7 mapping exists, which is also the only case in which it has
                    // columns.
                    DataRow dr = showTable.NewRow();
                    showTable.Rows.Add(dr);
                    if (f7Columns != null && f7Columns.Count > 0)
                    {
                        DataRow hiderow = hideTable.NewRow();
                        hideTable.Rows.Add(hiderow);
                    }
                }

                //将选中的数据存储到列表中
                string colFieldName = null;
                DataRow drscr = null;
                int k = 0;
                // Cells are written row by row: k is the clipboard row and advances after every
                // selectColumns cells.
                for (int i = 0; i < cells.Length; i++)
                {
                    colFieldName = cells[i].Column.FieldName;
                    drscr = view.GetDataRow(cells[i].RowHandle);
                    // Cells with no field name, or whose field the row's table lacks, leave that
                    // value empty in showTable.
                    if (colFieldName != string.Empty && drscr.Table.Columns.Contains(colFieldName))
                    {
                        showTable.Rows[k][colFieldName] = drscr[colFieldName];
                    }
                    arr = GetF7RefColumns(colFieldName);
                    if (arr != null && arr.Count > 0)
                    {
                        for (int j = 0; j < arr.Count; j++)
                        {
                            // Hidden values go into the same clipboard row k as the visible value,
                            // so paste can take them from the matching row.
                            hideTable.Rows[k][(arr[j].ToString())] = drscr[(arr[j].ToString())];
                        }
                    }

                    // With selectColumns = 2, cells 0 and 1 fill row 0; then (1 + 1) % 2 == 0
                    // moves k to 1 for cells 2 and 3.
                    if ((i + 1) % (selectColumns) == 0)
                    {
                        k++;
                    }
                }

                //将要复制的数据放到DataSet中
                DataSet ds = new DataSet(DSName);
                ds.Tables.Add(showTable);
                ds.Tables.Add(hideTable);

                //保存临时数据到剪贴板
                DataObject o = new DataObject(this.format.Name, ds);
                try
                {
                    // Passing false for copy keeps the data only while this process runs; the call
                    // retries 2 times, 300 ms apart, before throwing ExternalException.
                    Clipboard.SetDataObject(o, false, 2, 300);
                }
                catch (ExternalException)
                {
                    // A clipboard held by another program is reported to the user instead of
                    // ending the key press with an exception.
                    DialogFactory.ShowMessage(ResManager.LoadKDString("剪贴板被其它程序占用，无法完成复制。", "005034052341", Common.Resource.SubSystemType.STANDARD));

                }
            }
        }

        /// <summary>
        /// 获取F7控件所关联的Column
        /// </summary>
        /// <param name="f7NameColumn"></param>
        /// <returns></returns>
        private ArrayList GetF7RefColumns(string f7NameColumn)
        {
            // Linear search that returns F7RefColumns from the first entry whose F7SrcColumn
            // equals the name exactly. It returns null when there is no mapping or no match, and
            // callers test for null before iterating.
            if (f7Columns != null && f7Columns.Count > 0)
            {
                for (int i = 0; i < f7Columns.Count; i++)
                {
                    if (f7NameColumn == f7Columns[i].F7SrcColumn)
                    {
                        return f7Columns[i].F7RefColumns;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 粘贴内容
        /// </summary>
        /// <param name="view">gridcontrol.focusview</param>
        private void PasteCellsContent(GridView view)
        {
            // A null columnList means that no column is skipped.
            this.PasteCellsContent(view, null);
        }

        /// <summary>
        /// 粘贴内容
        /// </summary>
        /// <remarks>
        /// 选择的格子多于复制的内容时，按复制的行列循环填充
        /// </remarks>
        /// <param name="view">gridcontrol.focusview</param>
        private void PasteCellsContent(GridView view, List<DevExpress.XtraGrid.Columns.GridColumn> columnList)
        {
            bool isK3PlatFormPaste = true;
            ArrayList arr = null;
            //需要粘贴的文本内容
            IDataObject d = Clipboard.GetDataObject();

            // A DataSet stored under this class's format takes the structured path, which carries
            // F7 hidden values; anything else is read as plain text.
            if (d != null && d.GetData(this.format.Name) is DataSet)
            {
                isK3PlatFormPaste = true;
            }
            //其他数据格式(Excel文本)
            else
            {
                isK3PlatFormPaste = false;
            }

            GridCell[] cell = view.GetSelectedCells();

            // With nothing selected, the method returns before BeginUpdate, so no update block is
            // left open.
            if (cell.Length < 1)
            {
                return;
            }

            // BeginUpdate and BeginSort hold repainting and re-sorting while many rows change, so
            // the writes do not reorder rows mid-paste. Every return below, and the catch, close
            // both blocks with EndSort and EndUpdate.
            view.BeginUpdate();
            view.BeginSort();
            try
            {

            //获取选项卡格子的内容
            if (isK3PlatFormPaste)
            {
                // The data is read again here; a null result returns early, as an empty table
                // does.
                DataSet data = (DataSet)d.GetData(this.format.Name);

                if (data == null)
                {
                    view.EndSort();
                    view.EndUpdate();
                    return;
                }

                DataTable showTable = data.Tables[ShowTableName];
                DataTable hideTable = data.Tables[HideTableName];

                //粘贴没有内容
                if (showTable == null || showTable.Rows.Count == 0)
                {
                    view.EndSort();
                    view.EndUpdate();
                    return;
                }

                if (showTable != null && showTable.Rows.Count > 0)
                {
                    //如果是Excel中只有一行，一列的数据，或者复制和粘贴是一个单元的形式的时候选择粘贴的条件
                    if (showTable.Rows.Count == 1 && showTable.Columns.Count == 1)
                    {
                        // A single copied cell is written into every selected editable cell, so
                        // one value can fill a whole selection.
                        foreach (GridCell selectCell in cell)
                        {
                            if (IsCellAllowEdit(view, selectCell))
                            {
                                DataRow dr = view.GetDataRow(selectCell.RowHandle);
                                // In this method sourceColName is the grid column being written,
                                // and targetColName is the column the value was copied from.
                                string sourceColName = selectCell.Column.FieldName;
                                Type sourceColType = dr.Table.Columns[sourceColName].DataType;

                                string targetColName = showTable.Columns[0].ColumnName;
                                Type targetColType = showTable.Columns[0].DataType;
                                string dataStr = showTable.Rows[0][0].ToString();

                                // GridValueConvert.ConvertValue decides whether the text suits the
                                // grid column's type; when it returns false, the cell is left
                                // unchanged.
                                if (GridValueConvert.ConvertValue(sourceColType, dataStr))
                                {
                                    // Guid values, and F7 columns on either side, are pasted only
                                    // into the same field they were copied from, together with the
                                    // hidden values in hideTable row 0; in every other case
                                    // nothing is written to the cell.
                                    ArrayList sourcearr = GetF7RefColumns(sourceColName);
                                    ArrayList targetarr = GetF7RefColumns(targetColName);
                                    //F7或者复制Guid类型
                                    if (targetColType == typeof(Guid) || sourcearr != null || targetarr != null)
                                    {
                                        if (sourceColName == targetColName)
                                        {
                                            dr[sourceColName] = dataStr;
                                            //F7关联的隐藏列复制
                                            if (sourcearr != null)
                                            {
                                                for (int ii = 0; ii < sourcearr.Count; ii++)
                                                {
                                                    dr[(sourcearr[ii].ToString())] = hideTable.Rows[0][(sourcearr[ii].ToString())];
                                                }
                                            }

                                        }
                                    }
                                    else if (targetColType != typeof(DateTime))
                                    {
                                        // Numeric-masked text editors with a mask other than n0
                                        // get their value through GetNumberValue, and a DBNull
                                        // result leaves the cell unchanged. Other editors receive
                                        // the text as it is.
                                        if (selectCell.Column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)
                                        {
                                            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)selectCell.Column.ColumnEdit;
                                            if (editor.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
                                            {
                                                string sEditMask = editor.Mask.EditMask;
                                                // n0 is compared case-insensitively, so N0 also
                                                // stores the raw text.
                                                if (sEditMask.ToLower() != "n0")
                                                {
                                                    object numberValue = this.GetNumberValue(dataStr, sEditMask);
                                                    if (numberValue != DBNull.Value)
                                                        dr[sourceColName] = numberValue;
                                                }
                                                else
                                                    dr[sourceColName] = dataStr;
                                            }
                                            else
                                                dr[sourceColName] = dataStr;
                                        }
                                        else
                                            dr[sourceColName] = dataStr;
                                    }
                                    else
                                    {
                                        // A copied DateTime is parsed again from its text and
                                        // stored as a short date string in the current culture.
                                        dr[sourceColName] = DateTime.Parse(dataStr).ToString("d");
                                    }
                                }
                            }
                        }

                    }
                    else //一个区域选择的形式
                    {
                        // An area paste needs a selection without gaps, so that the selected cells
                        // can be indexed as rows × columns.
                        if (!IsConsecutiveCells(view))
                        {
                            DialogFactory.ShowMessage(ResManager.LoadKDString("不能对多重选区使用此命令！", "005034010984", Common.Resource.SubSystemType.STANDARD));
                            view.EndSort();
                            view.EndUpdate();
                            return;
                        }

                        //需要粘贴的行数
                        int gridRow = view.GetSelectedRows().Length;
                        //需要粘贴的单元格数
                        int gridCol = view.GetSelectedCells().Length;

                        //将总数/行数得到列数

                        int gridCols = gridCol / gridRow;

                        int startRowIndex = view.GetSelectedCells()[0].RowHandle;
                        int startColIndex = view.GetSelectedCells()[0].Column.ColumnHandle;



                        // countRow and countCol give the clipboard's size; grid positions beyond
                        // it wrap around through the modulo below.
                        int countRow = showTable.Rows.Count;
                        int countCol = showTable.Columns.Count;

                        //如果粘贴行数大于复制的行数，则将剪贴板上过来的行按最大复制列数填充到格子中，如果大于复制的列
                        //则在选中的行之间按最大的复制行数填充格子
                        List<DataRow> drs = new List<DataRow>();
                        // Target rows are taken as consecutive row handles starting at the first
                        // selected cell's row, one for each selected row.
                        for (int ix = 0; ix < gridRow; ix++)
                        {
                            drs.Add(view.GetDataRow(ix + cell[0].RowHandle));
                        }

                        // Grid cell (ix, j) receives clipboard cell (ix % countRow, j % countCol).
                        // A 2 × 1 copy pasted over 4 × 3 cells puts copied row 1 into grid rows 1
                        // and 3, and copied column 0 into all three columns.
                        for (int ix = 0; ix < gridRow; ix++)
                        {

                            DataRow dr = drs[ix];
                            for (int j = 0; j < gridCols; j++)
                            {
                                // Each cell has its own try with an empty catch, so a value that
                                // fails to convert or assign skips only that cell.
                                try
                                {
                                    // Selected cell ix * gridCols + j is read row by row, the same
                                    // order copy used.
                                    if (IsCellAllowEdit(view, view.GetSelectedCells()[ix * gridCols + j]))
                                    {
                                        object cellValue = showTable.Rows[ix % countRow][j % countCol];
                                        if (cellValue != null)
                                        {
                                            DevExpress.XtraGrid.Columns.GridColumn col = view.GetSelectedCells()[ix * gridCols + j].Column;
                                            string sourceColName = view.GetSelectedCells()[ix * gridCols + j].Column.FieldName;
                                            Type sourceColType = dr.Table.Columns[sourceColName].DataType;
                                            
                                            // Columns in columnList are skipped; continue moves on
                                            // to the next column of the same row.
                                            if (columnList != null && columnList.Contains(col))
                                            {
                                                continue;
                                            }
                                            string targetColName = showTable.Columns[j % countCol].ColumnName;
                                            Type targetColType = showTable.Columns[j % countCol].DataType;

                                            if (GridValueConvert.ConvertValue(sourceColType, cellValue.ToString()))
                                            {
                                                ArrayList sourcearr = GetF7RefColumns(sourceColName);
                                                ArrayList targetarr = GetF7RefColumns(targetColName);
                                                // Unlike the single-cell case, only the F7 lookup
                                                // picks this branch. A value goes into an F7 column
                                                // only when it was copied from the same field, and
                                                // its hidden values come from hideTable row ix %
                                                // hideTable.Rows.Count.
                                                if (sourcearr != null || targetarr != null)
                                                {
                                                    if (sourceColName == showTable.Columns[j % countCol].ColumnName)
                                                    {
                                                        dr[sourceColName] = cellValue.ToString();
                                                        if (sourcearr != null)
                                                        {
                                                            for (int jj = 0; jj < sourcearr.Count; jj++)
                                                            {
                                                                dr[(sourcearr[jj].ToString())] = hideTable.Rows[ix % hideTable.Rows.Count][(sourcearr[jj].ToString())];
                                                            }
                                                        }

                                                    }
                                                }
                                                //时间的处理
                                                else if (targetColType != typeof(DateTime))
                                                {
                                                    // The editor is found through view.Columns by field
                                                    // name, not through the selected cell.
                                                    DevExpress.XtraGrid.Columns.GridColumn targetColumn = view.Columns[sourceColName];
                                                    if (targetColumn.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)
                                                    {
                                                        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)targetColumn.ColumnEdit;
                                                        if (editor.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
                                                        {
                                                            string sEditMask = editor.Mask.EditMask;
                                                            if (sEditMask.ToLower() != "n0")
                                                            {
                                                                object numberValue = this.GetNumberValue(cellValue.ToString(), sEditMask);
                                                                if (numberValue != DBNull.Value)
                                                                    dr[sourceColName] = numberValue;
                                                            }
                                                            else
                                                                dr[sourceColName] = cellValue.ToString();
                                                        }
                                                        else
                                                            dr[sourceColName] = cellValue.ToString();
                                                    }
                                                    else
                                                        dr[sourceColName] = cellValue.ToString();
                                                }
                                                else
                                                {
                                                    // The clipboard value is cast to DateTime; a value
                                                    // of another type throws, and the per-cell catch
                                                    // skips the cell.
                                                    dr[sourceColName] = ((DateTime)cellValue).ToString("d");
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            //从Excel中过来的数据
            else
            {

                // colspr holds the line separator and rowspr the tab character, the layout used
                // for copied ranges in tab-separated text.
                String colspr = System.Environment.NewLine;

                char rowspr = (char)(9);

                //由于Excel复制过来的数据值是一行，只有一列，而非一个区域，所以需要先进行分离，还原成原始的区域格式后，才可以和存储在Clipboard
                //中的数据格式相近似
                String pasteStr = Clipboard.GetText();

                // Empty clipboard text ends the paste without changes.
                if (pasteStr.Length == 0)
                {
                    view.EndSort();
                    view.EndUpdate();
                    return;
                }

                // Trailing carriage-return and line-feed characters are trimmed, so a final
                // newline does not add an empty row.
                pasteStr = pasteStr.TrimEnd(colspr.ToCharArray());

                // For "a\tb\r\nc\r\n" this gives the lines "a\tb" and "c". The table then gets two
                // columns, matching the widest line, and the second row leaves col1 empty.
                String[] lines = System.Text.RegularExpressions.Regex.Split(pasteStr, colspr);
                int maxColumnCount = 0;

                //将数据分解到一个table 中
                foreach (String line in lines)
                {
                    int colCount = line.Split(rowspr).Length;
                    if (colCount > maxColumnCount)
                    {
                        maxColumnCount = colCount;
                    }
                }


                // Every column is a string column named col0, col1 and so on, so text is converted
                // only when it is written to the grid.
                DataTable dataTable = new DataTable();

                DataRow dr = null;

                for (int i = 0; i < maxColumnCount; i++)
                {
                    dataTable.Columns.Add("col" + i.ToString(), typeof(String));
                }
                foreach (String line in lines)
                {
                    // The tab is not a regex metacharacter, so Regex.Split here splits on each tab
                    // literally.
                    String[] cells = System.Text.RegularExpressions.Regex.Split(line, rowspr.ToString());
                    dr = dataTable.NewRow();
                    for (int i = 0; i < cells.Length; i++)
                    {
                        dr[i] = cells[i];
                    }
                    dataTable.Rows.Add(dr);
                }

                //接下来的粘贴的问题就可以看成是和K3找那个复制过来数据格式相仿的问题了

                //粘贴没有内容
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    //如果是Excel中只有一行，一列的数据，或者复制和粘贴是一个单元的形式的时候选择粘贴的条件
                    if (dataTable.Rows.Count == 1 && dataTable.Columns.Count == 1)
                    {
                        foreach (GridCell selectCell in cell)
                        {
                            if (IsCellAllowEdit(view, selectCell))
                            {
                                DataRow drs = view.GetDataRow(selectCell.RowHandle);
                                string sourceColName = selectCell.Column.FieldName;
                                Type sourceColType = drs.Table.Columns[sourceColName].DataType;
                                // Text carries no hidden F7 values, so F7 columns are never
                                // written from it; other columns also need ConvertValue to accept
                                // the text.
                                arr = GetF7RefColumns(sourceColName);
                                if (arr == null && GridValueConvert.ConvertValue(sourceColType, dataTable.Rows[0][0].ToString()))
                                {
                                    if (selectCell.Column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)
                                    {
                                        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)selectCell.Column.ColumnEdit;
                                        if (editor.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
                                        {
                                            // Unlike GetNumberValue, decimal.Parse here sets no
                                            // integer-digit limit. Text it cannot parse throws out
                                            // of the method's outer catch, which closes the update
                                            // and sort blocks and rethrows.
                                            string sEditMask = editor.Mask.EditMask;
                                            if (sEditMask.ToLower() != "n0")
                                                drs[sourceColName] = decimal.Parse(dataTable.Rows[0][0].ToString()).ToString(sEditMask);
                                            else
                                                drs[sourceColName] = dataTable.Rows[0][0];
                                        }
                                        else
                                            drs[sourceColName] = dataTable.Rows[0][0];
                                    }
                                    else
                                        drs[sourceColName] = dataTable.Rows[0][0];
                                }
                            }
                        }
                    }
                    else //一个区域选择的形式
                    {
                        if (!IsConsecutiveCells(view))
                        {
                            DialogFactory.ShowMessage(ResManager.LoadKDString("不能对多重选区使用此命令！", "005034010984", Common.Resource.SubSystemType.STANDARD));
                            view.EndSort();
                            view.EndUpdate();
                            return;
                        }

                        //需要粘贴的行数
                        int gridRow = view.GetSelectedRows().Length;
                        //需要粘贴的单元格数
                        int gridCol = view.GetSelectedCells().Length;

                        //将总数/行数得到列数
                        int gridCols = gridCol / gridRow;

                        int startRowIndex = view.GetSelectedCells()[0].RowHandle;
                        int startColIndex = view.GetSelectedCells()[0].Column.ColumnHandle;

                        // The same wrap-around tiling as the DataSet path, using the text table's
                        // size.
                        int countRow = dataTable.Rows.Count;
                        int countCol = dataTable.Columns.Count;

                        //如果粘贴行数大于复制的行数，则将剪贴板上过来的行按最大复制列数填充到格子中，如果大于复制的列
                        //则在选中的行之间按最大的复制行数填充格子
                        List<DataRow> drs = new List<DataRow>();

                        // Target rows are again consecutive row handles from the first selected
                        // cell's row.
                        for (int ix = 0; ix < gridRow; ix++)
                        {
                            drs.Add(view.GetDataRow(ix + cell[0].RowHandle));
                            
                        }

                        for (int ix = 0; ix < gridRow; ix++)
                        {
                            DataRow drp = drs[ix];
                            for (int j = 0; j < gridCols; j++)
                            {
                                // A failure in this cell is swallowed, so the rest of the area is
                                // still pasted.
                                try
                                {
                                    if (IsCellAllowEdit(view, view.GetSelectedCells()[ix * gridCols + j]))
                                    {
                                        object cellValue = dataTable.Rows[ix % countRow][j % countCol];
                                        if (cellValue != null)
                                        {
                                            string sourceColName = view.GetSelectedCells()[ix * gridCols + j].Column.FieldName;
                                            Type sourceColType = drp.Table.Columns[sourceColName].DataType;

                                            // F7 columns are skipped here, as in the single-cell
                                            // text case.
                                            arr = GetF7RefColumns(sourceColName);

                                            if (arr == null && GridValueConvert.ConvertValue(sourceColType, cellValue.ToString()))
                                            {
                                                DevExpress.XtraGrid.Columns.GridColumn targetColumn = view.Columns[sourceColName];

                                                if (targetColumn.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)
                                                {
                                                    DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)targetColumn.ColumnEdit;
                                                    if (editor.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
                                                    {
                                                        // Here a decimal.Parse failure is caught by the
                                                        // per-cell catch, so only this cell is skipped.
                                                        string sEditMask = editor.Mask.EditMask;
                                                        if (sEditMask.ToLower() != "n0")
                                                            drp[sourceColName] = decimal.Parse(cellValue.ToString()).ToString(sEditMask);
                                                        else
                                                            drp[sourceColName] = cellValue;
                                                    }
                                                    else
                                                        drp[sourceColName] = cellValue;
                                                }
                                                else
                                                    drp[sourceColName] = cellValue;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            }
            catch
            {
                // The blocks are ended before rethrowing, so the view is not left with repainting
                // and sorting held.
                view.EndSort();
                view.EndUpdate();
                throw;
            }

            view.EndSort();
            view.EndUpdate();
            // AfterPaste fires only here, after both blocks are closed; early returns and
            // exceptions skip it.
            if (AfterPaste != null)
            {
                AfterPaste(view);
            }
        }

        /// <summary>
        /// Returns the value formatted with the mask, or DBNull when the text does not parse or the
        /// integer digits exceed the digits before the mask's '.'. A standard mask such as "n2",
        /// which starts with a letter, sets no integer-digit limit.
        /// </summary>
        private object GetNumberValue(string numberText, string editMask)
        {
            decimal i;
            if (decimal.TryParse(numberText, out i))
            {
                // For mask "###.00" and text "1234.25", wholeText is "1234" and len is 3; since 4
                // > 3, DBNull is returned. For "-12.25", wholeText is "-12", and 3 - 1 = 2 digits
                // fit within 3, so "-12.25" is returned.
                string wholeText = i.ToString("#");
                int len = (editMask.Length > 0 && char.IsLetter(editMask[0])) ? int.MaxValue : editMask.Split('.')[0].Length;
                // For negative values the minus sign is not counted. Zero formats as an empty
                // whole part and always passes.
                if (i >= 0 && wholeText.Length > len || i < 0 && (wholeText.Length - 1) > len)
                    return DBNull.Value;
                else
                    return i.ToString(editMask);
            }
            else
                return DBNull.Value;
        }


        /// <summary>
        /// The handler is attached to the strip's Click event rather than to each item, so
        /// menuStrip_Click works out the chosen item from its Selected state.
        /// </summary>
        private void InitMenuStrip()
        {
            //here to add a contextMenu;

            this.menuStrip = new ContextMenuStrip();
            ToolStripMenuItem copyMenuItem = new ToolStripMenuItem();
            // Item names are matched upper-cased in menuStrip_Click, so they must read copy and
            // paste in any letter case.
            copyMenuItem.Name = "copy";
            copyMenuItem.Text = ResManager.LoadKDString("复制", "005034010995", Common.Resource.SubSystemType.STANDARD);
            this.menuStrip.Items.Add(copyMenuItem);
            ToolStripMenuItem pasteMenuItem = new ToolStripMenuItem();
            pasteMenuItem.Name = "paste";
            pasteMenuItem.Text = ResManager.LoadKDString("粘贴", "005034010996", Common.Resource.SubSystemType.STANDARD);
            this.menuStrip.Items.Add(pasteMenuItem);
            this.menuStrip.Click += new EventHandler(menuStrip_Click);
        }


        private void menuStrip_Click(object sender, EventArgs e)
        {
            // Acts only when the strip was opened over a GridControl, and then on that grid's
            // focused view.
            ContextMenuStrip strip = sender as ContextMenuStrip;

            if (strip.SourceControl is GridControl)
            {
                GridControl grid = (GridControl)strip.SourceControl;

                // The first item in the Selected state is run and the loop stops. Each item is a
                // ToolStripMenuItem, as built by InitMenuStrip.
                foreach (ToolStripMenuItem item in strip.Items)
                {
                    //被选中的情况下
                    if (item.Selected == true)
                    {
                        switch (item.Name.ToUpper())
                        {
                            case "COPY":
                                this.CopyCellsContent((GridView)grid.FocusedView);
                                break;
                            case "PASTE":
                                // Menu paste passes no column list, so no column is skipped.
                                this.PasteCellsContent((GridView)grid.FocusedView);
                                break;
                        }
                        break;
                    }
                }

            }
        }


    }
}
