using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingInfo：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingInfoDBInfo : ItemDB
	{
		public short GetStatus(Guid id)
		{
			return GetShort("TR_TrainingInfo", id, "Status");
		}

		public Guid GetBarID(Guid id)
		{
			return GetGuid("TR_TrainingInfo", id, "BarID");
		}

		public string GetTitle(Guid id)
		{
			return GetString("TR_TrainingInfo", id, "Title");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_TrainingInfo", id, "Content");
		}

		public DateTime GetPublishTime(Guid id)
		{
			return GetDateTime("TR_TrainingInfo", id, "PublishTime");
		}

		public DataTable GetTrainingInfos(string code)
		{
			return Select("SELECT ID FROM TR_TrainingInfo WHERE CompanyCode = ? ORDER BY PublishTime DESC", code);
		}

		/// <summary>read 为真时只取已发布（Status 1）的信息。</summary>
		public DataTable GetTrainingInfos(string code, bool read)
		{
			return Select("SELECT ID FROM TR_TrainingInfo WHERE CompanyCode = ?" + (read ? " AND Status = 1" : "") + " ORDER BY PublishTime DESC", code);
		}
	}

	/// <summary>
	/// 更新 TR_TrainingInfo：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingInfoDBUpdate : ItemDB
	{
		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_TrainingInfo", id, "Status", value);
		}

		public void SetBarID(Guid id, Guid value)
		{
			SetValue("TR_TrainingInfo", id, "BarID", value);
		}

		public void SetTitle(Guid id, string value)
		{
			SetValue("TR_TrainingInfo", id, "Title", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_TrainingInfo", id, "Content", value);
		}

		public void SetPublishTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingInfo", id, "PublishTime", value);
		}

		public Guid AddInfo(string title, string code)
		{
			return Insert("TR_TrainingInfo", "Title", title, "CompanyCode", code, "PublishTime", DateTime.Now, "Status", (short)0);
		}

		public void DeleteInfo(Guid id)
		{
			Delete("TR_TrainingInfo", id);
		}
	}
}
