/*
 * Confirmation page for deleting level scores. The first load validates and stores a
 * comma-separated DeleteItemsID list and shows the matching names. Save deletes each ID in turn,
 * sends the user to an error page on any failure, and otherwise emits script that closes the
 * window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.AppraisalBase
{
    public class LevelScoreDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected LinkButton lbnSave;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;

        /// <summary>
        /// Returns Guid.Empty until a value is stored.
        /// </summary>
        protected Guid levelscoreID
        {
            get
            {
                if (ViewState["levelscoreID"] != null)
                    return (Guid)ViewState["levelscoreID"];
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["levelscoreID"] = value;
            }
        }
        /// <summary>
        /// Parsed only on the first load and not kept in ViewState, so it is 0 on postbacks.
        /// </summary>
        protected int pageType;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(LevelScoreDrop));
            if (!IsPostBack)
            {
                if (Request.QueryString["pageType"] != null && Request.QueryString["pageType"] != "")
                {
                    // Convert.ToInt32 throws on a non-numeric value.
                    pageType = System.Convert.ToInt32(Request.QueryString["pageType"]);
                }
                if (Request.QueryString["DeleteItemsID"] == null || Request.QueryString["DeleteItemsID"] == "")
                    return;

                string strIDs = Request.QueryString["DeleteItemsID"];
                // One malformed entry rejects the whole list, and nothing is stored. lbnSave_Click
                // then finds no stored list, and the resulting exception goes to its catch, which
                // redirects.
                if (!IsGuidList(strIDs))
                    return;
                ViewState["levelscoreIDs"] = strIDs;

                //取得删除信息
                ltDeleteItemInfo.Text = LevelScore.GetNameByIds(strIDs);
            }
        }
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers and button texts are set up before base.OnInit.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);

            this.Load += new System.EventHandler(Page_Load);

            this.imgHightLevel.Text = HRResource.GetResource("高级", "009036040665");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            string strIDs;
            string[] arrIDs;
            Guid gdLevelScoreId = Guid.Empty;
            try
            {
                // IDs are deleted one by one in list order, so a failure partway leaves the
                // earlier deletions in place.
                strIDs = this.ViewState["levelscoreIDs"].ToString();
                arrIDs = strIDs.Split(',');
                for (int i = 0; i < arrIDs.Length; i++)
                {
                    if (arrIDs[i].Trim().Length == 0)
                        continue;
                    gdLevelScoreId = new Guid(arrIDs[i].Trim());
                    LevelScore ls = new LevelScore(gdLevelScoreId);
                    ls.Delete();
                }
            }
            catch (Exception err)
            {
                // The message and detail are URL-encoded separately and joined with "~" into the
                // single ErrMsg parameter.
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("删除失败！","009036040002"));
                string ErrDetail = Server.UrlEncode(err.Message);
                string strResponse = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrDetail;
                Response.Redirect(strResponse);
                return;
            }
            // Reached only when every deletion succeeded.
            WindowClose();
        }
        private void WindowClose()
        {
            // Sets m_dictReturn to true for the client and closes the window.
            this.ltscript.Text = "m_dictReturn =true; window.close();";
        }

        /// <summary>
        /// Blank entries are skipped, so "a,,b," is accepted, and an empty string returns true.
        /// </summary>
        private static bool IsGuidList(string ids)
        {
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length == 0)
                    continue;
                try
                {
                    new Guid(id.Trim());
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
