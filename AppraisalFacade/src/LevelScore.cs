using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 等级分组（如“五级制，分制 100”）：下设若干等级（LevelScore），每级一个分值，不超过分制。
    /// Type 为分组的用途（页面的 pageType）。
    /// </summary>
    public class LevelScoreGroup
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的分组（设好 ID 等属性后 Save）。
        /// </summary>
        public LevelScoreGroup()
        {
            _entity = EntityRow.New(LevelScoreGroupDB.Instance);
        }

        /// <summary>
        /// 取已有的分组；不存在时抛出异常。
        /// </summary>
        public LevelScoreGroup(Guid id)
        {
            _entity = EntityRow.Load(LevelScoreGroupDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        /// <summary>
        /// 1 为同一用途下的默认分组。
        /// </summary>
        public int IsDefault
        {
            get { return DbUtils.GetInt32Value(Row["IsDefault"], 0); }
            set { Row["IsDefault"] = value; }
        }

        /// <summary>
        /// 分制：等级分值的上限。
        /// </summary>
        public decimal LevelScoreMetric
        {
            get { return DbUtils.GetDecimalValue(Row["LevelScoreMetric"], 0); }
            set { Row["LevelScoreMetric"] = value; }
        }

        public int Type
        {
            get { return DbUtils.GetInt32Value(Row["Type"], 0); }
            set { Row["Type"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 某用途的分组（ID、Name、Code、IsDefault、LevelScoreMetric、Type），按编码。
        /// </summary>
        /// <summary>
        /// 删除分组及其等级。
        /// </summary>
        public void Delete()
        {
            LevelScoreGroupDB.Drop(ID);
        }

        /// <summary>
        /// 问卷各题所用等级分组中最大的满分（LevelScoreMetric）；没有按等级评分的题目时为 0。
        /// </summary>
        public static decimal GetMaxGroupScoreMetric(Guid questionaryId)
        {
            return LevelScoreGroupDB.GetMaxMetricOfQuestionary(questionaryId);
        }

        public static DataTable List(int type)
        {
            return LevelScoreGroupDB.GetByType(type);
        }

        public static DataTable List(LevelColType type)
        {
            return List((int)type);
        }

        public static bool ExistGroupName(string name, int type)
        {
            return LevelScoreGroupDB.Instance.Exist(new string[] { "Name", "Type" }, new object[] { name, type });
        }

        public static bool IsExistDefault(int type)
        {
            return LevelScoreGroupDB.Instance.Exist(new string[] { "IsDefault", "Type" }, new object[] { 1, type });
        }

        /// <summary>
        /// 分组的分制；分组不存在时为 0。
        /// </summary>
        public static decimal GetGroupScoreMetric(Guid groupId)
        {
            DataTable table = LevelScoreGroupDB.Instance.GetEntityData(groupId.ToString());
            return table.Rows.Count == 0 ? 0 : DbUtils.GetDecimalValue(table.Rows[0]["LevelScoreMetric"], 0);
        }

        /// <summary>
        /// 分组中最高的等级分值（改小分制时不得低于它）；没有等级时为 0。
        /// </summary>
        public static decimal GetMaxLevelScoreByGroupId(Guid groupId)
        {
            return LevelScoreDB.GetMaxValue(groupId);
        }

        /// <summary>
        /// 分组下是否已有等级。
        /// </summary>
        public static bool IsExistLevelScore(Guid groupId)
        {
            return LevelScoreDB.Instance.Exist("GroupId", groupId);
        }

        /// <summary>
        /// 分组是否已被考核方案引用（作评分等级分组）。
        /// </summary>
        public static bool IsExistRefSolution(Guid groupId, LevelTypeEnum type)
        {
            return SolutionDB.Instance.Exist("LevelScoreGroupId", groupId);
        }

        #endregion
    }

    /// <summary>
    /// 等级分组中的一个等级：名称、编码和分值（FValue）。
    /// </summary>
    public class LevelScore
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的等级（设好 ID 等属性后 Save）。
        /// </summary>
        public LevelScore()
        {
            _entity = EntityRow.New(LevelScoreDB.Instance);
        }

        /// <summary>
        /// 取已有的等级；不存在时抛出异常。
        /// </summary>
        public LevelScore(Guid id)
        {
            _entity = EntityRow.Load(LevelScoreDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(Row["Description"]); }
            set { Row["Description"] = value; }
        }

        public Guid GroupId
        {
            get { return DbUtils.GetGuidValue(Row["GroupId"]); }
            set { Row["GroupId"] = value; }
        }

        /// <summary>
        /// 等级的分值。
        /// </summary>
        public decimal FValue
        {
            get { return DbUtils.GetDecimalValue(Row["FValue"], 0); }
            set { Row["FValue"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 分组下的等级（ID、Name、Code、FValue、Description），按编码。
        /// </summary>
        public void Delete()
        {
            LevelScoreDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 以逗号分隔的等级 ID 对应的名称，以逗号连接。
        /// </summary>
        public static string GetNameByIds(string ids)
        {
            string names = string.Empty;
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    names += (names.Length == 0 ? string.Empty : ",") + new LevelScore(new Guid(id.Trim())).Name;
                }
            }
            return names;
        }

        public static DataTable List(Guid groupId)
        {
            return LevelScoreDB.GetByGroup(groupId);
        }

        /// <summary>
        /// 分组（groupId 为 ID 字符串）下的等级（ID、Name、Code、FValue、Description），按编码。
        /// </summary>
        public static DataTable GetList(string groupId)
        {
            return List(new Guid(groupId));
        }

        public static DataTable GetLevelScoreByGroupId(Guid groupId)
        {
            return LevelScoreDB.GetByGroup(groupId);
        }

        /// <summary>
        /// 等级的分值；等级不存在时为 0。
        /// </summary>
        public static decimal GetPointByLevelID(Guid levelId)
        {
            DataTable table = LevelScoreDB.Instance.GetEntityData(levelId.ToString());
            return table.Rows.Count == 0 ? 0 : DbUtils.GetDecimalValue(table.Rows[0]["FValue"], 0);
        }

        public static bool ExistNameByGroup(Guid groupId, string name)
        {
            return LevelScoreDB.Instance.Exist(new string[] { "GroupId", "Name" }, new object[] { groupId, name });
        }

        #endregion
    }
}
