/*
 * Declares an empty class with no fields, methods or behavior.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    public class DeptRequirementCollection
    {
    }
}
