/*
 * Dialog page that adds a named category node to the scheme-type tree under a given parent node.
 * Page_Load reads nodeid, ownerid and type from the request on every request, postbacks included,
 * so the fields are ready when imgBtnSure_Click runs after Load. The click handler rejects a name
 * that already exists under the parent. It then creates or inserts the node according to the
 * "mode" request value. Afterwards it either clears the form for another entry or closes the
 * window, and in both cases it sets pageReturnValue for the opener.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// SchemeTypeCreate 的摘要说明。
    /// </summary>
    public class SchemeTypeCreate : KDBasePage
    {
        #region 页面中引用控件
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinue;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Label message;
        #endregion
        /// <summary>
        //页面外面需要传入两个参数
        //1.父节点nodeid
        //2.新创建的节点属于谁
        //3.类型，是收藏还是所有方案类型
        //nodeid ownerid type
        /// </summary>
        private Guid nodeId;
        /// <summary>
        /// Falls back to the current user's ID when the request gives no ownerid.
        /// </summary>
        private Guid ownerid;
        /// <summary>
        /// Chooses the create path: 0 calls Create and 1 calls FavTypeCreate.
        /// </summary>
        private int type;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SchemeTypeCreate));
            if (!IsPostBack)
            {
                cbxContinue.Text = HRResource.GetResource("连续添加", "009019027590");
                RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("方案分配类别名称不可以为空！", "009019028477");
            }
            // A missing nodeid stops the page with an exception, since every save needs a parent
            // node.
            if (Request["nodeid"] == string.Empty || Request["nodeid"] == null)
            {
                throw new Exception("The nodeid is null");
            }
            nodeId = new Guid(Request["nodeid"]);
            if (Request["ownerid"] == string.Empty || Request["ownerid"] == null)
            {
                ownerid = new Guid(ConnectionInfo.UserID);
            }
            else
            {
                ownerid = new Guid(Request["ownerid"]);
            }
            if (Request["type"] == string.Empty || Request["type"] == null)
            {
                throw new Exception("The type is null");
            }
            // Convert.ToInt32 throws for a non-numeric type value.
            type = Convert.ToInt32(Request["type"].ToString());
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");

        }
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The duplicate check covers only this parent node, so the same name may exist under
            // other nodes.
            if (SchemeTypeTree.IsExistName(nodeId, txtName.Text))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该方案分配类别名称已经存在，请重新输入！", "009019028478") + "');";

            }
            else
            {
                // "create" branches on the type value, while "insert" calls Insert whatever the
                // type is.
                if (Request["mode"] == "create")
                {
                    //这边需要一次读入所有的方案。
                    if (type == 0) //0代表方案分配类的创建
                    {
                        SchemeTypeTree.Create(nodeId, txtName.Text);
                    }
                    else if (type == 1)
                    {
                        SchemeTypeTree.FavTypeCreate(nodeId, txtName.Text, ownerid, type);
                    }
                    else
                    {
                        ltscript.Text = "alert('The type is wrong!');";
                    }
                }
                else if (Request["mode"] == "insert")
                {
                    SchemeTypeTree.Insert(nodeId, txtName.Text);
                }
                // With "continue" ticked, the window stays open, the name box is cleared for the
                // next entry, and pageReturnValue is still set to true for the opener.
                if (this.cbxContinue.Checked)
                {
                    message.Text = HRResource.GetResource("保存成功！", "009019028271");
                    ltscript.Text = "pageReturnValue=true;";

                    this.txtName.Text = "";
                }
                else
                {
                    this.WindowClose();
                }
            }
        }
        private void WindowClose()
        {
            ltscript.Text = "pageReturnValue=true;window.close();";
        }

    }
}
