/*
 * Adds or edits a recruited position within a recruitment activity, in a popup window. Page_Load
 * stores the permission codes in RangesCode and copies PlanID and ActivityID from the query string
 * into hidden fields. It fills the form from an existing RecruitPosition when PositionID is given,
 * binds the announcement type list, and hides the submit panel when PlanApproveStatus is "1" or
 * "2". btnOK_Click checks the valid date and text lengths, refuses a second record for the same
 * activity and position, then writes the form onto a new or loaded RecruitPosition and saves it.
 * With continus_add checked the window stays open for another entry; otherwise a startup script
 * closes it. Warnings go through ShowErrorInfo, which registers each script key at most once.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// RecruitPositionEdit 的摘要说明。
    /// </summary>
    public class RecruitPositionEdit : KDBasePage
    {
        protected KDErpButton imgCancel;
        /// <summary>
        /// The valid date travels as a short date string and is read back with DateTime.Parse on
        /// save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_validdate;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;
        /// <summary>
        /// Id of the RecruitPosition record being edited, or "" for a new one; btnOK_Click uses it
        /// to choose between create and update and in the duplicate check.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEntityID;
        /// <summary>
        /// Id of the position chosen for this record; it is compared in lower case against existing
        /// records and parsed as a Guid on save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewPositionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        /// <summary>
        /// Filled with the loaded record's unit code when editing.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectRange;
        /// <summary>
        /// Set to "true" after each save made with continus_add checked.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;

        protected System.Web.UI.HtmlControls.HtmlImage lookup1;
        protected System.Web.UI.HtmlControls.HtmlImage lookup2;
        protected TextBox txtDept;
        protected TextBox txtPosition;
        protected RequiredFieldValidator Dept_RFV;
        protected RequiredFieldValidator pos_RFV;
        protected DropDownList ddlRecruitUnitType;
        protected TextBox txtWorkArea;
        protected TextBox txtReqNumber;
        protected RequiredFieldValidator reqNumber_RFV;
        protected RegularExpressionValidator reqNumber_REV;

        protected TextBox txtTempReqNumber;
        protected RequiredFieldValidator tempReqNumber_RFV;
        protected RegularExpressionValidator tempReqNumber_REV;
        protected TextBox txtPositionDesc;
        protected TextBox txtPositionDuty;
        protected System.Web.UI.WebControls.CheckBox continus_add;
        protected KDErpButton btnOK;
        protected Literal ltscript;
        protected Label lbSuccess;
        protected Panel pnSubmit;
        /// <summary>
        /// Raw "view" request value, read on every load; null when the request has none.
        /// </summary>
        protected string View;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RecruitPositionEdit), true);
            this.Dept_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.pos_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.reqNumber_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.tempReqNumber_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.reqNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！", "009039046880");
            this.tempReqNumber_REV.ErrorMessage = HRResource.GetResource("人数有误！", "009039046880");
            continus_add.Text = HRResource.GetResource("连续添加", "009039044254");
            // Request["view"] searches the query string, form, cookies and server variables in
            // turn.
            View = this.Request["view"];

            if (!this.Page.IsPostBack)
            {
                //设置角色权限范围
                string[] roles = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("dda322c7-b6c7-4380-83e3-d14baf310420"));
                // Joins the permission codes with commas; for example, {"A","B"} becomes "A,B",
                // and no codes gives "".
                string strRolesCode = string.Empty;
                foreach (string role in roles)
                {
                    if (strRolesCode != string.Empty)
                    {
                        strRolesCode += ",";
                    }
                    strRolesCode += role;
                }
                
                this.RangesCode = strRolesCode;

                // ActivityID is parsed as a Guid on save, so the page must be opened with a valid
                // ActivityID in the query string.
                this.hdPlanId.Value = this.Request.QueryString["PlanID"];
                this.hdActivityId.Value = this.Request.QueryString["ActivityID"];
                RecruitPosition position = null;
                // Edit mode applies only when PositionID is present and non-empty; its value must
                // be a Guid string.
                if (this.Request.QueryString["PositionID"] != null && this.Request.QueryString["PositionID"].ToString() != "")
                {
                    this.hdEntityID.Value = this.Request.QueryString["PositionID"];

                    Guid positionid = new Guid(this.Request.QueryString["PositionID"]);
                    position = new RecruitPosition(positionid);

                    this.txtDept.Text = position.UnitName;
                    this.hdUnitID.Value = position.UnitID.ToString();
                    this.hdSelectRange.Value = position.UnitCode;
                    this.txtPosition.Text = position.PositionName;
                    this.hdEntityID.Value = position.ID.ToString();
                    this.hdNewPositionID.Value = position.PositionID.ToString();
                    this.h_validdate.Value = position.ValidDate.ToShortDateString();
                    this.txtWorkArea.Text = position.WorkArea;
                    this.txtReqNumber.Text = position.ReqNumber.ToString();
                    this.txtTempReqNumber.Text = position.ReqTempNumber.ToString();
                    this.txtPositionDesc.Text = position.PositionDesc;
                    this.txtPositionDuty.Text = position.PositionDuty;
                    // The checkbox is hidden in edit mode, so continuous adding applies only to
                    // new entries.
                    this.continus_add.Visible = false;
                }
                else
                {
                    // A new entry starts with an empty record id and today as its valid date.
                    this.hdEntityID.Value = "";
                    this.h_validdate.Value = DateTime.Now.ToShortDateString();
                }

                // Binding runs after the record is loaded so its announcement type can be
                // preselected; it runs only on first load because the method appends items.
                this.AnnouceTypeDataBind(position);
                //如果是查看或计划已经审核或关闭则所有按钮不可用
                if (Request["PlanApproveStatus"] == "1" || Request["PlanApproveStatus"] == "2")
                {
                    // Request["PlanApproveStatus"] reads the value from any request collection,
                    // and only the exact strings "1" and "2" hide the panel.
                    pnSubmit.Visible = false;
                }
            }
        }
        //控制用户数据范围的权限控制字符串
        protected string RangesCode
        {
            // Permission codes joined with commas, kept in ViewState; the getter returns "" until
            // Page_Load sets them.
            set { this.ViewState["RangesCode"] = value; }
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();

            }
        }
        /// <summary>
        /// Appends three items with the values "0", "1" and "2" and localized internal, external
        /// and combined labels. For an existing record, it selects the item whose value equals
        /// AnnouceType as a string; for example, AnnouceType 2 selects the third item, and the loop
        /// stops at the first match. With no record, or no match, nothing is explicitly selected,
        /// so the list shows its first item.
        /// </summary>
        private void AnnouceTypeDataBind(RecruitPosition position)
        {
            this.ddlRecruitUnitType.Items.Add(new ListItem(HRResource.GetResource("内部", "009039047379"), "0"));
            this.ddlRecruitUnitType.Items.Add(new ListItem(HRResource.GetResource("外部", "009039047380"), "1"));
            this.ddlRecruitUnitType.Items.Add(new ListItem(HRResource.GetResource("内部和外部", "009039047381"), "2"));

            if (position != null)
            {
                for (int i = 0; i < this.ddlRecruitUnitType.Items.Count; i++)
                {
                    if (position.AnnouceType.ToString() == this.ddlRecruitUnitType.Items[i].Value.ToString())
                    {
                        this.ddlRecruitUnitType.Items[i].Selected = true;
                        return;
                    }
                }
            }

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and click handlers are attached
        /// before the page raises those events.
        /// </summary>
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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");

        }
        #endregion

        /// <summary>
        /// Validation order: valid date present, then description and duties each at most 1000
        /// characters, then the activity-and-position duplicate check. Each failure shows a warning
        /// through ShowErrorInfo and returns before anything is saved.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DateTime ValidDate = DateTime.Now;

            //检查是否为空
            if (this.h_validdate.Value != "")
            {
                // An empty h_validdate stops the save; the value is parsed again when it is
                // assigned to the position below.
                ValidDate = DateTime.Parse(h_validdate.Value);
            }
            else
            {
                string strTemp = HRResource.GetResource("时间不能为空，请先设置时间！", "009039047189");

                string strTemp2 = string.Empty;
                if (this.h_validdate.Value == "")
                {
                    strTemp2 = HRResource.GetResource("有效期限", "009039047371");

                }

                ShowErrorInfo(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", strTemp,strTemp2));
                return;
            }

            // The length limits use fixed script keys, so each of these warnings registers at most
            // once per response; the same text is passed as both message arguments.
            if (this.txtPositionDesc.Text.Length > 1000)
            {
                string strTemp = HRResource.GetResource("招聘要求内容过长！必须在1000个字以内！", "009039047382");

                ShowErrorInfo("PositionDescTooLong", ShowMessage.ShowMsg("warn", strTemp, strTemp));


                return;
            }

            if (this.txtPositionDuty.Text.Length > 1000)
            {
                string strTemp = HRResource.GetResource("工作职责内容过长！必须在1000个字以内！", "009039047383");

                ShowErrorInfo("PositionDutyTooLong", ShowMessage.ShowMsg("warn", strTemp, strTemp));

                return;
            }

            //记录已存在
            string[] propertyName = "ActivityID,PositionID".Split(',');
            // The activity and position ids are paired by position and lowercased before the
            // lookup. For a new entry, any existing match is refused. For an edit, a match passes
            // only when the chosen PositionID equals the one the edited record already has.
            string[] propertyValue = (this.hdActivityId.Value.ToLower() + "," + this.hdNewPositionID.Value.ToLower()).Split(',');
            if (RecruitPosition.Exist(propertyName, propertyValue))
            {
                if (this.hdEntityID.Value != "") //编辑
                {
                    RecruitPosition entity = new RecruitPosition(new Guid(hdEntityID.Value));
                    if (hdNewPositionID.Value.ToLower() == entity.PositionID.ToString().ToLower())
                    {
                    }
                    else
                    {
                        ShowErrorInfo(Guid.NewGuid().ToString(),
                            ShowMessage.ShowMsg("warn", HRResource.GetResource("该招聘活动下已存在相同职位！", "009039047378"), this.txtPosition.Text));
                        return;
                    }
                }
                else
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(),
                        ShowMessage.ShowMsg("warn", HRResource.GetResource("该招聘活动下已存在相同职位！", "009039047378"), this.txtPosition.Text));
                    return;
                }
            }

            RecruitPosition position;
            // An empty hdEntityID creates a record with a fresh id; otherwise the existing record
            // is loaded and overwritten.
            if (this.hdEntityID.Value == "")
            {
                position = new RecruitPosition();
                position.ID = Guid.NewGuid();
            }
            else
            {
                position = new RecruitPosition(new Guid(hdEntityID.Value));
            }

            // These hidden fields must hold Guid strings here; unlike the plan page, this save is
            // not wrapped in a try.
            position.UnitID = new Guid(this.hdUnitID.Value);
            position.ActivityID = new Guid(this.hdActivityId.Value);
            position.PositionID = new Guid(this.hdNewPositionID.Value);
            position.AnnouceStatus = 1;//状态始终为未审核
            position.AnnouceType = int.Parse(this.ddlRecruitUnitType.SelectedItem.Value);
            position.ValidDate = DateTime.Parse(h_validdate.Value);
            position.WorkArea = this.txtWorkArea.Text;
            // The counts are trimmed, then parsed with int.Parse, which throws on empty or
            // non-numeric text.
            position.ReqNumber = int.Parse(this.txtReqNumber.Text.Trim());
            position.ReqTempNumber = int.Parse(this.txtTempReqNumber.Text.Trim());
            position.PositionDesc = this.txtPositionDesc.Text;
            position.PositionDuty = this.txtPositionDuty.Text;
            // CreateDate is set on every save, edits included.
            position.CreateDate = DateTime.Now;
            position.Save();
            // Only the position name and record id are cleared, so the next submit creates a new
            // record under the same unit and activity. hdNewPositionID is kept, so submitting
            // again without choosing another position is refused by the duplicate check.
            if (continus_add.Checked)
            {
                this.txtPosition.Text = string.Empty;
                this.hdEntityID.Value = string.Empty;

                lbSuccess.Text = HRResource.GetResource("添加成功！", "009039045958");

                hdRefresh.Value = "true";
            }
            else
            {
                // The "IsSuccess" key is registered at most once; the script sets m_dictReturn to
                // true and closes the popup window.
                if (!this.ClientScript.IsStartupScriptRegistered(typeof(RecruitPositionEdit), "IsSuccess"))
                {
                    this.ClientScript.RegisterStartupScript(typeof(RecruitPositionEdit),
                        "IsSuccess",
                        "<script language='javascript'>m_dictReturn = true; window.close();</script>");
                }
            }
        }
        /// <summary>
        /// 弹出提示性信息
        /// </summary>
        private void ShowErrorInfo(string infoKey, string infoContent)
        {
            // Registers the script only when the page type and key are not already registered.
            // Callers passing a new Guid key therefore always register, while fixed keys register
            // once per response.
            if (!ClientScript.IsClientScriptBlockRegistered(typeof(RecruitPositionEdit), infoKey))
            {
                ClientScript.RegisterClientScriptBlock(typeof(RecruitPositionEdit), infoKey, infoContent);
            }
        }
    }
}
