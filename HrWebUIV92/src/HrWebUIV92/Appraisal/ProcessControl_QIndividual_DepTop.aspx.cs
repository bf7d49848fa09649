/*
 * Lists the evaluators of one survey-employee record, named by the ItemID request value, with
 * their submission status, and cancels the rights of those the user selects. On the first load the
 * status, ExamType and ItemID values are copied from the request into hidden fields or view state.
 * The same load builds the encoded name-and-position banner and binds the grid, and postbacks work
 * only from those stored values. The grid asks for its rows through its GetDataSource event, so
 * binding again after a cancel reloads them. The cancel is blocked once the period's closing date
 * is past.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
namespace HrWebUIV92.Appraisal
{
    public class ProcessControl_QIndividual_DepTop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbCancelRight;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStutas;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedIds;
        protected string personMessage;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancelRightBtn;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;

        /// <summary>
        /// Stored as the text "true" or "false" so it survives postbacks. It stays "false" unless
        /// the first load finds the period completed.
        /// </summary>
        protected string PeriodIsCompleted
        {
            get
            {
                if (this.ViewState["PeriodIsCompleted"] != null)
                    return this.ViewState["PeriodIsCompleted"].ToString();
                return "false";
            }
            set
            {
                this.ViewState["PeriodIsCompleted"] = value;
            }
        }

        /// <summary>
        /// The getter casts the view-state entry back to int, which relies on the setter having
        /// stored a boxed int. It reads 0 when nothing is stored.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (this.ViewState["ExamType"] != null)
                    return (int)this.ViewState["ExamType"];
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            } 
        } 

        /// <summary>
        /// 列表字段标题本地化
        /// </summary>
        private void InitialGrid()
        {
            // Compares the raw query text, so only "1" gives the organisational-unit headings and
            // every other value gives the evaluator ones. Column 0 is not changed.
            if (Request.QueryString["ExamType"].ToString() == "1")
            {
                this.dgItemList.Columns[1].HeaderText =  HRResource.GetResource("评价组织单元", "009036041380");
                this.dgItemList.Columns[2].HeaderText =  HRResource.GetResource("组织单元负责人", "009036040835");
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009036041347");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036042037");
            }
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009036043277");
            
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_QIndividual_DepTop));

            if (!IsPostBack)
            {
                // Hidden fields post back with the form, keeping status and ItemID for later
                // requests.
                hdStutas.Value = Request["status"];
                ExamType = 0;
                // An empty ExamType query value keeps 0. A non-empty value must parse as an
                // integer, e.g. "1" gives 1, or Convert.ToInt32 throws.
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                itemid.Value = Request["ItemID"];
                // Loaded here with ExamType only for the period status and for the banner's name
                // and position.
                SurveyEmployee bean = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), ExamType);
                //the period is complete?
                if (bean.Period.Status == PeriodStatus.Completed)
                    PeriodIsCompleted = "true";
                // HTML-encoding keeps characters such as < or ' in the name or position from
                // breaking the markup or the title attribute.
                ViewState["pMsg"] = "<font color=blue><b>" + HttpUtility.HtmlEncode(bean.EmployeeName) + "</b></font>(<span title='" + HttpUtility.HtmlEncode(bean.EmployeePosition) + "'>" + HttpUtility.HtmlEncode(bean.EmployeePosition) + "</span>)";
                InitialGrid();
                this.dgItemList.DataBind();
            }
            // Page fields are rebuilt on every request, so the banner text is restored from view
            // state each time.
            personMessage = ViewState["pMsg"].ToString();
        }


        /// <summary>
        /// 取得列表数据
        /// </summary>
        /// <returns>列表数据</returns>
        protected System.Data.DataTable dgItemList_DataSource()
        {
            // Called on each grid bind. The record is reloaded from the hidden ItemID, and 7 with
            // the stored ExamType selects the rows returned.
            SurveyEmployee bean = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            return bean.GetDetailStatusForChecker(7, ExamType);
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dgList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgList.DataSource = dgItemList_DataSource();
            // The ID column of the table is the row key.
            dgList.DataKeyField = "ID";
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached in InitializeComponent before base.OnInit, so they are in
            // place before Load or any postback event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbCancelRight.Click += new System.EventHandler(this.lbCancelRight_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.CancelRightBtn.Text = HRResource.GetResource("取消资格", "009036043293");
            this.CancleBtn.Text = HRResource.GetResource("关闭", "009036040859");
        }
        #endregion

        private void lbCancelRight_Click(object sender, System.EventArgs e)
        {
            // 判断该人员考核期是否已到截止日期
            Guid itemGuid = new Guid(itemid.Value);
            // Reads operate_to from the period of this record. The ID is a formatted Guid, so the
            // query only ever gets Guid text.
            string sql = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID='" + itemGuid.ToString() + "'";
            System.DateTime opendate = DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand(sql), System.DateTime.Now);
            // Only dates are compared, so the closing day itself still allows the action. For
            // example, a closing date of yesterday is blocked and one of today passes.
            if (opendate.Date < System.DateTime.Today)
			{
				// The script placed in ltscript shows the message and closes the window without
				// cancelling anything.
				ltscript.Text = "alert('" + HRResource.GetResource("考核截至时间已到，不能进行此项操作！", "009036043292") + "');window.close();";
				return;
			}

            // An empty selection does nothing. Otherwise the comma-separated IDs become an array,
            // e.g. "a,b" gives two entries.
            if (selectedIds.Value != "")
            {
                string[] vctId = selectedIds.Value.Split(',');
                SurveyEmployee bean = SurveyEmployee.GetSurveyEmployee(itemGuid);
                bean.CancelRight(7, vctId);
                // Binding again reloads the table, so the rows reflect the cancellation.
                this.dgItemList.DataBind();
            }
        }//end lbCancelRight_Click
    }
}
