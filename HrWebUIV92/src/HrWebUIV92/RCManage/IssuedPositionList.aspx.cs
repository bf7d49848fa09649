/*
 * Lists the positions an applicant has applied for, in a grid built from XML. Page_Load reads
 * query options into fields and view-state properties, joins the permission range codes into one
 * comma-separated string, and calls Bind_XGrid2 on the first request. Bind_XGrid2 fills rows only
 * when flag is "list". It loads the applicant's position rows, looks up each position and, when
 * present, its recruit activity, and writes one ROW element per usable row into the grid's
 * DataXml. Build errors appear as a warning message instead of failing the page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.DataManager;
using Kingdee.ERP.HRMS.SystemFrameworks.PersonSource;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlow;
using Kingdee.ERP.HRMS.SystemFrameworks.CommonControlLib;
using SF = Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.RCManage
{
    public class IssuedPositionList : KDBasePage
    {
        protected KDErpButton imgBtnDeleteNew;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected KDXGrid KDXGrid2;
        protected Literal ltscript;
        protected TextBox txtPosition;
        protected HtmlImage lookup;
        protected HtmlInputHidden pids;
        protected HtmlInputHidden activityid;
        protected HtmlInputHidden dates;
        protected Label tip;

        //账套版本
        protected string version
        {
            // Page_Load sets this on every request, so the view-state value is always the current
            // request's version or the default "new".
            get { return (string)this.ViewState["version"]; }
            set { this.ViewState["version"] = value; }
        }
        protected string allownoline
        {
            get { return (string)this.ViewState["allownoline"]; }
            set { this.ViewState["allownoline"] = value; }
        }
        //列出全部的职位
        protected string listallposition
        {
            get { return (string)this.ViewState["listallposition"]; }
            set { this.ViewState["listallposition"] = value; }
        }
        //岗位ID
        protected string poistionid
        {
            get { return (string)this.ViewState["poistionid"]; }
            set { this.ViewState["poistionid"] = value; }
        }
        protected string flag;
        protected string rangeCodes;
        protected string pageflag;
        protected string persontype;
        protected LinkButton lbSure;

        protected string delButtonFlag;
        protected HtmlInputHidden appid;
        protected string[] ranges;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(IssuedPositionList));
            this.dates.Value = DateTime.Today.ToShortDateString();
            this.pageflag = Request["flag"]; ////如果为list进入应聘人员收件箱 pageflag收存此标志数据
            delButtonFlag = Request["delButtonFlag"];
            persontype = Request["persontype"];
            if (Request["version"] != null)
                this.version = Request["version"];
            else
                this.version = "new";
            if (Request["allownoline"] != null)
                this.allownoline = Request["allownoline"];
            else
                this.allownoline = "false";
            if (Request["listallposition"] != null)
                this.listallposition = Request["listallposition"];
            else
                this.listallposition = "false";
            // A missing poistionid also forces listallposition to "true", overriding any
            // listallposition in the request, so Bind_XGrid2 loads all positions rather than
            // filtering by an empty ID.
            if (Request["poistionid"] != null)
                this.poistionid = Request["poistionid"];
            else
            {
                this.poistionid = "";
                this.listallposition = "true";
            }
            // May hold several comma-separated applicant IDs; Bind_XGrid2 uses only the first.
            this.appid.Value = Request["applicantid"];
            // For "yrbmsx" the single code "KD01" is used. With no menu value the codes come from
            // WebUtils.GetPermissionCode for the fixed menu GUID. With any other non-empty menu
            // value, ranges stays null on the new page instance and rangeCodes ends up empty.
            if (Request["menu"] != null && Request["menu"] != String.Empty)
            {
                if (Request["menu"] == "yrbmsx")//对于录用不面试的权限代码ranges取其不可见的组织
                {
                    ranges = new string[1];
                    ranges[0] = "KD01";
                }
            }
            else
            {
                Guid menuGUID = new Guid("3f636713-ee3a-4c27-9a26-aaf350d65ea2");
                ranges = WebUtils.GetPermissionCode(menuGUID);
            }
            string rangeString = string.Empty;
            // Joins the codes with commas and no trailing separator; {"A","B","C"} becomes
            // "A,B,C", and a null array gives an empty string.
            foreach (string range in ranges ?? new string[0])
            {
                if (rangeString != string.Empty)
                {
                    rangeString += ",";
                }
                rangeString += range;
            }
            this.rangeCodes = rangeString;
            // The grid is built only on the first request; postbacks do not rebuild it.
            if (!IsPostBack)
            {
                this.Bind_XGrid2();
            }
        }

        private void Bind_XGrid2()
        {
            // Passed to GetApplicantPos; being 0, it makes the branch below always run.
            int isCommon = 0;
            try
            {
                if (isCommon == 0)
                {
                    // The @@rows placeholder is replaced by the built ROW elements; with no usable
                    // rows it becomes empty and the grid has no data rows.
                    string xml = @"<DATA>
											<ROWGROUP>
												@@rows
   											</ROWGROUP>
											<FUNCGROUP>		
											</FUNCGROUP>
										</DATA>
										";

                    System.Text.StringBuilder strr = new System.Text.StringBuilder();

                    // Captions are set before the flag check, so the headers are localized even
                    // when no rows are loaded.
                    KDXGrid2.Headers[0].Columns[0].Caption = HRResource.GetResource("序号", "009039045601");
                    KDXGrid2.Headers[0].Columns[1].Caption = HRResource.GetResource("应聘职位", "009039046242");
                    KDXGrid2.Headers[0].Columns[2].Caption = HRResource.GetResource("招聘数量", "009039047145");
                    KDXGrid2.Headers[0].Columns[3].Caption = HRResource.GetResource("需求部门", "009039047146");
                    KDXGrid2.Headers[0].Columns[4].Caption = HRResource.GetResource("招聘活动", "009039047136");
                    KDXGrid2.Headers[0].Columns[5].Caption = HRResource.GetResource("招聘日期", "009039047148");
                    if (pageflag == "list")//pageflag为list,为收件箱专用取数方式
                    {
                        string positionname;
                        //所属组织职位
                        string orgfullname;
                        //招聘活动名称
                        string activityname;
                        //记录ID 各种ID字符型变量
                        string recordid;
                        string activityid;
                        string orgID;
                        string rs;
                        string date;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position;
                        Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitActivity activity;
                        string[] arrtemp;
                        // For example, appid "id1,id2" yields ApplicantID "id1"; a single ID is
                        // used whole after trimming.
                        arrtemp = this.appid.Value.ToString().Trim().Split(',');
                        string ApplicantID = this.appid.Value.ToString().Trim();
                        if (arrtemp.Length > 1)
                        {
                            ApplicantID = arrtemp[0].Trim();
                        }
                        //查询所有应聘职位信息
                        DataTable pos = new DataTable();
                        // "false" filters by poistionid; any other value, including the "true"
                        // forced by a missing poistionid, loads all of the applicant's position
                        // rows.
                        if (this.listallposition == "false")
                        {
                            pos = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantPos(ApplicantID, isCommon, this.poistionid);
                        }
                        else
                        {
                            pos = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantPos(ApplicantID, isCommon);
                        }
                        //遍历所有的应聘职位信息
                        for (int i = 0; i < pos.Rows.Count; i++)
                        {
                            //判断应聘职位的职位信息存在于数据库
                            if (pos.Rows[i]["positionid"].ToString() != "" && pos.Rows[i]["positionid"].ToString() != "00000000-0000-0000-0000-000000000000")
                            {
                                //如果应聘职位有招聘活动
                                if (pos.Rows[i]["activityid"].ToString() != "" && pos.Rows[i]["activityid"].ToString() != "00000000-0000-0000-0000-000000000000")
                                {
                                    // 先查找到对应的招聘活动信息
                                    activity = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitActivity(new Guid(pos.Rows[i]["activityid"].ToString()));
                                    // Reached only for rows with a non-blank positionid and
                                    // activityid. Rows whose positionid is blank or the empty GUID
                                    // are skipped entirely, and rows with no activity take the
                                    // branch below.
                                    recordid = activity.ID.ToString();
                                    // Names are XML-escaped because they go inside single-quoted
                                    // attributes of the grid XML, where a quote or ampersand would
                                    // otherwise break DataXml.
                                    activityname = System.Security.SecurityElement.Escape(activity.Name);
                                    activity.RecruitPlanID.ToString();
                                    // Shown as "start ~ end" in short date format and used as both
                                    // the cell text and its value.
                                    date = Convert.ToDateTime(activity.StartDate.ToString()).ToShortDateString().ToString() + " ~ " + Convert.ToDateTime(activity.EndDate.ToString()).ToShortDateString().ToString();
                                    orgID = pos.Rows[i]["positionid"].ToString();
                                    //根据职位Id查找 职位信息
                                    position = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(new Guid(pos.Rows[i]["positionid"].ToString()));
                                    positionname = System.Security.SecurityElement.Escape(position.Name);
                                    orgfullname = System.Security.SecurityElement.Escape(position.OrganizationalUnit.Name);
                                    // Here activityid holds the position's organizational unit ID,
                                    // which becomes the value of the department cell; the
                                    // activity's own ID goes in the activity cell through
                                    // recordid.
                                    activityid = position.OrganizationalUnit.ID.ToString();
                                    // RepNumber fills the recruitment count column.
                                    rs = position.RepNumber.ToString();

                                    // The sequence number comes from the source row index i, so
                                    // skipped rows leave gaps: if row 0 is skipped, the first grid
                                    // row shows 2. The first cell's tag carries the position ID.
                                    strr.Append("<ROW><CELL text='" + Convert.ToString(i + 1) + "' value='' tag='" + orgID + "'></CELL>");
                                    strr.Append("<CELL text='" + positionname + "' value='' tag=''></CELL>");
                                    strr.Append("<CELL text='" + rs + "' value='' tag=''></CELL>");
                                    strr.Append("<CELL text='" + orgfullname + "' value='" + activityid + "' tag=''></CELL>");
                                    strr.Append("<CELL text='" + activityname + "' value='" + recordid + "' tag=''></CELL>");
                                    strr.Append("<CELL text='" + date + "' value='" + date + "' tag=''></CELL>");
                                    strr.Append("</ROW>");
                                }
                                else //如果直接应聘于职位，则职位没有活动
                                {
                                    // Direct applications have no activity, so the count and
                                    // activity cells stay blank and the date comes from the row's
                                    // ApplicantDate column.
                                    orgID = pos.Rows[i]["positionid"].ToString();
                                    position = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(new Guid(pos.Rows[i]["positionid"].ToString()));
                                    positionname = System.Security.SecurityElement.Escape(position.Name);
                                    orgfullname = System.Security.SecurityElement.Escape(position.OrganizationalUnit.Name);
                                    activityid = position.OrganizationalUnit.ID.ToString();
                                    date = Convert.ToDateTime(pos.Rows[i]["ApplicantDate"].ToString()).ToShortDateString();
                                    rs = "";
                                    strr.Append("<ROW><CELL text='" + Convert.ToString(i + 1) + "' value='' tag='" + orgID + "'></CELL>");
                                    strr.Append("<CELL text='" + positionname + "' value='' tag=''></CELL>");
                                    strr.Append("<CELL text='" + rs + "' value='' tag=''></CELL>");
                                    strr.Append("<CELL text='" + orgfullname + "' value='" + activityid + "' tag=''></CELL>");
                                    strr.Append("<CELL text='' value='' tag=''></CELL>");
                                    strr.Append("<CELL text='" + date + "' value='" + date + "' tag=''></CELL>");
                                    strr.Append("</ROW>");
                                }
                            }
                        }
                        //设置应聘职位网格
                        xml = xml.Replace("@@rows", strr.ToString());
                        // Assigned only when flag is "list"; for any other flag DataXml is not set
                        // here.
                        KDXGrid2.DataXml = xml;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere, such as a bad GUID string, throws before DataXml is
                // assigned, so no rows are shown, only a warning carrying the exception message.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
            }
        }
        #region 事件代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnDeleteNew.Text = HRResource.GetResource("删除", "009039044337");
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion
    }
}
