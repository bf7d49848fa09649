/*
 * Declares an empty class StMobile with only a parameterless constructor.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    public class StMobile
    {
        public StMobile() { }
    }
}
