/*
 * Reads and writes per-user control layouts stored in HR_BASE_CtrlLayout, where each row is keyed
 * by user, namespace, form and control, and the layout itself is held as binary. The constructor
 * passes the table name and the FID key column to BaseDB. Loading a form returns every stored
 * control row for one user. Saving either replaces the row for one control by deleting and then
 * inserting, or rewrites an existing row found by its FID. A separate lookup reads
 * HR_BASE_WithOutLayout to find controls excluded from personal layouts, either across a whole
 * namespace or for one form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 控件布局数据访问类
    /// </summary>
    public class CtrlLayoutDB:BaseDB
    {
        #region 构造

        /// <summary>
        /// 控件布局数据访问类
        /// </summary>
        public CtrlLayoutDB()
            : base("HR_BASE_CtrlLayout", "FID")
        {
        }
        #endregion

        #region 控件布局信息

        /// <summary>
        /// 获得某一页面某使用者的
        /// 控件布局
        /// </summary>
        /// <param name="nameSpaceName">命名空间</param>
        /// <param name="formName">窗体名</param>
        /// <param name="userID">使用者</param>
        /// <returns>控件布局信息</returns>
        public DataTable GetFormCtrlLayout(string nameSpaceName,string formName,Guid userID)
        {
            // All saved controls of this form for this user are returned; FID is selected too, and
            // UpdateCtrlLayout locates rows by that value through LayoutID.
            string sqlText = @"SELECT FUserID,FNameSpaceName,FFormName,FCtrlID,FLayout,FID
                    FROM HR_BASE_CtrlLayout
                    Where FUserID=@FUserID and FNameSpaceName=@FNameSpaceName and FFormName=@FFormName";
            DataTable result = DbUtils.ExecuteDataTable(sqlText, DbUtils.MakeGuidInParam("@FUserID", userID),
                DbUtils.MakeNVarCharInParam("@FNameSpaceName", nameSpaceName, 50),
                DbUtils.MakeNVarCharInParam("@FFormName", formName, 50));
            return result;
        }

        /// <summary>
        /// 增加控件布局
        /// </summary>
        /// <param name="layout">控件布局信息</param>
        public void AddCtrlLayout(CtrlLayout layout)
        {
            // Both statements run in one batch: the delete removes any earlier row for the same
            // user, namespace, form and control, so repeated saves leave one row instead of
            // duplicates. FID is not supplied, so its value comes from the table.
            string sqlText = @"DELETE FROM HR_BASE_CtrlLayout WHERE FUserID=@FUserID 
                        AND FNameSpaceName=@FNameSpaceName AND FFormName=@FFormName AND FCtrlID=@FCtrlID 
                        Insert into HR_BASE_CtrlLayout (FUserID,FNameSpaceName,FFormName,FCtrlID,FLayout)
                        VALUES(@FUserID,@FNameSpaceName,@FFormName,@FCtrlID,@FLayout)";
            // The four key parameters serve both the delete and the insert, so the row being
            // replaced is always the one being written.
            DbUtils.ExecuteNonQuery(sqlText, DbUtils.MakeGuidInParam("@FUserID", layout.UserID),
                DbUtils.MakeNVarCharInParam("@FNameSpaceName", layout.NameSpaceName, 50),
                DbUtils.MakeNVarCharInParam("@FFormName", layout.FormName, 50),
                DbUtils.MakeNVarCharInParam("@FCtrlID", layout.CtrlID, 50),
                DbUtils.MakeVarBinaryInParam("@FLayout", layout.UserCtrlLayout));
        }

        /// <summary>
        /// 更新控件布局
        /// </summary>
        /// <param name="layout">控件布局信息</param>
        public void UpdateCtrlLayout(CtrlLayout layout)
        {
            // Every column except FID is overwritten, so a row can be moved to another user, form
            // or control; if no row has this FID, nothing changes.
            string sqlText = @"UPDATE HR_BASE_CtrlLayout SET FUserID=@FUserID
                        ,FNameSpaceName=@FNameSpaceName,FFormName=@FFormName,FCtrlID=@FCtrlID,FLayout=@FLayout
                        WHERE FID=@FID";
            DbUtils.ExecuteNonQuery(sqlText, DbUtils.MakeGuidInParam("@FUserID", layout.UserID),
                DbUtils.MakeNVarCharInParam("@FNameSpaceName", layout.NameSpaceName, 50),
                DbUtils.MakeNVarCharInParam("@FFormName", layout.FormName, 50),
                DbUtils.MakeNVarCharInParam("@FCtrlID", layout.CtrlID, 50),
                DbUtils.MakeVarBinaryInParam("@FLayout", layout.UserCtrlLayout),
                DbUtils.MakeInt32InParam("@FID", layout.LayoutID));
        }

        /// <summary>
        /// 获得无个性化布局功能的控件
        /// </summary>
        /// <param name="nameSpace">命名空间</param>
        /// <param name="formName">窗体名</param>
        /// <returns>无个性化布局控件信息</returns>
        public DataTable GetCtrlWithoutLayout(string nameSpace,string formName)
        {
            // FType 0 excludes a control across the whole namespace whatever the form; FType 1 or
            // 2 apply only when the form also matches. For namespace A and form F, rows (A, any
            // form, 0) and (A, F, 1) are returned but (A, G, 1) is not, and other FType values
            // never match.
            string sqlText = @"SELECT FNameSpaceName,FFormName,FCtrlID,FType
                            FROM HR_BASE_WithOutLayout
                            WHERE (FNameSpaceName=@FNameSpaceName AND FType=0)--整个命名空间下所有FORM
                             OR (FNameSpaceName=@FNameSpaceName AND FFormName=@FFormName AND (FType=1 OR FType=2))";
            // The form name is used only by the second condition, and the namespace parameter is
            // shared by both.
            DataTable result = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeNVarCharInParam("@FNameSpaceName", nameSpace, 50),
                DbUtils.MakeNVarCharInParam("@FFormName", formName, 50));
            return result;
        }
        #endregion
    }
}
