/*
 * Two-step dialog that deletes a position together with its lower positions. On first load it
 * redirects to the error page when the position is its unit's only principal position, has people
 * assigned, or has pending workflow. Otherwise it builds the question text and stores the lower
 * positions' names in ViewState. The first confirm click, while hdStatus is "0", deletes and
 * records the change and reports units left without a principal position. It then sets hdStatus to
 * "1", so the next click only closes the window.
 */
#region

using System;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.Utils;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    ///     组织结构管理页面
    /// </summary>
    public class DropPosition : KDBasePage
    {
        #region Fields

        protected KDErpButton imgHightLevel;
        protected Guid m_id;
        protected Literal ltdelmsg;
        protected Literal ltscript;
        protected KDErpButton imgBtnSure;
        protected HtmlInputHidden hdStatus;
        protected string info;
        protected string detailInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Events are wired from Init through the constructor. The constructor subscribes
        /// Page_Init, which prepares resources and then calls InitializeComponent.
        /// </summary>
        public DropPosition()
        {
            Page.Init += Page_Init;
        }

        #endregion

        #region Event Handlers

        private void Page_Load(object sender, EventArgs e)
        {
            // The position id is taken from the query on every request, including the confirm
            // postback.
            m_id = new Guid(Request.QueryString["id"]);
            if (!IsPostBack)
            {
                // The value "0" means the deletion has not run yet; imgBtnSure_Click switches it
                // to "1".
                hdStatus.Value = "0";
                var pos = new Position(m_id);
                // A principal position can be deleted only while its unit has more than one. A
                // count of 1 redirects to the error page.
                if (pos.IsOrgUnitPrincipal && Position.GetInUnitPrincipalCount(m_id) <= 1)
                {
                    string sErrTitle = HRResource.GetResource("该职位[", "009019029708") + pos.Name +
                                       HRResource.GetResource("] 不能被删除！", "009019029709");
                    string sErrContent =
                        HRResource.GetResource("当组织单元负责人职位只有一个时就不能再删除了！", "009019029710");
                    // The error page receives the title and the content joined by '~' in ErrMsg.
                    string Url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrTitle + "~" + sErrContent;
                    Response.Redirect(Url);
                    return;
                }
                // 如果职位挂人不能删除
                if ((pos.Owners.Count) > 0)
                {
                    string sErrTitle = HRResource.GetResource("删除职位有误！", "009019029715");
                    string sErrContent = HRResource.GetResource("职位[", "009019029712") + pos.Name +
                                         HRResource.GetResource("]已经分配人员，不能删除！", "009019029711");
                    string Url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrTitle + "~" + sErrContent;
                    Response.Redirect(Url);
                    return;
                }
                DataTable workFlowTable = Position.GetRelatedTransation(pos.Code, 0);
                if (workFlowTable.Rows.Count > 0)
                {
                    string sErrTitle = HRResource.GetResource("删除职位有误！", "009019029715");
                    string sErrContent = HRResource.GetResource(
                        "该职位或其下级职位有未生效的工作流业务，不能被删除！", "009019029719");
                    // This redirect also adds linkName and positionid parameters for the error
                    // page.
                    string Url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrTitle + "~    " + sErrContent +
                                 "&linkName=doredployinfo&positionid=" + pos.ID.ToString();
                    Response.Redirect(Url);
                    return;
                }

                // The test counts NextPositions, while the names listed come from SubPositions.
                if (pos.NextPositions.Count > 0)
                {
                    PositionCollection subPositions = pos.SubPositions;
                    var subPosInfo = new StringBuilder();

                    foreach (Position subPos in subPositions)
                    {
                        subPosInfo.Append("<br>");
                        subPosInfo.Append(subPos.FullName);
                    }

                    // Stored so the confirm postback can list the deleted lower positions. It is
                    // the empty string when there are none.
                    ViewState["subPosInfo"] = subPosInfo;
                    info = HRResource.GetResource("职位[", "009019029712") + pos.Name +
                           HRResource.GetResource("] 包含下级，是否全部删除？", "009019029713");
                    detailInfo = HRResource.GetResource("下级职位：", "009036057740") + subPosInfo;

                    return;
                }
                info = HRResource.GetResource("是否删除职位", "009019029714") + pos.Name + "?";
                detailInfo = "";
                ViewState["subPosInfo"] = "";
            }
        }

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            if (hdStatus.Value == "0")
            {
                var pos = new Position(m_id);
                Guid lastUnitId = default(Guid);
                var noPrincipalUnits = new StringBuilder();
                // Lower positions are read before the deletion, so the same list serves both the
                // owner check and the later scan for units without a principal.
                PositionCollection subPositions = pos.SubPositions;
                //下级职位已分配人员时不能删除
                foreach (Position subPos in subPositions)
                {
                    if (subPos.Owners.Count > 0)
                    {
                        string sErrTitle = Server.UrlEncode(HRResource.GetResource("删除职位有误！", "009019029715"));
                        string sErrContent =
                            Server.UrlEncode(HRResource.GetResource("职位[", "009019029712") + pos.Name +
                                             HRResource.GetResource("]的下级职位已分配人员，不能删除！", "009036057756"));
                        string Url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrTitle + "~" + sErrContent;
                        Response.Redirect(Url);
                        return;
                    }
                }

                // DeletePosition is called on the recorder before QuashWithSub removes the
                // position and its lower positions. Record runs later, after the result text is
                // built.
                var recorder = new PositionRecorder();
                recorder.OperatorID = WebUtils.CurrentUser.ID;
                recorder.DeletePosition(pos);
                pos.QuashWithSub();

                //收集没有负责人职位的组织单元
                bool isFirst = true;
                // A principal check runs only when OrgUnitID differs from the previous lower
                // position's unit. Adjacent positions of one unit are therefore checked once, and
                // units A, A, B, A give three checks.
                foreach (Position subPos in subPositions)
                {
                    if (isFirst)
                    {
                        lastUnitId = subPos.OrgUnitID;
                        if (Position.GetInUnitPrincipalCount(subPos.ID) < 1)
                        {
                            noPrincipalUnits.Append("<br>");
                            noPrincipalUnits.Append(subPos.OrgUnitFullName);
                        }
                        isFirst = false;
                    }
                    else
                    {
                        Guid unitId = subPos.OrgUnitID;
                        if (unitId != lastUnitId)
                        {
                            if (Position.GetInUnitPrincipalCount(subPos.ID) < 1)
                            {
                                noPrincipalUnits.Append("<br>");
                                noPrincipalUnits.Append(subPos.OrgUnitFullName);
                            }
                            lastUnitId = unitId;
                        }
                    }
                }

                string unitInfo = noPrincipalUnits.ToString();
                info = HRResource.GetResource("职位[", "009019029712") + pos.Name +
                       HRResource.GetResource("] 删除成功！", "009036057746");
                if (noPrincipalUnits.ToString() != string.Empty)
                {
                    unitInfo = HRResource.GetResource("无负责人职位的组织单元:", "009020057773") + unitInfo + "<br><br>";
                }
                // Adds a heading to the saved list only when lower positions existed.
                if (ViewState["subPosInfo"].ToString() != string.Empty)
                {
                    ViewState["subPosInfo"] = HRResource.GetResource("成功删除的下级职位:", "009036057744") +
                                              ViewState["subPosInfo"].ToString();
                }
                detailInfo = unitInfo + ViewState["subPosInfo"].ToString();
                recorder.Record();
                // Staffing history for the deleted position is removed last, after Record.
                PositionSettingHistory.DeletePositionSettingByPosId(m_id);
                // With hdStatus at "1", the next click of the same button closes the window
                // instead of deleting again.
                hdStatus.Value = "1";
                return;
            }
            // Reached only while hdStatus is "1", that is, after a successful deletion.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        #endregion

        #region Web Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnSure.Click += imgBtnSure_Click;
            Load += Page_Load;
            imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        private void Page_Init(object sender, EventArgs e)
        {
            // Resources are prepared before InitializeComponent sets the localized button texts.
            PrepareResources(Type.GetType("HrWebUIV92.OrganizationalManage.DropPosition"));
            InitializeComponent();
        }

        #endregion
    }
}
