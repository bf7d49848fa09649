/*
 * Builds history-log entries for organizational-unit events and reloads them later. Each recording
 * method calls SetEventSource to flag the recorder for recording, set SourceID and build a path of
 * unit names. It then formats an XML log element whose logType number tells the event kind, such
 * as 1 add, 2 delete, 3 move, 6 and 7 position add or delete, and 8 rename. The XML is kept in
 * xmlString and handed to the base class through GetXml. Add and Delete also queue child recorders
 * for the unit's principal position in Recorders.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Security;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.DataAccess.HistoryDB;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

	public class OrgUnitRecoder: DefaultRecoder
	{
		/// <summary>
		/// Written as the type attribute of every log element and used by List to select only this
		/// recorder's stored rows.
		/// </summary>
		public readonly static int Recoder_Type = 3;

		/// <summary>
		/// Holds the last formatted log element and starts empty; GetXml returns it, so the last
		/// recording method called on an instance decides what is stored.
		/// </summary>
		string xmlString = string.Empty;
		public OrgUnitRecoder()
		{
		}

		public override int RecoderType
		{
			get{ return Recoder_Type; } 
		}

		public override string Desc
		{
			get
			{
				// Prefers the desc element of the stored log; an absent or empty value falls back
				// to the raw XML so callers always get some text.
				string strDesc = GetValue("desc");
				if(strDesc!= null && strDesc != string.Empty)
					return strDesc;
				return GetRawXml();
			} 
		}

		/// <summary>
		/// 事件源组织单元的ID
		/// </summary>
		public Guid ObjectID
		{
			get
			{
				// new Guid throws on null or malformed text; the catch turns either case into
				// Guid.Empty instead of an exception.
				try
				{
					return new Guid(GetValue("objectID"));
				}
				catch
				{
					return Guid.Empty;
				}
			}
		}

		public string ObjectName
		{
			get
			{
				// Any failure while reading the value gives null rather than an exception, as in
				// ObjectType and LogType below.
				try
				{
					return GetValue("objectName");
				}
				catch
				{
					return null;
				}
			}
		}

		public string ObjectType
		{
			get
			{
				try
				{
					return GetValue("objectType");
				}
				catch
				{
					return null;
				}
			}
		}

		public string LogType
		{
			get
			{
				try
				{
					return GetValue("logType");
				}
				catch
				{
					return null;
				}
			}
		}

		public void Add(OrganizationalUnit orgUnit)
		{
			SetEventSource(orgUnit);
			// Placeholders are {0} recorder type, {1} log type, {2} localized description, {3}
			// object id, {4} object name, {5} object kind tag.
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			// Names pass through SecurityElement.Escape so markup characters keep the XML well
			// formed, e.g. "R&D" becomes "R&amp;D".
			xmlString = string.Format(
				strXmlFormat,
				RecoderType, 
				1, 
				HRResource.GetResource("增加 ", "009004026755",this.GetCurrentLanguage()) +"  "+ SecurityElement.Escape(orgUnit.Name),
				orgUnit.ID,
				SecurityElement.Escape(orgUnit.Name),
				"orgUnit");

			// Child recorder logs the principal position as a type 6 entry; operator and language
			// are copied so it is attributed like the parent entry.
			OrgUnitRecoder job = new OrgUnitRecoder();
			job.OperatorID = m_operator;
			job.CurrentLanguage = _WorkflowCurrentLanguage;
            Position position = orgUnit.PrincipalPosition;
			job.AddPosition(orgUnit, position);		//负责人职位新增创建时间应排在新增组织正后
            // Position.Description.CreateTime is read here, so the principal position must be set
            // when Add runs.
            job.CreateDate = position.Description.CreateTime;
			Recorders.Add(job);

            // A second child records the position count change through ChangePositionNum, dated
            // like the position entry.
            PositionRecorder position_recoder = new PositionRecorder();
            position_recoder.OperatorID = m_operator;
            position_recoder.CurrentLanguage = _WorkflowCurrentLanguage;
            position_recoder.ChangePositionNum(position, minDate);
            position_recoder.CreateDate = position.Description.CreateTime;
            Recorders.Add(position_recoder);

			// The entry itself is dated by the unit's own creation time.
			CreateDate = orgUnit.CreateTime;
		}



		public void Delete(OrganizationalUnit orgUnit)
		{
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				2, 
				HRResource.GetResource("删除 ", "009004027407",this.GetCurrentLanguage()) + SecurityElement.Escape(orgUnit.Name),
				orgUnit.ID,
				SecurityElement.Escape(orgUnit.Name),
				"orgUnit");
			// The principal position is optional here; only when one exists is a type 7 child
			// entry queued.
			Position position = orgUnit.PrincipalPosition;
			if(position!= null)
			{
				OrgUnitRecoder job = new OrgUnitRecoder();
				job.OperatorID = m_operator;
				job.CurrentLanguage = _WorkflowCurrentLanguage;
				job.DeletePosition(orgUnit,position);
				Recorders.Add(job);
			}
		}




		public void Move(OrganizationalUnit toBeMoved, OrganizationalUnit parent)
		{
			OrgUnitRecoder.List(toBeMoved.ID);
			SetEventSource(toBeMoved);
			string strXmlFormat = 
				"<log type=\"{0}\" >" + 
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			// Description reads "name from current HigherUp to parent", while objectID and
			// objectName describe the new parent, not the moved unit.
			xmlString = string.Format
				(strXmlFormat, 
				RecoderType, 
				3, 
				SecurityElement.Escape(toBeMoved.Name) + HRResource.GetResource(" 从 ", "009004027408",this.GetCurrentLanguage()) + SecurityElement.Escape(toBeMoved.HigherUp.Name) + HRResource.GetResource(" 移动到 ", "009004027409",this.GetCurrentLanguage(),this.GetCurrentLanguage()) + SecurityElement.Escape(parent.Name),
				parent.ID,
				SecurityElement.Escape(parent.Name),
				"orgUnit");
			if(IsPlanStaus())
				this.DoRecord = new DoRecordDelegate(this.Delete);

		}

		protected internal void AddManager(OrganizationalUnit orgUnit, Employee employee)
		{
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			// The event source stays the org unit, but the object fields name the employee, tagged
			// "employee".
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				4, 
				HRResource.GetResource("增加组织负责人 ", "009004027410",this.GetCurrentLanguage()) + SecurityElement.Escape(employee.Name),
				employee.ID,
				SecurityElement.Escape(employee.Name),
				"employee");
			IsNeedToRecord = true;
		}

		protected internal void OuterManager(OrganizationalUnit orgUnit, Employee employee)
		{
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				4, 
				HRResource.GetResource("删除组织负责人 ", "009004027411",this.GetCurrentLanguage()) + SecurityElement.Escape(employee.Name),
				employee.ID,
				SecurityElement.Escape(employee.Name),
				"employee");
			IsNeedToRecord = true;
		}

		protected internal void DeletedManager(OrganizationalUnit orgUnit, Employee employee)
		{
			OrgUnitRecoder.List(orgUnit.ID);
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			// Same text as OuterManager but logType 5, so readers of LogType can tell the two
			// apart.
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				5, 
				HRResource.GetResource("删除组织负责人 ", "009004027411",this.GetCurrentLanguage()) + SecurityElement.Escape(employee.Name),
				employee.ID,
				SecurityElement.Escape(employee.Name),
				"employee");
		}

		/// <summary>
		/// 类型 6：增加职位
		/// </summary>
		protected internal void AddPosition(OrganizationalUnit orgUnit, Position position)
		{
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				6, 
				HRResource.GetResource("增加职位 ", "009004027160",this.GetCurrentLanguage()) + SecurityElement.Escape(position.Name),
				position.ID,
				SecurityElement.Escape(position.Name),
				"position");
		}

		/// <summary>
		/// 类型 7：删除职位
		/// </summary>
		protected internal void DeletePosition(OrganizationalUnit orgUnit, Position position)
		{
			OrgUnitRecoder.List(orgUnit.ID);
			SetEventSource(orgUnit);
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				7, 
				HRResource.GetResource("删除职位 ", "009004027412",this.GetCurrentLanguage()) + SecurityElement.Escape(position.Name),
				position.ID,
				SecurityElement.Escape(position.Name),
				"position");
		}


		public void UpdateName(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit orgUnit, string olderName, string newName)
		{
			OrgUnitRecoder.List(orgUnit.ID);
			SetEventSource(orgUnit);
			xmlString = HRResource.GetResource("更改组织单元信息 ","009004027416");
			string strXmlFormat = 
				"<log type=\"{0}\" >" +
				"   	<logType>{1}</logType>" +
				"	<desc>{2}</desc>" +
				"	<objectID>{3}</objectID>" +
				"	<objectName>{4}</objectName>" +
				"	<objectType>{5}</objectType>" +
				"</log>";
			// The description is a fixed localized string; olderName and newName are not written,
			// and objectName takes the unit's current Name.
			xmlString = string.Format(
				strXmlFormat, 
				RecoderType, 
				8, 
				HRResource.GetResource("更改组织单元信息 ","009004027416"),
				orgUnit.ID,
				SecurityElement.Escape(orgUnit.Name),
				"orgUnit");
		}


		/// <summary>
		/// Loads stored rows of type 3 for the given source id and builds one recorder per row
		/// through Load; no rows gives an empty list.
		/// </summary>
		public static ArrayList List(Guid id)
		{
			DataTable dataTable = RecoderDB.List(Recoder_Type,id);
			ArrayList returnValue = new ArrayList(dataTable.Rows.Count) ;
			OrgUnitRecoder job;
			foreach(DataRow dataRow in dataTable.Rows)
			{
				job = new OrgUnitRecoder();
				job.Load(dataRow);
				returnValue.Add(job);
			}
			return returnValue;
		}

		protected override string GetXml()
		{
			return xmlString;
		}

		/// <summary>
		/// Walks HigherUp to the root, prepending each name, e.g. Sales under East under Head
		/// Office gives "Sales", then "East-&gt;Sales", then "Head Office-&gt;East-&gt;Sales". A
		/// top-level unit yields just its own name.
		/// </summary>
		protected void SetEventSource(OrganizationalUnit orgUnit)
		{
			IsNeedToRecord = true;
			SourceID = orgUnit.ID;
			string parentName = orgUnit.Name;
			orgUnit = orgUnit.HigherUp;
			while(orgUnit!= null)
			{
				parentName = orgUnit.Name + "->" + parentName;
				orgUnit = orgUnit.HigherUp;
			}
			EventSource = parentName;
		}
	}
}
