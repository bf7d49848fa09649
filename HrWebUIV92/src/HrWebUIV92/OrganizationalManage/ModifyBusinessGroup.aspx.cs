/*
 * Edits the business group whose id arrives in the unitid query string. On the first request the
 * text boxes, hidden fields and two dropdowns are filled from a BusinessGroup loaded by that id.
 * btnOK_Click reads the fields back and checks the date, unit code and self code. It then updates
 * the group, applies a changed unit code and records a name change and a history entry. Next it
 * runs HR data matching for pay, stores part of the reply in session and redirects to the org unit
 * frameset. Failures inside the save are shown through a message window script. Every load also
 * computes the current and suggested next unit codes.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LabourSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CostSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PaySystem;
using Kingdee.ERP.HRMS.BusinessFacade.SupportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LakiPlaSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks.SecurityManager.HRSecurityManager.OrganizationStructure;
using Kingdee.ERP.HRMS.SystemFrameworks.DH;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ModifyBusinessGroup 的摘要说明。
	/// </summary>
	public class ModifyBusinessGroup : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
    
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Literal initm;
		protected System.Web.UI.WebControls.TextBox txtGroupname;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.TextBox txtSelfCode;
		protected System.Web.UI.WebControls.TextBox txtUnitCode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtUnitLevelName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitLevelId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdemid; 
		protected System.Web.UI.WebControls.TextBox txtPostCode;
		protected System.Web.UI.WebControls.TextBox txtCorp;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.DropDownList ddlTrade;
		protected System.Web.UI.WebControls.TextBox txtHomepage;
		protected System.Web.UI.WebControls.DropDownList ddlEconomyCategory;
		protected System.Web.UI.WebControls.TextBox txtDesc;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected RequiredFieldValidator RequiredFieldValidatorBusiness;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Set on every Page_Load from the query string, where new Guid throws if unitid is absent
		/// or malformed. btnOK_Click relies on it already being set.
		/// </summary>
		protected Guid m_unitid ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredUnitCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator RequiredUnitCode2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{		   
			this.PrepareResources(typeof(ModifyBusinessGroup));

			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改集团：", "009019030004");
			RequiredUnitCode2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码应输入字母和数字！", "009019029554");

			// Cleared on each request so that only an alert raised during this request is emitted.
			ltscript.Text = "";
			m_unitid=new Guid(Request.QueryString["unitid"]);


			// Fields are filled only on the first request, so a postback keeps the user's edits
			// for btnOK_Click.
			if (!IsPostBack)
			{
				BusinessGroup curBG=new BusinessGroup(m_unitid);
				txtAddress.Text=curBG.Address;
				txtCorp.Text=curBG.Corporator;
				txtDesc.Text=curBG.Description;
				txtEmail.Text=curBG.Email;
				txtFax.Text=curBG.Fax;
				txtGroupname.Text=curBG.Name;
				txtHomepage.Text=curBG.Homepage;            
				txtPostCode.Text=curBG.PostCode;
				txtTel.Text=curBG.Telephone;
				hdDate.Value=curBG.CreateTime.ToShortDateString();	
				txtSelfCode.Text = curBG.SelfCode;
				// Only the last dot-separated segment of the stored unit code is shown. For
				// example, "01.003" displays "003". The save handler alerts when the entry has a
				// dot after its first character.
				string[] strK3util =(curBG.K3UnitCode).Split( new char[] {'.'});
				txtUnitCode.Text = strK3util[strK3util.Length -1];

				OrganizationalUnitLevel objOrgu = curBG.UnitLevel;

				// With no level, both the name and the hidden id stay empty, which btnOK_Click
				// turns into Guid.Empty.
				if(objOrgu != null)
				{
					txtUnitLevelName.Text = objOrgu.Name;
					hdUnitLevelId.Value = objOrgu.ID.ToString();
				}
				else
				{
					txtUnitLevelName.Text = "";
					hdUnitLevelId.Value = "";
				}
 
				Init_DLLTrade(curBG);
				Init_DLLEconomyCategroy(curBG);
				
			}

			GetCurMaxUnitCode("");
		}



		/// <summary>
		/// Clears the list first. If the lookup returns null, the dropdown stays empty with no
		/// blank entry. Otherwise a blank item goes at index 0, followed by one item per trade, and
		/// the item whose id matches the group's TradeID is preselected. btnOK_Click treats index 0
		/// as no trade.
		/// </summary>
		private void Init_DLLTrade(BusinessGroup bg)
		{
			ddlTrade.Items.Clear();

			System.Collections.ArrayList arrayList=OrgUnitTrade.OrgUnitTradeList();
			if (arrayList==null)
			{
				return;
			}
			
			ddlTrade.Items.Add(new ListItem("","")); 
			ListItem item;
			foreach (OrgUnitTrade trade in arrayList)
			{
				item=new ListItem(trade.Name, trade.ID.ToString());
				if(trade.ID==bg.TradeID)
				{
					item.Selected=true;
				}
				ddlTrade.Items.Add(item);	
			}			 		
		}

		/// <summary>
		/// Works the same way as Init_DLLTrade for economy categories, preselecting the group's
		/// EconomyCategoryID. The blank item at index 0 again means none.
		/// </summary>
		private void Init_DLLEconomyCategroy(BusinessGroup bg)
		{
			ddlEconomyCategory.Items.Clear();

			System.Collections.ArrayList arrayList=OrgUnitEconomyCategory.OrgUnitEconomyCategoryList();
			if (arrayList==null)
			{
				return;
			}
			
			ddlEconomyCategory.Items.Add(new ListItem("","")); 
			ListItem item;
			foreach (OrgUnitEconomyCategory oec in arrayList)
			{
				item=new ListItem(oec.Name, oec.ID.ToString());
				if(oec.ID==bg.EconomyCategoryID)
				{
					item.Selected=true;
				}
				ddlEconomyCategory.Items.Add(item);	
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
			btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		/// <summary>
		/// The checks run before any write, and each failure sets an alert and returns. The order
		/// is: empty date, a dot in the unit code, a duplicate self code, then a duplicate unit
		/// code. Only after all of them does the try block update and record.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// 创建者
			Guid createid=Guid.Empty;
			// 组织单元名称
			string sname=txtGroupname.Text;
			// 创建时间
			if (hdDate.Value==null || hdDate.Value=="")
			{
				ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 创建时间不能为空，请重新录入！ ", "009019030007")+"');";
				return;
			}

			// hdDate holds the short date written on the first load. DateTime.Parse runs outside
			// the try, so unparsable text throws out of the handler.
			DateTime dcre=DateTime.Parse(hdDate.Value);
			// 助记码
			string sselfcode=txtSelfCode.Text;
			// 静态代码
			string sunitcool=txtUnitCode.Text;
			// 组织单元级次ID
			Guid unitlevelid;
			// 法人
			string scarpo=txtCorp.Text;
			// 描述
			string sdesc=txtDesc.Text;
			// 电话
			string stel=txtTel.Text;
			// 传真
			string sfax=txtFax.Text;
			// 地址
			string saddress=txtAddress.Text;
			// 邮政编码
			string spostcode=txtPostCode.Text;
			// 电子邮件
			string semail=txtEmail.Text;
			// 主页
			string shomepage=txtHomepage.Text;

			if(txtUnitCode.Text.IndexOf(".") > 0)
			{
				ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您只能修改集团的组织架构码，不能做跨级操作，所以不能输入小数点，请重新录入！ ", "009019030008")+"');";
				return;
			}
			// An empty hidden value means no level was chosen, so the update receives Guid.Empty.
			if (hdUnitLevelId.Value==string.Empty || hdUnitLevelId.Value==null )//无级次输入
			{
				unitlevelid=Guid.Empty;
			}
			else
			{
				unitlevelid=new Guid(hdUnitLevelId.Value);
			}
			// 行业
			Guid tradeID;
			// Index 0 is the blank item and -1 means nothing is selected. Both map to Guid.Empty.
			if (ddlTrade.SelectedIndex<=0)
			{
				tradeID=Guid.Empty;
			}
			else
			{
				tradeID=new Guid(ddlTrade.SelectedItem.Value);
			}
			
			// 企业经济类型ID
			Guid economyCategoryID;
			if (ddlEconomyCategory.SelectedIndex<=0)
			{
				economyCategoryID=Guid.Empty;
			}
			else
			{
				economyCategoryID=new Guid(ddlEconomyCategory.SelectedItem.Value);
			}

			// The group is reloaded so the stored self code, unit code and name can be compared
			// with the entered values.
			BusinessGroup curBG=new BusinessGroup(m_unitid);
			// The duplicate lookup runs only when the self code changed and is non-empty. Clearing
			// the self code therefore skips the check.
			if (curBG.SelfCode!=sselfcode&&sselfcode!=string.Empty
				&&OrganizationalUnit.ExistSelfCode(sselfcode))
			{
				ltscript.Text="alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 集团助记码已经存在，请重新录入！ ", "009019030009")+"');";
				return;
			}
			bool modifyUnitcode=false;
            // A changed, non-empty unit code is checked for existence. A clash alerts and returns;
            // otherwise the change is only flagged here and applied after Update succeeds.
            if (curBG.K3UnitCode != sunitcool && sunitcool != string.Empty)
            {
                if (OrganizationalUnit.ExistK3UnitCode(sunitcool))
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 组织架构码已经存在，请重新录入！ ", "009019030010") + "');";
                    return;
                }
                else
                {
                    modifyUnitcode = true;
                }
            }

			bool modifyName=false;
			// The old name is captured before Update so the rename record gets both the previous
			// and the new name.
			string oldname=curBG.Name;
			if (sname!=curBG.Name)
			{
				modifyName=true;
			}
			try
			{
				curBG.Update(sname,dcre,sselfcode,unitlevelid,scarpo,tradeID,economyCategoryID,sdesc,stel,sfax,saddress,spostcode,semail,shomepage);

				// The change is keyed by the group's unit code as stored and replaced with the
				// entered value.
				if(modifyUnitcode)
					OrganizationalUnit.ChangeK3UnitCode(curBG.K3UnitCode,sunitcool);
				if(modifyName)
				{
					OrgUnitRecoder record=new OrgUnitRecoder();
					record.OperatorID=WebUtils.CurrentUser.ID;
					record.UpdateName(curBG,oldname,sname);		
					record.Record();
				}
				HistoryControl recorder=new HistoryControl();
				recorder.RecordOrgunit(m_unitid,HistoryControl.ModifyOrgUnitType,WebUtils.CurrentUser.ID);

			    #region 当改变集团时自动匹配HR数据
                // The reply is split on '|', the second part is split on '~', and its second piece
                // is stored in session. For "x|k~v" the session gets "v". A reply with fewer parts
                // throws here, which the catch reports as a failed change.
                string ret = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~2"); 
                string[] hrDataArr = ret.Split( '|' );
                string[] key = hrDataArr[1].Split( '~' );    
                Session["ModifyGroupSalarySyn"] = key[1];
                #endregion

				// The redirect reopens the org unit frameset with this group preselected through
				// SelectedID.
				Response.Redirect(Server.UrlPathEncode(
					"../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx&SelectType=OrgUnit&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&SelectedID="+m_unitid.ToString()));
			}
			catch (Exception ex)
			{
				// The failure text and the exception message are each URL-encoded and joined with
				// '~' into the error page query. That page is opened through the MsgWindow script
				// written to initm.
				string sinfo = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("更改集团信息失败！", "009019030011"));
				string dInfo=Server.UrlEncode(ex.Message);
				string s="../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+sinfo+"~"+dInfo;
				initm.Text="MsgWindow(\""+s+"\",'"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错","009019028407")+"');";
			}
		}


		/// <summary>
		/// 当前的系统中本部门的的当前下级的最大的取值，以字符串的表示法的值
		/// </summary>
		private string _CurMaxUnitCode;

		/// <summary>
		/// 当前的系统中本部门的的当前下级的最大的取值，加1
		/// 然后以组织单元静态代码要求的格式，模拟出的一个值
		/// 默认分配给新增加的组织单元的静态代码
		/// </summary>
		private string _SuggMaxUnitCode;

		/// <summary>
		/// 当前的系统中本部门的的当前下级的最大的取值，以字符串的表示法的值
		/// </summary>
		public string CurMaxUnitCode
		{
			get
			{
				return _CurMaxUnitCode;
			}
			set
			{
				_CurMaxUnitCode=value;
			}
		}

		/// <summary>
		/// 当前的系统中本部门的的当前下级的最大的取值，加1
		/// 然后以组织单元静态代码要求的格式，模拟出的一个值
		/// 默认分配给新增加的组织单元的静态代码
		/// </summary>
		public string SuggMaxUnitCode
		{
			get
			{
				return _SuggMaxUnitCode;
			}
			set
			{
				_SuggMaxUnitCode=value;
			}
		}


		/// <summary>
		/// Turns the current maximum code into a suggestion of the same width. "0042" becomes 43
		/// and then "0043"; "0099" gives "0100". PadLeft never truncates, so "999" yields "1000".
		/// Convert.ToInt64 throws when the returned code is empty or not numeric.
		/// </summary>
		private void GetCurMaxUnitCode(string superior)
		{
			string curMaxUnitCode;
			// 当前的系统中本部门的的当前下级的最大的取值（OrgMaxUnitCode）,以组织单元静态代码要求的格式，模拟出的一个值
			OrganizationalUnit.GetCurMaxUnitCode(superior,out curMaxUnitCode);
			CurMaxUnitCode = curMaxUnitCode;
			int strPosCount = curMaxUnitCode.Length;
			long decOrgMaxUnitCodePre = Convert.ToInt64(CurMaxUnitCode) + 1;
			
			curMaxUnitCode = decOrgMaxUnitCodePre.ToString();
			SuggMaxUnitCode = curMaxUnitCode.PadLeft(strPosCount, '0');	
		}
	}
}
