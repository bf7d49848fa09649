using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 报表过滤方案服务(客户端的过滤方案窗体、ParseDataRow 经 Remoting 调用)：方案的读取、新建、修改、删除、默认与公用设置
    /// </summary>
    public class ConditionOfSelect : MarshalByRefObject, IConditionOfSelect
    {
        private readonly ConditionOfSelectDB _conditionDB = new ConditionOfSelectDB();

        public DataTable GetPUBFilterSchemaDT(string reportName, Guid userID)
        {
            return _conditionDB.GetPUBFilterSchemaDT(reportName, userID);
        }

        public DataTable GetPUBFilterSchemaDT(string reportName, int status)
        {
            return _conditionDB.GetPUBFilterSchemaDT(reportName, status);
        }

        public DataTable GetPuBFilterSchema(Guid schemaID)
        {
            return _conditionDB.GetPuBFilterSchema(schemaID);
        }

        public DataTable GetHolidayType(string valueField, string textField)
        {
            return _conditionDB.GetHolidayType(valueField, textField);
        }

        public DataTable GetFiltrateCtrlSource(string tableName, string valueField, string textField, string where)
        {
            return _conditionDB.GetFiltrateCtrlSource(tableName, valueField, textField, where);
        }

        /// <summary>
        /// 组织单元的长代码
        /// </summary>
        public string GetGroupKeyValue(string unitID)
        {
            return new F7UnitDB().GetGroupKeyValue(unitID, string.Empty);
        }

        public void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime,
            bool sendResult, string content, string conditions, string sorts, string projects)
        {
            _conditionDB.CreateSchema(id, creatorId, name, reportName, isPublic, runOnTime, sendResult, content, conditions, sorts, projects);
        }

        public void UpdateSchema(Guid id, bool isPublic, bool runOnTime, bool sendResult, string content,
            string conditions, string sorts, string projects)
        {
            _conditionDB.UpdateSchema(id, isPublic, runOnTime, sendResult, content, conditions, sorts, projects);
        }

        public void Drop(Guid id)
        {
            _conditionDB.Drop(id);
        }

        public void SetAsDefault(Guid schemeID, Guid userID, string reportName, bool isDefualt)
        {
            _conditionDB.SetAsDefault(schemeID, userID, reportName, isDefualt);
        }

        public void SetAsPublic(Guid schemeID)
        {
            _conditionDB.SetAsPublic(schemeID);
        }

        public bool ExistUserScheme(string schemeName, Guid userID, string reportName)
        {
            return _conditionDB.ExistUserScheme(schemeName, userID, reportName);
        }

        public bool ExistUserSchemeToPublic(string schemeName, Guid userID, string reportName)
        {
            return _conditionDB.ExistUserSchemeToPublic(schemeName, userID, reportName);
        }

        public void RenameUserScheme(string schemeName, Guid userID, string reportName, string newSchemeName, bool isPublic)
        {
            _conditionDB.RenameUserScheme(schemeName, userID, reportName, newSchemeName, isPublic);
        }

        public void SetFilterFlag(List<Guid> schemeID, List<int> flag)
        {
            _conditionDB.SetFilterFlag(schemeID, flag);
        }

        public DataTable GetReportDT(string sql)
        {
            return _conditionDB.GetReportDT(sql);
        }
    }
}
