using System;
using System.Collections;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 包头与流程头（PackageHeader / ProcessHeader）
	/// </summary>
	public class Header
	{
		public Header(XmlNode node)
		{
			this.Description = XpdlReader.Text(node, "Description") ?? string.Empty;
			string created = XpdlReader.Attr(node, "Created");
			DateTime d;
			this.Created = created != null && DateTime.TryParse(created, out d) ? d : XpdlReader.Date(node, "Created");
			this.ValidFrom = XpdlReader.Date(node, "ValidFrom");
			this.ValidTo = XpdlReader.Date(node, "ValidTo");
			this.Priority = XpdlReader.Int(XpdlReader.Text(node, "Priority"), 0);
			this.Limit = XpdlReader.Text(node, "Limit");
			this.DurationUnit = (DurationUnit)XpdlReader.ParseEnum(typeof(DurationUnit),
				XpdlReader.Attr(node, "DurationUnit") ?? XpdlReader.Text(node, "DurationUnit"), DurationUnit.D);
		}

		public string Description { get; }
		public DateTime Created { get; }
		public DateTime ValidFrom { get; }
		public DateTime ValidTo { get; }
		public int Priority { get; }
		/// <summary>期限（以 DurationUnit 计），空为不限</summary>
		public string Limit { get; }
		public DurationUnit DurationUnit { get; }
	}

	/// <summary>
	/// 流程负责人
	/// </summary>
	public class Responsible
	{
		public Responsible(string id, string name)
		{
			this.Id = id;
			this.Name = name;
		}

		public string Id { get; }
		public string Name { get; }
	}

	/// <summary>
	/// 可重定义头（RedefinableHeader）：发布状态、作者、版本、负责人
	/// </summary>
	public class RedefinableHeader
	{
		public RedefinableHeader(XmlNode node)
		{
			string status = XpdlReader.Attr(node, "PublicationStatus");
			switch ((status ?? string.Empty).ToUpperInvariant())
			{
				case "UNDER_REVISION":
				case "UNPUBLISHED":
					this.PublicationStatus = PublicationStatus.Unpublished;
					break;
				case "WITHDRAWN":
					this.PublicationStatus = PublicationStatus.Withdrawn;
					break;
				default:
					this.PublicationStatus = PublicationStatus.Release;
					break;
			}
			this.Author = XpdlReader.Text(node, "Author");
			this.Version = XpdlReader.Text(node, "Version") ?? string.Empty;
			this.Responsibles = new ArrayList();
			foreach (XmlNode r in node.SelectNodes("Responsibles/Responsible"))
			{
				this.Responsibles.Add(new Responsible(r.InnerText, XpdlReader.Attr(r, "Name")));
			}
		}

		public PublicationStatus PublicationStatus { get; }
		public string Author { get; }
		public string Version { get; }
		public ArrayList Responsibles { get; }
	}
}
