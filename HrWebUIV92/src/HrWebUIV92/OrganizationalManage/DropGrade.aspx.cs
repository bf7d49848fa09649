/*
 * Confirms and deletes one or more grades whose GUIDs arrive comma-separated in the DeleteItemsID
 * request parameter. On the first request the page lists the grade names. When the confirm button
 * is clicked it deletes the grades in order, stopping with a warning at the first grade that still
 * has job levels or whose deletion throws. If every grade is deleted, it writes script that sets
 * m_dictReturn and closes the window.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

    using Kingdee.ERP.HRMS;
    using Kingdee.ERP.HRMS.Common;

    public class DropGrade : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Events are wired from Page.Init, so InitializeComponent runs before Load and the click
        /// handler is attached before postback events fire.
        /// </summary>
        public DropGrade()
        {
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(DropGrade));
            if (!IsPostBack)
            {
                string strDeletes = Request.Params["DeleteItemsID"];
                // Empty segments are skipped below, so "a,,b," yields two ids; a segment that is
                // not a GUID makes new Guid throw FormatException.
                string[] strID = strDeletes.Split(new char[] { ',' });

                foreach (string strSubID in strID)
                {
                    if (strSubID != null && strSubID != "" && strSubID != string.Empty)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade c = new Grade(new Guid(strSubID));
                        if (c != null)
                        {
                            if (ltDeleteItemInfo.Text != "")
                                ltDeleteItemInfo.Text += ",";
                            // Names are HTML-encoded before going into the Literal, and a comma is
                            // added only once the text is already non-empty.
                            ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(c.Name);
                        }
                        else
                        {
                            throw new Exception(strSubID);
                        }
                    }
                }
            }
        }
        #region
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        /// <summary>
        /// The id list is read again from the request rather than from page state, so the parameter
        /// must still be present on the postback.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string strDeletes = Request.Params["DeleteItemsID"];
            string[] strID = strDeletes.Split(new char[] { ',' });

            foreach (string strSubID in strID)
            {
                if (strSubID != null && strSubID != "" && strSubID != string.Empty)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade c = new Grade(new Guid(strSubID));
                    if (c != null)
                    {
                        // A grade with any job levels is refused; the return leaves grades earlier
                        // in the list already deleted and later ones untouched.
                        if (c.JobLevels.Count > 0)
                        {
                            //职等[" + c.Name + "]已经被运用，不能删除！
                            string falultMessage = HRResource.GetResource("职等[", "009019029684") + c.Name + HRResource.GetResource("]已经被运用，不能删除！", "009019029685");
                            //删除职等失败！
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("删除职等失败！", "009019029683"), falultMessage));
                            return;
                        }
                        else
                        {
                            try
                            {
                                c.DeleteGrade();
                            }
                            catch (Exception er)
                            {
                                // The exception text becomes the warning detail, and as above
                                // processing stops at this grade.
                                string errmsg = er.Message;
                                //删除职等失败！
                                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("删除职等失败！", "009019029683"), errmsg));
                                return;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(strSubID);
                    }
                }
            }
            // Reached only when every listed grade was deleted without a refusal or exception.
            WindowClose();
        }

        private void WindowClose()
        {

            // The script is rendered through the ltscript Literal and sets m_dictReturn to true
            // before closing the window.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
