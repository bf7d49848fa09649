/*
 * Base page for employee service operations that are submitted as a workflow process. A subclass
 * supplies the Service and fills the process data in PutData. Operate creates the process data for
 * the service's process, lets PutData fill it, and submits it. The SetProcessData helpers map a
 * field name to a process form key and write either a value or an ID. The overloads without a
 * table first make sure the process is published.
 */
using System;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.Erp.Base.Workflow;
using System.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Human;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 职员服务页面基类
    /// </summary>
    abstract public class ServiceOperationPage : KDBasePage
    {
        protected abstract Kingdee.ERP.HRMS.Human.Service Service { get; }

        protected Guid ProcessId
        {
            // The ID is computed anew from the Service on every read and is never cached.
            get { return new Guid(new Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation(Service).GetProcessId()); }
        }

        protected bool IsAutoSynPa
        {
            get
            {
                // Reads false until a value has been stored in ViewState.
                return ViewState["IsAutoSynPa"] == null ? false : (bool)ViewState["IsAutoSynPa"];
            }
            set { ViewState["IsAutoSynPa"] = value; }
        }

        /// <summary>
        /// Lives on the page instance, so the publish check runs at most once per request.
        /// </summary>
        bool isPublish;
        protected void CheckProcess()
        {
            if (!isPublish)
            {
                string processId = ProcessId.ToString();
                ProcessManage processManage = new ProcessManage();
                // An unpublished process is released and its key data defined before the flag is
                // set. A published process is left as it is.
                if (!processManage.GetPublishStatus(this.ConnectionInfo, processId))
                {
                    processManage.ProceDefRelease(this.ConnectionInfo, processId);
                    Service.BizInfoHandler.DefineKeyData(processId, Service);
                }
                isPublish = true;
            }
        }

        protected void SetProcessData(String name, String value, IProcessData data)
        {
            CheckProcess();
            ProcessFormKeyData processFormKeyData = ProcessFormKeyData.GetInstance(ProcessId, name);
            // Names with no matching form key are skipped without error.
            if (processFormKeyData != null)
            {
                data.SetValue(processFormKeyData, value);
            }
        }

        protected void SetProcessDataID(String name, String value, IProcessData data)
        {
            CheckProcess();
            ProcessFormKeyData processFormKeyData = ProcessFormKeyData.GetInstance(ProcessId, name);
            if (processFormKeyData != null)
            {
                data.SetValueID(processFormKeyData, value);
            }
        }

        protected void SetProcessData(DataTable dt, String name, String value, IProcessData data)
        {
            // The key comes from a table the caller supplies, so CheckProcess is not called here.
            // Only the first matching row is used.
            DataRow[] rows = dt.Select("name='" + EscapeFilterValue(name) + "'");
            if (rows.Length > 0)
            {
                ProcessFormKeyData processFormKeyData = new ProcessFormKeyData(rows[0]);
                if (processFormKeyData != null)
                {
                    data.SetValue(processFormKeyData, value);
                }
            }
        }

        protected void SetProcessDataID(DataTable dt, String name, String value, IProcessData data)
        {
            DataRow[] rows = dt.Select("name='" + EscapeFilterValue(name) + "'");
            if (rows.Length > 0)
            {
                ProcessFormKeyData processFormKeyData = new ProcessFormKeyData(rows[0]);
                if (processFormKeyData != null)
                {
                    data.SetValueID(processFormKeyData, value);
                }
            }
        }

        private static string EscapeFilterValue(String value)
        {
            // Doubles single quotes so the name stays inside the quoted filter literal: a'b
            // becomes a''b, giving name='a''b'.
            return value == null ? null : value.Replace("'", "''");
        }

        abstract protected void PutData(int index, IProcessData data);

        protected void Operate(int index)
        {
            // The data is created for the process ID, filled by the subclass, then submitted. The
            // index is passed through to PutData unchanged.
            IProcessData data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());

            PutData(index, data);

            ServiceOperation so = new ServiceOperation(data, Service);
            so.Submit();
        }
    }
}
