/*
 * Shows the signed-in user's current pay data as a two-row table. On first load the user is looked
 * up by login name. If the user is linked to an employee, that employee's pay record is fetched as
 * an ADODB recordset. Field names become the header row and the current record's values become the
 * row beneath. No pay data and any failure both show the same "not yet calculated" message.
 */
namespace HrWebUIV92.HrPay
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class PersonnalPayInfo : KDBasePage
    {
        protected global::System.Web.UI.WebControls.Literal ltmsg;
        protected global::System.Web.UI.WebControls.Table tbPay;

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            ADODB.Recordset recordset;
            TableRow headerRow;
            TableRow valueRow;
            int fieldIndex;
            TableCell headerCell;
            TableCell valueCell;
            base.PrepareResources(typeof(PersonnalPayInfo));
            // The message is cleared on every load, so it appears only when this request sets it.
            this.ltmsg.Text = "";
            if (!this.IsPostBack)
            {
                string name = HttpContext.Current.User.Identity.Name;
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(name);
                // A user with no owning employee gets neither a table nor a message.
                if (user.Owner != null)
                {
                    try
                    {
                        recordset = HRPay.GetPaEmpCurData(1, user.Owner.ID.ToString());
                        if (recordset.RecordCount > 0)
                        {
                            headerRow = new TableRow();
                            valueRow = new TableRow();
                            headerRow.CssClass = "reportHead";
                            headerRow.Attributes.Add("Align", "center");
                            headerRow.Attributes.Add("Height", "19px");
                            // Field 0 is skipped and only the record at the recordset's current
                            // position is shown. For example, five fields give four columns.
                            for (fieldIndex = 1; fieldIndex < recordset.Fields.Count; fieldIndex++)
                            {
                                headerCell = new TableCell();
                                valueCell = new TableCell();
                                headerCell.Attributes.Add("BorderWidth", "1px");
                                headerCell.Attributes.Add("BorderColor", "#BFBFBF");
                                valueCell.Attributes.Add("BorderWidth", "1px");
                                valueCell.Attributes.Add("BorderColor", "#BFBFBF");
                                headerCell.Text = recordset.Fields[fieldIndex].Name;
                                valueCell.Text = recordset.Fields[fieldIndex].Value.ToString();
                                headerRow.Cells.Add(headerCell);
                                valueRow.Cells.Add(valueCell);
                            }
                            this.tbPay.Rows.Add(headerRow);
                            this.tbPay.Rows.Add(valueRow);
                        }
                        else
                        {
                            this.ltmsg.Text = HRResource.GetResource("您的最近的工资还没算出，请稍后再查，谢谢！", "009019032797");
                        }
                    }
                    catch
                    {
                        this.ltmsg.Text = HRResource.GetResource("您的最近的工资还没算出，请稍后再查，谢谢！", "009019032797");
                    }
                }
            }
        }
    }
}
