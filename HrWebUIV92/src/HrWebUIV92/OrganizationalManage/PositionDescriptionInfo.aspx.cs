/*
 * Displays and edits a position's description: position and unit names, purpose, description text
 * and a validity period with an optional end date. Every request needs a PositionID query value,
 * which is kept in ViewState through m_PositionID. The first request loads Position and its
 * Description into the controls; any failure while loading emits script that opens an error dialog
 * and steps back in history. lbSave_Click checks the dates and writes through Description.Update,
 * using DateTime.MinValue to mean no end date, the same marker Page_Load tests when reading.
 * Feedback reaches the browser as JavaScript written into ltscript, which Page_Load empties at the
 * start of each request.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionDescriptionInfo 的摘要说明。
    /// </summary>
    public class PositionDescriptionInfo : KDBasePage
    {
        protected TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtOrgUnitName;
        protected CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox txtPurpose;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        //新增到一个职位描述时的日期
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected LinkButton lbSave;
        //截至日期
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;

        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden fdata;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobValidateDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobDuty;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobOtherSkills;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobRemark;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobSkills;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobPurpose;
        protected System.Web.UI.HtmlControls.HtmlInputHidden AbleEdit;

        /// <summary>
        /// Kept in ViewState so the ID survives postbacks; reading it before it is set unboxes null
        /// and throws.
        /// </summary>
        protected System.Guid m_PositionID
        {
            set { this.ViewState["PositionID"] = value; }
            get { return (System.Guid)this.ViewState["PositionID"]; }
        }


        /// <summary>
        /// 页面装入。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionDescriptionInfo));
            this.PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500");
            // Emptied each request so only script set during this request is emitted.
            this.ltscript.Text = "";
            if (Request.QueryString["PositionID"] != null
               && Request.QueryString["PositionID"] != string.Empty)
            {
                // Parsed on every request, postbacks included; a value that is not a GUID makes
                // the constructor throw.
                m_PositionID = new Guid(Request.QueryString["PositionID"]);
            }
            else
            {
                throw new ArgumentNullException(HRResource.GetResource("PositionID 参数不应该为空！", "009019030472"));
            }
            // An AbleEdit query value takes priority. Otherwise the session flag, when it reads
            // false in any letter case, turns editing on. In all other cases the hidden field is
            // left as it is.
            if (Request.QueryString["AbleEdit"] != null && Request.QueryString["AbleEdit"] != string.Empty)
            {
                AbleEdit.Value = Request.QueryString["AbleEdit"];
            }
            else if (Session["IsFromRenShiGuanLiPosition"] != null && Session["IsFromRenShiGuanLiPosition"].ToString() != "" && Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() == "false")
            {
                AbleEdit.Value = "true";
            }
            if (!Page.IsPostBack)
            {
                Position position = new Position(m_PositionID);
                PositionDescription description;
                try
                {
                    // All reads sit inside the try so a failure loading the position, its unit or
                    // its description goes to the error script instead of leaving a half-filled
                    // form.
                    description = position.Description;
                    txtPositionName.Text = position.Name;
                    txtOrgUnitName.Text = position.OrganizationalUnit.Name;
                    txtPurpose.Text = description.Purpose;
                    txtDesc.Text = description.Description;
                    //没有结束时间，则默认无截止日期
                    DateTime dt = description.CreateTime;
                    this.hdBeginDate.Value = dt.ToShortDateString();
                    this.hdEndDate.Value = description.EndTime.ToShortDateString();
                    // EndTime equal to DateTime.MinValue is the stored marker for no end date, the
                    // value lbSave_Click writes. The formatted value written just above is then
                    // replaced by an empty field and the checkbox is ticked.
                    if (description.EndTime == DateTime.MinValue)
                    {
                        PassByEndDate.Checked = true;
                        this.hdEndDate.Value = "";
                    }
                }
                catch (Exception ex)
                {
                    string errMsg = this.Server.UrlEncode(HRResource.GetResource("打开职位说明书失败！","009019030478"));
                    string errMsg2 = this.Server.UrlEncode(ex.Message);
                    
                   
                    // Both texts are URL-encoded and joined with a tilde into the ErrMsg parameter
                    // of the error page, which is itself passed as DialogURL to DialogBox.aspx.
                    string urlMsg = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errMsg2;
                    // After opening the message window the script goes back one page in browser
                    // history.
                    this.ltscript.Text = @"MsgWindow(""" + urlMsg + "\",'" + this.Resources["1020046"] + @"');window.history.back();";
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            string purpose = txtPurpose.Text;
            // Update always receives an empty address.
            string address = string.Empty;
            string description = txtDesc.Text;
            // Parsed with the current culture from the hidden field seeded from CreateTime on
            // first load; an empty or unreadable value throws.
            DateTime beginDate = DateTime.Parse(this.hdBeginDate.Value);
            DateTime endDate;
            if (!this.PassByEndDate.Checked)
            {
                if (this.hdEndDate.Value == "" || this.hdEndDate.Value == null)
                {
                    this.ShowMessage(HRResource.GetResource("请填写截止日期！", "009019030479"));  //请填写截止日期
                    return;
                }
                endDate = DateTime.Parse(this.hdEndDate.Value);
                //比较任职的开始时间与截止时间，开始时间应该小于截止时间! 
                int compareresult = DateTime.Compare(beginDate, endDate);  //开始时间小于截至时间返回负值
                // Compare returns zero for equal values, so an end date equal to the begin date is
                // rejected as well as an earlier one. Each rejection returns before anything is
                // saved.
                if (compareresult >= 0)
                {
                    this.ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！","009019029505"));  //职位有效期的开始时间必须小于截止时间！
                    return;
                }
                //修改数据库

                Position position = new Position(m_PositionID);
                position.Description.Update(purpose, address, description, beginDate, endDate);

            }
            else//表明没有截止日期
            {
                // DateTime.MinValue is the no-end-date marker that Page_Load checks when reading
                // the description back.
                endDate = DateTime.MinValue;
                //修改数据库
                this.ltscript.Text = string.Empty;
                Position position = new Position(m_PositionID);
                position.Description.Update(purpose, address, description, beginDate, endDate);
                // 加载到页面中
                PassByEndDate.Checked = true;
                this.hdEndDate.Value = "";

            }
        }

        private void ShowMessage(string message)
        {
            // Each call overwrites ltscript, so only the last message of a request reaches the
            // browser.
            this.ltscript.Text = string.Format(@"alert(""{0}"")", message);
        }
        private string GetDutyListString(Position position)
        {
            // Builds one numbered line per duty, joined by CRLF: duties A and B give "1, A" then
            // "2, B" on the next line. No duties give an empty string.
            string retreStr = "";
            PositionDescDutyCollection duties = position.Description.Duties;
            int i = 0;
            foreach (PositionDescDuty duty in duties)
            {
                i++;
                if (retreStr != "")
                {
                    retreStr += "\r\n";
                }

                retreStr += i.ToString() + ", " + duty.Description;
            }

            return retreStr;
        }
        //其它任职要求
        private string GetExtraReqListString(Position position)
        {
            // One line per extra requirement, as title, localized separator, then description;
            // lines are joined by CRLF and not numbered. An empty collection yields an empty
            // string.
            string retreStr = "";

            PositionDescExtraReqCollection extraReqs = position.Description.ExtraReqs;

            foreach (PositionDescExtraReq extraReq in extraReqs)
            {
                if (retreStr != "")
                {
                    retreStr += "\r\n";
                }

                retreStr += extraReq.Title;
                retreStr += HRResource.GetResource("：", "009019028037");
                retreStr += extraReq.Description;
            }

            return retreStr;
        }

        private string GetRequireSkills(Position position)
        {
            // Records are joined by "@@" and fields by "|" in the order Name, Importance, Level,
            // so two skills give Name|Importance|Level@@Name|Importance|Level. No skills give an
            // empty string.
            string requireskills = "";
            SkillCollection skills = position.Description.Skills;

            foreach (Skill skill in skills)
            {
                if (requireskills != "")
                {
                    requireskills += "@@";
                }

                requireskills += skill.Name;
                requireskills += "|";
                requireskills += skill.Importance;
                requireskills += "|";
                requireskills += skill.Level;
            }

            return requireskills;
        }


        private string GetCompetency(Position position)
        {
            // Each competency row becomes
            // Content|LevelName|LevelDescription|LevelComment|ImportName, with rows joined by "@@"
            // in table order. The first record always contains its pipe separators, so the
            // emptiness check puts the separator before every later record only.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.PositionCompetency.List(position.ID);
            string comp = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (comp != string.Empty)
                {
                    comp += "@@";
                }
                comp += dt.Rows[i]["Content"].ToString();
                comp += "|";
                comp += dt.Rows[i]["LevelName"].ToString();
                comp += "|";
                comp += dt.Rows[i]["LevelDescription"].ToString();
                comp += "|";
                comp += dt.Rows[i]["LevelComment"].ToString();
                comp += "|";
                comp += dt.Rows[i]["ImportName"].ToString();            
            }
            return comp;
        }

    }
}
