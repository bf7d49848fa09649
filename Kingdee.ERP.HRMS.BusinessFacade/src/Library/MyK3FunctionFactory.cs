/*
 * Reads the function-list data for the integrated HR and finance view from the database, and keeps
 * a process-wide cache of menu-to-module mappings. Each instance method builds one SQL query,
 * picks localized name columns from the current culture, runs it through a new DbInfo and returns
 * the resulting DataTable. The static members share the _relationData Hashtable. It is filled on
 * the first lookup from HR_Base_MenuModuleMapping, keyed by lowercased FMenuID, and is refreshed
 * only by ReloadRelationData.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
	/// <summary>
	/// 人力与财务集成功能列表工厂类
	/// </summary>
	public class MyK3FunctionFactory
	{
        /// <summary>
        /// 对象
        /// </summary>
        private static MyK3FunctionFactory _instance;

        /// <summary>
        /// 内存模块-模块映射关系hashtable
        /// </summary>
        private static Hashtable _relationData;

        /// <summary>
        /// The constructor is public, so instances can be created directly as well as through
        /// Instance; all state lives in static fields.
        /// </summary>
        public MyK3FunctionFactory()
		{
		}

        /// <summary>
        /// 获取MyK3FunctionFactory实例，实现MyK3FunctionFactory的单件模式
        /// </summary>
        public static MyK3FunctionFactory Instance
        {
            get
            {
                // Creates the instance on first access and returns that same object on later
                // calls.
                if (_instance == null)
                {
                    _instance = new MyK3FunctionFactory();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 取得所有人力与财务系统功能列表：包含功能树结构
        /// </summary>
        public DataTable GetSysFunctionList()
        {
            string sqlStr;
            // Default query: a resource string is spliced into the SQL as a literal FSubSystemName
            // column, and only rows with FSubSystem = 8 are read.
            sqlStr = "SELECT '" + HRResource.GetResource("人力资源系统", "009004027216") + "' AS FSubSystemName,"
                + "FName," + "FCode" + "	FROM PUB_MyK3_FunctionsInfo WHERE FSubSystem = 8 ";

            // The culture name is lowercased before comparing, so "zh-CHT" also selects FName_Cht.
            // The alias keeps the column named FName for every language.
            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sqlStr = "SELECT '" + HRResource.GetResource("人力资源系统", "009004027216") + "' AS FSubSystemName," +
                    "FName_Cht as FName," + "FCode" +
                    "	FROM PUB_MyK3_FunctionsInfo WHERE FSubSystem = 8 ";
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sqlStr = "SELECT '" + HRResource.GetResource("人力资源系统", "009004027216") + "' AS FSubSystemName," +
                    "FName_En as FName," + "FCode" +
                    "	FROM PUB_MyK3_FunctionsInfo WHERE FSubSystem = 8 ";
            }

            DbInfo dbInfo = new DbInfo();
            DataTable resultDataTable;

            dbInfo.RunSelectCommand(sqlStr, out resultDataTable);

            return resultDataTable;
        }

        /// <summary>
        /// 根据上级功能ID取得具体的下级功能列表
        /// </summary>
        public DataTable GetSubFunctionList(int functionID)
        {
            string sqlStr;

            sqlStr = "SELECT FFunctionID,FName," +
                "FCode,FDefaultIcon" + "	FROM PUB_MyK3_FunctionsInfo WHERE FParentID = ? ";

            // Here the culture name is compared as is, so only the exact strings "zh-CHT" and "en"
            // switch to the translated columns; any other culture keeps FName.
            if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
            {
                sqlStr = "SELECT FFunctionID,FName_Cht as FName," +
                    "FCode,FDefaultIcon" + "	FROM PUB_MyK3_FunctionsInfo WHERE FParentID = ? ";
            }
            else if (HRResource.GetCultureInfo().Name.Equals("en"))
            {
                sqlStr = "SELECT FFunctionID,FName_En as FName," +
                    "FCode,FDefaultIcon" + "	FROM PUB_MyK3_FunctionsInfo WHERE FParentID = ? ";
            }

            // Appended after the WHERE clause. The result is either empty or begins with " and",
            // so it can only narrow the parent filter.
            sqlStr += GetMenuSort();

            DbInfo dbInfo = new DbInfo();
            DataTable resultDataTable;

            // The ? placeholder is bound to functionID as an Int32 parameter.
            dbInfo.RunSelectCommand(sqlStr, out resultDataTable,
                DbUtils.MakeInt32InParam("FParentID", functionID));

            return resultDataTable;
        }

        private string GetMenuSort()
        {
            string menuFilter = "";

            K3Version k3Version;
            k3Version = HRMSRuntime.DbSetting.K3Version;
            // Only for this K3Version value are the listed function IDs excluded from sub-function
            // lists. For every other value the filter is empty.
            if (k3Version == K3Version.Plain2005)
            {
                menuFilter = " and FFunctionID <> '920' and FFunctionID <> '921' and FFunctionID <> '922' and FFunctionID <> '923' and FFunctionID <> '924' and FFunctionID <> '925' and FFunctionID <> '926' and FFunctionID <> '927' and FFunctionID <> '928' and FFunctionID <> '934' and FFunctionID <> '810' and FFunctionID <> '815' ";
            }

            return menuFilter;
        }
        /// <summary>
        /// 取得具体人员自定义的功能列表
        /// </summary>
        public DataTable GetUserSelfDefinedFunctionList(Guid userID)
        {
            string sqlStr;

            // Rows with FUserDefined = 1 are the user's own entries. GetUserSelectedFunctionList
            // reads the FUserDefined = 0 rows of the same table, so the two lists never overlap.
            sqlStr = @"select FItemID,FFunctionID,FName,FCode,FIcon,FUrl,FUserDefined,FRow,FCol
							from PUB_MyK3_FunctionsInfo_Child
								where FUserID = ? and FUserDefined = 1";

            DbInfo dbInfo = new DbInfo();
            DataTable resultDataTable;

            dbInfo.RunSelectCommand(sqlStr, out resultDataTable,
                DbUtils.MakeGuidInParam("FUserID", userID));

            return resultDataTable;
        }

        /// <summary>
        /// 取得具体人员人力与财务功能列表
        /// </summary>
        public DataTable GetUserSelectedFunctionList(Guid userID)
        {
            string sqlStr;

            // Each child row is matched to its master function to get FSubSystem and the master
            // FUrl. The left join keeps functions that have no hrms_permissions row whose Sequence
            // equals FFunctionID, and C.ID is null for them.
            sqlStr =
                @"select A.FItemID,B.FSubSystem,A.FFunctionID,A.FName,A.FCode,A.FIcon,B.FUrl,A.FUserDefined,A.FRow,A.FCol,C.ID  from PUB_MyK3_FunctionsInfo_Child A,PUB_MyK3_FunctionsInfo B  left join hrms_permissions C on B.FFunctionID = C.Sequence  where A.FUserID = ? and A.FFunctionID = B.FFunctionID and FUserDefined = 0";

            DbInfo dbInfo = new DbInfo();
            DataTable resultDataTable;

            dbInfo.RunSelectCommand(sqlStr, out resultDataTable,
                DbUtils.MakeGuidInParam("FUserID", userID));

            return resultDataTable;
        }

        /// <summary>
        /// 从[基础_菜单# 模块#映射] 读取菜单与模块对应关系
        /// </summary>
        /// <returns>菜单与模块对应关系数据</returns>
        private static DataTable GetMenuRelationDataTable()
        {
            string sqlStr;

            sqlStr =
                @"select FID,FMenuID,FModuleID
                            from HR_Base_MenuModuleMapping";

            DbInfo dbInfo = new DbInfo();
            DataTable resultDataTable;
            dbInfo.RunSelectCommand(sqlStr, out resultDataTable);
            return resultDataTable;
        }

        /// <summary>
        /// 与数据库 菜单表进行匹配，读取菜单所对应模块
        /// </summary>
        private static void SetRelationData()
        {
            // Loads only while the cache is unset. Later calls reuse it even if the mapping table
            // changes, until ReloadRelationData runs.
            if (_relationData == null)
            {
                DataTable dt = GetMenuRelationDataTable();
                FillRelationHashTable(dt);
            }
        }

        /// <summary>
        /// 填充HashTable
        /// </summary>
        /// <param name="dt">菜单模块对应关系映射数据</param>
        private static void FillRelationHashTable(DataTable dt)
        {
            // Clearing in place keeps the same Hashtable object, so a reference returned earlier
            // by GetMenuRelationData sees the reloaded contents.
            if (_relationData != null)
            {
                _relationData.Clear();
            }
            else
            {
                _relationData = new Hashtable();
            }

            // If two FMenuID values are equal after lowercasing, Hashtable.Add throws, and the
            // rows added before the throw stay in the table.
            foreach (DataRow dr in dt.Rows)
                _relationData.Add(dr["FMenuID"].ToString().ToLower(), dr["FModuleID"]);
        }

        /// <summary>
        /// 获取菜单与模块关系数据(菜单FMenuID作为key，FModuleID作为value)
        /// </summary>
        public static Hashtable GetMenuRelationData()
        {
            SetRelationData();
            // Returns the shared cache itself, so any change a caller makes affects all later
            // lookups.
            return _relationData;
        }

        /// <summary>
        /// 从内存中取得菜单对应模块ID(小写)
        /// </summary>
        /// <param name="menuid">菜单id</param>
        /// <returns>菜单id对应的模块id</returns>
        public static string GetMenuRelationModule(string menuid)
        {
            string result = "";

            SetRelationData();
            // Lowercased to match the keys: for example, "Menu01" looks up "menu01". A null menuid
            // throws here.
            menuid = menuid.ToLower();

            // The Hashtable indexer gives null for a missing key, so an unknown menu returns an
            // empty string.
            if (_relationData[menuid] != null)
            {
                result = _relationData[menuid].ToString();
            }

            return result;
        }

        /// <summary>
        /// 重新加载菜单与模块对应关系到内存
        /// </summary>
        public static void ReloadRelationData()
        {
            // Always queries the database, even when the cache is already loaded.
            FillRelationHashTable(GetMenuRelationDataTable());
        }
    }
}
