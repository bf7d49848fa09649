/*
 * Prepares a batch form for extending a term. On the first request it sets the allowed range of
 * the time-length up/down control and the localized captions of the confirm and cancel buttons;
 * postbacks do nothing here.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.Common.ValueObject;

namespace HSWebUI.HumanManage
{
    /// <summary>
    /// 批量延期年限。
    /// </summary>
    public class ContractRenewal_Batch : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown kudTimeLength;
        #region Page_Load 与 Page_Init
        #region Web 窗体设计器生成的代码
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        #endregion
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // The length may be from 0 to 7000 (1000 * 7). Zero is accepted.
                kudTimeLength.Min = 0;
                kudTimeLength.Max = 1000 * 7;

                // The captions are set only on the first request, so postbacks keep whatever the
                // controls carry from then.
                imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
                imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            }
        }
    }
}
