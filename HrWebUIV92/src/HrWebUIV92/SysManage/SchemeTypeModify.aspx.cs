/*
 * Dialog that renames one scheme-type tree node. Every request reads nodeid from the request and
 * throws when it is missing. It also reads an owner id from the request, or else uses the current
 * user's id. First load refuses built-in nodes (Type 2, or one fixed id) with an alert and closes;
 * otherwise it fills the name box. imgBtnSure_Click checks the new name against the other nodes
 * under the same parent and updates the node. It then closes with a true return value, or alerts
 * on failure.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	///		SchemeTypeModify 的摘要说明。
	/// </summary>
    public class SchemeTypeModify : Kingdee.HR.Base.KDBasePage
    {
        #region Web 窗体设计器生成的代码
        //控件
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        #endregion

        #region Basic Variants
        /// <summary>
        /// Both ids are set on every load, so they are available to the click handler on postback.
        /// </summary>
        private Guid nodeId;
        private Guid ownerid;
        /// <summary>
        /// Page_Load:页加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SchemeTypeModify));

            // The check runs on postbacks too, and a malformed nodeid throws from the Guid
            // constructor.
            if (Request["nodeid"] == string.Empty || Request["nodeid"] == null)
            {
                throw new Exception("nodeid is null");
            }
            nodeId = new Guid(Request["nodeid"]);

            if (this.Request["ownerid"] == string.Empty || this.Request["ownerid"] == null)
            {
                // Falls back to the logged-in user's id from ConnectionInfo.
                ownerid = new Guid(base.ConnectionInfo.UserID);
            }
            else
            {
                ownerid = new Guid(this.Request["ownerid"]);
            }

            if (!IsPostBack)
            {
                Guid nodeIdv;
                try
                {
                    nodeIdv = new Guid(this.nodeId.ToString());
                }
                catch
                {
                    nodeIdv = Guid.Empty;
                }

                SchemeTypeTree st = SchemeTypeTree.GetSchemeTypeTree(nodeId);

                // For a built-in node the page alerts with the node's name and closes without
                // filling the name box.
                if (st.Type == 2 || nodeIdv == new Guid("BDC25650-8BDE-1698-BA8C-169888169888"))
                {
                    ltscript.Text = "alert('" + string.Format(HRResource.GetResource("[{0}]是内置类别，名称不能被修改或删除！", "009019028485"), st.Name) + "');window.close();";
                    return;
                }
                else
                {
                    // The validator message and the name box are set only for editable nodes.
                    RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("方案分配类别名称不可以为空！", "009019028483");
                    txtName.Text = st.Name;
                }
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion
        #endregion


        #region 事件

        /// <summary>
        /// 点击确定按钮保存方案分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            //判断同名
            string schemeTypeName = txtName.Text;
            // If the name is unchanged, the duplicate check is skipped and Update still runs with
            // the same name.
            if (schemeTypeName != SchemeTypeTree.GetSchemeTypeTree(nodeId).Name)
            {
                string parentId = SchemeTypeTree.GetTreeParentID(nodeId);
                // With no parent id, the click returns without saving and without emitting any
                // script.
                if (parentId != null)
                {
                    Guid parentvalue = new Guid(parentId);
                    // IsExistName is given the parent id, so the name is checked among that
                    // parent's nodes.
                    if (SchemeTypeTree.IsExistName(parentvalue, txtName.Text))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该方案分配类别名称已经存在，请重新输入！ ", "009019028484") + "');";
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            try
            {
                // Any exception from Update is caught below; the page then sets pageReturnValue to
                // null, alerts and closes.
                SchemeTypeTree.Update(nodeId, txtName.Text);
                WindowClose();
            }
            catch
            {
                ltscript.Text = "pageReturnValue=null;alert('" + HRResource.GetResource("保存失败！", "009019028277") + "');window.close();";
            }
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        private void WindowClose()
        {
            // pageReturnValue=true tells the caller the rename was saved before the window closes.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
        #endregion
	}
}
