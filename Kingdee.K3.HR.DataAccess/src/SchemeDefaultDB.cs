/*
 * Keeps one default scheme per user, scheme type and call source in HR_Base_SchemeDefault. The two
 * read methods share GetDefaultSchemeDataTable and differ only in what they return when no row
 * matches: null for the full object, Guid.Empty for the id alone. SetDefaultScheme replaces any
 * existing default for the same key by deleting and inserting in one batch.
 */
using System;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using System.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 保存默认方案数据库层
    /// </summary>
    public class SchemeDefaultDB : BaseDB
    {
        public SchemeDefaultDB()
            : base("HR_Base_SchemeDefault", "FID")
        { }

        /// <summary>
        /// 获得默认方案
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="typeID">方案适用类型ID</param>
        /// <param name="callFromType">方案来源</param>
        /// <returns></returns>
        public SchemeDefault GetDefaultScheme(Guid userID, Guid typeID, CallFromType callFromType)
        {
            // Only the first row is used if several match. ID and SchemeID come from the row,
            // while TypeID, UserID and Source are copied from the arguments.
            DataTable dt = GetDefaultSchemeDataTable(userID, typeID, callFromType);
            SchemeDefault schemeDefault = new SchemeDefault();
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                schemeDefault.ID = new Guid(row["FID"].ToString());
                schemeDefault.SchemeID = new Guid(row["FSchemeID"].ToString());
                schemeDefault.TypeID = typeID;
                schemeDefault.UserID = userID;
                schemeDefault.Source = callFromType;
            }
            else
            {
                schemeDefault = null;
            }

            return schemeDefault;
        }

        /// <summary>
        /// 获得默认方案ID
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="typeID">方案适用类型ID</param>
        /// <param name="callFromType">方案来源</param>
        /// <returns></returns>
        public Guid GetDefaultSchemeID(Guid userID, Guid typeID, CallFromType callFromType)
        {
            // Guid.Empty tells the caller that no default is stored for this user, type and
            // source.
            DataTable dt = GetDefaultSchemeDataTable(userID, typeID, callFromType);

            Guid schemeID = Guid.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                schemeID = new Guid(dt.Rows[0]["FSchemeID"].ToString());
            }

            return schemeID;
        }

        /// <summary>
        /// 设置默认方案
        /// </summary>
        /// <param name="schemeDefault">默认方案</param>
        public void SetDefaultScheme(SchemeDefault schemeDefault)
        {
            // Nothing is written, and no error is raised, when the object is null or any of its
            // four ids is Guid.Empty, so the caller must give the new row its own FID.
            if (schemeDefault != null && !schemeDefault.ID.Equals(Guid.Empty)
                && !schemeDefault.SchemeID.Equals(Guid.Empty)
                && !schemeDefault.TypeID.Equals(Guid.Empty)
                && !schemeDefault.UserID.Equals(Guid.Empty))
            {
                // The delete also removes rows for this user and type whose FSource is NULL. The
                // reads never return such rows, because they match FSource exactly. After the
                // insert, the new row is the only one left for this user, type and source.
                string sql = @"DELETE HR_Base_SchemeDefault 
                                    WHERE FUserID = @FUserID AND FTypeID = @FTypeID 
                                    AND (FSource = @FSource OR FSource IS NULL)
                               INSERT INTO HR_Base_SchemeDefault(FID,FUserID,FSchemeID,FTypeID,FSource) 
                                    VALUES(@FID,@FUserID,@FSchemeID,@FTypeID,@FSource) ";
                // ExecuteScalar only runs the batch; its result is discarded.
                DbUtils.ExecuteScalar(sql,
                            DbUtils.MakeGuidInParam("@FID", schemeDefault.ID),
                            DbUtils.MakeGuidInParam("@FUserID", schemeDefault.UserID),
                            DbUtils.MakeGuidInParam("@FSchemeID", schemeDefault.SchemeID),
                            DbUtils.MakeGuidInParam("@FTypeID", schemeDefault.TypeID),
                        //schemeDefault.Source获取母版对应的枚举值
                            DbUtils.MakeInt32InParam("@FSource", Convert.ToInt32(schemeDefault.Source))
                        );
            }
        }

        private DataTable GetDefaultSchemeDataTable(Guid userID, Guid typeID, CallFromType callFromType)
        {
            string sql = @"SELECT FID,FUserID,FSchemeID,FTypeID 
                               FROM HR_Base_SchemeDefault 
                               WHERE FUserID = @FUserID AND FTypeID= @FTypeID
                                AND FSource=@FSource ";
            // The source is stored as the enum's integer value, and reads and writes convert
            // CallFromType the same way, so they match on the same FSource values.
            DataTable dt = DbUtils.ExecuteDataTable(sql,
                        DbUtils.MakeGuidInParam("@FUserID", userID),
                        DbUtils.MakeGuidInParam("@FTypeID", typeID),
                        DbUtils.MakeInt32InParam("@FSource", Convert.ToInt32(callFromType))
                        );
            return dt;
        }
    }
}
