/*
 * Lets the current user set the weekly-plan interval for the employee named by the employeeid
 * query parameter, and records which position changed it. On the first request Page_Load shows the
 * employee and primary position, then fills ddlInterval. It uses every interval from MyPlanPeriod
 * when the employee has no solutions, and otherwise the distinct intervals of those solutions. If
 * a ProcessManageExecutor record names a modifying position, both Page_Load and lbSure_Click
 * require the current user to hold that position; otherwise they show an alert and close the
 * window. lbSure_Click updates the existing record or inserts a new one, then closes the window
 * with a true return value.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// MyPlanInterval 的摘要说明。
	/// </summary>
	public class MyPlanInterval : KDBasePage
	{
        protected KDErpButton imgBtnSure;

        protected KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtModifyPositionName;
        protected System.Web.UI.WebControls.DropDownList ddlInterval;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdModifyDate;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbSure;

        /// <summary>
        /// Fills ddlInterval with a leading blank item, then one item per interval, valued by FID.
        /// j tracks the index of the item just added: it is 0 for the blank, so after the first Add
        /// it is 1. The interval whose trimmed FID equals intervalId, ignoring case, is selected.
        /// With an empty intervalId nothing is selected and the blank item shows first.
        /// </summary>
        private void IntervalList(string intervalId)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
            ddlInterval.Items.Clear();
            ddlInterval.Items.Insert(0, "");
            int j = ddlInterval.Items.Count - 1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //根据本地化获取对应的频度名称
                switch (this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
                {
                    //繁体
                    case "zh-cht":
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["FName_CHT"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    //英文
                    case "en":
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["FName_EN"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    default:
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["FName"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                }
                j++;
                if (intervalId != "" && dt.Rows[i]["FID"].ToString().Trim().ToUpper() == intervalId.ToUpper())
                {
                    ddlInterval.Items[j].Selected = true;
                }
            }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{this.PrepareResources(typeof(MyPlanInterval));
			// employeeid is required on every request, postbacks included. A missing or empty
			// value throws before any other work.
			if(Request["employeeid"] == null || Request["employeeid"] == string.Empty)
			{
				throw new ArgumentNullException("employeeid");
			}
            // Cleared on each request, so an alert or close script runs only in the response that
            // set it.
            this.ltscript.Text = "";
			if(!IsPostBack)
			{
				// new Guid throws when employeeid is not a Guid.
				Employee employee = Employee.GetEmployee(new Guid(Request["employeeid"]));
				Position position = employee.PrimaryPosition;
				txtName.Text = employee.Name;
				txtPositionName.Text = position.Name;
				//根据被评价职位的核心素质，找出该职位所对应素质模型中的频度
				System.Collections.ArrayList arr = SolutionPerformer.GetSolutions(employee.ID);
				// With no solutions the full interval list is shown and nothing is preselected.
				if(arr.Count <= 0)
                {
                    IntervalList("");
				}
                else
                {
                    //获取该操作人先前被授权的过程管理频度
                    ProcessManageExecutor pme = ProcessManageExecutor.GetProcessManageExecutor(employee.ID);
                    // A record with a non-empty ModifyPositionID locks the interval: only users
                    // holding that position among their positions may change it.
                    if (pme != null && pme.ModifyPositionID != Guid.Empty)
                    {
                        txtModifyPositionName.Text = Position.GetPosition(pme.ModifyPositionID).Name;
                        hdModifyDate.Value = pme.ModifyDate.ToShortDateString();
                        //判断当前人员是否过程管理被授权的相应职位的兼职
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionCollection mypositions = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.Positions;
                        bool isPass = false;
                        for (int i = 0; i < mypositions.Count; i++)
                        {
                            if (mypositions[i].ID == pme.ModifyPositionID)
                            {
                                isPass = true;
                                break;
                            }
                        }
                        if (!isPass)
                        {
                            // The position name is JavaScript-encoded because it lands inside a
                            // single-quoted alert string. Returning here leaves the dropdown
                            // unfilled.
                            this.ltscript.Text = "alert('" + HRResource.GetResource(" 过程管理频度已经被“", "009036039908") + HttpUtility.JavaScriptStringEncode(txtModifyPositionName.Text) + HRResource.GetResource("”修改过，您没有权限修改！", "009036039909") + "');window.close();";
                            return;
                        }
                        // isFirst makes only the first solution whose interval equals the stored
                        // one selected. Ishasitem skips later repeats, so solutions with intervals
                        // A, B, A give the items A and B.
                        bool isFirst = false;
                        foreach (Solution sol in arr)
                        {
                            if (sol.FWeekPlanIntervalID != "")
                            {
                                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(this.GetIntervalName(sol.FWeekPlanIntervalID), sol.FWeekPlanIntervalID);
                                if (sol.FWeekPlanIntervalID == pme.FWeekPlanIntervalID && !isFirst)
                                {
                                    li.Selected = true;
                                    isFirst = true;
                                }
                                if (!Ishasitem(li))
                                {
                                    this.ddlInterval.Items.Add(li);
                                }
                            }
                         }
                        // Returning here keeps the recorded modifier's name and date shown above,
                        // instead of replacing them with the current user's below.
                        return;
                    }
                    else
                    {
                        // With no lock, the same distinct list is built but nothing is
                        // preselected.
                        foreach (Solution sol in arr)
                        {
                            if (sol.FWeekPlanIntervalID != "")
                            {
                                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(this.GetIntervalName(sol.FWeekPlanIntervalID), sol.FWeekPlanIntervalID);
                                if (!Ishasitem(li))
                                {
                                    this.ddlInterval.Items.Add(li);
                                }
                            }
                        }
                    }
                }
                //获取当前职位的信息
                Position curPosition = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.PrimaryPosition;
                    // Reached from the no-solution branch and the unlocked branch. It shows the
                    // current user's primary position and today's date as the modifier to be
                    // saved.
                    txtModifyPositionName.Text = curPosition.Name;
                    hdModifyDate.Value = System.DateTime.Now.ToShortDateString();
			}
		}
        /// <summary>
        /// Duplicates are judged by Value only, not by the displayed text, using a linear scan of
        /// the current items.
        /// </summary>
        private bool Ishasitem(System.Web.UI.WebControls.ListItem li)
        {
            bool hasItem = false;
            for (int i = 0; i < this.ddlInterval.Items.Count; i++)
            {
                if (this.ddlInterval.Items[i].Value == li.Value)
                {
                    hasItem = true;
                    break;
                }
            }
            return hasItem;
        }
        /// <summary>
        /// 获取频度的名称
        /// </summary>
        /// <param name="fWeekPlanIntervalID"></param>
        /// <returns></returns>
        private string GetIntervalName(string fWeekPlanIntervalID)
        {
            string name = "";
            // Only the first row is used, so an id with no row makes Rows[0] throw. Names use the
            // same culture columns as IntervalList.
            System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllIntervalById(fWeekPlanIntervalID);
            //根据本地化获取对应的频度名称
            switch (this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
            {
                //繁体
                case "zh-cht":
                    name = dt.Rows[0]["FName_CHT"].ToString();
                    break;
                //英文
                case "en":
                    name = dt.Rows[0]["FName_EN"].ToString();
                    break;
                default:
                    name = dt.Rows[0]["FName"].ToString();
                    break;
            }
            
            return name;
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");

		}
		#endregion

       

        /// <summary>
        /// The lock check is repeated on save against a freshly loaded record, so a lock set after
        /// the page opened is also enforced. The current user's primary position becomes the
        /// modifier.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            Employee employee = Employee.GetEmployee(new Guid(Request["employeeid"]));
            ProcessManageExecutor pme = ProcessManageExecutor.GetProcessManageExecutor(employee.ID);
            Position modiifypostion = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.PrimaryPosition;
            if (pme != null && pme.ModifyPositionID != Guid.Empty)
            {
                //判断当前人员是否过程管理被授权的相应职位的兼职
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionCollection mypositions = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.Positions;
                bool isPass = false;
                for (int i = 0; i < mypositions.Count; i++)
                {
                    if (mypositions[i].ID == pme.ModifyPositionID)
                    {
                        isPass = true;
                        break;
                    }
                }
                if (!isPass)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 过程管理频度已经被“", "009036039908") + HttpUtility.JavaScriptStringEncode(Position.GetPosition(pme.ModifyPositionID).Name) + HRResource.GetResource("”修改过，您没有权限修改！", "009036039909") + "');window.close();";
                    return;
                }
            }
            // A blank choice is saved as Guid.Empty.
            string intervalid = ddlInterval.SelectedItem.Value;
            try
            {
                Guid fWeekPlanIntervalID = System.Guid.Empty;
                if (intervalid != "")
                {
                    fWeekPlanIntervalID = new Guid(intervalid);
                }
                // An update keeps the record's SenderID and GrantPositionID. An insert passes
                // empty Guids for those; both paths pass the literal 0 and the current time.
                if (pme != null)
                {
                    //有修改过程频度
                    pme.Update(0, fWeekPlanIntervalID, modiifypostion.ID, System.DateTime.Now, pme.SenderID, pme.GrantPositionID);                    
                }
                else
                {
                    //没有修改过程频度
                    ProcessManageExecutor.Insert(employee.ID, 0, fWeekPlanIntervalID, modiifypostion.ID, System.DateTime.Now, System.Guid.Empty,System.Guid.Empty);
                }
            }
            catch (Exception es)
            {
                // A new Guid as the script key keeps each message block from being dropped as a
                // duplicate key. The window stays open after a failure.
                Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource(" 修改职位核心素质失败！", "009036039912"), es.Message));
                return;
            }

            // Sets pageReturnValue for the opening page, then closes this window.
            ltscript.Text= "pageReturnValue=true;window.close();";
        }
    }
}
