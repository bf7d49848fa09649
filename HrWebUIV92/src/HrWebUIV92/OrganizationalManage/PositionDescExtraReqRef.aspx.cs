/*
 * Confirmation dialog for permanently removing one or more extra requirement entries from a
 * position. The Mode, PositionID and ExtraReqID request values are checked on every load and again
 * on confirm, and ExtraReqID is a comma-separated list of GUIDs. The first load builds a title
 * naming the position and a numbered, HTML-encoded list of the entries' titles. The confirm button
 * drops each listed entry, then emits a script that sets m_dictReturn to true and closes the
 * window. Only Mode Drop gets past the first load.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 职务任职要求删除
    /// </summary>
	public class PositionDescExtraReqRef : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        /// <summary>
        /// 检测
        /// </summary>
        /// <param name="paramName">参数</param>
        /// <param name="message">消息</param>
        private void Assert(string paramName, string message)
        {
            //检测
            if (Request[paramName] == null || Request[paramName] == string.Empty)
            {
                // A missing value and an empty string are treated alike; the single-string
                // ArgumentNullException constructor takes its argument as the parameter name, so
                // the localized text lands there.
                throw new ArgumentNullException(message);
            }
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionDescExtraReqRef));

            // These checks also run on postbacks, so a confirm click whose request lacks any of
            // the three values fails before anything is dropped.
            Assert("Mode", HRResource.GetResource("参数Mode不应该为空!","009019030423"));
            Assert("PositionID", HRResource.GetResource("参数PositionID不应该为空!","009019030430"));
            Assert("ExtraReqID", HRResource.GetResource("参数ExtraReqID不应该为空!","009019030457"));

            if (!IsPostBack)
            {
                // The position is loaded here only so its name can appear in the bold part of the
                // title.
                Position position = new Position(new Guid(Request["PositionID"]));



                // Any Mode other than Drop, including Del, throws on the first request, so the
                // dialog only opens for drops.
                if (Request["Mode"] == "Drop")
                {
                    //2006-4-21 增加多语言
                    ltTitle.Text = HRResource.GetResource("确定要从职位","009019030458") + "<b>" + position.Name + "</b>" + HRResource.GetResource("中永久删除下列任职要求吗?","009019030459");
                }
                else
                {
                    throw new ArgumentNullException(HRResource.GetResource("参数Mode的类型不匹配!","009019030429"));
                }

                // Splitting keeps empty pieces, so 'a,,b,' gives four parts, two of them empty;
                // the loop skips parts that are blank after trimming.
                string[] arrExtraReqID = Request.Params["ExtraReqID"].Split(new char[] { ',' });
                ltDeleteItemInfo.Text = string.Empty;
                for (int i = 0; i < arrExtraReqID.Length; i++)
                {
                    if (arrExtraReqID[i].Trim() == string.Empty)
                    {
                        continue;
                    }

                    PositionDescExtraReq posExtraReq = PositionDescExtraReq.GetInstance(new Guid(arrExtraReqID[i]));
                    // The number shown is i + 1 over the raw split array, so skipped empty parts
                    // leave gaps: for 'a,,b' the titles are numbered 1 and 3. Titles are
                    // HTML-encoded because the literal renders its text as raw markup.
                    ltDeleteItemInfo.Text += (i + 1) + " : " + HttpUtility.HtmlEncode(posExtraReq.Title) + "<br>";
                }
            }
        }

        #region Web 窗体设计器生成的代码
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>","009019028938");
            imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The checks repeat because the click is handled on a postback, where the
            // first-request branch of Page_Load did not run.
            Assert("Mode", HRResource.GetResource("参数Mode不应该为空!","009019030423"));
            Assert("PositionID", HRResource.GetResource("参数PositionID不应该为空!","009019030430"));
            Assert("ExtraReqID", HRResource.GetResource("参数ExtraReqID不应该为空!","009019030457"));

            string[] arrExtraReqID = Request.Params["ExtraReqID"].Split(new char[] { ',' });
            Position position = new Position(new Guid(Request["PositionID"]));

            for (int i = 0; i < arrExtraReqID.Length; i++)
            {
                if (arrExtraReqID[i].Trim() == string.Empty)
                {
                    continue;
                }
                if (Request["Mode"] == "Del")
                {

                }
                else if (Request["Mode"] == "Drop")
                {
                    // Entries are loaded and dropped one at a time; an exception on a later ID
                    // leaves the earlier drops in place and the window stays open.
                    PositionDescExtraReq posExtraReq = PositionDescExtraReq.GetInstance(new Guid(arrExtraReqID[i]));

                    posExtraReq.Drop();

                }
                else
                {
                    // An unknown Mode throws at the first non-empty ID, before any entry is
                    // dropped.
                    throw new ArgumentNullException(HRResource.GetResource("参数Mode的类型不匹配!","009019030429"));
                }
            }
            
            // Reached only when every listed entry was processed without an exception.
            WindowClose();
        }
        private void WindowClose()
        {
            // The literal emits this script into the response; it sets the page-level m_dictReturn
            // to true and then closes the dialog window.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
	}
}
