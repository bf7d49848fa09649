/*
 * Keeps per-user report filter schemes, as SchemaSession objects holding scheme XML and SQL
 * fragments, in one Hashtable in the ASP.NET session under "SchemaSessionList", keyed by
 * lower-cased report type. SaveSchemaSession writes an entry and GetSchemaSession reads it. When
 * no entry exists for a type, the reader builds one from the current user's default scheme
 * instead. The From-Session helpers each return one field of whatever GetSchemaSession yields.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml;
    using System.Web;
    using Kingdee.ERP.HRMS.WebUI;

    /// <summary>
    /// SchemaSession工厂
    /// </summary>
    public class SchemaSessionFactory
    {
        #region 私有变量

        /// <summary>
        /// SchemaSessionFactory实例
        /// </summary>
        private static SchemaSessionFactory _instance;

        #endregion 私有变量

        #region 构造函数

        /// <summary>
        /// 隐私构造函数
        /// </summary>
        private SchemaSessionFactory()
        {
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 该类的实例
        /// </summary>
        public static SchemaSessionFactory Instance
        {
            get
            {
                // The instance is created on first access and reused for the rest of the process.
                if (_instance == null)
                {
                    _instance = new SchemaSessionFactory();
                }
                return _instance;
            }
        }

        #endregion 属性

        #region Session相关

        public void SaveSchemaSession(string type, SchemaSession schemaSession)
        {
            // Keys are lower-cased, so saving under "Contract" and reading with "CONTRACT" both
            // use the key "contract"; a null type throws here.
            string sType = type.ToLower();
            Hashtable ht;

            if (HttpContext.Current.Session["SchemaSessionList"] == null)
            {
                //当前没有该Schema的Session，则新建一个
                ht = new Hashtable();
            }
            else
            {
                ht = (Hashtable)HttpContext.Current.Session["SchemaSessionList"];
            }
            
            //把SchemaSession保存在Session里
            if (ht.ContainsKey(sType))
            {
                // Hashtable.Add throws on a duplicate key, so an existing entry for the type is
                // removed first and the new session replaces it.
                ht.Remove(sType);
            }
            ht.Add(sType, schemaSession);
            // Writing the table back is what stores a newly created table; for an existing table
            // it reassigns the same reference.
            HttpContext.Current.Session["SchemaSessionList"] = ht;
        }

        /// <summary>
        /// A saved entry for the type takes priority; only when none is saved is a default scheme
        /// tried.
        /// </summary>
        public SchemaSession GetSchemaSession(string type)
        {
            string sType = type.ToLower();
            //过滤页面没有保存该类型的Session时，用当前用户在该报表上的默认方案
            Hashtable saved = (Hashtable)HttpContext.Current.Session["SchemaSessionList"];
            if (saved == null || !saved.ContainsKey(sType))
            {
                // The default gets the type as passed, not lower-cased, and is rebuilt on every
                // call without being stored in the session table.
                SchemaSession byDefault = GetDefaultSchemaSession(type);
                if (byDefault != null)
                {
                    return byDefault;
                }
            }
            if (HttpContext.Current.Session["SchemaSessionList"] == null)
            {
                // Without a saved session or a default scheme of the type, reading throws.
                throw new Exception("the session of SchemaSessionList is not exist!");
            }
            // Reached when the type has no saved entry and no default, or when it has a saved
            // entry.
            Hashtable ht = (Hashtable)HttpContext.Current.Session["SchemaSessionList"];
            if (!ht.ContainsKey(sType))
            {
                throw new Exception("the type of " + sType + " is not exist!");
            }

            return (SchemaSession)ht[sType];
        }

        /// <summary>
        /// 用户在该报表上的个人默认方案，没有时为系统默认方案，生成的SchemaSession（同ContractOfEmployees.GetPersonalDefaultSchema）；都没有时为null
        /// </summary>
        private SchemaSession GetDefaultSchemaSession(string type)
        {
            // Looks up the current user's personal scheme of kind Default for this type; the first
            // row wins, otherwise the system default scheme is used.
            DataTable dt = FilterSchema.GetPersonalSchemeByType(WebUtils.CurrentUser.ID, type, FilterSchemeType.Default);
            FilterSchema schema = dt.Rows.Count > 0 ? new FilterSchema(dt.Rows[0]) : FilterSchema.GetDefaultSchema(type);
            // A missing scheme or empty content yields null, so GetSchemaSession falls back to the
            // session table.
            if (schema == null || schema.Content == null)
            {
                return null;
            }
            XmlDocument xmldoc = schema.Content;
            SchemaSession schemaSession = new SchemaSession();
            schemaSession.SchemaContent = xmldoc;
            // Each SQL fragment is derived from the same scheme XML, so the SQL fields match
            // SchemaContent.
            schemaSession.SqlSelect = SchemaConvert.GetSqlSelect(xmldoc);
            schemaSession.SqlWhere = SchemaConvert.GetSqlWhere(xmldoc);
            schemaSession.SqlOrder = SchemaConvert.GetSqlOrder(xmldoc);
            schemaSession.SqlWhereAdvance = SchemaConvert.GetSqlAdvance(xmldoc);
            schemaSession.SqlStatistic = SchemaConvert.GetSqlStatMode(xmldoc);
            return schemaSession;
        }

        /// <summary>
        /// 直接从session中获取schemacontent
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public XmlDocument GetSchemaContentFromSession(string type)
        {
            // This helper and the ones below throw in the same cases as GetSchemaSession.
            return GetSchemaSession(type).SchemaContent;
        }

        /// <summary>
        /// 直接从session中获取sqlselect
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetSqlSelectFromSession(string type)
        {
            return GetSchemaSession(type).SqlSelect;
        }

        /// <summary>
        /// 直接从session中获取sqlwhere
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetSqlWhereFromSession(string type)
        {
            return GetSchemaSession(type).SqlWhere;
        }

        /// <summary>
        /// 直接从session中获取sqlorder
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetSqlOrderFromSession(string type)
        {
            return GetSchemaSession(type).SqlOrder;
        }

        /// <summary>
        /// 直接从session中获取sqlwhereadvance
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetSqlWhereAdvanceFromSession(string type)
        {
            // Like the other helpers, this may return a field from a freshly built default rather
            // than a saved session.
            return GetSchemaSession(type).SqlWhereAdvance;
        }

        #endregion Session相关
    }
}
