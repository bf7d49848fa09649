/*
 * Dialog that repositions a position among its sibling positions and returns the outcome to its
 * opener as script written into ltscript. The CheckedChanged handlers keep the radio options
 * mutually exclusive on the server, GetMoveType turns the checked option into a code from 1 to 8,
 * and the OK click acts on that code. Moves load the siblings with GetLevelPositions, locate the
 * current position by Code, and shift it one adjacent swap at a time through ChangePositionCode.
 * Rejected choices produce an alert script written directly to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// 说明 : 菜单选择职务移动类型
	/// </summary>
	public class ChoosePositionMoveType : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.RadioButton cbxMovePrev;
		protected System.Web.UI.WebControls.RadioButton cbxMoveNext;
		protected System.Web.UI.WebControls.RadioButton cbxMoveTop;
		protected System.Web.UI.WebControls.RadioButton cbxMoveBottom;
		protected System.Web.UI.WebControls.RadioButton cbxMoveCustomPrev;
		protected System.Web.UI.WebControls.RadioButton cbxMoveCustomNext;
		protected System.Web.UI.WebControls.TextBox txtPrevStep;
		protected System.Web.UI.WebControls.TextBox txtNextStep;
		protected System.Web.UI.WebControls.RadioButton cbxMoveStep;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(ChoosePositionMoveType));
            this.RegularExpressionValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("输入有误，须为整数！", "009019029483");
            this.RegularExpressionValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("输入有误，须为整数！", "009019029483");
			if(!this.IsPostBack)
			{
				// The pid query value must be a GUID; a missing or malformed value makes the Guid
				// constructor throw.
				this.m_positionId = new Guid(Request.QueryString["pid"]);

                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(m_positionId);

				// When the position is an org unit principal and GetInUnitPrincipalCount is at
				// most one, the page writes script that returns 'principal' and closes the window.
				if (position.IsOrgUnitPrincipal)
				{
					if(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetInUnitPrincipalCount(m_positionId) <= 1)
					{
						this.ltscript.Text = "m_dictReturn = 'principal';window.close();";		
					}
				}				
			}			
		}

		#region Types
		/// <summary>
		/// Holds the code from GetMoveType; it stays 0 until the OK click sets it.
		/// </summary>
		int m_type = 0;
		#endregion

		private Guid m_positionId;
		/// <summary>
		/// Captured on each click and passed to ChangePositionCode for the one-step up and down
		/// moves.
		/// </summary>
		private string m_positionCode;
		private string m_warnMsg;

		/// <summary>
		/// 得到职务节点移动类型
		/// </summary>
		/// <returns></returns>
		private int GetMoveType()
		{
			// Each branch requires exactly one option checked and all others clear: step gives 1,
			// up 2, down 3, top 4, bottom 5, up by count 6, down by count 7. Options 6 and 7 also
			// need a non-empty count box, so up by count with an empty txtPrevStep falls to 8, as
			// does nothing checked.
			if (this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && !this.cbxMoveCustomNext.Checked)
			{
				return 1;
			}
			else if(!this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && !this.cbxMoveCustomNext.Checked)
			{
				return 2;
			}
			else if(!this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && !this.cbxMoveCustomNext.Checked)
			{
				return 3;
			}
			else if(!this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && !this.cbxMoveCustomNext.Checked)
			{
				return 4;
			}
			else if(!this.cbxMoveStep.Checked && this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && !this.cbxMoveCustomNext.Checked)
			{
				return 5;
			}
			else if(!this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && this.cbxMoveCustomPrev.Checked && this.txtPrevStep.Text != "" && !this.cbxMoveCustomNext.Checked)
			{
				return 6;
			}
			else if(!this.cbxMoveStep.Checked && !this.cbxMoveBottom.Checked && !this.cbxMoveNext.Checked && !this.cbxMovePrev.Checked &&!this.cbxMoveTop.Checked && !this.cbxMoveCustomPrev.Checked && this.cbxMoveCustomNext.Checked && this.txtNextStep.Text != "")
			{
				return 7;
			}
			else
			{
				return 8;
			}
		}

		/// <summary>
		/// 向菜单传值（返回值）
		/// </summary>
		private void WindowClose()
		{
			// Sets the return value to true and closes the window; used after a completed move and
			// for a zero count.
			this.ltscript.Text = "m_dictReturn = true;window.close();";
		}
        
		/// <summary>
		/// Each CheckedChanged handler clears the other six options, so only the option just
		/// checked is still set when GetMoveType runs.
		/// </summary>
		private void cbxMoveStep_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMovePrev.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
			this.cbxMoveCustomNext.Checked = false;
		}

		private void cbxMovePrev_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
			this.cbxMoveCustomNext.Checked = false;
		}

		private void cbxMoveNext_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMovePrev.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
			this.cbxMoveCustomNext.Checked = false;
		}

		private void cbxMoveTop_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMovePrev.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
			this.cbxMoveCustomNext.Checked = false;
		}

		private void cbxMoveBottom_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMovePrev.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
			this.cbxMoveCustomNext.Checked = false;		
		}

		private void cbxMoveCustomNext_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMovePrev.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveCustomPrev.Checked = false;
		}

		private void cbxMoveCustomPrev_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cbxMoveStep.Checked = false;
			this.cbxMovePrev.Checked = false;
			this.cbxMoveNext.Checked = false;
			this.cbxMoveTop.Checked = false;
			this.cbxMoveBottom.Checked = false;
			this.cbxMoveCustomNext.Checked = false;		
		}
		#region General Events

		protected override void OnInit(EventArgs e)
		{
            this.PrepareResources(typeof(HrWebUIV92.OrganizationalManage.ChoosePositionMoveType));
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
            this.cbxMoveStep.CheckedChanged += new System.EventHandler(this.cbxMoveStep_CheckedChanged);
            this.cbxMovePrev.CheckedChanged += new System.EventHandler(this.cbxMovePrev_CheckedChanged);
            this.cbxMoveNext.CheckedChanged += new System.EventHandler(this.cbxMoveNext_CheckedChanged);
            this.cbxMoveTop.CheckedChanged += new System.EventHandler(this.cbxMoveTop_CheckedChanged);
            this.cbxMoveBottom.CheckedChanged += new System.EventHandler(this.cbxMoveBottom_CheckedChanged);
            this.cbxMoveCustomPrev.CheckedChanged += new System.EventHandler(this.cbxMoveCustomPrev_CheckedChanged);
            this.cbxMoveCustomNext.CheckedChanged += new System.EventHandler(this.cbxMoveCustomNext_CheckedChanged);
            this.Imagebutton1.Click += new System.EventHandler(this.Imagebutton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.Imagebutton1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}

		#endregion


		private void Imagebutton1_Click(object sender, System.EventArgs e)
		{
			Response.Expires = 0;  //缓存设置有效期
			//判断用户是否做出了正确的选择
			DataTable dt;
			int seq;   //职务在其同级列表中的行号
			int i = 0; //用于寻找和确定职务的行号
			// The ID is reread from the query string because m_positionId is an ordinary field and
			// is not kept from the first request to the postback.
			this.m_positionId = new Guid(Request.QueryString["pid"]);
			   
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position curPos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(this.m_positionId);
			this.m_positionCode = curPos.Code;
			
			this.m_type = this.GetMoveType();
			// The step option changes nothing here: it returns 3 when the position has
			// sub-positions and 2 when it has none, then closes.
			if(this.m_type == 1)
			{
				if (curPos.SubPositions.Count > 0)
				{
					this.ltscript.Text = "m_dictReturn = 3;window.close();";
				}
				else
				{
					this.ltscript.Text = "m_dictReturn = 2;window.close();";
				}
				return;
			}

			//如果选择有误
			if(this.m_type == 8)
			{
				//如果未做出任何选择，则弹出提示窗口
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("您的选择有误，请重新选择！", "009019029484") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}
			// Either count box holding exactly "0" ends the dialog with true and no move,
			// whichever option was chosen, before any sibling lookup.
			if((this.txtNextStep.Text == "0") || (this.txtPrevStep.Text == "0"))
			{
				this.WindowClose();
				return;
			}
			// Row order in dt is used as sibling order: index 0 is the top and Rows.Count - 1 the
			// bottom.
			dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetLevelPositions(m_positionId);
			if(dt.Rows.Count <= 1)
			{
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同级只有一个节点，不能平级移动！", "009019029464") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}
			// Finds the current position's index by Code; if no row matches, i stays 0.
			for(int count = 0;count <dt.Rows.Count;count++)
			{
				if(dt.Rows[count]["Code"].ToString() == curPos.Code)
				{
					i = count;
					break;
				}
			}
			// Moving up or to the top from index 0, and down or to the bottom from the last index,
			// are refused with an alert before anything changes.
			if((i == 0)&&(this.m_type == 2))
			{
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该节点在最顶端，不能上移！", "009019029469") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}
			if((i == 0)&&(this.m_type == 4))
			{
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该节点已经在最顶端！", "009019029470") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}
			if((i == dt.Rows.Count - 1 )&&(this.m_type == 3))
			{
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该节点在最底端，不能下移！", "009019029471") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}
			if((i ==  dt.Rows.Count - 1 )&&(this.m_type == 5))
			{
				this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该节点已经在最底端！", "009019029468") + "\");</script>";
				Response.Write(this.m_warnMsg);
				return;
			}			
			//转换操作
			if(this.m_type == 2)
			{
				// One swap with the sibling just above: for i = 3 the codes of rows 3 and 2 are
				// exchanged.
				seq = i-1;
				Guid sourceID = (Guid)dt.Rows[seq]["ID"];
				string sourceCode = dt.Rows[seq]["Code"].ToString();
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(this.m_positionId, sourceID, m_positionCode, sourceCode);
				this.WindowClose();
				return;
			}			
			if(this.m_type == 3)
			{
				// The bottom check above keeps i + 1 inside the table.
				seq = i+1;
				Guid sourceID = (Guid)dt.Rows[seq]["ID"];
				string sourceCode = dt.Rows[seq]["Code"].ToString();
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(this.m_positionId, sourceID, m_positionCode, sourceCode);
				this.WindowClose();
				return;
			}
			if(this.m_type == 4)
			{
				// Moving to the top takes i adjacent swaps; for i = 3 the pairs are rows (2,3),
				// (1,2), then (0,1). The sibling list is reloaded before each swap so it reflects
				// the codes already exchanged.
				seq = 0;
				for(int c = 0;c<i-seq;c++)
				{	//取得需要次序交换的记录
					dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetLevelPositions(m_positionId);
					Guid sourceID = (Guid)dt.Rows[i-c-1]["ID"];
					string sourceCode = dt.Rows[i-c-1]["Code"].ToString();
					Guid secondID = (Guid)dt.Rows[i-c]["ID"];
					string secondCode = dt.Rows[i-c]["Code"].ToString();
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(secondID, sourceID, secondCode, sourceCode);
				}
				this.WindowClose();
				return;
			}
			if(this.m_type == 5)
			{
				// Moving to the bottom takes Rows.Count - 1 - i swaps; with 5 siblings and i = 1
				// the pairs are (1,2), (2,3), then (3,4).
				seq = dt.Rows.Count - 1;
				for(int c = 0;c<seq-i;c++)
				{	//取得需要次序交换的记录
					dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetLevelPositions(m_positionId);
					Guid sourceID = (Guid)dt.Rows[i+c+1]["ID"];
					string sourceCode = dt.Rows[i+c+1]["Code"].ToString();
						Guid secondID = (Guid)dt.Rows[i+c]["ID"];
					string secondCode = dt.Rows[i+c]["Code"].ToString();
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(secondID, sourceID, secondCode, sourceCode);
				}
				this.WindowClose();
				return;
			}
			if(this.m_type == 6)
			{
				// seq is the target index, and int.Parse throws on text that is not an integer.
				// For i = 4 and a count of 2, seq is 2, giving swaps (3,4) then (2,3); a count
				// larger than i makes seq negative and is refused.
				seq = i-int.Parse(this.txtPrevStep.Text);
				if(seq<0)
				{
					this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("目前该节点不能上移", "009019029465") + this.txtPrevStep.Text + Kingdee.ERP.HRMS.Common.HRResource.GetResource("级！", "009019029466") + "\");</script>";
                    Response.Write(this.m_warnMsg);
					return;
				}					
				for(int c = 0;c< int.Parse(txtPrevStep.Text);c++)
				{	//取得需要次序交换的记录
					dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetLevelPositions(m_positionId);
					Guid sourceID = (Guid)dt.Rows[i-c-1]["ID"];
					string sourceCode = dt.Rows[i-c-1]["Code"].ToString();
						Guid secondID = (Guid)dt.Rows[i-c]["ID"];
					string secondCode = dt.Rows[i-c]["Code"].ToString();
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(secondID, sourceID, secondCode, sourceCode);
				}
				this.WindowClose();
				return;
			}
			if(this.m_type == 7)
			{
				// With 5 siblings, i = 1 and a count of 3, seq is 4, the last row, so three swaps
				// run; a count of 4 gives 5, which exceeds Rows.Count - 1 and is refused.
				seq = i+int.Parse(txtNextStep.Text);
				if(seq>dt.Rows.Count - 1)
				{
					this.m_warnMsg = "<script>alert(\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("目前该节点不能下移", "009019029467") + this.txtNextStep.Text + Kingdee.ERP.HRMS.Common.HRResource.GetResource("级！", "009019029466") + "\");</script>";
                    Response.Write(this.m_warnMsg);
					return;
				}						
				for(int c = 0;c< int.Parse(this.txtNextStep.Text);c++)
				{//取得需要次序交换的记录
					dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetLevelPositions(m_positionId);
					Guid sourceID = (Guid)dt.Rows[i+c+1]["ID"];
					string sourceCode = dt.Rows[i+c+1]["Code"].ToString();
					Guid secondID = (Guid)dt.Rows[i+c]["ID"];
					string secondCode = dt.Rows[i+c]["Code"].ToString();
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.ChangePositionCode(secondID, sourceID, secondCode, sourceCode);
				}
				this.WindowClose();
			}					
		}      

        /// <summary>
        /// Cancel and OK buttons; both get their texts in InitializeComponent, and only the OK
        /// button gets a click handler in this class.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton Imagebutton1;
	}
}
