/*
 * Lets a user add or edit one training channel and its list of teachers. On first load it fills
 * the channel type list from the channel facade. When an "id" is passed, it also loads that
 * channel into the form. It then binds the teacher spread for that id, or for a fresh GUID when
 * adding. On postback, imgBtnOk_Click copies the form and the teacher XML from hdSpreadXml into a
 * new or loaded channel and saves it. It then either resets the page for another entry or closes
 * the window.
 */
using System;
using System.Data;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训渠道
	/// </summary>
	public class TrainChannelEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtCost;
		protected System.Web.UI.WebControls.TextBox txtProvince;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtContactWay;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected System.Web.UI.WebControls.Literal ltScript;
		protected System.Web.UI.WebControls.RegularExpressionValidator revCost;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSpreadXml;
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		/// <summary>
		/// Channel key from the query string; null means a new channel is being added.
		/// </summary>
		protected string Id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(TrainChannelEdit));
			cbxContinueAdd.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加","009039044254");
            // Read on every request, postbacks included, so imgBtnOk_Click can tell edit from add.
            Id = Request["id"];

			if(!IsPostBack)
			{
				revCost.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("输入不正确！","009039045475");

				//培训渠道类型
				DataTable list = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel.GetChannelTypeList();
                // A null list leaves the type dropdown empty, and saving then fails when the empty
                // selected value is turned into a GUID.
                if (list != null)
                {
                    foreach (DataRow r in list.Rows)
                    {
                        ddlType.Items.Add(new System.Web.UI.WebControls.ListItem(r["Name"].ToString(), r["ID"].ToString()));
                    }
                }
				
				string channelID="";
				if(Id!=null)
                {
					channelID=Id;

					// Loads the stored channel by GUID; a non-GUID "id" throws a format exception
					// here.
					Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel channel=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel (new Guid(Id));
                    if (channel != null)
                    {
						txtName.Text=channel.Name;
						txtProvince.Text=channel.Province;
						txtCity.Text=channel.City;
						// ChannelType is a GUID matched against the "ID" values added to ddlType
						// above.
						ddlType.SelectedValue=channel.ChannelType.ToString();
						txtCost.Text=channel.Cost.ToString();
						txtContactWay.Text=channel.ContactWay;
						txtDescription.Text=channel.Describe;

						// The continue-add box is hidden in edit mode, so saving an existing
						// channel goes to the branch that closes the window.
						cbxContinueAdd.Visible=false;						
					}
				}
				else
				{
					// When adding, the grid is queried with a brand-new GUID and not with the ID
					// the channel is later saved under.
					channelID=Guid.NewGuid().ToString();
				}
				
				Init_Spread(channelID);
			}
		}
		
		/// <summary>
		/// 初始化绑定Spread
		/// </summary>
		private void Init_Spread(string channelID)
		{
			// Layout values for the spread; Width and Height are strings, the extents and row
			// height numbers.
			KDSpread1.ExtentX= 18;
			KDSpread1.ExtentY= 135;
			KDSpread1.RowHeight= 16;
			KDSpread1.Width= "100%";
			KDSpread1.Height= "100";
			KDSpread1.ShowSerialColumn= false;
			KDSpread1.AllowSort= false;
			KDSpread1.ShowColHeaders= true;
			KDSpread1.AllowRowMove= false;
			KDSpread1.CtrlID="KDSpread1";
			KDSpread1.ScrollDisplay=2;

			string headtext="";
			string field="";
			string celltypes="";
			string colwidth="";
			// The header, field, cell type and width settings are pipe-separated lists whose
			// positions must line up: ID, Name, Cost.
			headtext= Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|姓名|费用（元）","009039045481");
			field="ID|Name|Cost";
			celltypes= "ID|Name|Cost";
			// The ID column gets width 0, so the key travels with each row without taking display
			// width.
			colwidth= "0|37|36";
			
			//查询
			DataTable dt=Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainTeacher.GetList(channelID);			
           
			//Bind data  
			KDSpread1.HeaderText=headtext;
			KDSpread1.FieldText=field;
			KDSpread1.CellTypes=celltypes;
			KDSpread1.ColsWidth=colwidth;
			KDSpread1.DataSource=dt;
			dt.Dispose();
			dt=null;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtn2.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
			this.imgBtnOk.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
		}
		#endregion

		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{			
			// The description limit of 250 characters is checked before any object is built, so an
			// over-long text saves nothing.
			if(txtDescription.Text.Length>250)
			{
				lblStatus.ForeColor = System.Drawing.Color.Red;
				lblStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("渠道描述过长，请控制在250个字以内，保存失败！","009039045480");
				return;
			}

            // Any exception from GUID or decimal parsing, or from Save, is caught below and its
            // message shown in lblStatus.
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel channel;
                if (Id != null)
                {
					channel=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel(new Guid( Id)) ;
				}
				else
				{
					channel=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainChannel() ;
					channel.ID=Guid.NewGuid();
					channel.CreateDate=DateTime.Now;
				}

				channel.Name=txtName.Text;
				channel.Province=txtProvince.Text;
				channel.City=txtCity.Text;
				channel.Describe=txtDescription.Text;
				channel.ContactWay=txtContactWay.Text;
				// The selected dropdown value must be a GUID string; an empty selection throws and
				// is reported by the catch.
				channel.ChannelType=new Guid(ddlType.SelectedValue) ;
				// Teachers are saved as the XML text posted back in hdSpreadXml.
				channel.Teachers=hdSpreadXml.Value ;
				// An empty cost leaves Cost as the loaded value (edit) or the new object's default
				// (add).
				if (txtCost.Text.Trim().Length > 0)
				{
					decimal dCost = decimal.Parse(txtCost.Text.Trim());
					// Rounds the cost to two decimals by formatting and re-parsing, e.g. 12.3456
					// becomes "12.35" and then 12.35.
					channel.Cost = decimal.Parse(dCost.ToString("0.00"));
				}
				channel.Save();

				// Set only after a successful save.
				hdRefresh.Value = "1";

				if(cbxContinueAdd.Checked)
				{
					lblStatus.ForeColor = System.Drawing.Color.Green;
					lblStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！","009039045418");
					// Only the name is cleared; the other fields keep their values, and Id stays
					// null so the next save adds another channel.
					txtName.Text="";
				}
				else
				{
					// Emitted through the literal to close the popup after a save when
					// continue-add is off.
					ltScript.Text = "window.close();";
				}
			}
			catch(Exception ex)
			{
				lblStatus.ForeColor = System.Drawing.Color.Red;
				lblStatus.Text = ex.Message;
			}
		}
	}
}
