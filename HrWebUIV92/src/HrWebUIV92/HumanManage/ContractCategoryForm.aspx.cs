/*
 * Adds or edits one contract category. Mode, the owner's id (EM_ID) and the item id (ItemID) are
 * kept in ViewState across postbacks. The first load takes the owner from the current user and
 * stops early when there is none. Add prefills the number from an optional ParentNumber. Edit
 * loads the item through `HRBaseItem` and copies its name and number into hidden fields. On save,
 * Add calls `CreateFolder` and treats a Guid-parsable reply as success, while Edit calls
 * `UpdateFolder` and expects "true". Either result sets pageReturnValue through lbscript. An
 * exception redirects to an error page with the title and message in the query string.
 */
#region

using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    ///     ContractCategoryForm 的摘要说明。
    /// </summary>
    public class ContractCategoryForm : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        protected Literal lbscript;
        protected Literal lterrmsg;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected TextBox categoryName;

        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;

        protected HtmlInputText SuccessMsg;

        protected CheckBox cbxContinue;
        protected HtmlInputHidden oldNumber;
        protected HtmlInputHidden oldName;
        protected HtmlInputHidden ParentNumber;
        protected TextBox txtDesc;
        protected TextBox txtCategoryNumber;

        protected string Mode
        {
            get
            {
                // Stays null until the first load reaches the Mode assignment, which does not
                // happen when the user has no owner.
                return (string) ViewState["Mode"];
            }
            set
            {
                ViewState["Mode"] = value;
            }
        }

        protected Guid EM_ID
        {
            get
            {
                // The Guid stored by the setter is read back through ToString, and an unset value
                // yields Guid.Empty.
                if (ViewState["EM_ID"] != null && ViewState["EM_ID"].ToString() != String.Empty)
                {
                    return new Guid(ViewState["EM_ID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["EM_ID"] = value;
            }
        }

        public Guid ItemID
        {
            get
            {
                // Same round trip as EM_ID. In Edit mode it stays Guid.Empty if ItemID was absent
                // from the request.
                if (ViewState["ItemID"] != null && ViewState["ItemID"].ToString() != String.Empty)
                {
                    return new Guid(ViewState["ItemID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["ItemID"] = value;
            }
        }
        /// <summary>
        /// Fixed class id passed to `CreateFolder` for every new category.
        /// </summary>
        public Guid FItemClassID = new Guid("14BA6361-D49E-48DB-9468-996922AC36CB");

        #region     Web   窗体设计器生成的代码

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (ContractCategoryForm));
            // Cleared on every request so no stale error text carries over.
            lterrmsg.Text = "";

            // The success text is hidden on each load and only revealed after a successful add in
            // the save handler.
            SuccessMsg.Style.Add("display", "none");
            SuccessMsg.Value = HRResource.GetResource("保存成功！", "009019028271");
            cbxContinue.Text = HRResource.GetResource("连续添加", "009019027590");
            RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("类别名称不能为空", "009019030986");
            RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("代码不能为空！", "009019031087");
            if (!IsPostBack)
            {
                User user = WebUtils.CurrentUser;
  
                if(user.Owner != null )
                {
                    EM_ID = user.Owner.ID;
                }
                else
                {
                    // Returning here leaves Mode and the other first-load values unset for the
                    // rest of the page's life.
                    return;
                }

                WebUtils.AssertExist(Request["Mode"], HRResource.GetResource("参数Mode不能为空!", "009019031016"));
                Mode = Request["Mode"];

               
                #region			  新建

                if (Request["Mode"] == "Add")
                {
                    oldName.Value = "";
                    oldNumber.Value = "";
                    if (Request["ParentNumber"] != null && Request["ParentNumber"] != String.Empty)
                    {
                        ParentNumber.Value = Request["ParentNumber"];
                        // A ParentNumber of "01" prefills "01." so the user types only the child
                        // suffix.
                        txtCategoryNumber.Text = ParentNumber.Value + ".";
                    }
                    else
                    {
                        ParentNumber.Value = "";
                        txtCategoryNumber.Text = "";
                    }
                }

                #endregion

                #region			编辑

                else if ( Request["Mode"] == "Edit" )
                {
                    WebUtils.AssertExist(Request["ItemID"], HRResource.GetResource("参数CategoryID不能为空!", "009019030988"));

                    // Rechecks the value after the assert, so ItemID is set only when the request
                    // really carries one.
                    if (Page.Request["ItemID"] != null && Page.Request["ItemID"].ToString() != String.Empty)
                    {
                        ItemID = new Guid(Page.Request["ItemID"].ToString());
                    }
                    Init_ControlValue();
                }
                #endregion
            }
        }


        /// <summary>
        /// Fills the form from the stored item. The hidden fields keep the values as loaded.
        /// </summary>
        private void Init_ControlValue()
        { 
            HRBaseItem hrbaseitem = new HRBaseItem(this.ItemID);

            categoryName.Text = hrbaseitem.FName;
            oldName.Value = categoryName.Text;

            txtCategoryNumber.Text = hrbaseitem.FNumber;
            oldNumber.Value = txtCategoryNumber.Text;

            txtDesc.Text = hrbaseitem.FRemark; 
            // Continuous adding applies only to Add, so the checkbox is hidden when editing.
            cbxContinue.Visible = false;
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///     设计器支持所需的方法 - 不要使用代码编辑器修改
        ///     此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            Load += new EventHandler(Page_Load);

            //Mode当前页面的模式      值为，"Add":用于添加；  "Edit":用于编辑

            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        #endregion

        #region     保存

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            string retMsg;
            try
            {
                WebUtils.AssertExist(Mode, HRResource.GetResource("参数Mode不能为空!", "009019031016"));
                if (Mode == "Add")
                {
                    // "employee" and EM_ID are passed along with the form text and the fixed class
                    // id.
                    retMsg = ContractCategory.CreateFolder(categoryName.Text, txtCategoryNumber.Text, txtDesc.Text,FItemClassID, EM_ID,"employee");
                    Guid folderID;
                    // A new id comes back as a Guid string, and any other reply is treated as
                    // error text and shown to the user.
                    if (!Guid.TryParse(retMsg, out folderID))
                    {
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "",
                                                                                                       HRResource.GetResource("操作失败", "009019027666"),
                                                                                                       retMsg));
                        // Returns before the fields are cleared, so the user can correct the entry
                        // and save again.
                        lbscript.Text = "pageReturnValue=false";
                        return;
                    }
                   
                    // The fields are emptied for the next entry, and the success message is
                    // revealed.
                    categoryName.Text ="";
                    txtCategoryNumber.Text = "";
                    txtDesc.Text = "";
                    SuccessMsg.Style.Remove("display");
                    SuccessMsg.Style.Add("display", "stock");
                    // An unchecked box closes the window. A checked box keeps it open with empty
                    // fields for another add.
                    if (!cbxContinue.Checked)
                    {
                        lbscript.Text = "pageReturnValue=true;window.close()";
                    }
                    else
                    {
                        lbscript.Text = "pageReturnValue=true;";
                    }
                }
                else if (Request["Mode"] == "Edit" )
                {
                    #region		修改

                    retMsg = ContractCategory.UpdateFolder(ItemID, categoryName.Text, txtCategoryNumber.Text, txtDesc.Text);
                    // The comparison ignores case and surrounding spaces, so " True " counts as
                    // success and any other reply is shown as the error.
                    if (retMsg.ToLower().Trim() != "true")
                    {
                        string errmsg = retMsg;

                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                                                                                                       "",
                                                                                                       HRResource.
                                                                                                           GetResource(
                                                                                                               "操作失败",
                                                                                                               "009019027666"),
                                                                                                       errmsg)
                            );

                        lbscript.Text = "pageReturnValue=false";
                    }
                    else
                    {
                        lbscript.Text = "pageReturnValue=true;window.close()";
                    }

                    #endregion		修改
                }
            }
            catch (Exception excp)
            {
                // Title and message are URL-encoded separately and joined by "~" into the single
                // ErrMsg parameter.
                string errTitle = Server.UrlEncode(HRResource.GetResource("新建合同类别有误！", "009019031082"));
                string errMessage = Server.UrlEncode(excp.Message);
                string strUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errTitle + "~" + errMessage;
                Response.Redirect(strUrl);
            }
        }

        #endregion		保存 
    }
}
