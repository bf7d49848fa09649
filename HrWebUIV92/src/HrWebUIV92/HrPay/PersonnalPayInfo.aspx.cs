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
            TableRow row;
            TableRow row2;
            int num;
            TableCell cell;
            TableCell cell2;
            base.PrepareResources(typeof(PersonnalPayInfo));
            this.ltmsg.Text = "";
            if (!this.IsPostBack)
            {
                string name = HttpContext.Current.User.Identity.Name;
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(name);
                if (user.Owner != null)
                {
                    try
                    {
                        recordset = HRPay.GetPaEmpCurData(1, user.Owner.ID.ToString());
                        if (recordset.RecordCount > 0)
                        {
                            row = new TableRow();
                            row2 = new TableRow();
                            row.CssClass = "reportHead";
                            row.Attributes.Add("Align", "center");
                            row.Attributes.Add("Height", "19px");
                            for (num = 1; num < recordset.Fields.Count; num++)
                            {
                                cell = new TableCell();
                                cell2 = new TableCell();
                                cell.Attributes.Add("BorderWidth", "1px");
                                cell.Attributes.Add("BorderColor", "#BFBFBF");
                                cell2.Attributes.Add("BorderWidth", "1px");
                                cell2.Attributes.Add("BorderColor", "#BFBFBF");
                                cell.Text = recordset.Fields[num].Name;
                                cell2.Text = recordset.Fields[num].Value.ToString();
                                row.Cells.Add(cell);
                                row2.Cells.Add(cell2);
                            }
                            this.tbPay.Rows.Add(row);
                            this.tbPay.Rows.Add(row2);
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
