/*
 * Builds and reads history entries for positions. Each public operation points the entry at a
 * position through SetEventSource, sets IsNeedToRecord and composes the text that GetXml hands
 * back. When the position heads an organisational unit, it also queues an OrgUnitRecoder in
 * Recorders. Headcount entries are stored as "@@@" followed by the position number, and rename and
 * property entries as "@@@" followed by a log element. List drops every row whose Description
 * starts with "@@@", while ListAll keeps them so ChangePositionNum can find an earlier headcount
 * entry to overwrite. Moving an employee out searches List for the open joining entry. It then
 * either closes that entry by switching DoRecord to Update or, in plan state, removes it by
 * switching DoRecord to Delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HistoryDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
    /// <summary>
    /// 组织历史记录查询
    /// </summary>
    public class PositionRecorder : DefaultRecoder
    {
        /// <summary>
        /// 职位记录
        /// </summary>
        public static readonly int Recoder_Type = 2;

        /// <summary>
        /// Text returned by GetXml; each operation overwrites it, so only the last operation on an
        /// instance is kept.
        /// </summary>
        private string xmlString = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PositionRecorder()
        { }

        /// <summary>
        /// 记录类型
        /// </summary>
        public override int RecoderType
        {
            get { return PositionRecorder.Recoder_Type; }
        }

        /// <summary>
        /// 操作描述
        /// </summary>
        public override string Desc
        {
            get { return this.GetValue("desc"); }
        }

        /// <summary>
        /// 是否是职位编制记录
        /// </summary>
        public bool IsPositionNumRecord
        {
            get 
            {
                String xmlstring = this.GetRawXml();
                // Raw XML containing "@@@" counts as a headcount record, except the rename and
                // property entries, which start with "@@@<log".
                if (xmlstring.IndexOf("@@@") != -1 && xmlstring.IndexOf("@@@<log") == -1)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 经过翻译的记录描述
        /// </summary>
        public string DescTranslated
        {
            get
            {
                String xmlstring = this.GetRawXml();
                // Example: a raw entry "@@@12" yields the localized headcount prefix followed by
                // "12", because Substring drops the three marker characters.
                if (this.IsPositionNumRecord)
                {
                    return HRResource.GetResource("职位编制变化为 ", "009004027417", GetCurrentLanguage()) + xmlstring.Substring("@@@".Length);
                }
                return this.GetValue("desc");
            }
        }

        /// <summary>
        /// 入职时间
        /// </summary>
        public DateTime InDate
        {
            get 
            {
                // An empty inDate, as written by OuterEmployee, is reported as minDate rather than
                // an error.
                if (GetValue("inDate") == String.Empty)
                    return minDate;
                String strDate = GetValue("inDate");
                try
                {
                    DateTime tempDate = DateTime.Parse(strDate);
                    // Formatting to yyyy-MM-dd and parsing again drops any time of day, so two
                    // entries from the same day compare equal.
                    strDate = tempDate.ToString("yyyy-MM-dd");
                }
                catch
                {
                    // The second attempt swaps the year, month and day markers for dashes and
                    // removes the AM/PM markers; if that also fails, the exception reaches the
                    // caller.
                    strDate = DateTime.Parse(this.ReplaceDateTime(strDate)).ToString("yyyy-MM-dd");
                }

                return DateTime.Parse(strDate);                
            }
        }

        /// <summary>
        /// 将中文替换成杠
        /// </summary>
        /// <param name="oldDateTime"></param>
        /// <returns></returns>
        private String ReplaceDateTime(string oldDateTime)
        {
            // Each marker is replaced everywhere in the string, and text without markers comes
            // back unchanged.
            String newDateTime = oldDateTime;
            newDateTime = newDateTime.Replace("年", "-");
            newDateTime = newDateTime.Replace("月", "-");
            newDateTime = newDateTime.Replace("日", "-");
            newDateTime = newDateTime.Replace("上午", "");
            newDateTime = newDateTime.Replace("下午", "");
            return newDateTime;
        }

        /// <summary>
        /// 离职时间
        /// </summary>
        public DateTime OutDate
        {
            get 
            {
                // An empty outDate means the employee has not left yet, and DeleteEmployee relies
                // on this minDate value to find an open joining entry.
                if (GetValue("outDate") == String.Empty)
                    return minDate;
                String strDate = GetValue("outDate");
                try
                {
                    DateTime tempDate = DateTime.Parse(strDate);
                    strDate = tempDate.ToString("yyyy-MM-dd");
                }
                catch
                {
                    strDate = DateTime.Parse(this.ReplaceDateTime(strDate)).ToString("yyyy-MM-dd");
                }
                return DateTime.Parse(strDate);           
            }
        }

        /// <summary>
        /// 离职原因
        /// </summary>
        public string Reason
        {
            get { return GetValue("reason"); }
        }

        /// <summary>
        /// 离职计划状态
        /// </summary>
        public string OutPlanStatus
        {
            get { return GetValue("outPlanStatus"); }
        }

        /// <summary>
        /// 操作员工姓名
        /// </summary>
        public string EmployeeName
        {
            get { return GetValue("employeeName"); }
        }

        /// <summary>
        /// 操作员工ID
        /// </summary>
        public Guid EmployeeID
        {
            get 
            {
                String tempEmID = GetValue("employeeID");
                // Entries written without an employeeID give Guid.Empty; any other text that is
                // not a Guid makes the constructor throw.
                if (tempEmID == null || tempEmID == String.Empty)
                    return Guid.Empty;

                return new Guid(GetValue("employeeID")); 
            }
        }

        /// <summary>
        /// 操作员工所在组织
        /// </summary>
        public string DeptName
        {
            get { return GetValue("deptName"); }
        }

        /// <summary>
        /// 列出某一职位的记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ArrayList List(Guid id)
        {
            // Selects this position's rows of type 2, leaving out every "@@@" row, oldest first;
            // each row is loaded into its own PositionRecorder.
            String strQry = @"SELECT * FROM ORG_Record_Info 
					 where SourceID = '"
                + id + "' and Type= " + PositionRecorder.Recoder_Type + @"
						and Description not like '@@@%' 
					Order by CreateDate ";
            DataTable table = RecoderDB.LoadData(strQry);
            ArrayList recoders = new ArrayList(table.Rows.Count);
            foreach (DataRow r in table.Rows)
            {
                PositionRecorder recode = new PositionRecorder();
                recode.Load(r);
                recoders.Add(recode);
            }
            return recoders;
        }

        /// <summary>
        /// 创建一个职位
        /// </summary>
        /// <param name="position"></param>
        public void CreatePosition(Position position)
        {
            // The unit-side entry records the new position and is dated at the position's creation
            // time.
            OrgUnitRecoder root = new OrgUnitRecoder();
            root.OperatorID = m_operator;
            root.CurrentLanguage = _WorkflowCurrentLanguage;
            root.AddPosition(position.OrganizationalUnit, position);
            root.CreateDate = position.Description.CreateTime;
            this.Recorders.Add(root);
            // Passing minDate makes ChangePositionNum take its new-position branch, which sets
            // this entry's text to the starting headcount without a lookup.
            this.ChangePositionNum(position, minDate);
        }

        /// <summary>
        /// 编制变化记录
        /// </summary>
        /// <param name="position"></param>
        public void ChangePositionNum(Position position, DateTime oldCreateDate)
        {
            // minDate stands for "no earlier creation date", so no stored entry is searched.
            if (oldCreateDate == minDate)  //此时是新建职位
            {
                this.IsNeedToRecord = true;
                this.SetEventSource(position);
                this.xmlString = "@@@" + position.Number;
                return;
            }

            // ListAll is needed here because List filters out the "@@@" headcount rows.
            ArrayList allRecordes = PositionRecorder.ListAll(position.ID);
            foreach (PositionRecorder or in allRecordes)
            {
                // An existing headcount entry from the same day as the old creation date is
                // overwritten rather than a second one being added.
                if (or.CreateDate.Date == oldCreateDate.Date && or.IsPositionNumRecord)
                {
                    this.DoChangePositionNum(position, or);
                    return;
                }
            }
            // In plan state the first headcount entry with PlanStatus "1" is reused; if none
            // exists, this instance is left unchanged.
            if (this.IsPlanStaus())
            {
                foreach (PositionRecorder or in allRecordes)
                {
                    if (or.PlanStatus == "1" & or.IsPositionNumRecord)
                    {
                        this.DoChangePositionNum(position, or);
                        return;
                    }
                }

            }
            else
            {
                // Outside plan state, with no same-day match, a fresh headcount entry dated at the
                // position's creation time is prepared.
                this.IsNeedToRecord = true;
                this.SetEventSource(position);
                this.CreateDate = position.Description.CreateTime;
                this.xmlString = "@@@" + position.Number;
            }
        }

        /// <summary>
        /// 删除一个职位
        /// </summary>
        /// <param name="position"></param>
        public void DeletePosition(Position position)
        {
            // Only the unit-side entry is queued; this instance's own text is not set here.
            OrgUnitRecoder root = new OrgUnitRecoder();
            root.OperatorID = m_operator;
            root.CurrentLanguage = _WorkflowCurrentLanguage;
            root.DeletePosition(position.OrganizationalUnit, position);
            this.Recorders.Add(root);
        }

        /// <summary>
        /// 添加一个员工
        /// </summary>
        public void AddEmployee(Employee em, Position to, DateTime entryDate, string reason)
        {
            // For a unit head's position, the unit-side manager entry is dated at the joining
            // date.
            if (to.IsOrgUnitPrincipal)
            {
                OrgUnitRecoder root = new OrgUnitRecoder();
                root.OperatorID = m_operator;
                root.CurrentLanguage = _WorkflowCurrentLanguage;
                root.AddManager(to.OrganizationalUnit, em);
                root.CreateDate = entryDate;
                this.Recorders.Add(root);
            }
            this.IsNeedToRecord = true;
            this.SetEventSource(to);
            // The outDate element is left empty so that OutDate later reads minDate; that is how
            // both DeleteEmployee overloads recognize this entry as still open.
            string log = "<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<employeeID>{2}</employeeID>" +
                "\t<employeeName>{3}</employeeName>" +
                "\t<deptName>{4}</deptName>" +
                "\t<inDate>{5}</inDate>" +
                "\t<outDate>{6}</outDate>" +
                "\t<reason>{7}</reason></log>";
            Guid emID = em.ID;
            Guid ptID = to.ID;
            // Free text is passed through SecurityElement.Escape, so characters such as < or & in
            // names or the reason do not break the XML that GetValue reads back.
            this.xmlString = string.Format(log,
                                           RecoderType,
                                           SecurityElement.Escape(em.Name + HRResource.GetResource(" 入职 ", "009004027419", GetCurrentLanguage()) + to.Name),
                                           emID,
                                           SecurityElement.Escape(em.Name),
                                           SecurityElement.Escape(GetOrgUnitName(em)),
                                           entryDate.ToString("yyyy-MM-dd"),
                                           string.Empty,
                                           SecurityElement.Escape(reason)
                );
        }

        /// <summary>
        /// 添加一个新员工
        /// </summary>
        public void AddNewEmployee(Employee em, Position to, DateTime entryDate, string reason)
        {
            // Same entry as AddEmployee; only the date of the unit-side manager entry differs.
            if (to.IsOrgUnitPrincipal)
            {
                DateTime date = DateTime.Now;
                OrgUnitRecoder root = new OrgUnitRecoder();
                root.OperatorID = m_operator;
                root.CurrentLanguage = _WorkflowCurrentLanguage;
                root.AddManager(to.OrganizationalUnit, em);
                // The manager entry's date comes from the employee's work info according to the
                // unit's category: category 1 uses EnterGroupDate, category 4 uses EnterDeptDate,
                // and any other uses EnterDate.
                switch (to.OrganizationalUnit.CategoryID)
                {
                    case 1:

                        date = DateTime.Parse(em.WorkInfo.EnterGroupDate.ToString("yyyy-MM-dd"));
                        break;
                    case 4:

                        date = DateTime.Parse(em.WorkInfo.EnterDeptDate.ToString("yyyy-MM-dd"));
                        break;
                    default:

                        date = DateTime.Parse(em.WorkInfo.EnterDate.ToString("yyyy-MM-dd"));
                        break;
                }

                // The ToString and Parse round trip above has already dropped the time; this
                // entry's own inDate still uses entryDate.
                root.CreateDate = date.Date;
                this.Recorders.Add(root);
            }
            this.IsNeedToRecord = true;
            this.SetEventSource(to);
            string log = "<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<employeeID>{2}</employeeID>" +
                "\t<employeeName>{3}</employeeName>" +
                "\t<deptName>{4}</deptName>" +
                "\t<inDate>{5}</inDate>" +
                "\t<outDate>{6}</outDate>" +
                "\t<reason>{7}</reason></log>";
            Guid emID = em.ID;
            Guid ptID = to.ID;
            this.xmlString = string.Format(log,
                                           RecoderType,
                                           SecurityElement.Escape(em.Name + HRResource.GetResource(" 入职 ", "009004027419", GetCurrentLanguage()) + to.Name),
                                           emID,
                                           SecurityElement.Escape(em.Name),
                                           SecurityElement.Escape(GetOrgUnitName(em)),
                                           entryDate.ToString("yyyy-MM-dd"),
                                           string.Empty,
                                           SecurityElement.Escape(reason)
                                           );
        }

        /// <summary>
        /// 员工离职
        /// </summary>
        /// <param name="em"></param>
        /// <param name="to"></param>
        /// <param name="quitDate"></param>
        /// <param name="reason"></param>
        public void OuterEmployee(Employee em, Position to, DateTime quitDate, string reason)
        {
            // Unlike DeleteEmployee, this writes a separate leaving entry and does not touch the
            // open joining entry.
            if (to.IsOrgUnitPrincipal)
            {
                OrgUnitRecoder root = new OrgUnitRecoder();
                root.OperatorID = m_operator;
                root.CurrentLanguage = _WorkflowCurrentLanguage;
                root.OuterManager(to.OrganizationalUnit, em);
                root.CreateDate = quitDate;
                this.Recorders.Add(root);
            }

            this.IsNeedToRecord = true;
            this.SetEventSource(to);
            // Here inDate is empty and outDate holds the quit date, the reverse of the joining
            // entry.
            string log = "<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<employeeID>{2}</employeeID>" +
                "\t<employeeName>{3}</employeeName>" +
                "\t<deptName>{4}</deptName>" +
                "\t<inDate>{5}</inDate>" +
                "\t<outDate>{6}</outDate>" +
                "\t<reason>{7}</reason></log>";
            Guid emID = em.ID;
            Guid ptID = to.ID;
            this.xmlString = string.Format(log,
                                           RecoderType,
                                           SecurityElement.Escape(em.Name + HRResource.GetResource(" 离开 ", "009004027402", GetCurrentLanguage()) + to.Name),
                                           emID,
                                           SecurityElement.Escape(em.Name),
                                           SecurityElement.Escape(GetOrgUnitName(em)),
                                           string.Empty,
                                           quitDate.ToString("yyyy-MM-dd"),
                                           SecurityElement.Escape(reason)
                );
        }


        /// <summary>
        /// 员工调动出
        /// </summary>
        /// <param name="em"></param>
        /// <param name="from"></param>
        ///<param name="reason"></param>
        public void DeleteEmployee(Employee em, Position from, string reason)
        {
            // Unlike the overload with a quit date, the manager entry gets no CreateDate and the
            // out date comes from currentDate.
            if (from.IsOrgUnitPrincipal)
            {
                OrgUnitRecoder root = new OrgUnitRecoder();
                root.OperatorID = m_operator;
                root.CurrentLanguage = _WorkflowCurrentLanguage;
                root.DeletedManager(from.OrganizationalUnit, em);
                this.Recorders.Add(root);
            }

            ArrayList allPosrecs = List(from.ID);
            bool isPlanStatus = this.IsPlanStaus();
            foreach (PositionRecorder rec in allPosrecs)
            {
                // Matching by name as well catches entries whose EmployeeID reads back as
                // Guid.Empty; List returns them oldest first, so the earliest open entry wins.
                if ((rec.EmployeeID == em.ID || rec.EmployeeName == em.Name) && rec.OutDate == minDate)  //此时如果找到一个对应入职记录
                {
                    if (isPlanStatus && rec.PlanStatus == "1")  //则计划状态，且为计划内入职
                    {
                        this.ID = rec.ID;   //则必然为更新计划内入职为删除记录
                        this.IsNeedToRecord = true;
                        // Pointing DoRecord at Delete with the matched ID removes the planned
                        // joining entry instead of adding a leaving record.
                        this.DoRecord = this.Delete;
                        return;
                    }
                    else //不符合上面条件时 则为 以前非计划状态时的入职
                    {
                        //则不管当前是否计划状态，直接更新非计划内入职
                        DoDeleteEmployee(em, from, currentDate, reason, rec);
                        return; //发现就退出，因为只应该有一个相同员工在同一时间入职
                    }
                }
            }
        }

        /// <summary>
        /// 员工调动出
        /// </summary>
        /// <param name="em"></param>
        /// <param name="from"></param>
        ///<param name="quitDate"></param>
        /// <param name="reason"></param>
        public void DeleteEmployee(Employee em, Position from, DateTime quitDate, string reason)
        {
            // Same search as the other overload, except the manager entry is dated at quitDate and
            // quitDate becomes the out date.
            if (from.IsOrgUnitPrincipal)
            {
                OrgUnitRecoder root = new OrgUnitRecoder();
                root.OperatorID = m_operator;
                root.CurrentLanguage = _WorkflowCurrentLanguage;
                root.DeletedManager(from.OrganizationalUnit, em);
                root.CreateDate = quitDate;
                this.Recorders.Add(root);
            }
            
            ArrayList allPosrecs = List(from.ID);
            bool isPlanStatus = this.IsPlanStaus();
            foreach (PositionRecorder rec in allPosrecs)
            {
                if ((rec.EmployeeID == em.ID || rec.EmployeeName == em.Name) && rec.OutDate == minDate)  //此时如果找到一个对应入职记录
                {
                    if (isPlanStatus && rec.PlanStatus == "1")  //则计划状态，且为计划内入职
                    {
                        this.ID = rec.ID;   //则必然为更新计划内入职为删除记录
                        this.IsNeedToRecord = true;
                        this.DoRecord = this.Delete;
                        return;
                    }
                    else //不符合上面条件时 则为 以前非计划状态时的入职
                    {
                        //则不管当前是否计划状态，直接更新非计划内入职
                        DoDeleteEmployee(em, from, quitDate, reason, rec);
                        return; //发现就退出，因为只应该有一个相同员工在同一时间入职
                    }
                }
            }
        }

        /// <summary>
        /// 修改职位名称
        /// </summary>
        public void ModifyPositionName(Position pos, string oldName, string newName)
        {
            // Neither name is escaped here, unlike the employee entries.
            this.SetEventSource(pos);
            this.IsNeedToRecord = true;
            // The "@@@" prefix keeps rename entries out of List.
            string log = "@@@<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<posID>{2}</posID>" +
                "\t<oldName>{3}</oldName>" +
                "\t<newName>{4}</newName></log>";
            this.xmlString = string.Format(log,
                 RecoderType,
                   HRResource.GetResource("修改职位名称", "009004052250", CurrentLanguage),
                 pos.ID,
                 oldName,
                 newName);
        }

        /// <summary>
        /// 修改职位属性
        /// </summary>
        public void ModifyPositionProperty(Position pos, string posproName, Guid posproID)
        {
            this.SetEventSource(pos);
            this.IsNeedToRecord = true;
            // Starting with "@@@<log", as the rename entry does, keeps this row out of List and
            // stops IsPositionNumRecord from treating it as a headcount entry.
            string log = "@@@<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<posID>{2}</posID>" +
                "\t<posName>{3}</posName>" +
                "\t<posproName>{4}</posproName>" +
                "\t<posproID>{5}</posproID></log>";
            this.xmlString = string.Format(log,
                 RecoderType,
                 HRResource.GetResource("修改职位分类属性", "009004052251", CurrentLanguage),
                 pos.ID,
                 pos.Name,
                 posproName,
                 posproID);
        }

        /// <summary>
        /// 获得员工的组织名称
        /// </summary>
        /// <param name="em"></param>
        /// <returns></returns>
        protected String GetOrgUnitName(Employee em)
        {
            // Falls back to the unit name in the employee's position plan, then to an empty
            // string, so the deptName element is never null.
            OrganizationalUnit orgUnit = em.OrganizationalUnit;
            if (orgUnit != null)
            {
                return orgUnit.Name;
            }

            PositionPlan pp = PositionPlan.GetPositionPlan(em.ID);
            if (pp != null)
            {
                return pp.UnitName;
            }

            return "";
        }

        /// <summary>
        /// 列出某一职位 的所有记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected static ArrayList ListAll(Guid id)
        {
            // The same query as List without the "@@@" filter, so headcount, rename and property
            // rows are included.
            String strQry = @"SELECT * FROM ORG_Record_Info 
					 where SourceID = '"
                + id + "' and Type= " + PositionRecorder.Recoder_Type + @"
					Order by CreateDate ";
            DataTable table = RecoderDB.LoadData(strQry);
            ArrayList recoders = new ArrayList(table.Rows.Count);
            foreach (DataRow r in table.Rows)
            {
                PositionRecorder recode = new PositionRecorder();
                recode.Load(r);
                recoders.Add(recode);
            }
            return recoders;
        }

        /// <summary>
        /// Rewrites the matched joining entry instead of adding a new one. It keeps that entry's
        /// description, name, department and inDate, and adds the out date,
        /// BaseInfo.HrPlanEnableStatus as outPlanStatus and the new reason.
        /// </summary>
        private void DoDeleteEmployee(Employee em, Position from, DateTime quitDate, string reason, PositionRecorder posRecoder)
        {
            // The employeeID element uses placeholder {8} because the ID was added as the last
            // format argument; reordering the arguments would put values in the wrong elements.
            string log = "<log type=\"{0}\" >   " +
                "\t<desc>{1}</desc>" +
                "\t<employeeID>{8}</employeeID>" +
                "\t<employeeName>{2}</employeeName>" +
                "\t<deptName>{3}</deptName>" +
                "\t<inDate>{4}</inDate>" +
                "\t<outDate>{5}</outDate>" +
                "\t<outPlanStatus>{6}</outPlanStatus>" +
                "\t<reason>{7}</reason></log>";

            this.IsNeedToRecord = true;
            this.SetEventSource(from);
            this.xmlString = string.Format(log,
                                           RecoderType,
                                           SecurityElement.Escape(posRecoder.Desc),
                                           SecurityElement.Escape(posRecoder.EmployeeName),
                                           SecurityElement.Escape(posRecoder.DeptName),
                                           posRecoder.InDate.ToString("yyyy-MM-dd"),
                                           quitDate.ToString("yyyy-MM-dd"),
                                           BaseInfo.HrPlanEnableStatus,
                                           SecurityElement.Escape(reason),
                                           posRecoder.EmployeeID
                );
            // Taking the matched entry's ID and pointing DoRecord at Update makes the save replace
            // that row.
            this.ID = posRecoder.ID;
            this.DoRecord = this.Update;
        }


        private void DoChangePositionNum(Position position, PositionRecorder posRecoder)
        {
            this.IsNeedToRecord = true;
            this.SetEventSource(position);
            // The stored row gets the new number and the position's current creation time,
            // replacing its earlier values.
            this.xmlString = "@@@" + position.Number;
            this.ID = posRecoder.ID;
            this.CreateDate = position.Description.CreateTime;
            this.DoRecord = this.Update;
        }

        /// <summary>
        /// 获得日志追加
        /// </summary>
        protected override string GetXml()
        {
            return xmlString;
        }

        /// <summary>
        /// 设置日志记录来源
        /// </summary>
        /// <param name="pos"></param>
        protected void SetEventSource(Position pos)
        {
            this.SourceID = pos.ID;
            string evtSrc = pos.Name;
            // Walks HigherUp until null, prefixing each unit; for example a position "Clerk" in
            // "Sales" under "HQ" gives "HQ->Sales->Clerk".
            for (OrganizationalUnit org = pos.OrganizationalUnit; org != null; org = org.HigherUp)
            {
                evtSrc = org.Name + "->" + evtSrc;
            }
            this.EventSource = evtSrc;
        }

        /// <summary>
        /// 获取员工在职位上的状态：是否兼职，是否借调
        /// </summary>
        /// <param name="em_id"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        private String GetPositionType(Guid em_id, Guid positionId)
        {
            // The CASE yields an empty string for a primary post with no temporary transfer, the
            // part-time tag for a non-primary one, and the seconded-out or seconded-in tag for
            // transfer types 0 and 1. The two ? placeholders take the employee id and position id,
            // in that order.
            string positionTypeStr = @"
							select 'PositionType' = CASE WHEN ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is NULL THEN ''
								WHEN ORG_Position_Employee.IsPrimary <> '1' and ORG_Position_Employee.TempTransferType is NULL THEN '"
                + HRResource.GetResource("[兼职]", "009004025515") + @"'
								WHEN ORG_Position_Employee.TempTransferType = 0 THEN '"
                + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN ORG_Position_Employee.TempTransferType = 1 THEN '"
                + HRResource.GetResource("[借调调入]", "009004027331") + @"'
								END 
							From ORG_Position_Employee
									Where EMID = ? And PositionID = ?
							";
            DataTable tb;
            DbUtils.RunSelectCommand(positionTypeStr, Isolation.RepeatableRead, out tb, DbUtils.MakeGuidInParam("", em_id), DbUtils.MakeGuidInParam("", positionId));
            string positionType = "";
            if (tb != null && tb.Rows.Count > 0)
            {
                // Only the first row is read; a NULL from an unmatched CASE becomes an empty
                // string through DBNull's ToString, as does the case of no rows at all.
                positionType = tb.Rows[0]["PositionType"].ToString();
            }
            return positionType;
        }
    }
}
