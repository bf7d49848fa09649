/*
 * Frameset page that decides what the right frame shows. With a SelectedNodeID, it loads the
 * standards of that salary item. Without one, it loads the standard-item list of the scheme in
 * state 0. Every load rereads the request and keeps the values in ViewState for the markup.
 */
using System;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;


namespace Kingdee.HR_SLWeb.SLSystem
{
    public partial class SLPointStandardFrameset : KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeID;

        /// <summary>
        /// Empty when no scheme has been stored. In that case the default right-frame URL ends with
        /// an empty schemeID.
        /// </summary>
        public string SchemeID
        {
            get
            {
                if (ViewState["SchemeID"] == null)
                {
                    return "";
                }
                return ViewState["SchemeID"].ToString();
            }
            set
            {
                ViewState["SchemeID"] = value;
            }
        }

        public string SelectedNodeID
        {
            get
            {
                if (ViewState["SelectedNodeID"] == null)
                {
                    return string.Empty;
                }
                return ViewState["SelectedNodeID"].ToString();
            }
            set
            {
                ViewState["SelectedNodeID"] = value;
            }

        }

        public string FrmRightURL
        {
            get
            {
                if (ViewState["FrmRightURL"] == null)
                {
                    return string.Empty;
                }
                return ViewState["FrmRightURL"].ToString();
            }
            set
            {
                ViewState["FrmRightURL"] = value;
            }

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLPointStandardFrameset));
            int BeginTime = SystemManager.K3Log.LogStart(this);
            // Read on every request. If the parameter is missing, the value already in ViewState
            // is kept.
            if (Request["schemeID"] != null)
            {
                SchemeID = Request["schemeID"].ToString();
            }
            //默认值为null
            if (Request["SelectedNodeID"] != null)
            {
                SelectedNodeID = Request["SelectedNodeID"].ToString();
                // For example, SelectedNodeID "abc" gives
                // "SLPointStandardSLPoint.aspx?fStandardSItemID=abc", which the standards page
                // reads as its item id.
                FrmRightURL = "SLPointStandardSLPoint.aspx?fStandardSItemID=" + SelectedNodeID;
            }
            else
            {
                // Used whenever no node is selected, and always passes FState=0 along with the
                // current SchemeID.
                FrmRightURL = "SLStandardItem.aspx?FState=0&schemeID=" + SchemeID;

            }
            // Always reached, because this method has no early return between LogStart and LogEnd.
            SystemManager.K3Log.LogEnd(BeginTime, 0);

        }        

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
