using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 结果排序的等级设置（AP_SortSetting）：各等级的百分比、等级名、样本数与顺序，以及排序方案的大、小调整参数。
    /// </summary>
    public class SortParameterSetting
    {
        /// <summary>
        /// 排序的等级设置（FID、FSortID、FLevelPercent、FLevelName、FStyleNumber、FSortNo），按 FSortNo。
        /// </summary>
        public static DataTable GetSettingBySortId(Guid sortId)
        {
            return SortSettingDB.GetBySort(sortId);
        }

        /// <summary>
        /// 排序的等级设置（LevelName、StyleNumber），按 FSortNo。
        /// </summary>
        public static DataTable GetSortSettingBySortID(Guid sortId)
        {
            DataTable table = SortSettingDB.GetBySort(sortId);
            table.Columns["FLevelName"].ColumnName = "LevelName";
            table.Columns["FStyleNumber"].ColumnName = "StyleNumber";
            return table;
        }

        /// <summary>
        /// 排序各等级百分比之和（LevelPercent，满为 100）与样本数之和（StyleNumber），一行。
        /// </summary>
        public static DataTable SumSortSettingBySortID(Guid sortId)
        {
            decimal percent = 0;
            int number = 0;
            foreach (DataRow row in SortSettingDB.GetBySort(sortId).Rows)
            {
                percent += DbUtils.GetDecimalValue(row["FLevelPercent"], 0);
                number += DbUtils.GetInt32Value(row["FStyleNumber"], 0);
            }
            DataTable table = new DataTable();
            table.Columns.Add("LevelPercent", typeof(decimal));
            table.Columns.Add("StyleNumber", typeof(int));
            table.Rows.Add(percent, number);
            return table;
        }

        /// <summary>
        /// 新建等级设置（表格改动的行：FID 为空时新建 ID、FSortID、FLevelPercent、FLevelName、FStyleNumber、FSortNo）。
        /// </summary>
        public static void InsertSortSettingData(DataTable changedData)
        {
            DataTable table = SortSettingDB.Instance.EmptyTable;
            foreach (DataRow changed in changedData.Rows)
            {
                DataRow row = table.NewRow();
                Guid id;
                row["FID"] = Guid.TryParse(Text(changed, "FID"), out id) ? id : Guid.NewGuid();
                Fill(row, changed);
                table.Rows.Add(row);
            }
            SortSettingDB.Instance.Save(table);
        }

        /// <summary>
        /// 修改等级设置（按 FID）。
        /// </summary>
        public static void UpdateSortSettingData(DataTable changedData)
        {
            foreach (DataRow changed in changedData.Rows)
            {
                Guid id;
                if (!Guid.TryParse(Text(changed, "FID"), out id))
                {
                    continue;
                }
                DataTable table = SortSettingDB.Instance.GetEntityData(id.ToString());
                if (table.Rows.Count > 0)
                {
                    Fill(table.Rows[0], changed);
                    SortSettingDB.Instance.Save(table);
                }
            }
        }

        /// <summary>
        /// 删除等级设置（ids 以逗号分隔）。
        /// </summary>
        public static void DeleteSortSettingData(string ids)
        {
            foreach (Guid id in PerformerSql.ParseIds(ids))
            {
                SortSettingDB.Instance.Delete(id.ToString());
            }
        }

        /// <summary>
        /// 保存排序方案的大调整、小调整参数。
        /// </summary>
        public static void SaveAdjustParam(string sortId, string bigAdjust, string smallAdjust)
        {
            DataTable table = SortSolutionDB.Instance.GetEntityData(new Guid(sortId).ToString());
            if (table.Rows.Count > 0)
            {
                table.Rows[0]["FBigAdjust"] = bigAdjust;
                table.Rows[0]["FSmallAdjust"] = smallAdjust;
                SortSolutionDB.Instance.Save(table);
            }
        }

        /// <summary>
        /// 保存排序结果表格的改动：各行（FID）的名次（SortNo）与绩效等级（LevelName）。
        /// </summary>
        public static void UpdateSortResultData(DataTable changedData)
        {
            foreach (DataRow changed in changedData.Rows)
            {
                Guid id;
                int sortNo;
                if (Guid.TryParse(Text(changed, "FID"), out id) && int.TryParse(Text(changed, "SortNo"), out sortNo))
                {
                    SortResultDB.SetPlace(id, sortNo, Text(changed, "LevelName"));
                }
            }
        }

        private static void Fill(DataRow row, DataRow changed)
        {
            decimal percent;
            int number, sortNo;
            row["FSortID"] = new Guid(Text(changed, "FSortID"));
            row["FLevelPercent"] = decimal.TryParse(Text(changed, "FLevelPercent"), out percent) ? percent : 0;
            row["FLevelName"] = Text(changed, "FLevelName");
            row["FStyleNumber"] = int.TryParse(Text(changed, "FStyleNumber"), out number) ? number : 0;
            row["FSortNo"] = int.TryParse(Text(changed, "FSortNo"), out sortNo) ? sortNo : 0;
        }

        private static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? DbUtils.GetStringValue(row[column]).Trim() : string.Empty;
        }

        /// <summary>
        /// 排序方案的大调整、小调整参数；方案不存在时为空串。
        /// </summary>
        public static void GetAdjustParam(string sortId, out string bigAdjust, out string smallAdjust)
        {
            bigAdjust = string.Empty;
            smallAdjust = string.Empty;
            Guid id;
            if (sortId == null || !Guid.TryParse(sortId, out id))
            {
                return;
            }
            DataTable table = SortSolutionDB.Instance.GetEntityData(id.ToString());
            if (table.Rows.Count > 0)
            {
                bigAdjust = DbUtils.GetStringValue(table.Rows[0]["FBigAdjust"]);
                smallAdjust = DbUtils.GetStringValue(table.Rows[0]["FSmallAdjust"]);
            }
        }
    }
}
