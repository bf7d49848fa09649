using System;
using System.Data;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 字典式报表的数据字典 XML（DATABASE/GROUP/TABLE/FIELD）的帮助方法。
	/// </summary>
	public class DictRptUtils
	{
		/// <summary>
		/// K3 中人力资源系统的子系统号（同 PUB_MyK3_FunctionsInfo.FSubSystem）
		/// </summary>
		private const int HRSubSystemID = 8;

		private DictRptUtils()
		{
		}

		/// <summary>
		/// 新的数据字典文档：根节点 DATABASE，记下生成时间
		/// </summary>
		public static XmlDocument GetHrdbXmlGroups(string language, DateTime updatetime)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("DATABASE");
			root.SetAttribute("LANGUAGE", language);
			root.SetAttribute("UPDATETIME", updatetime.ToString("yyyy-MM-dd HH:mm:ss"));
			doc.AppendChild(root);
			return doc;
		}

		/// <summary>
		/// 表类别的 GROUP 节点（按 ID 比较）；没有时在 DATABASE 下新建
		/// </summary>
		public static XmlNode GetDbXmlGroupNode(XmlDocument xmlDbDoc, string tableCategoryId)
		{
			Guid categoryId = new Guid(tableCategoryId);
			foreach (XmlNode group in xmlDbDoc.SelectNodes("//DATABASE/GROUP"))
			{
				XmlNode id = group.SelectSingleNode("ID");
				if (id != null && id.InnerText.Trim().Length > 0 && new Guid(id.InnerText.Trim()) == categoryId)
				{
					return group;
				}
			}
			XmlElement newGroup = xmlDbDoc.CreateElement("GROUP");
			XmlElement idNode = xmlDbDoc.CreateElement("ID");
			idNode.InnerText = categoryId.ToString();
			newGroup.AppendChild(idNode);
			newGroup.AppendChild(xmlDbDoc.CreateElement("NAME"));
			newGroup.AppendChild(xmlDbDoc.CreateElement("NOTE"));
			xmlDbDoc.SelectSingleNode("//DATABASE").AppendChild(newGroup);
			return newGroup;
		}

		/// <summary>
		/// 表类别在 K3 数据字典中的子系统号：各类别都属于人力资源系统
		/// </summary>
		public static int GetSubSystemId(string tableCategoryId)
		{
			return HRSubSystemID;
		}

		/// <summary>
		/// 字段类型（SqlDbType 的名称或数值）的小写名称，如 nvarchar、uniqueidentifier
		/// </summary>
		public static string GetDataType(string fieldDataType)
		{
			int number;
			if (int.TryParse(fieldDataType, out number))
			{
				return ((SqlDbType)number).ToString().ToLower();
			}
			return fieldDataType.Trim().ToLower();
		}
	}
}
