/*
 * Holds an empty class with only a default constructor.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class AnnexCategory
	{
		public AnnexCategory()
		{
		}
	}
}
