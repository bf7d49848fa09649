/*
 * Creates or edits a recruitment drive record holding a name, content, an organization and a date
 * range. Page_Load builds a comma-joined permission range string for the markup. On the first
 * request it either copies the record named by the logid query value into the controls or sets
 * default dates. btnOK_Click checks the dates, name and content in order, then updates the
 * existing record or inserts a new one and redirects to the list page. Failures are reported
 * through alert or warning scripts.
 */
using Kingdee.ERP.HRMS.Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.KDSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OperateSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SalarySystem;
using Kingdee.ERP.HRMS.Entities;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Organization;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqRecruitEdit 的摘要说明。
	/// </summary>
	public class ReqRecruitEdit : KDBasePage
	{
		protected KDErpButton imgCancel;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.TextBox content;
		protected KDErpButton btnOK;
		protected System.Web.UI.WebControls.Label status;
		/// <summary>
		/// Start and end dates travel in hidden fields as text and are parsed with DateTime.Parse
		/// on save.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden h_startdate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden h_enddate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SaveSuccess;
		protected System.Web.UI.WebControls.RequiredFieldValidator namerequire;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqDept_RFV;
		protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
		protected System.Web.UI.WebControls.TextBox requnitname;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp;
		/// <summary>
		/// Permission codes joined by commas, set on every request for use by the page markup.
		/// </summary>
		protected string rangeCodes;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected string viewflag;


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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
			this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
			this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ReqRecruitEdit));

            MyBanner1.text = HRResource.GetResource("用工征集", "009039047614");
			this.ReqDept_RFV.ErrorMessage = HRResource.GetResource("必填项", "009039047617");
			this.namerequire.Text = HRResource.GetResource("名称不能为空", "009039047616");

            // The codes are joined with commas and no leading or trailing comma; for example,
            // codes A and B give "A,B", and no codes give an empty string.
            string[] powercode = WebUtils.GetPermissionCode(new Guid("73a6f418-1121-4756-a04f-fbae8d854c4a"));

            string rangeCodes = string.Empty;

            foreach (var item in powercode)
            {
                if (rangeCodes != string.Empty)
                {
                    rangeCodes += ",";
                }
                rangeCodes += item;
            }

            this.rangeCodes = rangeCodes;
			if (!IsPostBack)
			{
				this.viewflag = Request["flag"];
                string id = Request["logid"];			//传递的主键
                if (id != null && id != "")
                {
                    this.logid.Value = id;
                    Guid logid = new Guid(id);
                    // The record is loaded by logid, and the organization name shown is looked up
                    // from its UnitID.
                    ReqRecruit item = new ReqRecruit(logid);
                    this.title.Text = item.Name;
                    this.content.Text = item.Content;
                    this.h_startdate.Value = item.StartDate.Date.ToString();
                    this.h_enddate.Value = item.EndDate.Date.ToString();
                    requnitname.Text = OrganizationalUnit.GetOrganizationalUnit(item.UnitID).Name;
                    unitid.Value = item.UnitID.ToString();
                    // A record with send status 1 can be viewed but not saved, because the OK
                    // button is hidden.
                    if (item.SendStatus == 1)
                    {
                        this.btnOK.Visible = false;
                    }
                }
                else
                {
                    // New records default to today through tomorrow, so the end is later than the
                    // start, as the save check requires.
                    h_startdate.Value = DateTime.Today.ToShortDateString();
                    h_enddate.Value = DateTime.Today.AddDays(1).ToString();
                }
			}
		}

		/// <summary>
		/// The checks run in order, and the first failure shows one alert and stops: missing dates,
		/// an empty trimmed name or one over 50 characters, content over 1000 characters, then an
		/// end that is not after the start. Lengths are measured on the trimmed text, but the
		/// untrimmed text is saved.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            try
            {
                if (h_enddate.Value == "" || h_startdate.Value == "")
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(), HRResource.GetResource("请设置时间！", "009039047623"));
                    return;
                }
                if (this.title.Text.ToString().Trim().Length == 0)
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(), HRResource.GetResource("请输入正确的名称！", "009039047624"));
                    return;
                }
                else if (this.title.Text.ToString().Trim().Length > 50)
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(), HRResource.GetResource("输入名称太长！", "009039047625"));
                    return;
                }

                if (this.content.Text.ToString().Trim().Length > 1000)
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(), HRResource.GetResource("通知内容过长！必须在1000个字以内！", "009039047626"));
                    return;
                }
                // Equal dates also fail; the end must be strictly later than the start.
                if (DateTime.Parse(h_enddate.Value) <= DateTime.Parse(h_startdate.Value))
                {
                    ShowErrorInfo(Guid.NewGuid().ToString(), HRResource.GetResource("结束时间不得小于开始时间！", "009039047621"));
                    return;
                }

                // logid is read again from the query string, not from the hidden field, so the
                // choice between edit and insert depends on the request URL.
                string id = Request["logid"];
                if (id != null && id != "")
                {

                    // unitid must hold a Guid from the organization lookup; an empty value throws
                    // and lands in the catch below.
                    Guid id_unit = new Guid(unitid.Value.ToString());
                    Guid id_log = new Guid(id);

                    ReqRecruit item = new ReqRecruit(id_log);
                    item.Name = title.Text;
                    item.Content = content.Text;
                    item.UnitID = id_unit;
                    item.StartDate = DateTime.Parse(h_startdate.Value);
                    item.EndDate = DateTime.Parse(h_enddate.Value);
                    item.Save();
                    status.Text = HRResource.GetResource("数据保存成功！", "009039047619");
                }
                else
                {
                    //取机构
                    Guid id_unit = new Guid(unitid.Value.ToString());
                    // A new record starts with send status 0, a fresh ID and the current creation
                    // time.
                    ReqRecruit item = new ReqRecruit();
                    item.ID = System.Guid.NewGuid();
                    item.UnitID = id_unit;
                    item.Name = title.Text;
                    item.Content = content.Text;
                    item.StartDate = DateTime.Parse(h_startdate.Value);
                    item.EndDate = DateTime.Parse(h_enddate.Value);
                    item.SendStatus = 0;
                    item.CreateDate = DateTime.Now;

                    item.Save();
                    status.Text = HRResource.GetResource("数据添加成功！", "009039047620");
                }
                Response.Redirect("ReqRecruitList.aspx");
            }
            catch (Exception ex)
            {
                // Errors, including unparsable Guid or date text, are shown as a warning script
                // with the exception message.
                if (!ClientScript.IsClientScriptBlockRegistered(typeof(ReqRecruitEdit), Guid.NewGuid().ToString()))
                {
                    ClientScript.RegisterClientScriptBlock(typeof(ReqRecruitEdit), Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
                }
            }
		}
		/// <summary>
		/// Registers an alert script under the given key only once. Callers pass a new Guid each
		/// time, so every call adds its own alert. The text is inserted into the script as it is.
		/// </summary>
		private void ShowErrorInfo(String infoKey, String infoContent)
		{
			if (!this.ClientScript.IsClientScriptBlockRegistered(typeof(ReqRecruitEdit), infoKey))
			{
				this.ClientScript.RegisterClientScriptBlock(typeof(ReqRecruitEdit), infoKey, string.Format("<script language='javascript'>alert('{0}')</script>", infoContent));
			}
		}
	}
}
