/*
 * Lists the courses attached to one training requirement in a KDXGrid, building the grid's XML by
 * hand. On every request, postbacks included, it reads the requirement id, code and view from the
 * query string. When an id is given, each row from RequirementClass.GetClassListByRequirement
 * becomes one ROW of five CELLs. The banner text is set on every request, and the localized column
 * captions on first load only.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Xml;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.QualSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowBF;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls.UserControl;
using Kingdee.ERP.HRMS.WebUI;
using CommonPage=Kingdee.HR.Base.KDBasePage;
using Kingdee.ERP.Web.UI.WebControls;

using User = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User;

using System.Text;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 培训申请课程列表。
    /// </summary>
    
    
    public class RequirementClassList : Kingdee.HR.Base.KDBasePage
    {
        #region 成员定义

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDXGrid xgClass;
        /// <summary>
        /// Code and View copy the 'code' and 'view' query parameters on each load; this class
        /// itself never reads them.
        /// </summary>
        protected string Code;
        protected string View;
        #endregion

        #region 方法

        private void InitialXGrid()
        {
            // Column indexes 0 to 4 follow the cell order written in Page_Load.
            this.xgClass.Headers[0].Columns[0].Caption = HRResource.GetResource("课程编号", "009039044908");
            this.xgClass.Headers[0].Columns[1].Caption = HRResource.GetResource("课程名称", "009039044909");
            this.xgClass.Headers[0].Columns[2].Caption = HRResource.GetResource("课程类型", "009039044910");
            this.xgClass.Headers[0].Columns[3].Caption = HRResource.GetResource("建议时间", "009039044911");
            this.xgClass.Headers[0].Columns[4].Caption = HRResource.GetResource("参与条件", "009039044912");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 加载资源文件
            PrepareResources(typeof(RequirementClassList));
            // 在此处放置用户代码以初始化页面
            MyBanner1.text = HRResource.GetResource("部门培训申请课程", "009039044907");

            string requirementId = Request["id"];
            Code = Request["code"];
            View = Request["view"];
            // Without an 'id' parameter, or when the lookup returns null, DataXml is not assigned
            // here. An empty table yields a ROWGROUP with no ROW elements.
            if (requirementId != null)
            {
                DataTable dt = RequirementClass.GetClassListByRequirement(requirementId);
                if (dt != null)
                {
                    StringBuilder xmlString = new StringBuilder("<DATA><ROWGROUP>");
                    foreach (DataRow rw in dt.Rows)
                    {
                        // Cell order must match the five header columns set in InitialXGrid.
                        // Display text goes through XmlUtils.ConvertXmlTag before it is placed in
                        // the single-quoted attribute. The first cell's value carries ClassID and
                        // the second's carries the row ID; the other values stay empty.
                        xmlString.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(rw["ClassCode"].ToString()) + "' value='" + rw["ClassID"].ToString() + "' tag=''></CELL>");
                        xmlString.Append("<CELL text='" + XmlUtils.ConvertXmlTag(rw["ClassName"].ToString()) + "' value='" + rw["ID"].ToString() + "' tag=''></CELL>");
                        xmlString.Append("<CELL text='" + XmlUtils.ConvertXmlTag(rw["ClassTypeName"].ToString()) + "' value='' tag=''></CELL>");
                        xmlString.Append("<CELL text='" + XmlUtils.ConvertXmlTag(rw["AdvicePlanDate"].ToString()) + "' value='' tag=''></CELL>");
                        xmlString.Append("<CELL text='" + XmlUtils.ConvertXmlTag(rw["Condition"].ToString()) + "' value='' tag=''></CELL></ROW>");
                    }
                    // The closing tags are appended even when the table has no rows, so the XML is
                    // always complete once this branch runs.
                    xmlString.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                    xgClass.DataXml = xmlString.ToString();
                }
            }

            if (!IsPostBack)
            {
                InitialXGrid();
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #endregion
    }
}
