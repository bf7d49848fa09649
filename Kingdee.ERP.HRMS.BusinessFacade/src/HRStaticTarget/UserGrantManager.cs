/*
 * Manages grants that link an employee to bound parameter schemas within a category, each with a
 * send-mail flag, and builds the statistic tables shown for those grants. Each write (grant,
 * revoke, delete) checks its IDs, then hands a private do* worker to RunInTransaction through a
 * delegate, and the worker unpacks its params object[] by position. A new grant also seeds the
 * employee's unit and target settings from the schema's ORG_UNIT value and target, but only when
 * none exist yet. The two detail readers pivot stored results into one row per unit and one column
 * per target, keyed "name\tTarget_ID", and also output a per-target info table. The time windows
 * for those results come from GetStaticStartTimeAndEndTime and GetDataBuildStartTimeAndEndTime,
 * and GetFormatedResult turns each value into display text.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Web.Utils;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Holds no instance state; every member is static except the constructor and the two setting
	/// detail readers.
	/// </summary>
	public class UserGrantManager
	{
		/// <summary>
		/// Empty constructor; an instance is needed only to call GetEmpUnitSettingDetailInfo and
		/// GetEmpTargetSettingDetailInfo.
		/// </summary>
		public UserGrantManager()
		{
		}

		#region
		/// <summary>
		/// Passes one field name and value straight to the UserGrantManagerDB singleton and returns
		/// its answer unchanged.
		/// </summary>
		public static bool Exist(string fieldName,string fieldValue)
		{
			return UserGrantManagerDB.Instance.Exist(fieldName,fieldValue);
		}

		/// <summary>
		/// Array overload; both arrays go unchanged to the data layer.
		/// </summary>
		public static bool Exist(string[] fieldNames,string[] fieldValues)
		{
			return UserGrantManagerDB.Instance.Exist(fieldNames,fieldValues);
		}
		#endregion 

		/// <summary>
		/// 授权管理处，获取某项授权类别的授权情况
		/// </summary>
		/// <param name="categoryID">授权类别ID</param>
		/// <param name="emID">当前登录用户人事ID</param>
		/// <returns></returns>
		public static DataTable GetBindSchemaByCategory(Guid categoryID,Guid emID)
		{
			// An empty category yields null, not an empty table, so callers must test for null
			// before reading rows.
			if(categoryID.Equals(Guid.Empty))
			{
				return null;
			}
            
            // Starts from every schema associated with the category and left joins this employee's
            // grants, so every associated schema appears once per matching grant row. Granted is 1
            // only when a grant row matched. IsSendMail is 1 when SendMail is neither null nor
            // '0'. Schema columns are null when the schema record is missing.
            string sql = @"select s.*,csa.bindschema_id,
						case when isnull(g.bindschema_id,'00000000-0000-0000-0000-000000000000')='00000000-0000-0000-0000-000000000000' 
								then 0 else 1 end as Granted,
						case when isnull(g.SendMail,'0')='0' 
								then 0 else 1 end as IsSendMail
					from HR_TS_CatyBindSchemaAssociate csa
					left join HR_TS_EmpGrant g on csa.BindSchema_ID = g.BindSchema_ID 
					and g.Category_ID = csa.Category_ID
					and g.EM_ID = ?
					left join HR_TS_ParameterBindSchema s on s.Schema_ID = csa.BindSchema_ID
					where csa.Category_ID = ?";


            DataTable dt;
            // The array order must follow the order of the ? markers in the text: EM_ID appears in
            // the join, before Category_ID in the where clause.
            IDbDataParameter[] sqlParams = new IDbDataParameter[2];
            sqlParams[0] = DbUtils.MakeGuidInParam("@EM_ID", emID);
            sqlParams[1] = DbUtils.MakeGuidInParam("@Category_ID", categoryID);
            DbUtils.RunSelectCommand(sql, out dt, sqlParams);
            
            return dt;
		}

		/// <summary>
		/// 授权管理处，清除某项授权类别已授权项
		/// </summary>
		/// <param name="categoryID"></param>
		public static void DeleteBindSchemaByCategory(Guid categoryID)
		{
			// An empty category returns silently, with no transaction started.
			if(categoryID.Equals(Guid.Empty))
			{
				return;
			}

			// The arguments after the delegate in Run become the worker's params array, so
			// categoryID arrives as list[0].
			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doDeleteBindSchemaByCategory);
			t.Run(myDelegate,categoryID );
			t.Dispose();	
		}

		/// <summary>
		/// 清除某项授权类别已授权项
		/// </summary>
		/// <param name="list"></param>
		private static void doDeleteBindSchemaByCategory(params object[] list)
		{
			// Unit settings and target settings for the category are removed before the grant
			// rows, all inside the caller's single transaction.
			Guid categoryID = (Guid)list[0];

			//删除组织单元设置 HR_TS_UnitSetting
			EmpUnitSetting.DeleteEmpUnitSettingByCategory(categoryID);
			
			//删除统计图表 HR_TS_TargetSetting
			EmpTargetSetting.DeleteEmpTargetSettingByCategory(categoryID);

			//删除授权
			UserGrantManagerDB.Instance.DeleteBindSchemaByCategory(categoryID);	
		}

		/// <summary>
		/// 授权
		/// </summary>
		/// <param name="em_id"></param>
		/// <param name="categoryID"></param>
		/// <param name="schemaID"></param>
		/// <param name="isSendMail"></param>
		public static void GrantBindSchema(Guid em_id,Guid categoryID,Guid schemaID,int isSendMail)
		{
			// If any of the three IDs is empty, the call does nothing.
			if(em_id.Equals(Guid.Empty) || categoryID.Equals(Guid.Empty) || schemaID.Equals(Guid.Empty))
			{
				return;
			}
			
			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doGrantBindSchema);
			// isSendMail is boxed as int, which the worker's (int)list[3] unbox needs; a boxed
			// value of any other numeric type would throw InvalidCastException there.
			t.Run(myDelegate,em_id,categoryID,schemaID,isSendMail );
			t.Dispose();	
		}

		/// <summary>
		/// 授权
		/// </summary>
		/// <param name="list"></param>
		private static void doGrantBindSchema(params object[] list)
		{
			// Unpacked in the same order the arguments were given to Run.
			Guid em_id = (Guid)list[0];
			Guid categoryID = (Guid)list[1];
			Guid schemaID = (Guid)list[2];
			int isSendMail = (int)list[3];
			
			// The grant row is written first; the seeding below then runs in the same transaction.
			UserGrantManagerDB.Instance.GrantBindSchema(em_id,categoryID,schemaID,isSendMail);
			
			//授权完成后，若暂时未分配组织单元设置值，则将表达式中包含的组织单元设置值赋值给该人事。
			if(!EmpUnitSetting.ExistUnitSetting(em_id,categoryID,schemaID))
			{
                // Resolves the org unit whose code equals the schema's ORG_UNIT parameter value.
                string strSql = @"select u.id as UnitID from hr_ts_parameterbindschema pbs
								inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
								inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
								inner join hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.schema_id and pv.ParameterInfo_ID = pio.ID
								inner join org_unit u on pv.Value = u.code
								where pio.code = 'ORG_UNIT' and pbs.Schema_ID = ?";

                DataTable dtTemp;
                IDbDataParameter[] sqlParams = new IDbDataParameter[1];
                sqlParams[0] = DbUtils.MakeGuidInParam("Schema_ID", schemaID);
                DbUtils.RunSelectCommand(strSql, out dtTemp, sqlParams);
                // Only the first matching unit is used; if no unit code matches, no unit setting
                // is added.
                if(dtTemp.Rows.Count>0)
				{
					// The ID is read through its string form to build the Guid.
					Guid unitID = new Guid(dtTemp.Rows[0]["UnitID"].ToString());
					EmpUnitSetting.AddUnit(em_id,unitID);

				}
			}
			
			//授权完成后，若暂时未分配统计图表设置值，则将表达式中包含的统计图表名称赋值给该人事。
			if(!EmpTargetSetting.ExistTargetSetting(em_id,categoryID,schemaID))
			{
                string sql = "select Target_ID from hr_ts_parameterbindschema where Schema_ID = ?";
                DataTable dtTemp;
                IDbDataParameter[] sqlParams = new IDbDataParameter[1];
                sqlParams[0] = DbUtils.MakeGuidInParam("Schema_ID", schemaID);
                DbUtils.RunSelectCommand(sql, out dtTemp, sqlParams);
                if(dtTemp.Rows.Count>0)
				{
					// The new target is placed after the employee's current highest serial; for
					// example, a maximum of 3 gives serial 4.
					int maxSerial = EmpTargetSetting.GetMaxSerial(em_id) + 1;
					// Only the first row's Target_ID is used; a schema ID with no record adds
					// nothing.
					Guid targetID = new Guid(dtTemp.Rows[0]["Target_ID"].ToString());
					EmpTargetSetting.AddTarget(em_id,targetID,maxSerial);
				}
			}
		}

		/// <summary>
		/// 获取一个用户被授权的所有绑定表达式
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public static ArrayList GetUserAllGrantedSchema(Guid empID)
		{
			// An empty ID yields null.
			if(empID.Equals(Guid.Empty))
			{
				return null;
			}
			
			//去掉可能存在的冗余数据.
            string sql = @"select s.* from (select distinct BindSchema_ID from HR_TS_EmpGrant where EM_ID = ?) g
					inner join HR_TS_ParameterBindSchema s on g.BindSchema_ID = s.Schema_ID";
            // The distinct subquery gives one row per schema even when the same schema is granted
            // to the employee under several categories.
            DataTable dt;
            IDbDataParameter[] sqlParams = new IDbDataParameter[1];
            sqlParams[0] = DbUtils.MakeGuidInParam("@EM_ID", empID);
            DbUtils.RunSelectCommand(sql, out dt, sqlParams);         

			// No grants yields null, not an empty list.
			if(dt.Rows.Count<=0)
			{
				return null;
			}

			// Each result row becomes one ParameterBindSchema, kept in query order.
			ArrayList ret = new ArrayList();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				ParameterBindSchema s = new ParameterBindSchema((DataRow)dt.Rows[i]);
				ret.Add(s);
			}
			return ret;
		}

		/// <summary>
		/// 获取一个用户被授权的所有绑定表达式的详细信息
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public static DataTable GetUserAllGrantedSchemaDetailInfo(Guid empID,out DataTable dtTargetRelateInfo)
		{
			// Both the return value and the out table are null for an empty ID.
			if(empID.Equals(Guid.Empty))
			{
				dtTargetRelateInfo = null;
				return null;
			}
			
			// Set up front so the early return on no rows below leaves the out table null.
			dtTargetRelateInfo = null;

			//select allInfo datatable.
            string sql = @"select allInfo.* from
					(select u.name as UnitName,u.Code as UnitCode,u.ID as UnitID,u.fullname,pbs.Schema_ID,tg.Target_ID,
					tg.Code,tg.Name,tg.Name_cht,tg.Name_en,tg.NeedInPositionType,r.DataStoreType from 
					(select distinct BindSchema_ID from HR_TS_EmpGrant where EM_ID = ?) GrantedSchema
					inner join HR_TS_ParameterBindSchema pbs on GrantedSchema.BindSchema_ID = pbs.Schema_ID
					inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
					inner join hr_ts_recalculateRegular r on tg.Target_ID = r.Target_ID
					inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
					inner join Hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.Schema_ID and pv.ParameterInfo_ID = pio.ID
					inner join org_unit u on u.code = pv.value
					where pio.Code = 'ORG_UNIT'
					)allInfo
					inner join HR_TS_TargetSetting ts on allInfo.Target_ID = ts.Target_ID
					inner join HR_TS_UnitSetting us on allInfo.UnitID = us.Unit_ID AND us.EM_ID = ? AND ts.EM_ID = us.EM_ID
					order by UnitCode,allInfo.code";

            // The inner query gives one row per granted schema with its ORG_UNIT unit, its target
            // and that target's DataStoreType. The outer joins keep only rows whose target is in
            // the employee's target settings and whose unit is in the employee's unit settings,
            // ordered by unit code, then target code. Both ? markers take empID.
            DataTable dt;
            IDbDataParameter[] sqlParams = new IDbDataParameter[2];
            sqlParams[0] = DbUtils.MakeGuidInParam("@EM_ID", empID);
            sqlParams[1] = DbUtils.MakeGuidInParam("us.EM_ID", empID);
            DbUtils.RunSelectCommand(sql, out dt, sqlParams);   

			// No matching rows yields null, and the out table stays null.
			if(dt.Rows.Count<=0)
			{
				return null;
			}


			//1.准备HRTargetRelateInfo实例.
			Hashtable hashTargetName = new Hashtable();
			// Both hashtables are keyed by target code; the first row seen for a code supplies its
			// name and ID.
			Hashtable hashTargetID = new Hashtable();
			// The culture name is lowercased and matched exactly. For example, "en-US" becomes
			// "en-us", which does not equal "en", so it falls to the default and uses Name.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string targetCode = dt.Rows[i]["Code"].ToString();
				if(!hashTargetName.Contains(targetCode))
				{
					switch(HRResource.GetCultureInfo().Name.ToLower())
					{
						case "zh-chs":
							hashTargetName[targetCode] = dt.Rows[i]["Name"];
							break;
						case "zh-cht":
							hashTargetName[targetCode] = dt.Rows[i]["Name_cht"];
							break;
						case "en":
							hashTargetName[targetCode] = dt.Rows[i]["Name_en"];
							break;
						default:
							hashTargetName[targetCode] = dt.Rows[i]["Name"];
							break;
					}
					
					hashTargetID[targetCode]=dt.Rows[i]["Target_ID"];
				}
			}

			// One row per distinct target code is built here; every column is a string.
			DataTable dtTargetRela = new DataTable();
			dtTargetRela.Columns.Add("Target_ID",typeof(string));
			dtTargetRela.Columns.Add("TargetName",typeof(string));
			dtTargetRela.Columns.Add("ReportName",typeof(string));
			dtTargetRela.Columns.Add("ReportURL",typeof(string));
			dtTargetRela.Columns.Add("StaticStartTime",typeof(string));
			dtTargetRela.Columns.Add("StaticEndTime",typeof(string));
			dtTargetRela.Columns.Add("Code",typeof(string));

			// Hashtable enumeration order is not defined, so these rows need not follow the SQL
			// sort.
			foreach(DictionaryEntry de in hashTargetName)
			{
				DataRow dr = dtTargetRela.NewRow();
				dr["Target_ID"] = hashTargetID[de.Key].ToString();
				dr["TargetName"] = de.Value.ToString();

				// Report name, URL and the statistic window come from a Target loaded by ID, not
				// from the query row.
				Target target = new Target(new Guid(hashTargetID[de.Key].ToString()));
				
				dr["ReportName"] = target.ReportName;
				dr["ReportURL"] = target.ReportURL;

				DateTime startTime;
				DateTime endTime;
				target.GetStaticStartAndEndTime(out startTime,out endTime);
				
				// DateTime.ToString uses the current culture's format, so the text differs by
				// locale.
				dr["StaticStartTime"] = startTime.ToString();
				dr["StaticEndTime"] = endTime.ToString();
				dr["Code"] = target.Code.ToString();
				
				dtTargetRela.Rows.Add(dr);
			}
			
			// AcceptChanges leaves every row in the Unchanged state before the table is handed
			// out.
			dtTargetRela.AcceptChanges();
			dtTargetRelateInfo = dtTargetRela;
			//2.准备HRTargetRelateInfo实例 over.


			//3.定义DataTable
			string strUnitName = HRResource.GetResource("组织单元","009004027393");

			// The first two columns are UnitID and the localized unit-name header; the target
			// columns follow.
			DataTable myDt = new DataTable();
			myDt.Columns.Add("UnitID",typeof(string));
			myDt.Columns.Add(strUnitName, typeof(string));

			//4.获取被选择的统计图表项目
			sql = @"select tg.Target_ID,tg.Name,tg.Name_cht,tg.Name_en,ts.serial from hr_ts_targetsetting ts
					inner join hr_ts_target tg on ts.target_id = tg.target_id 
					where ts.em_id = ? order by serial";


            // Reads the employee's target settings ordered by serial, so the target columns appear
            // in serial order.
            IDbDataParameter[] qlParams = new IDbDataParameter[1];
            qlParams[0] = DbUtils.MakeGuidInParam("em_id", empID);
            DataTable dtTemp;
            DbUtils.RunSelectCommand(sql, out dtTemp, qlParams); 
				
			// The out table has already been assigned by this point, so the caller can get a
			// filled info table together with a null return.
			if(dtTemp.Rows.Count<=0)
			{
				return null;
			}
			
			// Adds one column per selected target, named with the target's name in the current
			// culture.
			for(int i=0;i<dtTemp.Rows.Count;i++)
			{
				string targetName;
				switch(HRResource.GetCultureInfo().Name.ToLower())
				{
					case "zh-chs":
						targetName = dtTemp.Rows[i]["Name"].ToString();
						break;
					case "zh-cht":
						targetName = dtTemp.Rows[i]["Name_cht"].ToString();
						break;
					case "en":
						targetName = dtTemp.Rows[i]["Name_en"].ToString();
						break;
					default:
						targetName = dtTemp.Rows[i]["Name"].ToString();
						break;
				}


				// The column name is the display name, a tab, then Target_ID. The ID suffix keeps
				// two targets with the same name from clashing, which would otherwise raise
				// DuplicateNameException.
				myDt.Columns.Add(targetName + "\t" + dtTemp.Rows[i]["Target_ID"].ToString(), typeof(string));
			}
			
			//5. 遍历结果集，构造myDt
			Hashtable hash = new Hashtable();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(!hash.Contains(dt.Rows[i]["UnitCode"]))
				{
					hash[dt.Rows[i]["UnitCode"]] = dt.Rows[i]["UnitName"];
					string unitName = dt.Rows[i]["UnitName"].ToString();
					
					//遍历指标结果.
					string sqlfilter = "UnitCode = '" + dt.Rows[i]["UnitCode"].ToString().Replace("'", "''") + "'";
					// Single quotes are doubled for the DataTable filter syntax; a code O'B
					// becomes the literal 'O''B'.
					DataRow[] rowArr = dt.Select(sqlfilter);

					DataRow newRow = myDt.NewRow();

					// Every cell starts as "", so targets with no schema for this unit show blank
					// instead of DBNull.
					for(int j=0;j<myDt.Columns.Count;j++)
					{
						newRow[myDt.Columns[j].ColumnName]="";
					}

					for(int j=0;j<rowArr.Length;j++)
					{
						// Converts the stored integer to the enum through its name; an integer
						// with no defined name makes GetName return null and Enum.Parse throw.
						RegularDataStoreType storeType = (RegularDataStoreType)Enum.Parse(typeof(RegularDataStoreType),Enum.GetName(typeof(RegularDataStoreType),DbUtils.GetInt32Value(rowArr[j]["DataStoreType"])));
						DateTime staticStartTime;
						DateTime staticEndTime;
						// The statistic window depends on the target code, and the build window
						// below depends on the store type.
						GetStaticStartTimeAndEndTime(rowArr[j]["Code"].ToString(),out staticStartTime,out staticEndTime);
						
						DateTime dataBuildStartTime;
						DateTime dataBuildEndTime;
						GetDataBuildStartTimeAndEndTime(storeType,out dataBuildStartTime,out dataBuildEndTime);	

						// Targets flagged "1" filter their results by the schema's
						// In_Position_Type parameter as well.
						if(rowArr[j]["NeedInPositionType"].ToString()=="1")//针对保存了在职状态的指标
						{
                            string strSql = @"select pv.value from hr_ts_parametervalue pv
										inner join hr_ts_parameterbindschema pbs on pv.bindschema_id = pbs.schema_id
										inner join hr_ts_parameterinfo pi on pv.parameterinfo_id = pi.id
										where pbs.schema_id = ? and pi.code = 'In_Position_Type'";
                            IDbDataParameter[] sqlParams0 = new IDbDataParameter[1];
                            sqlParams0[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Schema_ID"].ToString()));
                            // Reads the schema's In_Position_Type value as a scalar and converts
                            // it to int.
                            int inPositionType = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(strSql, sqlParams0));

							// The current total persons target reads from its own table; the other
							// targets read from hr_ts_staticdata.
							if(rowArr[j]["Code"].ToString()=="HR_TARGET_CurrentTotalPersons")
							{
								strSql = @"select s.result from HR_TS_TotalPersonsStaticData s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?
										and inpositiontype = ?";
							}
							else
							{
                                strSql = @"select s.result from hr_ts_staticdata s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?
										and inpositiontype = ?";
							}
                            // Parameter names are left empty; the array order follows the seven ?
                            // markers: unit, target, two statistic bounds, two build bounds, then
                            // position type.
                            IDbDataParameter[] sqlParams1 = new IDbDataParameter[7];
                            sqlParams1[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["UnitID"].ToString()));
                            sqlParams1[1] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Target_ID"].ToString()));
                            sqlParams1[2] = DbUtils.MakeDateTimeInParam("", staticStartTime);
                            sqlParams1[3] = DbUtils.MakeDateTimeInParam("", staticEndTime);
                            // databuildtime must lie strictly between the two build bounds; a
                            // value equal to either bound is excluded.
                            sqlParams1[4] = DbUtils.MakeDateTimeInParam("", dataBuildStartTime);
                            sqlParams1[5] = DbUtils.MakeDateTimeInParam("", dataBuildEndTime);
                            sqlParams1[6] = DbUtils.MakeInt32InParam("", inPositionType);

                            DataTable dtResult;
                            DbUtils.RunSelectCommand(strSql, out dtResult, sqlParams1);
							
							float result;
							// A missing result becomes 0 and is formatted like a real value, for
							// example "0" or "0.00%".
							if(dtResult.Rows.Count<=0)
							{
								result = 0.0f;
							}
							else
							{
								// Only the first result row is used, parsed from its string form.
								result = float.Parse(dtResult.Rows[0][0].ToString());
							}
							
							
							//转化为格式化字符串放入myDt
							string formatedResult = GetFormatedResult(result,rowArr[j]["Code"].ToString());
							// Rebuilds the same name-and-ID key used when the columns were
							// created.
							string targetName;
							switch(HRResource.GetCultureInfo().Name.ToLower())
							{
								case "zh-chs":
									targetName = rowArr[j]["Name"].ToString();
									break;
								case "zh-cht":
									targetName = rowArr[j]["Name_cht"].ToString();
									break;
								case "en":
									targetName = rowArr[j]["Name_en"].ToString();
									break;
								default:
									targetName = rowArr[j]["Name"].ToString();
									break;
							}
							// The value is written only when a column with this key exists, that
							// is, when the target is among the employee's selected targets.
							for(int k=0;k<myDt.Columns.Count;k++)
							{
								if(myDt.Columns[k].ColumnName == (targetName + "\t" + rowArr[j]["Target_ID"].ToString()))
								{
									newRow[targetName + "\t" + rowArr[j]["Target_ID"].ToString()]=formatedResult;
									break;
								}
							}
							
						}
						else//针对非保存在职状态时的指标
						{
                            // Same lookup without the position-type filter, so only six parameters
                            // are used.
                            string strSql = @"select s.result from hr_ts_staticdata s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?";

                            IDbDataParameter[] sqlParams1 = new IDbDataParameter[6];
                            sqlParams1[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["UnitID"].ToString()));
                            sqlParams1[1] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Target_ID"].ToString()));
                            sqlParams1[2] = DbUtils.MakeDateTimeInParam("", staticStartTime);
                            sqlParams1[3] = DbUtils.MakeDateTimeInParam("", staticEndTime);
                            sqlParams1[4] = DbUtils.MakeDateTimeInParam("", dataBuildStartTime);
                            sqlParams1[5] = DbUtils.MakeDateTimeInParam("", dataBuildEndTime);

                            DataTable dtResult;
                            DbUtils.RunSelectCommand(strSql, out dtResult, sqlParams1);
							
							float result;
							if(dtResult.Rows.Count<=0)
							{
								result = 0.0f;
							}
							else
							{
								result = float.Parse(dtResult.Rows[0][0].ToString());
							}
							

							//转化为格式化字符串放入myDt
							string formatedResult = GetFormatedResult(result,rowArr[j]["Code"].ToString());
							string targetName;
							switch(HRResource.GetCultureInfo().Name.ToLower())
							{
								case "zh-chs":
									targetName = rowArr[j]["Name"].ToString();
									break;
								case "zh-cht":
									targetName = rowArr[j]["Name_cht"].ToString();
									break;
								case "en":
									targetName = rowArr[j]["Name_en"].ToString();
									break;
								default:
									targetName = rowArr[j]["Name"].ToString();
									break;
							}
							for(int k=0;k<myDt.Columns.Count;k++)
							{
								if(myDt.Columns[k].ColumnName == (targetName + "\t" + rowArr[j]["Target_ID"].ToString()))
								{
									newRow[targetName + "\t" + rowArr[j]["Target_ID"].ToString()]=formatedResult;
									break;
								}
							}
							
						}
					}

					// The unit name goes under the localized header; UnitID is stored as a string
					// alongside it.
					newRow[strUnitName] = unitName;//单元名称
					newRow["UnitID"]=dt.Rows[i]["UnitID"].ToString();//用来生成RegularID
					myDt.Rows.Add(newRow);
				}
			}
			
			// Rows are accepted so the returned table carries no pending changes.
			myDt.AcceptChanges();
			return myDt;
		}
		
		
		/// <summary>
		/// Targets not listed below keep today as both start and end.
		/// </summary>
		private static void GetStaticStartTimeAndEndTime(string targetCode,out DateTime startTime,out DateTime endTime)
		{
			startTime = DateTime.Today;
			endTime = DateTime.Today;
			//根据统计图表代码（指标代码）取对应的起始统计时间和结束统计时间
			//除报表"HR_TARGET_CurrentTotalPersons"取系统当前时间作为统计时间外，其他报表全部取系统当前时间所在月的上个月作为统计时间。
			switch(targetCode)
			{
				case "HR_TARGET_CurrentTotalPersons"://在职人数
					startTime = DateTime.Today;
					endTime = DateTime.Today;
					break; 
				case "HR_TARGET_LastMonthTotalPersons"://上月末总人数
					// For day 15 of month M, this gives day 1 of month M-1 as the start and today
					// minus 15 days, the last day of M-1, as the end. AddMonths can shift the day
					// (31 may become 30), but AddDays(1 - Day) still lands on day 1.
					DateTime tempTime1 = DateTime.Today.AddMonths(-1);
					startTime = tempTime1.AddDays(1-tempTime1.Day);//该月的第一天
					endTime = DateTime.Today.AddDays(-DateTime.Today.Day);//该月的最后一天
					break;
				case "HR_TARGET_ThisMonthInPositionPersons"://本月新入职人员
				case "HR_TARGET_ThisMonthDimissionPersons"://本月离职人员
				case "HR_TARGET_InnerRedpolyPersons"://本月内部调配人数
				case "HR_TARGET_RedployInPersons"://本月调入人数
				case "HR_TARGET_RedployOutPersons"://本月调出人数
				case "HR_TARGET_NetIncreaseDecreasePersons"://本月净增减人数
				case "HR_TARGET_AverageAge"://本月平均年龄
				case "HR_TARGET_AverageServiceTime"://本月平均服务年限
				case "HR_TARGET_AverageWorkTime"://本月平均工作年龄
				case "HR_TARGET_AverageTrainClassHours"://本月平均培训时长
				case "HR_TARGET_AverageTrainFee"://本月平均培训费用
				case "HR_TARGET_AverageTrainPersonTime"://本月平均受训次数
				case "HR_TARGET_NewInnerRate"://本月新增内部组织比率
				// All these targets share the previous-calendar-month window computed for the
				// last-month total.
				case "HR_TARGET_DimissionRate":
					DateTime tempTime2 = DateTime.Today.AddMonths(-1);
					startTime = tempTime2.AddDays(1-tempTime2.Day);//该月的第一天
					endTime = DateTime.Today.AddDays(-DateTime.Today.Day);//该月的最后一天
					break; 
			}
		}
		
		/// <summary>
		/// Each window starts at midnight and spans one whole period; the caller compares build
		/// times strictly inside it. An unlisted store type gives an empty window of today to
		/// today.
		/// </summary>
		private static void GetDataBuildStartTimeAndEndTime(RegularDataStoreType storeType,out DateTime startTime,out DateTime endTime)
		{
			startTime = DateTime.Today;
			endTime = DateTime.Today;
			// Only the quarter case uses this variable.
			int quo;
			switch(storeType)
			{
				case RegularDataStoreType.EachDay://每天
					startTime = DateTime.Today;
					endTime = startTime.AddDays(1);
					break;
				case RegularDataStoreType.EachWeek://每周
					// DayOfWeek is 0 for Sunday, so on a Wednesday (3) this subtracts 2 days and
					// lands on Monday; on a Sunday it subtracts six days.
					startTime = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek+6)%7));//星期天(Sunday)返回值为0,周从星期一开始，故减去
					endTime = startTime.AddDays(7);
					break;
				case RegularDataStoreType.EachMonth://每月
					// The monthly window runs from day 1 of this month to day 1 of next month.
					startTime = new DateTime(DateTime.Today.Year,DateTime.Today.Month,1);
					endTime = startTime.AddMonths(1);
					break;
				case RegularDataStoreType.EachQuarter://每季
					// For month 8, quo is 3, so the start is month 7, day 1, and the end is three
					// months later, month 10, day 1.
					if(DateTime.Today.Month>=1 && DateTime.Today.Month<=3)
					{
						quo = 1;
					}
					else if(DateTime.Today.Month>=4 && DateTime.Today.Month<=6)
					{
						quo = 2;
					}
					else if(DateTime.Today.Month>=7 && DateTime.Today.Month<=9)
					{
						quo = 3;
					}
					else
					{
						quo = 4;
					}
					startTime = new DateTime(DateTime.Today.Year,(quo-1)*3+1,1);
					endTime = startTime.AddMonths(3);
					break;
				case RegularDataStoreType.EachYear://每年
					// The yearly window runs from January 1 of this year to January 1 of next
					// year.
					startTime = new DateTime(DateTime.Today.Year,1,1);
					endTime = startTime.AddYears(1);
					break;
			}
		}

		/// <summary>
		/// Picks the display precision from the target code, and formatting uses the current
		/// culture's decimal separator.
		/// </summary>
		private static string GetFormatedResult(float fResult,string code)
		{
			string formatedResult;
			switch(code)
			{
				case "HR_TARGET_CurrentTotalPersons":
				case "HR_TARGET_LastMonthTotalPersons":
				case "HR_TARGET_ThisMonthInPositionPersons":
				case "HR_TARGET_ThisMonthDimissionPersons":
				case "HR_TARGET_InnerRedpolyPersons":
				case "HR_TARGET_RedployInPersons":
				case "HR_TARGET_RedployOutPersons":
				case "HR_TARGET_NetIncreaseDecreasePersons":
				case "HR_TARGET_AverageTrainPersonTime":
					// The "0." format rounds to a whole number with no decimal point; 12.6 becomes
					// "13".
					formatedResult = fResult.ToString("0.");
					break;
				case "HR_TARGET_AverageAge":
				case "HR_TARGET_AverageServiceTime":
				case "HR_TARGET_AverageWorkTime":
				case "HR_TARGET_AverageTrainClassHours":
				case "HR_TARGET_AverageTrainFee":
					// One decimal place; 35.44 becomes "35.4".
					formatedResult = fResult.ToString("0.0");
					break;
				case "HR_TARGET_NewInnerRate":
				case "HR_TARGET_DimissionRate":
					// Rates are stored as fractions; 0.0345 becomes 3.45 and is shown as "3.45%".
					fResult = fResult*100;
					formatedResult = fResult.ToString("0.00");
					formatedResult = formatedResult + "%";
					break;
				default:
					// Unknown codes use the default float formatting.
					formatedResult = fResult.ToString();
					break;
			}
			return formatedResult;
		}
		
		

		/// <summary>
		/// 根据员工ID获取该员工已分配的组织单元明细
		/// </summary>
		/// <param name="EM_ID"></param>
		/// <returns></returns>
		public DataTable GetEmpUnitSettingDetailInfo(Guid EM_ID)
		{
			// An empty ID yields null.
			if(EM_ID.Equals(Guid.Empty))
			{
				return null;
			}
			
			//因为当前版本产品的多统计关系的实现方案不确定，此间当前员工所有可设置组织均显示，并且默认被选上。
            string strSql = @"select unitinfo.UnitName,unitinfo.UnitCode,unitinfo.UnitID,unitinfo.fullname,
								case when isnull(us.ID,'00000000-0000-0000-0000-000000000000')='00000000-0000-0000-0000-000000000000'
										then 0 else 1 end as Selected
								from 
								(select distinct u.ID as UnitID,u.name as UnitName,u.Code as UnitCode,u.fullname from
								(select distinct BindSchema_ID from HR_TS_EmpGrant where EM_ID = ?) GrantedSchema
								inner join HR_TS_ParameterBindSchema pbs on GrantedSchema.BindSchema_ID = pbs.Schema_ID
								inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
								inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
								inner join Hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.Schema_ID and pv.ParameterInfo_ID = pio.ID
								inner join org_unit u on u.code = pv.value where pio.Code = 'ORG_UNIT')unitinfo
								left join hr_ts_unitsetting us on unitinfo.unitid = us.unit_id and us.em_id = ?
								order by unitinfo.UnitCode";


            // Lists each distinct ORG_UNIT unit across the employee's granted schemas. Selected is
            // 1 when the employee has a unit setting for that unit. Both ? markers take EM_ID.
            DataTable dt;
            IDbDataParameter[] sqlParams = new IDbDataParameter[2];
            sqlParams[0] = DbUtils.MakeGuidInParam("EM_ID", EM_ID);
            sqlParams[1] = DbUtils.MakeGuidInParam("us.em_id", EM_ID);
            DbUtils.RunSelectCommand(strSql, out dt, sqlParams);
            

            return dt;
		}
		
		/// <summary>
		/// 根据员工ID获取该员工已分配的统计图表设置明细
		/// </summary>
		/// <param name="EM_ID"></param>
		/// <returns></returns>
		public DataTable GetEmpTargetSettingDetailInfo(Guid EM_ID)
		{
			// An empty ID yields null.
			if(EM_ID.Equals(Guid.Empty))
			{
				return null;
			}
			
            // Lists each distinct target across the employee's granted schemas, with no ORG_UNIT
            // requirement. Serial is 0 and Selected is 0 when no target setting exists. Both ?
            // markers take EM_ID.
            string strSql = @"select GrantTargets.Target_ID as ID,tg.Name,tg.Name_cht,tg.Name_en,Serial=isnull(ts.Serial,0),
								case when isnull(ts.ID,'00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'
											then 0 else 1 end as Selected
								from 
								(select distinct pbs.Target_ID from HR_TS_EmpGrant g
								inner join HR_TS_ParameterBindSchema pbs on g.BindSchema_ID = pbs.Schema_ID
								where g.EM_ID = ?)GrantTargets
								inner join hr_ts_target tg on GrantTargets.Target_ID = tg.Target_ID
								left join HR_TS_TargetSetting ts on tg.Target_ID = ts.Target_ID and ts.em_id = ?
								order by ts.Serial";

            DataTable dt;
            IDbDataParameter[] sqlParams = new IDbDataParameter[2];
            sqlParams[0] = DbUtils.MakeGuidInParam("EM_ID", EM_ID);
            sqlParams[1] = DbUtils.MakeGuidInParam("ts.em_id", EM_ID);
            DbUtils.RunSelectCommand(strSql, out dt, sqlParams);
            

            return dt;
		}

		/// <summary>
		/// 获取一个用户有权限收到统计报表的所有绑定表达式的详细信息
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public static DataTable GetUserAllMailedSchemaDetailInfo(Guid empID,out DataTable dtTargetRelateInfo)
		{
			// Unlike the granted variant, this one uses only grants with SendMail = 1 and does not
			// filter by the employee's unit or target settings.
			if(empID.Equals(Guid.Empty))
			{
				dtTargetRelateInfo = null;
				return null;
			}
			

			//select allInfo datatable.
            string sql = @"select u.name as UnitName,u.Code as UnitCode,u.id as UnitID,u.fullname,pbs.Schema_ID,pbs.Target_ID,tg.Code,tg.Name,
					tg.Name_cht,tg.Name_en,tg.ReportName,tg.ReportName_cht,tg.ReportName_en,tg.ReportURL,tg.NeedInPositionType,r.DataStoreType
					from 
					(select distinct BindSchema_ID from HR_TS_EmpGrant where EM_ID = ? and SendMail = 1) GrantedSchema
					inner join HR_TS_ParameterBindSchema pbs on GrantedSchema.BindSchema_ID = pbs.Schema_ID
					inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
					inner join hr_ts_recalculateRegular r on tg.Target_ID = r.Target_ID
					inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
					inner join Hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.Schema_ID and pv.ParameterInfo_ID = pio.ID
					inner join org_unit u on u.code = pv.value
					where pio.Code = 'ORG_UNIT' order by u.code";
            // The single ? marker takes empID.
            DataTable dt;
            IDbDataParameter[] sqlParams = new IDbDataParameter[1];
            sqlParams[0] = DbUtils.MakeGuidInParam("@EM_ID", empID);
            DbUtils.RunSelectCommand(sql, out dt, sqlParams);
			
			// Here the out table is set to null explicitly before returning.
			if(dt.Rows.Count<=0)
			{
				dtTargetRelateInfo = null;
				return null;
			}


			//1.准备HRTargetRelateInfo实例.
			Hashtable hashTargetName = new Hashtable();
			Hashtable hashTargetID = new Hashtable();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string targetCode = dt.Rows[i]["Code"].ToString();
				if(!hashTargetName.Contains(targetCode))
				{
					switch(HRResource.GetCultureInfo().Name.ToLower())
					{
						case "zh-chs":
							hashTargetName[targetCode] = dt.Rows[i]["Name"];
							break;
						case "zh-cht":
							hashTargetName[targetCode] = dt.Rows[i]["Name_cht"];
							break;
						case "en":
							hashTargetName[targetCode] = dt.Rows[i]["Name_en"];
							break;
						default:
							hashTargetName[targetCode] = dt.Rows[i]["Name"];
							break;
					}
					
					hashTargetID[targetCode]=dt.Rows[i]["Target_ID"];
				}
			}

			// Same column layout as the granted variant's per-target table.
			DataTable dtTargetRela = new DataTable();
			dtTargetRela.Columns.Add("Target_ID",typeof(string));
			dtTargetRela.Columns.Add("TargetName",typeof(string));
			dtTargetRela.Columns.Add("ReportName",typeof(string));
			dtTargetRela.Columns.Add("ReportURL",typeof(string));
			dtTargetRela.Columns.Add("StaticStartTime",typeof(string));
			dtTargetRela.Columns.Add("StaticEndTime",typeof(string));
			dtTargetRela.Columns.Add("Code",typeof(string));

			// Row order follows Hashtable enumeration, not the SQL sort.
			foreach(DictionaryEntry de in hashTargetName)
			{
				DataRow dr = dtTargetRela.NewRow();
				dr["Target_ID"] = hashTargetID[de.Key].ToString();
				dr["TargetName"] = de.Value.ToString();

				Target target = new Target(new Guid(hashTargetID[de.Key].ToString()));
				
				dr["ReportName"] = target.ReportName;
				dr["ReportURL"] = target.ReportURL;

				DateTime startTime;
				DateTime endTime;
				target.GetStaticStartAndEndTime(out startTime,out endTime);
				
				dr["StaticStartTime"] = startTime.ToString();
				dr["StaticEndTime"] = endTime.ToString();
				dr["Code"] = target.Code.ToString();
				dtTargetRela.Rows.Add(dr);
			}
			
			dtTargetRela.AcceptChanges();
			dtTargetRelateInfo = dtTargetRela;
			//2.准备HRTargetRelateInfo实例 over.			

			//3.定义DataTable
			DataTable myDt = new DataTable();
			// This table has no UnitID column; each row holds the unit name and the target cells
			// only.
			string strUnitName = HRResource.GetResource("组织单元","009004027393");
			myDt.Columns.Add(strUnitName,typeof(string));

			//4.获取被选择的统计图表项目
            sql = @"select tg.Target_ID,tg.Name,tg.Name_cht,tg.Name_en from 
					(select distinct tg.target_id from 
						(select distinct BindSchema_ID from HR_TS_EmpGrant where EM_ID = ? and SendMail = 1) GrantedSchema
						inner join HR_TS_ParameterBindSchema pbs on GrantedSchema.BindSchema_ID = pbs.Schema_ID
						inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
						inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
						inner join Hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.Schema_ID and pv.ParameterInfo_ID = pio.ID
						inner join org_unit u on u.code = pv.value
						where pio.Code = 'ORG_UNIT'
					)MailedTarget
					inner join hr_ts_target tg on MailedTarget.target_id = tg.target_id";
            // Target columns are the distinct targets of the mailed schemas that have an ORG_UNIT
            // unit. There is no ORDER BY, so the column order is not fixed.
            IDbDataParameter[] qlParams = new IDbDataParameter[1];
            qlParams[0] = DbUtils.MakeGuidInParam("em_id", empID);
            DataTable dtTemp;
            DbUtils.RunSelectCommand(sql, out dtTemp, qlParams); 

			// No mailed targets yields null, even though the out table is already set.
			if(dtTemp.Rows.Count<=0)
			{
				return null;
			}
			
			for(int i=0;i<dtTemp.Rows.Count;i++)
			{
				string targetName;
				switch(HRResource.GetCultureInfo().Name.ToLower())
				{
					case "zh-chs":
						targetName = dtTemp.Rows[i]["Name"].ToString();
						break;
					case "zh-cht":
						targetName = dtTemp.Rows[i]["Name_cht"].ToString();
						break;
					case "en":
						targetName = dtTemp.Rows[i]["Name_en"].ToString();
						break;
					default:
						targetName = dtTemp.Rows[i]["Name"].ToString();
						break;
				}
				// Same name-tab-ID column key as the granted variant, so cells are looked up by
				// that composite name.
				myDt.Columns.Add(targetName + "\t" + dtTemp.Rows[i]["Target_ID"].ToString(), typeof(string));
			}

			//5. 遍历结果集，构造myDt
			Hashtable hash = new Hashtable();
			// One row per distinct unit code; dt is already sorted by unit code.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(!hash.Contains(dt.Rows[i]["UnitCode"]))
				{
					hash[dt.Rows[i]["UnitCode"]] = dt.Rows[i]["UnitName"];
					string unitName = dt.Rows[i]["UnitName"].ToString();
					
					//遍历指标结果.
					string sqlfilter = "UnitCode = '" + dt.Rows[i]["UnitCode"].ToString().Replace("'", "''") + "'";
					// Picks every schema row for this unit, with quotes escaped for the filter
					// syntax.
					DataRow[] rowArr = dt.Select(sqlfilter);

					DataRow newRow = myDt.NewRow();

					// Cells default to "" so targets with no schema for this unit stay blank.
					for(int j=0;j<myDt.Columns.Count;j++)
					{
						newRow[myDt.Columns[j].ColumnName]="";
					}

					for(int j=0;j<rowArr.Length;j++)
					{
						// An integer with no defined enum name makes this conversion throw.
						RegularDataStoreType storeType = (RegularDataStoreType)Enum.Parse(typeof(RegularDataStoreType),Enum.GetName(typeof(RegularDataStoreType),DbUtils.GetInt32Value(rowArr[j]["DataStoreType"])));
						DateTime staticStartTime;
						DateTime staticEndTime;
						GetStaticStartTimeAndEndTime(rowArr[j]["Code"].ToString(),out staticStartTime,out staticEndTime);
						
						DateTime dataBuildStartTime;
						DateTime dataBuildEndTime;
						GetDataBuildStartTimeAndEndTime(storeType,out dataBuildStartTime,out dataBuildEndTime);	

						// Flagged targets add the position-type filter taken from the schema's
						// In_Position_Type value.
						if(rowArr[j]["NeedInPositionType"].ToString()=="1")//针对需要保存了在职状态的指标
						{
                            string strSql = @"select pv.value from hr_ts_parametervalue pv
										inner join hr_ts_parameterbindschema pbs on pv.bindschema_id = pbs.schema_id
										inner join hr_ts_parameterinfo pi on pv.parameterinfo_id = pi.id
										where pbs.schema_id = ? and pi.code = 'In_Position_Type'";
                            IDbDataParameter[] sqlParams0 = new IDbDataParameter[1];
                            sqlParams0[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Schema_ID"].ToString()));
                            // The schema's position type is read as a scalar and converted to int.
                            int inPositionType = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(strSql, sqlParams0));

							// The current total persons target reads from its own table.
							if(rowArr[j]["Code"].ToString()=="HR_TARGET_CurrentTotalPersons")
							{
								strSql = @"select s.result from HR_TS_TotalPersonsStaticData s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?
										and inpositiontype = ?";
							}
							else
							{
								strSql = @"select s.result from hr_ts_staticdata s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?
										and inpositiontype = ?";
							}

                            // The seven positional parameters must match the order of the ?
                            // markers.
                            IDbDataParameter[] sqlParams1 = new IDbDataParameter[7];
                            sqlParams1[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["UnitID"].ToString()));
                            sqlParams1[1] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Target_ID"].ToString()));
                            sqlParams1[2] = DbUtils.MakeDateTimeInParam("", staticStartTime);
                            sqlParams1[3] = DbUtils.MakeDateTimeInParam("", staticEndTime);
                            sqlParams1[4] = DbUtils.MakeDateTimeInParam("", dataBuildStartTime);
                            sqlParams1[5] = DbUtils.MakeDateTimeInParam("", dataBuildEndTime);
                            sqlParams1[6] = DbUtils.MakeInt32InParam("", inPositionType);

                            DataTable dtResult;
                            DbUtils.RunSelectCommand(strSql, out dtResult, sqlParams1);
							
							float result;
							// No stored result shows as a formatted zero.
							if(dtResult.Rows.Count<=0)
							{
								result = 0.0f;
							}
							else
							{
								result = float.Parse(dtResult.Rows[0][0].ToString());
							}
							
							
							//转化为格式化字符串放入myDt
							string formatedResult = GetFormatedResult(result,rowArr[j]["Code"].ToString());
							string targetName;
							switch(HRResource.GetCultureInfo().Name.ToLower())
							{
								case "zh-chs":
									targetName = rowArr[j]["Name"].ToString();
									break;
								case "zh-cht":
									targetName = rowArr[j]["Name_cht"].ToString();
									break;
								case "en":
									targetName = rowArr[j]["Name_en"].ToString();
									break;
								default:
									targetName = rowArr[j]["Name"].ToString();
									break;
							}
							// The value is written only into the column whose key matches this
							// target's name and ID.
							for(int k=0;k<myDt.Columns.Count;k++)
							{
								if(myDt.Columns[k].ColumnName == (targetName + "\t" + rowArr[j]["Target_ID"].ToString()))
								{
									newRow[targetName + "\t" + rowArr[j]["Target_ID"].ToString()]=formatedResult;
									break;
								}
							}
							
						}
						else//针对非保存在职状态时的指标
						{
                            // The unflagged path omits the position-type condition.
                            string strSql = @"select s.result from hr_ts_staticdata s
										where unit_id = ? and target_id = ?
										and staticstarttime = ? and staticendtime = ? and databuildtime > ? and databuildtime < ?";

                            IDbDataParameter[] sqlParams1 = new IDbDataParameter[6];
                            sqlParams1[0] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["UnitID"].ToString()));
                            sqlParams1[1] = DbUtils.MakeGuidInParam("", new Guid(rowArr[j]["Target_ID"].ToString()));
                            sqlParams1[2] = DbUtils.MakeDateTimeInParam("", staticStartTime);
                            sqlParams1[3] = DbUtils.MakeDateTimeInParam("", staticEndTime);
                            sqlParams1[4] = DbUtils.MakeDateTimeInParam("", dataBuildStartTime);
                            sqlParams1[5] = DbUtils.MakeDateTimeInParam("", dataBuildEndTime);

                            DataTable dtResult;
                            DbUtils.RunSelectCommand(strSql, out dtResult, sqlParams1);
							
							// A missing row gives 0; otherwise the first row's value is parsed.
							float result;
							if(dtResult.Rows.Count<=0)
							{
								result = 0.0f;
							}
							else
							{
								result = float.Parse(dtResult.Rows[0][0].ToString());
							}
								

							//转化为格式化字符串放入myDt
							string formatedResult = GetFormatedResult(result,rowArr[j]["Code"].ToString());
							
							string targetName;
							switch(HRResource.GetCultureInfo().Name.ToLower())
							{
								case "zh-chs":
									targetName = rowArr[j]["Name"].ToString();
									break;
								case "zh-cht":
									targetName = rowArr[j]["Name_cht"].ToString();
									break;
								case "en":
									targetName = rowArr[j]["Name_en"].ToString();
									break;
								default:
									targetName = rowArr[j]["Name"].ToString();
									break;
							}
							// Finds the matching target column and fills it.
							for(int k=0;k<myDt.Columns.Count;k++)
							{
								if(myDt.Columns[k].ColumnName == (targetName + "\t" + rowArr[j]["Target_ID"].ToString()))
								{
									newRow[targetName + "\t" + rowArr[j]["Target_ID"].ToString()]=formatedResult;
									break;
								}
							}
						}
					}

					// Only the unit name is stored; this table has no UnitID column to fill.
					newRow[strUnitName] = unitName;
					myDt.Rows.Add(newRow);
				}
			}
			
			myDt.AcceptChanges();			
			return myDt;
		}


		/// <summary>
		/// 授权管理处，根据人事ID、授权类别ID和绑定表ID撤销某个用户已被授权的某个表达式的授权
		/// </summary>
		/// <param name="em_id"></param>
		/// <param name="categoryID"></param>
		/// <param name="schemaID"></param>
		public static void RevokeUserGrantedBindSchema(Guid em_id,Guid categoryID,Guid schemaID)
		{
			// Only em_id is checked; empty category or schema IDs still reach the worker.
			if(em_id.Equals(Guid.Empty))
			{
				return;
			}
			
			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doRevokeUserGrantedBindSchema);
			t.Run(myDelegate,em_id,categoryID,schemaID);
			t.Dispose();	
		}

		
		private static void doRevokeUserGrantedBindSchema(params object[] list)
		{
			// Unit settings, then target settings, then the grant row are removed, in that order,
			// inside one transaction.
			Guid em_id = (Guid)list[0];
			Guid categoryID = (Guid)list[1];
			Guid schemaID = (Guid)list[2];

			//1.删除组织单元设置 HR_TS_UnitSetting
			EmpUnitSetting.DeleteEmpUnitSetting(em_id,categoryID,schemaID);
			
			//2.删除统计图表 HR_TS_TargetSetting
			EmpTargetSetting.DeleteEmpTargetSetting(em_id,categoryID,schemaID);
			
			//3.撤销授权
			UserGrantManagerDB.Instance.RevokeUserGrantedBindSchema(em_id,categoryID,schemaID);
		}

		/// <summary>
		/// 授权管理处，撤销某用户已被授权的所有表达式的授权
		/// </summary>
		/// <param name="em_id"></param>
		public static void RevokeUserAllGrangedSchema(Guid em_id)
		{
			// An empty ID returns without touching any table.
			if(em_id.Equals(Guid.Empty))
			{
				return;
			}
			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doRevokeUserAllGrangedSchema);
			t.Run(myDelegate,em_id);
			t.Dispose();	
		}

		
		private static void doRevokeUserAllGrangedSchema(params object[] list)
		{
			Guid em_id = (Guid)list[0];

			// The grants are revoked first, then every unit and target setting of the employee;
			// all of this shares the caller's transaction.
			UserGrantManagerDB.Instance.RevokeUserAllGrangedSchema(em_id);
			
			//删除组织单元设置 HR_TS_UnitSetting
			EmpUnitSetting.DeleteEmpAllUnitSetting(em_id);
			
			//删除统计图表 HR_TS_TargetSetting
			EmpTargetSetting.DeleteEmployeeAllTargetSetting(em_id);
		}





		
		/// <summary>
		/// 获取所有被授权且被授权用户有权限收到每周统计报表邮件的员工(用来发送"招聘计划达成率")
		/// </summary>
		/// <returns></returns>
		public static DataTable GetAllMailedUser()
		{
			// Lists each employee with at least one SendMail = 1 grant. The left joins keep
			// employees with no record, no primary position or no unit, with null names. The list
			// is ordered by unit code.
			string sql = @"select a.EM_ID as employeeid,b.name as employeename,d.name as positionname,e.name as unitname,b.sex 
						from (select distinct EM_ID from HR_TS_EmpGrant where SendMail = 1) a
						left join hm_employees b on a.EM_ID = b.em_id
						left join org_position_employee c  on c.emid = b.em_id and c.isprimary=1
						left join org_position d on d.id = c.positionid
						left join org_unit e on e.id = d.unitid order by e.code";
			
			DataTable dt;
            // The query takes no parameters, so an empty array is passed.
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[0]);
            return dt;
		}
		
		
		#region 删除

		/// <summary>
		/// 删除绑定表的授权
		/// </summary>
		public static void DeleteBindSchemaGrant(Guid schemaID)
		{
			// An empty schema ID does nothing.
			if(schemaID.Equals(Guid.Empty))
			{
				return;
			}
			
			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doDeleteBindSchemaGrant);
			t.Run(myDelegate,schemaID );
			t.Dispose();	
		}

		private static void doDeleteBindSchemaGrant(params object[] list)
		{
			// Only grant rows are removed here; unit and target settings stay in place.
			Guid schemaID = (Guid)list[0];

			//删除授权
			UserGrantManagerDB.Instance.DeleteBindSchemaGrant(schemaID);	
		}

		/// <summary>
		/// 根据用户ID和指标类别ID删除绑定表记录
		/// </summary>
		/// <param name="em_id"></param>
		/// <param name="categoryID"></param>
		public static void DeleteBindSchemaByUserAndCategory(Guid em_id,Guid categoryID)
		{
			// Both IDs must be non-empty, or nothing is deleted.
			if(em_id.Equals(Guid.Empty) || categoryID.Equals(Guid.Empty))
			{
				return ;
			}

			RunInTransaction t = new RunInTransaction(); 
			RunInTransactionWithParamsDelegate myDelegate = new RunInTransactionWithParamsDelegate(doDeleteBindSchemaByUserAndCategory);
			t.Run(myDelegate,em_id,categoryID);
			t.Dispose();	
		}
		
		private static void doDeleteBindSchemaByUserAndCategory(params object[] list)
		{
			Guid em_id = (Guid)list[0];
			Guid categoryID = (Guid)list[1];

			// Deletes through the data layer only; settings tables are left unchanged.
			UserGrantManagerDB.Instance.DeleteBindSchemaByUserAndCategory(em_id,categoryID);
		}
		#endregion
	}
}
