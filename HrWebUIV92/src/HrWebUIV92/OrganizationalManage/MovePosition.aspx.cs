/*
 * Moves the position given by the "pid" query string under a new parent position, whose ID the
 * client puts in hdParentId. The first load stores the user's permission range codes and the
 * position's original organizational unit in view state. The confirm link checks the parent and
 * refuses a parent found among the position's own sub-positions. It then changes the parent, with
 * or without recording staff changes. When the unit changes it notifies the payroll facade. Every
 * failure is shown through the client-side MsgWindow function, pointing at the error dialog.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// MovePosition 的摘要说明。
	/// </summary>
	public class MovePosition : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Literal lbscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdParentId;
		protected System.Web.UI.WebControls.TextBox lbUpPosition;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;

		#region 需要的变量
		protected Guid m_id;
		protected Guid m_unitid;
		protected string m_code;
		protected System.Web.UI.WebControls.CheckBox chbRedely;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
		protected string RangesCode
		{
			get
			{
				if(ViewState["RangesCode"] == null)
				{
					return String.Empty;
				}
				return ViewState["RangesCode"].ToString();
			}
			set
			{
				ViewState["RangesCode"] = value;
			}
		}
		/// <summary>
		/// 在移动之前的组织部门Id,字符串形式
		/// </summary>
		protected string SaveOldUnitid
		{
			get
			{
				if(ViewState["SaveOldUnitid"] == null)
				{
					return String.Empty;
				}
				return ViewState["SaveOldUnitid"].ToString();
			}
			set
			{
				ViewState["SaveOldUnitid"] = value;
			}
		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(MovePosition));
			// 在此处放置用户代码以初始化页面
			m_id = new Guid(Request.QueryString["pid"]);
			chbRedely.Text = HRResource.GetResource("记录被移动职员的变更信息","009019029473");
			// Cleared on each request, so the field only carries a payroll reply produced by this
			// request's move.
			hdSalarySyn.Value = "";
			if (!IsPostBack)
			{
				string RangeCodeType = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
				string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(RangeCodeType));
				if(ranges.Length>0)
				{
					string strRanges = string.Empty;
					foreach (string range in ranges)
					{
						if(strRanges!=string.Empty)
						{
							strRanges +=",";
						}
						strRanges +=range;
					}
					RangesCode = strRanges;
				}
				else
				{
					// Always stored on the first load, empty when the user has no ranges.
					RangesCode = "";
				}
				//根据id取得行政单位
				Position pp = new Position(m_id);
				// Saved before any move, so the click handler can compare the pre-move unit
				// against the new parent's unit.
				SaveOldUnitid = pp.OrgUnitID.ToString();            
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);

			#region 控件多语化
			//------------开始-------------
			this.cancel.Text = HRResource.GetResource("取消","009019027595");
			this.imgsure.Text = HRResource.GetResource("确定","009019027594");
			//-------------结束------------

			#endregion
		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{

			Guid posid ;
			Guid parentid;
			string errString;

			try
			{
				// A missing or malformed ID throws, and the catch block turns it into an error
				// dialog.
				posid  = new Guid(Request.QueryString["pid"]);
				if(hdParentId.Value != null && hdParentId.Value != String.Empty)
				{
					parentid  = new Guid(hdParentId.Value);
				
				}
				else
				{
					errString = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + 
						Server.UrlEncode(HRResource.GetResource("移动职位出错！","009019030166")) 
						+ "~" + Server.UrlEncode(HRResource.GetResource("没有选择上级职位！","009019030163")) + "\"";
                    lbscript.Text = "MsgWindow(" + errString + ",'" + HRResource.GetResource("操作出错", "009019030164") + "');";//MsgWindow弹出错误提示窗体,js函数
					return;
				}

				//从下级部分移动到本级部分
				Position pp = new Position(posid);
				Position pc = new Position(parentid);
				// Rejects a parent found in the moved position's SubPositions, since placing it
				// there would put a position under its own subordinate.
				if(pp.SubPositions.IndexOf(pc)!= -1)
				{
                    string errTitle, errMessage, errString2;
					errTitle = Server.UrlEncode(HRResource.GetResource("移动职位出错！","009019030166"));
					errMessage = Server.UrlEncode(HRResource.GetResource("上级不能移动到下级职位！","009019030165"));
					errString2 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errTitle + "~" + errMessage + "\"";
					lbscript.Text = "MsgWindow(" + errString2 + ",'" + HRResource.GetResource("操作出错", "009019030164") + "');";//MsgWindow弹出错误提示窗体,js函数
					return;
				}

				// The checkbox selects the variant that also records change information for staff
				// in the moved position.
				if(chbRedely.Checked)
				{
					pp.ChangeHighUpAndRecord(parentid);
				}
				else
				{
					pp.ChangeHighUp(parentid);
				}
				//调用薪酬的方法
				Guid NoteOrgUnitID=pc.OrgUnitID; 
				// The comparison ignores case. When the unit differs, the payroll facade gets
				// "|"-separated key~value fields: ImpType, ImpID, OLDPostCode, OLDUnitID,
				// NewUnitID and OperationType.
				if(SaveOldUnitid.ToUpper() != NoteOrgUnitID.ToString().ToUpper())
				{
					string sendstr="ImpType~2|ImpID~"+posid.ToString()+"|OLDPostCode~"+pp.Code.ToString()+"|OLDUnitID~"+SaveOldUnitid.ToUpper()+"|NewUnitID~"+NoteOrgUnitID.ToString()+"|OperationType~31";
					string returnstrs=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.SaveAutoMatchHrDataRetEmpty(sendstr);
					// Takes the value after '~' in the second '|' segment of the reply. For
					// example, "A~x|B~y" gives "y". A shorter reply throws, and the error is
					// reported by the catch block.
					string[] cutstrs = returnstrs.Split('|');
					string[] cutstrs2 = cutstrs[1].Split('~');
					hdSalarySyn.Value= cutstrs2[1];
				}

				// Only reached when every step succeeded, and it closes the dialog with
				// m_dictReturn set to true.
				lbscript.Text = "m_dictReturn=true;window.close();";
			}
			catch(Exception ex)
			{
				// Any exception shows its message in the error dialog. A failure after the parent
				// change leaves that change already applied.
				string errTitle, errMessage, errString1;
                errTitle = Server.UrlEncode(HRResource.GetResource("移动职位出错！", "009019030166"));
				errMessage = Server.UrlEncode(ex.Message);
				errString1 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errTitle + "~" + errMessage + "\"";
				lbscript.Text = "MsgWindow(" + errString1 + ",'" + HRResource.GetResource("操作出错", "009019030164") + "');";//MsgWindow弹出错误提示窗体,js函数
			}

		}
	}
}
