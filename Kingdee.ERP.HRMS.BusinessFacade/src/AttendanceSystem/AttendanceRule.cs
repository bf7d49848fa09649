/*
 * Runs an attendance formula for a list of employees and writes the results back to attendance
 * records or vocation quotas. ExcuteAttendanceRule syntax-checks the formula once, then runs
 * doExcuteAttendanceRule for each employee in its own RunInTransaction, reusing one operator
 * object. That method fills every right-hand formula item from the database according to the
 * prefix of its '!'-separated name, then executes the formula. It saves each assigned left-hand
 * result through SaveAttendanceLeftItem or SaveVocationLeftItem, depending on the action type.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using System.Data.SqlClient;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumenResourceDB;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
    /*
     * 公式项目说明：
     * 1.HM中的项目
     *      HRTableInfo!tableId!itemId
     *      HRMS公式执行程序解析器。
     *      例如:HRTableInfo!a1ba2875-f5ed-47a1-844d-347fafbd8be7!45cb97d3-4c51-4923-906b-7c71462b12f6
     * 
     * 2.人事异动中的项目
     *      rightRoot!tableId!itemId
     *      右面考勤公式中的项目-考勤项
     *      例如:rightRoot!60213196-D56F-45D6-AA1D-74BDD595977F!45cb97d3-4c51-4923-906b-7c71462b12f6
     * 
     *      右面考勤公式中的项目-假期
     *      例如:rightRoot!8AE9E04F-8236-4092-A714-720CCC8B142D!45cb97d3-4c51-4923-906b-7c71462b12f6
     * 
     *      右面考勤公式中的项目-假期额度
     *      例如:rightRoot!8AE9E04F-8236-4092-A714-720CCC8B142D!45cb97d3-4c51-4923-906b-7c71462b12f6!remaindays
     *      
     *      右面考勤公式中的项目-个性化
     *      例如:rightRoot!20E27FD0-DC3B-4C8D-BDF9-584FB5C8D07F!yoto
     *
     * 3.设置左面的项目
     *      attendance!itemId
     *      左面考勤公式中的项目-考勤项
     *      例如:attendanceItem!45cb97d3-4c51-4923-906b-7c71462b12f6
     * 
     *      vocationItem!vocationId
     *      左面考勤公式中的项目-假期
     *      例如:vocationItem!8AE9E04F-8236-4092-A714-720CCC8B142D
     * 
     * 
     */ 

    /// <summary>
    /// 考勤公式管理
    /// </summary>
    public class AttendanceRule
    {
        public AttendanceRule()
        {
        }
        
        #region 公共函数
        /// <summary>
        /// 计算指定人员考勤
        /// </summary>
        /// <param name="empIds">职员编号,多个以","号分开并组合成字符串</param>
        /// <param name="ruleId">考勤公式编号</param>
        /// <param name="actionType">操作类型</param>
        /// <param name="periodId">考勤期间编号</param>
        /// <returns></returns>
        public static string ExcuteAttendanceRule(string empIds,string ruleId,string periodId,string actionType)
        {
            Formula formula = Formula.GetFormula(new Guid(ruleId));
            Kingdee.GARTEDOR.Operator objOperator = new Kingdee.GARTEDOR.Operator();
            objOperator.Formula = formula.Content;
            // The syntax check runs once for all employees. A failing formula aborts the whole
            // call with a localized error instead of per-employee messages.
            if(!objOperator.SyntaxCheck())
            {
                throw new Exception(HRResource.GetResource("公式错误！", "009004027530")); 
            }
            string errInfo = "";
            string retInfo = "";
            // Each comma-separated ID is processed independently, so one employee's failure does
            // not stop the others.
            string[] empAry = empIds.Split(',');
            //循环计算员工假期
            foreach(string empId in empAry)
            {
                try
                {
                    // doExcuteAttendanceRule reads this array by position: employee ID, operator,
                    // period ID, action type. The order here must match.
                    object[] p = new object[4];
                    p[0] = empId;
                    p[1] = objOperator;
                    p[2] = periodId;
                    p[3] = actionType;
                    // A new RunInTransaction is created and disposed for each employee, so the
                    // transaction covers one employee rather than the whole batch.
                    RunInTransaction runInTran = new RunInTransaction();
                    RunInTransactionWithParamsDelegate run = new RunInTransactionWithParamsDelegate(doExcuteAttendanceRule);
                    runInTran.Run(run, p);
                    runInTran.Dispose();
                }
                catch(Exception ex)
                {
                    //生成错误信息
                    Employee objEmp = new Employee(new Guid(empId));
                    // The failing employee's name and the exception message are appended to
                    // retInfo. When every employee succeeds, the method returns an empty string.
                    errInfo = HRResource.GetResource("职员[{0}]计算失败，返回信息：[{1}]。  ", "009004027529");
                    errInfo = string.Format(errInfo, objEmp.Name, ex.Message);
                    retInfo += errInfo;
                }
            }
            return retInfo;
        }
        #endregion
        private static void doExcuteAttendanceRule(params object[] list)
        {
            string empId = (string)list[0];
            Kingdee.GARTEDOR.Operator objOperator = (Kingdee.GARTEDOR.Operator)list[1];
            string periodId = (string)list[2]; //考勤期间编号
            string actionType = (string)list[3];

            // The operator is shared across employees, so every item is reassigned on each run.
            // Right-hand items get fresh database values and left-hand items are cleared, which
            // keeps the previous employee's values out of this run.
            foreach(System.Collections.DictionaryEntry de in objOperator)
            {
                Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value; 
                //如果表达式右边的非参数标记，则从数据库中获取数据。并设置值	
                if(!item.LValue)
                {
                    object retObj = null;
                    // The first '!' segment picks the source. For example, 'rightRoot!<table
                    // GUID>!<item GUID>!remaindays' splits into four parts and goes to
                    // GetRightItemValue. A prefix not listed leaves retObj null, which becomes
                    // DBNull below.
                    string[] params1 = item.Name.Split('!');
                    string prefix = params1[0];
                    switch(prefix)
                    {
                        case "HRTableInfo":
                            // When the second segment is the personalization table ID, a special
                            // value is read, keyed by the upper-cased third segment, and any
                            // exception there becomes null. Otherwise the third segment is parsed
                            // as the table GUID for GetHRInfoItemValue.
                            if(params1[1].ToUpper() == "20E27FD0-DC3B-4C8D-BDF9-584FB5C8D07F")
                            {
                                //个性化设置
                                try
                                {
                                    retObj = HRTableInfoFormulaUtil.GetSpecialHRItemValue(empId,params1[2].ToUpper());
                                }
                                catch
                                {
                                    retObj = null;
                                }
                            }
                            else
                            {
                                //右边人事转换考勤公式项目取值-人事信息集
                                Guid tableId = new Guid(params1[2].Trim());
                                retObj = HRTableInfoFormulaUtil.GetHRInfoItemValue(new Guid(empId),tableId);
                            }
                            break;
                        case "rightRoot":
                            //原始公式中的项目
                            
                            retObj = GetRightItemValue(params1,empId,periodId);                            
                            break;
                        case "attendanceItem":
                            //左面的考勤项设置
                            retObj = GetAttendanceItemValue(params1,empId);
                            break;
                        case "vocationItem":
                            //左面假期
                            retObj = GetVocationItemValue(params1,empId);
                            break;
                    }
                    try
                    {
                        // Null becomes DBNull so the formula sees a database null. DateTime values
                        // are passed as short date strings, and any assignment the operator
                        // rejects falls back to null.
                        if(retObj == null)
                        {
                            objOperator[item.Name] = System.DBNull.Value;
                        }
                        else
                        {
                            if(retObj.GetType().Name == "DateTime")
                            {
                                DateTime dt = (DateTime)retObj;
                                retObj = dt.ToShortDateString();
                            }
                            objOperator[item.Name] = retObj;
                        }
                    }
                    catch
                    {
                        objOperator[item.Name] = null;
                    }
                    
                }
                else
                {
                    //设置左面的值不进行赋值
                    objOperator[item.Name] = null;
                }
            }
            //编译公式
            if(objOperator.Execute())
            {
                //保存左面的值
                foreach(System.Collections.DictionaryEntry de in objOperator)
                {
                    Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value; 
                    // Only left-hand items the formula actually assigned are saved; items flagged
                    // LValueNull are skipped.
                    if(item.LValue && !item.LValueNull)
                    {
                        string sVal = "";
                        if(item.Data.Value != null)
                        {
                            object objVal = item.Data.Value;
                            // Booleans are stored as "1" or "0". A null value becomes DBNull's
                            // empty string form and is skipped by the length check, so a null
                            // result never overwrites stored data.
                            if(objVal is bool)
                            {
                                sVal = ((bool)objVal) ? "1" : "0";
                            }
                            else
                            {
                                sVal = objVal.ToString();
                            }
                        }
                        else
                        {
                            sVal = DBNull.Value.ToString();
                        }
                        if(sVal.Length < 1)
                        {
                            continue;
                        }
                        // Left-hand names are read as prefix!tableId!itemId: the second segment
                        // selects the target and the third is the item or vocation type ID.
                        // Attendance results are written only when actionType is "attendance" and
                        // vocation results only when it is "vocation", compared
                        // case-insensitively. Other table IDs are ignored.
                        string[] leftParams = item.Name.Split('!');
                        switch(leftParams[1].ToUpper())
                        {
                            case "60213196-D56F-45D6-AA1D-74BDD595977F":
                                //考勤项目设置
                                if(actionType.ToLower() != "attendance")
                                {
                                    continue;
                                }
                                SaveAttendanceLeftItem(sVal, empId,periodId, leftParams[2]);
                                break;
                            case "8AE9E04F-8236-4092-A714-720CCC8B142D":
                                //假期计算 假期上限
                                if(actionType.ToLower() == "vocation")
                                {                                    
                                    SaveVocationLeftItem(sVal, empId, periodId, leftParams[2]);
                                }
                                break;
                        }

                    }
                }
            }
        }

        #region 设置左面的项目
        /// <summary>
        /// 保存左面考勤项目设置
        /// </summary>
        /// <param name="sVal">值</param>
        /// <param name="emid">员工编号</param>
        /// <param name="periodId">节期编号</param>
        /// <param name="itemId">项目编号</param>
        private static void SaveAttendanceLeftItem(string sVal,string emid,string periodId,string itemId)
        {
            string sql = "";
            DataTable dt = new DataTable();
            dt = GetAttendanceItemFieldName(new Guid(itemId));//字段名称和数据类型
            // If the item ID has no matching HRMS_Fields row, the table is empty and Rows[0]
            // throws, failing this employee's run. The field name goes into the SQL as a column
            // name, while the value and keys pass through EscapeSqlValue.
            string fieldName = dt.Rows[0]["sys_field_name_"].ToString();
            if(fieldName != null && fieldName.Length > 0)
            {
                // The UPDATE matches nothing when the employee has no attendance row for the
                // period.
                sql = "UPDATE HM_EM_Attendance_Records SET {0} WHERE PeriodID='{1}' AND EM_ID='{2}'";
                string setVal = fieldName + "='" + EscapeSqlValue(sVal) + "'";
                sql = string.Format(sql,setVal,EscapeSqlValue(periodId),EscapeSqlValue(emid));
                DbUtils.RunCommand(sql);
            }
        }

        private static void SaveVocationLeftItem(string sVal,string emid,string periodId,string itemId)
        {
            if(sVal == null || sVal.Length < 1)
            {
                return;
            }

            // The new quota may not fall below the days already taken. With usedDays 7.5 and sVal
            // "5", the method throws a message showing both numbers rounded to two places. A
            // non-numeric sVal makes decimal.Parse throw.
            decimal usedDays = VocationManagement.GetVocationDays(emid, itemId, periodId);
            //负数不能设置
            if(sVal.Length > 0)
            {
                decimal newdays = decimal.Parse(sVal);
                if(newdays < usedDays)
                {
                    Employee objEmp = new Employee(new Guid(emid));
                    string msg = HRResource.GetResource("设定的假期额度{1}少于已请的假期天数{2}！", "009004027528");
                    msg = string.Format(msg,objEmp.Name,decimal.Round(newdays,2).ToString(),decimal.Round(usedDays,2).ToString());
                    throw new Exception(msg); 
                }
            }
            //始终确保存在假期记录
            EnSureVocationRecord(emid,periodId,itemId);

            // Sets the quota to the new value and shifts remaining days by the difference from the
            // old quota. Example: old quota 10, remaining 4, new value 12 gives remaining 4 + (12
            // - 10) = 6. A record just created with 0/0 ends with remaining equal to the quota.
            // The row is matched through the period whose dates equal the quota's dates.
            string sql = @"
							UPDATE HRMS_VocationTypeQuota SET HRMS_VocationTypeQuota.VocationTypeQuota ={0},
								HRMS_VocationTypeQuota.VocationTypeRemainDays = HRMS_VocationTypeQuota.VocationTypeRemainDays 
								+ ( {1} -HRMS_VocationTypeQuota.VocationTypeQuota ) 
							FROM HRMS_VocationTypeQuota 
							INNER JOIN HRMS_VocationPeriod 
							ON HRMS_VocationPeriod.BeginDate=HRMS_VocationTypeQuota.BeginDate 
							AND HRMS_VocationPeriod.EndDate = HRMS_VocationTypeQuota.EndDate
							WHERE HRMS_VocationTypeQuota.EM_ID='{2}' 
							AND HRMS_VocationTypeQuota.VocationTypeID='{3}'
							AND HRMS_VocationPeriod.ID='{4}' 
						";
            sql = string.Format(sql, sVal,sVal, emid,itemId,periodId);
            DbUtils.RunCommand(sql);
        }
        /// <summary>
        /// Creates a record with quota and remaining days both "0" over the period's begin and end
        /// dates. This happens only when none exists for this employee, type and period; if the
        /// period cannot be found, nothing is created.
        /// </summary>
        static private void EnSureVocationRecord(string emid,string periodId,string vocationTypeID)
        {
            DataTable dt = VocationManagement.GetVocationManagement(new Guid(emid), new Guid(vocationTypeID), new Guid(periodId));
            if(dt.Rows.Count < 1)
            {
                VocationPeriod vocationPeriod = VocationPeriod.GetVocationPeriod(new Guid(periodId));
                if(vocationPeriod != null)
                {
                    string quota = "0";
                    VocationManagement.CreateVocationManagement(new Guid(emid),new Guid(vocationTypeID),quota,quota,vocationPeriod.BeginDate,vocationPeriod.EndDate);
                }
            }
        }

        #endregion

        #region 获取右面项目的数据值
        /// <summary>
        /// 获取右面项目的数据值
        /// </summary>
        /// <param name="itemAry"></param>
        /// <param name="emid"></param>
        /// <param name="periodId"></param>
        /// <returns></returns>
        private static object GetRightItemValue(string[] itemAry,string emid,string periodId)
        {
            // Rewrites rightRoot names into the array layout the readers expect: element 1 becomes
            // the period ID and element 2 the item ID. Example: 'rightRoot!<vocation table
            // ID>!X!remaindays' becomes {vocationItem, periodId, X, remaindays}, and its length of
            // 4 selects the remaining-days column.
            switch(itemAry[1].ToUpper())
            {
                case "60213196-D56F-45D6-AA1D-74BDD595977F":
                    //考勤项目
                    string[] itemAry1 = new string[3];
                    itemAry1[0] = "attendanceItem";
                    itemAry1[1] = periodId;
                    itemAry1[2] = itemAry[2];
                    return GetAttendanceItemValue(itemAry1,emid);
                case "8AE9E04F-8236-4092-A714-720CCC8B142D":
                    //假期
                    string[] itemAry2 = new string[(itemAry.Length > 3 && itemAry[3].ToLower() == "remaindays") ? 4 : 3];
                    if(itemAry2.Length == 4)
                    {
                        itemAry2[3] = "remaindays";
                    }
                    itemAry2[0] = "vocationItem";
                    itemAry2[1] = periodId;
                    itemAry2[2] = itemAry[2];
                    return GetVocationItemValue(itemAry2,emid);
                default:
                    //假期额度
                    if(itemAry[1].ToLower() == "remaindays")
                    {
                        string[] itemAry3 = new string[4];
                        itemAry3[0] = "vocationItem";
                        itemAry3[1] = periodId;
                        itemAry3[2] = itemAry[2];
                        itemAry3[3] = "remaindays";
                        return GetVocationItemValue(itemAry3,emid);
                    }
                    break;
            }

            return null;
        }
        #endregion

        #region 获取考勤项目数据值
        /// <summary>
        /// 获取考勤项目数据值
        /// </summary>
        /// <param name="itemAry"></param>
        /// <param name="emid"></param>
        /// <returns></returns>
        private static object GetAttendanceItemValue(string[] itemAry,string emid)
        {
            string sql = "";
            DataTable dt = new DataTable();
            // Element 1 is read as the period ID and element 2 as the item ID, so callers must
            // pass arrays in that layout.
            dt = GetAttendanceItemFieldName(new Guid(itemAry[2]));//字段名称和数据类型
            string fieldName = dt.Rows[0]["sys_field_name_"].ToString();
            if(fieldName != null && fieldName.Length > 0)
            {
                // DataType holds an SqlDbType name, parsed case-insensitively, and an unknown name
                // throws. Numeric columns are wrapped in isnull(...,0) so a null field reads as 0;
                // other types return the raw value.
                SqlDbType syt = (SqlDbType)System.Enum.Parse(typeof(SqlDbType),dt.Rows[0]["DataType"].ToString(),true);
                switch(syt)
                {
                    case SqlDbType.Decimal:
                    case SqlDbType.Float:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                        sql = @"			
								SELECT isnull({0},0) from 
								HM_EM_Attendance_Records where PeriodID='{1}' AND EM_ID='{2}'
						  ";
                        break;
                    default:
                        sql = @"			
								SELECT {0} from 
								HM_EM_Attendance_Records where PeriodID='{1}' AND EM_ID='{2}'
						  ";
                        break;
                }
                sql = string.Format(sql,fieldName,EscapeSqlValue(itemAry[1]),EscapeSqlValue(emid));
                return DbUtils.RunScalarCommand(sql);
            }
            return null;
        }
        
        private static System.Data.DataTable GetAttendanceItemFieldName(Guid fieldId)
        {
            // Metadata is returned only for fields of the HM_EM_Attendance_Records table. The
            // field ID is bound as a parameter rather than placed in the text.
            string sql = @"SELECT HRMS_Fields.sys_field_name_,HRMS_Fields.DataType 
							FROM HRMS_Fields 
							INNER JOIN HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
							WHERE HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records' And HRMS_Fields.ID=?
						 ";
            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(sql,out dt,DbUtils.MakeGuidInParam("fieldId",fieldId));//字段名称和数据类型
            return dt;
        }
        #endregion

        #region 获取假期的值
        /// <summary>
        /// 获取假期的值
        /// </summary>
        /// <param name="itemAry"></param>
        /// <param name="emid"></param>
        /// <returns></returns>
        private static object GetVocationItemValue(string[] itemAry,string emid)
        {
            string sql = "";
            string filed = "";
            // A three-element array reads the quota column and any other length reads remaining
            // days. The column name is chosen here, not taken from input.
            if(itemAry.Length == 3)
            {
                filed = "VocationTypeQuota";
            }
            else
            {
                filed = "VocationTypeRemainDays";
            }
            // TOP 1 keeps the result to a single value even if several quota rows match. The join
            // to HRMS_VocationTypes means a quota whose type is not listed there reads as no row.
            sql = @"SELECT TOP 1 A.{0}
							FROM HRMS_VocationTypeQuota A
							INNER JOIN HRMS_VocationPeriod B ON B.BeginDate=A.BeginDate AND B.EndDate = A.EndDate
							INNER JOIN HRMS_VocationTypes C ON C.VocationTypeID = A.VocationTypeID
							WHERE A.EM_ID='{1}' AND B.ID='{2}' AND A.VocationTypeID='{3}'
						";
            sql = string.Format(sql,filed,EscapeSqlValue(emid),EscapeSqlValue(itemAry[1]),EscapeSqlValue(itemAry[2]));
            object objVocation = DbUtils.RunScalarCommand(sql);
            return objVocation; 
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example, a'b
        /// becomes a''b. Null is returned as is.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if(value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

    }
}
