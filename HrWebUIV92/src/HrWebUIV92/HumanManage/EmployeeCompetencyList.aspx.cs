/*
 * Shows the competency records of an employee or an applicant in a grid, chosen by the Mode query
 * value. On the first load, Page_Load joins the user's permission range codes into the RangesCode
 * view state and fills the positions dropdown for the mode. It then calls Bind_XGrid1. Bind_XGrid1
 * sets the column captions through InitialXGrid, gets rows from GetDataSource, and writes them
 * into the grid as XML. Each row has seven cells, in the order of the seven captions.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 职员 能力素质列表
    /// </summary>
    public class EmployeeCompetencyList : Kingdee.HR.Base.KDBasePage
    {
        #region DeclareControl
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected System.Web.UI.WebControls.LinkButton DoSearch;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSearchCondition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCmpIDSaved;
        protected System.Web.UI.WebControls.DropDownList positions;
        #endregion
        #region 变量声明

        protected string mode;
        protected string ApplicantID;
        #endregion
        #region InitialXGrid
        /// <summary>
        /// 初始化XGrid
        /// </summary>
        private void InitialXGrid()
        {
            this.KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("选择","009019028174");
            // The Param of the selection column is the yes text, then "|,", then the no text.
            // Column 6 below uses the same string.
            this.KDXGrid1.Headers[0].Columns[0].Param = HRResource.GetResource("是","009019028241") + "|," + HRResource.GetResource("否","009019028242");

            this.KDXGrid1.Headers[0].Columns[1].Caption =  HRResource.GetResource("序号","009019031562");
            this.KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("能力素质类型","009019031563");
            this.KDXGrid1.Headers[0].Columns[3].Caption = HRResource.GetResource("素质指标","009019031564");
            this.KDXGrid1.Headers[0].Columns[4].Caption = HRResource.GetResource("个人素质级别","009019031565");
            this.KDXGrid1.Headers[0].Columns[5].Caption = HRResource.GetResource("备注","009019031159");
            this.KDXGrid1.Headers[0].Columns[6].Caption = HRResource.GetResource("是否单行信息显示","009019031209");
            this.KDXGrid1.Headers[0].Columns[6].Param = HRResource.GetResource("是","009019028241") + "|," + HRResource.GetResource("否","009019028242");
        }
        #endregion
        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.HumanManage.EmployeeCompetencyList));
            // Mode is read on every request, including postbacks. Page_Load compares it
            // case-sensitively, but GetDataSource lowercases it first. So "Employee" fills the
            // grid but adds no positions.
            this.mode=Request["Mode"];
            if(!IsPostBack)
            {
                // GetRight runs before the dropdown and the grid are filled, so RangesCode is
                // already set during the first request.
                GetRight();

                if (this.mode == "employee")
                {
                    System.Web.UI.WebControls.ListItem aa = new ListItem();
                    aa.Text = "";
                    aa.Value = "";
                    // A blank entry goes first in the list, ahead of the primary position.
                    this.positions.Items.Add("");
                    // EmployeeID must be GUID text. Null or malformed text makes the Guid
                    // constructor throw.
                    Employee em = Employee.GetEmployee(new Guid(Request["EmployeeID"]));
                    Guid applicantid=em.ApplicantID;
                    // An employee with no linked applicant gets an empty ApplicantID instead of
                    // the text of an all-zero GUID.
                    if (applicantid != Guid.Empty)
                    {
                        ApplicantID = applicantid.ToString();
                    }
                    else
                    {
                        ApplicantID = "";
                    }
                    PositionCollection pc = em.Positions;
                    System.Web.UI.WebControls.ListItem lt1 = new ListItem();
                    // The primary position gets the first slot after the blank, with the
                    // appointment suffix. The loop below adds every other position with the
                    // part-time suffix. For example, primary A and positions A, B, C give: blank,
                    // A[任职], B[兼职], C[兼职].
                    Position pos = em.PrimaryPosition;
                    lt1.Text = pos.Name + HRResource.GetResource("[任职]","009019031566");
                    lt1.Value = pos.ID.ToString();
                    this.positions.Items.Add(lt1);
                    foreach (Position po in pc)
                    {
                        // Positions are matched by ID, so the primary position is not listed
                        // twice.
                        if (po.ID != pos.ID)
                        {
                            System.Web.UI.WebControls.ListItem lt = new ListItem();                            
                            lt.Text = po.Name + HRResource.GetResource("[兼职]","009019028388");
                            lt.Value = po.ID.ToString();
                            this.positions.Items.Add(lt);
                        }
                    }
                }
                if (this.mode == "applicant")
                {

                    // In applicant mode the list shows only the position passed as PositionID,
                    // after a blank entry and without a suffix. With no PositionID the dropdown is
                    // hidden instead.
                    if (Request["PositionID"] != null && Request["PositionID"] != string.Empty)
                    {
                        System.Web.UI.WebControls.ListItem aa = new ListItem();
                        aa.Text = "";
                        aa.Value = "";
                        this.positions.Items.Add(aa);
                        Position po = new Position(new Guid(Request["PositionID"]));
                        System.Web.UI.WebControls.ListItem lt = new ListItem();
                        lt.Text = po.Name;
                        lt.Value = po.ID.ToString();
                        this.positions.Items.Add(lt);
                    }
                    else
                    {
                        this.positions.Visible = false;
                    }
                }
                // The grid is bound only on the first request, after the dropdown is filled.
                this.Bind_XGrid1();
            }
        }
        #endregion
        #region  Bind_XGrid1
        private void Bind_XGrid1()
        {
            this.InitialXGrid();
            DataTable dt = GetDataSource();
            string strXml = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";
            System.Text.StringBuilder rows = new System.Text.StringBuilder();
            //逐行创建表格的行
            string realLevelName;
            string id;
            string levelID;
            string competencyID;
            string categoryName;
            string content;
            string comment;
            string realLevelId;
            string isDefault = "";
            // isDefault and isDefaultID are reassigned for every row, so no value carries over
            // from the row before.
            string isDefaultID = "0";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // SecurityElement.Escape turns <, >, &, " and ' into entities. The values are
                // concatenated into single-quoted XML attributes.
                id = System.Security.SecurityElement.Escape(dt.Rows[i]["id"].ToString());
                categoryName = System.Security.SecurityElement.Escape(dt.Rows[i]["categoryName"].ToString());
                content = System.Security.SecurityElement.Escape(dt.Rows[i]["content"].ToString());
                competencyID = System.Security.SecurityElement.Escape(dt.Rows[i]["competencyID"].ToString());
                realLevelName = System.Security.SecurityElement.Escape(dt.Rows[i]["realLevelName"].ToString());
                realLevelId = System.Security.SecurityElement.Escape(dt.Rows[i]["LevelID"].ToString());
                comment = System.Security.SecurityElement.Escape(dt.Rows[i]["comment"].ToString());

                // The flag counts as yes for "1" or for any case of "true" after trimming, so
                // "True " is yes. Anything else, such as "0", an empty value or DBNull, is no.
                if (dt.Rows[i]["IsDefaultSingletonValue"].ToString() == "1"
                    || dt.Rows[i]["IsDefaultSingletonValue"].ToString().ToLower().Trim()== "true")
                {
                    isDefault = HRResource.GetResource("是","009019028241");
                    isDefaultID = "1";
                }
                else
                {
                    isDefault = HRResource.GetResource("否","009019028242");
                    isDefaultID = "0";
                }
                //设置键值
                rows.Append("<ROW><CELL text='' value='0' tag='" + id + "'></CELL>");
                // The sequence number is 1-based, so the first data row shows 1.
                rows.Append("<CELL text='" + (i + 1).ToString() + "' value='0' tag=''></CELL>");
                rows.Append("<CELL text='" + categoryName + "' value='0' tag=''></CELL>");
                // The indicator cell shows the content text and carries the competency ID as its
                // value. The level cell below does the same with the level name and LevelID.
                rows.Append("<CELL text='" + content + "' value='" + competencyID + "' tag=''></CELL>");
                rows.Append("<CELL text='" + realLevelName + "' value='" + realLevelId + "' tag=''></CELL>");
                // The comment is used as both the text and the value of its cell.
                rows.Append("<CELL text='" + comment + "' value='" + comment + "' tag=''></CELL>");
                rows.Append("<CELL text='" + isDefault + "' value='" + isDefaultID + "' tag=''></CELL>");
                rows.Append("</ROW>");
            }
            // With no data rows the placeholder becomes empty, leaving an empty ROWGROUP.
            strXml = strXml.Replace("@@rows", rows.ToString());
            this.KDXGrid1.DataXml = strXml;
        }
        #endregion

        /// <summary>
        /// Chooses the query by lowercased mode. The employee mode reads EmployeeID and the
        /// applicant mode reads ApplicantID; each value is passed to WebUtils.AssertExist with its
        /// message before it is parsed as a GUID. Any other mode returns null.
        /// </summary>
        protected DataTable GetDataSource()
        {
            if (mode.ToLower() == "employee")
            {
                Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.PersonCompetency pc = new Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.PersonCompetency();
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["EmployeeID"], HRResource.GetResource("参数EmployeeID不能为空!","009019031567"));
                DataTable dt = pc.GetPersonalCompetencyList(new Guid(Request["EmployeeID"]));
                return dt;
            }
            else if (mode.ToLower() == "applicant")
            {
                Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.ApplicantCompetency pc = new Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.ApplicantCompetency();
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["ApplicantID"], HRResource.GetResource("参数ApplicantID不能为空!","009019031568"));
                DataTable dt = pc.GetPersonalCompetencyList(new Guid(Request["ApplicantID"]));
                return dt;
            }
            return null;
        }


        #region RangesCode
        /// <summary>
        /// 权限范围
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Returns an empty string until GetRight has stored a value in view state.
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion
        #region GetRight
        /// <summary>
        /// 获取权限
        /// </summary>
        private void GetRight()
        {
            //模块权限ID
            string id = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
            //获取权限范围列表
            string[] codes = WebUtils.GetUserPermissionRanges(new Guid(id));
            // Joins the codes with commas, so ["01", "0203"] becomes "01,0203". A comma is added
            // only once range is non-empty, so leading empty codes drop out: ["", "01"] becomes
            // "01".
            if (codes.Length > 0)
            {
                string range = string.Empty;
                foreach (string code in codes)
                {
                    if (range != string.Empty)
                    {
                        range += ",";
                    }
                    range += code;
                }
                this.RangesCode = range;
            }
            else
            {
                // An empty code array stores an empty string, the same result the loop would give.
                this.RangesCode = "";
            }
        }
        #endregion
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
            this.DoSearch.Click += new System.EventHandler(this.DoSearch_Click);
        }
        private void DoSearch_Click(object sender, EventArgs e)
        {
        }
        #endregion

    }
}
