/*
 * Wraps a check period link by its ID alone. On every property access it reads the appraised item
 * and the target period it joins from the database, then resolves them through their own
 * factories. AddD_CheckPeriod creates a new link by inserting a record and wrapping the ID it
 * returns.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    public class D_CheckPeriod
    {
        private Guid m_id;

        private D_CheckPeriod(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get{ return m_id;}
        }

        /// <summary>
        /// Each read runs a new query, so callers that need the value more than once should keep
        /// it.
        /// </summary>
        public Guid AppraisedID
        {
            get
            {
                D_CheckPeriodDBInfo ptDB = new D_CheckPeriodDBInfo();

                return ptDB.GetAppraisedID(m_id);
            }
        }

        /// <summary>
        /// Resolves through AppraisedID, which costs one query here on top of whatever the factory
        /// does.
        /// </summary>
        public DemocracyAppraised DemocracyAppraised
        {
            get
            {
                return DemocracyAppraised.GetDemocracyAppraised(AppraisedID);
            }
        }

        public Guid TargetPeriodID
        {
            get
            {
                D_CheckPeriodDBInfo ptDB = new D_CheckPeriodDBInfo();

                return ptDB.GetTargetPeriodID(m_id);
            }
        }

        public TargetPeriod TargetPeriod
        {
            get
            {
                return TargetPeriod.GetTargetPeriod(TargetPeriodID);
            }
        }

        /// <summary>
        /// Guid.Empty gives null. Any other ID is wrapped without checking that a record exists.
        /// </summary>
        public static D_CheckPeriod GetD_CheckPeriod(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }

            return new D_CheckPeriod(id);
        }

        public static D_CheckPeriodCollection GetD_CheckPeriodList(System.Guid appraisedid)
        {
            D_CheckPeriodDBInfo prDB = new D_CheckPeriodDBInfo();

            return new D_CheckPeriodCollection(prDB.GetD_CheckPeriodList(appraisedid));
        }

        public static D_CheckPeriod AddD_CheckPeriod(System.Guid appraisedid, System.Guid periodid)
        {
            D_CheckPeriodDBUpdate dbObject = new D_CheckPeriodDBUpdate();

            // If the insert returns Guid.Empty, the result is null.
            return GetD_CheckPeriod(dbObject.AddD_CheckPeriod(appraisedid,periodid));
        }
    }
}
