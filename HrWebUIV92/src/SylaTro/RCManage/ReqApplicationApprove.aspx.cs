/*
 * Shows a requirement application for approval. The "id" query value names the ReqApplication; on
 * first load its fields fill read-only text boxes and its related ReqPosition rows fill the grid.
 * Every request also sets MsgStatus to "0" when the "msgid" message is not yet dealt with. Unless
 * "wfflag" or "viewbill" is present, every request sets display to 1 when attachments exist for
 * the application and to 0 when none do. The protected Get methods each format one ReqPosition for
 * a grid column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Common;
using Kingdee.Message;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.XMLWebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace SylaTro.RCManage
{
    public class ReqApplicationApprove : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox AppName;
        protected System.Web.UI.WebControls.TextBox txtDepartment;
        protected System.Web.UI.WebControls.TextBox txtAppCode;
        protected System.Web.UI.WebControls.TextBox txtAppEmployeeName;
        protected System.Web.UI.WebControls.TextBox Remark;
        protected System.Web.UI.WebControls.TextBox txtAppReason;
        protected System.Web.UI.WebControls.TextBox txtEnrollDate;

        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppDate;

        /// <summary>
        /// Set to "0" when an undealt message is passed; otherwise it stays empty, since each
        /// request starts from this initializer.
        /// </summary>
        protected string MsgStatus = "";


        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Stays at its default of 0 when "wfflag" or "viewbill" is present, because the attachment
        /// check is then skipped.
        /// </summary>
        protected int display;

        private void Page_Load(object sender, System.EventArgs e)
        {

            this.PrepareResources(typeof(ReqApplicationApprove), true);

            if (!this.IsPostBack)
            {
                string id = Request["id"];

                // A missing record writes a client alert call and returns, which also skips the
                // message and attachment checks for this request.
                if (!ReqApplication.IsExist(id))
                {
                    this.ltscript.Text = "AlertRecordNotFoundError();";
                    return;
                }
                ReqApplication reqappli = new ReqApplication(new System.Guid(id));
                if (reqappli != null)
                {
                    this.AppName.Text = reqappli.Name;
                    this.txtAppCode.Text = reqappli.Code;
                    this.txtDepartment.Text = reqappli.UnitName;
                    this.txtAppEmployeeName.Text = reqappli.AppEmpName;
                    this.hdAppDate.Value = reqappli.ApproveDate.ToShortDateString();
                    this.txtEnrollDate.Text = reqappli.EnrollDate;
                    this.txtAppReason.Text = reqappli.AppReason;
                    this.Remark.Text = reqappli.Remark;

                    // Binds after the fields are filled; KDGrid1_GetDataSource supplies the rows.
                    this.KDGrid1.DataBind();
                }
            }

            // Runs on postbacks too; a "msgid" value that is not a GUID throws.
            if (Request["msgid"] != null)
            {
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message message = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(new System.Guid(Request["msgid"]));
                if (message != null)
                {
                    if (!message.IsDeal)
                        MsgStatus = "0";
                }
            }


            if (Request["wfflag"] == null && Request["viewbill"] == null)
            {

                string connObjectName = "ReqApplication";
                // Attachments are looked up under the source object name "ReqApplication" and the
                // application id.
                DataTable dt = PubAttachmentFile.GetListBySourceId(connObjectName, Request["id"]);
                if (dt.Rows.Count == 0)
                {
                    display = 0;
                }
                else
                {

                    display = 1;
                }
            }
        }

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {

            this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请职位", "009039047478");
            this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位所在组织", "009039047479");
            this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人数", "009039046915");
            this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("生效时间", "009039047480");
            this.KDGrid1.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划性质", "009039046917");

            // Related positions come straight from the request id, with empty strings for the
            // other two arguments, and rows are keyed by "ID".
            this.KDGrid1.DataSource = ReqPosition.GetRelatedList(Request["id"], "", "");
            this.KDGrid1.DataKeyField = "ID";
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        protected string GetNumber(ReqPosition unit)
        {
            int type = unit.ReqType;
            string n = unit.ReqNumber.ToString();
            string eltStr = "";
            // Example: with ReqNumber 5, ReqEmpNumber 3 and ReqTempEmpNumber 2, types 0 and 2 give
            // "5", type 1 gives "-5", type 3 gives "--", type 4 gives "5/3/2" and type 5 gives
            // "-5/-3/-2"; any other type gives an empty string.
            switch (type)
            {
                case 0:
                    eltStr = n;
                    break;
                case 1:
                    eltStr = "-" + n;
                    break;
                case 2:
                    eltStr = n;
                    break;
                case 3:
                    eltStr = "--";
                    break;
                case 4:
                    eltStr = unit.ReqNumber.ToString() + "/" + unit.ReqEmpNumber.ToString() + "/" + unit.ReqTempEmpNumber.ToString();
                    break;
                case 5:
                    eltStr = "-" + unit.ReqNumber.ToString() + "/-" + unit.ReqEmpNumber.ToString() + "/-" + unit.ReqTempEmpNumber.ToString();
                    break;
                default:
                    break;
            }
            return eltStr;
        }

        protected string GetDeptName(ReqPosition unit)
        {
            return unit.ApplyOrg;
        }

        protected string GetOwnDeptName(ReqPosition unit)
        {
            // Guid.Empty means there is no owning unit, shown as "--"; otherwise the full name of
            // OwnOrg is shown.
            if (unit.UnitID == System.Guid.Empty)
                return "--";
            return unit.OwnOrg.FullName;
        }

        public string GetPosName(ReqPosition unit)
        {
            // A row with no position id shows its own PositionName, and a row with a position id
            // shows the linked position's name. This is the reverse precedence of
            // RequirementSum.GetPosName, which prefers the stored name.
            if (unit.PositionID == System.Guid.Empty)
                return unit.PositionName;

            return unit.ApplyPosition.Name;
        }

        protected string GetEnableDate(ReqPosition unit)
        {
            return CodeConvert.GetFormatDateTime(unit.EnableDate, 0);
        }

        protected string GetRequirementType(ReqPosition unit)
        {
            return CodeConvert.GetRequirementType(unit.ReqType);
        }
    }
}
