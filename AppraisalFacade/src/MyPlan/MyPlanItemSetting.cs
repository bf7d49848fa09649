using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyPlan
{
    /// <summary>
    /// 计划表单的项目设置（HM_EM_MyPlanItem，按项目类型 HM_EM_MyPlanItemType 分组）：每个项目的系统名称、
    /// 自定义名称、是否显示、顺序与列宽。表头项目按系统名称取用，工作项目表格的列按引用的表取用。
    /// </summary>
    public class MyPlanItemSetting
    {
        #region 表头项目

        /// <summary>
        /// 表头项目的名称：defaultNames（以 '|' 分隔的系统名称）中每一项在 itemTypeIds（以逗号分隔）所列类型中的
        /// 自定义名称；未自定义或未设置的项目为其系统名称。
        /// </summary>
        public static string[] GetItemField(Guid schemaId, string itemTypeIds, string defaultNames)
        {
            string[] names = defaultNames.Split('|');
            string[] answer = new string[names.Length];
            DataTable items = MyPlanItemDB.GetByTypes(schemaId, SplitIds(itemTypeIds));
            for (int i = 0; i < names.Length; i++)
            {
                DataRow item = FindByName(items, names[i]);
                string defined = item == null ? "" : DbUtils.GetStringValue(item["FDefinedName"]).Trim();
                answer[i] = defined == "" ? names[i] : defined;
            }
            return answer;
        }

        /// <summary>
        /// 表头项目是否显示（"1" 显示，"0" 不显示），与 GetItemField 一一对应；未设置的项目显示。
        /// </summary>
        public static string[] GetItemFieldDisplay(Guid schemaId, string itemTypeIds, string defaultNames)
        {
            string[] names = defaultNames.Split('|');
            string[] answer = new string[names.Length];
            DataTable items = MyPlanItemDB.GetByTypes(schemaId, SplitIds(itemTypeIds));
            for (int i = 0; i < names.Length; i++)
            {
                DataRow item = FindByName(items, names[i]);
                answer[i] = item == null || DbUtils.GetInt32Value(item["FIsDisplay"], 1) != 0 ? "1" : "0";
            }
            return answer;
        }

        #endregion

        #region 表格列

        /// <summary>
        /// 表单中引用 tableName 的、显示的项目，按类型与顺序：以 '|' 连接的名称（自定义名称或系统名称）、
        /// 字段名与列宽。
        /// </summary>
        public static void GetAllItemField(Guid schemaId, string tableName, ref string fieldNames, ref string fieldCodes, ref string fieldWidths)
        {
            DataTable items = MyPlanItemDB.GetByTable(schemaId, tableName);
            string names = "";
            string codes = "";
            string widths = "";
            foreach (DataRow item in items.Rows)
            {
                string defined = DbUtils.GetStringValue(item["FDefinedName"]).Trim();
                string separator = codes == "" ? "" : "|";
                names += separator + (defined == "" ? DbUtils.GetStringValue(item["FName"]) : defined);
                codes += separator + DbUtils.GetStringValue(item["FRefFieldName"]);
                widths += separator + DbUtils.GetInt32Value(item["FWidth"], 0);
            }
            fieldNames = names;
            fieldCodes = codes;
            fieldWidths = widths;
        }

        #endregion

        #region 设置

        /// <summary>
        /// 表单的全部项目，按类型与顺序：FID、FIsEditable、FRefTableName、FRefFieldName、ItemTypeName（_CHT、_EN）、
        /// FSequence、FName（_CHT、_EN）、FIsDisplay、FDefinedName、FRemark。
        /// </summary>
        public static DataTable GetMyPlanItemBySchemaId(Guid schemaId)
        {
            return MyPlanItemDB.GetBySchema(schemaId);
        }

        /// <summary>
        /// 保存设置表格中改动的行（按 FID）：顺序、自定义名称、备注与是否显示；不可编辑的项目（FIsEditable 0）总是显示。
        /// </summary>
        public static void ModifyItemData(DataTable modifyTable)
        {
            foreach (DataRow changed in modifyTable.Rows)
            {
                string id = Column(changed, "FID");
                if (id == "")
                {
                    continue;
                }
                DataTable table = MyPlanItemDB.Instance.GetEntityData(id);
                if (table.Rows.Count == 0)
                {
                    continue;
                }
                DataRow item = table.Rows[0];
                if (Column(changed, "FSequence") != "")
                {
                    item["FSequence"] = int.Parse(Column(changed, "FSequence"));
                }
                if (changed.Table.Columns.Contains("FDefinedName"))
                {
                    item["FDefinedName"] = Column(changed, "FDefinedName");
                }
                if (changed.Table.Columns.Contains("FRemark"))
                {
                    item["FRemark"] = Column(changed, "FRemark");
                }
                if (changed.Table.Columns.Contains("FIsDisplay") && DbUtils.GetInt32Value(item["FIsEditable"], 1) != 0)
                {
                    string display = Column(changed, "FIsDisplay").ToLower();
                    item["FIsDisplay"] = display == "1" || display == "true" ? 1 : 0;
                }
                MyPlanItemDB.Instance.Save(table);
            }
        }

        #endregion

        #region 私有

        private static DataRow FindByName(DataTable items, string name)
        {
            foreach (DataRow item in items.Rows)
            {
                if (DbUtils.GetStringValue(item["FName"]).Trim() == name.Trim())
                {
                    return item;
                }
            }
            return null;
        }

        private static Guid[] SplitIds(string ids)
        {
            string[] parts = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Guid[] answer = new Guid[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                answer[i] = new Guid(parts[i].Trim());
            }
            return answer;
        }

        private static string Column(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? DbUtils.GetStringValue(row[column]).Trim() : "";
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess;

    /// <summary>
    /// 计划表单的项目设置（HM_EM_MyPlanItem、HM_EM_MyPlanItemType）。
    /// </summary>
    public class MyPlanItemDB : EntityDB
    {
        public static readonly MyPlanItemDB Instance = new MyPlanItemDB();

        private MyPlanItemDB() : base("HM_EM_MyPlanItem", "FID")
        {
        }

        private const string SelectWithType = "SELECT I.FID, I.FIsEditable, I.FRefTableName, I.FRefFieldName, T.FName AS ItemTypeName, " +
            "T.FName_CHT AS ItemTypeName_CHT, T.FName_EN AS ItemTypeName_EN, I.FSequence, I.FName, I.FName_CHT, I.FName_EN, I.FIsDisplay, " +
            "I.FDefinedName, I.FRemark, I.FWidth, I.FItemTypeID FROM HM_EM_MyPlanItem I INNER JOIN HM_EM_MyPlanItemType T ON T.FID = I.FItemTypeID ";

        public static DataTable GetBySchema(Guid schemaId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithType + "WHERE I.FSchemaID = ? ORDER BY T.FSequence, I.FSequence", out dataTable,
                DbUtils.MakeGuidInParam("FSchemaID", schemaId));
            return dataTable;
        }

        /// <summary>
        /// 表单中引用该表、显示的项目，按类型与顺序。
        /// </summary>
        public static DataTable GetByTable(Guid schemaId, string tableName)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithType + "WHERE I.FSchemaID = ? AND I.FRefTableName = ? AND I.FIsDisplay = 1 " +
                "ORDER BY T.FSequence, I.FSequence", out dataTable,
                DbUtils.MakeGuidInParam("FSchemaID", schemaId),
                DbUtils.MakeNVarCharInParam("FRefTableName", tableName, 100));
            return dataTable;
        }

        /// <summary>
        /// 表单中属于所列类型的项目。
        /// </summary>
        public static DataTable GetByTypes(Guid schemaId, Guid[] typeIds)
        {
            DataTable answer = null;
            foreach (Guid typeId in typeIds)
            {
                DataTable dataTable;
                DbUtils.RunSelectCommand(SelectWithType + "WHERE I.FSchemaID = ? AND I.FItemTypeID = ? ORDER BY I.FSequence", out dataTable,
                    DbUtils.MakeGuidInParam("FSchemaID", schemaId),
                    DbUtils.MakeGuidInParam("FItemTypeID", typeId));
                if (answer == null)
                {
                    answer = dataTable;
                }
                else
                {
                    answer.Merge(dataTable);
                }
            }
            return answer ?? new DataTable();
        }
    }
}
