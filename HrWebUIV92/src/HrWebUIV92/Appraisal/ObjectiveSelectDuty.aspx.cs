//EAS.HRMS.RELEASE.20081031.TD100023.33
#region

using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.Common;

#endregion Using
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Page that lists the duties of one position in dgItemListDuty. On the first request it reads
    /// PositionID and SolutionID from the query string and keeps the position ID, position name and
    /// the IsRef flag in ViewState. On later requests the grid's rows come from the GetDataSource
    /// handler.
    /// </summary>
    public class ObjectiveSelectDuty : Kingdee.HR.Base.KDBasePage
    {
        #region Properties

        /// <summary>
        /// Kept in ViewState so it survives postbacks. The getter unboxes straight to Guid, so it
        /// must be set before it is read; Page_Load sets it on the first request.
        /// </summary>
        protected Guid m_PositionID
        {
            get
            {
                return (Guid)ViewState["PositionID"];
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }

        /// <summary>
        /// Holds the position name looked up on the first request. It returns null until Page_Load
        /// has set it.
        /// </summary>
        protected string PositionName
        {
            get
            {
                return (string)ViewState["PositionName"];
            }
            set
            {
                ViewState["PositionName"] = value;
            }
        }

        //判断是否可以引用职责
        protected string IsRef
        {
            // Falls back to "true" when nothing has been stored. Page_Load stores "false" only
            // when the solution's ObjectiveWeightType is yysz.
            get
            {
                if (this.ViewState["IsRef"] != null)
                {
                    return this.ViewState["IsRef"].ToString();
                }

                return "true";
            }
            set { this.ViewState["IsRef"] = value; }
        }

        #endregion
        #region Events

        /// <summary>
        /// Runs all of its work on the first request only, because the position and flag then live
        /// in ViewState. A missing or empty PositionID or SolutionID throws ArgumentNullException
        /// before anything is bound.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ObjectiveSelectDuty));
            if (!IsPostBack)
            {
                if (Request.QueryString["PositionID"] != null
                    && Request.QueryString["PositionID"] != string.Empty)
                {
                    // The Guid constructor throws FormatException when the text is not a GUID.
                    m_PositionID = new Guid(Request.QueryString["PositionID"]);
                }
                else
                {
                    throw new ArgumentNullException("PositionID " + HRResource.GetResource("参数不应该为空!", "009036042929"));
                }

                // SolutionID is only checked here and parsed below to set IsRef. It is not kept in
                // ViewState, so postbacks never see it.
                if (Request.QueryString["SolutionID"] == null
                    || Request.QueryString["SolutionID"] == string.Empty)
                {
                    throw new ArgumentNullException("SolutionID " + HRResource.GetResource("参数不应该为空!", "009036042929"));
                }

                //EAS.HRMS.RELEASE.20081031.TD100557.33
                //ViewState["PositionID"]直接赋值为ID，在DataBind时自动查询，有缓存问题，需要根据ID再次查询
                PositionName = Position.GetPosition(m_PositionID).Name;

                Solution sln = Solution.GetSolution(
                    new Guid(Request.QueryString["SolutionID"]));

                if (sln.ObjectiveWeightType == ObjectiveWeightEnum.yysz)
                {
                    IsRef = "false";
                }
                else
                {
                    IsRef = "true";
                }

                //调用数据绑定函数数据绑定列头
                dgItemListDuty.Columns[1].HeaderText = HRResource.GetResource("职责编号", "009036042925");
                dgItemListDuty.Columns[2].HeaderText = HRResource.GetResource("职责说明","009036042926");
                dgItemListDuty.Columns[3].HeaderText =  HRResource.GetResource("职责权重", "009036042930");

                //EAS.HRMS.RELEASE.20081031.TD100152.33
                //设置生成属性
                dgItemListDuty.RequireGenerateAttributes.Add("description", "Description");
                dgItemListDuty.RequireGenerateAttributes.Add("weight", "Weight");

                // m_PositionID is already in ViewState at this point, which InitDutyDatasource
                // needs when the GetDataSource handler supplies the rows.
                dgItemListDuty.DataBind();
            }
        }
        //EAS.HRMS.RELEASE.20081031.TD100265.32 
        #region Web 窗体设计器生成的代码
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;         
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnClose;
        protected HyperLink hplSubject;
        protected HyperLink hplReceiveTime;
        protected HyperLink Hyperlink1;
        //EAS.HRMS.RELEASE.20081031.TD100152.33
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemListDuty;


        /// <summary>
        ///  填充DataGrid再加载数据
        /// </summary>
        /// <returns></returns>
        protected ICollection InitDutyDatasource()
        {
            // Builds a new Position from the stored ID and returns its Description.Duties
            // collection as the grid's rows.
            return new Position(m_PositionID).Description.Duties;
        }

        /// <summary>
        /// Sets the same three column headers as Page_Load, so they are also set whenever the grid
        /// asks for data. It then gives the grid the duty collection and keys each row by its ID
        /// field.
        /// </summary>
        private void dgItemListDuty_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            //调用数据绑定函数数据绑定列头
            dgItemListDuty.Columns[1].HeaderText = HRResource.GetResource("职责编号", "009036042925");
            dgItemListDuty.Columns[2].HeaderText = HRResource.GetResource("职责说明", "009036042926");
            dgItemListDuty.Columns[3].HeaderText = HRResource.GetResource("职责权重", "009036042930");

            //添加行数据源以及
            dg.DataSource = InitDutyDatasource();
            dg.DataKeyField = "ID";
        }

        /// <summary>
        /// Parses the value's text with float.Parse. A negative weight gives an empty cell;
        /// otherwise the number is followed by the localized percent sign, so 25 shows as "25" plus
        /// that sign and -1 shows blank. A null value or non-numeric text throws.
        /// </summary>
        public string ShowWeight(object obj)
        {
            float f = float.Parse(obj.ToString());
            if (f < 0)
            {
                return "";
            }
            else
            {
                return f.ToString() + HRResource.GetResource("％", "009036042931");
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the event handlers and captions are in
        /// place before Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Hooks the grid's GetDataSource and the page's Load handler, and sets the three button
        /// captions from resources. It runs on every request, so the captions are rebuilt on each
        /// postback.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemListDuty.GetDataSource += new System.EventHandler(this.dgItemListDuty_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("引用职责", "009036042932");
            imgBtnSure1.Text = HRResource.GetResource("复制职责", "009036042933");
            imgBtnClose.Text = HRResource.GetResource("关闭", "009036039599");
        }
        #endregion
    }
}
#endregion
