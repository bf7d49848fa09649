/*
 * Reads the optional Type and Param query-string values, lower-cased, into protected fields that
 * the page markup can use. When either value is absent, its field keeps the default set at
 * declaration.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLPubList 的摘要说明。
	/// </summary>
	public partial class SLPubList : KDBasePage
	{
        /// <summary>
        /// Defaults to "report" when the request has no Type value. Page_Load replaces it with the
        /// lower-cased query value, so Type=Apply gives "apply".
        /// </summary>
        protected string btnlistType="report";
        /// <summary>
        /// Stays empty unless the request has a Param value. That value is lower-cased like Type,
        /// so mixed-case input never reaches the markup unchanged.
        /// </summary>
        protected string param = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
          PrepareResources(typeof(SLPubList));
          if ( Request.QueryString.Get("Type")!=null)
          {
            this.btnlistType=Request.QueryString[ "Type" ].ToString().ToLower();
          }
            if (Request.QueryString.Get("Param") != null)
            {
                this.param = Request.QueryString["Param"].ToString().ToLower();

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
		
		}
		#endregion
        protected System.Web.UI.WebControls.Literal ltscript;
	}
}
