/*
 * Builds the permission menu tree from two sources and returns it as DataTables. Web rows come
 * from HRMS_Permissions (FSystem 2). GUI rows come from four UNION ALL levels of the t_DataFlow
 * tables (FSystem 1). Both halves select the same eight columns, so they can be joined with UNION
 * ALL. The name column is chosen per request from the language of the UserIdentity stored in
 * CallContext under "userinfo". After querying, InsertRow appends three fixed platform rows and
 * renames the top GUI row.
 */
using System;
using System.Data;
using Kingdee.K3.HR.Common.Model;
using System.Runtime.Remoting.Messaging;
using System.Data.SqlClient;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// Holds no state. Every SQL string is rebuilt on each property read, so a language change in
    /// the call context takes effect on the next query.
    /// </summary>
    public class ModuleTreeDB
    {
        #region 菜单权限的生成

        /// <summary>
        /// 远程部署菜单权限模块SQL
        /// </summary>
        private const string m_webMenuSql = @" SELECT 
                                    cast(ID AS nvarchar(50)) AS FID,
                                    FParentID = cast(case when ParentId IS NULL then '19B875CA-19F8-4655-B042-1F561548CD7C' else ParentId end AS nvarchar(50)),
                                    {0} AS FName,       /*根据当前语言取对应字段*/                                    
                                    Sequence AS FSequence,
                                    FFuncType,
                                    FClassName = '',
                                    FClassParam = '',
                                    FSystem = 2
	                            FROM HRMS_Permissions 
	                            WHERE (Sequence < 1000 OR FGroupType = 2) ";

        /// <summary>
        /// k3菜单权限模块SQL
        /// </summary>
        private const string m_guiMenuSql = @" SELECT 
                                CAST(GuiMenu.FID AS nvarchar(50)) AS FID,
                                CAST(GuiMenu.FParentID AS nvarchar(50)) AS FParentID,
                                GuiMenu.{0} as FName,  /*根据当前语言取对应字段*/  
                                GuiMenu.FIndex AS FSequence,
                                GuiMenu.FFuncType,
                                GuiMenu.FClassName,
                                GuiMenu.FClassParam,
                                FSystem = 1 
                            FROM
                            (
                            /*一级菜单*/
                            SELECT  
									FTopClassID AS FID,
									0 AS FParentID,
									FTopClassName AS FName,
									FTopClassName_CHT AS FName_CHT,
									FTopClassName_EN AS FName_EN,
									FIndex,
									FFuncType = 3,
									'' AS FSubSysNumber,
									'' AS FClassName,
									'' AS FClassParam
								FROM t_DataFlowTopClass
								WHERE FTopClassID = 40
								UNION ALL
                             /*二级菜单*/
							SELECT 
									FSubSysID AS FID,
									FTopClassID AS FParentID, 
									FName,
									FName_CHT,
									FName_EN,
									FIndex,
									FFuncType = case when FSubSysID = 4010 then 2 else 3 end,
									FSubID AS FSubSysNumber,
									FClassName,
									FClassParam = ''
								FROM t_DataFlowSubSystem 
								WHERE FTopClassID = 40 AND FVisible = 0 AND FIsEdit = 0
								UNION ALL
                            /*三级菜单*/
							SELECT 
									sf.FSubFuncID AS FID,
									sf.FSubSysID AS FParentID,
									sf.FFuncName AS FName,
									sf.FFuncName_CHT AS FName_CHT,
									sf.FFuncName_EN AS FName_EN,
									sf.FIndex,
									FFuncType = case when sf.FSubSysID in (208,4020) then 2 else 3 end,
									ss.FSubID AS FSubSysNumber,
									sf.FClassName,
									sf.FClassParam 
								FROM t_DataFlowSubFunc AS sf 
									INNER JOIN t_DataFlowSubSystem AS ss ON sf.FSubSysID = ss.FSubSysID 
								WHERE ss.FTopClassID = 40 AND ss.FVisible = 0 AND ss.FIsEdit = 0
								UNION ALL
                            /*四级菜单*/
							SELECT 
									df.FDetailFuncID AS FID,
									df.FSubFuncID AS FParentID,
									df.FFuncName AS FName,
									df.FFuncName_CHT AS FName_CHT,
									df.FFuncName_EN AS FName_EN,
									df.FIndex,
									FFuncType = 2,
									ss.FSubID AS FSubSysNumber,
									df.FClassName,
									df.FClassParam 
								FROM t_DataFlowDetailFunc df 
									INNER JOIN t_DataFlowSubFunc AS sf ON df.FSubFuncID = sf.FSubFuncID 
									INNER JOIN t_DataFlowSubSystem AS ss ON sf.FSubSysID = ss.FSubSysID 
								WHERE ss.FTopClassID = 40 AND ss.FVisible = 0 AND ss.FIsEdit = 0
                            ) AS GuiMenu ";

        /// <summary>
        /// 远程部署菜单权限模块SQL
        /// </summary>
        internal static string WebMenuSql
        {
            get
            {
                string result = m_webMenuSql;
                
                //只会取中文繁体或者英文,默认取中文简体，因为菜单数据中是中文简体
                string lang = GetCurrentLanguage();
                switch (lang)
                {
                    case "CHT":
                        {
                            // Removes everything up to and including the first '-'. For example,
                            // "01-Staff" has LEN 8 and charindex 3, so RIGHT keeps 5 characters,
                            // giving "Staff". A name with no '-' has charindex 0 and is kept
                            // whole.
                            result = string.Format(m_webMenuSql, "RIGHT(Name_Cht,LEN(Name_Cht)-charindex('-',Name_Cht))");  //去掉菜单前的序号
                            break;
                        }
                    case "EN":
                        {
                            // English names are used as stored, with no prefix removed.
                            result = string.Format(m_webMenuSql, "Name_EN");
                            break;
                        }
                    default:
                        {
                            // Any language other than CHT or EN, after upper-casing, uses the
                            // simplified-Chinese Name column with its prefix removed.
                            result = string.Format(m_webMenuSql, "RIGHT(Name,LEN(Name)-charindex('-',Name))");  //去掉菜单前的序号
                            break;
                        }
                }

                return result;
            }
        }

        /// <summary>
        /// k3菜单权限模块SQL
        /// </summary>
        internal static string GUIMenuSql
        {
            get
            {
                string result = m_guiMenuSql;
                //只会取中文繁体或者英文,默认取中文简体，因为菜单数据中是中文简体
                string lang = GetCurrentLanguage();
                switch (lang)
                {
                    case "CHT":
                        {
                            // Traditional names come from the FName_CHT alias that each union
                            // level provides; no prefix is removed in the GUI menu.
                            result = string.Format(m_guiMenuSql, "FName_CHT");  
                            break;
                        }
                    case "EN":
                        {
                            result = string.Format(m_guiMenuSql, "FName_EN");
                            break;
                        }
                    default:
                        {
                            result = string.Format(m_guiMenuSql, "FName");  
                            break;
                        }
                }

                return result;
            }
        }


        /// <summary>
        /// 菜单Sql语句
        /// </summary>
        internal static string MenuSql
        {
            get
            {
                // The trailing ORDER BY applies to the whole UNION ALL result, and the column
                // names come from the web half.
                string sqlString = string.Format(@"{0} UNION ALL {1} ORDER BY FSequence", WebMenuSql, GUIMenuSql);
                return sqlString;
            }
        }

        #endregion

        #region 模块信息

        /// <summary>
        /// 获取所有模块的信息
        /// </summary>
        /// <returns>模块树</returns>
        public DataTable GetAllModuleInfo()
        {
            // InsertRow adds rows after the query, so the fixed rows sit at the end of the table
            // whatever their FSequence.
            DataTable result = DbUtils.ExecuteDataTable(MenuSql);

            InsertRow(result);
            return result;
        }

        /// <summary>
        /// 根据菜单节点类型获取有权限的模块
        /// </summary>
        /// <param name="type">节点类型</param>
        /// <returns>模块列表</returns>
        public DataTable GetModuleListByNodeType(int type)
        {
            // The union is wrapped in a derived table so a single parameterized FFuncType filter
            // covers both halves.
            string sqlString = string.Format(@"SELECT * FROM ({0} UNION ALL {1}) AS MenuTable WHERE FFuncType = @FFuncType ORDER BY FSequence", WebMenuSql, GUIMenuSql);

            DataTable result = DbUtils.ExecuteDataTable(sqlString, DbUtils.MakeInt32InParam("@FFuncType", type));

            // The fixed rows all have FFuncType 3, so they are added only to a type-3 list. The
            // top GUI row that InsertRow renames also has FFuncType 3, so it is present in that
            // list.
            if (type == 3)
            {
                InsertRow(result);
            }
            return result;
        }

        /// <summary>
        /// 获取所有的GUI菜单
        /// </summary>
        /// <returns>GUI菜单</returns>
        public DataTable GetGUIModuleList()
        {
            // Returns GUI rows only, with FID as the tie-breaker. FID is cast to nvarchar, so ties
            // sort as text.
            string sqlString = GUIMenuSql + " ORDER BY FSequence,FID";

            return DbUtils.ExecuteDataTable(sqlString);
        }
        #endregion

        #region 辅助方法

        /// <summary>
        /// Returns the upper-cased language of the current call's UserIdentity, so for example "en"
        /// matches "EN".
        /// </summary>
        private static string GetCurrentLanguage()
        {
            UserIdentity userInfo = CallContext.GetData("userinfo") as UserIdentity;
            // With no UserIdentity in the call context the result is "CHT", so traditional names
            // are used rather than the default branch.
            string lang = "CHT";
            if(userInfo != null)
            {
                lang = userInfo.Language.ToUpper();
            }
            return lang;
        }

        /// <summary>
        /// 插入经理人平台，CEO平台，HR Web平台，并改名HR客户端平台
        /// </summary>
        /// <param name="moduleTable">模块表</param>
        private void InsertRow(DataTable moduleTable)
        {
            // Must equal the GUID that m_webMenuSql substitutes for a NULL ParentId; otherwise the
            // web menu rows lose their parent node.
            string hrwebPlatformFID = "19B875CA-19F8-4655-B042-1F561548CD7C";
            string managerPlatform = string.Empty;
            string ceoPlatform = string.Empty;
            string hrWebPlatform = string.Empty;
            string hrClientPlatform = string.Empty;

            string lang = GetCurrentLanguage();
            switch (lang)
            {
                case "CHT":
                    {
                        managerPlatform = "經理人平臺";
                        ceoPlatform = "CEO平臺";
                        hrWebPlatform = "HR Web平臺";
                        hrClientPlatform = "HR客戶端平臺";
                        break;
                    }
                case "EN":
                    {
                        managerPlatform = "Manager Platform";
                        ceoPlatform = "CEO Platform";
                        hrWebPlatform = "HR Web Platform";
                        hrClientPlatform = "HR Client Platform";
                        break;
                    }
                default:
                    {
                        managerPlatform = "经理人平台";
                        ceoPlatform = "CEO平台";
                        hrWebPlatform = "HR Web平台";
                        hrClientPlatform = "HR客户端平台";
                        break;
                    }
            }

            // The manager and CEO rows become children of the HR Web row, with sequences 901 and
            // 902. FID is a string because the queries cast IDs to nvarchar.
            DataRow managerRow = moduleTable.NewRow();
            managerRow["FID"] = "8dea4f6f-e93e-45cf-95ef-fad9c872a68f";
            managerRow["FName"] = managerPlatform;
            // The DataRow indexer falls back to a case-insensitive column match, so "FParentId"
            // resolves to the FParentID column.
            managerRow["FParentId"] = hrwebPlatformFID;
            managerRow["FSequence"] = 901;
            managerRow["FFuncType"] = 3;
            moduleTable.Rows.Add(managerRow);


            DataRow ceoPlatformRow = moduleTable.NewRow();
            ceoPlatformRow["FID"] = "335b35c2-c5a0-4254-8306-abd7b1dab193";
            ceoPlatformRow["FName"] = ceoPlatform;
            ceoPlatformRow["FParentId"] = hrwebPlatformFID;
            ceoPlatformRow["FSequence"] = 902;
            ceoPlatformRow["FFuncType"] = 3;
            moduleTable.Rows.Add(ceoPlatformRow);

            // The HR Web row is a root, with a DBNull parent and sequence 0.
            DataRow webRow = moduleTable.NewRow();
            webRow["FID"] = hrwebPlatformFID;
            webRow["FName"] = hrWebPlatform;
            webRow["FParentId"] = DBNull.Value;
            webRow["FSequence"] = 0;
            webRow["FFuncType"] = 3;
            moduleTable.Rows.Add(webRow);

            //改名“HR客户端平台”
            webRow = moduleTable.Select("FID = '40'")[0];
            // The row with FID '40' is the top-level GUI row, whose ID is the top class ID cast to
            // text. The table must already contain it. Reusing webRow here renames only that row;
            // the web row added above keeps its name.
            webRow["FName"] = hrClientPlatform;
        }

        #endregion

        #region 菜单-模块对应关系

        /// <summary>
        /// 菜单-模块对应关系
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuRelationDataTableDB()
        {
            const string sql = @"select FID,FMenuID,FModuleID
                            from HR_Base_MenuModuleMapping";
            // Reads the menu-to-module mapping table as it is, with no parameters and no ordering.
            DataTable dt = DbUtils.ExecuteDataTable(sql, null);
            return dt;
        }

        #endregion
    }
}
