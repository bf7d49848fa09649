/*
 * A dialog that copies performance targets (KPIs) from a chosen source period and group into the
 * target group given in the request. Page_Load first builds the permission-filtered range codes.
 * It then fills a tree: one top node per period group, with one child per solution, and each child
 * loads CopyKPIDetail.aspx for its period into the right-hand frame. If the target group already
 * references KPIs, it alerts and closes the window. On confirm, btnSave_click runs Save through
 * RunInTransaction. Save reads the source period and group from hidden fields, checks that both
 * solutions' weight and send modes are compatible, and copies categories and KPIs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.BusinessEntities;
using Kingdee.ERP.HRMS.BusinessFacade.BaseData;
using Kingdee.ERP.HRMS.BusinessFacade.SecuritySystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;

namespace HR_APPWeb.Appraisal
{
    public class CopyKPI : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Page_Load clears this on every request, so a script set by an earlier postback does not
        /// run again. The handlers write plain JavaScript into it to alert, close the window or
        /// re-enable the button.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution solution;
        /// <summary>
        /// Save reads periodID as the source period and FromGroupID as the source group. An empty
        /// or malformed value makes new Guid throw FormatException, which btnSave_click catches and
        /// shows.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden periodID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden FromGroupID;

        /// <summary>
        /// Page_Load sets this from the query string, or to Guid.Empty when it is absent. Save
        /// relies on it because ASP.NET raises Load before the button's Click event on the same
        /// postback.
        /// </summary>
        private Guid _toPeriodId;
        private Guid _periodId;

        #region 页面属性
        /// <summary>
        /// The Request indexer looks in the query string, form, cookies and server variables. A
        /// missing or empty value gives "", which skips the existing-KPI check in Page_Load and
        /// makes new Guid("") throw in Save.
        /// </summary>
        protected string GroupID
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return Request["groupid"];
                }
                return "";
            }
        }
        #endregion

        /// <summary>
        /// An examtype of "0" selects the first permission item, and any other value selects the
        /// second. The user's ranges for that item later restrict which solutions AddSubNode lists.
        /// </summary>
        private string[] GetRangeCodes()
        {
            Guid permItemId;
            if (Request["examtype"].ToString() == "0")
            {
                permItemId = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");
            }
            else
            {
                permItemId = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");
            }
            return WebUtils.GetUserPermissionRanges(permItemId);
        }
        /// <summary>
        /// Filled in Page_Load before Init_TreeView, because AddSubNode passes it into every
        /// solution query.
        /// </summary>
        string[] _rangeCodes;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HR_APPWeb.Appraisal.CopyKPI));
            int beginTick = SystemManager.K3Log.LogStart(this);
            btn_sure.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel.Text = HRResource.GetResource("取消", "009036039579");
            ltscript.Text = "";
            //读取允许查看的权限
            _rangeCodes = GetRangeCodes();

            #region 数据初始化

            // The tree is rebuilt on every request, including postbacks, so every load runs one
            // period query plus one solution query per period row.
            GatherPeriods mgr = new GatherPeriods();
            DataTable dt = mgr.GetAllPeriods();

            Init_TreeView(dt);

            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                _toPeriodId = new Guid(Request.QueryString["periodId"]);
            }
            else
            {
                this._toPeriodId = Guid.Empty;
            }

            PeriodKPI obj = new PeriodKPI();
            // The length test short-circuits, so a Guid is only parsed from a non-empty groupid.
            // When the group already has KPIs, the dialog alerts and closes itself, but the rest
            // of the page still renders.
            if (GroupID.Length > 0 && obj.IsPeriodGroupExistKPI(new Guid(GroupID)))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("当前周期已引用了绩效目标，不能复制绩效目标", "009036040957") + "');window.close();";

            }

            #endregion
            SystemManager.K3Log.LogEnd(beginTick, 0);
        }

        /// <summary>
        /// 初始化树结构
        /// </summary>
        /// <param name="dt"></param>
        private void Init_TreeView(DataTable dt)
        {
            // Each period row becomes a top-level node whose ID is FID, and AddSubNode then hangs
            // that period's solutions under it.
            DataRow[] drs = dt.Select();
            for (int i = 0; i < drs.Length; i++)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode tn = new Kingdee.Web.UI.WebControls.KDTreeNode();
                tn.ID = drs[i]["FID"].ToString();
                tn.Text = drs[i]["FName"].ToString();
                tn.Target = "frmright";
                kdtreeview.Nodes.Add(tn);
                AddSubNode(tn, drs[i]["FID"].ToString());
            }
        }

        private void AddSubNode(Kingdee.Web.UI.WebControls.KDTreeNode parentNode, string parentId)
        {
            
            GatherPeriods mgr = new GatherPeriods();
            // examtype must parse as an int here. Solutions are filtered by parent period, exam
            // type and the permission range codes.
            DataTable dt = mgr.GetSolutionList(parentId, int.Parse(Request["examtype"]), _rangeCodes);
            DataRow[] drs = dt.Select();
            for (int i = 0; i < drs.Length; i++)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode tn = new Kingdee.Web.UI.WebControls.KDTreeNode();
                tn.ID = drs[i]["PeriodID"].ToString();
                tn.Text = drs[i]["SolutionName"].ToString();
                tn.Target = "frmright";
                // For a row with PeriodID X the link is "CopyKPIDetail.aspx?periodId=X", opened in
                // the frmright frame.
                tn.NavigateUrl = _url + "?periodId=" + drs[i]["PeriodID"].ToString();
                parentNode.Nodes.Add(tn);
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure.Click += new System.EventHandler(this.btnSave_click);
        }
        #endregion

        /// <summary>
        /// 在事务中复制绩效目标
        /// </summary>
        private void btnSave_click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception thrown inside Save, including its validation exceptions, reaches
                // the catch below through trans.Run.
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionDelegate saveDelegate = new RunInTransactionDelegate(Save);
                trans.Run(saveDelegate);
            }
            catch (Exception ex)
            {
                // Shows the exception message as a warning and re-enables btn_sure, so the user
                // can choose another source and try again.
                this.Page.RegisterClientScriptBlock("", ShowMessage.ShowMsg("warn", "", ex.Message, ""));
                ltscript.Text = "document.all.btn_sure.disabled = false;";
                return;
            }
            // pageReturnValue = true tells the opening window that the copy happened before this
            // one closes.
            ltscript.Text = "pageReturnValue = true;alert('" + HRResource.GetResource("复制成功！", "009036040960") + "');window.close();";
        }

        /// <summary>
        /// 校验两个方案的设置后，把来源组的绩效目标复制到当前组
        /// </summary>
        private void Save()
        {
            // Source ids come from hidden form fields; the target group comes from the request and
            // the target period from Page_Load.
            _periodId = new Guid(periodID.Value);
            Guid fromGroupId = new Guid(FromGroupID.Value);
            Guid toGroupId = new Guid(GroupID);

            Period fromPeriod = Period.GetPeriod(_periodId);
            Solution fromSolution = fromPeriod.Solution;
            Period toPeriod = Period.GetPeriod(_toPeriodId);
            Solution toSolution = toPeriod.Solution;
            PeriodKPI periodKPI = new PeriodKPI();

            ObjectiveWeightEnum weightType = fromSolution.ObjectiveWeightType;
            TypeAndSendEnum sendType = fromSolution.KPICategoryAndSendType;
            // For a finished source period, the weight and send types come from the history
            // snapshot instead of the live solution. EssentialityGroupId below is still taken from
            // fromSolution.
            if (fromPeriod.Status == PeriodStatus.Finished)
            {
                //已完成的周期取历史周期中的设置
                HistoryPeriod history = HistoryPeriod.GetHistoryPeriod(_periodId);
                weightType = history.ObjectiveWeightType;
                sendType = history.KPICategoryAndSendType;
            }

            // Only the direction from form mode 1 into form mode 0 is rejected; a copy from 0 into
            // 1, or between equal modes, passes.
            if (fromPeriod.ObjectiveFormMode == 1 && toPeriod.ObjectiveFormMode == 0)
            {
                throw new Exception(HRResource.GetResource("您要复制的绩效目标来源于“可配置评估表”模式，不能复制到“固定评估表”模式的考核周期中。", "009036041996"));
            }
            // Both the weight type and the essentiality group must match exactly; a difference in
            // either one rejects the copy.
            if (weightType != toSolution.ObjectiveWeightType || fromSolution.EssentialityGroupId != toSolution.EssentialityGroupId)
            {
                throw new Exception(HRResource.GetResource("所选方案和当前方案的“目标权重填写方式”不完全一样，不能复制绩效目标", "009036040961"));
            }
            // A controlled target demands an identical source mode. For example, a
            // UnifiedSendByGroup source into a UnifiedSendControlled target stops here, although
            // it would pass the two checks that follow.
            if (toSolution.KPICategoryAndSendType == TypeAndSendEnum.UnifiedSendControlled && sendType != toSolution.KPICategoryAndSendType)
            {
                throw new Exception(HRResource.GetResource("所选方案和当前方案的“下达目标方式的模式控制”不一致！", "009036040965"));
            }
            // The target's send type must be one of the four unified modes. The check at 214
            // applies the same rule to the source's send type.
            if (toSolution.KPICategoryAndSendType != TypeAndSendEnum.UnifiedSend
                && toSolution.KPICategoryAndSendType != TypeAndSendEnum.UnifiedSendByCategory
                && toSolution.KPICategoryAndSendType != TypeAndSendEnum.UnifiedSendByGroup
                && toSolution.KPICategoryAndSendType != TypeAndSendEnum.UnifiedSendControlled)
            {
                throw new Exception(HRResource.GetResource("所选方案的“下达目标方式的模式控制”不是统一下达绩效目标，不能复制绩效目标", "009036040962"));
            }
            if (sendType != TypeAndSendEnum.UnifiedSend
                && sendType != TypeAndSendEnum.UnifiedSendByCategory
                && sendType != TypeAndSendEnum.UnifiedSendByGroup
                && sendType != TypeAndSendEnum.UnifiedSendControlled)
            {
                throw new Exception(HRResource.GetResource("当前方案的“下达目标方式的模式控制”不是统一下达绩效目标，不能复制绩效目标", "009036040963"));
            }

            // Category copying runs only when the groups differ. The target's categories are
            // deleted before the copy, and doing that for the same group would delete the
            // categories the copy reads from.
            if (fromGroupId != toGroupId)
            {
                PeriodKPICategory category = new PeriodKPICategory();
                category.DeleteByGroup(toGroupId);
                category.CopyByGroup(fromGroupId, toGroupId);
                PeriodKPICategoryGroup fromGroup = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(fromGroupId);
                PeriodKPICategoryGroup toGroup = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(toGroupId);
                // The target group object takes the source group's SetWeightFlag.
                toGroup.SetWeightFlag = fromGroup.SetWeightFlag;
            }
            // KPIs are copied on every successful path, including when source and target are the
            // same group.
            periodKPI.CopyByGroupID(fromGroupId, toGroupId);
        }

        /// <summary>
        /// Base page for the child node links built in AddSubNode.
        /// </summary>
        string _url = "CopyKPIDetail.aspx";
    }
}
