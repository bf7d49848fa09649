/*
 * A schedule service whose Run ignores its schedule; the factory hands it out for unregistered
 * IDs.
 */
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class NonScheduleService : IScheduleService
    {

        #region IScheduleService 成员

        public void Run(Kingdee.K3.HR.Common.Model.Schedule schedule)
        {
          
        }

        #endregion
    }
}
