/*
 * Add or edit dialog for a trainer category stored as an HRBaseItem, under the class id looked up
 * for the HR_TR_TrainTeacher table. With an id in the query string it loads that item and saves by
 * update; without one it creates a new item, optionally under a parent passed as parentid and
 * parenttext. After a save it sets hdRefresh to 1, then either clears the form for another entry
 * or writes a script that closes the window.
 */
#region

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.TRManage
{
    public class TrainTeacherTypeEdit : KDBasePage
    {
        private const string fSQLTableName = "HR_TR_TrainTeacher";
        /// <summary>
        /// A parent equal to this id, or an empty parent, shows the resource category title instead
        /// of an item name.
        /// </summary>
        private const string _rootId = "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7";

        protected KDErpButton imgBtn2;
        protected TextBox txtName;
        protected TextBox txtComment;
        protected HtmlInputHidden hdRefresh;
        protected KDErpButton imgBtnOk;
        protected Label lblStatus;
        protected TextBox txtParent;
        protected HtmlInputHidden hdParent;
        protected CheckBox cbxContinueAdd;
        protected TextBox txtCode;
        protected Literal ltScript;
        protected RequiredFieldValidator rfvName;
        protected RequiredFieldValidator rfvCode;

        /// <summary>
        /// Null means create mode; otherwise it is the GUID of the item being edited, read on every
        /// request so the OK handler chooses update over create.
        /// </summary>
        protected string Id;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (TrainTeacherTypeEdit));
            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");

            Id = Request["id"];
            if (!IsPostBack)
            {
                rfvCode.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                rfvName.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                string parentid = Request["parentid"];
                // This parent applies to new items; in edit mode it is replaced below by the
                // item's own parent.
                if (parentid != null)
                {
                    hdParent.Value = parentid;
                    txtParent.Text = Request["parenttext"];
                }
                if (Id != null)
                {
                    var bi = new HRBaseItem(new Guid(Id));
                    if (bi != null)
                    {
                        txtName.Text = bi.FName;
                        txtCode.Text = bi.FNumber;
                        txtComment.Text = bi.FRemark;

                        hdParent.Value = bi.FItemParentID;
                        // ToUpper lets a lower-case stored parent id still match the upper-case
                        // _rootId.
                        if (bi.FItemParentID != "" && bi.FItemParentID.ToUpper() != _rootId)
                        {
                            txtParent.Text = new HRBaseItem(new Guid(bi.FItemParentID)).FName;
                        }
                        else
                        {
                            txtParent.Text = HRResource.GetResource("培训讲师类别", "009039046170");
                        }
                        // Hidden in edit mode, where every save updates the same Id.
                        cbxContinueAdd.Visible = false;
                    }
                }
            }
        }

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnOk.Click += new EventHandler(imgBtnOk_Click);
            Load += new EventHandler(Page_Load);
            imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
        }

        #endregion

        /// <summary>
        /// Errors from either save call are caught and shown in lblStatus in red.
        /// </summary>
        private void imgBtnOk_Click(object sender, EventArgs e)
        {
            string inf = "";
            try
            {
                // The class id is looked up from the table name on each save.
                Guid cid = TrainTeacherType.GetClassId(fSQLTableName);
                if (Id != null)
                {
                    HRBaseItem.DoUpdateItem(txtName.Text, txtCode.Text, txtComment.Text, hdParent.Value, cid.ToString(), Id);
                }
                else
                {
                    HRBaseItem.DoCreateItem(txtName.Text, txtCode.Text, txtComment.Text, hdParent.Value, cid.ToString());
                }

                hdRefresh.Value = "1";
                // Clears only name and comment; code and parent stay, so the next entry starts
                // from the same parent.
                if (cbxContinueAdd.Checked)
                {
                    lblStatus.ForeColor = Color.Green;
                    lblStatus.Text = HRResource.GetResource("保存成功！", "009039044259");
                    txtName.Text = "";
                    txtComment.Text = "";
                }
                else
                {
                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception ex)
            {
                // A comment over 250 characters replaces the exception text with a fixed length
                // message; any other failure shows ex.Message.
                if (txtComment.Text.Length > 250)
                {
                    inf = HRResource.GetResource("类别说明已经超过250个字，保存失败！", "009039046171");
                }
                else
                {
                    inf = ex.Message;
                }
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = inf;
            }
        }
    }
}
