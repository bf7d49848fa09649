/*
 * Supplies the score range shown on the objective-appraisal help page. The range comes from the
 * minScore and maxScore query values, HTML-encoded before the markup shows them. When minScore is
 * missing or empty, both ends fall back to 0 and 100.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 客观评估说明
    /// </summary>
    public class ObjectiveAppraisalHelp : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close_1;
        protected string _min;
        protected string _max;

        #region 页面事件

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveAppraisalHelp));

            // Only minScore is tested; when it is present, maxScore is taken as given, even if it
            // is absent.
            if (Request.QueryString["minScore"] != null && Request.QueryString["minScore"] != string.Empty)
            {
                // Encoded because both values are emitted into the markup.
                _min = HttpUtility.HtmlEncode(Request.QueryString["minScore"]);
                _max = HttpUtility.HtmlEncode(Request.QueryString["maxScore"]);
            }
            else
            {
                _min = "0";
                _max = "100";
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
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

            btn_close_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009036039599");
        }
        #endregion

        #endregion
    }
}
