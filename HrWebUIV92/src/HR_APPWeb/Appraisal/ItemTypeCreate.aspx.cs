/*
 * Creates a new appraisal item type from a code, name and description typed into a popup window.
 * On first load it reads the parent type id from the query string. If that parent already holds
 * items, it shows an alert and closes the window. Otherwise it pre-fills the code with the
 * parent's code plus a dot. Saving checks the code, the name and the parent implied by the code
 * prefix, then saves an ItemType whose parent comes from that prefix. Every result reaches the
 * browser only as script written into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.Appraisal
{
	public class ItemTypeCreate : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.LinkButton lknSave;

        /// <summary>
        /// Stays "false" until a save with continue-add checked sets it to "true". It is held in
        /// ViewState so the value survives postbacks.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{

            #region 绑定资源

            PrepareResources(typeof(ItemTypeCreate));

            #endregion


			ltscript.Text = "";
            if (!IsPostBack)
            {

                Guid typeId;

                try
                {
                    // A missing or malformed typeId throws here, and the catch turns it into
                    // Guid.Empty.
                    typeId = new Guid(Request.QueryString["typeId"].ToString());
                }
                catch
                {
                    typeId = Guid.Empty;
                }

                // Kept as a string because the query string is not read again on postback;
                // lknSave_Click parses it back for the name check.
                this.ViewState["parentId"] = typeId.ToString();

                if (ItemType.IsExistItem(typeId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该类别下已经存在项目，不能创建！", "009036041802") + "');window.close();";

                    return;

                }
                // Failures while loading the parent are swallowed and leave the code box empty. A
                // parent with code "01" pre-fills "01.".
                try
                {
                    ItemType itemTypeInfo = ItemType.GetItemType(typeId);
                    txtCode.Text = itemTypeInfo.Code + ".";
                    this.ViewState["Code"] = itemTypeInfo.Code + ".";


                }
                catch { ;}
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

            this.lknSave.Click += new EventHandler(lknSave_Click);
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
		}
		#endregion


        private Guid _parentId;
        private int _level;
        
        void lknSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strCode = txtCode.Text.Trim();
                // Position of the last dot. For "01.02.03" it is 5, so the parent code is "01.02".
                // A value of -1 marks a top-level code with no parent.
                int lastIndexOfDot = strCode.LastIndexOf('.', strCode.Length - 1);
                // Checks run in order and stop at the first failure; each failure writes an alert
                // and returns without saving.
                if (ItemType.IsExistItemType(strCode))
                {

                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在！", "009036041803") + "');";
                    return;
                }
                // The name is checked under the parent id taken from the query string, while the
                // saved parent comes from the code prefix below.
                if (ItemType.IsExistName(new Guid(this.ViewState["parentId"].ToString()), txtName.Text.Trim()))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("类别名称已经存在！", "009036042223") + "');";
                    return;
                }
                if (lastIndexOfDot != -1)
                {
                    string parentCode = strCode.Substring(0, lastIndexOfDot);
                    if (!ItemType.IsExistItemType(parentCode))
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 该编码的上级指标类型不存在！", "009036041804") + "');";
                        return;

                    }

                    // The parent is found by its code prefix. A parent that already has items
                    // cannot receive child types.
                    _parentId = ItemType.GetIdByCode(parentCode);
                    DataTable dt = ItemType.GetItemList(_parentId);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("该编码的上级指标类型下已经存在指标，不可以建立子类型！", "009036041807") + "');";
                        return;
                    }
                }
                else
                {
                    _parentId = Guid.Empty;
                }

                string[] temp=strCode.Split('.');
                _level=temp.Length ;
                
                ItemType itemType = new ItemType();
                itemType.ID = Guid.NewGuid();
                itemType.Name = txtName.Text.Trim();
                itemType.Code = txtCode.Text.Trim();
                itemType.Description = txtComment.Text.Trim();
                itemType.ParentId = _parentId;
                itemType.Save();
                
            }


            catch (Exception exc)
            {
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("新建项目类别失败！", "009036042222"));
                string strErrInfo = Server.UrlEncode(exc.Message);
                string jumpURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strErrInfo;
                // Redirect ends the response, so after a failure the continue-add block below is
                // never reached.
                Response.Redirect(jumpURL);
                return;
            }
            // Keeps the window open and clears the form for another entry, restoring the
            // parent-code prefix captured on first load.
            if (cbxContinueAdd.Checked)//如果选中了继续增加项目类别复选按钮
            {
                txtName.Text = "";
                if (this.ViewState["Code"] != null)
                {
                    txtCode.Text = this.ViewState["Code"].ToString();
                }
                else
                {
                    txtCode.Text = "";
                }
                txtComment.Text = "";
                ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！", "009036041806") + "');";
                IsRefresh = "true";
            }
            else
            {
                Window_Close();
            }
        }

        /// <summary>
        /// Sets m_dictReturn to true before closing, so the client side knows a save happened.
        /// </summary>
        private void Window_Close()
        {
            //返回刷新的逻辑在js中 
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
	}
}
