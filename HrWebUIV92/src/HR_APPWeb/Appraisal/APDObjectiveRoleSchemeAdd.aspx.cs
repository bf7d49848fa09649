/*
 * Lets a user create a new objective role scheme or rename an existing one in
 * APD_Objective_RoleSchema, then sends the browser on to ObjectiveRoleAdd.aspx to add roles to
 * that scheme. The hidden schemeID field sets the mode. It is filled from the query string on the
 * first load, so a non-empty value means edit and an empty value means create. The OK handler
 * checks that no other row has the same code or name, writes the row, keeps its key in guidNew and
 * emits client script that navigates with that key and the form values. Cancel deletes the row
 * that schemeID names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.Utils;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;

namespace HR_APPWeb.Appraisal
{
    public class ObjectiveRoleSchemeAdd : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCount;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeID;

        protected int ExamType;      //绩效类型，公司级，部门级，个人级

        /// <summary>
        /// Key of the scheme that btnOk_Click writes: a fresh Guid on insert, or the existing
        /// schemeID on edit. It is embedded in the navigation script, so it must be set before that
        /// script is built.
        /// </summary>
        protected Guid guidNew;
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveRoleSchemeAdd));
            btnOk.Text = HRResource.GetResource("下一步", "009036039622");
            btnCancel.Text = HRResource.GetResource("取消", "009036039579"); 
            // ExamType stays 0 when the parameter is missing or empty; a value that is not an
            // integer makes int.Parse throw.
            if (Request["ExamType"] != null && Request["ExamType"].Length != 0)
            {
                ExamType = int.Parse(Request["ExamType"].ToString());
            }
            if (!IsPostBack)
            {
                //初始化NameValueControl
                schemeID.Value = Request["schemeID"];
                // In edit mode the caller must also pass schemeName (URL-encoded, hence the
                // decode), count and schemeCode, because ToString on a missing parameter throws.
                // These boxes are filled only on the first load, so the user's edits survive
                // postbacks.
                if (schemeID.Value != "")
                {
                    txtName.Text = Server.UrlDecode(Request["schemeName"].ToString());
                    txtCount.Text = Request["count"].ToString();
                    txtCode.Text = Request["schemeCode"].ToString();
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
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected void btnOk_Click(object obj, EventArgs args)
        {
            DataTable dt;
            String number = txtCode.Text;
            String name = txtName.Text;
            string sql;
            IDbDataParameter[] paramsCheck;
            IDbDataParameter[] paramsNew;
            IDbDataParameter[] paramsEdit;

            if (schemeID.Value != "")
            {
                // Edit mode: a clash is any other row (different FID) with the same code or name,
                // so the scheme may keep its own code or name.
                sql = "select count(1) from APD_Objective_RoleSchema where (FCode = ?  or FName = ?) and FID <>?";
                paramsEdit = new IDbDataParameter[3];
                paramsEdit[0] = DbUtils.MakeNVarCharInParam("", number, 50);
                paramsEdit[1] = DbUtils.MakeNVarCharInParam("", name, 50);
                paramsEdit[2] = DbUtils.MakeGuidInParam("", new Guid(schemeID.Value));
                DbUtils.RunSelectCommand(sql, out dt, paramsEdit);
                // The count is read from the single cell of the result. Any value above zero stops
                // the save, and only the alert script is emitted.
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("此编号或名称已存在，不能继续添加！", "009036057797") + "');";
                    return;
                }
                else
                {
                    sql = "update APD_Objective_RoleSchema set FCode = ?,FName = ? where FID = ?";
                    paramsEdit = new IDbDataParameter[3];
                    paramsEdit[0] = DbUtils.MakeNVarCharInParam("", number, 50);
                    paramsEdit[1] = DbUtils.MakeNVarCharInParam("", name, 50);
                    paramsEdit[2] = DbUtils.MakeGuidInParam("", new Guid(schemeID.Value));
                    DbUtils.RunCommand(sql, paramsEdit);
                    // Reusing the edited scheme's key lets the next page keep working on the same
                    // scheme.
                    guidNew = new Guid(schemeID.Value);
                }
            }
            else
            {
                // Create mode: any existing row with the same code or name blocks the insert.
                sql = "select count(*) from APD_Objective_RoleSchema where FCode = ?  or FName = ?";
                paramsCheck = new IDbDataParameter[2];
                paramsCheck[0] = DbUtils.MakeNVarCharInParam("", number, 50);
                paramsCheck[1] = DbUtils.MakeNVarCharInParam("", name, 50);
                DbUtils.RunSelectCommand(sql, out dt, paramsCheck);
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("此编号或名称已存在，不能继续添加！", "009036057797") + "');";
                    return;
                }
                else
                {

                    guidNew = Guid.NewGuid();
                    //新增角色
                    sql = "insert into APD_Objective_RoleSchema(FID,FCode,FName,ExamType) values(?,?,?,?)";
                     paramsNew = new IDbDataParameter[4];
                    paramsNew[0] = DbUtils.MakeGuidInParam("", guidNew);
                    paramsNew[1] = DbUtils.MakeNVarCharInParam("", number, 50);
                    paramsNew[2] = DbUtils.MakeNVarCharInParam("", name, 50);
                    // ExamType is parsed again from the request here, so creating a scheme needs
                    // the ExamType parameter on the posted URL.
                    paramsNew[3] = DbUtils.MakeInt32InParam("", int.Parse(Request["ExamType"].ToString()));
                    DbUtils.RunCommand(sql, paramsNew);
                }
            }
            // Reached only after a successful insert or update. On the client, the script reads
            // count, code and name from the form, URL-encodes the name and replaces the current
            // page with ObjectiveRoleAdd.aspx for scheme guidNew.
            ltscript.Text = @"var url,feature,title,rtnValue;
							url = 'ObjectiveRoleAdd.aspx?count=' + theForm.txtCount.value + '&id=" + guidNew.ToString() + @"&schemeCode='+ theForm.txtCode.value +'&schemeName='+ encodeURI(theForm.txtName.value) +'&ExamType='+ ExamType;
							feature = 'dialogWidth:425px;dialogHeight:206px;center:yes;help:no;resizable:yes;status:no;scroll:no';
							title = '" + HRResource.GetResource("添加角色", "009036042899") + @"';self.navigate(url);";
        }

        /// <summary>
        /// Cancel removes the scheme that schemeID names; with an empty schemeID nothing is
        /// deleted.
        /// </summary>
        private void btnCancel_Click(object obj, EventArgs args)
        {
            if (schemeID.Value != "")
            {
                string sql = "delete APD_Objective_RoleSchema where FID = ?";
                IDbDataParameter[] paramsDel = new IDbDataParameter[1];
                paramsDel[0] = DbUtils.MakeGuidInParam("", new Guid(schemeID.Value));
                DbUtils.RunCommand(sql, paramsDel);
            }
        }
    }
}
