/*
 * Lists the actual periods used for business statistics and deletes selected ones that hold no
 * detail data. On every request Page_Load stores the ExamType query value in view state. On the
 * first request it also calls CheckDog, validates menu permission, sets captions and binds. The
 * grid gets its rows from ActualPeriod.List through dgItemList_GetDataSource. lbDrop_Click works
 * from the comma-separated ids in hdSelectedIds, collects the names of periods it kept into
 * hdErrorMsg for a client f_showError call, and rebinds.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public partial class ActualPeriodList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbDrop;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdErrorMsg;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ActualPeriodList));
            MyBanner1.text = HRResource.GetResource("业务统计期间", "009036040870");//业务统计期间
            ltscript.Text = "";
            // 得到文档类型，考核得分、绩效结果

            try
            {
                // When the ExamType parameter is missing, ToString throws on null, and the catch
                // stores "0" instead.
                ViewState["ExamType"] = Request.QueryString["ExamType"].ToString();
            }
            catch
            {
                ViewState["ExamType"] = "0";
            }


            if (!IsPostBack)
            {
                //检验狗
                try
                {
                    // Any failure sends the user to the error page and returns, so neither the
                    // permission check nor the binding runs.
                    SystemManager.LoginLib.CheckDog("jx");
                }
                catch (Exception loginEx)
                {
                    RedirectErrorPage(this, loginEx);
                    return;
                }

                // 控制菜单的RBAC
                base.ValidatePermission(new Guid("4b2da598-225e-4837-ba4d-7886363d3073"));
                dgItemList.Columns[1].HeaderText =  HRResource.GetResource("期间名称", "009036040857");//期间名称
                dgItemList.Columns[2].HeaderText =  HRResource.GetResource("开始日期", "009036039977");
                dgItemList.Columns[3].HeaderText =  HRResource.GetResource("截止日期", "009036040924");
                dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                dgItemList.DataBind();

            }
        }

        protected ArrayList GetDatasource()
        {
            return ActualPeriod.List();
        }

        // 得到当前的数据源
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // The key is set each time the grid asks for data, not only on the first load.
            grid.DataKeyField = "ID";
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
            // 批量删除
            this.lbDrop.Click += new System.EventHandler(this.lbDrop_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region 批量删除指定内容
        private void lbDrop_Click(object sender, System.EventArgs e)
        {
            // An empty selection leaves the grid, the messages and the data untouched.
            if (hdSelectedIds.Value == null || hdSelectedIds.Value == string.Empty)
                return;
            string[] strIds;
            strIds = hdSelectedIds.Value.Split(new Char[] { ',' });
            // Clearing the message first means names from an earlier delete are not carried into
            // this one.
            hdErrorMsg.Value = string.Empty;
            for (int i = 0; i < strIds.Length; i++)
            {
                // Blank entries, such as the one after a trailing comma, are skipped.
                if (strIds[i].Trim() != "")
                {
                    ActualPeriod actualPeriod = ActualPeriod.GetActualPeriod(new Guid(strIds[i]));
                    // A period that still has detail data is kept and its name is appended with a
                    // leading comma; every other selected period is dropped.
                    if (ActualDetail.IsExistData(actualPeriod.Id))
                        this.hdErrorMsg.Value += "," + actualPeriod.Name;
                    else
                        actualPeriod.Drop();
                }
            }
            if (this.hdErrorMsg.Value != string.Empty)
            {
                // Removes the first comma. For example, ids a,b,c where b and c still hold data
                // give ",B,C", which becomes "B,C" before the client f_showError call runs.
                this.hdErrorMsg.Value = this.hdErrorMsg.Value.Substring(1);
                this.ltscript.Text = "f_showError();";
            }
            // Rebinding after the loop refreshes the list, so dropped periods disappear and kept
            // ones stay.
            dgItemList.DataBind();
        }
        #endregion
    }
}
