/*
 * A remotable implementation of IInterViewMaintain. Each UpdateStatus overload creates a new
 * InterViewDB and forwards its arguments: one takes an interview ID with an explicit status, the
 * other takes an applicant ID alone.
 */
using System;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class InterViewMaintain : MarshalByRefObject, IInterViewMaintain
    {

        #region IInterViewMaintain 成员

        public void UpdateStatus(Guid interViewID, int status)
        {
            Kingdee.K3.HR.DataAccess.InterViewDB cInterViewDB = new InterViewDB();
            cInterViewDB.UpdateStatus(interViewID, status);

        }

        public void UpdateStatus(Guid applicantID)
        {
            Kingdee.K3.HR.DataAccess.InterViewDB cInterViewDB = new InterViewDB();
            cInterViewDB.UpdateStatus(applicantID);

        }

        #endregion
    }
}
