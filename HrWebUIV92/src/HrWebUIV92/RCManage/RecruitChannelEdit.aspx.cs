/*
 * Creates or edits a recruitment channel. On the first request it fills the channel type list and,
 * when an id query value is given, copies that stored channel into the form. On OK it reloads the
 * channel or builds a new one, rejects a duplicate name or a missing type, and saves. It then
 * either clears the form for another entry or redirects to the list page.
 */
using Kingdee.ERP.HRMS.Common;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// RecruitChannelEdit 的摘要说明。
	/// </summary>
	public class RecruitChannelEdit : KDBasePage
	{
		protected KDErpButton imgCancel;
		protected System.Web.UI.WebControls.TextBox txtChannelName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.TextBox txtProvince;
		protected System.Web.UI.WebControls.TextBox txtUsingAt;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtContactMethod;
		protected System.Web.UI.WebControls.TextBox txtBaseInfo;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.CheckBox chkContinue;
		protected KDErpButton btnOK;
		protected System.Web.UI.WebControls.Label lbStatus;
		protected System.Web.UI.WebControls.DropDownList ddlChannelType;
		/// <summary>
		/// Channel id from the id query value; null means a new channel. It is reread on every
		/// request, so btnOK_Click, which runs after Page_Load on a postback, sees the same value.
		/// </summary>
		private string _id;

		protected HRMSUIV92.UserControls.framebase MyBanner1;

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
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
			PrepareResources(typeof(RecruitChannelEdit), true);
			MyBanner1.text = HRResource.GetResource("招聘渠道录入", "009039047276");
			rfvName.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
			chkContinue.Text = HRResource.GetResource("连续添加", "009039044254");

			_id = Request["id"];

			// The type list is filled only on the first request; view state keeps its items and
			// selection across postbacks.
			if(!this.IsPostBack)
			{
				#region
				DataTable typeDT = RecruitChannel.GetChannelTypeList();
				if(typeDT != null)
				{
					foreach(DataRow dr in typeDT.Rows)
					{
						this.ddlChannelType.Items.Add(new ListItem(dr["Name"].ToString(),dr["ID"].ToString()));
					}
				}
				#endregion
				if(_id!=null)
				{
					RecruitChannel o = new RecruitChannel(new Guid(_id));
					if(o!=null)
					{                    
						txtChannelName.Text=o.Name;
						txtUsingAt.Text=o.ViableMode;
						txtCity.Text=o.City;
						txtProvince.Text=o.Province;
						txtContactMethod.Text=o.Contact;
						txtBaseInfo.Text=o.BaseInfo;
						txtRemark.Text=o.Remark;
						// Continuous adding is hidden when editing, so the form is cleared after a
						// save only for new channels.
						chkContinue.Visible=false;
						ddlChannelType.SelectedValue = o.ChannelTypeID.ToString();
					}
				}
			}
		}

		/// <summary>
		/// An existing channel is reloaded and overwritten. A new one gets a fresh ID and creation
		/// time before the name check, because IsNameExist is given that ID along with the name.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			RecruitChannel o;
			if (_id != null)
			{
				o=new RecruitChannel(new Guid(_id));
			}
			else
			{
				o = new RecruitChannel();          
				o.ID=Guid.NewGuid();
				o.CreateDate=DateTime.Now;
			}	
            o.Name=txtChannelName.Text;
			if (RecruitChannel.IsNameExist(o.ID.ToString(),o.Name))
			{   
				lbStatus.ForeColor = System.Drawing.Color.Red;
				lbStatus.Text = HRResource.GetResource("已经存在相同名称的招聘渠道，保存失败！", "009039047284");
				return;
			}
			o.ViableMode=txtUsingAt.Text;
			o.Province=txtProvince.Text;
			o.City=txtCity.Text;
			o.Contact=txtContactMethod.Text;
			o.BaseInfo=txtBaseInfo.Text;
			o.Remark=txtRemark.Text;           
			// An empty value means no type was chosen, for example when the type list came back
			// empty; new Guid cannot parse it, so the save stops here.
			if(ddlChannelType.SelectedValue == "")
			{   
				lbStatus.ForeColor = System.Drawing.Color.Red;
				lbStatus.Text = HRResource.GetResource("招聘渠道类型不能为空，保存失败！", "009039047285");
				return;
			}
			o.ChannelTypeID=new Guid(ddlChannelType.SelectedValue);
			o.Save();         

			// The fields are cleared but the request still has no id, so the next OK creates
			// another new channel.
			if(chkContinue.Checked)
			{
				txtChannelName.Text="";
				txtUsingAt.Text="";
				txtProvince.Text="";
				txtCity.Text="";
				txtContactMethod.Text="";
				txtBaseInfo.Text="";
				txtRemark.Text="";
				lbStatus.ForeColor = System.Drawing.Color.Green;
				lbStatus.Text = HRResource.GetResource("招聘渠道已添加成功,请继续添加！", "009039047286");
			}
			else
			{
				string url = "RecruitChannelList.aspx";
				Response.Redirect(url);
			}
		}
	}
}
