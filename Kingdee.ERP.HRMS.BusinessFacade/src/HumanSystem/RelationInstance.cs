/*
 * Wraps the ID of one relation instance and resolves its relation definition, base employee and
 * that employee's targets through RelationDB whenever a property is read.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.SecuritySystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.DataAccess.AppBaseDB.TxManager;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 关系定义的关系实例
    /// </summary>
    public class RelationInstance
    {
        /// <summary>
        /// The only stored state; nothing fetched is cached, so each property read queries the
        /// database again and reflects its current contents.
        /// </summary>
        private Guid _id;

        /// <summary>
        /// 实例化关系串
        /// </summary>
        /// <param name="id">实例化ID</param>
        public RelationInstance(Guid id)
        {
            _id = id;
        }


        /// <summary>
        /// 关系定义
        /// </summary>
        public Relation Relation
        {
            get
            {
                Guid r = RelationDB.GetInstanceRelationID(_id);
                return new Relation(r);
            }
        }

        public Guid ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// 关联人员ID
        /// </summary>
        public Employee BaseEmployee
        {
            get
            {
                Guid id = RelationDB.GetInstanceEmID(_id);
                return new Employee(id);
            }
        }

        /// <summary>
        /// 目标方
        /// </summary>
        public EmployeeCollection Targets
        {
            get
            {
                // Each read costs two RelationDB lookups, one for the relation ID and one for the
                // employee ID, before GetTargets runs.
                return this.Relation.GetTargets(this.BaseEmployee);
            }
        }
    }

}
