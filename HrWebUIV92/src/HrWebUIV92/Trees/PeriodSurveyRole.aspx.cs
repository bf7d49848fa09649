/*
 * Builds a tree of 360-degree evaluation relations for the period given in the "periodid" query
 * value. On first load it creates one checkable root node and adds a checkable child node for
 * every relation type except id 4, labelled in the session's language. InitData returns a flat
 * array that alternates sequence and name, and Page_Load reads it in pairs.
 */
#region Head

using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using  Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

#endregion Head
namespace HrWebUIV92.Trees
{
    /// <summary>
    /// 360度评价关系选择
    /// </summary>
    public class PeriodSurveyRole : Kingdee.HR.Base.KDBasePage
    {
        #region WEBControl
        protected global::Kingdee.Web.UI.WebControls.KDTreeView KDTreeView1;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        #endregion

        #region Page_Load
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(PeriodSurveyRole));
            // Button captions are set on every request, postbacks included.
            this.btnOk.Text = HRResource.GetResource("确定", "009036039732");
            this.btnCancel.Text = HRResource.GetResource("取消", "009036039579");
            if (!IsPostBack)
            {
                //在页面初始化时加载考核关系
                Kingdee.Web.UI.WebControls.KDTreeNode rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
                rootNode.ID = "root";
                rootNode.ImageUrl = "../images/tree-task.gif";
                rootNode.Text = HRResource.GetResource("360度评价关系", "009036043209");
                rootNode.CheckBox = true;

                string[] resut = InitData();
                // Example: ["1","Peer","2","Subordinate"] yields two child nodes, whose IDs are
                // the sequences "1" and "2".
                for (int i = 0; i < resut.Length; i += 2)
                {
                    Kingdee.Web.UI.WebControls.KDTreeNode nodeTmp = new Kingdee.Web.UI.WebControls.KDTreeNode();
                    nodeTmp.ImageUrl = "../images/icon-contact-dl.gif";
                    nodeTmp.ID = resut[i];
                    nodeTmp.Text = resut[i + 1];
                    nodeTmp.CheckBox = true;
                    rootNode.Nodes.Add(nodeTmp);
                }
                KDTreeView1.Nodes.Add(rootNode);
            }
        }
        /// <summary>
        /// 根据测评周期得到适用的评价关系
        /// </summary>
        /// <returns></returns>
        private string[] InitData()
        {
            DataTable dt = SurveyType.GetSurveyTypeByPeriodID(new Guid(Request["periodid"]));
            //在树中排除掉直接上级  添加评价关系类型保持一致
            DataRow[] dr = dt.Select("id <> 4", "id asc");
            string[] sequenceAndNames = new string[2 * dr.Length];
            // The session language is lowercased. "zh-cht" and "en" select their own description
            // column, and any other value selects Description.
            string culture = this.Session["CurrentLanguage"].ToString().ToLower();
            for (int i = 0; i < dr.Length; i++)
            {
                sequenceAndNames[2*i] = dr[i]["fsequence"].ToString();
                if (culture == "zh-cht")
                {
                    sequenceAndNames[2 * i + 1] = dr[i]["Description_cht"].ToString();
                }
                else if (culture == "en")
                {
                    sequenceAndNames[2 * i + 1] = dr[i]["Description_en"].ToString();
                }
                else
                {
                    sequenceAndNames[2 * i + 1] = dr[i]["Description"].ToString();
                }
            }
            return sequenceAndNames;
        }
        #endregion Page_Load

        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
