/*
 * Prepares the filter form for an advanced recruitment-phase query on the first request. It checks
 * the module licence, stores a permission code, and sets default radio and checkbox states. If a
 * saved filter schema id is passed in the query string, it restores the form fields from that
 * schema's tilde-separated HighLevels string. The phase drop-down is filled once per first load
 * through Init_DDLPhaseType, with either the saved phase or the all-phases sentinel selected.
 * Postbacks only reapply the checkbox caption; the rest of the form keeps its state through view
 * state and hidden fields.
 */
using System;
using System.Collections;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BDSystem;
using UserEntity = Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.RCManage
{
    public class TRMPhaseAdvance : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadioUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadioPosition;
        protected System.Web.UI.WebControls.TextBox txtApplicantName;
        protected System.Web.UI.WebControls.DropDownList ddlPhaseType;
        protected System.Web.UI.WebControls.TextBox txtPositionInputName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitCode;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.CheckBox cbxDisplayNoApplicant;
        protected System.Web.UI.WebControls.Label lbTableControl;

        /// <summary>
        /// 所有阶段
        /// </summary>
        private const int PhaseTypeAll = -8888;

        /// <summary>
        /// 权限ID
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored yet, so callers never get null
            // from this property.
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TRMPhaseAdvance));
            // This runs on every request, postbacks included, so the caption always follows the
            // current resource language.
            this.cbxDisplayNoApplicant.Text = HRResource.GetResource("显示未指定应聘职位和招聘阶段的高级人才", "009039047721");
            if (!IsPostBack)
            {
                #region 权限
                try
                {
                    // CheckDog throws when the module check fails; the page then goes to the error
                    // page and returns before any field is initialised.
                    LoginLib.CheckDog("zp");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                #endregion

                // The code is computed once from a fixed function GUID and kept in view state, so
                // later postbacks read it back instead of asking again.
                RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8") });
                // These are the defaults for a fresh form: unit mode 0, position mode 2 and the
                // checkbox ticked. The saved schema below may overwrite them.
                hdRadioUnit.Value = "0";
                hdRadioPosition.Value = "2";
                cbxDisplayNoApplicant.Checked = true;
                #region 从过滤页中携带过来的条件 赋值
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    // new Guid throws a FormatException when SchemaId is not a GUID, and nothing
                    // here catches it.
                    FilterSchema fs = new FilterSchema(new Guid(Request["SchemaId"]));
                    string source = fs.HighLevels;
                    // Field positions in the split string: [0] unit mode, [1] unit name, [2] unit
                    // code, [3] position mode, [4] typed position text, [5] chosen position name,
                    // [6] position id, [7] applicant name, [8] phase type id, [9] display flag.
                    // For example, "1~U~C~0~P~~~A~3~0" selects unit U with code C, typed position
                    // P, applicant A, phase 3 and an unticked box.
                    string[] source2 = source.Split('~');
                    #region 赋值
                    // Unit and position fields are applied only when at least seven parts exist; a
                    // shorter string leaves the defaults above in place.
                    if (source2.Length >= 7)
                    {
                        if (source2[0] == "0")//公司
                        {
                            this.hdRadioUnit.Value = "0";

                        }
                        else//组织单元
                        {
                            this.hdRadioUnit.Value = "1";
                            this.txtUnitName.Text = source2[1];
                            this.hdUnitCode.Value = source2[2];

                        }
                        // A mode other than "0" or "1" keeps position mode "2" and sets no
                        // position text.
                        if (source2[3] == "0")//自定义编码
                        {
                            this.hdRadioPosition.Value = "0";
                            this.txtPositionInputName.Text = source2[4];
                        }
                        else if (source2[3] == "1")//选择职位
                        {
                            this.hdRadioPosition.Value = "1";
                            this.txtPositionName.Text = source2[5];
                            this.hdPositionId.Value = source2[6];
                        }
                    }
                    #endregion
                    // Applicant, phase and display fields are read only when there are exactly ten
                    // parts. With any other count, the phase drop-down is not filled on this
                    // branch.
                    if (source2.Length == 10)
                    {
                        this.txtApplicantName.Text = source2[7];//申请人姓名
                        if (source2[8] != "")
                        {
                            // int.Parse throws on non-numeric text; an empty field is routed to
                            // the all-phases sentinel instead.
                            int phaseTypeId = int.Parse(source2[8]);//招聘阶段
                            //绑定
                            this.Init_DDLPhaseType(phaseTypeId);
                        }
                        else
                        {
                            this.Init_DDLPhaseType(PhaseTypeAll);
                        }
                        // Only "0" clears the checkbox; any other value ticks it.
                        if (source2[9] == "0")//显示空值
                        {
                            this.cbxDisplayNoApplicant.Checked = false;
                        }
                        else//不显示空值
                        {
                            this.cbxDisplayNoApplicant.Checked = true;
                        }

                    }

                }
                else
                {
                    this.Init_DDLPhaseType(PhaseTypeAll);
                }
                #endregion

                //不是从报表进入时不显示视图
                if (Request["Type"] != "TRMReport,TRMReport")
                {
                    // The label stays visible only when the Type query value equals this exact
                    // string.
                    lbTableControl.Visible = false;
                }
            }
        }
        /// <summary>
        /// 招聘阶段
        /// </summary>
        /// <param name="phaseTypeId"></param>
        private void Init_DDLPhaseType(int phaseTypeId)
        {
            // Builds the list with the all-phases item first (empty value), then one item per
            // phase type with its Id as value, and selects the item whose Id equals phaseTypeId.
            // For example, 3 selects the phase with Id 3, and PhaseTypeAll selects the first item.
            // Items are appended without clearing, so the method is called once per first load.
            ArrayList alAll = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.PhaseType.GetPhaseTypeList();
            ListItem liAll = new ListItem(HRResource.GetResource("所有阶段", "009039047239"), "");
            if (phaseTypeId == PhaseTypeAll)
            {
                liAll.Selected = true;
            }

            ddlPhaseType.Items.Add(liAll);
            foreach (PhaseType pt in alAll)
            {
                ListItem li2 = new ListItem(pt.Name, pt.Id.ToString());
                if (phaseTypeId == pt.Id)
                {
                    li2.Selected = true;
                }

                ddlPhaseType.Items.Add(li2);
            }

        }

        #region Override Method
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so that the Load handler is attached
            // before the page raises Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }


}
