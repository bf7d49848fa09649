/*
 * Static helpers that set up and drive DevExpress lookup editors, grid views, a vertical grid and
 * toolbars. The lookup helpers replace a popup grid's columns with one visible display column and
 * one hidden value column, then bind the data source and key members. The grid helpers move focus
 * or rows, spread spare width across columns, and map DataRows back to row handles. Column copy
 * and paste work as a pair: CopyColumnData or GetMultiLineStringDataFromSysClipBoard build
 * handle/value pairs, and the paste methods use those keys to place or cycle values while skipping
 * rows by their FStatus value. The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Windows.Forms;
using System.Drawing;

using System.Text.RegularExpressions;

using Kingdee.K3.Controls.CommonCtrls;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraEditors.Repository;

using Kingdee.K3.HR.Common;

using DevExpress.XtraEditors.DXErrorProvider;
using Kingdee.K3.HR.HRControl;
using DevExpress.XtraBars;
using DevExpress.XtraVerticalGrid.Rows;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.ExceptionHandle;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 控件的一些通用方法
    /// </summary>
    public class ControlSetting
    {
        /// <summary>
        /// 设置GridViewLookUpEdit控件外观
        /// </summary>
        /// <param name="glookControl">GridViewLookUpEdit控件</param>
        /// <param name="table">下拉列表数据源</param>
        /// <param name="nameField">显示字段</param>
        /// <param name="valueField">值字段</param>
        public static void SettingSimpleLookUpAttribute(GridLookUpEdit glookControl, DataTable table, string nameField, string valueField)
        {
            // Writes into the editor's own popup view, so the column set and view options built
            // here replace whatever was designed for that view.
            GridView view = glookControl.Properties.View;            

            // Only two columns are built: the display column at visible index 0 and the value
            // column kept hidden. ValueMember can still resolve the value from the bound table
            // while the popup shows one text column.
            GridColumn valueColumn = new GridColumn();
            valueColumn.Visible = false;

            GridColumn nameColumn = new GridColumn();
            nameColumn.Visible = true;
            nameColumn.VisibleIndex = 0;
            nameColumn.FieldName = nameField;

            valueColumn.FieldName = valueField;

            //清空定义
            view.Columns.Clear();
            // Columns are added after the clear, so calling this twice still leaves exactly these
            // two columns.
            view.Columns.Add(nameColumn);
            view.Columns.Add(valueColumn);

            // DataSource is set before DisplayMember and ValueMember. The member names must be
            // columns of the table, or the editor cannot resolve the text for a value.
            glookControl.Properties.DataSource = table;
            glookControl.Properties.DisplayMember = nameField;
            glookControl.Properties.ValueMember = valueField;
            glookControl.Properties.ShowFooter = false;

            glookControl.Properties.NullText = "";
            // The width is read once, at call time. If the control is resized later, the popup
            // keeps the old width until this method runs again.
            glookControl.Properties.PopupFormWidth = glookControl.Width;    //屏蔽GridViewLookUpEdit控件弹出列表太宽的问题: 弹出列表设置成与控件同宽
            glookControl.Properties.ShowPopupShadow = false;
            view.OptionsView.RowAutoHeight = true;
            // Headers are hidden because the popup has only one visible column.
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = false;
        }

        /// <summary>
        /// 设置GridViewLookUpEdit控件外观
        /// </summary>
        /// <param name="glookControl">GridViewLookUpEdit控件</param>        
        public static void SetGridLookUpEditProperty(GridLookUpEdit glookControl)
        {
            // Unlike SettingSimpleLookUpAttribute, this keeps the view's existing columns and data
            // binding and changes only appearance and filtering.
            GridView view = glookControl.Properties.View;

            glookControl.Properties.ShowFooter = false;
            glookControl.Properties.NullText = "";
            glookControl.Properties.PopupFormWidth = glookControl.Width;    //屏蔽GridViewLookUpEdit控件弹出列表太宽的问题: 弹出列表设置成与控件同宽
            glookControl.Properties.ShowPopupShadow = false;
            view.OptionsView.RowAutoHeight = true;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = false;
            // Adds the auto-filter row above the data so users can type to narrow the popup list;
            // column headers stay at their default.
            view.OptionsView.ShowAutoFilterRow = true;
        }

        /// <summary>
        /// 设置简单GridViewLookUp控件属性为不显示边框、行指示器、不换行(要设置数据源，表格列，值列属性请用：GridViewLookUpEditHelper)
        /// </summary>
        /// <param name="glookControl"></param>
        /// <param name="table"></param>
        /// <param name="nameField"></param>
        /// <param name="valueField"></param>
        public static void SettingSimpleLookUpAttribute(RepositoryItemGridLookUpEdit glookControl, DataTable table, string nameField, string valueField)
        {
            // Repository-item version of the GridLookUpEdit overload with the same column setup.
            // It does not set PopupFormWidth, because a repository item has no single control
            // whose width it could copy.
            GridView view = glookControl.View;

            GridColumn valueColumn = new GridColumn();
            valueColumn.Visible = false;

            GridColumn nameColumn = new GridColumn();
            nameColumn.Visible = true;
            nameColumn.VisibleIndex = 0;
            nameColumn.FieldName = nameField;

            valueColumn.FieldName = valueField;

            //清空定义
            view.Columns.Clear();
            view.Columns.Add(nameColumn);
            view.Columns.Add(valueColumn);

            // Because the item is shared by every cell editor created from it, these bindings
            // apply to all grid cells that use this repository item.
            glookControl.DataSource = table;
            glookControl.DisplayMember = nameField;
            glookControl.ValueMember = valueField;
            glookControl.ShowFooter = false;

            glookControl.NullText = "";
            glookControl.ShowPopupShadow = false;
            view.OptionsView.RowAutoHeight = true;
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = false;
        }

        /// <summary>
        /// 设置LookUpCombobox控件属性
        /// </summary>
        /// <param name="lookControl"></param>
        /// <param name="tbSource"></param>
        /// <param name="displayMember"></param>
        /// <param name="valueMember"></param>
        public static void SettingLookUpEdit(LookUpEdit lookControl, object tbSource, string displayMember, string valueMember)
        {
            // Delegates to the repository-item overload, so both entry points configure the popup
            // the same way.
            SettingRepositoryItemLookUpEdit(lookControl.Properties, tbSource, displayMember, valueMember);
        }

        /// <summary>
        /// 设置LookUpCombobox控件属性
        /// </summary>
        /// <param name="lookControl"></param>
        /// <param name="tbSource"></param>
        /// <param name="displayMember"></param>
        /// <param name="valueMember"></param>
        public static void SettingRepositoryItemLookUpEdit(RepositoryItemLookUpEdit lookControl, object tbSource, string displayMember, string valueMember)
        {
            // AddRange appends to the existing column collection. Each call adds another
            // value/display pair instead of replacing earlier columns.
            LookUpColumnInfoCollection col = lookControl.Columns;
            // The value column is declared with width 20 and the visibility argument false, so it
            // is present for lookup but not shown. The display column uses the default settings
            // and is the only one the user sees.
            col.AddRange(new LookUpColumnInfo[] {
				new LookUpColumnInfo(valueMember, "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None),
				new LookUpColumnInfo(displayMember)});

            lookControl.DisplayMember = displayMember;
            lookControl.ShowFooter = false;
            lookControl.ShowHeader = false;
            lookControl.ShowLines = false;
            lookControl.ShowPopupShadow = false;
            lookControl.ValueMember = valueMember;

            //屏蔽LookUpEdit控件弹出列表太宽的问题: 弹出列表设置成与控件同宽
            if (lookControl.OwnerEdit != null)
            {
                // OwnerEdit is set only when this item belongs to a standalone LookUpEdit. For a
                // repository item used in a grid it is null, and the popup width stays at its
                // default.
                lookControl.PopupFormWidth = lookControl.OwnerEdit.Width;
            }

            // Binding happens last, after the members and columns are in place, so the editor
            // resolves display text against the final configuration.
            lookControl.DataSource = tbSource;
        }

        /// <summary>
        /// 获取当前Gridview选择的行(源于Gridcontrol.getselectedRow，行顺序有问题，所以予以替换)
        /// </summary>
        /// <param name="gridView"></param>
        /// <returns></returns>
        public static int[] GetSelectedRows(GridView gridView)
        {
            List<int> selectedRows = new List<int>();
            // The view's selection can include negative handles, such as group rows, which have no
            // data row behind them.
            foreach (int i in gridView.GetSelectedRows())
            {
                // Only non-negative handles are kept. A selection of group rows alone yields an
                // empty array, not null.
                if (i >= 0)
                {
                    selectedRows.Add(i);
                }
            }
            return selectedRows.ToArray();
        }

        /// <summary>
        /// 获取当前Gridview选择的行(源于Gridcontrol.GetSelectedDataRows，行顺序有问题，所以予以替换)
        /// </summary>
        /// <param name="gridView"></param>
        /// <returns></returns>
        public static List<DataRow> GetSelectedDataRows(GridView gridView)
        {
            // Same filtering as GetSelectedRows, but each kept handle is turned into its DataRow
            // through the view.
            List<DataRow> selectedRows = new List<DataRow>();
            foreach (int i in gridView.GetSelectedRows())
            {
                if (i >= 0)
                {
                    // The list follows the order that gridView.GetSelectedRows returns.
                    selectedRows.Add(gridView.GetDataRow(i));
                }
            }
            return selectedRows;
        }

        /// <summary>
        /// 移动GridControl行定位
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="direction"></param>
        public static void MoveGridControlCursor(GridControl grid, string direction)
        {
            // The cast assumes the main view is a ColumnView; other view types give null here.
            ColumnView view = grid.MainView as ColumnView;
            // Selection is cleared first so the move leaves only the newly focused row
            // highlighted, not the previous selection as well.
            view.ClearSelection();
            // Matching is case-insensitive through ToUpper. An unknown direction only clears the
            // selection and focuses the view, without moving.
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
                    // Moves to the last visible row, not the last data row, so rows hidden by
                    // collapsed groups are not targeted.
                    view.MoveLastVisible();
                    break;
                default:
                    break;
            }
            view.Focus();
        }

        /// <summary>
        /// 移动GridControl选择行
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="delta">选择增量（正值表示向下移动，负值表示向上移动）</param>
        public static void MoveGridControlRow(GridControl grid, int delta)
        {
            GridView view = grid.MainView as GridView;
            // Rows are moved by rotating cell values, not by reordering the data source. Row
            // identity stays in place and only the contents shift.
            int focusedRowHandle = view.FocusedRowHandle;
            int targetRowHandle = focusedRowHandle + delta;

            // Refuses a move that would leave the data rows or does nothing. For example, with 5
            // rows, focused row 4 and delta 1, the target is 5, which is not less than
            // DataRowCount, so the method returns.
            if (targetRowHandle >= view.DataRowCount || targetRowHandle < 0 || delta == 0)
            {
                return;
            }

            // BeginDataUpdate/EndDataUpdate bracket the cell writes so the view refreshes once at
            // the end, not after every SetRowCellValue.
            view.BeginDataUpdate();
            if (delta > 0)
            {
                // Downward move, traced with focused 1 and delta 2 (target 3): row 1's value is
                // saved, rows 2 and 3 shift up to 1 and 2, and the saved value lands in row 3.
                // This repeats for every column, including hidden ones.
                foreach (GridColumn column in view.Columns)
                {
                    object objTemp = view.GetRowCellValue(focusedRowHandle, column);
                    for (int i = focusedRowHandle + 1; i <= targetRowHandle; i++)
                    {
                        view.SetRowCellValue(i - 1, column, view.GetRowCellValue(i, column));
                    }
                    view.SetRowCellValue(targetRowHandle, column, objTemp);
                }
            }
            else
            {
                // Upward move mirrors the downward case: rows between target and focused shift
                // down by one, and the saved focused value is written to the target row.
                foreach (GridColumn column in view.Columns)
                {
                    object objTemp = view.GetRowCellValue(focusedRowHandle, column);
                    for (int i = focusedRowHandle - 1; i >= targetRowHandle; i--)
                    {
                        view.SetRowCellValue(i + 1, column, view.GetRowCellValue(i, column));
                    }
                    view.SetRowCellValue(targetRowHandle, column, objTemp);
                }
            }
            view.EndDataUpdate();
            // Moves focus by the same delta so it follows the moved content to its new position.
            view.MoveBy(delta);

        }

        /// <summary>
        /// 平均刷新gridview列宽
        /// </summary>
        /// <param name="grid"></param>
        public static void RefreshGridColumnWidth(GridControl grid)
        {
              // Spreads spare horizontal space over existing columns in proportion to their
              // current widths. Columns are never narrowed.
              GridView gridView = grid.MainView as GridView;
              double curSumColumnWidth = 0;
              int columnCount = gridView.Columns.Count;
              int gridViewSumColumnWidth = grid.Width;

              // An indicator column, when shown, is subtracted in place of the 19-pixel scroll bar
              // allowance. Only one of the two is subtracted.
              if (gridView.IndicatorWidth > 0)
              {
                  gridViewSumColumnWidth = gridViewSumColumnWidth - gridView.IndicatorWidth;//页面显示编号列所占宽度
              }
              else
              {
                  gridViewSumColumnWidth = gridViewSumColumnWidth - 19;//页面垂直滚动条宽度 
              }

              // The empty check comes after the width arithmetic but before any division, so a
              // view with no columns is left untouched.
              if (columnCount == 0)
              {
                  return;
              }


              for (int i = 0; i < columnCount; i++)
              {
                  curSumColumnWidth += gridView.Columns[i].Width;
              }
              // Worked example: grid width 500 with no indicator gives 481 usable. Columns of 100,
              // 100 and 200 sum to 400, leaving 81. They grow by floor(20.25)=20, 20 and
              // floor(40.5)=40, so 1 pixel is lost to flooring.
              double remainderWidth = gridViewSumColumnWidth - curSumColumnWidth;
              //有剩余平分 
              if (remainderWidth > 0)
              {
                  for (int i = 0; i < columnCount; i++)
                  {
                      // Every share is computed from curSumColumnWidth taken before the loop, so
                      // widening earlier columns does not change the ratios of later ones.
                      gridView.Columns[i].Width = gridView.Columns[i].Width + (int)Math.Floor(remainderWidth * ((gridView.Columns[i].Width) / curSumColumnWidth));
                  }
              }


        }
 

        /// <summary>
        /// 按DataRow查找IBS行句柄
        /// </summary>
        /// <param name="view">IBS</param>
        /// <param name="row">DataRow</param>
        /// <returns></returns>
        public static int FindRowHandleByDataRow(ColumnView view, DataRow row)
        {
            // Linear scan over data row handles 0..DataRowCount-1, comparing DataRow references. A
            // row that is filtered out of the view, or a different DataRow object with equal
            // values, is not found.
            if (row != null)
            {
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    if (view.GetDataRow(i) == row)
                    {
                        return i;
                    }
                }
            }
            // int.MinValue is returned for a null row or no match, so callers must test for it
            // rather than for -1.
            return int.MinValue;
        }// Find Row By DataRow

        /// <summary>
        /// 根据工具栏按钮设置其他按钮状态
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="enabled">true为开启除保存、保存提交、取消</param>
        public static void EnableToolBarControl(Bar toolbar,bool enabled)
        {
            // Item names are compared in upper case, so matching ignores case. An item whose name
            // is in none of the listed cases follows the default branch.
            foreach (LinkPersistInfo info in toolbar.LinksPersistInfo)
            {
                switch (info.Item.Name.ToUpper())
                {
                    // Help stays enabled in both states.
                    case "BTNHELP":
                        info.Item.Enabled = true;
                        break;
                    case "BTNSAVE":
                    case "BTNSAVEAS":
                    case "BTNCANCEL":
                        // Save, save-as and cancel take the opposite state of the others. Passing
                        // true enables browsing and editing commands and disables saving; passing
                        // false does the reverse.
                        info.Item.Enabled = !enabled;
                        break;
                    default:
                        info.Item.Enabled = enabled;
                        break;
                }
            }
        }

        /// <summary>
        /// 根据工具栏按钮设置导航按钮状态
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="enabled">true为开启</param>
        public static void EnableNavigateToolBarItem(Bar toolbar, bool enabled)
        {
            // Only the four navigation items are changed. Every other item on the bar keeps its
            // current Enabled state.
            foreach (LinkPersistInfo info in toolbar.LinksPersistInfo)
            {
                switch (info.Item.Name.ToUpper())
                {
                    case "BTNFIRST":
                    case "BTNPRE":
                    case "BTNNEXT":
                    case "BTNLAST":
                        info.Item.Enabled = enabled;
                        break;
                }
            }
        }

        /// <summary>
        /// 检查编辑控件是否为空
        /// </summary>
        /// <param name="editor"></param>
        public static void CheckBaseEditIsNull(BaseEdit editor,string caption)
        {
            // The message is loaded and formatted with the caption before the check, so it is
            // built even when the editor is valid.
            string msg = ResManager.LoadResFormat("{0}不能为空！", "005034000002", SubSystemType.HR, caption);
            // Whitespace-only text counts as empty. A null EditValue fails the check even when
            // text is shown.
            if (editor.Text.Trim().Length==0 
                 || editor.EditValue == null)
            {
                msg = string.Format(msg, caption);
                // Focus moves to the offending editor before the throw, so the user lands on the
                // field named in the message.
                editor.Focus();
                // Validation is reported only by this exception. Callers that check several
                // editors in a row stop at the first empty one.
                throw new CheckException(msg);
            }
        }

        /// <summary>
        /// 将查询结果集DataTable绑定到VerticalGridControl
        /// </summary>
        /// <param name="vgrid"></param>
        /// <param name="tbSource"></param>
        public static void SetVerticalGridData(VGridControl vgrid,DataTable tbSource)
        {
            // Builds one EditorRow per source row. The source table must supply FRowName,
            // FRowCaption, FDataType, FLength, FPrecision, FValue and FSysName columns.
            int i = 0;
            string rowCaption = ""; 
            string fieldName = "";
            string inputType = "";
            string rowName = "";
            int length = 0;
            int precision = 0;     
            int rowcount = tbSource.Rows.Count;                 
            
            //清除原有行定义
            vgrid.Rows.Clear();

            for (i = 0; i < rowcount; i++)
            {
                rowName = tbSource.Rows[i]["FRowName"].ToString();
                rowCaption = tbSource.Rows[i]["FRowCaption"].ToString();
                // Every row binds to the same field name, FValue, while the actual value is put
                // straight into Properties.Value below.
                fieldName = "FValue";
                inputType = tbSource.Rows[i]["FDataType"].ToString().Trim();
                // FLength and FPrecision go through ToString and Convert.ToInt32. A value that is
                // not an integer string, such as an empty string, throws FormatException and stops
                // the loop with only earlier rows added.
                length = System.Convert.ToInt32(tbSource.Rows[i]["FLength"].ToString());
                precision = System.Convert.ToInt32(tbSource.Rows[i]["FPrecision"].ToString());
                string fValue = tbSource.Rows[i]["FValue"].ToString().Trim();

                string editName = tbSource.Rows[i]["FSysName"].ToString().Trim();
                EditorRow eRow = new EditorRow();
                eRow.Name = rowName; ;
                eRow.Properties.Caption = rowCaption;
                eRow.Properties.FieldName = fieldName;
                eRow.Properties.ReadOnly = false;
                eRow.Properties.RowEditName = editName;
                eRow.Height = 20;
                // The data type is trimmed and lowercased before matching. A type outside the five
                // cases gets no RowEdit and no Value, but the row is still added.
                switch (inputType.ToLower())
                {
                    case "datetime":

                        // The row format and the editor's display and edit formats all use the
                        // same yyyy-MM-dd pattern, so shown and edited dates look alike.
                        eRow.Properties.Format.FormatString = "yyyy-MM-dd";
                        eRow.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;

                        HRRepositoryItemDateEdit dtEditor = new HRRepositoryItemDateEdit();

                        (dtEditor).BeginInit();

                        // Adds the standard combo drop-down button that opens the calendar.
                        dtEditor.Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo));

                        dtEditor.Name = "repository" + rowName;
                        dtEditor.MaxLength = length;

                        //设置显示日期格式
                        dtEditor.DisplayFormat.FormatString = @"yyyy-MM-dd";
                        dtEditor.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        dtEditor.EditFormat.FormatString = @"yyyy-MM-dd";
                        dtEditor.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

                        eRow.Properties.RowEdit = dtEditor;

                        vgrid.RepositoryItems.Add(dtEditor);

                        (dtEditor).EndInit();

                        // A value that cannot be parsed as a date is ignored and the row stays
                        // empty. This also covers an empty FValue.
                        try
                        {
                            eRow.Properties.Value = System.Convert.ToDateTime(fValue);
                        }
                        catch { }

                        break;

                    case "int":           

                        // n0 shows an integer with group separators and no decimals. The numeric
                        // mask restricts typing to the same shape.
                        eRow.Properties.Format.FormatString = "n0" ;
                        eRow.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;

                        RepositoryItemTextEdit intEditor = new RepositoryItemTextEdit();
                        intEditor.Name = "repository" + rowName;
                        intEditor.MaxLength = length;
                        intEditor.Mask.EditMask = "n0";
                        intEditor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric; ;

                        eRow.Properties.RowEdit = intEditor;

                        vgrid.RepositoryItems.Add(intEditor);

                        try
                        {
                            // Any parse or overflow failure leaves the value unset, not zero.
                            eRow.Properties.Value = System.Convert.ToInt32(fValue);
                        }
                        catch { }

                        break;

                    case "decimal":

                        // The format comes from FPrecision; for example, precision 2 gives n2, so
                        // 1234.5 shows as 1,234.50 in a culture that uses comma grouping. This
                        // editor has no mask, so typing is limited only by MaxLength.
                        eRow.Properties.Format.FormatString = "n"+precision.ToString() ;
                        eRow.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
                                          

                        RepositoryItemTextEdit decimalEditor = new RepositoryItemTextEdit();
                        decimalEditor.Name = "repository" + rowName;
                        decimalEditor.MaxLength = length;                        
                       
                        eRow.Properties.RowEdit = decimalEditor;

                        vgrid.RepositoryItems.Add(decimalEditor);
                        try
                        {
                            eRow.Properties.Value = System.Convert.ToDecimal(fValue);
                        }
                        catch { }
                        break;

                    case "nvarchar":
                        // Text rows take FValue as is, after trimming, with no conversion, so they
                        // never fail.
                        RepositoryItemTextEdit stringEditor = new RepositoryItemTextEdit();

                        stringEditor.Name = "repository" + rowName;
                        stringEditor.MaxLength = length;

                        eRow.Properties.RowEdit = stringEditor;

                        vgrid.RepositoryItems.Add(stringEditor);

                        eRow.Properties.Value = fValue;

                        break;

                    case "bit":

                        RepositoryItemCheckEdit boolEditor = new RepositoryItemCheckEdit();

                        boolEditor.Name = "repository" + rowName;

                        eRow.Properties.RowEdit = boolEditor;

                        vgrid.RepositoryItems.Add(boolEditor);

                        try
                        {
                            // Convert.ToBoolean on a string accepts only true or false in any
                            // case; anything else falls back to false below.
                            eRow.Properties.Value = System.Convert.ToBoolean(fValue);
                        }
                        catch {
                            eRow.Properties.Value = false;
                        }
                        break;
                }

                // Rows are fixed in place and cannot be dragged to the customization form, so the
                // layout matches the source table order.
                eRow.OptionsRow.AllowMove = false;

                eRow.OptionsRow.AllowMoveToCustomizationForm = false;
                
                vgrid.Rows.Add(eRow);
            }
        }

        /// <summary>
        /// 按下Enter移到下一行第一列
        /// </summary>
        /// <param name="view"></param>
        /// <param name="e"></param>
        public static void MoveNextRecordPressedEnter(GridView view, System.Windows.Forms.KeyEventArgs e)
        {
            // A negative handle is a group row or the new-item row, and Enter there is ignored.
            if (view.FocusedRowHandle < 0)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    // Selection is cleared so that after the move only the newly focused row is
                    // selected.
                    view.ClearSelection();
                    #region 按下Enter移动光标
                    // From the last data row, focus moves to the DevExpress new-item row handle.
                    // When that row is not shown, the focus change may not take effect.
                    if (view.FocusedRowHandle == view.DataRowCount - 1)
                    {
                        view.FocusedRowHandle = GridControl.NewItemRowHandle;
                    }
                    else
                    {
                        view.FocusedRowHandle += 1;
                    }
                    
                    // Selects whatever handle ended up focused. If the focus change was cancelled,
                    // this reselects the original row.
                    view.SelectRow(view.FocusedRowHandle);
                    #endregion
                }
                catch (DevExpress.Utils.HideException)
                {
                }
            }
        }

        /// <summary>
        /// 按下Enter移到下一单元格
        /// </summary>
        /// <param name="view"></param>
        /// <param name="e"></param>
        public static void MoveToNextCellPressedEnter(GridView view, System.Windows.Forms.KeyEventArgs e)
        {
            // Same guard as MoveNextRecordPressedEnter: Enter on group or new-item rows does
            // nothing.
            if (view.FocusedRowHandle < 0)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    view.ClearSelection();
                    #region 按下Enter移动光标
                    // Position is tracked by visible index, so hidden columns are skipped when
                    // advancing.
                    int colIndex = view.FocusedColumn.VisibleIndex;
                    // At the last visible column, focus goes to the next row if one exists,
                    // otherwise it stays on the current row. In both cases the column wraps to the
                    // first editable one.
                    if (colIndex + 1 == view.VisibleColumns.Count)
                    {
                        if (view.FocusedRowHandle + 1 < view.DataRowCount)
                        {
                            view.FocusedRowHandle += 1;
                        }
                        view.FocusedColumn = view.VisibleColumns[GetFirstEditableVisibleColumnIndex(view)];
                    }
                    else
                    {
                        view.FocusedColumn = view.VisibleColumns[colIndex + 1];
                    }
                    #endregion
                }
                catch (DevExpress.Utils.HideException)
                {
                }
            }
        }

        /// <summary>
        /// 获取当前可编辑单元格列号
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static int GetFirstEditableVisibleColumnIndex(GridView view)
        {
            // Iterates the Columns collection in its own order and returns the VisibleIndex of the
            // first column that is both visible and editable. That need not be the leftmost such
            // column on screen.
            foreach (GridColumn col in view.Columns)
            {
                if (col.OptionsColumn.AllowEdit && col.Visible)
                {
                    return col.VisibleIndex;
                }
            }
            // -1 means no column is both visible and editable.
            return -1;
        }

        /// <summary>
        /// 从列中复制数据
        /// </summary>
        /// <param name="view"></param>
        /// <param name="rowHandleForCopy"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static KeyValuePair<int, object>[] CopyColumnData(GridView view, int[] rowHandleForCopy, string fieldName)
        {
            // Each entry keeps its source row handle as the key. The paste methods use the
            // differences between keys to keep gaps between copied rows.
            KeyValuePair<int, object>[] copiedData = new KeyValuePair<int, object>[rowHandleForCopy.Length];
            for (int i = 0; i < rowHandleForCopy.Length; i++)
            {
                copiedData[i] = new KeyValuePair<int, object>(rowHandleForCopy[i], view.GetRowCellValue(rowHandleForCopy[i], fieldName));
            }
            return copiedData;
        }

        /// <summary>
        /// 从列中粘贴数据
        /// </summary>
        /// <param name="view"></param>
        /// <param name="targetRowHandle"></param>
        /// <param name="fieldName"></param>
        /// <param name="pasteData"></param>
        /// <param name="pastedRowHandleList"></param>
        public static void PasteDateColumnData(GridView view, int[] targetRowHandle, string fieldName, KeyValuePair<int, object>[] pasteData, out List<int> pastedRowHandleList)
        {
            // The wait cursor is put on the host form only when that form is an XtraForm. The
            // error exits and the normal end reset it to Default.
            XtraForm _topForm = view.GridControl.FindForm() as XtraForm;
            if (_topForm != null) _topForm.Cursor = Cursors.WaitCursor;

            int copyDataIndex = 0;
            if (targetRowHandle.Length <= 0) { pastedRowHandleList = null; return; }

            // The system clipboard is emptied here; the values to paste are already held in
            // pasteData.
            Clipboard.Clear();//清空剪切板

            System.Data.DataTable dtData = view.GridControl.DataSource as System.Data.DataTable;

            // Sorting is suspended so that cell writes do not re-sort the view and move the
            // handles still to be written.
            view.BeginSort();      //暂停排序            

            List<int> realyPastedRowHandle = new List<int>();
            #region 粘贴指定或默认范围内数据
            // With fewer targets than values, the first target is an anchor and the source layout
            // is replayed from it. For example, target [10] and keys 3, 4, 6 write to rows 10, 11
            // and 13.
            if (targetRowHandle.Length < pasteData.Length)//指定区域粘贴(目标区域比源数据区域小)
            {
                int startTargetRowHandle = targetRowHandle[0];
                for (int i = 0; i < pasteData.Length; i++)
                {
                    int pasteRowHandle = startTargetRowHandle + pasteData[i].Key - pasteData[0].Key;
                    System.Data.DataRow dataRow = view.GetDataRow(pasteRowHandle);
                    // Rows whose FStatus equals 5, and handles with no data row, are skipped
                    // without using up a source value slot.
                    if (dataRow != null && Convert.ToInt32(dataRow["FStatus"]) != 5)
                    {
                        object PastedValue;
                        try
                        {
                            // A blank or whitespace string becomes null, which clears the cell
                            // rather than failing conversion to a date or number type.
                            if (pasteData[i].Value.ToString().Trim().Length == 0)
                            {
                                PastedValue = null;
                            }
                            else
                            {
                                // Conversion targets the DataTable column type, not the grid
                                // column, so the grid must be bound to a DataTable that contains
                                // fieldName.
                                PastedValue = Convert.ChangeType(pasteData[i].Value, dtData.Columns[fieldName].DataType);
                            }
                        }
                        catch (InvalidCastException exp)
                        {
                            // On the first value that fails to convert, the whole paste stops.
                            // Cells written before it keep their new values, and
                            // pastedRowHandleList is null.
                            view.EndSort();

                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            return;
                        }
                        catch (Exception exp)
                        {
                            view.EndSort();

                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            return;
                        }
                        view.SetRowCellValue(pasteRowHandle, fieldName, PastedValue);
                        realyPastedRowHandle.Add(pasteRowHandle);
                    }
                }
            }
            else//目标区域足够大
            {
                // With at least as many targets as values, the values repeat in order. For
                // example, values A and B over five target rows give A, B, A, B, A.
                for (int i = 0; i < targetRowHandle.Length; i++)
                {
                    if (copyDataIndex >= pasteData.Length)
                    {
                        copyDataIndex = 0;
                    }

                    System.Data.DataRow dataRow = view.GetDataRow(targetRowHandle[i]);
                    if (dataRow != null && Convert.ToInt32(dataRow["FStatus"]) != 5)//状态 5 不操作
                    {
                        object PastedValue;
                        try
                        {
                            if (pasteData[copyDataIndex].Value.ToString().Trim().Length == 0)
                            {
                                PastedValue = null;
                            }
                            else
                            {
                                PastedValue = Convert.ChangeType(pasteData[copyDataIndex].Value, dtData.Columns[fieldName].DataType);
                            }
                        }
                        catch (Exception exp)
                        {
                            view.EndSort();

                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            return;
                        }

                        view.SetRowCellValue(targetRowHandle[i], fieldName, PastedValue);
                        realyPastedRowHandle.Add(targetRowHandle[i]);

                        // The index advances only after a row is actually written, so a skipped
                        // row gets the value the next eligible row would have received.
                        copyDataIndex++;
                    }
                }
            }
            #endregion

            view.EndSort();        //恢复排序            

            // Holds only the handles actually written, in write order. Skipped rows are not
            // listed.
            pastedRowHandleList = realyPastedRowHandle;

            if (_topForm != null) _topForm.Cursor = Cursors.Default;
        }//PasteDateColumnData

        public static void PasteColumnData(GridView view, int[] targetRowHandle, string fieldName, KeyValuePair<int, object>[] pasteData, out List<int> pastedRowHandleList)
        {
            // Keeps the default no-paste status of 5, which matches PasteDateColumnData.
            PasteColumnData(view, targetRowHandle, fieldName, pasteData, out pastedRowHandleList, 5);
        }

        /// <summary>
        /// 从列中粘贴数据
        /// </summary>
        /// <param name="view"></param>
        /// <param name="targetRowHandle"></param>
        /// <param name="fieldName"></param>
        /// <param name="pasteData"></param>
        /// <param name="pastedRowHandleList"></param>
        public static void PasteColumnData(GridView view, int[] targetRowHandle, string fieldName, KeyValuePair<int, object>[] pasteData, out List<int> pastedRowHandleList, int noPasteStatus)
        {
            // Same placement and cycling rules as PasteDateColumnData, with two differences: the
            // status to skip is a parameter, and blank strings are not turned into null before
            // conversion.
            XtraForm _topForm = view.GridControl.FindForm() as XtraForm;
            if (_topForm != null) _topForm.Cursor = Cursors.WaitCursor;

            int copyDataIndex = 0;
            if (targetRowHandle.Length <= 0) { pastedRowHandleList = null; return; }

            Clipboard.Clear();//清空剪切板

            System.Data.DataTable dtData = view.GridControl.DataSource as System.Data.DataTable;

            view.BeginSort();      //暂停排序            

            List<int> realyPastedRowHandle = new List<int>();
            #region 粘贴指定或默认范围内数据
            if (targetRowHandle.Length < pasteData.Length)//指定区域粘贴(目标区域比源数据区域小)
            {
                int startTargetRowHandle = targetRowHandle[0];
                for (int i = 0; i < pasteData.Length; i++)
                {
                    int pasteRowHandle = startTargetRowHandle + pasteData[i].Key - pasteData[0].Key;
                    System.Data.DataRow dataRow = view.GetDataRow(pasteRowHandle);
                    if (dataRow != null)
                    {
                        try
                        {
                            // If FStatus is missing or cannot be converted to an integer, the
                            // exception is ignored and the row is treated as pasteable.
                            if (Convert.ToInt32(dataRow["FStatus"]) == noPasteStatus)//状态 不操作
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }

                        object PastedValue;
                        try
                        {
                            // The raw value goes straight to ChangeType. An empty string pasted
                            // into a numeric or date column therefore fails conversion and ends
                            // the paste.
                            PastedValue = Convert.ChangeType(pasteData[i].Value, dtData.Columns[fieldName].DataType);
                        }
                        catch (InvalidCastException exp)
                        {
                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            // On the error paths EndSort comes after the message box, so sorting
                            // stays suspended while the dialog is open.
                            view.EndSort();
                            return;
                        }
                        catch (Exception exp)
                        {
                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            view.EndSort();
                            return;
                        }
                        view.SetRowCellValue(pasteRowHandle, fieldName, PastedValue);
                        realyPastedRowHandle.Add(pasteRowHandle);
                    }
                }
            }
            else//目标区域足够大
            {
                for (int i = 0; i < targetRowHandle.Length; i++)
                {
                    if (copyDataIndex >= pasteData.Length)
                    {
                        copyDataIndex = 0;
                    }

                    System.Data.DataRow dataRow = view.GetDataRow(targetRowHandle[i]);
                    if (dataRow != null)
                    {
                        try
                        {
                            if (Convert.ToInt32(dataRow["FStatus"]) == noPasteStatus)//状态 不操作
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }

                        object PastedValue;
                        try
                        {
                            // In the cycling branch, as in PasteDateColumnData, every conversion
                            // failure is reported with the same message, whatever the exception
                            // type.
                            PastedValue = Convert.ChangeType(pasteData[copyDataIndex].Value, dtData.Columns[fieldName].DataType);
                        }
                        catch (Exception exp)
                        {
                            TipMessage tip = new TipMessage();
                            tip.Text = ResManager.LoadKDString("目标数据类型与源数据类型不兼容，粘贴失败！", "005034000327", SubSystemType.HR);
                            tip.Advance = exp.Message;

                            DialogFactory.ShowMessage(tip);
                            pastedRowHandleList = null;
                            if (_topForm != null) _topForm.Cursor = Cursors.Default;
                            view.EndSort();
                            return;
                        }
                        view.SetRowCellValue(targetRowHandle[i], fieldName, PastedValue);
                        realyPastedRowHandle.Add(targetRowHandle[i]);

                        copyDataIndex++;
                    }
                }
            }
            #endregion

            // Sorting resumes once, after all writes, so the view re-sorts a single time.
            view.EndSort();        //恢复排序    

            pastedRowHandleList = realyPastedRowHandle;

            if (_topForm != null) _topForm.Cursor = Cursors.Default;
        }//PasteColumnData

        /// <summary>
        /// 从剪切板获取数据
        /// </summary>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static KeyValuePair<int, object>[] GetMultiLineStringDataFromSysClipBoard(string separator)
        {
            // Clipboard.GetText returns an empty string, not null, when no text is present. An
            // empty clipboard therefore reaches the split below and ends as an empty array.
            string clipStr = Clipboard.GetText();

            if (clipStr == null)
            {
                return null;
            }

            // Tab-plus-line-break is replaced first, so a cell copied from a spreadsheet with a
            // trailing tab does not produce an extra empty cell. Remaining tabs then become
            // separators. Plain line breaks are split only when the separator itself is a line
            // break.
            clipStr = clipStr.Replace("\t\r\n", separator);
            clipStr = clipStr.Replace("\t", separator);
            // Worked example with separator \r\n: the text a, tab, b, line break, c, line break
            // becomes the items a, b, c and a final empty item.
            string[] allStrings = clipStr.Split(new string[] { separator }, StringSplitOptions.None);
            List<string> strs = new List<string>(allStrings);

            // Only one trailing blank is dropped. Blanks in the middle stay as empty values, which
            // the paste methods can receive.
            if (strs[strs.Count - 1].Trim().Length == 0)
            {
                strs.RemoveAt(strs.Count - 1);//去除最末尾的空数据
            }

            KeyValuePair<int, object>[] copyData = new KeyValuePair<int, object>[strs.Count];
            int i = 0;
            foreach (string s in strs)
            {
                // Keys are consecutive from 0, so a paste into a smaller target range fills
                // consecutive rows from the anchor.
                copyData[i] = new KeyValuePair<int, object>(i, s.Trim());
                i++;
            }

            return copyData;
        }

        /// <summary>
        /// 根据系统权限校验结果，反馈权限值(true，false)
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="objectID"></param>
        /// <param name="accessMask"></param>
        /// <returns></returns>
        public static bool CheckRight(ObjectType objType, int objectID, int accessMask)
        {
            bool result = false;
            try
            {
                // AccessCheck reports denial by throwing SecurityException, which is turned into a
                // message box and a false result. Any other exception type reaches the caller.
                SecurityManager.AccessCheck(objType, objectID, accessMask);
                result = true;
            }
            catch (SecurityException secExp)
            {
                DialogFactory.ShowMessage(secExp.Message);
            }
            return result;
        }

        /// <summary>
        /// 为接受文本型掩码输入的输入编辑器自动填充掩码占位符
        /// </summary>
        /// <param name="editor">编辑器</param>
        /// <param name="holderChar">占位符</param>
        public static void AutoFillMaskText(TextEdit editor, char holderChar)
        {
            //输入框为空编辑点击时,DevExpress自动填充掩码(如： 输入框掩码设置为\d[0-9]{3} , 则输入框为空编辑时点击,自动显示：0000)
            if (editor == null || editor.Properties.Mask.EditMask.Length == 0 || !(editor.Properties.Mask.ShowPlaceHolders))
            {
                return;
            }

            string editMask = editor.Properties.Mask.EditMask;

            string newText = editor.Text.Trim();
            // Spaces are removed and the mask's placeholder character is replaced with holderChar;
            // for example, with mask \d{4}, placeholder _ and holderChar 0, the text 12__ becomes
            // 1200.
            newText = newText.Replace(" ", "").Replace(editor.Properties.Mask.PlaceHolder, holderChar);

            // If nothing changed there was no placeholder to fill, so EditValue is left alone.
            if (newText == editor.Text.Trim()) { return; }

            Match newTextMatch = Regex.Match(newText, editMask);
            // The new text is applied only when the regex match covers the whole string. A partial
            // match, or a filled text that breaks the mask, leaves the editor unchanged.
            if (newTextMatch.Success && newTextMatch.Value.Length == newText.Length)
            {
                editor.EditValue = newText;
            }
        }

        /// <summary>
        /// 设置CommonCheckBoxEdit控件启用或禁用状态 [标准的CommonCheckBoxEdit.Properties.ReadOnly的禁用效果，可以接受；启用效果为文字无颜色]
        /// </summary>
        /// <param name="edit">CommonCheckBoxEdit控件</param>
        /// <param name="isReadonly">为true时, readonly(灰色2)，反之Enable(白色)</param>
        public static void SetControlReadonly(BaseEdit edit, bool isReadonly)
        {
            if (isReadonly)
            {
                // Read-only is set, and the back color is forced to a fixed gray because
                // UseBackColor must be on for BackColor to take effect.
                edit.Properties.ReadOnly = true;
                edit.Properties.Appearance.Options.UseBackColor = true;
                edit.Properties.Appearance.BackColor = Color.FromArgb(229, 229, 233);
            }
            else
            {
                edit.Properties.ReadOnly = false;
                // Reset clears every appearance setting on the editor, not only the gray back
                // color, so any other custom appearance is lost when the editor is re-enabled.
                edit.Properties.Appearance.Reset();
            }
        }

        #region 打开外挂网页	81
        /// <summary>
        /// 打开外挂网页
        /// </summary>
        /// <param name="url"></param>
        public static void ShowBrowser(string url)
        {
            // The URL is given as the file name with the open verb, so the operating system shell
            // opens it with its default handler. That requires shell execution, which is the
            // default for Process on the .NET Framework.
            System.Diagnostics.Process Explorer = new System.Diagnostics.Process();

            Explorer.StartInfo.FileName = url;
            Explorer.StartInfo.Verb = "open";
            Explorer.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
            // Start runs without waiting, and the Process object is not kept, so the caller gets
            // no result or exit information.
            Explorer.Start();
        } 
        #endregion
    }
}
