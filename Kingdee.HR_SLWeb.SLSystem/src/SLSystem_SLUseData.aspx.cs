/*
 * Page for applying salary data. It sets the banner title and, on the first load, remembers
 * CurrItem. It then fills the dllItem select with the valid salary items, choosing the text column
 * by culture, and preselects CurrItem when it matches an item. CurrItem is kept in ViewState
 * across postbacks.
 */
using System;
using System.Data;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLUseData 的摘要说明。
	/// </summary>
	public partial class SLUseData : KDBasePage
	{
        /// <summary>
        /// The item to preselect, kept in ViewState. Empty means no preselection.
        /// </summary>
        protected string CurrItem
        {
            get
            {
                if (ViewState["CurrItem"] != null)
                {
                    return ViewState["CurrItem"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["CurrItem"] = value;
            }
        }
        protected System.Web.UI.HtmlControls.HtmlSelect dllItem;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnSure;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLUseData));
            MyBanner1.text = HRResource.GetResource("应用薪酬数据", "009024037728");
            if (!Page.IsPostBack)
            {                
               // Stored only when it is non-empty, so an empty parameter leaves CurrItem as "".
               if(Request["CurrItem"]!=null && Request["CurrItem"]!="")
               {
                   CurrItem = Request["CurrItem"].ToString();
               }
               InitSalaryItemt();
            }
        }
        private void InitSalaryItemt()
        {
            DataTable dt = null;

            string language = "zh-chs";
            string strLangid = "FItemName";

            dt = SalaryItem.GetValidSalaryItem();

            // Matching is exact on the lower-cased culture name. "en" uses FItemName_en, while
            // "en-us" falls through to FItemName.
            language = HRResource.GetCultureInfo().Name.ToLower();
            switch (language)
            {
                case "zh-cht":
                    strLangid = "FItemName_Cht";
                    break;
                case "en":
                    strLangid = "FItemName_en";
                    break;
                case "zh-chs":
                    strLangid = "FItemName";
                    break;
                default:
                    strLangid = "FItemName";
                    break;
            }

            // Option values come from FItemID, which is the value CurrItem must equal to be
            // preselected.
            dllItem.DataValueField = "FItemID";
            dllItem.DataTextField = strLangid;
            dllItem.DataSource = dt;
            dllItem.DataBind();
            if (CurrItem != "")
            {
                try
                {
                    // FindByValue returns null when no option matches. The resulting exception is
                    // swallowed, so nothing is selected.
                    dllItem.Items.FindByValue(CurrItem).Selected = true;
                }
                catch
                {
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009024037733");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009024037732");
		
		}
		#endregion
	}
}
