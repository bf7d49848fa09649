/*
 * Lists the change history of appraisal objectives for one appraised employee or organizational
 * unit, either for a single objective or for all objectives of that performer. On first load,
 * Page_Load copies the exam type and ids from the query string into ViewState-backed properties,
 * fills the scope drop-down and header labels, and binds the grid. Later postbacks read the same
 * values back from ViewState. GetDatasource picks the audit list by the drop-down value, and
 * changing the drop-down rebinds the grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Archive;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using System.Collections.Generic;

namespace HrWebUIV92.Appraisal
{
public class ObjectiveChangingList : KDBasePage
{
    protected KDGrid dgItemList;
    protected TextBox txtPerformer;
    protected TextBox txtPerformerPosition;
    protected DropDownList ddlSelect;
    protected Label BeCheckerName;
    protected Label BeCheckerOwnerName;

    //功能：设置页面属性，用于取得查询条件

    //属性
    protected ExamTypeEnum ExamType
    {
        // Set only on first load by setExamType and read back from ViewState on postbacks.
        get { return (ExamTypeEnum)this.ViewState["ExamType"]; }
        set { this.ViewState["ExamType"] = value; }
    }
    protected Guid ObjectiveID
    {
        // Returns Guid.Empty when no objective id was given, which is the case where the drop-down
        // is locked to "all".
        get { if (this.ViewState["ObjectiveID"] != null) { return new Guid(this.ViewState["ObjectiveID"].ToString()); } return Guid.Empty; }
        set { this.ViewState["ObjectiveID"] = value; }
    }

    protected Guid EmployeeID
    {
        // Within this page, EmployeeID means this ViewState value, which hides the base page's
        // member of the same name. In organizational-unit mode it holds a unit id.
        get { if (this.ViewState["EmployeeID"] != null) { return new Guid(this.ViewState["EmployeeID"].ToString()); } return Guid.Empty; }
        set { this.ViewState["EmployeeID"] = value; }
    }

    //功能：设置ExamTypeEnum
    private void setExamType()
    {
        // When ExamType is present, it is converted to an int with Performers passed as the
        // default; without it, the page uses Monomer.
        if (Request["ExamType"] != null)
        {
            ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], (int)ExamTypeEnum.Performers);
        }
        else
        {
            ExamType = ExamTypeEnum.Monomer;
        }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        PrepareResources(typeof(ObjectiveChangingList));

        if (!IsPostBack)
        {

            setExamType();

            string allItem = "";

            if (ExamType == ExamTypeEnum.Monomer)
            {
                allItem = HRResource.GetResource("被考核人所有目标的变更记录", "009036042499");
            }
            else
            {
                allItem = HRResource.GetResource("被考核组织单元所有目标的变更记录", "009036042510");
            }
            // "only" lists changes to the current objective; "all" lists changes to every
            // objective of the performer.
            ddlSelect.Items.Add(new ListItem(HRResource.GetResource("当前目标的变更记录","009036042498"), "only"));
            ddlSelect.Items.Add(new ListItem(allItem, "all"));

            dgItemList.Columns[1].HeaderText = HRResource.GetResource("目标编号","009036042507");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("目标内容","009036041022");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标及说明","009036042511");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("开始日期","009036039977");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("截止日期","009036040924");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("权重/目标分值","009036042502");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("目标重要性", "009036042506");
            dgItemList.Columns[8].HeaderText = HRResource.GetResource("变更类型", "009036042503");
            dgItemList.Columns[9].HeaderText = HRResource.GetResource("变更日期", "009036042504");
            dgItemList.Columns[10].HeaderText = HRResource.GetResource("变更人", "009036042505");
            // With an objective id the page starts on "only". Without one it selects "all" and
            // disables the drop-down, since no single objective is known.
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
            {
                ObjectiveID = new Guid(Request.QueryString["id"]);
                ddlSelect.Items[0].Selected = true;
            }
            else
            {
                ddlSelect.Items[1].Selected = true;
                ddlSelect.Enabled = false;
            }

            if (Request.QueryString["employeeID"] != null && Request.QueryString["employeeID"] != string.Empty)
            {
                EmployeeID = new Guid(Request.QueryString["employeeID"]);
            }

            // Monomer mode fills the name and position boxes from the employee. Other modes treat
            // EmployeeID as an organizational unit id and show the unit name and its principal.
            if (ExamType == ExamTypeEnum.Monomer)
            {
                BeCheckerName.Text = HRResource.GetResource("被考核人姓名：", "009036042500");
                BeCheckerOwnerName.Text = HRResource.GetResource("被考核人职位：", "009036042501");

                //设置被考核人的姓名和职位
                Employee employee = Employee.GetEmployee(EmployeeID);
                txtPerformer.Text = employee.Name;
                txtPerformerPosition.Text = employee.PrimaryPosition.Name;
            }
            else
            {
                BeCheckerName.Text = HRResource.GetResource("被考核组织单元", "009036042508");
                BeCheckerOwnerName.Text = HRResource.GetResource("被考核组织单元负责人", "009036042509");

                Guid unitID = EmployeeID;
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(unitID);
                txtPerformer.Text = unit .Name ;

                // The principal comes from the objective when one is known. Otherwise it comes
                // from the period and unit, but only when periodid and periodindex are both
                // non-empty and periodindex is not "0"; in every other case the box stays empty.
                if (ObjectiveID != Guid.Empty)
                {
                    txtPerformerPosition.Text = Objective.GetPrincipalName(ObjectiveID);
                }
                else if (Request["periodindex"] != null && Request["periodid"] != null && Request["periodindex"].Length > 0 && Request["periodid"].Length > 0 && Request["periodindex"] != "0")
                {
                    Guid periodid = new Guid(Request["periodid"]);
                    txtPerformerPosition.Text = Objective.GetPrincipalName(periodid, unitID);
                }

            }
            dgItemList.DataBind();
        }
    }

    //功能：设置grid的datasource
    protected ArrayList GetDatasource()
    {
        if (ddlSelect.SelectedItem.Value == "all")
        {
            // "all" queries by the id as a string and "only" by the ObjectiveID Guid, matching the
            // two List overloads.
            return ObjectiveChangeEventAudit.List(EmployeeID.ToString());
        }
        else
        {
            return ObjectiveChangeEventAudit.List(ObjectiveID);
        }
    }

    //功能：设置grid的datasource
    private void dgItemList_GetDataSource(object sender, System.EventArgs e)
    {
        KDGrid kgt = (KDGrid)sender;
        kgt.DataSource = this.GetDatasource();
        kgt.DataKeyField = "ID";

    }

    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.ddlSelect.SelectedIndexChanged += new System.EventHandler(this.ddlSelect_SelectedIndexChanged);
        this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        this.Load += new System.EventHandler(this.Page_Load);

    }


    //功能：选择查询方式

    private void ddlSelect_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Rebinding raises GetDataSource, which reads the new selection.
        dgItemList.DataBind();
    }

}
}
