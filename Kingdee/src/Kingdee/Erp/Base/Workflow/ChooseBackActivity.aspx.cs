/*
 * Lists the activities that flowed into a given activity instance so the user can pick where a
 * concurrent flow goes back to. On the first request Page_Load reads the activityInstId request
 * value and looks the instance up through the workflow client. It keeps the instance's process id,
 * process-instance id and the participant flag in view state. Every request then calls DataBind on
 * the grid, whose GetDataSource event picks one of two builders: one row per incoming activity
 * with its distinct participants joined, or one row per distinct participant.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Util.Caching;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HR.Services;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.CommonLibrary;

#endregion //using

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 文件名：ChooseBackActivity.aspx.cs
    /// 文件功能描述：并发活动回退选择
    /// </summary>
    public class ChooseBackActivity : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Stored as a bool in view state and read back by parsing its string form; a missing or
        /// empty entry reads as false, so the activity list is the default.
        /// </summary>
        protected bool IsAllowChooseNextActivityParticipant
        {
            get
            {
                return (ViewState["IsAllowChooseNextActivityParticipant"] != null) && (ViewState["IsAllowChooseNextActivityParticipant"].ToString() != string.Empty) ? bool.Parse(ViewState["IsAllowChooseNextActivityParticipant"].ToString()) : false;
            }
            set
            {
                ViewState["IsAllowChooseNextActivityParticipant"] = value;
            }
        }        

        /// <summary>
        /// Reads as an empty string until the first request fills it from the activity instance;
        /// view state carries it across postbacks.
        /// </summary>
        protected string ProcessId
        {
            get
            {
                return (ViewState["ProcessId"] != null) && (ViewState["ProcessId"].ToString().Length > 0) ? ViewState["ProcessId"].ToString() : "";
            }
            set
            {
                ViewState["ProcessId"] = value;
            }
        }
        protected string ProcessInstId
        {
            get
            {
                return (ViewState["ProcessInstId"] != null) && (ViewState["ProcessInstId"].ToString().Length > 0) ? ViewState["ProcessInstId"].ToString() : "";
            }
            set
            {
                ViewState["ProcessInstId"] = value;
            }
        }
        #region 初始化
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("活动参与人", "009001024372");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("活动名称", "009001024373");
            // A page size of 1000 with the footer hidden keeps all incoming activities on one page
            // without pager controls.
            dgItemList.PageSize = 1000;
            dgItemList.ShowKDGridFooter = false;
            dgItemList.RegisteRequireGenerateAttribute("activityDefId", "FActivityDefId");
        }

        #endregion

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ChooseBackActivity));
            MyBanner1.text = HRResource.GetResource("并发活动列表", "009001024371");
            if (!IsPostBack)
            {
                InitialGrid();
                // 信息平台调用时需指明是否需要查询出活动参与者（Resources可能为多个）
                if ((Request["IsAllowChooseNextActivityParticipant"] != null) && (Request["IsAllowChooseNextActivityParticipant"].ToLower() == "true"))
                {
                    // The request value is compared case-insensitively, so only "true" in any
                    // casing switches the grid to participant rows; view state then keeps the
                    // choice for postbacks.
                    this.IsAllowChooseNextActivityParticipant = true;
                }//end if

                WfClientManager manager = new WfClientManager();
                ActivityInstance actInst = manager.Client.GetActivityInstance(Request["activityInstId"]);
                ProcessInstId = actInst.ProcessInstanceId;
                ProcessId = actInst.ProcessDefinitionId;
            }
            // Runs on every request, postbacks included, so the GetDataSource handler rebuilds the
            // rows from the workflow service each time.
            dgItemList.DataBind();
        }

        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            if (IsAllowChooseNextActivityParticipant)
            {
                this.InitNextActivityParticipantDataSource();
            }
            else
            {
                InitActivityDataSource();
            }
        }

        private void InitActivityDataSource()
        {
            WfClientManager manager = new WfClientManager();
            // Each returned row pairs one incoming activity definition with one resource, so an
            // activity with several participants arrives as several rows.
            DataTable dtIncomingActivityInst = manager.Client.GetIncomingActivityInstance(Request["activityInstId"]);
            if (dtIncomingActivityInst == null || dtIncomingActivityInst.Rows.Count == 0)
            {
                dgItemList.DataSource = new DataTable();
                return;
            }

            //activitydefid与activitydefname， resourceid与resourcename分别对应

            DataTable dtIncomingActivityInst2 = dtIncomingActivityInst.Clone();
            // Tracks activity names already emitted so each activity definition yields exactly one
            // output row, taken from its first occurrence.
            Hashtable htDefName = new Hashtable();
            foreach (DataRow row in dtIncomingActivityInst.Rows)
            {
                string defName = row["FActivityDefName"].ToString();

                if (!htDefName.ContainsKey(defName))
                {
                    // Single quotes are doubled so an activity name containing an apostrophe does
                    // not break the DataTable filter expression.
                    DataRow[] rows = dtIncomingActivityInst.Select("FActivityDefName='" + defName.Replace("'", "''") + "'");
                    Hashtable htResource = new Hashtable();
                    string nameString = "";
                    foreach (DataRow aRow in rows)
                    {
                        if (!htResource.Contains(aRow["FResourceId"].ToString()))
                        {
                            // Skips repeated resource ids and ends each name with a separator;
                            // e.g. rows for one activity with resources R1, R2, R1 give "R1;R2;".
                            nameString = nameString + aRow["FResourceName"].ToString() + ";";
                            htResource.Add(aRow["FResourceId"].ToString(), aRow["FResourceId"].ToString());
                        }
                    }
                    // The cloned table keeps the source column order, and this row assumes four
                    // columns: the joined names fill the first two, then the activity name and its
                    // definition id.
                    dtIncomingActivityInst2.Rows.Add(new object[] { nameString, nameString, defName, row["FActivityDefId"].ToString() });
                    htDefName.Add(defName, defName);
                }
            }
            dgItemList.DataSource = dtIncomingActivityInst2;
            // Keys grid rows by activity definition id, so a selection identifies the activity to
            // return to.
            dgItemList.DataKeyField = "FActivityDefId";
        }

        private void InitNextActivityParticipantDataSource()
        {
            WfClientManager manager = new WfClientManager();
            DataTable dtIncomingActivityInst = manager.Client.GetIncomingActivityInstance(Request["activityInstId"]);
            if (dtIncomingActivityInst == null || dtIncomingActivityInst.Rows.Count == 0)
            {
                dgItemList.DataSource = new DataTable();
                return;
            }

            //activitydefid与activitydefname， resourceid与resourcename分别对应

            DataTable dtIncomingActivityInst2 = dtIncomingActivityInst.Clone();
            Hashtable htResources = new Hashtable();
            foreach (DataRow row in dtIncomingActivityInst.Rows)
            {
                string actDefName = row["FActivityDefName"].ToString();
                string resourceId = row["FResourceId"].ToString();
                string resourceName = row["FResourceName"].ToString();
                string actDefId = row["FActivityDefId"].ToString();
                // Deduplicates by resource id across all activities, so a participant on two
                // incoming activities appears once, with the activity from its first row.
                if (!htResources.ContainsKey(resourceId))
                {
                    dtIncomingActivityInst2.Rows.Add(new object[] { resourceName, resourceId, actDefName, actDefId });                   
                    htResources.Add(resourceId, resourceName);
                }
            }
            dgItemList.DataSource = dtIncomingActivityInst2;
            // Here rows are keyed by resource id, unlike the activity list, so the selected key is
            // a participant rather than an activity.
            dgItemList.DataKeyField = "FResourceId";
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnOk.Text = HRResource.GetResource("确定", "009001024329");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009001024330");
        }
        #endregion
    }
}
