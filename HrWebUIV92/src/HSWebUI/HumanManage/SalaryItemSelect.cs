/*
 * Lists the salary categories available to the current user in a grid and shows them with
 * localized column headers. On the first request, Page_Load stores the user name in ViewState and
 * binds the grid. Binding raises GetDataSource, which calls GetData, and GetData reads that stored
 * name, so the name must be saved before DataBind. ConvertData turns a numeric flag into localized
 * yes/no text for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Human;
using WebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using KDGrid = Kingdee.Web.UI.WebControls.KDGrid;

namespace HSWebUI.HumanManage
{
	///<summary>
	/// 工资类别列表
	///</summary>
	public class SalaryItemSelect : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;
	
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the grid's data handler and the Load
        /// handler are attached before any binding or loading can happen.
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #region "属性申明和方法重写"

        /// <summary>
        ///当前用户帐号
        /// </summary>
        protected string UserAccount
        {
            // Kept in ViewState so the name captured on the first request is still there on
            // postbacks. A missing or empty entry both come back as String.Empty.
            get
            {
                if (ViewState["UserAccount"] != null && ViewState["UserAccount"].ToString() != String.Empty)
                {
                    return ViewState["UserAccount"].ToString();
                }
                return String.Empty;
            }
            set { ViewState["UserAccount"] = value; }
        }
        #endregion
        #region "事件声明部分"
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SalaryItemSelect)); //资源本地化
            
            MyBanner1.text = HRResource.GetResource("工资类别选择", "009019032189");
            // Headers are reset on every request, postbacks included, and the indices assume the
            // grid defines at least eight columns.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("编号", "009019027871");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("名称", "009019027872");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("机构名", "009019032696");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("年度", "009019032697");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("期间", "009019032698");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("次数", "009019032699");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("多类别", "009019032700");
           
            if (!IsPostBack)
            {
                // Must come before DataBind, because DataBind raises GetDataSource, whose GetData
                // call reads UserAccount.
                UserAccount = WebUtils.GetCurrentUserName();
                dgItemList.RegisteRequireGenerateAttribute("FClsName", "FClsName");
                this.dgItemList.DataBind();
                this.dgItemList.DisplayIndexColumn = true;//显示序时号
            }
           
            
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            // Set again here so the index column appears on every rebind, not only the
            // first-request bind.
            grid.DisplayIndexColumn=true;
            try
            {
                grid.DataSource = GetData();
            }
            catch
            {
                // Any exception from the query leaves the grid with an empty table, so the page
                // shows no rows instead of failing.
                grid.DataSource = new DataTable();
            }
            grid.DataKeyField ="FclsID";
        }

        private DataTable GetData()
        {
             return PAItem.GetPayItems(UserAccount);
        }

        /// <summary>
        /// Empty or null input gives "". Zero gives the localized "否" and any other number gives
        /// "是", so "0" becomes No and "1" becomes Yes. Convert.ToInt16 throws on non-numeric text
        /// and on values outside the Int16 range.
        /// </summary>
        protected string ConvertData(object inputData)
        {
            string strResult = "";

            if (inputData == null || inputData.ToString() == string.Empty)
            {
                strResult = "";
                return strResult;
            }

            if (Convert.ToInt16(inputData) == 0)
            {
                strResult = HRResource.GetResource("否", "009019028242");
            }
            else
            {
                strResult = HRResource.GetResource("是", "009019028241");
            }

            return strResult;
        }
        #endregion	
 
	}
}
