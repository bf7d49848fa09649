/*
 * Shows a business category management page whose banner depends on an object type: "2" means
 * organisation units and anything else means individuals. First load reads Condition from the
 * request, runs the LoginLib check and then the permission check. When lbQuery posts back,
 * lbQuery_click parses the hidden filter, resets the banner from its object type and leaves an
 * encoded copy of the filter in the protected control field.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common.Validation;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ClientData;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.BusinessFacade.Perm;
using Kingdee.ERP.HRMS.BusinessFacade.Query;
using Kingdee.ERP.HRMS.Common.DataModel;
using Kingdee.ERP.HRMS.Common.DependencyInjection;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.Common.QueryModel;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.Data;
using Kingdee.ERP.HRMS.Entity.Org;
using Kingdee.ERP.HRMS.Entity.Perm;
using Kingdee.ERP.HRMS.Entity.Query;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// BusiTypeList 的摘要说明。
	/// </summary>
	public class BusiTypeList : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// A new page instance starts at "1" on each request; in the shown code only lbQuery_click
        /// changes it.
        /// </summary>
        protected string ojbType = "1";//对象类型
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDTreeView kdtreeview;

        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtObjType;
        protected string Condition;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected string control;               

		private void Page_Load(object sender, System.EventArgs e)
		{
            //多语言
            PrepareResources(typeof(BusiTypeList));

            // lbQuery_click runs after Load, so on a query postback this banner is replaced by the
            // one chosen from the filter.
            if (ojbType == "2")
            {
                MyBanner1.text = HRResource.GetResource("组织单元业务类别管理", "009036041693");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("个人业务类别管理", "009036041686");
            }
            
            if (!IsPostBack)
			{
                // An absent Condition becomes an empty string.
                if (Request["Condition"] != null)
                {
                    Condition = Request["Condition"].ToString();
                }
                else
                {
                    Condition = "";
                }


                //检查加密文件
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
                }
                catch (Exception ex)
                {
                    // On a failed check the user is sent to the error page and the permission
                    // check is skipped.
                    RedirectErrorPage(this, ex);
                    return;
                }

                ValidatePermission(new Guid("22117a89-5c9f-44d8-8433-fb59870332ea"));
			}
		}

        private void lbQuery_click(object sender, System.EventArgs e)
        {
            control = hdFilter.Value;
            // hdFilter must hold at least four '$'-separated parts. The text of the fourth part
            // before its first '~' is the object type, so "o$n$p$2~x" gives "2".
            string orgid = control.Split('$')[0].Trim();
            string name = control.Split('$')[1].Trim();
            string parentid = control.Split('$')[2].Trim();
            ojbType = control.Split('$')[3].Trim().Split('~')[0].Trim();

            if (ojbType == "2")
            {
                MyBanner1.text = HRResource.GetResource("组织单元业务类别管理", "009036041693");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("个人业务类别管理", "009036041686");
            }


            // Single quotes become '*' before URL encoding, e.g. "a'b" becomes "a*b" and is then
            // encoded.
            control = Server.UrlEncode(control.Replace("'", "*"));

            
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_click);
		}
		#endregion
       
        
    }
}
