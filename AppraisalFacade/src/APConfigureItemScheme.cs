using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评估表方案（AP_ConfigureItemScheme，列名如列表页所读：FID、FCode、FName、FStatus、FRemark）：考核周期所用的评估表格式（AP_Periods.FConfigureItemSchemeID）；
    /// FDefault 1 为默认方案，FSettingType 为设置方式（SettingTypes）。默认的和已被周期引用的方案不能改名、删除。
    /// </summary>
    public class APConfigureItemScheme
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
        /// 新的方案（也用来调用列表与检查的方法）。
        /// </summary>
        public APConfigureItemScheme()
        {
            _entity = EntityRow.New(ConfigureItemSchemeDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public APConfigureItemScheme(Guid id)
        {
            _entity = EntityRow.Load(ConfigureItemSchemeDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["FCode"]); }
            set { Row["FCode"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["FName"]); }
            set { Row["FName"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(Row["FRemark"]); }
            set { Row["FRemark"] = value; }
        }

        public string VersionNumber
        {
            get { return DbUtils.GetStringValue(Row["FVersionNumber"]); }
            set { Row["FVersionNumber"] = value; }
        }

        public int Default
        {
            get { return DbUtils.GetInt32Value(Row["FDefault"], 0); }
            set { Row["FDefault"] = value; }
        }

        /// <summary>
        /// 方案的设置方式（SettingTypes）。
        /// </summary>
        public int SettingType
        {
            get { return DbUtils.GetInt32Value(Row["FSettingType"], 0); }
            set { Row["FSettingType"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 删除方案及其项目类型、项目与小结构造。
        /// </summary>
        public void Delete()
        {
            ConfigureItemTypeDB.DeleteByScheme(ID);
            ConfigureItemSchemeDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 全部方案（FID、FCode、FName、FRemark、FVersionNumber、FDefault、FStatus），按编码。
        /// </summary>
        public DataTable GetSchemeList()
        {
            return ConfigureItemSchemeDB.GetAll();
        }

        /// <summary>
        /// 方案列表页的数据（列同 GetSchemeList）。
        /// </summary>
        public DataTable GetDetailSchemeList()
        {
            return ConfigureItemSchemeDB.GetAll();
        }

        public bool IsDefault(Guid id)
        {
            return ConfigureItemSchemeDB.Instance.Exist(new string[] { "FID", "FDefault" }, new object[] { id, 1 });
        }

        /// <summary>
        /// 是否有考核周期用了该方案。
        /// </summary>
        public bool IsUsed(Guid id)
        {
            return PeriodDB.Instance.Exist("FConfigureItemSchemeID", id);
        }

        public bool IsExistSchemeName(string name)
        {
            return ConfigureItemSchemeDB.Instance.Exist("FName", name);
        }

        /// <summary>
        /// 除 id 外是否已有同名方案。
        /// </summary>
        public bool IsExistSchemeName(Guid id, string name)
        {
            return ConfigureItemSchemeDB.ExistOther(id, "FName", name);
        }

        public bool IsExistSchemeCode(string code)
        {
            return ConfigureItemSchemeDB.Instance.Exist("FCode", code);
        }

        public bool IsExistSchemeCode(Guid id, string code)
        {
            return ConfigureItemSchemeDB.ExistOther(id, "FCode", code);
        }

        #endregion
    }

    public partial class Period
    {
        /// <summary>
        /// 周期所用的评估表方案；未指定时为 null。
        /// </summary>
        public APConfigureItemScheme ConfigureItemScheme
        {
            get
            {
                Guid id = DbUtils.GetGuidValue(_row["FConfigureItemSchemeID"]);
                return id == Guid.Empty ? null : new APConfigureItemScheme(id);
            }
        }
    }
}
