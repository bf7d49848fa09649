/*
 * Lets the user pick employees covered by a salary scheme for a wage-setting or wage-change
 * application. The first request reads VersionID, RangeCodes and RowCount from the query string
 * into view state, builds a hint text and binds dgItemList. After that the grid fetches rows
 * through dgItemList_GetDataSource and GetDatasource. These filter by the chosen scheme, the
 * grid's search keyword, a stored sort and the range codes. Choosing another scheme posts back
 * through lbChangVersion, which re-reads the hidden VersionID field, rebinds the grid and retitles
 * the banner by row count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Pair = System.Web.UI.Pair;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.Web;

using Kingdee.ERP.HRMS.Web.Utils;

using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.HrModel.Library;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 选择职员
    /// </summary>
    public class WfSLEmpSelect : KDBasePage
    {
        #region 控件

        protected framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        protected System.Web.UI.HtmlControls.HtmlInputText txtSLVersionName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdVersionID;
        protected Literal ltscript;
        protected LinkButton lbChangVersion;
        #endregion

        #region 属性

        /// <summary>
        /// 权限属性
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                { return string.Empty; }
                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }

        /// <summary>
        /// 方案分级ID
        /// </summary>
        protected Guid VersionID
        {
            get
            {
                if (ViewState["VersionID"] == null)
                { return Guid.Empty; }
                // The stored Guid is read back by parsing its text form.
                return new Guid(ViewState["VersionID"].ToString());
            }
            set { ViewState["VersionID"] = value; }
        }

        /// <summary>
        /// 方案分级名称
        /// </summary>
        protected string VersionName
        {
            get
            {
                if (ViewState["VersionName"] == null)
                { return string.Empty; }
                return ViewState["VersionName"].ToString();
            }
            set { ViewState["VersionName"] = value; }

        }

        /// <summary>
        /// 定薪调薪申请表中的职员数
        /// </summary>
        protected int RowCount
        {
            get
            {
                if (ViewState["RowCount"] == null)
                { return 0; }
                // Holds the employee count passed in RowCount; Page_Load stores 0 when the value
                // is not a number.
                return Convert.ToInt32(ViewState["RowCount"].ToString());
            }
            set { ViewState["RowCount"] = value; }
        }

        /// <summary>
        /// 随机窗口类型
        /// </summary>
        protected string Type
        {
            get
            {
                // Not kept in view state: every request reads Type from the query string again and
                // upper-cases it, so "wageapply" and "WAGEAPPLY" match alike, and a missing Type
                // gives null.
                if (base.Request["Type"] != null)
                { return base.Request["Type"].ToUpper(); }
                else
                { return null; }
            }
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        protected string HintString
        {
            get
            {
                if (ViewState["HintString"] == null)
                { return string.Empty; }
                return ViewState["HintString"].ToString();
            }
            set { ViewState["HintString"] = value; }
        }
        #endregion

        #region 页面初始化事件

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            MyBanner1.text = HRResource.GetResource("选择职员", "009024037788");
            //页面第一次加载
            if (!Page.IsPostBack)
            {
                int LogID = SystemManager.K3Log.LogStart(this);
                // A missing or empty VersionID parameter leaves both the hidden field and the
                // stored version unset.
                if (Request["VersionID"] != null && Request["VersionID"] != "")
                {
                    this.hdVersionID.Value = Request["VersionID"].ToString();
                    // A value that is not a GUID, or a failing name lookup, is swallowed and
                    // resets the version to Guid.Empty with an empty name.
                    try
                    {
                        VersionID = new Guid(hdVersionID.Value);
                        VersionName = SalaryVersion.GetVersionName(VersionID);
                    }
                    catch
                    {
                        VersionID = Guid.Empty;
                        VersionName = "";
                    }
                }

                // Range codes are passed through from the request as given; without them an empty
                // string is stored.
                if (base.Request["RangeCodes"] != null && base.Request["RangeCodes"] != "")
                {
                    RangesCode = base.Request["RangeCodes"].ToString();
                }
                else
                {
                    RangesCode = "";
                }

                // Convert.ToInt32 throws on non-numeric text or on values beyond the int range;
                // either case stores 0.
                try
                {
                    if (base.Request["RowCount"] != null && base.Request["RowCount"] != "")
                    {
                        this.RowCount = Convert.ToInt32(base.Request["RowCount"].ToString());
                    }
                }
                catch
                {
                    this.RowCount = 0;
                }
                // The resource text holds a {0} placeholder. It is replaced with the wage-setting
                // word for Type WAGEAPPLY and with the wage-change word for any other or missing
                // Type.
                this.HintString = HRResource.GetResource("<b>提示信息：</b>1. 请首先选择薪酬方案。选择薪酬方案后，就会出现和该薪酬方案相关联的职员列表。<br> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;         2. 用户可以在该职员列表中选择全部或部分职员进行{0}申请审批。", "009024037851");
                // Calling Equals on the literal keeps a null Type from throwing.
                if ("WAGEAPPLY".Equals(Type))
                {
                    HintString = HintString.Replace("{0}", HRResource.GetResource("定薪", "009024037536"));
                }
                else
                {
                    HintString = HintString.Replace("{0}", HRResource.GetResource("调薪", "009024037537"));
                }
                //初始化数据网格
                this.IniGrid();
                // Headings are set first, then sorting and the search box are enabled before the
                // first bind, whose rows come from dgItemList_GetDataSource.
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                this.dgItemList.DataBind();
                SystemManager.K3Log.LogEnd(LogID, 0);
            }



        }

        /// <summary>
        /// 初始化数据网格
        /// </summary>
        private void IniGrid()
        {
            // Headings are set by position, so the grid markup must have at least five columns in
            // this order.
            dgItemList.Columns[0].HeaderText = HRResource.GetResource("序号", "009024037455");
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009024037845");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009024037846");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009024037847");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009024037848");
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // EM_ID in the returned table is the row key of each employee.
            dgItemList.DataKeyField = "EM_ID";
        }
        #endregion

        /// <summary>
        /// 数据源
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            string keyWord = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
            //替换掉可能撇号
            keyWord = keyWord.Replace("'", "''");
            string strWhere;
            // Apostrophes are doubled because the keyword goes inside quoted SQL text. For
            // example, O'Neil gives ((Z.Name like '%O''Neil%')  OR (Z.EmpCode like '%O''Neil%')),
            // matching name or employee code anywhere in the value.
            if (keyWord.Trim() != "")
            {
                strWhere = "((Z.Name like '%" + keyWord + "%')  OR (Z.EmpCode like '%" + keyWord + "%'))";
            }
            else
            {
                // A blank or whitespace-only keyword applies no filter.
                strWhere = "";
            }
            //排序
            Pair sortExp = (Pair)ViewState["dgSortExpress"];
            string strOrder;
            DataTable dtEmp;
            // A Pair stored under dgSortExpress gives the order as First and Second joined by a
            // space, so Name and DESC become "Name DESC"; without one no order is passed.
            if (sortExp != null)
            {
                strOrder = ((string)sortExp.First) + " " + ((string)sortExp.Second);
                dtEmp = ObjectAssign.GetSLSchemeObjList(VersionID, strWhere,strOrder, RangesCode);
            }
            else
            {

                dtEmp = ObjectAssign.GetSLSchemeObjList(VersionID, strWhere, "", RangesCode);
            }
            // The banner switches to the scheme employee list title whenever rows come back, and
            // back to the selection title otherwise.
            if (dtEmp != null && dtEmp.Rows.Count > 0)
            {
                MyBanner1.text = HRResource.GetResource("方案适用职员列表", "009024037722");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("选择职员", "009024037788");
            }
            return dtEmp;
        }


        private void lbChangVersion_Click(object sender, EventArgs e)
        {
            // A blank hidden field leaves the current version and the grid untouched.
            if (hdVersionID.Value.Trim() != "")
            {
                // Same fallback as on first load: a bad id or a failed lookup resets to Guid.Empty
                // and an empty name.
                try
                {
                    VersionID = new Guid(hdVersionID.Value);
                    VersionName = SalaryVersion.GetVersionName(VersionID);                    
                }
                catch
                {
                    VersionID = Guid.Empty;
                    VersionName = "";
                }
                this.dgItemList.DataBind();
                // The banner that GetDatasource set during the bind is set again here from the
                // grid's row count, with the same two titles.
                if (this.dgItemList.DataSourceCount > 0)
                {
                    MyBanner1.text = HRResource.GetResource("方案适用职员列表", "009024037722");
                }
                else
                {
                    MyBanner1.text = HRResource.GetResource("选择职员", "009024037788");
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
            // InitializeComponent runs before base.OnInit, attaching the grid, link button and
            // Load handlers and setting the two button captions.
            base.OnInit(e);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbChangVersion.Click += new System.EventHandler(this.lbChangVersion_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009024037733");
            imgBtnSure.Text = HRResource.GetResource("确定", "009024037732");
        }
        #endregion
    }
}
