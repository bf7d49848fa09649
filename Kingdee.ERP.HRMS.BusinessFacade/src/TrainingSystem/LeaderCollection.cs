/*
 * Declares an empty type that has only a parameterless constructor and holds no state.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class LeaderCollection
	{
		public LeaderCollection()
		{
		}
	}
}
