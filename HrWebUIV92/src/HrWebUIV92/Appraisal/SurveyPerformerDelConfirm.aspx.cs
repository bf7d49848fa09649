/*
 * Backs a confirmation dialog for deleting a survey performer. On every load it puts the
 * PerformerName query value into performerName for the markup. At init it sets localized captions
 * on the OK and advanced buttons.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    public class SurveyPerformerDelConfirm : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_Sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_HightLevel;

        /// <summary>
        /// HTML-encoded with HttpUtility.HtmlEncode before the markup uses it. It is read from the
        /// query string on every request, postbacks included.
        /// </summary>
        protected string  performerName;
        private void Page_Load(object sender, System.EventArgs e)
        {
            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(SurveyPerformerDelConfirm));
            #endregion

            performerName = HttpUtility.HtmlEncode(Request.QueryString["PerformerName"].ToString());
            
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The button captions are set in InitializeComponent, which runs before base.OnInit.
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
            this.Load += new System.EventHandler(this.Page_Load);

            this.btn_Sure.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_HightLevel.Text =  HRResource.GetResource("高级", "009036044228");
        }
        #endregion

    }
}
