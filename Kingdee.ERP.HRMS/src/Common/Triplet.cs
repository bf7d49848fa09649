namespace Kingdee.ERP.HRMS.Common
{
	/// <summary>
	/// Summary description for TripletBase.
	/// </summary>
	public class Triplet
	{
		/// <summary>
		/// Carries no state or members beyond this parameterless constructor.
		/// </summary>
		public Triplet()
		{}
	}
}
