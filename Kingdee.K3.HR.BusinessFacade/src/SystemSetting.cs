/*
 * Gives remote callers a thin layer over system settings and system parameters, and passes most
 * calls straight to SystemSettingDB or HrSystemProfileUtils. The read methods that inspect a
 * returned DataTable take FValue from its first row, and return an empty string, null or false
 * when no table or no row comes back. GetK3HRWebUrl loads the K3HR settings once and picks a value
 * in memory, and any exception there is logged and turned into an empty string.
 */
using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.DataAccess.Public;


namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets remoting clients hold a proxy while calls run on the
    /// object's side. The class keeps no fields, so calls share no state.
    /// </summary>
    public class SystemSetting : MarshalByRefObject, ISystemSetting
    {
        public DataTable GetSystemSettings(int adminID, string keyValue)
        {
            return DataAccess.SystemSettingDB.GetSystemSettings(adminID, keyValue);
        }

        /// <summary>
        /// 取得K3HR的web路径
        /// </summary>
        /// <param name="adminID">当前管理员帐号id</param>
        /// <returns>hr的web路径</returns>
        public string GetK3HRWebUrl(int adminID)
        {
            string result = string.Empty;

            try
            {
                // Passes -1 rather than adminID and does the choosing by user in memory below, so
                // the returned table must have FUserID and FValue columns.
                DataTable dtSettings = DataAccess.SystemSettingDB.GetSystemSettings(-1, "K3HR");

                //取本管理员的地址,如没有设置为default
                if (dtSettings != null && dtSettings.Rows.Count > 0)
                {
                    DataView dv = new DataView(dtSettings);
                    // The ID goes in as a quoted string, so for adminID 5 the filter is
                    // FUserID='5'. If nothing matches, the same DataView is reused with a second
                    // filter.
                    dv.RowFilter = "FUserID='" + adminID + "'";
                    if (dv.Count > 0)
                    {
                        result = dv[0]["FValue"].ToString();
                    }
                    else
                    {
                        // Second choice is the row stored for user 16394. If that is also absent,
                        // the first row of the unfiltered table is used, whichever user it belongs
                        // to.
                        dv.RowFilter = "FUserID='16394'";
                        if (dv.Count > 0)
                        {
                            result = dv[0]["FValue"].ToString();
                        }
                        else
                        {
                            result = dtSettings.Rows[0]["FValue"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing column or a failed query is logged here and never reaches the caller.
                // The empty result is the same one returned when there are no settings at all.
                LogProxy.Write(ex.Message, ex);
                result = string.Empty;
            }

            return result;

        }

        public void InsertSystemSettings(int adminID, string keyName, string setting)
        {
            DataAccess.SystemSettingDB.InsertSystemSettings(adminID, keyName, setting);
        }

        public void UpdateSystemSettings(int adminID, string keyName, string setting)
        {
            DataAccess.SystemSettingDB.UpdateSystemSettings(adminID, keyName, setting);
        }

        /// <summary>
        /// 计划任务是否启用
        /// </summary>
        public string GetPlanEnableStatus()
        {
            return HrSystemProfileUtils.GetSystemParameter("PlanEnableStatus");
        }

        public bool IsSystemProfileSetTrue(string type)
        {
            bool isSetTrue = false;
            DataTable table = SystemSettingDB.GetSysParamValue(type);
            // Only a first-row FValue that trims to exactly "1" counts as set. "0", "true", a
            // database NULL or no row at all all give false.
            if (table != null && table.Rows.Count != 0 && table.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                isSetTrue = true;
            }
            return isSetTrue;
        }

        /// <summary>
        /// 读取系统参数值
        /// </summary>
        /// <param name="key">"SQLServer"SQLServer版本:1-SQL2005,2-SQL2000等</param>
        /// <returns>object</returns>
        public object GetSysParamValue(string key)
        {
            object value = null;
            DataTable table = SystemSettingDB.GetSysParamValue(key);
            if (table != null && table.Rows.Count != 0)
            {
                // The raw cell is returned, so a database NULL comes back as DBNull.Value, and
                // null means no row was found.
                value = table.Rows[0]["FValue"];
            }

            return value;
        }

        /// <summary>
        /// 修改系统参数值
        /// </summary>
        /// <param name="sysKey"></param>
        /// <param name="sysValue"></param>
        public void UpdateSysParamValue(string sysKey, string sysValue)
        {
            HrSystemProfileUtils.SaveSystemParameter(sysKey, sysValue);
        }

        public void UpdateSysParamValue(string sysCategory, string sysKey, string sysValue)
        {
            HrSystemProfileUtils.SaveSystemParameter(sysCategory, sysKey, sysValue);
        }

        //读取系统参数值
        //FCategory=P :工资模块的参数 如:A019 - 适当放宽保险金额的精度要求
        //FCategory=I :系统初始设置参数 如:SID022 - 工资单主键产生
        public string GetSysParamValue(string category, string key)
        {
            string result = "";

            DataTable table = SystemSettingDB.GetSysParamValue(category, key);
            if (table != null && table.Rows.Count != 0)
            {
                Object obj = table.Rows[0]["FValue"];
                // A database NULL reads as DBNull.Value, which is not null and whose ToString is
                // empty, so it also yields an empty string.
                if (obj != null)
                {
                    result = obj.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// 读取系统必填项型字段设置
        /// </summary>
        public DataTable GetFieldSetting(Guid id)
        {
            return DataAccess.SystemSettingDB.GetFieldSetting(id);
        }


        /// <summary>
        /// 读取必填字段
        /// </summary>
        public DataTable GetMustFillFields()
        {
            return DataAccess.SystemSettingDB.GetMustFillFields();
        }
    }
}
