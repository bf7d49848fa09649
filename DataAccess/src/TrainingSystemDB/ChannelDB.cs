using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Channel：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class ChannelDBInfo : ItemDB
	{
		public string GetTitle(Guid id)
		{
			return GetString("TR_Channel", id, "Title");
		}

		public Guid GetCategory(Guid id)
		{
			return GetGuid("TR_Channel", id, "Category");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_Channel", id, "Content");
		}

		public string GetUrlPath(Guid id)
		{
			return GetString("TR_Channel", id, "UrlPath");
		}

		public DateTime GetPublishTime(Guid id)
		{
			return GetDateTime("TR_Channel", id, "PublishTime");
		}

		public DataTable GetChannels(string code)
		{
			return Select("SELECT ID FROM TR_Channel WHERE CompanyCode = ? ORDER BY PublishTime DESC", code);
		}
	}

	/// <summary>
	/// 更新 TR_Channel：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class ChannelDBUpdate : ItemDB
	{
		public void SetPublishTime(Guid id, DateTime value)
		{
			SetValue("TR_Channel", id, "PublishTime", value);
		}

		public void SetTitle(Guid id, string value)
		{
			SetValue("TR_Channel", id, "Title", value);
		}

		public void SetCategory(Guid id, Guid value)
		{
			SetValue("TR_Channel", id, "Category", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_Channel", id, "Content", value);
		}

		public void SetUrlPath(Guid id, string value)
		{
			SetValue("TR_Channel", id, "UrlPath", value);
		}

		public Guid AddChannel(string title, string code)
		{
			return Insert("TR_Channel", "Title", title, "CompanyCode", code, "PublishTime", DateTime.Now);
		}

		public void DeleteChannel(Guid id)
		{
			Delete("TR_Channel", id);
		}
	}
}
