/*
 * Lets a user edit an existing position, identified by the "id" query string. On first display it
 * loads the position and fills the page's fields: name, headcount, self code, position type,
 * superior, job category, job and validity dates. Hidden fields and ViewState carry the loaded
 * values across postbacks. Changing the category dropdown rebuilds the job list. The OK button
 * checks the input, updates the position and its description, and writes headcount history and
 * change logs. If the name or type changed, it reruns automatic matching for the position's
 * employees. Every message, and the final close of the window, reaches the browser as script
 * placed in lbscript.
 */
using System;
using System.ComponentModel;
using System.Data;

using Microsoft.Web.UI.WebControls;

using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Principal;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// “修改职位”页。
    /// </summary>
    public class ModifyPosition : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Only this button's caption is set in this class; no click handler is attached here.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;

        #region "属性"

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        /// <summary>
        /// Lists the jobs of the category chosen in ddljc. On save, the selected item's value is
        /// the job id, and no selection means Guid.Empty.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbJobs;
        /// <summary>
        /// Despite its name this is a TextBox. It shows the superior's name, while the superior's
        /// id travels in hdUpPositionId.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.WebControls.TextBox txtPositionType;
        /// <summary>
        /// Holds the position type id, while txtPositionType shows the type's name. The save
        /// compares this id with the stored type to decide whether to log a change and rematch
        /// employees.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionType;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// Its text is emitted to the page as script. It is cleared on every load, so a message
        /// appears only in the response that set it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lbscript;

        /// <summary>
        /// Job category dropdown. Item 0 is always a blank entry, and init_jobs reads index 0 as
        /// "no category".
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.HtmlControls.HtmlInputHidden positionid;
        protected System.Web.UI.WebControls.TextBox txtPositionSelfCode;
        /// <summary>
        /// Keeps the self code as it was when the page first loaded.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldPositionCode;

        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        /// <summary>
        /// Parsed from the query string on every request rather than kept in ViewState.
        /// </summary>
        protected Guid m_positionid;
        /// <summary>
        /// Decides what happens after a successful save: "ViewPosition" closes the window,
        /// "PositionFrameset" redirects to the frameset, and any other value leaves the page as it
        /// is.
        /// </summary>
        protected string m_strSource;
        #endregion


        /// <summary>
        /// 当前职位是否为单位主管职位
        /// </summary>
        protected bool m_IsRootPosition
        {
            // ViewState keeps the flag across postbacks, so a missing entry is read as false.
            get
            {
                if (this.ViewState["m_IsRootPosition"] == null)
                {
                    return false;
                }
                return (bool)this.ViewState["m_IsRootPosition"];
            }
            set
            {
                this.ViewState["m_IsRootPosition"] = value;
            }
        }

        /// <summary>
        /// Both hold short date strings and are parsed back with DateTime.Parse on save. An empty
        /// end date together with PassByEndDate means the position has no end date.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// Empty when the position has no superior.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionName;
        /// <summary>
        /// When checked, the save stores DateTime.MinValue as the end time, the same value that
        /// Page_Load reads as "no end date".
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        /// <summary>
        /// Headcount as shown on first load. The save uses it as the previous headcount in the
        /// history record.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldNumber;

        public ModifyPosition()
        {
            // Page_Init calls InitializeComponent, which attaches Page_Load, so Load is wired only
            // through this Init registration.
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// 加载。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ModifyPosition));
            MyBanner1.text = HRResource.GetResource("修改职位", "009019029368");
            PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500");

            // new Guid throws if "id" is missing or malformed. This runs outside any try, so the
            // page shows no dialog for it.
            m_positionid = new Guid(Request.QueryString["id"]);

            m_strSource = Request.QueryString["strSource"];

            positionid.Value = Request.QueryString["id"];
            lbscript.Text = "";
            // Fields are filled only on the first request. On postbacks the controls keep the
            // posted values, so the user's edits are not overwritten.
            if (!this.IsPostBack)
            {
                Position pos = new Position(m_positionid);
                // A position without a superior is never treated as a principal, and its superior
                // fields stay empty. That empty id later selects the Update overload that takes no
                // superior.
                if (pos.HigherUp == null)
                {
                    m_IsRootPosition = false;
                }
                else
                {
                    m_IsRootPosition = pos.IsOrgUnitPrincipal;
                    Position upPosition = pos.HigherUp;
                    string upPosName = upPosition.Name;
                    lbUpPosition.Text = upPosName;
                    hdUpPositionName.Value = upPosName;
                    hdUpPositionId.Value = upPosition.ID.ToString();
                }
                txtPositionName.Text = pos.Name;
                txtNumber.Text = pos.Number.ToString();
                hdOldNumber.Value = txtNumber.Text.Trim();
                txtPositionSelfCode.Text = pos.PositionSelfCode;
                hdOldPositionCode.Value = pos.PositionSelfCode;
                hdPositionType.Value = pos.PositionTypeID;
                txtPositionType.Text = pos.PositionTypeName;
                // Categories must be filled first, because init_jobs reads ddljc.SelectedIndex to
                // decide which jobs to list.
                init_jobcategory();
                init_jobs();

                try
                {
                    // Only the description read is guarded. If it fails, the page shows an error
                    // dialog and then goes back in history.
                    PositionDescription posDescrip = pos.Description;
                    this.hdBeginDate.Value = posDescrip.CreateTime.ToShortDateString();
                    this.hdEndDate.Value = posDescrip.EndTime.ToShortDateString();
                    // An end time of DateTime.MinValue means "no end date". The box is ticked and
                    // the end field cleared, so the minimum date is never shown.
                    if (posDescrip.EndTime == DateTime.MinValue)
                    {
                        this.PassByEndDate.Checked = true;
                        this.hdEndDate.Value = "";
                    }
                }
                catch (Exception theException)
                {
                    string exceptionTitle = Server.UrlEncode(HRResource.GetResource("打开职位修改页面失败！", "009019030090"));
                    string exceptionMessage = Server.UrlEncode(theException.Message);
                    // The error page opens through DialogBox.aspx, with the URL-encoded title and
                    // message joined by "~".
                    string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + exceptionTitle + "~" + exceptionMessage;
                    lbscript.Text = "MsgWindow(\"" + url + "\",'" + Resources["1020042"] + "');window.history.back();";
                }
            }
        }

        /// <summary>
        /// 初始化工种类型下拉框
        /// </summary>
        private void init_jobcategory()
        {
            // A fresh Position is loaded from the id instead of reusing the one from Page_Load.
            Position pos = new Position(m_positionid);
            OrganizationalUnit orgUnit = pos.OrganizationalUnit;
            Guid jcID;
            // A position without a job leaves only the blank item able to match, so nothing is
            // preselected.
            if (pos.Job == null)
            {
                jcID = Guid.Empty;
            }
            else
            {
                jcID = pos.Job.Category.ID;
            }

            JobCategoryCollection jcs;
            // Categories come from the business group or company directly; a department uses its
            // company's categories. Any other unit category gives an empty collection, so only the
            // blank item appears.
            switch (orgUnit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jcs = (orgUnit as BusinessGroup).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Company:
                    jcs = (orgUnit as Company).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    // 对于部门以下的职位，获取职务首先要获取部门所属的公司，再获取该公司下的职务
                    jcs = (orgUnit as Department).Company.JobCategorys;
                    break;
                default:
                    jcs = new JobCategoryCollection();
                    break;
            }

            ListItem item = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(item);
            foreach (JobCategory jc in jcs)
            {
                item = new ListItem(jc.Name, jc.ID.ToString());
                // Only the current job's category is selected. If none matches, the DropDownList
                // falls back to index 0, the blank entry.
                if (jcID == jc.ID)
                {
                    item.Selected = true;
                }

                ddljc.Items.Add(item);
            }
        }

        /// <summary>
        /// 初始化工种
        /// </summary>
        private void init_jobs()
        {
            // Clearing first means a category change replaces the list instead of appending to it.
            lbJobs.Items.Clear();
            // Index 0 is the blank item, so with no category the list stays empty and the save
            // uses Guid.Empty as the job.
            if (ddljc.SelectedIndex > 0)
            {
                Position pos = new Position(m_positionid);
                Guid job_Id;
                Job poss = pos.Job;
                if (poss == null)
                {
                    job_Id = Guid.Empty;
                }
                else
                {
                    job_Id = poss.ID;
                }

                Guid jc_Id = new Guid(ddljc.SelectedItem.Value);
                JobCategory jc = new JobCategory(jc_Id);
                JobCollection jobs = jc.Jobs;
                ListItem item;
                foreach (Job job in jobs)
                {
                    item = new ListItem(job.Name, job.ID.ToString());
                    // The current job is preselected only if it belongs to the chosen category, so
                    // after switching category nothing is selected.
                    if (job.ID == job_Id)
                    {
                        item.Selected = true;
                    }

                    this.lbJobs.Items.Add(item);
                }
            }
        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // 使用 Page System，需要从对象中加载资源字符串。
            //
            this.PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.ModifyPosition"));
            
            // 该调用是 Web 窗体设计器所必需的。
            InitializeComponent();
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

            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion
        /// <summary>
        /// 更改工种类型下拉框的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the job list for the new category, which drops any earlier job selection.
            init_jobs();
        }
        /// <summary>
        /// “确定”按钮单击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string name=this.txtPositionName.Text.Trim();
            Position pos = new Position ( this.m_positionid  );
            // The check that the superior is not a subordinate applies only to principal
            // positions.
            if (this.m_IsRootPosition)
            {
                // This runs before the try block further down, so this exception is not turned
                // into a dialog script.
                if (this.hdUpPositionId.Value == null || this.hdUpPositionId.Value == string.Empty)
                {
                    throw new Exception(HRResource.GetResource("上级职位id为空值！", "009019030091"));
                }
                Guid upID = new Guid(this.hdUpPositionId.Value);
                Position upPos = new Position(upID);
                // A superior whose code contains the current code is rejected. For example,
                // current code "0102" and superior "010203" give IndexOf 2, which is ≥ 0, so the
                // save stops.
                if (upPos.Code.IndexOf(pos.Code) >= 0)
                {
                    string exceptionTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不可以把下级职位指定为当前职位的直接上级！", "009019030092"));
                    string exceptionMessage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不可以把下级职位指定为当前职位的直接上级！", "009019030092"));
                    string url = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + exceptionTitle + "~" + exceptionMessage + "\"";
                    this.lbscript.Text = "MsgWindow(" + url + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错 ", "009020035812") + "');";
                    return;
                }
            }
            // Uniqueness is checked only when the name changed. The new name is compared exactly
            // against every position in the same organizational unit.
            if (name != pos.Name)
            {
                OrganizationalUnit orgUnit = pos.OrganizationalUnit;
                foreach (Position p in orgUnit.Positions)
                {
                    if (p.Name == name)
                    {
                        string exceptionTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职位已经存在！", "009019030093"));
                        string exceptionMessage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职位已存在，不能修改！", "009019030094"));
                        string url = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + exceptionTitle + "~" + exceptionMessage + "\"";
                        this.lbscript.Text = "MsgWindow(" + url + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错 ", "009020035812") + "');";
                        return;
                    }
                }
            }
            // int.Parse throws on non-numeric text, and because this is outside the try, that
            // error is not reported through lbscript.
            int number = int.Parse(this.txtNumber.Text.Trim());
            if(number<0)
            {
                this.lbscript.Text = "alert('" + HRResource.GetResource(" 职位编制必须大于等于0" ,"009019030095")+ "');";
                return;
            }
            // The old headcount and creation time are captured before the update so the logging
            // below can compare against them.
            int oldnum = pos.Number;
            //使用原日期
            DateTime createtime = pos.Description.CreateTime;
            Guid jobid ;
            if ( this.lbJobs.SelectedIndex < 0  )
            {
                jobid = Guid.Empty  ;
            }
            else
            {
                jobid = new Guid(this.lbJobs.SelectedItem.Value);
            }
            try
            {
                // Read before Position.Update, so the old name and type id reflect the stored
                // values.
                Position oldPos = Position.GetPosition(this.m_positionid);//记录原职位信息
                string orgOldPosName = oldPos.Name;
                string oldPositionTypeID = oldPos.PositionTypeID;


                #region 职位有效期判断
                // A plan status of "1" turns on the checks that tie dates to the current year.
                string planStatus = BaseInfo.GetPlanEnableStatus();
                int CurrentYear = BaseInfo.GetCurrentYear();
                // A year of zero or less falls back to the server's calendar year.
                if (CurrentYear <= 0)
                    CurrentYear = System.DateTime.Now.Year;

                // Appending "-1-1" and "-12-31" to the year gives midnight of its first and last
                // day. Both bounds are inclusive in the comparisons.
                DateTime yearBegin = DateTime.Parse(CurrentYear.ToString() + "-1-1");
                DateTime yearEnd = DateTime.Parse(CurrentYear.ToString() + "-12-31");
                if (hdBeginDate.Value == null || hdBeginDate.Value == "")
                {
                    lbscript.Text = "alert('" + HRResource.GetResource(" 有效期开始日期不能为空！ ", "009019030099") + "');";
                    return;
                }

                DateTime beginTime = DateTime.Parse(hdBeginDate.Value);
                // With the plan on, the begin date must lie within the current year, both ends
                // included.
                if (planStatus == "1")
                {
                    DateTime bt = beginTime;
                    int i = System.DateTime.Compare(bt, yearBegin);
                    int j = System.DateTime.Compare(bt, yearEnd);

                    if (i < 0 || j > 0)
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须在", "009019029559") + yearBegin.ToShortDateString() + " -- " + yearEnd.ToShortDateString() + HRResource.GetResource("之间！", "009019029560"));
                        return;
                    }
                }

                DateTime endTime;
                // Unless "no end date" is ticked, an end date is required. The missing-date case
                // reuses the begin-before-end message.
                if (PassByEndDate.Checked == false)
                {
                    if (hdEndDate.Value == "" || hdEndDate.Value == null)
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！", "009019029505"));
                        return;
                    }
                    endTime = DateTime.Parse(hdEndDate.Value);
                    // With the plan on, the end date may not fall before the start of the year; no
                    // upper bound is applied.
                    if (planStatus == "1")
                    {
                        DateTime et = endTime;
                        int l = System.DateTime.Compare(et, yearBegin);
                        if (l < 0)
                        {
                            ShowMessage(HRResource.GetResource("职位有效期的截止时间不能小于", "009019030100") + yearBegin.ToShortDateString() + "!");
                            return;
                        }
                    }
                    // The begin date must be strictly earlier than the end date; equal dates are
                    // rejected.
                    int m = System.DateTime.Compare(beginTime, endTime);
                    if (m < 0)
                    {
                    }
                    else
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！", "009019029505"));
                        return;
                    }
                }
                else
                {
                    // MinValue is stored as "no end date", matching the check in Page_Load.
                    endTime = DateTime.MinValue;
                }
                #endregion

                //有效期通过检查后才保存职位
                if (pos.HigherUp == null)
                    Position.Update(this.m_positionid, name, number, jobid, this.txtPositionSelfCode.Text.Trim(),this.hdPositionType.Value);
                else
                    Position.Update(this.m_positionid, name, number, jobid, new Guid(this.hdUpPositionId.Value), this.txtPositionSelfCode.Text.Trim(), this.hdPositionType.Value);

                //职位描述
                PositionDescription desc = oldPos.Description;
                // Purpose, responsibility and description text are written back unchanged; only
                // the validity dates change.
                desc.Update(desc.Purpose, desc.Responsibility, desc.Description, beginTime, endTime);

                PositionSettingHistory positionsHistory = new PositionSettingHistory();
                //职位编制历史记录表
                int AddSum = number;
                // The history entry gets the headcount loaded on first display and the new
                // headcount, both dated today. If the hidden field is empty, both values are the
                // new number. For example, loaded 5 and saved 7 records 5 and 7.
                if (this.hdOldNumber.Value != string.Empty)
                {
                    AddSum = System.Int32.Parse(this.hdOldNumber.Value);
                }
                positionsHistory.SetPosSetttingHistory(this.m_positionid, AddSum, number, DateTime.Now.Date );


                // One recorder is reused, and Record is called after each change is staged.
                PositionRecorder posRec = new PositionRecorder();
                posRec.OperatorID = WebUtils.CurrentUser.ID;
                bool IsPositionPropertyChanged = false;//记录职位属性是否改变

                // 职位启用日期于上次设定不同时：
                // 1. 修改上次设定的启用日期
                // 2. 记录日志
                if (beginTime.Date != createtime.Date)
                {
                    posRec.ChangePositionNum(Position.GetPosition(this.m_positionid), createtime);
                    posRec.Record();
                }
                else
                {
                    if (number != oldnum)
                    {
                        // 职位修改时间相同但编制数不同时
                        posRec.ChangePositionNum(Position.GetPosition(this.m_positionid), DateTime.MinValue);
                        posRec.Record();
                    }
                }

                //职位名称
                if (name != orgOldPosName)
                {
                    posRec.ModifyPositionName(oldPos, orgOldPosName, name);
                    posRec.Record();
                    IsPositionPropertyChanged = true;
                }

                //职位类型
                if (oldPositionTypeID != this.hdPositionType.Value)
                {
                    // The displayed type name and the new type id are logged. new Guid throws on
                    // an empty type id, and that error is caught below.
                    posRec.ModifyPositionProperty(oldPos, this.txtPositionType.Text, new Guid(this.hdPositionType.Value));
                    posRec.Record();
                    IsPositionPropertyChanged = true;
                }

                //职位名称或类型改变时，重新匹配该职位下员工
                if (IsPositionPropertyChanged == true)
                {
                    // Each employee on this position is rematched one by one.
                    DataTable dt = Position.GetEmployeesInfoByPosIDs(this.m_positionid.ToString());
                    
                    string orgMsg = "";

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string idOne = dt.Rows[i]["EM_ID"].ToString();
                        //自动职位匹配
                        string resultStr = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~3|ImpID~" + idOne + "|OperationType~42");
                        // The result is split on "|" into pairs and each pair on "~". A first flag
                        // of "0" with an empty message stops the loop; otherwise each distinct
                        // message is added once, one per line.
                        string[] valueLst = resultStr.Split('|');
                        string[] byDefault = valueLst[0].Split('~');
                        string[] retMsg = valueLst[1].Split('~');
                        if (byDefault[1].ToString() == "0" && retMsg[1].ToString() == "")
                            break;
                        if (orgMsg.IndexOf(retMsg[1].ToString()) < 0)
                        {
                            orgMsg += retMsg[1].ToString() + "\n";
                        }
                    }

                    // Stored in the session under "BaseInfoSalarySyn", as an empty string when no
                    // message was collected.
                    this.Session["BaseInfoSalarySyn"] = orgMsg;
                }


                if (m_strSource == "ViewPosition")
                {
                    lbscript.Text = "positionId='" + m_positionid + "';success='true';window.close();";
                }
                else if (m_strSource == "PositionFrameset")
                {
                    // Response.Redirect ends the response by throwing ThreadAbortException. The
                    // empty catch below keeps that from being reported as a failed save.
                    Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/PositionFrameset.aspx?framebasename=position&treeviewname=position&frmrighturl=../Public/WelCome.aspx&SelectType=Position&ShowType=OrgUnit,Position&ShowLevel=3&FrameworkId=" + "efd9de08-df92-48c9-9ad4-adfdbf66af2b" + "&SelectedID=" + m_positionid.ToString()));
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception theException)
            {
                // Any other failure during validation or saving is shown as an error dialog that
                // includes the exception message.
                string exceptionTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职位失败！", "009019030101"));
                string exceptionMessage = Server.UrlEncode(theException.Message);
                string url = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + exceptionTitle + "~" + exceptionMessage + "\"";
                this.lbscript.Text = "MsgWindow(" + url + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(", 操作出错 ", "009019030098") + "');";
            }
        }

        /// <summary>
        /// Replaces any earlier script with one alert, with the message inside double quotes.
        /// </summary>
        private void ShowMessage(string message)
        {
            //注意格式
            lbscript.Text = string.Format("alert(\"{0}\")", message);            
        }
    }
}
