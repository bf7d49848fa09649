/*
 * Code-behind for a dialog with OK and Cancel buttons whose captions come from localized
 * resources; it keeps an integer default type in ViewState, which must be stored before it is
 * read.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseManage;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Microsoft.Win32;
using Base.Security;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.Web.HR;

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionTitleSetDefault : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// Kept in ViewState so it survives postbacks. The getter throws a localized exception when
        /// nothing was stored, and int.Parse throws if the stored value is not an integer.
        /// </summary>
        protected int m_defaultType
        {
            set
            {
                ViewState["DefaultType"] = value;
            }
            get
            {
                if (ViewState["DefaultType"] != null)
                {
                    return int.Parse(ViewState["DefaultType"].ToString());
                }
                else
                {
                    throw new Exception(HRResource.GetResource("defaultType 默认职称体系为空！", "009019030806"));
                }
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionTitleSetDefault));
        }
        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit so the Load handler and the button captions are in place
            // during initialization.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
    }
}
