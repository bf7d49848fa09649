/*
 * Lets a user pick performers for a KPI category group and adds them inside one transaction. The
 * request supplies periodid, examtype and groupid. An examtype of "1" means organizational units
 * bound to dgPerformerUnit, and any other value means employees bound to dgPerformerEmp. View
 * state keeps examtype and the solution id across the postback. Both grids share
 * dgList_GetDataSource, which lists the solution's performers not yet in the group. On
 * lbAddPerformer, the comma-separated ids in hdSelectItemIds are saved one by one, skipping any
 * that already have an objective in the group's period; the skipped names are collected in
 * errorEmp and reported in an alert before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils.HrSecurityLib;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class PeriodGroupPerformerList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerUnit;
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerEmp;
        protected HtmlInputHidden hdSelectItemIds;
        protected LinkButton lbAddPerformer;
        protected Literal ltscript;

        #region Property

        protected Guid SolutionId
        {
            get
            {
                if (this.ViewState["SolutionID"] != null)
                {
                    return new Guid(this.ViewState["SolutionID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["SolutionID"] = value;
            }
        }

        /// <summary>
        /// Read from the request on every access rather than from view state; returns an empty
        /// string when missing, and new Guid of that string throws.
        /// </summary>
        protected string GroupId
        {
            get
            {
                if (this.Request["groupid"] != null && this.Request["groupid"].Length > 0)
                {
                    return this.Request["groupid"];
                }
                return "";
            }
        }

        #endregion

        #region Event Handle

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodGroupPerformerList));
            // Cleared on every request so that script set by an earlier postback is not rendered
            // again.
            ltscript.Text = "";

            if (!IsPostBack)
            {
                //载入时完成初始化数据的初始化
                if (this.Request["periodid"] != null && this.Request["periodid"].Length > 0)
                {
                    // The solution id is derived from the period once and kept in view state for
                    // the data source calls.
                    SolutionId = GetSolutionId(new Guid(this.Request["periodid"]));
                }
                if (this.Request["examtype"] != null && this.Request["examtype"].Length > 0)
                {
                    this.ViewState["examtype"] = this.Request["examtype"].Trim();
                }

                //初始化列
                this.InitialGrid();

                // examtype must have been supplied on first load; without it ViewState["examtype"]
                // is null and ToString throws.
                if (this.ViewState["examtype"].ToString() == "1")
                {
                    this.dgPerformerUnit.DataBind();
                }
                else
                {
                    this.dgPerformerEmp.DataBind();
                }
            }
        }

        /// <summary>
        /// Columns 1 to 3 must already exist in the grid markup; this method only sets localized
        /// headers.
        /// </summary>
        private void InitialGrid()
        {
            if (this.ViewState["examtype"].ToString() == "1")
            {
                this.dgPerformerUnit.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833");
            }
            else
            {
                this.dgPerformerEmp.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036041493");
                this.dgPerformerEmp.Columns[2].HeaderText = HRResource.GetResource("职位", "009036041705");
                this.dgPerformerEmp.Columns[3].HeaderText = HRResource.GetResource("职员姓名", "009036043043");
            }
        }

        private void dgList_GetDataSource(object sender, EventArgs e)
        {
            if (this.ViewState["examtype"].ToString() == "1")
            {
                // Units and employees come from two different SolutionPerformer calls, both given
                // the solution, the group and the exam type.
                DataTable dtUnitTable = SolutionPerformer.GetPerformerListNotInGroup(this.SolutionId, new Guid(this.GroupId), this.ViewState["examtype"].ToString());
                this.dgPerformerUnit.DataSource = dtUnitTable;
                this.dgPerformerUnit.DataKeyField = "ID";
            }
            else
            {
                DataTable dtEmpTable = SolutionPerformer.GetPerformerListNotInGroupNotObjective(this.SolutionId, new Guid(this.GroupId), this.ViewState["examtype"].ToString());
                this.dgPerformerEmp.DataSource = dtEmpTable;
                this.dgPerformerEmp.DataKeyField = "ID";
            }
        }

        private Guid GetSolutionId(Guid periodId)
        {
            Period period = Period.GetPeriod(periodId);
            return period.Solution.Id;
        }

        #region Select

        private void lbAddPerformer_Click(object sender, System.EventArgs e)
        {
            // When nothing is selected, nothing happens: no script is written and the window stays
            // open.
            if (this.hdSelectItemIds.Value.Length > 0)
            {
                try
                {
                    //添加Performer具体操作
                    RunInTransaction tran = new RunInTransaction();
                    // do_AddPerformer runs through RunInTransaction and fills the fields errorEmp
                    // and isAllError as side effects; these are read after Run returns.
                    RunInTransactionDelegate dele = new RunInTransactionDelegate(do_AddPerformer);
                    tran.Run(dele);
                    tran.Dispose();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // errorEmp is built as ",'A','B'", so dropping the leading comma gives "'A','B'".
                if (errorEmp.StartsWith(","))
                {
                    errorEmp = errorEmp.Remove(0, 1);
                }

                if (errorEmp.Length > 0)
                {
                    // The message differs depending on whether every selected id was rejected or
                    // only some were.
                    if (isAllError)
                    {
                        errorEmp = string.Format(HRResource.GetResource("{0}已存在目标，添加失败！", "009036043060"), errorEmp);
                    }
                    else
                    {
                        errorEmp = string.Format(HRResource.GetResource("{0}已存在目标，添加失败；其他考核对象添加成功！", "009036043059"), errorEmp);
                    }
                    // The text is JavaScript-string-encoded before it is placed inside the alert's
                    // string literal.
                    errorEmp = "alert(\"" + HttpUtility.JavaScriptStringEncode(errorEmp) + "\");";
                }

                // With no rejections only the close script runs; otherwise the alert runs first.
                ltscript.Text = errorEmp + "m_dictReturn=true;window.close();";
            }
        }

        private void do_AddPerformer()
        {
            string[] perormerIds;

            // Each element must be a Guid string.
            perormerIds = this.hdSelectItemIds.Value.Split(',');

            if (perormerIds.Length > 0)
            {
                int errcount = 0;
                int objecttype = 0;
                // objecttype 2 marks units and 0 marks employees. It is stored on each
                // GroupPerformer and also decides whether a rejected id is named through Employee
                // or OrganizationalUnit.
                if (this.ViewState["examtype"].ToString() == "1")
                {
                    objecttype = 2;
                }

                foreach (string id in perormerIds)
                {
                    // The group, and so the period, is the same for every id; the objective check
                    // is made against that PeriodId.
                    PeriodKPICategoryGroup group = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(new Guid(GroupId));
                    Guid periodid = group.PeriodId;
                    Guid performerId = new Guid(id);

                    // An id whose performer already has an objective in that period is not saved
                    // and is counted as an error.
                    if (!Objective.IsPerformerHasObjective(performerId, periodid))
                    {
                        GroupPerformer performer = new GroupPerformer();
                        performer.FId = Guid.NewGuid();
                        performer.FGroupID = new Guid(this.GroupId);
                        performer.FPerformerID = new Guid(id);
                        performer.FObjectType = objecttype;
                        performer.Save();
                    }
                    else
                    {
                        errcount++;

                        if (objecttype == 0)
                        {
                            Employee e = new Employee(performerId);
                            errorEmp = errorEmp + ",'" + e.Name + "'";
                        }
                        else
                        {
                            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(performerId);
                            errorEmp = errorEmp + ",'" + unit.Name + "'";
                        }
                    }
                }

                // isAllError is set only when every id was rejected, for example 3 selected and 3
                // rejected; 3 selected and 2 rejected gives the partial-success message.
                if (errcount == perormerIds.Length)
                {
                    isAllError = true;
                }
            }
        }

        /// <summary>
        /// 总的考核人名称字符串
        /// </summary>
        private string errorEmp = "";
        /// <summary>
        /// 是否全部为错误条目
        /// </summary>
        protected bool isAllError;
        #endregion

        #endregion

        #region WebForm Designer generated code
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.dgPerformerUnit.GetDataSource += new EventHandler(dgList_GetDataSource);
            this.dgPerformerEmp.GetDataSource += new EventHandler(dgList_GetDataSource);
            this.lbAddPerformer.Click += new System.EventHandler(this.lbAddPerformer_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
