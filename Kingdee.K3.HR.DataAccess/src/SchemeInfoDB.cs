/*
 * Reads and writes rows of HR_Base_SchemeInfo, each holding a scheme's flags, name, type and
 * creator, plus its member layout as an XML string in FSchemeXml. Loading fills the SchemeInfo
 * from the row first and then parses FSchemeXml, while saving serialises the object back to XML.
 * Both directions choose the XML handler from the scheme's TypeID through GetXMLMaintainInstance,
 * so TypeID must be set before either. Standard schemes are rows with FIsInit = 1: they are
 * returned by GetFixedSchemeInfo, shown under a localized name in the per-user list, skipped by
 * delete, and their names are reserved by both name checks.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 动态维护方案
    /// </summary> 
    public class SchemeInfoDB : BaseDB
    {
        /// <summary>
        /// These type IDs are compared in GetXMLMaintainInstance to choose the XML handler; as
        /// readonly instance fields, they are parsed once per SchemeInfoDB instance.
        /// </summary>
        private readonly Guid NEW_EMPLOYEE_TYPE = new Guid("F335F7DB-BBBC-42D3-B0F4-6296C039B63A"); // 新增员工
        private readonly Guid EDIT_EMPLOYEE_TYPE = new Guid("66E9B02C-7C69-4D0A-B776-2566210B79BE");// 变动登记
        private readonly Guid BATCH_EDIT_EMPLOYEE_TYPE = new Guid("F0B3A1E7-62DB-4430-A6E5-E94FA457BD01");// 批量变动
        private readonly Guid BATCH_AFFAIR_TYPE = new Guid("5C97F6F0-EFCB-4034-A914-8F0C24C31B77");// 批量调动

        /// <summary>	
        /// 构造方法
        /// </summary>	
        public SchemeInfoDB()
            : base("HR_Base_SchemeInfo", "FID")
        {
        }

        /// <summary>
        ///  获取方案信息
        /// </summary>
        /// <param name="schemeID"></param>
        /// <returns></returns>
        public SchemeInfo GetSchemeInfo(Guid schemeID)
        {
            // Flags are stored as 1 or 0 and read back by comparing the column text with "1", so
            // any other value, including NULL (whose text is empty), reads as false.
            StringBuilder sqlstring = new StringBuilder();
            sqlstring.Append("SELECT FID,FName,FTypeID,FIsInit,FIsPublic,FHasLayoutEdited,FCreatorID,FSchemeXml \r\n                               FROM HR_Base_SchemeInfo\r\n                               WHERE FID = @FID");
            string strSql = sqlstring.ToString();
            SchemeInfo schemeInfo = null;
            XmlDocument schemeInfoXmlDoc = null;

            DataTable dataTable = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@FID", schemeID));

            // The scheme is built only when exactly one row matches; otherwise both schemeInfo and
            // the document stay null, parsing is skipped and null is returned.
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                schemeInfo = new SchemeInfo();
                DataRow dataRow = dataTable.Rows[0];
                // The ID is taken from the argument rather than from the row.
                schemeInfo.ID = schemeID;
                schemeInfo.IsInit = dataRow["FIsInit"].ToString() == "1" ? true : false;
                schemeInfo.IsPublic = dataRow["FIsPublic"].ToString() == "1" ? true : false;
                schemeInfo.HasLayoutEdited = dataRow["FHasLayoutEdited"].ToString() == "1" ? true : false;
                schemeInfo.Name = dataRow["FName"].ToString();
                // FTypeID and FCreatorID are parsed from text, so a NULL value gives an empty
                // string and new Guid throws FormatException.
                schemeInfo.TypeID = new Guid(dataRow["FTypeID"].ToString());
                schemeInfo.CreatorID = new Guid(dataRow["FCreatorID"].ToString());

                schemeInfoXmlDoc = new XmlDocument();
                // TypeID is assigned above before this XML is parsed because SetSchemeMemberInfo
                // uses it to choose the handler; LoadXml throws XmlException on empty or malformed
                // text.
                schemeInfoXmlDoc.LoadXml(dataRow["FSchemeXml"].ToString()); 
            }

            if (schemeInfoXmlDoc != null && schemeInfoXmlDoc.InnerXml != null)
            {
                SetSchemeMemberInfo(schemeInfoXmlDoc, ref schemeInfo);
            }

            return schemeInfo;
        }

        /// <summary>
        /// 根据固定方案类型，获取标准方案信息
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public SchemeInfo GetFixedSchemeInfo(Guid typeID)
        {
            StringBuilder sqlstring = new StringBuilder();
            sqlstring.Append("SELECT  FID,FName,FTypeID,FIsInit,FIsPublic,FHasLayoutEdited,FCreatorID,FSchemeXml \r\n                                FROM HR_Base_SchemeInfo WHERE FTypeID = @FTypeID AND FIsInit = 1");
            string strSql = sqlstring.ToString();
           
            // Unlike GetSchemeInfo, any number of matching standard rows is accepted, and the
            // first row returned is used.
            DataTable dataTable = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@FTypeID", typeID));

            // Both objects are created up front, so this never returns null. With no match, the
            // empty document's InnerXml is an empty string rather than null, so parsing still runs
            // with TypeID at Guid.Empty, which selects the employee handler. It finds no nodes and
            // leaves the fresh object's lists as they are.
            SchemeInfo schemeInfo = new SchemeInfo();
            XmlDocument schemeInfoXmlDoc = new XmlDocument();
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                DataRow dataRow = dataTable.Rows[0];
                // FID is cast rather than parsed, so the column must come back as a Guid value.
                schemeInfo.ID = (Guid)dataRow["FID"];
                schemeInfo.IsInit = dataRow["FIsInit"].ToString() == "1" ? true : false;
                schemeInfo.IsPublic = dataRow["FIsPublic"].ToString() == "1" ? true : false;
                schemeInfo.HasLayoutEdited = dataRow["FHasLayoutEdited"].ToString() == "1" ? true : false;
                schemeInfo.Name = dataRow["FName"].ToString();
                schemeInfo.TypeID = new Guid(dataRow["FTypeID"].ToString());
                schemeInfo.CreatorID = new Guid(dataRow["FCreatorID"].ToString());

                schemeInfoXmlDoc.LoadXml(dataRow["FSchemeXml"].ToString()); 
            }

            if (schemeInfoXmlDoc != null && schemeInfoXmlDoc.InnerXml != null)
            {
                SetSchemeMemberInfo(schemeInfoXmlDoc, ref schemeInfo);
            }
            return schemeInfo;
        }

        /// <summary>
        /// 设置方案为公有或者私有
        /// </summary>
        /// <param name="isPublic"></param>
        /// <param name="schemeID"></param>
        public void SetPublic(bool isPublic, Guid schemeID)
        {
            string strSql = @"UPDATE HR_Base_SchemeInfo SET FIsPublic = @FIsPublic WHERE FID = @FID";

            int isPub = (isPublic) ? 1 : 0;

            DbUtils.ExecuteNonQuery(strSql, DbUtils.MakeInt32InParam("@FIsPublic", isPub),
                                            DbUtils.MakeGuidInParam("@FID", schemeID));
        }

        /// <summary>
        ///  获取方案概要
        /// </summary>
        /// <param name="userID">当前用户ID</param>
        /// <param name="typeID">方案类型ID</param>
        /// <param name="callFromType">被调用来源</param>
        /// <returns>方案概要</returns>
        public DataTable GetSchemeInfoForUser(Guid userID, Guid typeID, CallFromType callFromType)
        {
            // The localized standard-scheme label is formatted into the SQL text as a literal, and
            // every FIsInit = 1 row shows that label instead of its stored FName. The LEFT JOIN
            // keeps schemes with no default record; FDefault is 1 only for this user's default
            // under this source. Rows are limited to the user's own schemes plus public ones and
            // sorted default first, then private before public, standard before others, and newest
            // first.
            string strSql = string.Format(@"SELECT SI.FID,
                                    FName = CASE WHEN SI.FIsInit = 1 THEN '{0}' ELSE SI.FName END,
                                    SI.FTypeID,SI.FIsInit,SI.FIsPublic,SI.FCreatorID,SI.FSchemeXml,
                                    FDefault = CASE WHEN SD.FID IS NULL THEN 0 ELSE 1 END
                                FROM HR_Base_SchemeInfo SI 
                                    LEFT JOIN HR_Base_SchemeDefault SD ON SI.FID = SD.FSchemeID  
                                    AND SD.FUserID = @FCreatorID AND SD.FSource=@FSource 
                                WHERE SI.FTypeID = @FTypeID AND (SI.FCreatorID=@FCreatorID OR SI.FIsPublic=1)
                                ORDER BY  FDefault DESC,SI.FIsPublic ASC,SI.FIsInit DESC,SI.FCreateTime DESC",
                ResManager.LoadKDString("标准方案", "005045048693", ResourceProxy.Language, SubSystemType.HR, new object[0]));

            
            // CallFromType is passed as its integer value so it can be compared with FSource.
            DataTable dt = DbUtils.ExecuteDataTable(strSql,
                DbUtils.MakeGuidInParam("@FCreatorID", userID), DbUtils.MakeGuidInParam("@FTypeID", typeID),
                DbUtils.MakeInt32InParam("@FSource", Convert.ToInt32(callFromType)));
            return dt;
        }

        /// <summary>
        /// 保存方案
        /// </summary>
        /// <param name="schemeInfo">方案信息</param>
        public void AddSchemeInfo(SchemeInfo schemeInfo)
        {
            // FCreateTime is written only here; UpdateSchemeInfo leaves it unchanged, so the
            // per-user list keeps sorting by the original creation time.
            string strSql = @"INSERT INTO HR_Base_SchemeInfo (FID,FName,FTypeID,FIsInit,FIsPublic,FHasLayoutEdited,FCreatorID,FSchemeXml,FCreateTime)
                                VALUES(@FID,@FName,@FTypeID,@FIsInit,@FIsPublic,@FHasLayoutEdited,@FCreatorID,@FSchemeXml,@FCreateTime)";

            int isInit = (schemeInfo.IsInit) ? 1 : 0;
            int isPublic = (schemeInfo.IsPublic) ? 1 : 0;
            int hasEdited = (schemeInfo.HasLayoutEdited) ? 1 : 0;
            // The XML is produced by the handler chosen from schemeInfo.TypeID, so TypeID must be
            // set before saving.
            string schemeInfoXML = GetSchemeXML(schemeInfo);

            // The name goes in as an NVARCHAR parameter of size 50, the same size used by the
            // update, rename and name-check methods.
            DbUtils.ExecuteNonQuery(strSql,
                DbUtils.MakeGuidInParam("@FID", schemeInfo.ID),
                DbUtils.MakeNVarCharInParam("@FName", schemeInfo.Name, 50),
                DbUtils.MakeGuidInParam("@FTypeID", schemeInfo.TypeID),
                DbUtils.MakeInt32InParam("@FIsInit", isInit),
                DbUtils.MakeInt32InParam("@FIsPublic", isPublic),
                DbUtils.MakeInt32InParam("@FHasLayoutEdited", hasEdited),
                DbUtils.MakeGuidInParam("@FCreatorID", schemeInfo.CreatorID),
                DbUtils.MakeNTextInParam("@FSchemeXml", schemeInfoXML),
                DbUtils.MakeDateTimeInParam("@FCreateTime", schemeInfo.CreateTime));
        }



        /// <summary>
        /// 更新方案
        /// </summary>
        /// <param name="schemeInfo">方案</param>
        public void UpdateSchemeInfo(SchemeInfo schemeInfo)
        {
            // This overwrites every column except FID and FCreateTime, including the flags and
            // creator, so the SchemeInfo passed in must carry all of them, not just the changed
            // ones.
            string strSql = @"UPDATE HR_Base_SchemeInfo 
                                SET 
                                    FName = @FName,
                                    FTypeID = @FTypeID,
                                    FIsInit = @FIsInit,
                                    FIsPublic = @FIsPublic,
                                    FHasLayoutEdited = @FHasLayoutEdited,
                                    FCreatorID = @FCreatorID,
                                    FSchemeXml = @FSchemeXml
                                WHERE FID = @FID";

            int isInit = (schemeInfo.IsInit) ? 1 : 0;
            int isPublic = (schemeInfo.IsPublic) ? 1 : 0;
            int hasEdited = (schemeInfo.HasLayoutEdited) ? 1 : 0;
            string schemeInfoXML = GetSchemeXML(schemeInfo);

            DbUtils.ExecuteNonQuery(strSql,
                DbUtils.MakeNVarCharInParam("@FName", schemeInfo.Name, 50),
                DbUtils.MakeGuidInParam("@FTypeID", schemeInfo.TypeID),
                DbUtils.MakeInt32InParam("@FIsInit", isInit),
                DbUtils.MakeInt32InParam("@FIsPublic", isPublic),
                DbUtils.MakeInt32InParam("@FHasLayoutEdited", hasEdited),
                DbUtils.MakeGuidInParam("@FCreatorID", schemeInfo.CreatorID),
                DbUtils.MakeNTextInParam("@FSchemeXml", schemeInfoXML),
                DbUtils.MakeGuidInParam("@FID", schemeInfo.ID));
        }

		/// <summary>
        /// 删除方案
        /// </summary>
        /// <param name="schemeID">方案ID</param>
        public void DeleteSchemeInfo(Guid schemeID, Guid userID)
        {

            // The whole batch is guarded, so a standard scheme (FIsInit = 1) or an unknown ID
            // deletes nothing. Default records pointing at the scheme are removed in the same
            // batch, so no default is left referring to a deleted scheme.
            string strSql = @"IF EXISTS(SELECT 1 FROM hr_base_schemeinfo WHERE FIsInit <> 1 AND FID = @FSchemeID)
                           BEGIN
                           DELETE FROM HR_Base_SchemeDefault WHERE FSchemeID = @FSchemeID 
                           DELETE FROM HR_Base_SchemeInfo WHERE  FID = @FSchemeID 
                           END";

            DbUtils.ExecuteNonQuery(strSql, DbUtils.MakeGuidInParam("@FSchemeID", schemeID));
        }

        /// <summary>
        /// 更新方案名称
        /// </summary>
        /// <param name="schemeID"></param>
        /// <param name="schemeName"></param>
        public void UpdateSchemeName(Guid schemeID, string schemeName)
        {
            // Renames without checking uniqueness itself; IsSchemeNameExist is the check available
            // in this class.
            string strSql = @"UPDATE HR_Base_SchemeInfo 
                                SET FName = @FName
                                WHERE FID = @FID";
            DbUtils.ExecuteNonQuery(strSql,
                DbUtils.MakeNVarCharInParam("@FName", schemeName, 50),
                DbUtils.MakeGuidInParam("@FID", schemeID));
        }

        /// <summary>
        /// 保存方案时检查方案名称是否存在
        /// </summary> 
        /// <param name="schemeName">方案名</param>
        /// <param name="schemeID">方案ID</param>
        /// <param name="typeID">方案类型id</param>
        /// <returns></returns>
        public bool IsSchemeNameExist(string schemeName, Guid schemeID,Guid typeID)
        {
            // FID <> @FID excludes the scheme being saved, so keeping a scheme's own name is not a
            // clash; for a new scheme, its not-yet-stored ID excludes nothing.
            string strSql = @"SELECT 1 FROM HR_Base_SchemeInfo 
                                WHERE FTypeID = @FTypeID AND FName = @FName AND FID <> @FID";

            object id = DbUtils.ExecuteScalar(strSql,
                DbUtils.MakeGuidInParam("@FTypeID", typeID),
                DbUtils.MakeNVarCharInParam("@FName", schemeName, 50),
                DbUtils.MakeGuidInParam("@FID", schemeID));

            // A null result means no other scheme of this type has the name. The fixed names are
            // reserved in all three languages, though, so naming a scheme "Standard Scheme"
            // returns true even when no such row exists.
            if (id == null && !IsFixedSchemeName(schemeName))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 判断私有方案是否存在，用于变动或者调动时的保存，其中用户名相同
        /// </summary> 
        /// <param name="schemeName">方案名</param>
        /// <param name="schemeID">方案ID</param>
        /// <param name="typeID">方案类型id</param>
        /// <param name="userID">用户id</param>
        /// <returns></returns>
        public bool IsPrivateSchemeNameExist(string schemeName, Guid userID, Guid schemeID, Guid typeID)
        {
            // This is narrower than IsSchemeNameExist: another user's private scheme with the same
            // name is not a clash, but any public scheme or the user's own private scheme is.
            string strSql = @"SELECT 1 FROM HR_Base_SchemeInfo 
                                 WHERE FTypeID = @FTypeID 
                                      AND FName = @FName 
                                      AND FID <> @FID 
                                      AND (FIsPublic = 1 OR (FIsPublic = 0 AND FCreatorID = @FCreatorID))";

            object id = DbUtils.ExecuteScalar(strSql,
               DbUtils.MakeGuidInParam("@FTypeID", typeID),
                DbUtils.MakeNVarCharInParam("@FName", schemeName, 50),
                DbUtils.MakeGuidInParam("@FID", schemeID),DbUtils.MakeGuidInParam("@FCreatorID",userID));

            // The fixed standard names stay reserved here too.
            if (id == null && !IsFixedSchemeName(schemeName))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 得到方案的XML内容
        /// </summary>
        /// <param name="schemeInfo"></param>
        /// <returns></returns>
        private string GetSchemeXML(SchemeInfo schemeInfo)
        {
            IXMLMaintain xmlMaintain = GetXMLMaintainInstance(schemeInfo.TypeID);
            return xmlMaintain.GetSchemeXml(schemeInfo);
        }

        /// <summary>
        /// 设置方案信息
        /// </summary>
        /// <param name="schemeXmlDoc"></param>
        private void SetSchemeMemberInfo(XmlDocument schemeXmlDoc, ref SchemeInfo schemeInfo)
        {
            IXMLMaintain xmlMaintain = GetXMLMaintainInstance(schemeInfo.TypeID);
            xmlMaintain.SetSchemeMemberInfo(schemeXmlDoc, ref schemeInfo);
        }

        /// <summary>
        /// BATCH_AFFAIR_TYPE gets PAItemXMLMaintain, and every other type, listed or not, gets
        /// EmployeeXMLMaintain, so an unknown or empty TypeID is read and written as an employee
        /// scheme. A new handler is created on each call.
        /// </summary>
        private IXMLMaintain GetXMLMaintainInstance(Guid typeID)
        {
            IXMLMaintain xmlMaintain;
            if (typeID == NEW_EMPLOYEE_TYPE || typeID == EDIT_EMPLOYEE_TYPE || typeID == BATCH_EDIT_EMPLOYEE_TYPE) // 新增员工 && 变动登记
            {
                xmlMaintain = new EmployeeXMLMaintain();
            }
            else if (typeID == BATCH_AFFAIR_TYPE)
            {
                xmlMaintain = new PAItemXMLMaintain();
            }
            else
            {
                xmlMaintain = new EmployeeXMLMaintain();
            }
            return xmlMaintain;
        }

        /// <summary>
        /// 判断是否固定方案的名字
        /// </summary> 
        /// <param name="schemeName"></param>
        /// <returns></returns>
        private bool IsFixedSchemeName(string schemeName)
        {
            // These are the three language forms of the standard scheme name. The comparison is
            // exact and case-sensitive, so "standard scheme" in lower case is not reserved.
            switch(schemeName)
            {
                case "标准方案":
                case "標準方案":
                case "Standard Scheme":
                    return true;
                default:
                    return false;
            }
        }
    }
}
