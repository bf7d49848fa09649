/*
 * Selection dialog that lists appraisal categories (BusiType) in a paged KDGrid. Page_Load
 * requires a non-empty Permission request value on every request. On the first request, it maps
 * examType to an object type kept in ViewState and binds the grid. The grid's GetDataSource
 * handler reads that ViewState value through GetDatasource, so it must be set before binding and
 * stays fixed across postbacks. GetSolutionStatusString turns a SolutionStatus into label text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核类别选择
    /// </summary>
    public class BusiTypeSelect : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// 初始化Grid的语言
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps its markup header. Columns 1 to 3 must exist or these indexers throw.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类别编码", "009036041835");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("类别名称", "009036041703");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("类别说明", "009036041831");
        }
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BusiTypeSelect));
            //增加权限控制
            if (Request["Permission"] == null || Request["Permission"] == string.Empty)
            {
        
                throw new ArgumentNullException("Permission");
            }
            if (!IsPostBack)
            {
                try
                {

                    // examType "1" maps to object type "2", and anything else maps to "1". A
                    // missing examType throws on ToString, and the catch also falls back to "1".
                    if (Request["examType"].ToString() == "1")
                    {
                        ViewState["objType"] = "2";
                    }
                    else
                    {
                        ViewState["objType"] = "1";
                    }
                }
                catch
                {
                    ViewState["objType"] = "1";
                }
                //设置grid属性
                InitialGrid();
                //每页显示数量
                this.dgItemList.PageSize = 15;
                // Passes "name" and the Name column to RegisteRequireGenerateAttribute, so Name
                // must be a column of the category list.
                dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            // type is always 0 here. objType is parsed from the ViewState text, so it is 1 or 2.
            int type = 0;
            int objType = Convert.ToInt32(ViewState["objType"].ToString());

            return BusiType.GetBusiTypeList(type, objType);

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");

        }

        #endregion
        #region event response

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid datagrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            datagrid.DataSource = GetDatasource();
            // The key column is "Id", so GetBusiTypeList must return a column with that name.
            datagrid.DataKeyField = "Id";
        }

        /// <summary>
        /// Any status other than 使用中 or 已关闭 falls through to the 修订中 text.
        /// </summary>
        protected string GetSolutionStatusString(SolutionStatus status)
        {
            if (status == SolutionStatus.使用中)
            {
                return HRResource.GetResource("使用中", "009036041838");
            }
            else if (status == SolutionStatus.已关闭)
            {
                return HRResource.GetResource("已关闭", "009036041839");
            }
            else
            {
                return HRResource.GetResource("修订中", "009036041840");
            }



        }
        #endregion
    }
}
