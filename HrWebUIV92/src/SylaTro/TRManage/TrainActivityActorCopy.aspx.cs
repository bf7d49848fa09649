/*
 * Popup that copies participants into the training activity-course named by the ActivityClassId
 * query string. The grid lists the distinct employees of the courses whose ids client script
 * places in hdClassIds, and lbRefresh rebinds it after that field changes. btnOk runs DoCopy
 * through RunInTransaction. With cbCopyAll checked, it replaces the target's participants with the
 * union of those courses' participants and its own. Otherwise it appends only the employees in
 * hdEmpIds that the target lacks. On success it writes a script that sets pageReturnValue, shows
 * an alert and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using HRPermission = Kingdee.ERP.HRMS.BusinessFacade.OrgStructure.Permission;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructure;

namespace SylaTro.TRManage
{
    /// <summary>
    /// 活动选人通用页面
    /// </summary>
    public class TrainActivityActorCopy:Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtActivityName;
        protected System.Web.UI.WebControls.TextBox txtClassNames;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpIds;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.CheckBox cbCopyAll;
        protected System.Web.UI.WebControls.Literal ltscript;
        
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        //课程分类目录编码
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored in view state yet.
            get
            {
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
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TrainActivityActorCopy));

            this.btnOk.Text = HRResource.GetResource("确定","009039044261");
            this.btnCancel.Text = HRResource.GetResource("取消","009039044262");
            this.cbCopyAll.Text = HRResource.GetResource("全部复制","009039044942");//全部复制

            // The readonly attribute is set on every request, so the class names box can never be
            // typed into.
            txtClassNames.Attributes["readonly"] = "true";
            if (!Page.IsPostBack)
            {
                // Joins the permission codes for this fixed permission id with commas, without a
                // trailing comma. For example, {"A","B"} becomes "A,B", and an empty array gives
                // an empty string. The result is stored once, on first load.
                string[] Rangecodes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("F01F82CF-6ABB-4A9E-8ED2-E53D45D37C30"));
                string codes = string.Empty;
                foreach (string code in Rangecodes)
                {
                    if (codes != string.Empty)
                    {
                        codes += ",";
                    }
                    codes += code;
                }
                RangesCode = codes;
                this.InitialGrid();
                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 初始化Grid
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元","009039044937");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位","009039044940");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职员姓名","009039044941");
        }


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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        }
        /// <summary>
        /// 获取dgItemList绑定数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Rows are keyed by em_id, the employee id column of the participant list.
            dgItemList.DataKeyField = "em_id";

        }
        /// <summary>
        /// 获取参训员工列表
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            // hdClassIds is normalised by ToClassIdList first, so an empty or blank field reaches
            // the query as an empty string.
            return ClassParticipator.GetDistinctEmployeeListByActivityClassID(ToClassIdList(this.hdClassIds.Value));
        }
        /// <summary>
        /// 将以逗号分隔的课程ID解析为GUID并重新组成带引号的ID列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToClassIdList(string ids)
        {
            // Splits on commas, trims spaces and single quotes, skips empty items and re-quotes
            // each id in Guid's canonical form. For example, " x ,'y',," with x and y Guids gives
            // "'x','y'". Any non-Guid item throws a FormatException.
            string result = string.Empty;
            if (ids == null) return result;
            foreach (string id in ids.Split(','))
            {
                string item = id.Trim().Trim('\'').Trim();
                if (item == string.Empty) continue;
                if (result != string.Empty)
                {
                    result += ",";
                }
                result += "'" + new Guid(item).ToString() + "'";
            }
            return result;
        }
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }
        /// <summary>
        /// 事件处理： 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Any exception from DoCopy is shown as a warning. No success script is written then,
            // so the window stays open.
            try
            {
                RunInTransaction runner = new RunInTransaction();
                RunInTransactionDelegate deleGate = new RunInTransactionDelegate(DoCopy);
                runner.Run(deleGate);
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("复制失败！","009039044943"), ex.Message));
            }
        }

        private void DoCopy()
        {
            string strActivityClassId = Request["ActivityClassId"];

            // Without a target activity-course id nothing is copied and no script is written.
            if (strActivityClassId == null || strActivityClassId == "") return;

            if (cbCopyAll.Checked)
            {
                if (this.hdClassIds.Value == "") return;

                //将相关课程的参训学员复制到此项活动课程中，并覆盖（先清除再添加）

                string classIdList = ToClassIdList(hdClassIds.Value);
                Guid activityClassId = new Guid(strActivityClassId);
                // The target's own id is appended so that its current participants are part of the
                // union. That union is read before the delete below removes them. For example,
                // "'a','b'" plus target t gives "'a','b','t'".
                string strclassids = (classIdList == string.Empty ? string.Empty : classIdList + ",") + "'" + activityClassId.ToString() + "'";

                DataTable _dt = ClassParticipator.GetDistinctEmployeeListByActivityClassID(strclassids);
                //清楚以前的参训学员
                ClassParticipator.DeletePartBySourceId(new Guid(strActivityClassId));
                // Each employee from the distinct list is saved once as a fresh participant row
                // for the target, with a new id.
                foreach (DataRow r in _dt.Rows)
                {
                    ClassParticipator _cp = new ClassParticipator();
                    _cp.ID = Guid.NewGuid();
                    _cp.Participator = new Guid(r["em_id"].ToString());
                    _cp.IsRequired = 1;//必选
                    _cp.ParticipatorType = 0;//员工
                    _cp.SourceID = new Guid(strActivityClassId);
                    _cp.SourceType = 3;//培训课程
                    _cp.Save();
                }

            }
            else
            {
                // In append mode the ids are split without trimming, so each part must be a bare
                // Guid string or the Guid constructor throws.
                if (hdEmpIds.Value == "") return;
                
                //将相关员工追加到课程后。
                string[] ValueArr = hdEmpIds.Value.Split(',');
                Guid em_id;
                foreach (string r in ValueArr)
                {
                    em_id = new Guid(r.ToString());
                    //只加入不存在的员工。

                    if (!ClassParticipator.IsExistActivityClassEmployee(new Guid(strActivityClassId), em_id))
                    {
                        ClassParticipator _cp = new ClassParticipator();
                        _cp.ID = Guid.NewGuid();
                        _cp.Participator = em_id;
                        _cp.IsRequired = 1;//必选
                        _cp.ParticipatorType = 0;//员工
                        _cp.SourceID = new Guid(strActivityClassId);
                        _cp.SourceType = 3;//培训课程
                        _cp.Save();
                    }
                }
            }
            //alert后返回值并关闭窗口
            ltscript.Text = "pageReturnValue=true;alert('" + HRResource.GetResource("复制成功！","009039044944") + "');window.close();";
        }

    }
}
