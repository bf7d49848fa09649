using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 过滤方案的排序选项卡：每行一个排序字段(从可排序的字段中选)及升降序(ASC、DESC)。
    /// 方案中的排序串为 "序号,来源表,字段,显示名,ASC|DESC"，以 ~ 分隔(ParseDataRow 按同一格式解析)。
    /// </summary>
    public class SortTable : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly GridControl gridSort = new GridControl();
        private readonly GridView gridView = new GridView();
        private readonly DataTable _sortRows = new DataTable();
        private SortDatas _availableSorts = new SortDatas();

        public SortTable()
        {
            _sortRows.Columns.Add("FieldName", typeof(string));
            _sortRows.Columns.Add("Sort", typeof(string));
            gridSort.Dock = DockStyle.Fill;
            gridSort.MainView = gridView;
            gridSort.DataSource = _sortRows;
            Controls.Add(gridSort);
        }

        /// <summary>
        /// 可排序的字段(availableSorts)，并按方案的排序串(strSorts)填行
        /// </summary>
        public void SetGridDataBind(string strSorts, SortDatas availableSorts)
        {
            _availableSorts = availableSorts ?? new SortDatas();
            _sortRows.Rows.Clear();
            foreach (string strSort in (strSorts ?? "").Split(new char[] { '~' }))
            {
                string[] parts = strSort.Split(new char[] { ',' });
                if (parts.Length > 4)
                {
                    _sortRows.Rows.Add(parts[3], parts[4]);
                }
            }
        }

        /// <summary>插入一行(升序)</summary>
        public void InserLine()
        {
            _sortRows.Rows.Add("", "ASC");
        }

        /// <summary>删除当前行</summary>
        public void DelLine()
        {
            if (gridView.FocusedRowHandle >= 0)
            {
                gridView.DeleteRow(gridView.FocusedRowHandle);
            }
        }

        /// <summary>
        /// 检查是否合法：每行要有可排序的字段和 ASC、DESC，字段不能重复；合法时返回空串
        /// </summary>
        public string CheckData()
        {
            SortDatas checkedSorts = new SortDatas();
            int i = 0;
            foreach (DataRow row in _sortRows.Rows)
            {
                i++;
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string fieldName = row["FieldName"].ToString();
                string sort = row["Sort"].ToString().ToUpper();
                if (GetAvailableSort(fieldName) == null)
                    return string.Format("第{0}行排序字段不能为空。", i);
                if (sort != "ASC" && sort != "DESC")
                    return string.Format("第{0}行排序方式不能为空。", i);
                if (checkedSorts.Contains(fieldName))
                    return string.Format("第{0}行排序字段重复。", i);
                checkedSorts.Add(GetAvailableSort(fieldName));
            }
            return "";
        }

        /// <summary>当前各行的排序列</summary>
        public SortDatas sortDatas
        {
            get
            {
                SortDatas result = new SortDatas();
                foreach (DataRow row in _sortRows.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    SortData available = GetAvailableSort(row["FieldName"].ToString());
                    if (available == null || result.Contains(available.fieldName))
                        continue;
                    SortData sortData = new SortData();
                    sortData.schemaID = result.Count;
                    sortData.sortName = (result.Count + 1).ToString();
                    sortData.sourceTable = available.sourceTable;
                    sortData.field = available.field;
                    sortData.fieldName = available.fieldName;
                    sortData.sort = row["Sort"].ToString().ToUpper();
                    result.Add(sortData);
                }
                return result;
            }
        }

        /// <summary>排序语句：来源表.字段 ASC|DESC，以逗号分隔</summary>
        public string GetSortSql()
        {
            StringBuilder sortSql = new StringBuilder();
            foreach (SortData sortData in sortDatas)
            {
                if (sortSql.Length > 0)
                    sortSql.Append(",");
                sortSql.Append(sortData.sourceTable + "." + sortData.field + " " + sortData.sort);
            }
            return sortSql.ToString();
        }

        /// <summary>保存到方案的排序串</summary>
        public string GetSorts()
        {
            StringBuilder sorts = new StringBuilder();
            foreach (SortData sortData in sortDatas)
            {
                if (sorts.Length > 0)
                    sorts.Append("~");
                sorts.Append(sortData.sortName + "," + sortData.sourceTable + "," + sortData.field + "," + sortData.fieldName + "," + sortData.sort);
            }
            return sorts.ToString();
        }

        private SortData GetAvailableSort(string fieldName)
        {
            foreach (SortData sortData in _availableSorts)
            {
                if (sortData.fieldName == fieldName)
                    return sortData;
            }
            return null;
        }
    }
}
