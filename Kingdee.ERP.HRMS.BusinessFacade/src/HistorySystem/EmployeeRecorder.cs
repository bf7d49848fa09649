/*
 * Records employee history events as XML log text and reads such logs back. The events are
 * entering the company, re-entering, leaving, changing position, starting and ending part-time
 * work, and transfer in and out. Each action method fills xmlString, the target employee and
 * positions, and adds PositionRecorder instances, and sometimes further EmployeeRecorder
 * instances, to the inherited Recorders collection. GetXml passes xmlString to the base class, and
 * Save or Update then write position data through RecoderDB. TakeEffectDate is read by most action
 * methods, so it must be set before they run; left at minDate, it counts as unset. List and
 * GetWorkInfoHistory load stored rows and parse the log values back into dates.
 */
using System;
using System.Data;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Collections;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	/// <summary>
	/// 员工历史记录
	/// </summary>
	public class EmployeeRecorder : DefaultRecoder
	{
		#region Fields

		/// <summary>
		/// True when the record describes moving into a new position. SaveData then dates the
		/// position data by TakeEffectDate instead of the employee's InPositionDate. It is set by
		/// ChangePosition, on its second recorder, and by DoChangePosition.
		/// </summary>
		private bool isChangePosition;
		/// <summary>
		/// Backing store for TakeEffectDate. It starts at DefaultRecoder.minDate, which several
		/// methods treat as meaning no effective date was given.
		/// </summary>
		private DateTime validDate;
		/// <summary>
		/// Position being left. It is read only by UpdateData and assigned only by DoChangePosition
		/// and DoOuterCompany, so Update depends on one of those having run.
		/// </summary>
		private Position oldPosition;
		/// <summary>
		/// Employee the log belongs to. SaveData and UpdateData dereference it, so an action method
		/// must set it before Save or Update.
		/// </summary>
		private Employee employee;
		/// <summary>
		/// Position that SaveData writes with the employee. OuterCompany and DoEndPartTime set it
		/// to the position being left, so it is not always the destination.
		/// </summary>
		private Position newPosition;
		/// <summary>
		/// Log text returned by GetXml. It starts empty and holds whatever the last action method
		/// run on this instance wrote.
		/// </summary>
		private string xmlString = string.Empty;

		#endregion
		#region Constructor & Destructor

		public EmployeeRecorder() : base()
		{
			// minDate is the unset marker for the effective date; ChangeEndTransferPosition,
			// DoChangePosition, SaveData and UpdateData all compare against it.
			this.validDate = DefaultRecoder.minDate;
		}

		#endregion
		#region Properties

        //历史记录类型：员工
        public static readonly int Recoder_Type = 1;        

		/// <summary>
		/// 生效日期
		/// </summary>
		public DateTime TakeEffectDate
		{
			get
			{
				return this.validDate;
			}
			set
			{
				// Formats to yyyy-MM-dd and parses back, dropping the time of day. A value at
				// 14:30 is stored as midnight of the same day, so dates written to the logs and
				// comparisons with minDate carry no time part.
				this.validDate = System.DateTime.Parse(value.ToString("yyyy-MM-dd"));
			}
		}

		/// <summary>
		/// 历史记录类型
		/// </summary>
		public override int RecoderType
		{
			get
			{
				// Same value as Recoder_Type. It is written into every log's type attribute and is
				// used by List and GetWorkInfoHistory to select this kind of history.
				return EmployeeRecorder.Recoder_Type;
			}
		}

		/// <summary>
		/// 描述
		/// </summary>
		public override string Desc
		{
			get
			{
				// The keys passed to GetValue here and in the properties below match the element
				// names written into the log templates: desc, positionName, inDate, outDate,
				// InPositionDate and reason.
				return this.GetValue(@"desc");
			}
		}


		/// <summary>
		/// 职位名称
		/// </summary>
		public string PositionName
		{
			get
			{
				return this.GetValue("positionName");
			}
		}

		/// <summary>
		/// 进入公司日期
		/// </summary>
		public DateTime InDate
		{
			get
			{
				// A plain parse is tried first. When it fails, the text goes through
				// ReplaceDateTime and is parsed again, and if that parse also fails the exception
				// propagates to the caller.
				string dateStr = this.GetValue("inDate");
				try
				{
					DateTime dt = DateTime.Parse(dateStr);
					dateStr = dt.ToString("yyyy-MM-dd");  //returns datetime as a string in yyyy-mm-dd format of date(eg:2008-03-20)
				}
				catch { dateStr = DateTime.Parse(ReplaceDateTime(dateStr)).ToString("yyyy-MM-dd");
				}

				// Formatting to yyyy-MM-dd and parsing back drops any time of day, so the result
				// is always midnight.
				return DateTime.Parse(dateStr);//returns datetime in yyyy-mm-dd format eg:2008-03-20
			}
		}

		/// <summary>
		/// 替换中文标志
		/// </summary>
		/// <param name="oldDateTime">原始时间字符串</param>
		/// <returns>返回替换后的字符串</returns>
		private string ReplaceDateTime(string oldDateTime)
		{
			// Turns the Chinese year, month and day markers into hyphens and deletes the morning
			// and afternoon markers before parsing. For example, text shaped like Y年M月D日 becomes
			// Y-M-D-, with a trailing hyphen.
			string strDateTime = oldDateTime;
			strDateTime = strDateTime.Replace("年", "-");
			strDateTime = strDateTime.Replace("月", "-");
			strDateTime = strDateTime.Replace("日", "-");
			strDateTime = strDateTime.Replace("上午", "");
			strDateTime = strDateTime.Replace("下午", "");
			return strDateTime;
		}

		/// <summary>
		/// 进入职位日期
		/// </summary>
		public DateTime InPositionDate
		{
			get
			{
				//对入职日期转换 添加非空检测
                if (this.GetValue("InPositionDate") == string.Empty)
                {
                    // An empty value yields minDate instead of throwing, the same convention
                    // OutDate uses.
                    return DefaultRecoder.minDate;
                }
                else
                {
				    string strInPositionDate;
				    DateTime dtInPositionDate;
				    try
				    {
					    strInPositionDate = this.GetValue("InPositionDate");
					    // Unlike InDate, the marker replacement is always applied before parsing
					    // here, and .Date strips the time.
					    strInPositionDate = ReplaceDateTime(strInPositionDate);
					    dtInPositionDate = System.DateTime.Parse(strInPositionDate).Date;
				    }
				    catch 
				    {
					    // Any parse failure falls back to InDate, so an unreadable InPositionDate
					    // reads as the entry date. InDate itself can still throw.
					    dtInPositionDate = InDate;
				    }
				    return dtInPositionDate;
                }
			}
		}

		/// <summary>
		/// 离开日期
		/// </summary>
		public DateTime OutDate
		{
			get
			{
				// Entry logs write an empty outDate, so they read back as minDate here.
				if (this.GetValue("outDate") == string.Empty)
				{
					return DefaultRecoder.minDate;
				}
				string strOutDate = this.GetValue("outDate");
				try
				{
					// Trial parse only: its result is discarded, and the replaced text is used
					// only when this parse throws.
					System.DateTime.Parse(strOutDate);
				}
				catch
				{
					strOutDate = ReplaceDateTime(strOutDate);
				}
                // The time of day is kept here, unlike InDate and InPositionDate. A failure after
                // replacement propagates.
                return System.DateTime.Parse(strOutDate);
			}
		}

		/// <summary>
		/// 原因
		/// </summary>
		public string Reason
		{
			get
			{
				return this.GetValue("reason");
			}
		}
		#endregion

		#region Static Methods

		#region Query
		public static ArrayList List(Guid id)
		{
			// Fetches every stored row of this record type for the given id and loads each into an
			// EmployeeRecorder, keeping the table's row order. An empty table gives an empty list.
			System.Data.DataTable tableList = Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.List(EmployeeRecorder.Recoder_Type, id);
			ArrayList al = new ArrayList(tableList.Rows.Count);
			foreach (System.Data.DataRow row in tableList.Rows)
			{
				EmployeeRecorder recorder = new EmployeeRecorder();
				recorder.Load(row);
				al.Add(recorder);
			}
			return al;
		}
		#endregion
		#endregion

		#region Old Methods

		#region AddRemoveEmployee
		/// <summary>
        /// 转换职位
		/// </summary>
		public void ChangePosition(Employee em, Position from, Position to, string reason)
		{
			// Read once, so the departure, the position entry and the entry log all carry the same
			// date.
			DateTime effectiveDate = this.TakeEffectDate;
			// OuterCompany turns this instance into the departure log for from and sets
			// newPosition to from. The entry into to therefore needs the separate EmployeeRecorder
			// built below.
			this.OuterCompany(em, from, effectiveDate, reason);

			// Position-side history for joining the target position, dated with the same effective
			// date.
			PositionRecorder enterPostion = new PositionRecorder();
			enterPostion.CurrentLanguage = this._WorkflowCurrentLanguage;
			enterPostion.OperatorID = this.m_operator;
			enterPostion.AddEmployee(em,to,effectiveDate,reason);
			this.Recorders.Add(enterPostion);

			// Second employee log, for entering to. Its own TakeEffectDate stays at minDate, so
			// its SaveData, seeing isChangePosition, dates the position data with
			// DefaultRecoder.currentDate.
			EmployeeRecorder recorder = new EmployeeRecorder();
			recorder.CurrentLanguage = this._WorkflowCurrentLanguage;
			recorder.OperatorID = this.m_operator;
			recorder.employee = em;
			recorder.newPosition = to;
			recorder.isChangePosition = true;
			em.IsChangeData = true;
			recorder.SourceID = em.ID;
			
			string eventSource =em.Name;
			// Builds the unit path from the employee's unit upward, prefixing each parent in turn.
			// With unit A above unit B, the result is "A->B->Name". SetEventSource does the same.
			for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
			{
				eventSource = tempOu.Name + "->" + eventSource;
			}
			recorder.EventSource = eventSource;
			
			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<InPositionDate>{5}</InPositionDate>"
				+ "	<reason>{6}</reason></log>";
			// Entry log: inDate and InPositionDate both take the effective date, and outDate stays
			// empty. Free text goes through SecurityElement.Escape, so names containing <, & or
			// quotes keep the XML well formed.
			recorder.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+HRResource.GetResource(" 入职 ","009004027394", GetCurrentLanguage()) + to.Name),
				System.Security.SecurityElement.Escape(to.Name),
				effectiveDate.ToString("yyyy-MM-dd"),
				string.Empty,
				effectiveDate.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));
			recorder.IsNeedToRecord = true;

			this.Recorders.Add(recorder);
		}
		#endregion

		#region ReEnterCompany
		/// <summary>
        /// 重新入职
		/// </summary>
		public void ReEnterCompany(Employee em, Position to, string reason) 
		{
			DateTime effectiveDate = this.TakeEffectDate;
			// CreateDate and the position record both use TakeEffectDate; if it was never set,
			// both get minDate.
			this.CreateDate = effectiveDate;
			this.employee = em;
			this.newPosition = to;
			//记录岗位历史记录
			PositionRecorder enterPostion = new PositionRecorder();
			enterPostion.OperatorID = this.m_operator;
			enterPostion.CurrentLanguage = this._WorkflowCurrentLanguage;
			enterPostion.CreateDate = effectiveDate;
			enterPostion.AddEmployee(em, to, effectiveDate, reason);
			this.Recorders.Add(enterPostion);
			this.SetEventSource(em);
			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<InPositionDate>{5}</InPositionDate>"
				+ "	<reason>{6}</reason></log>";
			// Same entry layout as in ChangePosition, but written to this instance rather than to
			// a child recorder.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+HRResource.GetResource(" 入职 ","009004027394", GetCurrentLanguage()) + to.Name),
				System.Security.SecurityElement.Escape(to.Name),
				effectiveDate.ToString("yyyy-MM-dd"),
				string.Empty, 
				effectiveDate.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));
			this.IsNeedToRecord = true;
		}
		#endregion

		#region EnterCompany
		/// <summary>
		/// 入职
		/// </summary>
		public void EnterCompany(Employee em, Position to, string reason) 
		{
			// Dates come from the employee's WorkInfo, not from TakeEffectDate. The
			// format-and-parse round trip drops their time of day.
			DateTime enterDate = em.WorkInfo.EnterDate;
			enterDate = System.DateTime.Parse(enterDate.ToString("yyyy-MM-dd"));
			DateTime InDate = em.WorkInfo.InPositionDate;
			InDate = System.DateTime.Parse(InDate.ToString("yyyy-MM-dd"));
			// CreateDate is the company entry date, while the position record below is dated by
			// the position entry date, so the two can differ.
			this.CreateDate = enterDate;
			this.employee = em;
			this.newPosition = to;
			//记录岗位历史记录
			PositionRecorder enterPostion = new PositionRecorder();
			enterPostion.OperatorID = this.m_operator;
			enterPostion.CurrentLanguage = this._WorkflowCurrentLanguage;
			enterPostion.CreateDate = InDate;
			// Uses AddNewEmployee here, where re-entry, transfers and position changes call
			// AddEmployee.
			enterPostion.AddNewEmployee(em, to, InDate, reason);
			this.Recorders.Add(enterPostion);
			this.SetEventSource(em);
			string xmlDescription ="<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<InPositionDate>{5}</InPositionDate>"
				+ "	<reason>{6}</reason></log>";
			// inDate carries the company entry date and InPositionDate the position entry date.
			// These are the elements the InDate and InPositionDate properties read back.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+HRResource.GetResource(" 入职 ","009004027394", GetCurrentLanguage()) + to.Name),
				System.Security.SecurityElement.Escape(to.Name),
				enterDate.ToString("yyyy-MM-dd"),
				string.Empty,
				InDate.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));
			this.IsNeedToRecord = true;
		}
		#endregion

		#region OuterCompany
		/// <summary>
		/// 离开岗位
		/// </summary>
		public void OuterCompany(Employee em, Position po, DateTime quitDate, string reason) 
		{
			// The caller supplies the date, and CreateDate keeps its time of day; only the log
			// strings are cut to yyyy-MM-dd.
			this.CreateDate = quitDate;
			this.employee = em;
			// newPosition is the position being left. For a fresh instance isChangePosition is
			// false, so SaveData writes it with the employee's WorkInfo.InPositionDate.
			this.newPosition = po;
			//记录岗位历史记录
			PositionRecorder outPostion = new PositionRecorder();
			outPostion.OperatorID = this.m_operator;
			outPostion.CurrentLanguage = this._WorkflowCurrentLanguage;
			outPostion.OuterEmployee(em, po, quitDate, reason);
			this.Recorders.Add(outPostion);
			this.SetEventSource(em);
			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<InPositionDate>{5}</InPositionDate>"
				+ "	<reason>{6}</reason></log>";
			// Departure log: only outDate carries a date, while inDate and InPositionDate stay
			// empty, so InPositionDate reads back as minDate.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+ HRResource.GetResource(" 离开","009004027402", GetCurrentLanguage()) + po.Name),
				System.Security.SecurityElement.Escape(po.Name),
				string.Empty,
				quitDate.ToString("yyyy-MM-dd"),
				string.Empty,
				System.Security.SecurityElement.Escape(reason));
			this.IsNeedToRecord = true;
		}
		#endregion

		#region StartPartTime
		/// <summary>
		/// 开始兼职
		/// </summary>
		public void StartPartTime(Employee em, Position to, DateTime startDate)
		{
			// All dates are cut with .Date, so CreateDate, the position record and the log share
			// midnight of startDate.
			this.CreateDate = startDate.Date;
			this.employee = em;
			this.newPosition = to;
			//记录岗位历史记录
			PositionRecorder startPosition = new PositionRecorder();
			startPosition.OperatorID = this.m_operator;
			startPosition.CurrentLanguage = this._WorkflowCurrentLanguage;
			DateTime dtStart = startDate.Date;
			startPosition.CreateDate = dtStart;
			// The reason is a fixed localized resource, not caller input.
			startPosition.AddEmployee(em, to, startDate.Date, HRResource.GetResource(@"兼职","009004027405", GetCurrentLanguage()));
			this.Recorders.Add(startPosition);
			this.SetEventSource(em);

			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<InPositionDate>{5}</InPositionDate>"
				+ "	<reason>{6}</reason></log>";
			// The part-time marker resource is appended to both the description and the position
			// name. The reason element is the same fixed resource text and is not passed through
			// Escape.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+HRResource.GetResource("[兼职]","009004025515", GetCurrentLanguage())+ to.Name),
				System.Security.SecurityElement.Escape(to.Name+HRResource.GetResource("[兼职]","009004025515", GetCurrentLanguage())),
                startDate.Date.ToString("yyyy-MM-dd"),
				string.Empty,
				dtStart.ToString("yyyy-MM-dd"),
				HRResource.GetResource("兼职","009004027405", GetCurrentLanguage()));

			this.IsNeedToRecord = true;
		}
		#endregion

		#region EndPartTime
		/// <summary>
		/// 结束兼职
		/// </summary>
		public void EndPartTime(Employee em, string rowid, string reason, DateTime recordDate)
		{
            // The reason argument is overwritten with a fixed localized resource, so the caller's
            // text never reaches the log.
            reason = HRResource.GetResource("兼职结束", "009004027404", GetCurrentLanguage());
			//兼职结束原因
			DataTable positionTable = new DataTable();
			// rowid identifies a part-time row, and the position is found through it rather than
			// passed in.
			positionTable = this.GetPartTimePosition(rowid);
			// With no matching row, nothing is recorded and this instance keeps its previous log.
			// A positionid that is not a Guid string makes the Guid constructor throw.
			if (positionTable != null && positionTable.Rows.Count>0)
			{
				Position po = new Position(new Guid(positionTable.Rows[0]["positionid"].ToString()));
				this.DoEndPartTime(em, po, reason, recordDate);
			}
		}
		#endregion

        #region 转入

        public void ChangeTransferPosition(Employee em, Position from, Position to, int mainUnit, string reason)
        {
            // Read once for both the position record and the log; if it is left at minDate, both
            // are dated minDate.
            DateTime effectiveDate = this.TakeEffectDate;
            PositionRecorder currentPosition = new PositionRecorder();
            currentPosition.OperatorID = this.m_operator;
            currentPosition.CurrentLanguage = this._WorkflowCurrentLanguage;
            // The position record gets a fixed localized reason, while the employee log below
            // keeps the caller's reason.
            currentPosition.AddEmployee(em, to, effectiveDate, HRResource.GetResource("借调调入", "009004027403", GetCurrentLanguage()));
            this.Recorders.Add(currentPosition);
            string transferName = string.Empty;
            if (mainUnit == 0)
            {
                transferName = HRResource.GetResource("[所属组织单元]", "009004027400", GetCurrentLanguage());
            }
            else
            {
                transferName = HRResource.GetResource("[非所属组织单元]", "009004027401", GetCurrentLanguage());
            }
            employee = em;
            newPosition = to;
            this.SetEventSource(em);

            string xmlDescription = "<log type=\"{0}\" >"
                + "   	<desc>{1}</desc>"
                + "	<positionName>{2}</positionName>"
                + "	<inDate>{3}</inDate>"
                + "	<outDate>{4}</outDate>"
                + "	<InPositionDate>{5}</InPositionDate>"
                + "	<reason>{6}</reason></log>";
            // Entry-style log for the target position: inDate and InPositionDate are the effective
            // date, and outDate is empty.
            this.xmlString = string.Format(xmlDescription,
                RecoderType,
                System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource("  借调到  ", "009004027397", GetCurrentLanguage()) + to.Name),
                System.Security.SecurityElement.Escape(to.Name),
                effectiveDate.ToString("yyyy-MM-dd"),
                string.Empty,
                effectiveDate.ToString("yyyy-MM-dd"),
                System.Security.SecurityElement.Escape(reason));
            this.IsNeedToRecord = true;
        }

        #endregion

        #region 转出

        public void ChangeEndTransferPosition(Employee em, Position from, Position to, Position newPosition, string reason)
        {
            // Here, unlike the other methods, an unset TakeEffectDate falls back to the current
            // time, and that time of day is kept for the position records; the log strings keep
            // only the date. ReEnterCompany, called in the last two branches, reads TakeEffectDate
            // itself, so this fallback does not reach it.
            DateTime effectiveDate = this.TakeEffectDate == DefaultRecoder.minDate ? DateTime.Now : this.TakeEffectDate;

            EmployeeRecorder xr = null;
            string Description = "";
            string xmlDescription;
            // Guids are compared as lowercase strings, which matches Guid equality. There are
            // three outcomes: newPosition equals from, newPosition equals to, or neither.
            if (from.ID.ToString().ToLower() == newPosition.ID.ToString().ToLower())
            {
                // Case newPosition equals from: only to is left, giving one position record and
                // one departure log, and no re-entry is recorded.
                PositionRecorder quitFromPosition = new PositionRecorder();
                quitFromPosition.OperatorID = this.m_operator;
                quitFromPosition.CurrentLanguage = this._WorkflowCurrentLanguage;
                quitFromPosition.OuterEmployee(em, to, effectiveDate, reason);
                this.Recorders.Add(quitFromPosition);
                // Each departure log is a fresh EmployeeRecorder added to Recorders. In this
                // branch, this instance's own xmlString and IsNeedToRecord are not touched.
                xr = new EmployeeRecorder();
                xr.CurrentLanguage = this._WorkflowCurrentLanguage;
                xr.OperatorID = this.m_operator;
                xr.employee = em;
                xr.newPosition = to;
                xr.SourceID = em.ID;
                Description = em.Name;
                for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
                {
                    Description = tempOu.Name + "->" + Description;
                }
                xr.EventSource = Description;
                xmlDescription = "<log type=\"{0}\" >"
                    + "   	<desc>{1}</desc>"
                    + "	<positionName>{2}</positionName>"
                    + "	<inDate>{3}</inDate>"
                    + "	<outDate>{4}</outDate>"
                    + "	<InPositionDate>{5}</InPositionDate>"
                    + "	<reason>{6}</reason></log>";
                xr.xmlString = string.Format(xmlDescription,
                    RecoderType,
                    System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开","009004027402", GetCurrentLanguage()) + to.Name),
                    System.Security.SecurityElement.Escape(to.Name),
                    string.Empty,
                    effectiveDate.ToString("yyyy-MM-dd"),
                    string.Empty,
                    System.Security.SecurityElement.Escape(reason));
                xr.IsNeedToRecord = true;
                this.Recorders.Add(xr);
            }
            else if (to.ID.ToString().ToLower() == newPosition.ID.ToString().ToLower())
            {
                // Case newPosition equals to: to and from are both left, each with a position
                // record and a departure log. ReEnterCompany then records entering to on this
                // instance.
                PositionRecorder quitFromPositionPo = new PositionRecorder();
                quitFromPositionPo.OperatorID = this.m_operator;
                quitFromPositionPo.CurrentLanguage = this._WorkflowCurrentLanguage;
                quitFromPositionPo.OuterEmployee(em, to, effectiveDate, reason);
                this.Recorders.Add(quitFromPositionPo);

                PositionRecorder quitFromNoMain = new PositionRecorder();
                quitFromNoMain.OperatorID = this.m_operator;
                quitFromNoMain.CurrentLanguage = this._WorkflowCurrentLanguage;
                quitFromNoMain.OuterEmployee(em, from, effectiveDate, reason);
                this.Recorders.Add(quitFromNoMain);

                xr = new EmployeeRecorder();
                xr.CurrentLanguage = this._WorkflowCurrentLanguage;
                xr.OperatorID = this.m_operator;
                xr.employee = em;
                xr.newPosition = from;
                xr.SourceID = em.ID;
                Description = em.Name;
                for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
                {
                    Description = tempOu.Name + "->" + Description;
                }
                xr.EventSource = Description;
                xmlDescription = "<log type=\"{0}\" >"
                    + "   	<desc>{1}</desc>"
                    + "	<positionName>{2}</positionName>"
                    + "	<inDate>{3}</inDate>"
                    + "	<outDate>{4}</outDate>"
                    + "	<InPositionDate>{5}</InPositionDate>"
                    + "	<reason>{6}</reason></log>";
                xr.xmlString = string.Format(xmlDescription,
                    RecoderType,
                    System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开", "009004027402", GetCurrentLanguage()) + from.Name),
                    System.Security.SecurityElement.Escape(from.Name),
                    string.Empty,
                    effectiveDate.ToString("yyyy-MM-dd"),
                    string.Empty,
                    System.Security.SecurityElement.Escape(reason));
                xr.IsNeedToRecord = true;
                this.Recorders.Add(xr);

                EmployeeRecorder xrr = new EmployeeRecorder();
                xrr.CurrentLanguage = this._WorkflowCurrentLanguage;
                xrr.OperatorID = this.m_operator;
                xrr.employee = em;
                xrr.newPosition = to;
                xrr.SourceID = em.ID;
                Description = em.Name;
                for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
                {
                    Description = tempOu.Name + "->" + Description;
                }
                xrr.EventSource = Description;
                xmlDescription = "<log type=\"{0}\" >"
                    + "   	<desc>{1}</desc>"
                    + "	<positionName>{2}</positionName>"
                    + "	<inDate>{3}</inDate>"
                    + "	<outDate>{4}</outDate>"
                    + "	<InPositionDate>{5}</InPositionDate>"
                    + "	<reason>{6}</reason></log>";
                xrr.xmlString = string.Format(xmlDescription,
                    RecoderType,
                    System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开", "009004027402", GetCurrentLanguage()) + to.Name),
                    System.Security.SecurityElement.Escape(to.Name),
                    string.Empty,
                    effectiveDate.ToString("yyyy-MM-dd"),
                    string.Empty,
                    System.Security.SecurityElement.Escape(reason));
                xrr.IsNeedToRecord = true;
                this.Recorders.Add(xrr);

                //记录岗位历史记录
                this.ReEnterCompany(em, newPosition, reason);
            }
            else
            {
                // Any other newPosition: from and to are both left, and the employee enters
                // newPosition through ReEnterCompany. That call also overwrites this instance's
                // CreateDate, employee, newPosition and xmlString.
                PositionRecorder quitFromPositionPo = new PositionRecorder();
                quitFromPositionPo.OperatorID = this.m_operator;
                quitFromPositionPo.CurrentLanguage = this._WorkflowCurrentLanguage;
                quitFromPositionPo.OuterEmployee(em, from, effectiveDate, reason);
                this.Recorders.Add(quitFromPositionPo);

                PositionRecorder quitFromNoMain = new PositionRecorder();
                quitFromNoMain.OperatorID = this.m_operator;
                quitFromNoMain.CurrentLanguage = this._WorkflowCurrentLanguage;
                quitFromNoMain.OuterEmployee(em, to, effectiveDate, reason);
                this.Recorders.Add(quitFromNoMain);

                xr = new EmployeeRecorder();
                xr.CurrentLanguage = this._WorkflowCurrentLanguage;
                xr.OperatorID = this.m_operator;
                xr.employee = em;
                xr.newPosition = to;
                xr.SourceID = em.ID;
                Description = em.Name;
                for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
                {
                    Description = tempOu.Name + "->" + Description;
                }
                xr.EventSource = Description;
                xmlDescription = "<log type=\"{0}\" >"
                    + "   	<desc>{1}</desc>"
                    + "	<positionName>{2}</positionName>"
                    + "	<inDate>{3}</inDate>"
                    + "	<outDate>{4}</outDate>"
                    + "	<InPositionDate>{5}</InPositionDate>"
                    + "	<reason>{6}</reason></log>";
                xr.xmlString = string.Format(xmlDescription,
                    RecoderType,
                    System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开", "009004027402", GetCurrentLanguage()) + to.Name),
                    System.Security.SecurityElement.Escape(to.Name),
                    string.Empty,
                    effectiveDate.ToString("yyyy-MM-dd"),
                    string.Empty,
                    System.Security.SecurityElement.Escape(reason));
                xr.IsNeedToRecord = true;
                this.Recorders.Add(xr);

                EmployeeRecorder newEndtransfer = new EmployeeRecorder();
                newEndtransfer.CurrentLanguage = this._WorkflowCurrentLanguage;
                newEndtransfer.OperatorID = this.m_operator;
                newEndtransfer.employee = em;
                newEndtransfer.newPosition = from;
                newEndtransfer.SourceID = em.ID;
                Description = em.Name;
                for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
                {
                    Description = tempOu.Name + "->" + Description;
                }
                newEndtransfer.EventSource = Description;
                xmlDescription = "<log type=\"{0}\" >"
                    + "   	<desc>{1}</desc>"
                    + "	<positionName>{2}</positionName>"
                    + "	<inDate>{3}</inDate>"
                    + "	<outDate>{4}</outDate>"
                    + "	<InPositionDate>{5}</InPositionDate>"
                    + "	<reason>{6}</reason></log>";
                newEndtransfer.xmlString = string.Format(xmlDescription,
                    RecoderType,
                    System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开", "009004027402", GetCurrentLanguage()) + from.Name),
                    System.Security.SecurityElement.Escape(from.Name),
                    string.Empty,
                    effectiveDate.ToString("yyyy-MM-dd"),
                    string.Empty,
                    System.Security.SecurityElement.Escape(reason));
                newEndtransfer.IsNeedToRecord = true;
                this.Recorders.Add(newEndtransfer);

                //记录岗位历史记录
                this.ReEnterCompany(em, newPosition, reason);
            }
        }

        #endregion
        #endregion

        #region Advanced Methods
        protected override string GetXml()
		{
			// Supplies the log built by the last action method to the base class. An instance on
			// which no action method ran returns an empty string.
			return this.xmlString;
		}

		protected void SetEventSource(Employee em)
		{
			// SourceID and EventSource identify the employee. The path lists each organizational
			// unit from the top down to the employee's own unit, then the name, joined by "->".
			this.SourceID = em.ID;
			string EventSource = em.Name;
			for (OrganizationalUnit tempOu = em.OrganizationalUnit; tempOu != null; tempOu = tempOu.HigherUp)
			{
				EventSource = tempOu.Name + "->" + EventSource;
			}
			this.EventSource = EventSource;
		}
		#endregion

		#region Private Method
		/// <summary>
		/// 执行调动
		/// </summary>
		private void DoChangePosition(Employee em, Position from, Position to, string reason, EmployeeRecorder recorder)
		{
			// Produces two logs. poolRecorder rewrites the existing record recorder.ID with an
			// outDate, and this instance becomes a new log for the move from from to to.
			EmployeeRecorder poolRecorder = new EmployeeRecorder();
			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<reason>{5}</reason></log>";
			// The existing record's desc, position and inDate are carried over. outDate is the
			// effective date, or DefaultRecoder.currentDate when none was set. This template has
			// no InPositionDate element.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(recorder.Desc),
				System.Security.SecurityElement.Escape(recorder.PositionName),
				recorder.InDate.ToString("yyyy-MM-dd"),
				this.TakeEffectDate == DefaultRecoder.minDate ? currentDate.ToString("yyyy-MM-dd") : this.TakeEffectDate.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));
			poolRecorder.ID = recorder.ID;
			poolRecorder.IsNeedToRecord = true;
			poolRecorder.xmlString = this.xmlString;
			poolRecorder.employee = em;
			poolRecorder.oldPosition = from;
			poolRecorder.newPosition = to;
			// Binds DoRecord to poolRecorder.Update, whose UpdateData reads the oldPosition
			// assigned just above.
			poolRecorder.DoRecord = new DoRecordDelegate(poolRecorder.Update);
			this.Recorders.Add(poolRecorder);
			this.SetEventSource(em);
			xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<reason>{5}</reason></log>";
			// New log: inDate carries the effective date, while outDate and reason stay empty. The
			// caller's reason appears only in the rewritten record.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name + HRResource.GetResource(" 从 ", "009004027396", GetCurrentLanguage()) + from.Name + HRResource.GetResource("  借调到  ", "009004027397", GetCurrentLanguage()) + to.Name),
                System.Security.SecurityElement.Escape(to.Name),
				this.TakeEffectDate == DefaultRecoder.minDate ? currentDate.ToString("yyyy-MM-dd") : this.TakeEffectDate.ToString("yyyy-MM-dd"), 
				string.Empty,
				string.Empty);

			this.IsNeedToRecord = true;

			this.employee = em;
			this.oldPosition = from;
			this.newPosition = to;
			// isChangePosition makes SaveData use the effective date for this instance's position
			// data.
			this.isChangePosition = true;
		}

		#region
		public override void Save()
		{
			// The base save runs first, then the position data write, so an exception from
			// SaveData arrives after the base save has run.
			base.Save();
			this.SaveData();
		}

		public override void Update()
		{
			// Same order for updates: the base update first, then UpdateData.
			base.Update();
			this.UpdateData();
		}
		#endregion
		private void SaveData()
		{
			string EnablePlan = BaseInfo.HrPlanEnableStatus;
            DateTime ValidDate;
            if (this.isChangePosition)
            {
                // With TakeEffectDate unset, a position change is stored with
                // DefaultRecoder.currentDate. Every other record uses the employee's
                // WorkInfo.InPositionDate, whatever TakeEffectDate holds.
                ValidDate = this.TakeEffectDate == DefaultRecoder.minDate ? DefaultRecoder.currentDate : this.TakeEffectDate;
            }
            else
            {
                ValidDate = this.employee.WorkInfo.InPositionDate;
            }
            
            // Dereferences employee and newPosition, so a NullReferenceException results if no
            // action method set them.
            Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.SaveData(this.employee.ID,this.employee.Name,this.newPosition.ID,this.newPosition.FullName, ValidDate, EnablePlan);
		}
		private void UpdateData()
		{
			string EnablePlan = "";
			// Both steps replace any exception with a new Exception carrying a localized message.
			// The original exception is not kept as the inner exception.
			try{
				EnablePlan = BaseInfo.HrPlanEnableStatus;
			}
			catch{throw new Exception(HRResource.GetResource("获取人力规划状态出错!","009004027398", GetCurrentLanguage()));}
			
			try
			{
				// Writes oldPosition, not newPosition, and falls back to
				// DefaultRecoder.currentDate when no effective date was set.
				System.DateTime dt = this.TakeEffectDate == DefaultRecoder.minDate ? DefaultRecoder.currentDate : this.TakeEffectDate;
				Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.UpdateData(this.employee.ID,this.employee.Name,this.oldPosition.ID,this.oldPosition.FullName,EnablePlan,dt);
			}
			catch{throw new Exception(HRResource.GetResource("执行任职信息表出错!","009004027399", GetCurrentLanguage()));}
		}
		private void DoOuterCompany(Employee em, string reason, DateTime quitTime, EmployeeRecorder recorder)
		{
			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<reason>{5}</reason></log>";
			// Rewrites an existing record: desc, position and inDate come from the loaded
			// recorder, and outDate is quitTime.
			this.xmlString = string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(recorder.Desc),
				System.Security.SecurityElement.Escape(recorder.PositionName),
				recorder.InDate.ToString("yyyy-MM-dd"),
				quitTime.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));
			// Takes over the existing record's ID and binds DoRecord to Update instead of leaving
			// the default.
			this.ID = recorder.ID;
			this.IsNeedToRecord = true;
			this.DoRecord = new DoRecordDelegate(this.Update);

			this.employee = em;
			// oldPosition comes from the employee's PrimaryPosition, which UpdateData writes;
			// newPosition is not set here.
			this.oldPosition = em.PrimaryPosition;
		}

		/// <summary>
		/// 执行结束兼职
		/// </summary>
		private void DoEndPartTime(Employee em, Position position, string reason, DateTime quitTime)
		{
			PositionRecorder endPosition = new PositionRecorder();
			endPosition.OperatorID = this.m_operator;
			endPosition.CurrentLanguage = this._WorkflowCurrentLanguage;
			// Position-side departure from the part-time position, dated quitTime with its time of
			// day.
			endPosition.OuterEmployee(em,position,quitTime,reason);
			this.Recorders.Add(endPosition);
			this.SetEventSource(em);

			string xmlDescription = "<log type=\"{0}\" >"
				+ "   	<desc>{1}</desc>"
				+ "	<positionName>{2}</positionName>"
				+ "	<inDate>{3}</inDate>"
				+ "	<outDate>{4}</outDate>"
				+ "	<reason>{5}</reason></log>";
			// The part-time marker is appended to both the description and the position name.
			// inDate is empty, outDate carries the quit date, and this template has no
			// InPositionDate element.
			this.xmlString =string.Format(xmlDescription,
				RecoderType,
				System.Security.SecurityElement.Escape(em.Name+HRResource.GetResource("[兼职]","009004025515", GetCurrentLanguage())+position.Name),
				System.Security.SecurityElement.Escape(position.Name+HRResource.GetResource("[兼职]","009004025515", GetCurrentLanguage())),
				string.Empty,
				quitTime.ToString("yyyy-MM-dd"),
				System.Security.SecurityElement.Escape(reason));

			this.IsNeedToRecord = true;

			// isChangePosition stays false here, so SaveData dates the position data by the
			// employee's InPositionDate.
			this.employee = em;
			this.newPosition = position;
		}

		private DataTable GetPartTimePosition (string rowid)
		{
			DataTable positionTable = new DataTable();
			// The id is bound as a single parameter, with null sent as DBNull.Value, so the IN
			// list matches at most that one row id. DbUtils fills positionTable through its out
			// parameter.
			string sqlSelect = @"
								select positionid
									from HM_EM_PartTime where id in (@id)";
			//获取SQL语句
			DbUtils.RunSelectCommand(sqlSelect, out positionTable, new SqlParameter("@id", (object)rowid ?? DBNull.Value));
			
			return positionTable;
		}
		#endregion
		#region 查工作经历历史

		public static DataTable GetWorkInfoHistory(Guid employeeID)
		{
			// Same query as List, reshaped into a four-column table with one row per stored
			// record.
			System.Data.DataTable tableList = Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.List(EmployeeRecorder.Recoder_Type, employeeID);
			System.Data.DataTable dataTab = new System.Data.DataTable();
			System.Data.DataColumn dc = new System.Data.DataColumn();
			dc.DataType = System.Type.GetType("System.Guid");
			dc.ColumnName = "ID";
			dataTab.Columns.Add(dc);
			dc = new System.Data.DataColumn();
			dc.DataType = System.Type.GetType("System.String");
			dc.ColumnName = "PositionName";
			dataTab.Columns.Add(dc);
			dc = new System.Data.DataColumn();
			dc.DataType = System.Type.GetType("System.DateTime");
			dc.ColumnName = "InPositionDate";
			dataTab.Columns.Add(dc);
			dc = new System.Data.DataColumn();
			dc.DataType = System.Type.GetType("System.DateTime");
			dc.ColumnName = "OutDate";
			dataTab.Columns.Add(dc);
			foreach (DataRow row in tableList.Rows)
			{
				EmployeeRecorder recorder = new EmployeeRecorder();
				recorder.Load(row);
				DataRow newRow = dataTab.NewRow();
				newRow["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
				newRow["PositionName"] = recorder.PositionName;
				// InPositionDate and OutDate go through the property parsers, so empty values
				// become minDate. A parse failure inside InDate or OutDate propagates and aborts
				// the whole table.
				newRow["InPositionDate"] = recorder.InPositionDate;
				newRow["OutDate"] = recorder.OutDate;
				dataTab.Rows.Add(newRow);
			}
			return dataTab;
		}

		#endregion
	}
}
