/*
 * Asks the user to confirm deleting the leave-quota settings of a set of employees, then deletes
 * them. On the first load it reads comma-separated employee IDs from the query string, keeps them
 * in view state through RecordIds, and lists each employee's name in the message label. When the
 * confirm link button posts back, it reads the same IDs from view state and turns them into a
 * quoted, comma-joined list. It passes that list to the VocationManagement facade, then writes a
 * script that sets a return value and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// 删除假期额度设置
    /// </summary>
    public class DeleteVocationSet : KDBasePage
    {
        protected LinkButton lbSure;
        /// <summary>
        /// Holds client script written during the click handler; it is cleared on the first load.
        /// </summary>
        protected Literal ltscript;
        protected Label message;
        protected Literal title;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;

        #region 控件事件处理
        /// <summary>
        /// 页面加载事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(DeleteVocationSet));   //语言切换

            if (!IsPostBack)
            {
                title.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确认要删除以下员工的假期额度设置吗？", "009019033036");
                message.Text = "";
                ltscript.Text = "";

                // The query value is saved in view state so that lbSure_Click reads the same list
                // on postback; a missing parameter is stored as null, and RecordIds then returns
                // an empty string.
                RecordIds = Request.QueryString["EmployeeIDs"];

                ///要删除假期额度记录的员工ID
                string strRecordIds = RecordIds;
                string[] arraydel = null;
                // An empty ID list leaves arraydel null, so no names are listed and the message
                // stays empty.
                if (strRecordIds != string.Empty)
                {
                    arraydel = strRecordIds.Split(',');
                }
                if (arraydel != null && arraydel.Length > 0)
                {
                    for (int i = 0; i < arraydel.Length; i++)
                    {
                        // Each entry must be a GUID, because new Guid throws on anything else,
                        // including the empty entry a trailing comma produces.
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(arraydel[i]));
                        // Names are appended with a trailing separator, so two employees A and B
                        // show as "A;B;".
                        message.Text += emp.Name+";";
                    }
                }
            }
        }

        /// <summary>
        /// 确定按钮的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSure_Click(object sender, EventArgs e)
        {
            string idgather = "";
            // Unlike Page_Load, entries that fail TryParse are skipped here; for example,
            // "id1,bad,id2" yields "'id1','id2'".
            foreach (string id in RecordIds.Split(','))
            {
                Guid empId;
                if (Guid.TryParse(id, out empId))
                {
                    if (idgather != "")
                        idgather += ",";
                    // Guid.ToString gives the hyphenated form, and each ID is wrapped in single
                    // quotes before it is joined.
                    idgather += "'" + empId.ToString() + "'";
                }
            }
            // When no entry parses, the facade receives "''" instead of an empty string, so the
            // list it gets is never empty.
            if (idgather == "")
                idgather = "''";
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.DeleteVocationManagementByEmpIDs(idgather);
            // The script sets pageReturnValue to true and closes the window, and runs only after
            // the delete call has returned without throwing.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
        #endregion

        #region 属性
        /// <summary>
        /// 是否成功
        /// </summary>
        protected bool Successed
        {
            get
            {
                // Returns false until a value has been stored; otherwise it parses the stored
                // value back into a bool.
                if (this.ViewState["Successed"] == null)
                    return false;

                return Boolean.Parse(this.ViewState["Successed"].ToString());
            }
            set
            {
                this.ViewState["Successed"] = value;
            }
        }

        /// <summary>
        /// 要删除记录的员工ID
        /// </summary>
        protected string RecordIds
        {
            get
            {
                // Returns an empty string rather than null when nothing has been stored, which the
                // split in Page_Load and lbSure_Click relies on.
                if (this.ViewState["recordids"] == null)
                    return string.Empty;

                return this.ViewState["recordids"].ToString();
            }
            set
            {
                this.ViewState["recordids"] = value;
            }
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the Load and Click handlers and sets the button captions
        /// before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion
    }
}
