/*
 * Reads position data from ORG_POSITION by position ID. Each query method uses a parameterized
 * lookup and accepts the result only when exactly one row comes back. Otherwise it returns a
 * fallback: false, an empty string or null. Flag columns count as true only when their text is
 * "1". GetPositionSettingsProperty calls the stored procedure HR_SP_PositionOwnerCount instead and
 * returns its first result table.
 */
using System;
using System.Data;
	
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Cache;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;

namespace Kingdee.K3.HR.DataAccess
{
	/// <summary>
	/// 职位维护DB类
	/// </summary>
	public class PositionMaintainDB
	{

        /// <summary>
        /// 是否可增员
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        public bool IsAllowExceed(Guid positionID)
        {
            string sql = "SELECT IsAllowExceed FROM ORG_POSITION WHERE ID=@positionID ";

           DataTable dt = DbUtils.ExecuteDataTable(sql,
               DbUtils.MakeGuidInParam("@positionID", positionID));

            bool result = false;
            // A null table, a missing position or more than one row all give false.
            if (dt != null && dt.Rows.Count == 1)
            {
                // The value is compared as text: "1" gives true, while 0 or DBNull (whose text is
                // empty) gives false.
                result = (dt.Rows[0]["IsAllowExceed"].ToString() == "1") ? true : false;
            }

            return result;
        }

        /// <summary>
        /// 获取职位设置上属性
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        public DataTable GetPositionSettingsProperty(Guid positionID)
        {
            PositionMaintainDB positionMaintainDB = new PositionMaintainDB();

            // Guid.Empty is sent as an empty string, not as its GUID text; any other ID is sent as
            // its string form.
            string pids = "";
            if (positionID != Guid.Empty)
            {
                pids = positionID.ToString();
            }

            string procedure = "HR_SP_PositionOwnerCount";
            // @ReturnMessage is passed as an input with an empty value; the procedure's handling
            // of both parameters lies in the procedure itself.
            DataSet ds = DbUtils.ExcuteStoredProcToDataSet(procedure,
                DbUtils.MakeNVarCharInParam("@PositionIDs", pids, 1000),
                DbUtils.MakeNVarCharInParam("@ReturnMessage", "", 1000));

            // Only the first result table is returned, and any further tables in the DataSet are
            // dropped.
            return ds.Tables[0];
        }

        /// <summary>
        /// 是否是部门负责人
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        public bool IsOrgUnitPrincipal(Guid positionID)
        {
            string sql = "SELECT IsPrincipal FROM ORG_POSITION WHERE ID=@positionID ";

           DataTable dt = DbUtils.ExecuteDataTable(sql,
               DbUtils.MakeGuidInParam("@positionID", positionID));

            if (dt != null && dt.Rows.Count == 1)
            {
                // IsPrincipal must hold an integer here; a DBNull becomes empty text, which
                // int.Parse rejects with a FormatException.
                int isPrincipal = int.Parse(dt.Rows[0]["IsPrincipal"].ToString());
                // Only the value 1 counts as principal, so 0 or 2 both return false.
                if (isPrincipal != 1)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取职位名称
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        public string GetPositionName(Guid positionID)
        {
            string sql = "SELECT NAME FROM ORG_POSITION WHERE ID=@positionID ";

           DataTable dt = DbUtils.ExecuteDataTable(sql,
               DbUtils.MakeGuidInParam("@positionID", positionID));

            if (dt != null && dt.Rows.Count == 1)
            {
                // A NULL name comes back as an empty string because DBNull's text is empty.
                return dt.Rows[0]["NAME"].ToString();
            }

            return "";
        }


        /// <summary>
        /// 获取职位信息
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        public Position GetPositionInfo(Guid positionID)
        {
            // The LEFT JOIN keeps the position even when its unit row is missing, in which case
            // UNITNAME is NULL.
            string sql = @"SELECT A.ID AS POSITIONID,
                            A.Name AS POSITIONNAME,
                            UnitID,
                            B.NAME AS UNITNAME,
                            JobID,
                            Number_,
                            ParentID,
                            IsDelete,
                            A.Code AS POSITIONCODE,
                            IsPrincipal,
                            IsAllowExceed,
                            PositionSelfCode,
                            Type 
                            FROM ORG_POSITION A 
                            LEFT JOIN ORG_UNIT B ON A.UNITID=B.ID 
                            WHERE A.ID=@positionID ";

           DataTable dt = DbUtils.ExecuteDataTable(sql,
               DbUtils.MakeGuidInParam("@positionID", positionID));

            if (dt != null && dt.Rows.Count == 1)
            {
                DataRow row = dt.Rows[0];

                if (row != null)
                {
                    Position position = new Position();

                    // POSITIONID comes from A.ID and is read without a null check. Every other
                    // column below maps DBNull to a default: Guid.Empty, an empty string, 0 or
                    // false.
                    position.PositionID = new Guid(row["POSITIONID"].ToString());
                    position.PositionName = row["POSITIONNAME"] == DBNull.Value ? "" : row["POSITIONNAME"].ToString();
                    position.UnitID = row["UnitID"] == DBNull.Value ? Guid.Empty : new Guid(row["UnitID"].ToString());
                    position.UnitName = row["UNITNAME"] == DBNull.Value ? "" : row["UNITNAME"].ToString();
                    position.JobID = row["JobID"] == DBNull.Value ? Guid.Empty : new Guid(row["JobID"].ToString());
                    // Number_ is parsed from its text, so a non-integer value would throw.
                    position.Number = row["Number_"] == DBNull.Value ? 0 : int.Parse(row["Number_"].ToString());
                    position.ParentID = row["ParentID"] == DBNull.Value ? Guid.Empty : new Guid(row["ParentID"].ToString());
                    // Each bit-like flag is true only when its text is "1".
                    position.IsDelete = row["IsDelete"] == DBNull.Value ? (false) : (row["IsDelete"].ToString() == "1" ? true : false);
                    position.Code = row["POSITIONCODE"] == DBNull.Value ? "" : row["POSITIONCODE"].ToString();
                    position.IsPrincipal = row["IsPrincipal"] == DBNull.Value ? (false) : (row["IsPrincipal"].ToString() == "1" ? true : false);
                    position.IsAllowExceed = row["IsAllowExceed"] == DBNull.Value ? (false) : (row["IsAllowExceed"].ToString() == "1" ? true : false);
                    position.PositionSelfCode = row["PositionSelfCode"] == DBNull.Value ? "" : row["PositionSelfCode"].ToString();
                    position.Type = row["Type"] == DBNull.Value ? Guid.Empty : new Guid(row["Type"].ToString());
                    return position;
                }
                return null;
            }

            // A missing position, or more than one matching row, returns null, so callers must
            // check for null.
            return null;
        }
    }
}
