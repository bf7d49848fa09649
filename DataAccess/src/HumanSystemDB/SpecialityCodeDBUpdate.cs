using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 自定义专业（HM_EM_Custom_Speciality：Code、Title、Description）的修改。下级专业的编码以上级编码开头。
	/// </summary>
	public class SpecialityCodeDBUpdate
	{
		public SpecialityCodeDBUpdate()
		{
		}

		/// <summary>
		/// 删除自定义专业及其所有下级。
		/// </summary>
		public void DeleteCustomSpeciality(string code)
		{
			DbUtils.RunCommand("DELETE FROM HM_EM_Custom_Speciality WHERE Code LIKE ?", DbUtils.MakeNVarCharInParam("Code", code + "%", 100));
		}
	}
}
