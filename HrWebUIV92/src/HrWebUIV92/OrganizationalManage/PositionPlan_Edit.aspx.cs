/*
 * Loads a position into an edit form and saves its changed name, headcount, job, purpose and
 * validity dates. On the first request, Page_Load applies the plan-model "1" permission checks and
 * fills the fields. Changing the category posts back and rebuilds the job list. imgBtnSure_Click
 * repeats the permission checks, then validates the name, headcount and dates. It updates the
 * position and its description, and records headcount or start-date changes through
 * PositionRecorder. Results and errors reach the browser as script placed in lbscript.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for PositionPlan_Edit.
    /// </summary>
    public class PositionPlan_Edit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        /// <summary>
        /// Hold the validity start and end dates as short date strings. An empty end value together
        /// with PassByEndDate means the position has no end date.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.ListBox lbJobs;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        /// <summary>
        /// When checked, the position has no end date. On save this is stored as DateTime.MinValue,
        /// the same value that ticks the box on load.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox txtPurpose;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        /// <summary>
        /// 修改的职位ID
        /// </summary>
        protected Guid m_positionid;

        /// <summary>
        /// Script output for alerts, error dialogs and the success return. Page_Load empties it at
        /// its end unless a refusal returned early, so only script set later in the same request is
        /// sent.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lbscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionPlan_Edit));

            MyBanner1.text = HRResource.GetResource("修改职位", "009019030616");
            this.PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500");
            this.RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("职位名称不能为空！","009019029595");
            this.RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("请填写编制！","009019029596");
            this.RegularExpressionValidator1.ErrorMessage = HRResource.GetResource("编制必须为数字！","009019029597");
                

            m_positionid = new Guid(Request.QueryString["id"]);

            // Checks and field filling happen only on the first load. On postback the controls
            // keep their posted and view-state values, so the Click handler repeats the permission
            // checks itself.
            if(!IsPostBack)
            {
                
                string planmodel =BaseInfo.GetPlanManageModel();
                Position position = Position.GetPosition(m_positionid);
                
                //检查是否为自己所在的职位
                if(planmodel == "1")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user=WebUtils.CurrentUser;
                    // Refuses editing when the current user's employee holds this position. It
                    // also refuses when that employee is not the principal of the position's unit.
                    foreach(Position positem in user.Owner.Positions)
                    {
                        if(positem.ID ==this.m_positionid)//自己所在的职位
                        {
                            lbscript.Text = "alert('"+ HRResource.GetResource(" 您不能修改自己所在的职位！ ","009019030619")+ "');window.close();";
                            return;
                        }
                    }

                    //检查是否为组织单元负责人
                    if(!PrincipalPosition.IsPrincipal(user.Owner .ID ,position.OrgUnitID))
                    {
                            lbscript.Text="alert('" + HRResource.GetResource(" 您不是当前组织单元的负责人，不能修改该职位！ ","009019030620") + "');window.close();";
                            return;
                    }
                }

                txtPositionName.Text = position.Name;
                txtNumber.Text = position.Number.ToString();

                
                init_jobcategory();
                // init_jobs reads the category selected by init_jobcategory, so the two must run
                // in this order.
                init_jobs();

                txtNumber.Enabled = false;

                if(position.HigherUp !=null)
                    lbUpPosition.Text = position.HigherUp.Name;

                PositionDescription posdesc = position.Description;
                this.txtPurpose.Text = posdesc.Purpose;
                this.hdBeginDate.Value = posdesc.CreateTime.ToShortDateString();
                this.hdEndDate.Value = posdesc.EndTime.ToShortDateString();
                // A MinValue end time means no end date. The box is ticked and the hidden end date
                // is cleared rather than showing the MinValue date.
                if (posdesc.EndTime == DateTime.MinValue)
                {
                    PassByEndDate.Checked = true;
                    hdEndDate.Value= "";
                }
            }

            // Reached on every request except the early refusal returns above. A refusal's alert
            // therefore survives, while script from an earlier response, which the Literal keeps
            // in view state, is not sent again.
            lbscript.Text = "";
            
        }

        /// <summary>
        /// Fills ddljc with the job categories bound to the position's unit. Business groups and
        /// companies use their own categories, departments use their company's, and other unit
        /// types get none. A blank first item lets index 0 mean no category, and the position's
        /// current category is preselected.
        /// </summary>
        private void init_jobcategory()
        {
            //根据单位类型查找出其下绑定的职类
            JobCategoryCollection jcCol;
            Position m_pos=new Position(m_positionid);
            OrganizationalUnit m_orgunit = m_pos.OrganizationalUnit;
            // A position without a job uses Guid.Empty, which matches no category, so no category
            // item is marked selected.
            Guid m_jcid = m_pos.Job == null ? Guid.Empty : m_pos.Job.Category.ID;
            switch(m_orgunit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jcCol =((BusinessGroup)m_orgunit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Company:
                    jcCol =((Company)m_orgunit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    jcCol =((Department)m_orgunit).Company.JobCategorys;
                    break;
                default:
                    jcCol  =new JobCategoryCollection();
                    break;
            }

            ListItem lsttysj = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(lsttysj);
            foreach (JobCategory jc in jcCol)
            {
                lsttysj = new ListItem(jc.Name, jc.ID.ToString());

                if (m_jcid == jc.ID)
                {
                    lsttysj.Selected = true;
                }
                ddljc.Items.Add(lsttysj);
            }
        }

        /// <summary>
        /// Rebuilds lbJobs from the category selected in ddljc; when the blank item at index 0 is
        /// selected, the list stays empty. The position's current job is preselected if it belongs
        /// to that category.
        /// </summary>
        private void init_jobs()
        {
            lbJobs.Items.Clear();

            if (ddljc.SelectedIndex > 0)
            {
                Position m_pos = new Position(m_positionid);
                Guid m_jobid = m_pos.Job == null ? Guid.Empty : m_pos.Job.ID;

                Guid m_jcid = new Guid(ddljc.SelectedItem.Value);
                JobCategory jc = new JobCategory(m_jcid);
                JobCollection jobs = jc.Jobs;
                foreach (Job job in jobs)
                {
                    ListItem lithv = new ListItem(job.Name, job.ID.ToString());
                    if (job.ID == m_jobid)
                    {
                        lithv.Selected = true;
                    }
                    lbJobs.Items.Add(lithv);
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");            
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        /// <summary>
        /// Rebuilding the list drops any job the user picked before the category changed. Only the
        /// position's current job is reselected, and only if it is in the new category.
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            init_jobs();
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string desc = txtPurpose.Text;
            string posname = txtPositionName.Text;
            Position position = new Position(m_positionid);

            // Repeats the first-load permission checks, because Page_Load skips them on postback.
            if (BaseInfo.GetPlanManageModel() == "1")
            {
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = WebUtils.CurrentUser;
                foreach (Position positem in user.Owner.Positions)
                {
                    if (positem.ID == this.m_positionid)//自己所在的职位
                    {
                        lbscript.Text = "alert('" + HRResource.GetResource(" 您不能修改自己所在的职位！ ", "009019030619") + "');window.close();";
                        return;
                    }
                }

                //检查是否为组织单元负责人
                if (!PrincipalPosition.IsPrincipal(user.Owner.ID, position.OrgUnitID))
                {
                    lbscript.Text = "alert('" + HRResource.GetResource(" 您不是当前组织单元的负责人，不能修改该职位！ ", "009019030620") + "');window.close();";
                    return;
                }
            }

            // Uniqueness is checked only when the name changed; otherwise the position's own entry
            // would match itself. The comparison is exact and case-sensitive, and only positions
            // in the same unit are searched.
            if (posname != position.Name)
            {
                OrganizationalUnit orgunit = position.OrganizationalUnit;
                foreach (Position pos in orgunit.Positions)
                {
                    if (pos.Name == posname)
                    {
                        string errorinfo = Server.UrlEncode(HRResource.GetResource("该职位已经存在！", "009019030093"));
                        string errordesc = Server.UrlEncode(HRResource.GetResource("该职位已存在，不能修改！", "009019030094"));
                        string inhref = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc + "\"";
                        // The error is shown through the page's MsgWindow script function with a
                        // DialogBox.aspx URL that wraps the error page. The title and detail
                        // travel in ErrMsg joined by a tilde.
                        lbscript.Text = "MsgWindow(" + inhref + ",'操作出错');";
                        return;
                    }
                }
            }

            int newNumber = int.Parse(txtNumber.Text);
            // A negative headcount only shows an alert and saves nothing.
            if (newNumber < 0)
            {
                lbscript.Text = "alert('" + HRResource.GetResource(" 职位编制必须大于等于0","009019030095")+ "');";
            }
            else
            {
                //得到该职位的创建时间
                int oldnum = position.Number;
                // Captured before the update, so the recorder step below can compare the new start
                // date and headcount with the old ones.
                DateTime datetime = position.Description.CreateTime;
                // A lower headcount is checked against current staff. A principal position counts
                // all owners, and other positions count only InNumberOwners. For example, going
                // from 5 to 2 with 3 counted staff is refused, while going to 3 is allowed.
                if (newNumber < position.Number)
                {
                    if (position.IsOrgUnitPrincipal)
                    {
                        if (newNumber <position.Owners.Count )
                        {
                            string errorinfo = Server.UrlEncode(HRResource.GetResource("修改职位出错！", "009019030096"));
                            string errordesc = Server.UrlEncode(HRResource.GetResource("编制人数少于现有人数！", "009019030622"));
                            string inhref = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc + "\"";
                            lbscript.Text = "MsgWindow(" + inhref + ",'"+ HRResource.GetResource("操作出错 ", "009019030621")+ "');";
                            return;
                        }
                    }
                    else
                    {
                        if (newNumber < position.InNumberOwners.Count)
                        {
                            string errorinfo = Server.UrlEncode(HRResource.GetResource("修改职位出错！", "009019030096"));
                            string errordesc = Server.UrlEncode(HRResource.GetResource("编制人数少于现有人数！", "009019030622"));
                            string inhref = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc + "\"";
                            lbscript.Text = "MsgWindow(" + inhref + ",'"+ HRResource.GetResource("操作出错 ", "009019030621")+ "');";
                            return;
                        }
                    }
                }
                Guid jobid;
                // With no job selected, Guid.Empty is saved as the job.
                if (lbJobs.SelectedIndex < 0) jobid = Guid.Empty;
                else jobid = new Guid(lbJobs.SelectedItem.Value);

                try
                {
                    // A parse failure here or further down lands in the catch, which shows the
                    // exception's message.
                    DateTime dtmBeginDate = DateTime.Parse(hdBeginDate.Value);          //有效期开始时间

                    // The start date may not be later than 31 December of the year from
                    // BaseInfo.GetCurrentYear. A set end date may not be earlier than 1 January of
                    // that year. For year Y, a start on 1 January of Y+1 is refused, and an end
                    // date inside Y is accepted if it is after the start.
                    int currentyear = BaseInfo.GetCurrentYear();
                    DateTime  dtminfo = DateTime.Parse(currentyear.ToString() + "-1-1");		//当前年份的第一天
                    DateTime  dtmaxfo = DateTime.Parse(currentyear.ToString() + "-12-31");	//当前年份的最后一天
                    int dtcompare = DateTime.Compare(dtmBeginDate, dtmaxfo);
                    if(dtcompare > 0 )
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间不能大于", "009019030604")+ dtmaxfo.ToShortDateString() + "!");
                        return;
                    }


                    DateTime dtmEndDate; //记录有效期截止时间
                    // When an end date is required, an empty value gets the start-before-end
                    // message. A start equal to the end is refused too, because the check uses >=
                    // 0.
                    if (!PassByEndDate.Checked)
                    {
                        if (hdEndDate.Value == "" || hdEndDate.Value == null)
                        {
                            ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！", "009019029505"));
                            return;
                        }
                        dtmEndDate = DateTime.Parse(hdEndDate.Value);
                        int fg = DateTime.Compare(dtmBeginDate, dtmEndDate);
                        if(fg >= 0 )
                        {
                            ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！", "009019029505"));
                            return;
                        }
                        int enddatecompare = DateTime.Compare(dtmEndDate, dtminfo);
                        if (enddatecompare < 0)
                        {
                            ShowMessage(HRResource.GetResource("职位有效期的截止时间不能小于", "009019030623")+ dtminfo.ToShortDateString() + "!");
                            return;
                        }
                    }
                    else
                    {
                        dtmEndDate = DateTime.MinValue;
                    }
                    
                    // A freshly loaded instance is updated. Its self code and type ID are passed
                    // back unchanged, as are the description's responsibility and description
                    // text.
                    Position pos = Position.GetPosition(this.m_positionid);

                    pos.Update(posname,newNumber,jobid,pos.PositionSelfCode,pos.PositionTypeID);
                    PositionDescription pd = pos.Description;
                    pd.Update(desc, pd.Responsibility, pd.Description, dtmBeginDate,dtmEndDate);

                    #region 角色权限-职位说明和权限
                    PositionRecorder pr = new PositionRecorder();
                    pr.OperatorID = WebUtils.CurrentUser.ID;
                    // If the start date changed, the headcount change is recorded against the
                    // original create time. Otherwise a change is recorded with DateTime.MinValue
                    // only when the headcount differs. Nothing is recorded when neither changed.
                    if (dtmBeginDate.Date != datetime.Date)
                    {
                        pr.ChangePositionNum(Position.GetPosition(m_positionid), datetime);
                        pr.Record();
                    }
                    else
                    {
                        if (newNumber != oldnum)
                        {
                            pr.ChangePositionNum(Position.GetPosition(m_positionid), DateTime.MinValue);
                            pr.Record();
                        }
                    }
                    #endregion

                    // Sets the page script variable m_dictReturn to "Success" and closes the
                    // window.
                    lbscript.Text = "m_dictReturn = \"Success\"; window.close();";
                }


                catch (Exception ex)
                {
                    // Every exception is reported under the position-already-exists title, with
                    // the exception's own message as the detail.
                    string errorinfo = Server.UrlEncode(HRResource.GetResource("该职位已经存在！", "009019030093"));
                    string errordesc = Server.UrlEncode(ex.Message);
                    string inhref = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc + "\"";
                    lbscript.Text = "MsgWindow(" + inhref + ",'"+ HRResource.GetResource("操作出错 ", "009019030621")+ "');";
                }
            }
        }

        /// <summary>
        /// Replaces any script already in lbscript with an alert call that puts the message in
        /// double quotes.
        /// </summary>
        private void ShowMessage(string message)
        {
            lbscript.Text = string.Format("alert(\"{0}\")", message);
        }


}
}
