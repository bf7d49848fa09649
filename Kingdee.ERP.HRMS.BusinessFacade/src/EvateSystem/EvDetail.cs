/*
 * Presents one evaluation detail record, identified by ID, as display values: the handler's
 * employee name and job, the handler's idea, and a localized node status. Nothing is cached, so
 * every property reads through EvDetailDBInfo again. Handler and Job each call HdObject, which
 * looks up the handler's user and returns the employee that owns it.
 */
using System;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    public class EvDetail
    {
        private Guid m_id;

        private EvDetail(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get{ return m_id;}
        }

        public Employee HdObject
        {
            get
            {
                EvDetailDBInfo evDB = new EvDetailDBInfo();

                // The stored handler is a user ID, and the employee is reached through that user's
                // Owner.
                Guid hdid = evDB.GetHandlerID(m_id);

                User usr = User.GetUser(hdid);

                return usr.Owner;
            }
        }

        public string Handler
        {
            get
            {
                Employee em = this.HdObject;

                // A user with no owning employee gives an empty string rather than an error.
                if (em != null)
                {
                    return em.Name;
                }

                return "";
            }
        }

        public string Job
        {
            get
            {
                Employee em = this.HdObject;

                if (em != null)
                {
                    // Only a missing employee is checked; this line takes the primary position and
                    // its job as present.
                    return em.PrimaryPosition.Job.Name;
                }

                return "";
            }
        }

        public string Idea
        {
            get
            {
                EvDetailDBInfo evDB = new EvDetailDBInfo();

                return evDB.GetIdea(m_id);
            }
        }

        public string NodeStatus
        {
            get
            {
                string strStatus = "---";

                EvDetailDBInfo evDB = new EvDetailDBInfo();

                int status = evDB.GetNodeStatus(m_id);

                // Codes 0 to 3 map to the pending, in progress, completed and returned labels. Any
                // other code keeps the "---" placeholder.
                switch (status)
                {
                    case 0:
                        strStatus = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未处理", "009004027478");
                        break;
                    case 1:
                        strStatus = Kingdee.ERP.HRMS.Common.HRResource.GetResource("处理中", "009004027479");
                        break;
                    case 2:
                        strStatus = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已完成", "009004025414");
                        break;
                    case 3:
                        strStatus = Kingdee.ERP.HRMS.Common.HRResource.GetResource("处理退回", "009004027480");
                        break;
                }

                return strStatus;
            }
        }

        public static EvDetail GetEvDetail(Guid id)
        {
            // Guid.Empty yields null, and any other ID is wrapped without a lookup.
            if (id == Guid.Empty)
            {
                return null;
            }

            return new EvDetail(id);
        }

        public static EvDetailCollection GetEvDetailList(System.Guid mainId)
        {
            EvDetailDBInfo dbinfo = new EvDetailDBInfo();

            return new EvDetailCollection(dbinfo.GetEvDetails(mainId));
        }
    }
}
