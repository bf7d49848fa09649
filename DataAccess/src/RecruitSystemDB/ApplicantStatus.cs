namespace Kingdee.ERP.HRMS.SystemFrameworks
{
	/// <summary>
	/// 应聘者状态（RC_Applicant.Status）：1 应聘岗位成功（待面试/试用），2 已聘用。
	/// </summary>
	public enum ApplicantStatus
	{
		Aduition = 1,
		HuntFor = 2
	}
}
