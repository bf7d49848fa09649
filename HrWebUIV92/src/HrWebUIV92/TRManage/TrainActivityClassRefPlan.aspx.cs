/*
 * Dialog that imports the courses of a training plan into a training activity. The activity id
 * comes from the query string on the first load and stays in ViewState. The plan chosen on the
 * client is posted in hdPlanId, and lbnSelect rebinds the grid to show that plan's courses. On OK,
 * the selected plan-course ids and course ids arrive as two parallel comma lists, and their total
 * cost is checked against what is left of the activity budget. If the cost fits, HandleData
 * creates one activity class per course inside a transaction, skipping courses the activity
 * already has. The result is written to ltscript as script that closes the window.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.Common.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.TRManage
{
    public class TrainActivityClassRefPlan : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HtmlInputHidden hdTrainClassId;
        protected HtmlInputHidden hdPlanClassId;
        protected System.Web.UI.WebControls.TextBox txtPlanName;
        protected HtmlImage Lookup0;
        protected HtmlInputHidden hdPlanId;
        protected System.Web.UI.WebControls.LinkButton lbnSelect;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        /// <summary>
        /// Set by HandleData when at least one class was saved in this request; each request starts
        /// with a new page, so the flag starts false and decides whether the success alert is
        /// shown.
        /// </summary>
        private bool _isAdd;

        protected Guid TrainActivityId
        {
            get { return ViewState["TrainActivityId"] != null ? new Guid(ViewState["TrainActivityId"].ToString()) : Guid.Empty; }
            set { ViewState["TrainActivityId"] = value; }
        }
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("课程名称","009039044396");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("课程类别","009039044404");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("培训费用","009039045116");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("计划课时","009039045117");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("计划开始日期","009039045118");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("计划结束日期","009039045119"); 
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityClassRefPlan));
            btnOk.Text = HRResource.GetResource("确定", "009039044261");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");
            if (!IsPostBack)
            {
                InitialGrid();
                if (Request["TrainActivityId"] != null && Request["TrainActivityId"] != String.Empty)
                {
                    TrainActivityId = new Guid(Request["TrainActivityId"]);
                }
                // Makes the grid output each row's ClassId value under the attribute name classId.
                dgItemList.RegisteRequireGenerateAttribute("classId", "ClassId");
                dgItemList.DataBind();
            }
        }

        protected System.Data.DataTable GetDatasource()
        {
            // No plan chosen yet, as on the first load, gives an empty grid.
            if (hdPlanId.Value == "")
            {
                return new DataTable();
            }
            Guid planid = new Guid(hdPlanId.Value);

            return TrainPlanClass.GetItemList(planid);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // Rows are keyed by the plan-course ID column.
            grid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.btnOk.Click += new System.EventHandler(this.btnRef_Click);
            this.lbnSelect.Click += new System.EventHandler(this.lbnSelect_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void btnRef_Click(object sender, System.EventArgs e)
        {
            // Rebinding first keeps the grid showing the chosen plan when the page comes back with
            // a warning.
            dgItemList.DataBind();
            //判断本次插入的课程的预算金额＜＝活动剩余课程预算金额
            TrainActivity actviity = new TrainActivity(TrainActivityId);
            decimal totalActivityCost = actviity.Budget;
            TrainActivityClassCollection coll = TrainActivityClass.GetActivityClassCollection(TrainActivityId);
            // Remaining budget is the activity budget minus the budgets of its existing classes: a
            // budget of 10000 with classes of 6000 and 2500 leaves 1500.
            decimal activityUsedCost = 0;
            foreach (TrainActivityClass item in coll)
            {
                activityUsedCost += item.Budget;
            }
            //本次插入的课程预算
            decimal classCost = TrainPlanClassDB.GetSelectClassesCost(ToQuotedIdList(hdPlanClassId.Value));
            // The test is strictly greater, so with 1500 left a selection costing 1500 passes and
            // one costing 1800 is refused.
            if (classCost > (totalActivityCost - activityUsedCost))
            {
                string title = HRResource.GetResource("本规划课程的费用预算不能超过活动的剩余预算费用！", "009039045122");
                string message = HRResource.GetResource("活动课程总成本预算：", "009039045024") + Math.Round(totalActivityCost, 2).ToString()
                    + HRResource.GetResource("\n活动剩余课程成本预算费用：", "009039045025") + Math.Round(totalActivityCost - activityUsedCost, 2).ToString()
                    + HRResource.GetResource("\n规划课程的费用预算：", "009039045123") + Math.Round(classCost, 2).ToString();
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", title, message));
                // Nothing is imported and no close script is written, so the dialog stays open.
                return;
            }
            Employee owner;
            try
            {
                // The current user's owner employee supplies the organizer: its id goes in as
                // list[0] and its unit id as list[1].
                owner = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName()).Owner;

                RunInTransaction runner = new RunInTransaction();
                RunInTransactionWithParamsDelegate doInsert = new RunInTransactionWithParamsDelegate(HandleData);
                runner.Run(doInsert, owner.ID, owner.OrganizationalUnit.ID);

                // If something was added, the script alerts and sets m_dictReturn to true before
                // closing; otherwise it only closes.
                ltscript.Text = ((_isAdd) ? "alert('" + HRResource.GetResource(" 引入成功！", "009039045125") + "');m_dictReturn=true;" : "") + "window.close();";
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        private void HandleData(params object[] list)
        {
            //插入培训活动班级表数据
            string[] IDArr = hdPlanClassId.Value.Split(',');
            // The two lists are parallel, so index i must name the same plan course in both.
            // Plan-course ids may carry quotes, which are stripped below, but course ids are used
            // as they come.
            string[] classArr = hdTrainClassId.Value.Split(',');
            for (int i = 0; i < IDArr.Length; i++)
            {
                //同一个班级暂时不允许重复插入
                if (!HasClass(classArr[i]))
                {
                    TrainPlanClass planClass = new TrainPlanClass(new Guid(IDArr[i].Replace("'", "")));
                    TrainActivityClass activityClass = new TrainActivityClass();
                    activityClass.ID = Guid.NewGuid();
                    activityClass.ActivityID = TrainActivityId;
                    activityClass.ClassID = new Guid(classArr[i]);
                    activityClass.PlanID = planClass.ID;
                    activityClass.CreateDate = DateTime.Now;
                    activityClass.IsSent = false;
                    // Dates and hours are copied from the plan course, and its AverageCost becomes
                    // the class budget.
                    activityClass.PlanEndDate = planClass.PlanEndDate;
                    activityClass.PlanHours = planClass.PlanHours;
                    activityClass.PlanStartDate = planClass.PlanStartDate;
                    activityClass.Remark = HRResource.GetResource("从培训规划引入的课程","009039045124");
                    activityClass.Budget = planClass.AverageCost;
                    // Type, train type, channels and teachers are read from the course at import
                    // time, not from the plan.
                    TrainClass tc = new TrainClass(planClass.ClassID);//如果此时引用时修改了课程 关联情况，应当获取最新的数据
                    activityClass.Channels = GetClassChannelXml(planClass.ClassID);
                    activityClass.Teachers = GetClassTeacherXml(planClass.ClassID);
                    activityClass.ClassCharacter = tc.Type;
                    activityClass.TrainCharacter = tc.TrainType;
                    // Organizing unit and principal come from the transaction parameters, in the
                    // order passed at the Run call.
                    activityClass.OrganizingDeptId = (Guid)list[1];
                    activityClass.OrganizingPrincipalId = (Guid)list[0];
                    activityClass.Save();
                    _isAdd = true;
                }
            }
        }
        //取课程的讲师
        private string GetClassTeacherXml(Guid classId)
        {
            // Each teacher becomes one ROW of three cells: name with the teacher ID as value,
            // type, and cost. Name and type pass through ConvertXmlTag, while ID and cost are
            // inserted as they are. A null table gives an empty string, and a table with no rows
            // gives the bare DATA wrapper.
            StringBuilder xmlBuilder = new StringBuilder();
            DataTable dt = ClassTeacher.GetTeacherListByClass(classId.ToString());
            if (dt != null)
            {
                xmlBuilder.Append("<DATA><ROWGROUP>");
                foreach (DataRow row in dt.Rows)
                {
                    xmlBuilder.Append("<ROW><CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(row["Name"].ToString()) + "' value='" + row["ID"].ToString() + "' tag=''></CELL>");
                    xmlBuilder.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(row["Type"].ToString()) + "' value='' tag=''></CELL>");
                    xmlBuilder.Append("<CELL text='" + row["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                xmlBuilder.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            }
            return xmlBuilder.ToString();
        }
        //取课程的渠道
        private string GetClassChannelXml(Guid classId)
        {
            // Builds the same three-cell XML as the teacher list, using the channel's name, its
            // ChannelTypeName and its cost.
            StringBuilder xmlBuilder = new StringBuilder();
            DataTable dt = ClassChannel.GetChannelListByClass(classId.ToString());
            if (dt != null)
            {
                xmlBuilder.Append("<DATA><ROWGROUP>");
                foreach (DataRow row in dt.Rows)
                {
                    xmlBuilder.Append("<ROW><CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(row["Name"].ToString()) + "' value='" + row["ID"].ToString() + "' tag=''></CELL>");
                    xmlBuilder.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(row["ChannelTypeName"].ToString()) + "' value='' tag=''></CELL>");
                    xmlBuilder.Append("<CELL text='" + row["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                xmlBuilder.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            }
            return xmlBuilder.ToString();
        }

        //将逗号分隔的ID列表规范为带引号的GUID列表
        private static string ToQuotedIdList(string ids)
        {
            // Quotes and spaces are stripped, empty parts are skipped, and each id is written back
            // through Guid.ToString, so " 'x', y," becomes "'x','y'" in standard Guid form. Empty
            // input returns an empty string, and a part that is not a Guid throws.
            StringBuilder sb = new StringBuilder();
            foreach (string item in ids.Split(','))
            {
                string id = item.Replace("'", "").Trim();
                if (id.Length == 0) continue;
                if (sb.Length > 0) sb.Append(',');
                sb.Append('\'').Append(new Guid(id).ToString()).Append('\'');
            }
            return sb.ToString();
        }

        //判断活动是否已存在某课程
        private bool HasClass(string classId)
        {
            // The two arrays pair each column name with the value it must match.
            string[] cols = new string[2];
            string[] strs = new string[2];
            cols[0] = "ClassID";
            cols[1] = "ActivityID";
            strs[0] = classId;
            strs[1] = TrainActivityId.ToString();
            if (TrainActivityClass.Exist(cols, strs))
            {
                return true;
            }
            return false;
        }
        private void lbnSelect_Click(object sender, System.EventArgs e)
        {
            // Rebinds so the grid shows the plan now held in hdPlanId.
            dgItemList.DataBind();
        }

    }
}
