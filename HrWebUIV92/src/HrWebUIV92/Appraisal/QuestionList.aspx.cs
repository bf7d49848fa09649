/*
 * Lists the items of one questionnaire, picked by the QuestionaryID request value, in a grid with
 * localized headings. The first load stores the ID and the URL value in hidden fields, tags the
 * grid with the questionnaire's IsReference value and binds it. The grid pulls its rows from the
 * questionnaire's Items list through its GetDataSource event.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
namespace HrWebUIV92.Appraisal
{
    public class QuestionList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.HtmlControls.HtmlInputHidden QuestionaryID;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// Handlers are attached by subscribing to Init from the constructor instead of overriding
        /// OnInit.
        /// </summary>
        public QuestionList()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 列表字段标题本地化
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价内容", "009036043469");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("评价标准描述", "009036043470");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("权重(%)", "009036043471");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuestionList));
            // Set on every request, postbacks included.
            MyBanner1.text = HRResource.GetResource("问卷题目管理", "009036043468");
            if (!IsPostBack)
            {
                QuestionaryID.Value = Request["QuestionaryID"];
                Path.Value = Request["URL"];
                // The QuestionaryID value must be Guid text, or the Guid constructor throws.
                Questionary bean = Questionary.GetQuestionary(new Guid(QuestionaryID.Value));
                InitialGrid();
                // IsReference is written as text into a Status attribute on the grid.
                this.dgItemList.Attributes.Add("Status", bean.IsReference.ToString());
                this.dgItemList.DataBind();
            }


        }

        /// <summary>
        /// 取得列表数据
        /// </summary>
        /// <returns>列表数据</returns>
        protected System.Collections.ArrayList GetDatasource()
        {
            // The questionnaire is reloaded from the hidden field on each bind, so the grid shows
            // its current items.
            Questionary bean = Questionary.GetQuestionary(new Guid(QuestionaryID.Value));
            return bean.Items;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dgList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgList.DataSource = GetDatasource();
            // Grid rows are keyed by each item's ID.
            dgList.DataKeyField = "ID";
        }
        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
