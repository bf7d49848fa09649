/*
 * Edits who must attend a training class: employees in xgEmployee and positions in xgPosition.
 * Page_Load reads the query values on every request, because Save needs them on postback. On the
 * first request it fills both grids from one source, checked in order: reqclassid, then appid,
 * then planid. The grids carry their rows as hand-built XML strings. imgBtnOk_Click runs Save
 * through RunInTransaction, which deletes the source's existing participants and creates one
 * ClassParticipator per grid row. Then the window closes, or the error shows in lblStatus.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Text;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    public class TrainRequirementPart : KDBasePage
    {
        protected KDErpButton imgBtn2;
        protected Literal ltScript;
        protected KDXGrid xgEmployee;
        protected KDXGrid xgPosition;
        protected Label lblStatus;
        protected KDErpButton imgBtnOk;
        protected HtmlInputHidden hdObjSaved;

        /// <summary>
        /// When several are present, Id wins over AppId, which wins over PlanId, in both Page_Load
        /// and Save.
        /// </summary>
        protected string Id;
        protected string AppId;
        protected string PlanId;
        protected string View;
        protected string Code;

        /// <summary>
        /// Becomes "1" only when the grids are filled from the plan class because the plan's own
        /// participants were never saved.
        /// </summary>
        protected string ShowTip = "0";

        #region 私有方法
        /// <summary>
        /// 初始化XGrid选择参加人员表
        /// </summary>
        private void InitialXGrid()
        {
            //初始化XGRID
            xgEmployee.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元", "009039044391"); 
            xgEmployee.Headers[0].Columns[1].Caption = HRResource.GetResource("职位", "009039045290"); 
            xgEmployee.Headers[0].Columns[2].Caption = HRResource.GetResource("职员", "009039044393"); 
            // The required flag is column 3 in xgEmployee but column 2 in xgPosition, because the
            // position grid has no employee column.
            xgEmployee.Headers[0].Columns[3].Caption = HRResource.GetResource("是否必修", "009039046093"); 
            xgEmployee.Headers[0].Columns[3].Param = HRResource.GetResource("是", "009039045554") + "|," + HRResource.GetResource("否", "009039045530");
            //----

            //初始化XGRID
            xgPosition.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元", "009039044391"); 
            xgPosition.Headers[0].Columns[1].Caption = HRResource.GetResource("职位", "009039045290"); 
            xgPosition.Headers[0].Columns[2].Caption = HRResource.GetResource("是否必修", "009039046093"); 
            xgPosition.Headers[0].Columns[2].Param = HRResource.GetResource("是", "009039045554") + "|," + HRResource.GetResource("否", "009039045530");
            //----
        }
        #endregion   

        #region 页面事件
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainRequirementPart));
            Id = Request["reqclassid"];
            AppId = Request["appid"];
            PlanId = Request["planid"];
            Code = Request["code"];
            View = Request["view"];
            if (!IsPostBack)
            {
                //初始化XGRID
                this.InitialXGrid();
                // Each branch returns, so only one source fills the grids.
                if (Id != null)
                {
                    this.FillXGridByClass(Id, Convert.ToInt32(ClassSourceType.Requirement));
                    return;
                }
                if (AppId != null)
                {
                    this.FillXGridByApp();
                    return;
                }
                string planClassId = Request["planclassid"];
                // When IsObjSaved is 0, nothing is stored for the plan yet, so rows come from the
                // plan class given by planclassid; otherwise from the plan itself. hdObjSaved
                // keeps the flag for Save on postback.
                if (PlanId != null)
                {
                    TrainPlanClass tPClass = new TrainPlanClass(new Guid(PlanId));
                    hdObjSaved.Value = tPClass.IsObjSaved.ToString();
                    if (tPClass.IsObjSaved == 0)
                    {
                        this.FillXGridByClass(planClassId, Convert.ToInt32(ClassSourceType.PlanClass));
                        ShowTip = "1";
                    }
                    else
                        this.FillXGridByClass(PlanId, Convert.ToInt32(ClassSourceType.PlanActivity));
                }
            }
        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 根据源类型显示方式
        /// </summary>
        /// <param name="id">源ID</param>
        /// <param name="soucrType">源类型 1:确定培训课程 2:年度培训计划(培训活动)  0:年度培训计划</param>
        private void FillXGridByClass(string id, int soucrType)
        {
            //显示人员
            DataTable empDT = ClassParticipator.GetEmployeeListByClass(id, soucrType);
            // Each row has four cells: unit, position, employee (value EmployeeID) and required
            // flag (value IsRequired). Names go through XmlUtils.ConvertXmlTag before they are
            // placed in the single-quoted text attribute, while IDs and flags are written as they
            // are. Save reads cell 2 and cell 3.
            if (empDT != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in empDT.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["EmployeeName"].ToString()) + "' value='" + dr["EmployeeID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                // A null table leaves the grid's DataXml as it was rather than emptying it.
                xgEmployee.DataXml = sb.ToString();
            }
            //显示职位
            DataTable posDT = ClassParticipator.GetPositionListByClass(id, soucrType);
            if (posDT != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in posDT.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    // Position rows have three cells, so Save reads PositionID from cell 1 and
                    // IsRequired from cell 2.
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='" + dr["PositionID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                xgPosition.DataXml = sb.ToString();
            }
        }

        /// <summary>
        /// 根据需求信息显示方式
        /// </summary>
        private void FillXGridByApp()
        {
            // Same XML layout as FillXGridByClass, but rows come from the requirement given by
            // AppId.
            DataTable dt = ClassParticipator.GetEmployeeListByRequirement(this.AppId);
            if (dt != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["EmployeeName"].ToString()) + "' value='" + dr["EmployeeID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                xgEmployee.DataXml = sb.ToString();
            }

            //显示职位
            DataTable posDT = ClassParticipator.GetPositionListByRequirement(this.AppId);
            if (posDT != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in posDT.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='" + dr["PositionID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                xgPosition.DataXml = sb.ToString();
            }
        }

        #endregion

        #region Web Form 设计器生成的代码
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
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262"); 
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009039044261"); 
        }
        #endregion

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            // The window closes only if the whole Save succeeded; on any exception the message is
            // shown in red and the dialog stays open.
            try
            {
                RunInTransaction t = new RunInTransaction();
                RunInTransactionDelegate rd = new RunInTransactionDelegate(Save);
                t.Run(rd);
                ltScript.Text = "window.close();";
            }
            catch (Exception ex)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void Save()
        {
            Guid souID;
            // Requirement is used for both the reqclassid and appid branches; only the plan branch
            // changes it to PlanActivity.
            int sourceType = Convert.ToInt32(ClassSourceType.Requirement);
            if (Id != null)
            {
                // Existing participants are deleted first, so the grids must hold the complete
                // list; saving again without changes rewrites every row with new IDs.
                ClassParticipator.DeletePartByClass(Id
                    , Convert.ToInt32(ClassSourceType.Requirement));
                souID = new Guid(Id);
            }
            else if (AppId != null)
            {
                ClassParticipator.DeletePartByRequirement(AppId);
                souID = new Guid(AppId);
            }
            else
            {
                ClassParticipator.DeletePartByClass(PlanId
                    , Convert.ToInt32(ClassSourceType.PlanActivity));
                souID = new Guid(PlanId);
                sourceType = Convert.ToInt32(ClassSourceType.PlanActivity);
                // After the first save of a plan the flag is updated, so later visits load the
                // plan's own participants instead of the plan class rows.
                if (hdObjSaved.Value == "0")
                {
                    TrainPlanClass.UpdateObjSaved(souID);
                }
            }

            XmlDocument xd = new XmlDocument();
            // Reads whatever DataXml the grid holds on this postback; Page_Load does not rebuild
            // it on postbacks.
            xd.LoadXml(xgEmployee.DataXml);
            XmlNodeList nl = xd.SelectNodes("DATA/ROWGROUP/ROW");
            if (nl != null)
            {
                // One instance is reused, and a fresh ID is set before each Save. Two employee
                // rows therefore save with the same SourceID and SourceType but different IDs.
                ClassParticipator obj = new ClassParticipator();
                for (int i = 0; i < nl.Count; i++)
                {
                    XmlNodeList nlChild = nl[i].ChildNodes;
                    obj.ID = System.Guid.NewGuid();
                    // The value attribute of cell 2 must be a Guid and that of cell 3 an integer;
                    // otherwise the exception propagates out of Save to imgBtnOk_Click.
                    obj.Participator = new Guid(nlChild[2].Attributes["value"].Value);
                    obj.IsRequired = Int32.Parse(nlChild[3].Attributes["value"].Value);
                    obj.ParticipatorType = Convert.ToInt32(PartType.Employee);
                    obj.SourceID = souID;
                    obj.SourceType = sourceType;
                    obj.Save();
                }
            }

            // The same XmlDocument is reloaded, replacing the employee XML with the position XML.
            xd.LoadXml(xgPosition.DataXml);
            nl = xd.SelectNodes("DATA/ROWGROUP/ROW");
            if (nl != null)
            {
                ClassParticipator obj = new ClassParticipator();
                for (int i = 0; i < nl.Count; i++)
                {
                    XmlNodeList nlChild = nl[i].ChildNodes;
                    obj.ID = System.Guid.NewGuid();
                    obj.Participator = new Guid(nlChild[1].Attributes["value"].Value);
                    obj.IsRequired = Int32.Parse(nlChild[2].Attributes["value"].Value);
                    obj.ParticipatorType = Convert.ToInt32(PartType.Position);
                    obj.SourceID = souID;
                    obj.SourceType = sourceType;
                    obj.Save();
                }
            }
        }
    }
}
