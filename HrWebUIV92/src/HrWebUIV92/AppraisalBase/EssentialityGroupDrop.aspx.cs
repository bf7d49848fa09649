/*
 * Confirmation dialog for deleting an essentiality group. The first load reads groupId from the
 * request, keeps it in view state and shows the group name HTML-encoded; a missing or empty id
 * leaves the page without a name. On confirm, the group is deleted only if it holds no
 * essentiality levels and no solution refers to it. Otherwise, or when Delete throws, the browser
 * goes to the shared error page with its two messages joined by '~'. After a successful delete,
 * script written into ltscript sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.AppraisalBase
{
    public class EssentialityGroupDrop : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;

        #region Property
        /// <summary>
        /// Kept in view state so the id read on the first load is still known on the confirm
        /// postback; the getter parses the stored value back into a Guid.
        /// </summary>
        protected Guid GroupID
        {
            get
            {
                return new Guid(ViewState["GroupID"].ToString());
            }
            set
            {
                ViewState["GroupID"] = value;
            }
        }
        #endregion
        #region OnLoad

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EssentialityGroupDrop));
            if (!Page.IsPostBack)
            {               
                if (Request.Params["groupId"] == null || Request.Params["groupId"] == "")
                {

                    return;
                }
                GroupID = new Guid(Request.Params["groupId"]);
                EssentialityGroup grp = new EssentialityGroup(GroupID);
                ltDeleteItemInfo.Text = Server.HtmlEncode(grp.Name);
            }
        }

        #endregion
        #region OnInit

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");// 高级
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");//确定
        }

        #endregion
        #region 点击执行删除
        /// <summary>
        /// 点击执行删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The checks run in this order, so a group that both holds levels and is referenced by
            // a solution gets the levels message.
            if (EssentialityGroup.IsExistEssentiality(GroupID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("分组下存在重要性等级不能删除！", "009036040637")) + "~" + Server.HtmlDecode(HRResource.GetResource("请先删除该分组下的重要性条目，再删除该分组！", "009036040636")));// 分组下存在重要性等级不能删除！ 请先删除该分组下的重要性条目，再删除该分组！
                return;
            }
            if (EssentialityGroup.IsExistRefSolution(GroupID)) 
            {
                // Only the first part of the message is filled here; the part after '~' is empty.
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("分组以被方案引用不能删除！", "009036040638")) + "~");//分组以被方案引用不能删除！
                return;
            }
                try
                {
                    EssentialityGroup grp = new EssentialityGroup(GroupID);
                    grp.Delete();
                }
                catch (Exception err)
                {
                    // Here both parts are URL-encoded, unlike the HTML-encoded messages above, and
                    // they are joined by '~' into the error page's ErrMsg value.
                    string ErrMsg = Server.UrlEncode(HRResource.GetResource("删除失败！", "009036040002"));//删除失败
                    string EncodeMsg = Server.UrlEncode(err.Message);

                    string strUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + EncodeMsg;

                    Response.Redirect(strUrl);
                    return;
                }
                WindowClose();
            }
        #endregion
        #region 关闭窗口
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
        {
            // The text is emitted as script through the literal, so it runs in the browser only
            // when this postback's response renders.
            this.ltscript.Text = "m_dictReturn =true; window.close();";
        }
        #endregion
    }
    }
