/*
 * Declares an empty collection type holding no state beyond a parameterless constructor.
 */
using Kingdee.ERP.HRMS.BusinessFacade;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    public class RecruitPhaseCollection
    {
        public RecruitPhaseCollection()
        {

        }
    }
}
