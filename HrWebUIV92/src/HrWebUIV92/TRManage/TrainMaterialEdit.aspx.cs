/*
 * Lets a user add or edit one training material record. On the first request, Page_Load reads the
 * optional id query value. With an id it loads the existing material and fills the name, date and
 * brief fields, and fills the attachment and class grids through FillXGrid; without one it
 * defaults the date to today. On the OK click, imgBtnOk_Click builds a material from the same id,
 * or from a new Guid, copies in the form fields, the hidden deleted-files value and the class
 * grid's XML, and calls Save. Id is re-read from the request on every load, so a postback keeps
 * working on the same record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainMaterialEdit 的摘要说明。
	/// </summary>
	public class TrainMaterialEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDelFiles;

		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgFile;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgClass;
		protected System.Web.UI.WebControls.Literal ltScript;
		
		/// <summary>
		/// Raw id query value, where null means a new material is being added. Page_Load sets it on
		/// every request, and Page_Load runs before the click handler, so imgBtnOk_Click always
		/// sees the current value.
		/// </summary>
		protected string Id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(TrainMaterialEdit));
			this.cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加","009039044254");
			this.Id = Request["id"];
			
			// Fields are filled only on the first request, so on postback the posted values the
			// user typed are not overwritten by stored data.
			if (!IsPostBack)
			{
				this.InitialXGrid();
    
				if (this.Id != null)
				{
					TrainMaterial trainMaterial = new TrainMaterial(new Guid(this.Id));
					if (trainMaterial != null)
					{
						this.txtName.Text = trainMaterial.Name;
						// The date travels as a short date string in the server's current culture,
						// and imgBtnOk_Click turns it back with DateTime.Parse under that same
						// culture.
						this.hdDate.Value = trainMaterial.PublicDate.ToShortDateString();
						this.txtRemark.Text = trainMaterial.Brief;
						// Continue-adding applies only to new records, so the checkbox is hidden
						// when an existing one is edited.
						this.cbxContinueAdd.Visible = false;
						this.FillXGrid(trainMaterial.ID.ToString());
					}
				}
				else
				{
					this.hdDate.Value = DateTime.Now.ToShortDateString();
				}
			}		
		}

		#region 动态表头
		private void InitialXGrid()
		{
            xgFile.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("文件名", "009039045539");
            xgFile.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("文件大小", "009039045726");
            xgFile.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("上传日期", "009039045727");

            xgClass.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程编码", "009039045590");
            xgClass.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程名称", "009039044396");
            xgClass.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程类别", "009039044404");
		}
		#endregion

		/// <summary>
		/// Builds grid XML as &lt;DATA&gt;&lt;ROWGROUP&gt;&lt;ROW&gt;&lt;CELL text='..' value='..'
		/// tag=''&gt;… for each table. The first cell's value carries the row ID. A null table
		/// leaves that grid's XML as it was.
		/// </summary>
		private void FillXGrid(string materialId)
		{
			DataTable dt = AttachmentFile.GetListByMaterial(materialId);
			if (dt != null)
			{
				StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
				foreach (DataRow dr in dt.Rows)
				{
					// The file name goes through XmlUtils.ConvertXmlTag before it is placed inside
					// the single-quoted text attribute.
					sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
					sb.Append("<CELL text='" + dr["FileSize"].ToString() + "' value='' tag=''></CELL>");
					sb.Append("<CELL text='" + dr["UploadDate"].ToString() + "' value='' tag=''></CELL></ROW>");
				}
				sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				this.xgFile.DataXml = sb.ToString();
			}
			dt = ClassMaterial.GetListByMaterial(materialId);
			if (dt != null)
			{
				StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
				foreach (DataRow dr in dt.Rows)
				{
					sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["ClassCode"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
					sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["ClassName"].ToString()) + "' value='' tag=''></CELL>");
					sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["ClassTypeName"].ToString()) + "' value='' tag=''></CELL></ROW>");
				}
				sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				this.xgClass.DataXml = sb.ToString();
			}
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
			this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
			this.imgBtnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
			
		}
		#endregion

		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			// This check runs before anything is built or saved. A 251-character brief is rejected
			// with a red message and nothing is saved, while a 250-character brief passes.
			if (this.txtRemark.Text.Length > 250)
			{
				this.lblStatus.ForeColor = System.Drawing.Color.Red;
				this.lblStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("资料介绍过长，请控制在250个字以内，保存失败！","009039045731");
				return;
			}
			try
			{
				TrainMaterial trainMaterial;
				// Editing reloads the stored record, so properties the form does not set keep
				// their saved values. A malformed id makes new Guid throw, and that ends in the
				// catch below.
				if (this.Id != null)
				{
					trainMaterial = new TrainMaterial(new Guid(this.Id));
				}
				else
				{
					trainMaterial = new TrainMaterial();
					trainMaterial.ID = Guid.NewGuid();
				}
				trainMaterial.Name = this.txtName.Text;
				trainMaterial.Brief = this.txtRemark.Text;
				trainMaterial.PublicDate = DateTime.Parse(this.hdDate.Value);
				trainMaterial.DeletedFiles = this.hdDelFiles.Value;
				// The class grid's whole current XML is handed to the material as one string,
				// together with the deleted-files value taken from the hidden field.
				trainMaterial.Classes = this.xgClass.DataXml;
				trainMaterial.Save();
			
				// This is set only after Save returns, so the hidden flag marks a successful save.
				this.hdRefresh.Value = "1";
				// With continue-add, the page stays open and only the name is cleared. Id is still
				// null from the request, so the next OK creates another record with a fresh Guid.
				if (this.cbxContinueAdd.Checked)
				{
					this.lblStatus.ForeColor = Color.Green;
					this.lblStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！","009039045418");
					this.txtName.Text = "";
				}
				else
				{
					// Without continue-add, the emitted script closes the window after the save.
					this.ltScript.Text = "window.close();";
				}
			}
			catch (Exception el)
			{
				this.lblStatus.ForeColor = System.Drawing.Color.Red;
				this.lblStatus.Text =el.Message;
			}
		}
	}
}
