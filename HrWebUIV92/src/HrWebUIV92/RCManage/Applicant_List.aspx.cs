/*
 * Shows job applicants in a printable ledger grid and moves them through the recruitment workflow.
 * GetDatasource takes the SQL of a report schema chosen by the Type request value and adds key
 * columns. It then filters the rows by the status chosen in the drop-down, by the units the user
 * may see and by the schema's advanced settings. Page_Load and InitLeger bind the table to
 * myLedger and build its header and width strings from the column names. The button handlers read
 * comma-separated ids from hidden fields, change interview records, register a message script and
 * rebuild the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HrWebUIV92.RCManage
{
    public class Applicant_List : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbConfirm;
        protected System.Web.UI.WebControls.LinkButton lbMothball;
        protected System.Web.UI.WebControls.DropDownList drdApplicantType;
        /// <summary>
        /// Holds the comma-separated interview ids of the selected rows; every bulk action splits
        /// it on commas.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        /// <summary>
        /// Holds the integer status that lbMothball_Click applies; int.Parse throws on a blank
        /// value, and that handler's catch reports the error.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
        /// <summary>
        /// positionids, activityids, applydates and delflag are parallel comma lists read by the
        /// same index in lbaddposition_Click, so each list needs at least as many entries as
        /// positionids.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden positionids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden applicantids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden activityids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden applydates;
        /// <summary>
        /// Holds extra position ids; lbaddposition_Click creates an Outer-status interview for each
        /// one that is not yet linked.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden otherpositions;
        protected System.Web.UI.HtmlControls.HtmlInputHidden delflag;
        protected System.Web.UI.WebControls.LinkButton lbconvert2interview;
        protected System.Web.UI.WebControls.LinkButton lbconvert2hive;
        protected System.Web.UI.WebControls.LinkButton lbaddposition;
        protected System.Web.UI.WebControls.LinkButton lb2high;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        /// <summary>
        /// Assigned only on the first load and not kept in view state, so it is null on postbacks.
        /// </summary>
        protected string Condition;
        protected string culture;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(Applicant_List));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("资料筛选", "009039046286");
            if (!IsPostBack)
            {
                this.Condition = Request["Condition"];
                // The values 0, 1 and 3 are inserted directly into the status filter by
                // GetDatasource.
                drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("初始应聘人员", "009039046236"), "0"));
                drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("部门筛选人员", "009039046237"), "1"));
                drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("用人部门淘汰人员", "009039046238"), "3"));
                drdApplicantType.SelectedIndex = 0;
                culture = base.CultureName.ToLower();
                // This setup is the same as in InitLeger, except that FixedCols is set only here.
                DataTable dt = GetDatasource();
                myLedger.DataSource = dt;
                string Head = "";
                string HeadWidth = "";
                // Widths depend on name length: names of up to 11 characters get 16 per character
                // and longer ones get 8. For example, a 4-character name gives 64 and a
                // 20-character name gives 160.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    Head += dt.Columns[i].ColumnName;
                    Head += "|";
                    if (dt.Columns[i].ColumnName.Length <= 11)
                    {
                        HeadWidth += (dt.Columns[i].ColumnName.Length * 16).ToString();
                    }
                    else
                    {
                        HeadWidth += (dt.Columns[i].ColumnName.Length * 8).ToString();
                    }
                    HeadWidth += "|";
                }
                // The value 7 equals the number of columns GetDatasource inserts at the front of
                // the select list.
                myLedger.HideColsCount = 7;
                myLedger.FixedCols = 10;
                myLedger.ShowOrder = true;
                myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("资料筛选", "009039046286");
                myLedger.HeaderText = Head;
                // Both strings end with a separator, and Substring drops the last one, so the
                // table must have at least one column.
                myLedger.FieldText = Head.Substring(0, Head.Length - 1);
                myLedger.ItemWidthText = HeadWidth.Substring(0, HeadWidth.Length - 1);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the surrounding quoted literal in
        /// the built SQL. Null passes through unchanged and concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 取得新数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDatasource()
        {
            // Fixed metadata id whose permission ranges decide which unit codes the user may see.
            Guid metaID = new Guid("ea99f40c-a3d0-4442-ac4c-4abf67d4e039");
            string[] perRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(metaID);
            string iSql = "";
            string iAdv = "";
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser sp;
            // Request["Type"] selects the schema session; its XML supplies the base SQL and an
            // Advance node holding the extra filter settings.
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession ss = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            System.Xml.XmlDocument xmlDoc = ss.SchemaContent;
            sp = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser(xmlDoc, true);
            iSql = sp.Sql;
            // Every occurrence of the view name is renamed to the ...0 variant, because all the
            // columns and filters below refer to that name.
            iSql = iSql.Replace("V_RECReport_Type", "V_RECReport_Type0");
            iAdv = sp.Advance.InnerText;

            // The keyword search is a case-sensitive substring test, so lowercase keywords are not
            // found.
            bool where = iSql.IndexOf("WHERE") != -1;
            bool order = iSql.IndexOf("ORDER") != -1;

            string selectstr = @"  V_RECReport_Type0.ApplicantID,V_RECReport_Type0.InterviewID,V_RECReport_Type0.Positionid,V_RECReport_Type0.IdentityTypeCode,V_RECReport_Type0.Applicantname,V_RECReport_Type0. PositionName,V_RECReport_Type0.Score,  ";

            // The insert position is IndexOf("SELECT") + 7, just past "SELECT" and one following
            // character. The inserted list ends with a comma, so the schema's own columns follow
            // it.
            string subSql = iSql.Insert(iSql.IndexOf("SELECT") + 7, selectstr);
            string strCondition = "";
            // The value "1" also matches status 13, and the other choices match only their own
            // value. For example, "3" gives Status = '3'.
            if (drdApplicantType.SelectedValue == "1")
            {
                strCondition = " and  (V_RECReport_Type0.Status = '" + int.Parse(drdApplicantType.SelectedItem.Value).ToString() + "' OR V_RECReport_Type0.Status = '13')";
            }
            else
            {
                strCondition = " and  V_RECReport_Type0.Status = '" + int.Parse(drdApplicantType.SelectedItem.Value).ToString() + "' ";
            }
            // Builds one OR group of unit-code prefix matches. For example, ranges "01" and "02"
            // give and (UnitCode like '01%' or UnitCode like '02%').
            for (int i = 0; i < perRanges.Length; i++)
            {
                if (i == 0)
                {
                    strCondition += " and (V_RECReport_Type0.UnitCode like '" + SqlText(perRanges[i]) + "%'  ";
                }
                else
                {
                    strCondition += " or V_RECReport_Type0.UnitCode like '" + SqlText(perRanges[i]) + "%'  ";
                }
            }
            if (perRanges.Length > 0)
            {
                strCondition += ") ";
            }
            else
            {
                // With no permission ranges, 1<>1 makes the query return no rows.
                strCondition += " and 1<>1 ";
            }
            //自定义筛选条件

            if (iAdv != "")
            {
                //advIsUse~OperateStateIDs~UnitIDs~PositionsType~PositionCode1~IsUseEmployeeFilter~Positionids
                string[] para = iAdv.Split('~');
                // Split must yield at least five parts, because indexes 3 and 4 are always read,
                // and seven parts when para[3] is "1". The unit filter applies only when para[0]
                // is "1" and para[2] lists codes.
                if (para[0] == "1" && para[2] != "")
                {
                    string[] ss1 = para[2].Split(',');

                    for (int i = 0; i < ss1.Length; i++)
                    {
                        if (i == 0)
                        {
                            strCondition += " and (V_RECReport_Type0.UnitCode like '" + SqlText(ss1[i]) + "%'  ";
                        }
                        else
                        {
                            strCondition += " or V_RECReport_Type0.UnitCode like '" + SqlText(ss1[i]) + "%' ";
                        }
                    }
                    strCondition += ") ";
                }
                if (para[3] == "0") //模糊查询
                {
                    // Matches the text in para[4] anywhere in PositionName or AllInfor.
                    strCondition += " and (V_RECReport_Type0.PositionName like '%" + SqlText(para[4]) + "%' or V_RECReport_Type0.AllInfor like '%" + SqlText(para[4]) + "%') ";
                }
                else if (para[3] == "1" && para[6] != "")
                {
                    // Matches exactly any of the position ids listed in para[6].
                    string[] ss1 = para[6].Split(',');

                    for (int i = 0; i < ss1.Length; i++)
                    {
                        if (i == 0)
                        {
                            strCondition += " and (V_RECReport_Type0.positionid='" + SqlText(ss1[i]) + "' ";
                        }
                        else
                        {
                            strCondition += " or V_RECReport_Type0.positionid ='" + SqlText(ss1[i]) + "' ";
                        }
                    }
                    strCondition += ") ";
                }
            }

            // Without WHERE in the base SQL, the conditions, which all start with "and", need a
            // leading WHERE. The always-true 1<>2 lets them be prepended unchanged. strCondition
            // is never empty here, because the status test is always added.
            if (!where)
            {
                if (strCondition.Length > 0)
                {
                    strCondition = " WHERE 1<>2 " + strCondition; //加入无用的过滤条件，这样后面的条件都成立

                }
            }

            // Without ORDER, the conditions and an ordering by unit and position code are appended
            // at the end. With ORDER, the conditions are inserted just before it, so the schema's
            // own ordering is kept.
            if (!order)
            {
                subSql = subSql.Insert(subSql.Length, strCondition);
                string strOrder = " ORDER by V_RECReport_Type0.UnitCode,V_RECReport_Type0.PositionCode";
                subSql = subSql.Insert(subSql.Length, strOrder);
            }
            else
            {
                subSql = subSql.Insert(subSql.IndexOf("ORDER"), strCondition);
            }


            DataTable dt;
            // Runs at read-committed isolation, and the column names of the returned table become
            // the grid headers.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(subSql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);
            return dt;
        }

        /// <summary>
        /// 初始化显示列表的函数
        /// </summary>
        private void InitLeger()
        {
            // Repeats the Page_Load grid setup from a fresh query, without setting FixedCols.
            // Every action handler calls it so the grid reflects the new statuses.
            DataTable dt = GetDatasource();
            myLedger.DataSource = dt;
            string Head = "";
            string HeadWidth = "";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                Head += dt.Columns[i].ColumnName;
                Head += "|";
                if (dt.Columns[i].ColumnName.Length <= 11)
                {
                    HeadWidth += (dt.Columns[i].ColumnName.Length * 16).ToString();
                }
                else
                {
                    HeadWidth += (dt.Columns[i].ColumnName.Length * 8).ToString();
                }
                HeadWidth += "|";

            }
            myLedger.HideColsCount = 7;
            myLedger.ShowOrder = true;
            myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("资料筛选", "009039046286");
            myLedger.HeaderText = Head;
            myLedger.FieldText = Head.Substring(0, Head.Length - 1);
            myLedger.ItemWidthText = HeadWidth.Substring(0, HeadWidth.Length - 1);
        }


        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbConfirm.Click += new System.EventHandler(this.lbConfirm_Click);
            this.lbMothball.Click += new System.EventHandler(this.lbMothball_Click);
            this.drdApplicantType.SelectedIndexChanged += new System.EventHandler(this.drdApplicantType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbconvert2hive.Click += new System.EventHandler(this.lbconvert2hive_Click);
            this.lbconvert2interview.Click += new System.EventHandler(this.lbconvert2interview_Click);
            this.lbaddposition.Click += new System.EventHandler(this.lbaddposition_Click);

        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            InitLeger();
        }

        private void lbaddposition_Click(object sender, System.EventArgs e)
        {

            // applicantids holds the single applicant whose positions are being edited, and it is
            // parsed as a Guid below.
            string fromApplicant = this.applicantids.Value;
            string applicatnIds = this.hdSelectIds.Value;

            try
            {
                if ((this.positionids.Value != null) && (this.positionids.Value != ""))
                {
                    string[] arraypositions = this.positionids.Value.Split(',');
                    string[] arrayactivitys = this.activityids.Value.Split(',');
                    string[] arraydates = this.applydates.Value.Split(',');
                    string[] arraydelflags = this.delflag.Value.Split(',');
                    for (int i = 0; i < arraypositions.Length; i++)
                    {
                        // A position not yet linked to the applicant gets a new interview when its
                        // flag is "1". A linked position is updated when its flag is "1" and
                        // deleted otherwise.
                        if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsHasPosition(fromApplicant, arraypositions[i]) == false)
                        {
                            if (arraydelflags[i] == "1")
                            {
                                int status = 0;
                                // Announced positions start at status 0, and all others start at
                                // Outer.
                                if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsAnuoucedPosition(arraypositions[i]) == true)
                                {
                                    status = 0;
                                }
                                else
                                {
                                    status = (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.Outer;
                                }

                                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView();
                                interview.ID = System.Guid.NewGuid();
                                interview.ApplicantID = new Guid(fromApplicant);
                                interview.PositionID = new Guid(arraypositions[i]);
                                // An empty entry or "no" means no activity, so ActivityID stays
                                // unset.
                                if (arrayactivitys[i] != null && arrayactivitys[i] != string.Empty && arrayactivitys[i] != "no")
                                {
                                    interview.ActivityID = new Guid(arrayactivitys[i]);
                                }
                                // An empty date falls back to the current time; DateTime.Parse
                                // throws on other text it cannot read.
                                if (arraydates[i] != "" && arraydates[i] != string.Empty)
                                {

                                    interview.ApplicantDate = DateTime.Parse(arraydates[i]);
                                }
                                else
                                {
                                    interview.ApplicantDate = DateTime.Now;
                                }
                                interview.Status = status;
                                interview.Save();
                            }
                        }
                        else
                        {
                            if (arraydelflags[i] == "1")
                            {
                                // Here the date is parsed with no empty-string fallback, so an
                                // empty entry throws into the catch below.
                                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.InterviewUpdate(new Guid(fromApplicant), new Guid(arraypositions[i]), arrayactivitys[i], DateTime.Parse(arraydates[i]));
                            }
                            else
                            {

                                if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsHasPosition(fromApplicant, arraypositions[i]) == true)
                                {
                                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.InterviewDelete(new Guid(fromApplicant), new Guid(arraypositions[i]));
                                }
                            }
                        }

                    }

                }
                // Each extra position that is not yet linked gets an Outer interview dated now;
                // positions already linked are left as they are.
                if ((this.otherpositions.Value != null) && (this.otherpositions.Value != ""))
                {
                    string[] arraypositions = this.otherpositions.Value.Split(',');
                    foreach (string position in arraypositions)
                    {
                        if (Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsHasPosition(fromApplicant, position) == false)
                        {
                            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView();
                            interview.ID = System.Guid.NewGuid();
                            interview.ApplicantID = new Guid(fromApplicant);
                            interview.PositionID = new Guid(position);
                            interview.ApplicantDate = DateTime.Now;
                            interview.Status = (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.Outer;
                            interview.Save();

                        }
                    }
                }
            }
            catch (Exception ec)
            {
                // An error stops the remaining positions, but those processed before it stay
                // saved, and the grid is still rebuilt afterwards.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009039044790"), ec.Message));
            }
            this.InitLeger();
        }

        private void lbconvert2interview_Click(object sender, EventArgs e)
        {
            string result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作完成！", "009039046246");
            // An empty selection splits into one empty string, and new Guid("") throws, so the
            // result then holds the exception text.
            string[] parameters = hdSelectIds.Value.Split(',');
            try
            {
                // Records saved before a failing id stay changed, and the message then shows the
                // exception text instead of the completion text.
                foreach (string id in parameters)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new Guid(id));
                    interview.Status = (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.Arranging;
                    interview.Save();
                }
            }
            catch (Exception ec)
            {
                result = ec.Message;
            }
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作完成！", "009039046246"), result));
            InitLeger();
        }

        private void lbconvert2hive_Click(object sender, EventArgs e)
        {
            string result = "";
            string[] parameters = hdSelectIds.Value.Split(',');
            try
            {
                foreach (string id in parameters)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new Guid(id));
                    // Same loop as lbconvert2interview_Click, but it sets status Outer, and result
                    // stays empty on success.
                    interview.Status = (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.Outer;
                    interview.Save();
                }
            }
            catch (Exception ec)
            {
                result = ec.Message;
            }
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作完成！", "009039046246"), result));
            InitLeger();
        }
       

       private void lbConfirm_Click(object sender, System.EventArgs e)
{
    string result = "";
    string[] parameters = hdSelectIds.Value.Split(',');
    try
    {
        foreach (string id in parameters)
        {
            // SendNotice returns one line per id, appended in order so the message lists each
            // outcome. An exception replaces all collected lines with its own text.
            result += SendNotice(id);
        }
    }
    catch (Exception ec)
    {
        result = ec.Message;
    }
    this.InitLeger();
    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交完成！", "009039045212"), result));
}

          

        private void lbMothball_Click(object sender, System.EventArgs e)
        {
            string[] parameters = hdSelectIds.Value.Split(',');
            try
            {
                foreach (string id in parameters)
                {
                    // Each id gets the status from hdStatus; int.Parse runs inside the loop, so a
                    // blank value fails on the first id.
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(id, int.Parse(this.hdStatus.Value));
                }
            }
            catch (Exception ec)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("设为后备人才失败！", "009039046247"), ec.Message));
            }
            this.InitLeger();
        }

        private string SendNotice(string id)
        {
            // Skips blank entries, such as the trailing one produced when the id list ends with a
            // comma.
            if (id == "")
            {
                return "";
            }
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new Guid(id));
            if (interview == null)
            {
                return "";

            }
            // The principal of the department of the interview's unit is the approver; an empty
            // principal ID means there is no one to notify.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee manager = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit)new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department(interview.UnitId)).Principal;
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User fromUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
            string strMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请审批 ", "009039045456") + interview.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 的应聘材料,应聘职位：", "009039046248") + interview.PositionName;
            if (manager.ID != System.Guid.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User toUser = manager.User;
                string strUrl = "../RCManage/DepartmentConfirm.aspx?viewid=" + interview.ID.ToString();
                // The task, which links to DepartmentConfirm.aspx for this interview, is sent only
                // when both users have non-empty IDs. The status still moves to DepartReview
                // whenever a principal exists.
                if (toUser.ID != System.Guid.Empty && fromUser.ID != System.Guid.Empty)
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(toUser.ID, fromUser.ID, strMessage, strMessage, strUrl, interview.ID);
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(interview.ID.ToString(), (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.DepartReview);
            }
            else
            {
                // Returns a failure line naming the unit, applicant and position, and leaves the
                // status unchanged.
                return "\n\r" + interview.UnitName + Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有负责人，提交 ", "009039046249") + interview.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 的应聘职位", "009039046250") + "'" + interview.PositionName + "'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("失败！", "009039046251");

            }
            return "\n\r" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交 ", "009039044628") + interview.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 的应聘职位", "009039046250") + "'" + interview.PositionName + "'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("给", "009039046252") + interview.UnitName + Kingdee.ERP.HRMS.Common.HRResource.GetResource("成功！", "009039046253");

        }

        private void drdApplicantType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reruns the query with the newly chosen status filter.
            InitLeger();
        }

        #region 内部方法

        protected string GetCompanyName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView view)
        {
            string result = "";
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(view.UnitId);
            // For a department, the name of its company is returned; any other unit category
            // returns its own name.
            if (unit.Category == Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department d = (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department)unit;
                result = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit)d.Company).Name;
            }
            else
            {
                result = unit.Name;
            }
            return result;
        }

        protected string GetComeFromName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView view)
        {
            return Kingdee.ERP.HRMS.BusinessFacade.RCSystem.CodeConvert.GetComeFrom(view);
        }

        protected string GetStr(int sta)
        {
            string strResult;
            // Status 0 maps to the external-applicant text, and any other value maps to the
            // internal-applicant text.
            if (sta == 0)
            {
                strResult = Kingdee.ERP.HRMS.Common.HRResource.GetResource("外部应聘", "009039046254");
            }
            else
            {
                strResult = Kingdee.ERP.HRMS.Common.HRResource.GetResource("内部应聘", "009039046255");
            }
            return strResult;
        }
        #endregion
    }
}
