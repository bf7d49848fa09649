/*
 * Reads public-code data, item-class trees and item-referenced codes from the HR tables, always
 * showing the name column that matches the current interface language. Each query method first
 * asks GetFieldNameByLanguage which of three name columns to read and renames that column to
 * FName, so callers read one column name whatever the language. Only the category type ID, or the
 * public code ID, is sent as a SQL parameter. The condition list in GetPublicCodeData is turned
 * into SQL text by F7BaseDB.MakeConditionSql and added to the query.
 */
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.ServerCommon.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 描执述：职类别-HrBasePublicCode的数据库操作类
    /// 创建时间：2011-11-25 
    /// </summary>
    public class HrBasePublicCodeDB : BaseDB
    {
        /// <summary>
        /// 初始化数据库操作类
        /// </summary>
        public HrBasePublicCodeDB()
            : base("HR_Base_PublicCode", "FID")
        {
        }

        /// <summary>
        /// 根据用户的语言习惯，获取菜单应当取的字段名称
        /// </summary>
        /// <returns>菜单应当取的字段名称</returns>
        private string GetFieldNameByLanguage()
        {
            string fieldName;

            // The language is compared after ToUpper, so "cht", "Cht" and "CHT" all pick
            // FName_Cht. Any value other than CHT or EN falls to the default FName column.
            switch (ResourceProxy.Language.ToUpper())
            {
                case ("CHT"):
                    fieldName = "FName_Cht";
                    break;

                case ("EN"):
                    fieldName = "FName_EN";
                    break;

                default:
                    fieldName = "FName";
                    break;
            }

            return fieldName;
        }

        /// <summary>
        /// 获取公共代码数据
        /// </summary>
        /// <param name="categoryTypeId">公共代码类别ID</param>
        /// <returns>公共代码数据</returns>
        public DataTable GetPublicCodeByCategoryType(Guid categoryTypeId)
        {
            // The column name goes into the SQL text and not into a parameter, because a parameter
            // cannot name a column. Only the three fixed names from GetFieldNameByLanguage can
            // reach this point.
            string sqlColumn = GetFieldNameByLanguage();

            string strSql = @"SELECT 
                    FID,FNumber," + sqlColumn + @" as FName,
                    FIndex,FEnum,FIsFixed,
                    FCategoryTypeId,FRemark 
                    FROM HR_Base_PublicCode
                    Where FCategoryTypeID=@FCategoryTypeID ORDER BY Findex";

            // Tables[0] is the single result set of the SELECT, with rows sorted by FIndex.
            DataTable dtable = DbUtils.ExecuteDataSet(strSql,
                DbUtils.MakeGuidInParam("@FCategoryTypeID", categoryTypeId)).Tables[0];

            return dtable;
        }

        /// <summary>
        /// 获取公共代码名称
        /// </summary>
        /// <param name="publicCodeID">公共代码ID</param>
        /// <returns>公共代码名称</returns>
        public IDataReader GetPublicCodeName(Guid publicCodeID)
        {
            string sqlColumn = GetFieldNameByLanguage();

            // Returns at most one row, because it filters on FID.
            string strSql = "SELECT " + sqlColumn + @" as FName FROM hr_base_PublicCode WHERE FID = @id";
            IDbDataParameter arParams = DbUtils.MakeGuidInParam("@id", publicCodeID);

            // The reader is returned unread, so the caller reads FName from it and must close it.
            return DbUtils.ExecuteReader(strSql, arParams);
        }

        /// <summary>
        /// 公共代码类别明细
        /// </summary>
        /// <param name="categoryTypeID">公共代码类别</param>
        /// <returns>公共代码类别明细数据</returns>
        public DataTable GetPublicCodeCategoryTypeData(Guid categoryTypeID)
        {
            string sqlColumn = GetFieldNameByLanguage();

            StringBuilder sql = new StringBuilder();
            // {0} appears twice and both copies get the same language column. The first branch
            // returns the category type itself as the root, with a null ParentId. The second
            // branch lists HR_Base_Item rows whose item class has FBusinessTypeID equal to this
            // category. Items with no parent are attached to the category FID, so the rows form a
            // tree rooted at categoryTypeID. For item rows, the constants 0 and 1 fill FSysType
            // and FIsFixed.
            sql.AppendFormat(
                @"SELECT FID, 
                        FNumber,
                        {0} AS FName,
                        FSysType,
                        FIsFixed,
                        FRemark,null as ParentId
                    FROM HR_BASE_CategoryType
                    WHERE FID = @FID 
                    Union
                    Select a.FItemID,a.FNumber,a.{0} AS FName,0,  1,a.FRemark,
                    CASE  
                    WHEN FParentID is null THEN @FID 
                    ELSE FParentID
                    end as ParentId
                    FROM HR_Base_Item a
                            INNER JOIN HR_Base_Itemclass b ON a.FitemClassID = b.FitemClassid
                            INNER JOIN hrms_Tables c ON b.Ftableid = c.id
                            LEFT OUTER JOIN HR_Base_CategoryType d ON b.FBusinessTypeID = d.FID
                            Where d.FID=@FID"
                , sqlColumn);

            string sqlString = sql.ToString();
            IDbDataParameter parameter = DbUtils.MakeGuidInParam("@FID", categoryTypeID);
            return DbUtils.ExecuteDataTable(sqlString, parameter);
        }

        /// <summary>
        /// 根据条件获取公共代码数据
        /// </summary>
        public DataTable GetPublicCodeData(List<F7FieldCondition> conditionList)
        {
            string sqlColumn = GetFieldNameByLanguage();

            // The condition text is added after "WHERE 1 = 1", so the statement stays valid when
            // the condition text is empty.
            string sqlCondition = F7BaseDB.MakeConditionSql(conditionList);

            StringBuilder sql = new StringBuilder();
            // FID is converted to NVARCHAR(200) so it can be compared with HR_Base_ItemRef.FrefID.
            // The inner joins return only public codes that an item references and whose item has
            // an item class.
            sql.AppendFormat(@"  SELECT 
                        HR_Base_PublicCode.FID,
                        HR_Base_PublicCode.FNumber,
                        HR_Base_PublicCode.{0} AS FName,
                        HR_Base_PublicCode.FIndex,
                        HR_Base_PublicCode.FEnum,
                        HR_Base_PublicCode.FIsFixed,
                        HR_Base_PublicCode.FCategoryTypeId,
                        HR_Base_PublicCode.FRemark  
                    FROM HR_Base_PublicCode 
                   INNER JOIN HR_Base_ItemRef  ON CONVERT(NVARCHAR(200), HR_Base_PublicCode.FID) = HR_Base_ItemRef.FrefID
                    INNER JOIN HR_Base_Item  ON HR_Base_ItemRef.FItemID = HR_Base_Item.FItemid
                    INNER JOIN HR_Base_Itemclass  ON HR_Base_Itemclass.FItemClassID = HR_Base_Item.FItemClassid
                    WHERE 1 = 1 ", sqlColumn);

            sql.Append(sqlCondition);
            sql.Append(" ORDER BY HR_Base_PublicCode.Findex ");
            return DbUtils.ExecuteDataTable(sql.ToString());
        }
    }
}
