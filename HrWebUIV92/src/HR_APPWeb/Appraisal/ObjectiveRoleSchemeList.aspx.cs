/*
 * Lists role schemes in a grid, each with its ordered chain of weighted roles. Page_Load hides the
 * buttons when no type is given, registers the row attributes and column headers, then binds the
 * grid. The grid's GetDataSource event, wired in InitializeComponent, is answered by
 * dgItemList_GetDataSource, which takes its table from GetDatasource. That table has one row per
 * scheme of the requested exam type, plus a text column joining the scheme's roles.
 */
using System;
using System.Data;
using System.Linq;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

using Kingdee.Web;
using Kingdee.Web.UI.WebControls;

using Kingdee.HR.Base;
namespace HR_APPWeb.Appraisal
{
    public class ObjectiveRoleSchemeList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveRoleSchemeList));
            this.btnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");

            if (!this.IsPostBack)
            {
                //选择/删除/编辑方案，使用同一个页面，当供别人选择方案时，屏蔽确定按键
                string optype = Request["type"];
                // Both a missing and an empty type value count as no type.
                if (optype == null || optype == "")
                {
                    this.btnOk.Visible = false;
                    this.btnCancel.Visible = false;
                }
                
                //指定ID、Code、Name的文本框必须赋值为this的Controle属性，volume绑定中才能取到这些值，输出到主体页面控件中
                dgItemList.RegisteRequireGenerateAttribute("id", "FID");
                dgItemList.RegisteRequireGenerateAttribute("name", "FName");
                dgItemList.RegisteRequireGenerateAttribute("code", "FCode");

                
                Init_kdGrid();
                this.dgItemList.DataBind();
            }
        }
        #endregion

        #region Init_kdGrid
        /// <summary>
        /// 初始化方案选择表格
        /// </summary>
        private void Init_kdGrid()
        {
            // Headers are set by column index, so reordering the grid's columns would put these
            // captions on the wrong columns.
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("模板编号", "009036042904");
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("模板名称", "009036042905");
            this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("角色权重", "009036042906");
        }
        #endregion

        #region GetDatasource
        /// <summary>
        /// 查询方案列表及方案说明
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable _dt = new DataTable();
            _dt.Columns.Add("FID");
            _dt.Columns.Add("FCode");
            _dt.Columns.Add("FName");
            _dt.Columns.Add("FRoles");

            string _sql = "";
            string _ExamType = Request["ExamType"];//0表示OA自定义,1表示ASS自定义
            int _examTypeValue;
            // TryParse leaves 0 when ExamType is missing or not a number, so such a request lists
            // the schemes of type 0.
            int.TryParse(_ExamType, out _examTypeValue);
            DataTable _dtSub;
            _sql = "select FID,FName,FCode from APD_Objective_RoleSchema where ExamType = " + _examTypeValue.ToString() + " order by FCode";
            DbUtils.RunSelectCommand(_sql, out _dtSub);
            foreach (DataRow _dr in _dtSub.Rows)
            {
                DataRow _newRow = _dt.NewRow();
                _newRow["FID"] = _dr["FID"].ToString();
                _newRow["FCode"] = _dr["FCode"].ToString();
                _newRow["FName"] = _dr["FName"].ToString();
                string _strRoles = "";
                _sql = "select FName,FWeight from APD_Objective_Role where FRoleSchemaID = ? order by FNumber";
                DataTable _dtRoles;
                // One extra query runs per scheme to fetch its roles in FNumber order; the
                // scheme's FID must parse as a GUID.
                DbUtils.RunSelectCommand(_sql, out _dtRoles, DbUtils.MakeGuidInParam("", new Guid(_dr["FID"].ToString())));
                for (int j = 0; j < _dtRoles.Rows.Count; j++)
                {
                    // Roles are joined with "-->" and each weight is shown with two decimals, e.g.
                    // roles Manager 30 and Peer 70 give "Manager(30.00%)-->Peer(70.00%)"; a scheme
                    // without roles gets an empty string.
                    if (j == 0)
                    {
                        _strRoles = _strRoles + _dtRoles.Rows[j]["FName"].ToString() + "(" + decimal.Parse(_dtRoles.Rows[j]["FWeight"].ToString()).ToString("0.00") + "%)";
                    }
                    else
                    {
                        _strRoles = _strRoles + "-->" + _dtRoles.Rows[j]["FName"].ToString() + "(" + decimal.Parse(_dtRoles.Rows[j]["FWeight"].ToString()).ToString("0.00") + "%)";
                    }
                }
                _newRow["FRoles"] = _strRoles;
                _dt.Rows.Add(_newRow);
            }
            return _dt;
        }
        #endregion
        #region dgItemList_GetDataSource
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            this.dgItemList.DataSource = this.GetDatasource();
            // FID is the key field, matching the id attribute registered in Page_Load.
            this.dgItemList.DataKeyField = "FID";
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached here, before Load fires, so Page_Load runs and the grid's data
        /// request is answered.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }


        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
