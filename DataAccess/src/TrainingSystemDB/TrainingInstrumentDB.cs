using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingInstrument：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingInstrumentDBInfo : ItemDB
	{
		public string GetMemo(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "Memo");
		}

		public string GetName(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "Name");
		}

		public string GetOrganization(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "Organization");
		}

		public string GetProvince(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "Province");
		}

		public string GetCity(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "City");
		}

		public string GetContactMode(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "ContactMode");
		}

		public string GetIntroduction(Guid id)
		{
			return GetString("TR_TrainingInstrument", id, "Introduction");
		}

		public DataTable GetInstruments(string code)
		{
			return Select("SELECT ID FROM TR_TrainingInstrument WHERE CompanyCode = ? ORDER BY Name", code);
		}
	}

	/// <summary>
	/// 更新 TR_TrainingInstrument：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingInstrumentDBUpdate : ItemDB
	{
		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "Memo", value);
		}

		public void SetName(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "Name", value);
		}

		public void SetOrganization(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "Organization", value);
		}

		public void SetProvince(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "Province", value);
		}

		public void SetCity(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "City", value);
		}

		public void SetContactMode(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "ContactMode", value);
		}

		public void SetIntroduction(Guid id, string value)
		{
			SetValue("TR_TrainingInstrument", id, "Introduction", value);
		}

		public Guid AddInstrument(string code)
		{
			return Insert("TR_TrainingInstrument", "CompanyCode", code);
		}

		public void DeleteInstrument(Guid id)
		{
			Delete("TR_TrainingInstrument", id);
		}
	}
}
