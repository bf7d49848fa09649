/*
 * Loads a salary scheme for editing. On the first request Page_Load copies the edit mode and
 * scheme id from the query string into view state, then fills the basic fields, the salary
 * property spread and the two authorisation grids. View state keeps EditMode, SchemeID,
 * SchemeState and RangesCode across postbacks, and each property falls back to a default when
 * nothing is stored. InitSchemeObjectInfo only sets the grid headings and binds them. The
 * GetDataSource handlers wired in InitializeComponent supply the rows, for business type 1
 * (applicable objects) or 2 (owners).
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.Web;

using Kingdee.ERP.HRMS.WebUI;

using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.HrModel.Library;
using Kingdee.ERP.HRMS.HrModel;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 薪酬方案编辑页面
    /// </summary>
    public class SLSalarySchemeEdit : KDBasePage
    {
        #region 控件
        protected Literal ltscript;
        protected framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDateFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDateTo;
        protected System.Web.UI.WebControls.TextBox txtRemark;

        protected System.Web.UI.WebControls.CheckBox chkIsShow;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeID;

        protected Kingdee.Web.UI.WebControls.KDGrid dgSuit;
        protected Kingdee.Web.UI.WebControls.KDGrid dgAuth;
        protected HtmlTableCell tab1;
        protected HtmlTableCell tab2;
        protected HtmlTableCell tab3;
        protected HtmlTableCell tab4;
        protected HtmlTableCell tab5;
        #endregion

        #region 属性
        /// <summary>
        /// 权限属性
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                { return string.Empty; }
                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }

        /// <summary>
        /// 编辑模式
        /// </summary>
        protected string EditMode
        {
            get
            {
                // With no editMode parameter the page behaves as "add", which hides every tab but
                // the first.
                if (ViewState["EditMode"] == null)
                { return "add"; }
                return ViewState["EditMode"].ToString();
            }
            set { ViewState["EditMode"] = value; }
        }

        /// <summary>
        /// 薪酬方案状态
        /// </summary>
        protected int SchemeState
        {
            get
            {
                if (ViewState["SchemeState"] == null)
                { return 0; }
                // int.Parse throws if the stored text is not a whole number; InitBaseInfo only
                // ever stores the converted FState value.
                return int.Parse(ViewState["SchemeState"].ToString());
            }
            set { ViewState["SchemeState"] = value; }
        }
        /// <summary>
        /// 方案ID属性
        /// </summary>
        public string SchemeID
        {
            get
            {
                // Without a stored value this returns Guid.Empty as text rather than null, so
                // callers can always parse it into a Guid.
                if (ViewState["SchemeID"] == null)
                { return Guid.Empty.ToString(); }
                return ViewState["SchemeID"].ToString();
            }
            set { ViewState["SchemeID"] = value; }
        }
        #endregion
        #region 初始化页面
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLSalarySchemeEdit));
            this.MyBanner1.text = HRResource.GetResource("薪酬方案", "009024037511");

            // Everything below runs only on the first request; on postbacks the controls and view
            // state carry the values.
            if (!Page.IsPostBack)
            {
                int logId = SystemManager.K3Log.LogStart(this);
                if (Request["editMode"] != null)
                {
                    EditMode = Request["editMode"].ToString();
                }
                if (Request["schemeID"] != null)
                {
                    // The id is also copied to a hidden field so the page posts it back as
                    // hdSchemeID.
                    SchemeID = Request["schemeID"].ToString();
                    hdSchemeID.Value = SchemeID;
                }
                //权限代码
                string sPermission = "4BF3439F-4F8F-4444-9063-A953A3CCE382";
                // The permission code string for this fixed permission id is kept in RangesCode
                // for later requests.
                RangesCode = WebUtils.GetPermissionCodeString(new Guid(sPermission));
                
                // A new scheme shows only the first tab; in other modes the tabs keep the
                // visibility set in the markup.
                if (EditMode=="add")
                {
                    tab1.Visible = true;
                    tab2.Visible = false;
                    tab3.Visible = false;
                    tab4.Visible = false; 
                    tab5.Visible = false;                                                             
                }

                // InitBaseInfo parses SchemeID as a Guid, so a schemeID parameter that is not in
                // GUID form throws there; an empty schemeID skips the basic fields.
                if (SchemeID != "")
                {
                    InitBaseInfo();
                }

                //薪酬项目信息
                if (SchemeID.Length >= 36)
                {
                    // Only an id at least as long as the 36-character hyphenated GUID text loads
                    // the property spread and both grids.
                    InitSalaryPropertyInfo();
                    //适用对象授权信息
                    this.InitSchemeObjectInfo(1);
                    //方案拥有者授权信息
                    this.InitSchemeObjectInfo(2);
                }
                SystemManager.K3Log.LogEnd(logId, 0);
            }
        }
        /// <summary>
        /// 初始化薪酬方案基本信息
        /// </summary>
        private void InitBaseInfo()
        {
            SalaryVersion cls = (SalaryVersion)Kingdee.HR_SLBF.SLBF.Instance.GetTypeObject(typeof(SalaryVersion));
            DataTable dtSch = new DataTable();
            dtSch = cls.GetSchemeInfoByID(new Guid(SchemeID));

            // Only the first row is read; with no rows the fields stay as they are and SchemeState
            // keeps its previous value or 0.
            if (dtSch.Rows.Count > 0)
            {
                txtCode.Text = dtSch.Rows[0]["FCode"].ToString();
                txtName.Text = dtSch.Rows[0]["FName"].ToString();
                txtCompany.Text = dtSch.Rows[0]["FUnitName"].ToString();
                hdCompanyID.Value = dtSch.Rows[0]["FUnitID"].ToString();
                //各时间段
                this.hdDateFrom.Value = dtSch.Rows[0]["FStartDate"].ToString();
                this.hdDateTo.Value = dtSch.Rows[0]["FEndDate"].ToString();
                txtRemark.Text = dtSch.Rows[0]["FRemark"].ToString();
                // FIsShow is compared as text, so only the value "1" ticks the box; anything else,
                // including DBNull, clears it.
                if (dtSch.Rows[0]["FIsShow"].ToString() == "1")
                {
                    this.chkIsShow.Checked = true;
                }
                else
                {
                    this.chkIsShow.Checked = false;
                }
                // Convert.ToInt32 throws when FState is empty, for example a DBNull value that
                // becomes "" before conversion.
                SchemeState = Convert.ToInt32(dtSch.Rows[0]["FState"].ToString());
            }
            // The checkbox caption is set even when no scheme row was found.
            chkIsShow.Text = HRResource.GetResource("允许本人在我的工作台中查看薪酬变更历史", "009024037712");
        }

        /// <summary>
        /// 初始化薪酬项目信息
        /// </summary>
        private void InitSalaryPropertyInfo()
        {
            DataTable dtProperty = new DataTable();

            //薪酬属性信息
            this.KDSpread1.ExtentX = 24;
            this.KDSpread1.ExtentY = 95;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;//显示列头
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            // HeaderText, FieldText and CellTypes are parallel "|"-separated lists over the same
            // eight columns. A cell type is written as Field=Type, and fields without "=" get no
            // explicit type. ColsWidth follows the same order, so FID, FPropertyID and FversionID
            // get width 0 and the five shown columns share 35+25+10+10+10 = 90.
            this.KDSpread1.HeaderText = HRResource.GetResource("FID|FPropertyID|FversionID|表名|字段名|属性|排序|显示|", "009024037696");
            this.KDSpread1.FieldText = "FID|FPropertyID|FversionID|FTableName|FFieldName|FisFixed|FSequence|Fselected";
            this.KDSpread1.CellTypes = "FID|FPropertyID|FversionID|FTableName|FFieldName|FisFixed|FSequence=Int|Fselected=CheckBox";

            //列宽设置 
            KDSpread1.ColsWidth = "0|0|0|35|25|10|10|10";
            // The rows are bound as returned, and their columns are picked by the names in
            // FieldText.
            dtProperty = SalaryPointstandard.GetSalaryProperty(new Guid(SchemeID));
            this.KDSpread1.DataSource = dtProperty;
        }

        /// <summary>
        /// 初始化方案相关属性(授权)
        /// </summary>
        /// <param name="businessType">属性类型，1适用属性，2所有者属性</param>
        private void InitSchemeObjectInfo(int businessType)
        {
            // Only 1 and 2 are handled; any other businessType leaves both grids untouched.
            if (businessType == 1)
            {
                //设置标题
                this.dgSuit.Columns[1].HeaderText = HRResource.GetResource("适用对象", "009024037700");
                this.dgSuit.Columns[2].HeaderText = HRResource.GetResource("所属组织单元全称", "009024037701");
                this.dgSuit.Columns[3].HeaderText = HRResource.GetResource("适用类型", "009024037702");
                //设置关键字段
                dgSuit.DataKeyField = "FID";
                // FID is the row key, and the generated ObjectName attribute is taken from
                // FObjectName; dgAuth gets the same setup below.
                dgSuit.RegisteRequireGenerateAttribute("ObjectName", "FObjectName");
                // The rows this grid shows are supplied by dgSuit_OnGetDataSource through its
                // GetDataSource event.
                this.dgSuit.DataBind();

            }
            else if (businessType == 2)
            {
                //设置标题
                this.dgAuth.Columns[1].HeaderText = HRResource.GetResource("方案拥有者", "009024037703");
                this.dgAuth.Columns[2].HeaderText = HRResource.GetResource("所属组织单元全称", "009024037701");
                this.dgAuth.Columns[3].HeaderText = HRResource.GetResource("拥有者类型", "009024037704");
                //设置关键字段
                this.dgAuth.DataKeyField = "FID";
                this.dgAuth.RegisteRequireGenerateAttribute("ObjectName", "FObjectName");
                this.dgAuth.DataBind(); 
            }
        }

        /// <summary>
        /// 取得方案的适用对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSuit_OnGetDataSource(object sender, System.EventArgs e)
        {
            // Type 1 asks ObjectAssign for the scheme's applicable objects; new Guid(SchemeID)
            // throws if view state holds an id that is not a GUID.
            DataTable dt = ObjectAssign.GetSchemeObject(1, new Guid(SchemeID));
            dgSuit.DataSource = dt;
        }

        /// <summary>
        /// 取得方案的所有者对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAuth_OnGetDataSource(object sender, System.EventArgs e)
        {
            // Same query with type 2 for the scheme owners, keyed by the SchemeID kept in view
            // state.
            DataTable dt = ObjectAssign.GetSchemeObject(2, new Guid(SchemeID));
            dgAuth.DataSource = dt;
        }
        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the Load and GetDataSource handlers
            // are attached before those events can fire.
            base.OnInit(e);
        }


        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgSuit.GetDataSource += new System.EventHandler(this.dgSuit_OnGetDataSource);
            this.dgAuth.GetDataSource += new System.EventHandler(this.dgAuth_OnGetDataSource);
        }
        #endregion
    }
}
