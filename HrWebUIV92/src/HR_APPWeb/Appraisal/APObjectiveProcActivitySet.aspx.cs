/*
 * Lists and edits the process activity settings of one appraisal solution in a KDSpread grid. The
 * solution ID comes from the query string on every request, including postbacks, because
 * SolutionID is a plain field that does not survive between requests. On the first load
 * RefreshKDSpread sets up the columns and fills them from ProcessActivitySet.GetFinalActivitySet.
 * The save button reads the grid's changes from the hdModifyXml hidden field, saves each changed
 * row as a ProcessActivitySet and then reloads the grid.
 */
using System.Web.Security;
using System;
namespace HR_APPWeb.Appraisal
{
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml;
    using Kingdee.ERP.HRMS.BusinessFacade;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.MyHRWork;
    using Kingdee.ERP.HRMS.BusinessFacade.SysMagr;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Entity;
    using Kingdee.ERP.HRMS.Entity.MyWork;
    using Kingdee.ERP.HRMS.Entity.SysMagr;

    public partial class APObjectiveProcActivitySet : Kingdee.HR.Base.KDBasePage
    {

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HR_APPWeb.Appraisal.APObjectiveProcActivitySet));
            // Cleared on every request so that a save message from an earlier postback is not
            // shown again.
            this.ltscript.Text = "";
            this.MyBanner1.text = HRResource.GetResource("考核流程节点列表", "009036040986");
            // If solutionId is missing or empty, SolutionID keeps its default value, and both the
            // grid query and the refresh after saving use that value.
            if (Request["solutionId"] != null && Request["solutionId"] != "")
            {
                SolutionID = new Guid(Request["solutionId"]);
            }
            // The grid is built only on the first load; after a save, lbnSave_Click rebuilds it
            // itself.
            if (!this.IsPostBack)
            {
                RefreshKDSpread();
            }
        }
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);

        }

        //初始化KDSpread
        private void RefreshKDSpread()
        {
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";

            // HeaderText, FieldText, CellTypes and ColsWidth are pipe-separated lists matched by
            // position, with twelve entries each, so adding or moving a column means editing all
            // four together.
            KDSpread1.HeaderText = HRResource.GetResource("FID|FActivityID|FProcessId|FSolutionId|流程名称|流程节点|顺序|FKey|名称|显示|自定义名称|备注", "009036040987");
            // lbnSave_Click reads FID, FActivityID, FProcessId, FSolutionId, FSequence, FKey,
            // FCustomName, FIsShow and FRemark by these names, so they must stay in this list.
            KDSpread1.FieldText = "FID|FActivityID|FProcessId|FSolutionId|FProcessName|FActivityName|FSequence|FKey|DefaltName|FIsShow|FCustomName|FRemark";
            KDSpread1.CellTypes = "FID|FActivityID|FProcessId|FSolutionId|FProcessName|FActivityName|FSequence=Int|FKey|DefaltName|FIsShow=CheckBox|FCustomName|FRemark";
            // The four ID columns and FKey get zero width, but they still travel with each row so
            // the save can rebuild the entity.
            KDSpread1.ColsWidth = "0|0|0|0|15|10|5|0|10|5|15|20";

            //数据源
            DataTable dt = GetDataSource();

            //填充
            KDSpread1.DataSource = dt;
        }

        private DataTable GetDataSource()
        {
            ProcessActivitySet pa = new ProcessActivitySet();
            return pa.GetFinalActivitySet(SolutionID);
        }

        private void lbnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //修改
                if (hdModifyXml.Value.Trim() != "")
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Malformed XML throws here, and the outer catch turns that into the failure
                    // alert.
                    xmlDoc.LoadXml(hdModifyXml.Value);

                    DataTable Modfiedtable = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(xmlDoc);

                    foreach (DataRow theRow in Modfiedtable.Rows)
                    {
                        ProcessActivitySet pa;
                        // A row whose FID is the zero-GUID text becomes a new entity with a
                        // freshly generated ID. Any other FID loads the stored entity before its
                        // fields are overwritten.
                        if (theRow["FID"].ToString() == "00000000-0000-0000-0000-000000000000" || theRow["FID"] == null)
                        {
                            pa = new ProcessActivitySet();
                            pa.ID = System.Guid.NewGuid();
                        }
                        else
                        {
                            pa = new ProcessActivitySet(new Guid(theRow["FID"].ToString()));
                        }

                        // The Guid constructor and int.Parse throw on empty or badly formed cell
                        // text. For example, an empty FSequence or an FIsShow of "true" ends the
                        // loop and shows the failure alert.
                        pa.ActivityID = new Guid(theRow["FActivityID"].ToString());
                        pa.ProcessId = new Guid(theRow["FProcessId"].ToString());
                        pa.SolutionId = new Guid(theRow["FSolutionId"].ToString());
                        pa.Sequence = int.Parse(theRow["FSequence"].ToString());
                        pa.Key = theRow["FKey"].ToString();
                        pa.CustomName = theRow["FCustomName"].ToString();
                        pa.IsShow = int.Parse(theRow["FIsShow"].ToString());
                        pa.Remark = theRow["FRemark"].ToString();

                        // Each row is saved on its own, so if a later row fails, the rows saved
                        // before it stay saved, the failure alert is shown and the grid is not
                        // refreshed.
                        pa.Save();
                    }
                }

                this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009036040603") + "');";
                // Reloads the grid from storage so it shows the saved values, including IDs given
                // to new rows.
                RefreshKDSpread();
            }
            catch
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "');";
            }

        }


        // 属性
        protected System.Guid SolutionID;

    }
}
