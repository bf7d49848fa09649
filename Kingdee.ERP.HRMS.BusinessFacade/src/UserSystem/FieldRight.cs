/*
 * Reads and edits field-level permissions for one employee, whose ID is fixed at construction.
 * Instance reads either run an inline SQL query or go through FieldRightDB. The batch set and
 * delete methods are static and work by position or by employee. HasRight by table and field
 * system names resolves the field ID through TableFactory, asks FieldRightDB, and memoises the
 * answer in a per-instance dictionary.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    ///<summary>
    ///字段许可
    ///</summary>	

    public class FieldRight
    {
        #region member
        private System.Guid m_empid;
        #endregion
        public FieldRight(System.Guid EmployeeID)
        {
            this.m_empid = EmployeeID;
        }

    
        #region method
        /// <summary>
        /// 获取字段权限
        /// </summary>
        public DataTable EmployeeRightFields(Guid TableID)
        {
            DataTable dt;

            // The left join keeps every field of the table even where the employee has no right
            // row; in that case b.ID, rightType and b.EM_ID come back null. The two ? markers are
            // positional, so the employee parameter must come before the table parameter.
            string strSql = "select distinct b.ID,a.id as fieldid,a.Tableid,a.name,a.sys_field_name_,rightType,b.EM_ID,a.islocked,a.name_cht,a.name_en,a.Sequence_ from HRMS_Fields a /*From:V10.1sp*/\r\n\t                        left  join HRMS_EmployeeRight_Field b on a.id = b.fieldID And b.EM_ID = ?\r\n\t                        inner join HRMS_Tables c on a.Tableid = c.id\r\n\t                        where c.id = ?  order by a.Sequence_";

            // The parameter names are empty because the placeholders bind by order.
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("", this.m_empid), DbUtils.MakeGuidInParam("", TableID));

            return dt;
        }

        ///<summary>
        /// 更新权限
        ///</summary>	
        public void UpdateEmployeeRightForField(System.Guid id, int rightType)
        {
            FieldRightDB fdb = new FieldRightDB();
            fdb.UpdateEmployeeRightForField(id, rightType);
        }

        ///<summary>
        /// 为员工插入字段权限
        ///</summary>
        ///<param name="empid">员工</param>
        ///<param name="fieldid">字段</param>
        ///<param name="rightType">权限类型</param>
        ///<returns>无返回值</returns>
        public void InsertEmployeeRightForField(string empid, string fieldid, int rightType)
        {
            FieldRightDB fdb = new FieldRightDB();
            fdb.InsertEmployeeRightForField(empid, fieldid, rightType);
        }



        ///<summary>
        /// 调用字段权限批量设置方法
        ///</summary>		
        public static void SetEmployeeRightForField(System.Guid positionID)
        {
            FieldRightDB fdb = new FieldRightDB();
            fdb.SetEmployeeRightForField(positionID);
        }

        ///<summary>
        /// 调用字段权限批量删除方法
        ///</summary>	
        public static void DeleteEmployeeRightForField(System.Guid positionID)
        {
            FieldRightDB fdb = new FieldRightDB();
            fdb.DeleteEmployeeRightForField(positionID);
        }

        /// <summary>
        /// 删除员工的所有字段权限
        /// </summary>
        public static void DeleteFieldRightOfEmployee(Guid employeeID)
        {
            FieldRightDB fdb = new FieldRightDB();
            fdb.DeleteFieldRightOfEmployee(employeeID);
        }

        public static bool HasUpdateRight(System.Guid fieldid, System.Guid employeeID)
        {
            FieldRightDB fdb = new FieldRightDB();
            bool hasRight = fdb.HasUpdateRight(fieldid, employeeID);
            return hasRight;
        }

        public bool HasRight(System.Guid fieldid)
        {
            FieldRightDB fdb = new FieldRightDB();
            bool hasRight = fdb.HasRight(fieldid, this.m_empid);
            return hasRight;
        }

        /// <summary>
        /// 是否有字段权限
        /// 将从直接数据库缓存中读取,若没有将从数据库读取
        /// </summary>
        public bool HasRight(string sysTableName, string sysFieldName)
        {
            // An empty employee ID is granted every field, with no lookup and no cache entry.
            if (m_empid == System.Guid.Empty) return true;

            // The cache key is the two names joined with no separator.
            string key = sysTableName + sysFieldName;
            if (FieldRightCache.ContainsKey(key))
            {
                return FieldRightCache[key];
            }
            else
            {
                TableFactory tf = new TableFactory();
                Guid fieldID = tf.GetFieldID_By_TableSysName_And_FiledSysName(sysTableName, sysFieldName);

                //获取权限
                FieldRightDB fdb = new FieldRightDB();
                bool hasRight = fdb.HasRight(fieldID, this.m_empid);
                // The answer is cached per instance and never refreshed, so a right changed later
                // is not seen by this object.
                FieldRightCache[key] = hasRight;
                return hasRight;
            }
        }

        private System.Collections.Generic.Dictionary<String, Boolean> _fieldRightCache;
        public System.Collections.Generic.Dictionary<String, Boolean> FieldRightCache
        {
            get
            {
                // The dictionary is created on first access, so FieldRightCache never returns
                // null.
                if (_fieldRightCache == null)
                {
                    _fieldRightCache = new System.Collections.Generic.Dictionary<String, Boolean>();
                }
                return _fieldRightCache;
            }
        }

        #endregion

    }
}
