using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评估表方案的设置方式（AP_ConfigureItemScheme.FSettingType）。
    /// </summary>
    public enum SettingTypes
    {
        /// <summary>协同（复制方案时新方案所用）</summary>
        Synergy = 1 // 推断
    }

    /// <summary>
    /// 评估表方案的项目类型（AP_ConfigureItemType）：方案下按编码 FCode 分的类型（见 ConfigItemType：0 内容块，1 个人信息，
    /// 2 考核内容，3 考核等级，4 考评说明，5 显示方式）。
    /// </summary>
    public class APConfigureItemType
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public APConfigureItemType()
        {
            _entity = EntityRow.New(ConfigureItemTypeDB.Instance);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid SchemeID
        {
            get { return DbUtils.GetGuidValue(Row["FSchemeID"]); }
            set { Row["FSchemeID"] = value; }
        }

        public int Code
        {
            get { return DbUtils.GetInt32Value(Row["FCode"], 0); }
            set { Row["FCode"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["FName"]); }
            set { Row["FName"] = value; }
        }

        public string Name_CHT
        {
            get { return DbUtils.GetStringValue(Row["FName_CHT"]); }
            set { Row["FName_CHT"] = value; }
        }

        public string Name_EN
        {
            get { return DbUtils.GetStringValue(Row["FName_EN"]); }
            set { Row["FName_EN"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 方案的项目类型（FID、FSchemeID、FCode、FName、FName_CHT、FName_EN），按编码。
        /// </summary>
        public DataTable GetItemTypeInfoBySchemeID(Guid schemeId)
        {
            return ConfigureItemTypeDB.GetByScheme(schemeId);
        }

        #endregion
    }

    /// <summary>
    /// 评估表方案的项目（AP_ConfigureItemObjective）：项目类型下的一项，指向表 FRefTableName 的字段（或内容块）FRefFieldName，
    /// 按 FSequence 排列，FIsDisplay 1 显示，以 FDefinedName 为标题。
    /// </summary>
    public class APConfigureItemObjective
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
        /// 新的项目（也用来调用查询的方法）。
        /// </summary>
        public APConfigureItemObjective()
        {
            _entity = EntityRow.New(ConfigureItemObjectiveDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public APConfigureItemObjective(Guid id)
        {
            _entity = EntityRow.Load(ConfigureItemObjectiveDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid ItemTypeId
        {
            get { return DbUtils.GetGuidValue(Row["FItemTypeID"]); }
            set { Row["FItemTypeID"] = value; }
        }

        public string RefTableName
        {
            get { return DbUtils.GetStringValue(Row["FRefTableName"]); }
            set { Row["FRefTableName"] = value; }
        }

        public string RefFieldName
        {
            get { return DbUtils.GetStringValue(Row["FRefFieldName"]); }
            set { Row["FRefFieldName"] = value; }
        }

        public int Sequence
        {
            get { return DbUtils.GetInt32Value(Row["FSequence"], 0); }
            set { Row["FSequence"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["FName"]); }
            set { Row["FName"] = value; }
        }

        public string Name_Cht
        {
            get { return DbUtils.GetStringValue(Row["FName_CHT"]); }
            set { Row["FName_CHT"] = value; }
        }

        public string Name_En
        {
            get { return DbUtils.GetStringValue(Row["FName_EN"]); }
            set { Row["FName_EN"] = value; }
        }

        public int IsDisplay
        {
            get { return DbUtils.GetInt32Value(Row["FIsDisplay"], 0); }
            set { Row["FIsDisplay"] = value; }
        }

        public string DefinedName
        {
            get { return DbUtils.GetStringValue(Row["FDefinedName"]); }
            set { Row["FDefinedName"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(Row["FRemark"]); }
            set { Row["FRemark"] = value; }
        }

        public int ElementWidth
        {
            get { return DbUtils.GetInt32Value(Row["FElementWidth"], 0); }
            set { Row["FElementWidth"] = value; }
        }

        public int IsEditable
        {
            get { return DbUtils.GetInt32Value(Row["FIsEditable"], 0); }
            set { Row["FIsEditable"] = value; }
        }

        #endregion

        #region 方法

        public void SaveItem()
        {
            _entity.Save();
        }

        /// <summary>
        /// 方案的全部项目：项目的列（FID、FItemTypeID、FRefTableName、FRefFieldName、FSequence、FName…、FIsDisplay、FDefinedName、
        /// FRemark、FElementWidth、FIsEditable）与类型编码 FCode、该语言（zh-cht、en，其他为默认）的类型名 FTypeName 和项目名 FItemName。
        /// </summary>
        public DataTable GetItemInfoData(Guid schemeId, string cultureName)
        {
            return ConfigureItemObjectiveDB.GetByScheme(schemeId, cultureName, null, false);
        }

        /// <summary>
        /// 方案中类型编码为 typeCode（ConfigItemType）的项目，列同上。
        /// </summary>
        public DataTable GetItemInfoData(Guid schemeId, int typeCode)
        {
            return ConfigureItemObjectiveDB.GetByScheme(schemeId, string.Empty, typeCode, false);
        }

        /// <summary>
        /// 方案中显示的项目，列同上（名称按 cultureName）。
        /// </summary>
        public DataTable GetDisplayItemInfoData(Guid schemeId, string cultureName)
        {
            return ConfigureItemObjectiveDB.GetByScheme(schemeId, cultureName, null, true);
        }

        /// <summary>
        /// 项目类型下的项目（项目的全部列），按顺序。
        /// </summary>
        public DataTable GetItemInfoDataByTypeId(Guid itemTypeId)
        {
            return ConfigureItemObjectiveDB.GetByType(itemTypeId);
        }

        /// <summary>
        /// 自定义评估表的个人信息：一行，列为个人信息项目所指的字段（EmpName、EmpCode、UnitName、PositionName、JobName、
        /// EmpInCompanyDate）。
        /// </summary>
        public static DataTable GetEmpInfoForCustom(Guid empId)
        {
            return ConfigureItemObjectiveDB.GetEmpInfo(empId);
        }

        /// <summary>
        /// 已结束周期的评估表的个人信息（列同 GetEmpInfoForCustom）；周期结束时的员工信息没有另存，取员工现在的信息。
        /// </summary>
        public static DataTable GetEmpHistoryInfoForCustom(Guid periodId, Guid empId)
        {
            return ConfigureItemObjectiveDB.GetEmpInfo(empId);
        }

        /// <summary>
        /// 评估表的考核等级块：一行（appraiseLevelID、appraiseLevel、FSelfconfirm、FSuperiorconfirm、FConfirmdate），
        /// 取自考核对象在周期中的汇总结果（AP_Gather）；尚无结果时各列为空。
        /// </summary>
        public static DataTable GetAppraiseLevelInfoForCustom(Guid periodId, Guid empId)
        {
            return GetAppraiseLevelInfoForCustom(periodId, empId, false);
        }

        /// <summary>
        /// 同上；isComplete（周期已结束）时取归档的汇总结果（APD_Gather，只存等级名称）。
        /// </summary>
        public static DataTable GetAppraiseLevelInfoForCustom(Guid periodId, Guid empId, bool isComplete)
        {
            return ConfigureItemObjectiveDB.GetAppraiseLevel(periodId, empId, isComplete);
        }

        /// <summary>
        /// 把项目类型 oldItemTypeId 的项目照原样复制到 newItemTypeId 之下（新的 ID）。
        /// </summary>
        public void InsertItemByTypeId(Guid newItemTypeId, Guid oldItemTypeId)
        {
            DataTable items = ConfigureItemObjectiveDB.GetByType(oldItemTypeId);
            foreach (DataRow row in items.Rows)
            {
                row["FID"] = Guid.NewGuid();
                row["FItemTypeID"] = newItemTypeId;
                row.AcceptChanges();
                row.SetAdded();
            }
            ConfigureItemObjectiveDB.Instance.Save(items);
        }

        #endregion
    }

    /// <summary>
    /// 绩效面谈记录的项目（评估表方案的项目，见 APConfigureItemObjective）：面谈记录页按 ID 认出各项，以 DefinedName 为标题。
    /// </summary>
    [Serializable]
    public class APConfigureItemTalkRecord
    {
        private readonly DataRow _row;

        internal APConfigureItemTalkRecord(DataRow row)
        {
            _row = row;
        }

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["FID"]); }
        }

        public Guid ItemTypeId
        {
            get { return DbUtils.GetGuidValue(_row["FItemTypeID"]); }
        }

        public string DefinedName
        {
            get { return DbUtils.GetStringValue(_row["FDefinedName"]); }
        }

        /// <summary>
        /// 集合中 ID 为 id 的项目；没有时为 null。
        /// </summary>
        public static APConfigureItemTalkRecord GetItemInstance(APConfigureItemTalkRecordCollection collection, Guid id)
        {
            foreach (APConfigureItemTalkRecord item in collection)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 绩效面谈记录的项目集合。
    /// </summary>
    [Serializable]
    public class APConfigureItemTalkRecordCollection : CollectionBase
    {
        public APConfigureItemTalkRecord this[int index]
        {
            get { return (APConfigureItemTalkRecord)List[index]; }
        }

        public int Add(APConfigureItemTalkRecord item)
        {
            return List.Add(item);
        }

        /// <summary>
        /// 方案 schemeId 的项目，按类型编码与顺序；includeHidden 为假时只取显示的项目。
        /// </summary>
        public static APConfigureItemTalkRecordCollection GetItemCollection(Guid schemeId, bool includeHidden)
        {
            APConfigureItemTalkRecordCollection collection = new APConfigureItemTalkRecordCollection();
            foreach (DataRow row in ConfigureItemObjectiveDB.GetByScheme(schemeId, string.Empty, null, !includeHidden).Rows)
            {
                collection.Add(new APConfigureItemTalkRecord(row));
            }
            return collection;
        }

        /// <summary>
        /// 项目类型 itemTypeId 下的项目。
        /// </summary>
        public APConfigureItemTalkRecordCollection FiltrateItemCollection(Guid itemTypeId)
        {
            APConfigureItemTalkRecordCollection collection = new APConfigureItemTalkRecordCollection();
            foreach (APConfigureItemTalkRecord item in List)
            {
                if (item.ItemTypeId == itemTypeId)
                {
                    collection.Add(item);
                }
            }
            return collection;
        }
    }
}
