using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 实际业绩的期间（AP_ActualPeriod）：实际业绩明细（AP_ActualDetail）按期间录入。
    /// </summary>
    public class ActualPeriod
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private ActualPeriod(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static ActualPeriod GetActualPeriod(Guid id)
        {
            EntityRow entity = EntityRow.Find(ActualPeriodDB.Instance, id);
            return entity == null ? null : new ActualPeriod(entity);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(Row["ValidFrom"], DateTime.MinValue); }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(Row["ValidTo"], DateTime.MinValue); }
        }

        #endregion

        #region 方法

        public static void Insert(string name, DateTime validFrom, DateTime validTo)
        {
            EntityRow entity = EntityRow.New(ActualPeriodDB.Instance);
            entity.Row["ID"] = Guid.NewGuid();
            new ActualPeriod(entity).Update(name, validFrom, validTo);
        }

        public void Update(string name, DateTime validFrom, DateTime validTo)
        {
            Row["Name"] = name;
            Row["ValidFrom"] = validFrom;
            Row["ValidTo"] = validTo;
            _entity.Save();
        }

        public void Drop()
        {
            ActualPeriodDB.Instance.Delete(Id.ToString());
        }

        public static bool IsExist(string name)
        {
            return ActualPeriodDB.Instance.Exist("Name", name);
        }

        /// <summary>
        /// 全部期间（ActualPeriod 的 ArrayList），按开始日期。
        /// </summary>
        public static ArrayList List()
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ActualPeriodDB.GetAll().Rows)
            {
                list.Add(GetActualPeriod(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        #endregion
    }

    /// <summary>
    /// 实际业绩明细（AP_ActualDetail：考核对象在某期间、某业务类别下的实际值，值列为登记的业绩项目字段）。
    /// </summary>
    public class ActualDetail
    {
        /// <summary>
        /// 期间是否已有实际业绩明细。
        /// </summary>
        public static bool IsExistData(Guid periodId)
        {
            return ActualPeriodDB.ExistDetail(periodId);
        }

        /// <summary>
        /// 删除一条实际业绩明细。
        /// </summary>
        public static void Drop(Guid id)
        {
            ActualPeriodDB.DropDetail(id);
        }
    }
}
