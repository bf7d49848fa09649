/*
 * Reads and writes HRMS settings kept as category, key and value rows in t_SystemProfile, plus a
 * service address kept in t_UserDataFlowProfile, and exposes them as static helpers. Reads mostly
 * run a scalar or select query right here, while writes are handed to BaseInfoDBUpdate. Because of
 * that split, each property getter and setter goes to the database on every access, with nothing
 * cached. The headcount text and the per-position check both first consult the system-wide
 * PositionSetting flag through GetSysParamValue. ImportDataForHrPlan rebuilds the plan tables and
 * copies the GL year into the HRMS year, and that copied year is what HrPlanInfoHasImported later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using System.Linq;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// Holds no instance state: apart from the empty constructor, every method and property is
    /// static, so callers use the class name directly.
    /// </summary>
    public class BaseInfo
    {
        public BaseInfo()
        { }
        /// <summary>
        /// 获得当前岗位预算年份
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentYear()
        {
            // The scalar query yields the first column of the first matching row, so a missing
            // CurrentYear row gives null.
            string sql = @"
							SELECT FValue 
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'CurrentYear'
						";
            DbInfo dc = new DbInfo();
            object currentYear = dc.RunScalarCommand(sql);
            // A missing row maps to 0, which callers can treat as "no budget year set" instead of
            // getting a conversion on null.
            if (currentYear == null)
            {
                return 0;
            }
            else
            {
                return DbUtils.GetInt32Value(currentYear);
            }
        }
        /// <summary>
        /// 获得岗位锁定状态
        /// </summary>
        /// <returns></returns>
        public static string GetLockStatus()
        {
            string sql = @"
							SELECT FValue 
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'LockStatus'
						";
            // Unlike the neighbouring getters, this one goes through DbUtils directly rather than
            // a DbInfo instance; the result is still passed to GetStringValue for conversion.
            object lockStatus = DbUtils.RunScalarCommand(sql);

            return DbUtils.GetStringValue(lockStatus);
        }
        /// <summary>
        /// 获得人力资源编制计划启用状态
        /// </summary>
        /// <returns></returns>
        public static string GetPlanEnableStatus()
        {
            string sql = @"
							SELECT FValue 
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'PlanEnableStatus'
						";
            DbInfo dc = new DbInfo();
            object planEnableStatus = dc.RunScalarCommand(sql);

            return DbUtils.GetStringValue(planEnableStatus);
        }

        public static bool GetIsRedeployAdjustPay()
        {
            string sql = @"
							SELECT FValue 
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'IsRedeployAdjustPay'
						";
            DbInfo dc = new DbInfo();
            object isRedeployAdjustPay = dc.RunScalarCommand(sql);

            // The stored text is turned into a bool by DbUtils.GetBooleanValue, so which strings
            // count as true depends on that helper, not on this query.
            return DbUtils.GetBooleanValue(isRedeployAdjustPay);
        }

        /// <summary>
        /// 获得人力资源编制计划管理模式
        /// </summary>
        /// <returns></returns>
        public static string GetPlanManageModel()
        {
            string sql = @"
							SELECT FValue 
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'PlanManageModel'
						";
            DbInfo dc = new DbInfo();
            object planManageModel = dc.RunScalarCommand(sql);

            return DbUtils.GetStringValue(planManageModel);
        }

        public static bool DBHasBeenUsed()
        {
            // Counts GL CurrentYear rows whose value differs from '0000', so any real GL year
            // makes the count positive and the method return true.
            string sql = @"
							SELECT COUNT(*)
								FROM t_SystemProFile
							WHERE FCategory = 'GL' AND FKey = 'CurrentYear' AND FValue <> '0000'
						";
            DbInfo dc = new DbInfo();
            object rowCount = dc.RunScalarCommand(sql);
            if (DbUtils.GetInt32Value(rowCount) <= 0)
            {
                return false;
            }
            return true;
        }

        public static bool HrPlanInfoHasImported()
        {
            // Same test as DBHasBeenUsed but on the HRMS category. ImportDataForHrPlan copies the
            // GL year into this row, so after an import with a real GL year this turns true.
            string sql = @"
							SELECT COUNT(*)
								FROM t_SystemProFile
							WHERE FCategory = 'HRMS' AND FKey = 'CurrentYear' AND FValue <> '0000'
						";
            DbInfo dc = new DbInfo();
            object rowCount = dc.RunScalarCommand(sql);
            if (DbUtils.GetInt32Value(rowCount) <= 0)
            {
                return false;
            }
            return true;
        }
        public static void ImportDataForHrPlan()
        {
            // All statements go into one newline-separated batch handed to BaseInfoDBUpdate in a
            // single call, so they reach the database together and in this order.
            StringBuilder sql = new StringBuilder();
            // The HRMS CurrentYear is overwritten with the first GL CurrentYear value. If the GL
            // row is missing, the subquery yields NULL and the HRMS value becomes NULL.
            sql.Append("UPDATE t_SystemProfile SET FValue = (SELECT TOP 1 FValue FROM t_SystemProfile WHERE FCategory='GL' AND FKey = 'CurrentYear') WHERE FCategory = 'HRMS' AND FKey = 'CurrentYear'");
            sql.Append("\n");
            // Both tables are emptied before the inserts; without the DELETE, repeating the import
            // would add a second full set of plan rows.
            sql.Append("DELETE FROM Org_PositionPlan");
            sql.Append("\n");
            sql.Append("DELETE FROM HM_EmployeePool");
            sql.Append("\n");
            // Every position in the view gets one row for FMonth '0' and one for each of '1'
            // through '12', so 13 rows per position. For example, 5 positions give 65 rows, each
            // with Qty taken from the trimmed NeedingNumber, and CheckStatus and IsDeleted both
            // '0'.
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '0', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '1', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '2', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '3', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '4', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '5', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '6', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '7', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '8', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '9', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '10', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '11', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            sql.Append("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) SELECT SourceID, CurrentYear, '12', RTRIM(LTRIM(NeedingNumber)), '0', '0' FROM v_Report_OriginalHrPlan");
            sql.Append("\n");
            BaseInfoDBUpdate db = new BaseInfoDBUpdate();
            db.ImportDataForHrPlan(sql.ToString());
        }

        /// <summary>
        /// 获得或设置人力资源编制计划管理模式
        /// </summary>
        public static string HrPlanManageModel
        {
            // Each read re-queries the database through GetPlanManageModel, so a value written by
            // the setter is seen on the next get.
            get
            {
                return BaseInfo.GetPlanManageModel();
            }
            set
            {
                // A new BaseInfoDBUpdate is created per assignment; the write itself is performed
                // there.
                BaseInfoDBUpdate db = new BaseInfoDBUpdate();
                db.SetPlanManageModel(value);
            }
        }
        /// <summary>
        /// 获得或设置人力资源编制计划启用状态
        /// </summary>
        public static string HrPlanEnableStatus
        {
            // Reading and writing go through different classes: GetPlanEnableStatus for the get,
            // BaseInfoDBUpdate.SetPlanEnableStatus for the set.
            get
            {
                return BaseInfo.GetPlanEnableStatus();
            }
            set
            {
                BaseInfoDBUpdate db = new BaseInfoDBUpdate();
                db.SetPlanEnableStatus(value);
            }
        }

        /// <summary>
        /// 获得或设置调动时是否调整薪酬
        /// </summary>
        public static bool IsRedeployAdjustPay
        {
            // The bool returned here comes from DbUtils.GetBooleanValue on the raw stored text,
            // while the setter passes the bool on to BaseInfoDBUpdate.
            get
            {
                return BaseInfo.GetIsRedeployAdjustPay();
            }
            set
            {
                BaseInfoDBUpdate db = new BaseInfoDBUpdate();
                db.SetIsRedeployAdjustPay(value);
            }
        }

        /// <summary>
        /// 获得或设置HR编制计划锁定状态
        /// </summary>
        public static string HrPlanLockStatus
        {
            // Reads the LockStatus key; the setter writes through SetPlanLockStatus.
            get
            {
                return BaseInfo.GetLockStatus();
            }
            set
            {
                BaseInfoDBUpdate db = new BaseInfoDBUpdate();
                db.SetPlanLockStatus(value);
            }
        }
        /// <summary>
        /// 保存系统参数设置
        /// </summary>
        public static void SaveSysParamSetting(string fkey, string fvalue)
        {
            // Saving is delegated entirely; this wrapper only forwards the key and value.
            BaseInfoDBUpdate db = new BaseInfoDBUpdate();
            db.SaveSysParamSetting(fkey, fvalue);
        }
        /// <summary>
        /// 获取系统参数值
        /// </summary>
        public static DataTable GetSysParamValue(string fkey)
        {
            // The two '?' placeholders are positional, so the parameters below must stay in the
            // same order: category first, then key.
            string strSql = @"
						select FKey,FValue from t_SystemProfile where FCategory = ? and FKey = ?
					";
            DataTable dt;
            // The category is fixed to "HRMS", and both parameters are declared as nvarchar of
            // length 30.
            DbUtils.RunSelectCommand(strSql, out dt,
                DbUtils.MakeNVarCharInParam("FCategory", "HRMS", 30),
                DbUtils.MakeNVarCharInParam("FKey", fkey, 30));
            return dt;
        }


        /// <summary>
        /// 获取系统参数值
        /// </summary>
        /// <param name="keyList"></param>
        /// <returns></returns>
        public static DataTable GetSystemParamValue(List<string> keyList)
        {
            // Same lookup as GetSysParamValue but for many keys at once, with the category again
            // fixed to "HRMS".
            return BaseInfoDB.GetSystemParamValue("HRMS", keyList);
        }

        /// <summary>
        /// 获取布尔类配置参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool GetBooleanValue(string key, bool defaultValue)
        {
            DataTable dt = GetSysParamValue(key);
            // No row means the key was never saved, so the caller's default applies; a saved value
            // is true only when its trimmed text is exactly "1", so " 1 " is true and "true" is
            // false.
            if (dt.Rows.Count == 0)
            {
                return defaultValue;
            }
            else
            {
                return dt.Rows[0]["FValue"].ToString().Trim() == "1";
            }
        }

        /// <summary>
        /// 职位编制属性描述
        /// </summary>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public static string GetPositionSettingText(Guid positionId)
        {
            string desc = string.Empty;
            // The system-wide flag decides first. If it forbids exceeding headcount, the
            // position's own setting is never read.
            if (!IsSystemSetPostionCanBeyond())
            {
                desc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("注：系统设置职位编制属性为不允许占编制人数超过职位编制数。", "009004027486");
            }
            else
            {
                // With the system flag on and no position given, it returns at once with the
                // system-level text. For example, flag "1" and Guid.Empty give the "system allows"
                // message.
                if (positionId == Guid.Empty)
                {
                    return Kingdee.ERP.HRMS.Common.HRResource.GetResource("注：系统设置职位编制属性为允许占编制人数超过职位编制数。", "009004027487");
                }
                else
                {
                    // Here the system allows exceeding, so the position's own IsAllowExceed
                    // decides between the two position-level messages.
                    if (IsPositionSettingCanBeyond(positionId))
                    {
                        desc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("注：职位编制属性为允许占编制人数超过职位编制人数。", "009004027484");
                    }
                    else
                    {
                        desc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("注：职位编制属性为不允许占编制人数超过职位编制数。", "009004027485");
                    }
                }
            }
            return desc;
        }
        /// <summary>
        /// 判断职位编制设置是否允许超编
        /// </summary>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public static bool IsPositionSettingCanBeyond(Guid positionId)
        {
            // The system setting overrides every position: when it is off, even a position with
            // IsAllowExceed set to 1 gets false.
            if (!IsSystemSetPostionCanBeyond())
            {
                return false;
            }
            //设置了职位
            if (positionId != Guid.Empty)
            {
                // Loads the position by id and checks its flag; only the value 1 allows exceeding,
                // and any other value forbids it.
                Position position = new Position(positionId);
                if (position.IsAllowExceed == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With no position given, the system-wide permission alone decides, so this is
                // true.
                return true;
            }
        }
        /// <summary>
        /// 系统参数设置里是否允许超编
        /// </summary>
        /// <returns></returns>
        public static bool IsSystemSetPostionCanBeyond()
        {
            bool IsCanbeyond = false;

            DataTable dt = GetSysParamValue("PositionSetting");
            // A null table or no PositionSetting row leaves the default of false, so exceeding
            // headcount is forbidden unless the key is saved as "1".
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    IsCanbeyond = true;
                }
            }
            return IsCanbeyond;
        }

        /// <summary>
        /// 判断是否需要控制员工个人权限
        /// </summary>
        public static bool IsNeedCheckEmployeeDataRight
        {
            get
            {
                // Uses the two-argument overload, which compares the stored text without trimming,
                // so "1 " would not switch this check on.
                return IsSystemProfileSetTrue("EmpDataRight", "1");
            }
        }

        /// <summary>
        /// 判断系统参数是否设置为启用
        /// </summary>
        /// <returns></returns>
        public static bool IsSystemProfileSetTrue(string type)
        {
            bool IsCanbeyond = false;

            // Same check as IsSystemSetPostionCanBeyond but for any key; the value is trimmed
            // before comparing with "1".
            DataTable dt = GetSysParamValue(type);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    IsCanbeyond = true;
                }
            }
            return IsCanbeyond;
        }

        /// <summary>
        /// 判断系统参数是否等于指定值
        /// </summary>
        /// <returns></returns>
        public static bool IsSystemProfileSetTrue(string type, string value)
        {
            bool IsCanbeyond = false;

            DataTable dt = GetSysParamValue(type);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The comparison is exact and case-sensitive, with no trimming, unlike the
                // one-argument overload.
                if (dt.Rows[0]["FValue"].ToString() == value)
                {
                    IsCanbeyond = true;
                }
            }
            return IsCanbeyond;
        }
        /// <summary>
        /// 获取K3/HR服务Url地址。
        /// </summary>
        /// <returns></returns>
        public static string GetK3HRWebUrl()
        {
            string strSQL = "SELECT FUserID,FName,FValue FROM t_UserDataFlowProfile WHERE FName=N'K3HR'";
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSQL, out dt);
            // When several K3HR rows exist, the one whose FUserID is '16394' wins; otherwise the
            // first returned row is used.
            if (dt.Rows.Count > 0)
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "FUserID='16394'";
                string sValue = String.Empty;
                if (dv.Count > 0)
                {
                    sValue = dv[0]["FValue"].ToString();
                }
                else
                {
                    sValue = dt.Rows[0]["FValue"].ToString();
                }
                //K3/HR服务地址
                return sValue.Trim().TrimEnd(new char[] { '/' });
            }
            // Reached only when no K3HR row exists; the address is then built from the local
            // machine name.
            return string.Format("http://{0}/KDHRMS", System.Environment.MachineName);
        }

        /// <summary>
        /// 采集器是否已经安装
        /// </summary>
        /// <returns></returns>
        public static bool IsHDTInstalled()
        {
            string strSQL = @"
						select count(*) from HRMS_Permissions where id='32577C6D-6392-4B3B-B0F0-A512A2C7B24D'
					";
            // The cast assumes the scalar comes back as an int, which COUNT(*) gives on SQL
            // Server; any count above zero means the permission row exists.
            int permitCount = (int)Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(strSQL);
            if (permitCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 按菜单ID取得帮助地址
        /// </summary>
        /// <returns></returns>
        public static string GetHelpUrlByMenuId(string menuId)
        {
            // Looks up the help address for the menu id in the database layer.
            BaseInfoDBUpdate db = new BaseInfoDBUpdate();
            return db.GetHelpUrlByMenuIdDB(menuId);
        }

        public static void SaveSystemParamSetting(string category, string key, string fvalue)
        {
            BaseInfoDBUpdate db = new BaseInfoDBUpdate();
            // Unlike SaveSysParamSetting, the caller chooses the category here rather than it
            // being fixed to HRMS.
            db.SaveSystemParamSetting(category, key, fvalue);
        }

        public static DataTable GetSystemParamValue(string category, string key)
        {
            BaseInfoDB db = new BaseInfoDB();
            return db.GetSystemParamValue(category, key);
        }

        public static DataTable GetUserDataFlowParamValue(string key)
        {
            BaseInfoDB db = new BaseInfoDB();
            return db.GetUserDataFlowParamValue(key);
        }

        /// <summary>
        /// Values are Normal 0, Random 1 and Appointed 2. Every alias below shares one of these
        /// numbers, so parsing any alias name gives the same value, but turning a value back into a
        /// name may return any of the names that share it.
        /// </summary>
        public enum GenPWDMethod
        {
            Normal,
            Random,
            Appointed,
            // 页面所用的别名（系统参数 GenPWDMethod 的同一取值）
            GenByManual = Normal,
            genByRandom = Random,
            genByAppointed = Appointed,
            RandomGenPWD = Random,
            AppointedPWD = Appointed
        }

        /// <summary>
        /// Values follow the order of declaration, so Second is 3 and comes after Day. Inserting or
        /// reordering members would change the numbers behind any stored values.
        /// </summary>
        public enum TimeSymbol
        {
            Minute,
            Hour,
            Day,
            Second
        }

    }
}
