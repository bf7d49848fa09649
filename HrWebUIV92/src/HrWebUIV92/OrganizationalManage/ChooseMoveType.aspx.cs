/*
 * This page code-behind moves an organizational unit, either reordering it among its siblings or
 * re-parenting it under another unit. imgConfirm_Click reads the unit from the "unitid" query
 * string and picks a move type from the radio buttons through GetMoveType. Sibling moves walk the
 * sibling table and call OrganizationalUnit.ChangeOrderCode one neighbour at a time, then write
 * one history record. The cross-level choice only emits script that shows an organizational tree;
 * lbMoveStep_Click later reads the chosen parent from hdpid, validates it, changes the parent,
 * syncs payroll through HRPay and writes history. Results reach the browser through ltscript,
 * which Page_Load clears on every request.
 */
#region 引用命名空间
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
#endregion 引用命名空间
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// 概述：组织单元移动
	/// 平级调整顺序和上级调整
	/// </summary>
	public class ChooseMoveType : KDBasePage
	{
        /// <summary>
        /// When checked together with cbxMoveStep, a re-parent goes through ChangeParentAndRecord
        /// instead of ChangeParent.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chbRedely;
		protected System.Web.UI.WebControls.RadioButton cbxMoveStep;
		protected System.Web.UI.WebControls.RadioButton cbxMovePrev;
		protected System.Web.UI.WebControls.RadioButton cbxMoveNext;
		protected System.Web.UI.WebControls.RadioButton cbxMoveTop;
		protected System.Web.UI.WebControls.RadioButton cbxMoveBottom;
		protected System.Web.UI.WebControls.RadioButton cbxMoveDown;
		protected System.Web.UI.WebControls.RadioButton cbxMoveUp;
		/// <summary>
		/// Holds the step count for a multi-step move up (type 6); it is parsed with int.Parse when
		/// the move runs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrevStep;
		protected System.Web.UI.WebControls.TextBox txtNextStep;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgConfirm;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// 上级调整
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton lbMoveStep;
		/// <summary>
		/// 上级组织单元ID
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdpid;
		/// <summary>
		/// Id, order code and code of the unit being moved; each click handler fills them from the
		/// query string before it uses them.
		/// </summary>
		private Guid m_unitid;
		private int m_orderCodeLength;
		private string m_code, m_orderCode;
		private string m_warnMsg;	
		protected System.Web.UI.WebControls.LinkButton lbConfirm;
		/// <summary>
		/// Move type from GetMoveType, stored by imgConfirm_Click.
		/// </summary>
		private int m_type;
		protected System.Web.UI.WebControls.LinkButton lbConfirmChange;
		/// <summary>
		/// Receives the value parsed from the payroll sync reply in lbMoveStep_Click; Page_Load
		/// resets it to empty on every request.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;

		#region 页面初始化
		/// <summary>
		/// ASP.NET runs Load before postback click events, so the resets made here happen before a
		/// handler writes its own script or payroll value.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            //定义多语言对象
            PrepareResources(typeof(ChooseMoveType));
            
            this.cbxMoveStep.Text = HRResource.GetResource("跨级移动", "009019029445");
            this.cbxMovePrev.Text = HRResource.GetResource("上移一位", "009019029446");
            this.cbxMoveNext.Text = HRResource.GetResource("下移一位", "009019029447");
            this.cbxMoveTop.Text = HRResource.GetResource("上移到第一位", "009019029448");
            this.cbxMoveBottom.Text = HRResource.GetResource("下移到最后一位", "009019029449");
            this.cbxMoveDown.Text = HRResource.GetResource("下移", "009019029450");
            this.cbxMoveUp.Text = HRResource.GetResource("上移", "009019029451");
            this.chbRedely.Text = HRResource.GetResource("记录被移动职员的变更信息", "009019029473");
            RegularExpressionValidator1.ErrorMessage = HRResource.GetResource("输入有误，须为大于等于零的整数！", "009019029452");
            RegularExpressionValidator2.ErrorMessage = HRResource.GetResource("输入有误，须为大于等于零的整数！", "009019029452");
            // Cleared on every request, so only script set by this request's handler is sent to
            // the browser.
            ltscript.Text = "";

            imgConfirm.Attributes.Add("onclick", "f_confirm();");
            //定义多语言资源
   
            imgConfirm.Text = HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.hdSalarySyn.Value = "";
            if (!this.IsPostBack)
            {
                // The permission code is computed only on the first request and is kept across
                // postbacks in ViewState through RangesCode.
                RangesCode = WebUtils.GetPermissionCode(new Guid[] {new Guid("55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A")}); 
            }
		}
		#endregion 页面初始化

		#region ＷＥｂ窗体设计器生成代码

		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and click handlers are wired
		/// before the page lifecycle raises those events.
		/// </summary>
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
			this.imgConfirm.Click += new System.EventHandler(this.imgConfirm_Click);
            this.lbMoveStep.Click += new EventHandler(lbMoveStep_Click);

            this.Load += new System.EventHandler(this.Page_Load);

            imgConfirm.Text = HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
		}
		#endregion

        #region 页面事件
        /// <summary>
		/// 确认按钮事件
		/// </summary>
		private void imgConfirm_Click(object sender, System.EventArgs e)
		{
			int i;
			// The unit id comes from the query string; a missing or malformed value makes the Guid
			// constructor throw.
			this.m_unitid = new Guid(Request.QueryString["unitid"]);			
			OrganizationalUnit org=OrganizationalUnit.GetOrganizationalUnit(m_unitid);

			// The unit's own order code and code are kept in fields because the single-step
			// branches pass them straight to ChangeOrderCode.
			m_orderCodeLength  = org.OrderCode.Length;
			m_orderCode = org.OrderCode;
			m_code = org.Code;
			Guid frameworkid = org.Framework.ID;
			string curcode = org.Code;

			string prevcode="";
			string prevordercode="";

            // The parent is looked up once. Sibling moves do not change it, so the same id is
            // passed as both old and new parent in their history records.
            Guid pid = OrganizationalUnit.GetParentUnitID(frameworkid, curcode);

            m_type = GetMoveType();

            #region 上级调整，显示选择树给选择
            // A cross-level move does nothing on the server here; it only emits script that opens
            // the tree, and the actual move happens in lbMoveStep_Click.
            if (m_type == 1)
            {
                ltscript.Text = "f_showOrgUnitTree();";
                return;
            }
            #endregion 上级调整，显示选择树给选择

            // Type 8 means no radio button is checked.
            if (m_type == 8)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("您的选择有误，请重新选择！", "009019029463") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }

            // A "0" in either step box ends the request by closing the dialog without moving
            // anything, whatever move type is selected.
            if (this.txtNextStep.Text == "0" || this.txtPrevStep.Text == "0")
            {
                WindowClose();
                return;
            }

            // The sibling rows of the unit; the code treats row order as sibling order and reads
            // each row's Code and OrderCode.
            DataTable dt = OrganizationalUnit.GetLevelNodeRecord(org.Framework.ID, org.Code);

            // With zero or one row there is no neighbour to swap with, so no sibling move is
            // possible.
            if (dt.Rows.Count <= 1)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("同级只有一个节点，不能平级移动！", "009019029464") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }

            // If the unit's code is not found among the rows, curindex stays 0 and the unit is
            // handled as if it were first.
            int curindex = 0;

            for (i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["Code"].ToString() == org.Code)
                {
                    curindex = i;
                    break; ;
                }
            }
            // These four checks stop single-step and move-to-end requests at the first or last
            // position before any row index goes out of range.
            if (curindex == 0 && m_type == 2)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("该节点在最顶端，不能上移！", "009019029469") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }
            if (curindex == 0 && m_type == 4)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("该节点已经在最顶端！", "009019029470") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }
            if (curindex == dt.Rows.Count - 1 && m_type == 3)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("该节点在最底端，不能下移！", "009019029471") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }
            if (curindex == dt.Rows.Count - 1 && m_type == 5)
            {
                this.m_warnMsg = "<script>alert('" + HRResource.GetResource("该节点已经在最底端！", "009019029468") + "');</script>";
                Response.Write(this.m_warnMsg);
                return;
            }



            // Move up one: the unit is paired with the sibling directly above, at curindex - 1.
            if (m_type == 2)
            {
                int b = curindex - 1;
                prevordercode = dt.Rows[b]["OrderCode"].ToString();
                prevcode = dt.Rows[b]["Code"].ToString();

                #region 变更节点架构码

                // Passes the unit's code and order code with the neighbour's code and order code;
                // one call per adjacent pair is the unit of every sibling move in this method.
                OrganizationalUnit.ChangeOrderCode(frameworkid, this.m_code, this.m_orderCode, prevcode, prevordercode);
                HistoryControl ht = new HistoryControl();
                // Old and new parent are both pid because reordering keeps the same parent.
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);

                #endregion

                WindowClose();
            }
            else if (m_type == 3)
            {
                // Move down one mirrors the move-up case, pairing with the row at curindex + 1.
                int b = curindex + 1;
                prevordercode = dt.Rows[b]["OrderCode"].ToString();
                prevcode = dt.Rows[b]["Code"].ToString();

                #region 变更节点架构码

                OrganizationalUnit.ChangeOrderCode(frameworkid, this.m_code, this.m_orderCode, prevcode, prevordercode);
                HistoryControl ht = new HistoryControl();
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);

                #endregion

                WindowClose();
            }
            else if (m_type == 4)
            {
                int b = 0;


                // Move to top steps the unit past each sibling above it, nearest first. For
                // curindex 3: j=0 pairs the unit with row 2 using row 3's order code; j=1 uses row
                // 2's order code with row 1; j=2 uses row 1's order code with row 0. That is three
                // calls.
                for (int j = 0; j < curindex - b; j++)
                {
                    prevordercode = dt.Rows[curindex - j - 1]["OrderCode"].ToString();
                    prevcode = dt.Rows[curindex - j - 1]["Code"].ToString();
                    // The moving unit's code is always taken from its original row, while the
                    // order code passed for it advances one position per step; every value comes
                    // from the table read before the loop.
                    string curintcode = dt.Rows[curindex]["Code"].ToString();
                    string curordercode = dt.Rows[curindex - j]["OrderCode"].ToString();
                    #region 变更节点架构码

                    OrganizationalUnit.ChangeOrderCode(frameworkid, curintcode, curordercode, prevcode, prevordercode);

                    #endregion
                }

                #region 变更记录
                // One history record covers the whole multi-step move, written after all the
                // order-code changes.
                HistoryControl ht = new HistoryControl();
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);
                #endregion

                WindowClose();
            }
            else if (m_type == 5)
            {
                int b = dt.Rows.Count - 1;

                // Move to bottom mirrors move to top. With 5 rows and curindex 1, b is 4 and the
                // loop makes 3 calls, pairing with rows 2, 3 and 4 in turn.
                for (int j = 0; j < b - curindex; j++)
                {
                    prevordercode = dt.Rows[curindex + j + 1]["OrderCode"].ToString();
                    prevcode = dt.Rows[curindex + j + 1]["Code"].ToString();
                    string curintcode = dt.Rows[curindex]["Code"].ToString();
                    string curordercode = dt.Rows[curindex + j]["OrderCode"].ToString();
                    #region 变更节点架构码

                    OrganizationalUnit.ChangeOrderCode(frameworkid, curintcode, curordercode, prevcode, prevordercode);

                    #endregion
                }
                #region 变更记录
                HistoryControl ht = new HistoryControl();
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);
                #endregion

                WindowClose();
            }
            else if (m_type == 6)
            {
                int b;
                try
                {
                    // A non-numeric step count makes int.Parse throw, and the handler returns
                    // without any message or change.
                    b = curindex - int.Parse(txtPrevStep.Text);
                }
                catch
                {
                    return;
                }

                // The target index must not go above the first row. Example: curindex 2 with a
                // step of 3 gives b = -1, so the warning is shown and nothing changes.
                if (b < 0)
                {
                    this.m_warnMsg = "<script>alert('" + HRResource.GetResource("目前该节点不能上移", "009019029465") + this.txtPrevStep.Text + HRResource.GetResource("级！", "009019029466") + "');</script>";
                    Response.Write(this.m_warnMsg);
                    return;
                }
                // Step count 2 from curindex 4 pairs the unit first with row 3, then with row 2,
                // using order codes from rows 4 and 3 for the unit.
                for (i = 0; i < int.Parse(txtPrevStep.Text); i++)
                {
                    prevordercode = dt.Rows[curindex - i - 1]["OrderCode"].ToString();
                    prevcode = dt.Rows[curindex - i - 1]["Code"].ToString();
                    string curintcode = dt.Rows[curindex]["Code"].ToString();
                    string curordercode = dt.Rows[curindex - i]["OrderCode"].ToString();
                    #region 变更节点架构码

                    OrganizationalUnit.ChangeOrderCode(frameworkid, curintcode, curordercode, prevcode, prevordercode);

                    #endregion
                }
                #region 变更记录
                HistoryControl ht = new HistoryControl();
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);
                #endregion

                WindowClose();
            }
            else if (m_type == 7)
            {
                #region 下移多步的情况
                int b;
                try
                {
                    b = curindex + int.Parse(txtNextStep.Text);
                }
                catch
                {
                    return;
                }

                // The target must stay within the last row index. Example: 5 rows, curindex 3 and
                // a step of 2 give b = 5, which is greater than 4, so the move is refused.
                if (b > dt.Rows.Count - 1)
                {
                    this.m_warnMsg = "<script>alert('" + HRResource.GetResource("目前该节点不能下移", "009019029467") + this.txtNextStep.Text + base.Resources["1020008"] + "');</script>";
                    Response.Write(this.m_warnMsg);
                    return;
                }

                // Same stepping as the multi-step move up, but it walks toward higher row indexes.
                for (i = 0; i < int.Parse(txtNextStep.Text); i++)
                {
                    prevordercode = dt.Rows[curindex + i + 1]["OrderCode"].ToString();
                    prevcode = dt.Rows[curindex + i + 1]["Code"].ToString();
                    string curintcode = dt.Rows[curindex]["Code"].ToString();
                    string curordercode = dt.Rows[curindex + i]["OrderCode"].ToString();
                    #region 变更节点架构码

                    OrganizationalUnit.ChangeOrderCode(frameworkid, curintcode, curordercode, prevcode, prevordercode);

                    #endregion
                }

                #region 变更记录
                HistoryControl ht = new HistoryControl();
                ht.RecordOrgunit(this.m_unitid, pid, pid, new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D"), WebUtils.CurrentUser.ID);
                #endregion

                WindowClose();
                #endregion 下移多步的情况
            }

        }
        #endregion

        #region 函数
        /// <summary>
        /// 返回移动的类型
        /// </summary>
        /// <returns>
        /// 1--跨级移动
        /// 2--上移一位
        /// 3--下移一位
        /// 4--上移到第一位
        /// 5--下移到最后一位
        /// 6--上移多位
        /// 7--下移多位
        /// 8--没有选择
        /// </returns>
        private int GetMoveType()
        {
            // The first checked button in the order tested decides the result. cbxMoveUp maps to 6
            // (multi-step up) and cbxMoveDown to 7 (multi-step down).
            int returnvalue = 8;
            if (this.cbxMoveStep.Checked)
            {
                returnvalue = 1;
                return returnvalue;
            }
            if (this.cbxMovePrev.Checked)
            {
                returnvalue = 2;
                return returnvalue;
            }
            if (this.cbxMoveNext.Checked)
            {
                returnvalue = 3;
                return returnvalue;
            }
            if (this.cbxMoveTop.Checked)
            {
                returnvalue = 4;
                return returnvalue;
            }
            if (this.cbxMoveBottom.Checked)
            {
                returnvalue = 5;
                return returnvalue;
            }
            if (this.cbxMoveUp.Checked)
            {
                returnvalue = 6;
                return returnvalue;
            }
            if (this.cbxMoveDown.Checked)
            {
                returnvalue = 7;
                return returnvalue;
            }
            return returnvalue;
        }


        /// <summary>
        /// 关闭页面
        /// </summary>
        private void WindowClose()
        {
            // Emitted as client script: it sets m_dictReturn to true and closes the dialog window.
            // Reaching this point is how a sibling move reports that it finished.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        #endregion 函数
        /// <summary>
        /// 上级调整
        /// </summary>
        private void lbMoveStep_Click(object sender, EventArgs e)
        {
            // success is set to true when a sibling with the same name is found under the
            // destination, and msgstr then holds that name.
            bool success = false;
            string msgstr = "";
            // hdpid must hold a GUID string for the chosen parent, or the Guid constructor throws
            // before any check runs.
            Guid superiorID = new Guid(this.hdpid.Value);

            this.m_unitid = new Guid(Request.QueryString["unitid"]);
            OrganizationalUnit src = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            OrganizationalUnit dst = OrganizationalUnit.GetOrganizationalUnit(superiorID);
            Guid frameworkid = src.Framework.ID;
            // The current parent is taken before the move so the history record can store both the
            // old and the new parent.
            Guid pid = OrganizationalUnit.GetParentUnitID(frameworkid, src.Code);

            #region 提示信息
            // The checks run in this order and each one closes the dialog with m_dictReturn null:
            // a department under a Branch, any Branch, the unit as its own parent, a company under
            // a department, and a target inside the unit's own subtree.
            if (src.Category == OrganizationalUnitCategory.Dept && dst.Category == OrganizationalUnitCategory.Branch)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("部门不能移动到集团下面！  ", "009019029454") + "'); m_dictReturn=null;window.close();";
                return;
            }
            if (src.Category == OrganizationalUnitCategory.Branch)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("集团不能被移动！  ", "009019029455") + "'); m_dictReturn=null;window.close();";
                return;
            }
            if (superiorID == m_unitid)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource( "上级指定出错，上级为自己！ ", "009019029456") + "');m_dictReturn=null;window.close();";
                return;
            }
            if (src.Category == OrganizationalUnitCategory.Company && dst.Category == OrganizationalUnitCategory.Dept)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("公司的上级不能为部门！ ", "009019029457") + "'); m_dictReturn=null;window.close();";
                return;
            }
            // Treats the destination as a descendant when its code contains the source code
            // anywhere, e.g. source "0102" and destination "010203".
            if (dst.Code.IndexOf(src.Code) >= 0)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("上级不可以移动到自己的下级组织单元中！ ", "009019029458") + "'); m_dictReturn=null;window.close();";
                return;
            }
            
            #endregion

            #region 过滤同名
            // Only the destination's direct child units are compared by name.
            OrganizationalUnitCollection ous = dst.NextUnits;
            foreach (OrganizationalUnit ou in ous)
            {
                if (ou.Name == src.Name)
                {
                    success = true;
                    msgstr = src.Name;
                    break;
                }
            }
            // The duplicate name is JavaScript-encoded before it is placed inside the alert
            // string.
            if (success)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("该组织单元下已设有", "009019029459") + HttpUtility.JavaScriptStringEncode(msgstr) + HRResource.GetResource("，不能进行同名移动！", "009019029480") + "'); m_dictReturn=null;window.close();";
                return;
            }

            #endregion


            // Any exception in the move is rethrown as a new Exception that carries only the
            // original message.
            try
            {
                #region 判定是否是两个系统，是否有编码冲突问题
                // A non-empty result selects the conflict branch, which renumbers the unit's code
                // under the destination before re-parenting it.
                DataTable dt = OrganizationalUnit.ExistK3UnitCode(src.K3UnitCode, dst.K3UnitCode);                //判定是否存在K3里有
                string curcode = src.K3UnitCode;
                // Takes the last segment after the final '.', e.g. "01.03.05" gives "05"; with no
                // dot LastIndexOf returns -1 and the whole code is kept.
                string curintcode = curcode.Substring(curcode.LastIndexOf('.') + 1);
                // Must run before either branch, because it fills SuggMaxUnitCode, which the
                // conflict branch passes to MoveOrgUnit and shows in its message.
                GetCurMaxUnitCode(dst.K3UnitCode);                //得到当前最大编码
                string strInfo = "";
                #endregion

                #region 存在冲突的系统
                if (dt != null && dt.Rows.Count > 0)                                      //修改冲突编码
                {
                    //记录被移动职员的变更信息
                    OrgUnitRecoder moveorg = new OrgUnitRecoder();
                    // The operator is set before Move and Record so the recorder can attribute the
                    // change; Move is given src and dst before the parent is changed, and Record
                    // runs after.
                    moveorg.OperatorID = WebUtils.CurrentUser.ID;
                    moveorg.Move(src, dst);
                    //修改数据库中的冲突编码
                    OrganizationalUnit.MoveOrgUnit(src.K3UnitCode, dst.K3UnitCode, SuggMaxUnitCode);
                    
                    //提交操作
                    if (cbxMoveStep.Checked && chbRedely.Checked)
                        OrganizationalUnit.ChangeParentAndRecord(m_unitid, superiorID);
                    else
                        OrganizationalUnit.ChangeParent(m_unitid, superiorID);

                    // Unlike the no-conflict branch, this branch writes no HistoryControl record.
                    moveorg.Record();

                    //2：薪资系统中自动匹配职员
                    String SalaryStrResult = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~21");
                    // The payroll reply is read as "segment|key~value": the text after '~' in the
                    // second '|' segment becomes hdSalarySyn. For example, "a~b|c~d" gives "d"; a
                    // reply with fewer parts throws an index error.
                    String[] SalaryStrho = SalaryStrResult.Split('|');
                    string[] strPCho = SalaryStrho[1].Split('~');
                    this.hdSalarySyn.Value = strPCho[1];
                    //调岗同步到薪资系统

                    //提示
                    strInfo = curintcode + HRResource.GetResource("的组织单元架构码已被变更为", "009019029479") + SuggMaxUnitCode;
                    // Builds a warning box reporting the renumbered code, then closes the dialog
                    // with m_dictReturn true.
                    this.ltscript.Text = "var info = new Object(); info.title = '" + HRResource.GetResource("移动组织单元", "009019029481") + "'; info.msg = '" + HRResource.GetResource("组织单元架构码有冲突，已变更，并成功移动。", "009019029476") + "';";
                    this.ltscript.Text += "info.advanced = '" + strInfo + "';";
                    this.ltscript.Text += "var temp = KDMsgBox('../Public/','warn',info);";
                    this.ltscript.Text += "m_dictReturn=true;window.close();";
                }
                #endregion
                #region 不存在冲突的系统
                else
                {
                    //记录被移动职员的变更信息
                    OrgUnitRecoder moveorg = new OrgUnitRecoder();
                    // The no-conflict path runs the same recorder, parent change and payroll sync,
                    // with no renumbering.
                    moveorg.OperatorID = WebUtils.CurrentUser.ID;
                    moveorg.Move(src, dst);

                    //提交操作
                    if (cbxMoveStep.Checked && chbRedely.Checked)
                        OrganizationalUnit.ChangeParentAndRecord(m_unitid, superiorID);
                    else
                        OrganizationalUnit.ChangeParent(m_unitid, superiorID);

                    moveorg.Record();

                    #region 记录

                    HistoryControl historyRecord = new HistoryControl();
                    // Here the old parent pid and the new parent superiorID differ, unlike the
                    // sibling-move records.
                    historyRecord.RecordOrgunit(m_unitid, pid, superiorID, HistoryControl.MoveOrgUnitType, WebUtils.CurrentUser.ID);

                    #endregion

                    //2：薪资系统中自动匹配职员
                    String SalaryStrResult = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~21");
                    String[] SalaryStrho = SalaryStrResult.Split('|');
                    string[] strPCho = SalaryStrho[1].Split('~');
                    this.hdSalarySyn.Value = strPCho[1];
                    //调岗同步到薪资系统

                    this.ltscript.Text = "m_dictReturn=true;window.close();";
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            
        }

        /// <summary>
        /// 替换旧编码中编码原始值
        /// </summary>
        /// <param name="curCode">旧编码</param>
        /// <param name="suggCode">新编码</param>
        private string ReplaceCurCodeWithSuggCode(string curCode, string suggCode)
        {
            // Keeps the text before the last '.', without the dot itself, and appends suggCode;
            // e.g. "01.02.03" with "07" gives "01.0207". A code with no dot makes Substring throw.
            int s = curCode.LastIndexOf('.');
            curCode = curCode.Substring(0, s)  + suggCode;
            return curCode;
        }

        #region 编码
        /// <summary>
        /// Sets CurMaxUnitCode to the largest code under the given superior and SuggMaxUnitCode to
        /// that value plus one, padded back to its width.
        /// </summary>
        private void GetCurMaxUnitCode(string superior)
        {
            string strCurMaxUnitCode;
            //获取同一上级下的最大编码
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetCurMaxUnitCode(superior, out strCurMaxUnitCode);
            CurMaxUnitCode = strCurMaxUnitCode;
            int len = strCurMaxUnitCode.Length;
            // Example: "0042" becomes 43, which is padded to "0043". "99" becomes "100", because
            // PadLeft never shortens the text. A non-numeric code makes Convert.ToInt64 throw.
            string suggMaxStr = (Convert.ToInt64(CurMaxUnitCode) + 1).ToString();
            SuggMaxUnitCode = suggMaxStr.PadLeft(len, '0');
        }

        /// <summary>
        /// Set only by GetCurMaxUnitCode; it holds the raw largest code returned by the lookup.
        /// </summary>
        private string _CurMaxUnitCode;
        public string CurMaxUnitCode
        {
            get
            {
                return _CurMaxUnitCode;
            }
            set
            {
                _CurMaxUnitCode = value;
            }
        }

        /// <summary>
        /// The next code to use, derived in GetCurMaxUnitCode; it is read by the conflict branch of
        /// lbMoveStep_Click.
        /// </summary>
        private string _SuggMaxUnitCode;
        public string SuggMaxUnitCode
        {
            get
            {
                return _SuggMaxUnitCode;
            }
            set
            {
                _SuggMaxUnitCode = value;
            }
        }

        /// <summary>
        /// 保存管理职责范围的权限架构码
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Before the first assignment, and whenever ViewState has no entry, an empty
                // string is returned instead of null.
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                // Stored in ViewState, so the value survives postbacks of this page only.
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion
    }
}
