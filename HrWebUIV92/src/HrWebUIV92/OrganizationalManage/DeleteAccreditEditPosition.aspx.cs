/*
 * Confirmation dialog that removes an employee's edit rights on one or more positions. On first
 * load, the comma-separated position ids from the query are looked up, their names are shown in
 * ltDeleteItemInfo, and the id list is kept in ViewState so the postback still has it. Clicking
 * the confirm button drops each position for EmpID in turn, then writes script that returns a flag
 * and closes the window.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.Utils;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    public class DeleteAccreditEditPosition : KDBasePage
    {

        #region Methods

        private void Page_Load(object sender, EventArgs e)
        {
            //国际化
            PrepareResources(typeof(DeleteAccreditEditPosition));
            // EmpID is read from the query on every request, including postbacks, so the dialog
            // URL must keep it.
            EmpID = new Guid(Request.QueryString["EmpID"]);
            if (!IsPostBack)
            {
                __deleteitemsid = Request.QueryString["DeleteItemsID"];
                //【添加授权工作内容】-> 【打开当前授权职位】 -> 【 职位弹出框消失问题】     
                ViewState["item"] = __deleteitemsid;

                DataTable data_table = PositionDescEditor.GetDeletePositions(__deleteitemsid);

                if (data_table.Rows.Count != 0)
                {

                    // Names are joined with ',' with no leading separator, so "A" followed by "B"
                    // becomes "A,B".
                    for (int i = 0; i != data_table.Rows.Count; i++)
                    {
                        __itemName = data_table.Rows[i]["PositionName"].ToString();

                        if (ltDeleteItemInfo.Text != "")
                        {
                            ltDeleteItemInfo.Text += ",";
                        }
                        ltDeleteItemInfo.Text += __itemName;
                    }
                }
            }
            else
            {
                if (ViewState["item"] != null)
                {
                    __deleteitemsid = ViewState["item"].ToString();
                }
            }
        }

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            string id = __deleteitemsid;
            // Each entry must parse as a Guid, because the list is the same comma-separated text
            // read on first load.
            foreach (string _id in id.Split(','))
            {
                Guid posID = new Guid(_id);
                PositionDescEditor positionDescEditor = new PositionDescEditor();

                try
                {
                    // Any failure is replaced by a generic exception. This stops the loop before
                    // the window-closing script is set.
                    positionDescEditor.DropEditPosition(EmpID, posID);
                }
                catch
                {
                    throw (new Exception("Delete DescEditPosition failed"));
                }
            }
            // 调用JS方法
            WindowClose();
        }

        private void WindowClose()
        {
            // Written into the ltscript literal, this script runs in the browser when the response
            // renders.
            ltscript.Text = "pageReturnValue = true;window.close();";
        }

        #endregion Methods

        #region Properties

        protected KDErpButton imgHightLevel;
        protected KDErpButton imgBtnSure;
        protected Literal ltscript;
        protected Literal ltDeleteItemInfo;
        /// <summary>
        /// Comma-separated Guid list of the positions to drop. It is restored from ViewState on
        /// postback.
        /// </summary>
        protected string __deleteitemsid;
        protected string __itemName;
        protected Guid EmpID;

        #endregion Properties

        #region Web Windows Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new EventHandler(Page_Load);
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        #endregion Web Windows Form Designer generated code
    }
}
