/*
 * Copies a rectangular block of selected cells from a DevExpress grid to the clipboard as
 * tab-separated text on Ctrl+C, and pastes such text back into the selected cells on Ctrl+V.
 * OnKeyPress is meant to be wired to a grid control's KeyPress event and always works on that
 * control's focused view. Both branches first find the selection's bounding box from visible
 * column indexes and row handles. They refuse the selection when the box holds more cells than
 * were selected, so only one filled rectangle is handled. Paste stages the clipboard in a string
 * DataTable, tiles it over the selection, and writes only values that GridValueConvert accepts for
 * the target column's data type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.Controls;
using Kingdee.K3.FIN.Core;
using Kingdee.K3.FIN.Proxy.Assistant;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.Text.RegularExpressions;
using Kingdee.K3.Core.MFG;


namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// Holds only the static key handler and keeps no state between key presses.
    /// </summary>
    public class CopyGrid
    {
        /// <summary>
        /// sender must be a GridControl whose FocusedView is a GridView, or the cast and member
        /// access below throw. Key chars 3 and 22 are the control characters Windows sends for
        /// Ctrl+C and Ctrl+V; any other key falls through with nothing done and e.Handled left
        /// unchanged.
        /// </summary>
        public static void OnKeyPress(object sender, KeyPressEventArgs e)
        {

            GridControl gridControl = sender as GridControl;
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.FocusedView;

            #region 复制
            if (e.KeyChar == 3) //ctrl+c
            {
                // 取选择信息
                DevExpress.XtraGrid.Views.Base.GridCell[] cells = gridView.GetSelectedCells();
                if (cells.Length > 0)
                {
                    // Builds the bounding box of the selection, with columns measured by
                    // VisibleIndex and rows by row handle. maxColIndex starts at 0, while the
                    // other three bounds start from the first selected cell.
                    int maxColIndex = 0;
                    int minColIndex = cells[0].Column.VisibleIndex;
                    int minRowHandle = cells[0].RowHandle;
                    int maxRowHandle = cells[0].RowHandle;
                    foreach (DevExpress.XtraGrid.Views.Base.GridCell cell in cells)
                    {
                        if (cell.Column.VisibleIndex > maxColIndex)
                            maxColIndex = cell.Column.VisibleIndex;
                        if (cell.Column.VisibleIndex < minColIndex)
                            minColIndex = cell.Column.VisibleIndex;
                        if (cell.RowHandle > maxRowHandle)
                            maxRowHandle = cell.RowHandle;
                        if (cell.RowHandle < minRowHandle)
                            minRowHandle = cell.RowHandle;
                    }
                    //不能对多重选区使用此命令


                    if (((maxRowHandle - minRowHandle + 1) * ((maxColIndex - minColIndex + 1)) > cells.Length))
                    {
                        // A box larger than the selected cell count means the selection is not one
                        // filled rectangle. For example, rows 0–1 by columns 1–3 span 2 × 3 = 6
                        // cells, so a selection of only 5 cells is refused here and nothing is
                        // copied.
                        DialogFactory.ShowMessage(ResManager.LoadKDString("不能对多重选区使用此命令！", "005034010984", SubSystemType.HR));
                        return;
                    }

                    //获取选中的单元格行、列数
                    int row = gridView.GetSelectedRows().Length;
                    // The cell count divided by the selected row count gives cells per row: 6
                    // cells over 2 rows gives colCount 3. The staging table gets that many string
                    // columns and one empty row for each selected row.
                    int column = gridView.GetSelectedCells().Length;
                    int colCount = column / row;


                    //新建数据表
                    DataTable dt = new DataTable();

                    //添加列
                    for (int i = 0; i < colCount; i++)
                    {
                        dt.Columns.Add("col" + i.ToString(), System.Type.GetType("System.String"));
                    }

                    //添加行
                    for (int i = 0; i < row; i++)
                    {
                        DataRow newRow = dt.NewRow();
                        dt.Rows.Add(newRow);
                    }

                    //将选中单元格的值写入表中
                    string field = null;
                    // addr is the staging row being filled. The loop assumes GetSelectedCells
                    // lists cells row by row, left to right. With colCount 3, cells 0–2 fill row
                    // 0, and addr moves on after cell 2 because (2 + 1) % 3 == 0; cells 3–5 then
                    // fill row 1.
                    int addr = 0;
                    DataRow dataRow = null;

                    for (int i = 0; i < cells.Length; i++)
                    {
                        // A cell is copied as an empty string when it has no field name, when its
                        // field is missing from the bound row's table, or when its value is null.
                        string strTmp = "";
                        field = cells[i].Column.FieldName;
                        // The grid must be bound to DataTable rows so that GetDataRow returns a
                        // row whose Table can be checked for the field.
                        dataRow = gridView.GetDataRow(cells[i].RowHandle);
                        if (field != "")
                        {
                            if (dataRow.Table.Columns.Contains(field))
                            {
                                if (dataRow[field] != null)
                                {
                                    strTmp = dataRow[field].ToString();
                                }
                            }
                        }

                        if ((i + 1) % colCount == 0)
                        {
                            dt.Rows[addr++][i % colCount] = strTmp;
                        }
                        else
                        {
                            dt.Rows[addr][i % colCount] = strTmp;
                        }
                    }

                    //将表内容复制到剪贴板
                    StringBuilder sb = new StringBuilder();
                    // The text is written with a tab between columns and CRLF after every row,
                    // including the last. This is the layout the paste branch splits on.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        for (int m = 0; m < dt.Columns.Count; m++)
                        {
                            if (m == dt.Columns.Count - 1)
                                sb.Append(dt.Rows[j][m].ToString());
                            else
                                sb.Append(dt.Rows[j][m].ToString() + "\t");
                        }
                        sb.Append("\r\n");
                    }
                    Clipboard.SetText(sb.ToString());
                }

            }
            #endregion

            #region 粘贴

            else if (e.KeyChar == 22)  // ctrl+v
            {
                DataTable dataTable = null;
                // 分解列
                string[] rows = Regex.Split(Clipboard.GetText(), "\r\n");
                // Text copied by the branch above ends with CRLF, which leaves an empty last entry
                // after the split. That entry is dropped so it is not pasted as a blank row. A
                // lone empty entry, as from an empty clipboard, is kept.
                if (rows.Length > 1 && rows[rows.Length - 1] == "")
                    Array.Resize(ref rows, rows.Length - 1);
                if (rows.Length == 0)
                    return;
                // 取选择信息
                DevExpress.XtraGrid.Views.Base.GridCell[] cells = gridView.GetSelectedCells();
                if (cells.Length == 0)
                    return;
                // Suspends repainting and sorting while values are written, so the grid does not
                // re-sort or redraw for each changed cell. Each early return below closes them
                // again with EndSort and then EndUpdate.
                gridView.BeginUpdate();
                gridView.BeginSort();
                //如果单元格能否全部粘贴
                bool CanUpdate = true;

                int maxColIndex = 0;
                int minColIndex = cells[0].Column.VisibleIndex;
                int minRowHandle = cells[0].RowHandle;
                int maxRowHandle = cells[0].RowHandle;
                foreach (DevExpress.XtraGrid.Views.Base.GridCell cell in cells)
                {
                    // The scan stops at the first read-only or non-editable column, and the whole
                    // paste is then refused, so no cell changes.
                    if ((cell.Column.ReadOnly) || (!(cell.Column.OptionsColumn.AllowEdit)))
                    {
                        CanUpdate = false;
                        break;
                    }
                    if (cell.Column.VisibleIndex > maxColIndex)
                        maxColIndex = cell.Column.VisibleIndex;
                    if (cell.Column.VisibleIndex < minColIndex)
                        minColIndex = cell.Column.VisibleIndex;
                    if (cell.RowHandle > maxRowHandle)
                        maxRowHandle = cell.RowHandle;
                    if (cell.RowHandle < minRowHandle)
                        minRowHandle = cell.RowHandle;
                }

                if (!CanUpdate)
                {
                    DialogFactory.ShowMessage(ResManager.LoadKDString("选择的单元格有存在不允许编辑的！", "005034010988", SubSystemType.HR));
                    gridView.EndSort();
                    gridView.EndUpdate();
                    return;
                }

                //不能对多重选区使用此命令
                if (((maxRowHandle - minRowHandle + 1) * (maxColIndex - minColIndex + 1) > cells.Length))
                {
                    // Applies the same single-rectangle rule as the copy branch.
                    DialogFactory.ShowMessage(ResManager.LoadKDString("不能对多重选区使用此命令！", "005034010984", SubSystemType.HR));
                    gridView.EndSort();
                    gridView.EndUpdate();
                    return;
                }

                int row, column;

                // The staging table is as wide as the widest clipboard line. Shorter lines leave
                // their trailing cells as DBNull.Value.
                int maxcolumn = 0;
                foreach (string tmp in rows)
                {
                    int length = tmp.Split('\t').Length;
                    if (length > maxcolumn)
                        maxcolumn = length;
                }

                //新建数据表
                dataTable = new DataTable();
                DataRow drvalue = null;
                for (int i = 0; i < maxcolumn; i++)
                {
                    dataTable.Columns.Add("col" + i.ToString(), System.Type.GetType("System.String"));
                }

                foreach (string rowstr in rows)
                {

                    string[] cols = Regex.Split(rowstr, "\t");
                    drvalue = dataTable.NewRow();
                    for (int n = 0; n < cols.Length; n++)
                    {
                        drvalue[n] = cols[n];
                    }
                    dataTable.Rows.Add(drvalue);
                }


                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    //获取选择行数
                    int RowCount = gridView.GetSelectedRows().Length;
                    //获取选择的列数
                    int ColumnCount = gridView.GetSelectedCells().Length;
                    // everyRowCount is the number of target cells per selected row, worked out the
                    // same way as colCount in the copy branch.
                    int everyRowCount = ColumnCount / RowCount;

                    // The paste starts at the first selected cell's row handle. Target rows are
                    // taken as consecutive handles from there, one for each selected row.
                    int DestRowCount = gridView.GetSelectedCells()[0].RowHandle;
                    int DestColIndex = gridView.GetSelectedCells()[0].Column.ColumnHandle;
                    int SourceRowCount = dataTable.Rows.Count;
                    int SourceColCount = dataTable.Columns.Count;

                    IList<DataRow> dataRowList = new List<DataRow>();

                    //记录被粘贴的行
                    for (row = 0; row < RowCount; row++)
                    {
                        dataRowList.Add(gridView.GetDataRow(row + DestRowCount));
                    }

                    for (row = 0; row < RowCount; row++)
                    {
                        DataRow baseRow = dataRowList[row];

                        for (column = 0; column < everyRowCount; column++)
                        {
                            // An exception for a single cell, such as a field missing from the
                            // row's table or an assignment the DataRow rejects, is swallowed, and
                            // the paste goes on with the next cell.
                            try
                            {
                                // Wrapping the indexes tiles the clipboard block across the
                                // selection. A 1×1 clipboard fills every selected cell; pasting 2
                                // source columns into 3 target columns gives target column 2 the
                                // value from source column 0 again.
                                object value = dataTable.Rows[row % SourceRowCount][column % SourceColCount];
                                // DBNull.Value from a short clipboard line is not null, and its
                                // text is empty. It therefore fails the numeric, date and similar
                                // checks and is skipped. For a column type that ConvertValue does
                                // not list, such as string, it passes and is written.
                                if (value != null)
                                {
                                    // The target field is taken from the selected cells in the
                                    // same row-by-row order that the copy branch relies on.
                                    string key = gridView.GetSelectedCells()[row * everyRowCount + column].Column.FieldName;
                                    Type dataType = baseRow.Table.Columns[key].DataType;
                                    // ConvertValue only tests whether the text parses for the
                                    // column type. The untyped value is then assigned, and the
                                    // DataRow converts it to the column type.
                                    if (GridValueConvert.ConvertValue(dataType, value.ToString()))
                                    {
                                        baseRow[key] = value;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                    }

                    gridView.EndSort();
                    gridView.EndUpdate();

                    // Marks the Ctrl+V key press as handled, so the grid does not process the
                    // character further.
                    e.Handled = true;
                }
            }
            #endregion
        }
    }
}
