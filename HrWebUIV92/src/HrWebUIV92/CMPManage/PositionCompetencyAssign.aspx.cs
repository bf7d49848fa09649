/*
 * Assigns the competency indicators listed in a grid, each with a rank and an importance, to many
 * positions at once. hdRadio chooses where the target positions come from. They come either from a
 * job grid, where each job row lists its positions separated by semicolons, or from a position
 * grid with one position per row. lbSure_Click collects those ids into one quoted, comma-separated
 * string. BatchInsertPosition then calls PositionCompetency.BatchInsert once per competency row,
 * collecting failures in _errorMsg instead of stopping. Window_Close finishes the request: it
 * shows any errors, or closes the window, or clears the competency grid for another batch,
 * according to hdSubmitType.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.EnterpriseServices;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Position;
using Kingdee.ERP.HRMS.BusinessFacade.TalentsRepository;
using Kingdee.ERP.HRMS.BusinessFacade;
using operate=Kingdee.ERP.Web.UI.Operator;
using permission=Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.CMPManage
{
    public class PositionCompetencyAssign : Kingdee.HR.Base.KDBasePage
    {
        protected permission.KDErpButton imgBtnSure;
        protected permission.KDErpButton imgBtnCancel;
        protected permission.KDXGrid KDXGridCompetency;
        protected permission.KDXGrid KDXGridJob;
        protected permission.KDXGrid KDXGridPosition;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadio;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSubmitType;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Collects exception messages from failed inserts during one request. A non-empty value
        /// stops Window_Close from closing or clearing anything.
        /// </summary>
        private string _errorMsg = string.Empty;

        /// <summary>
        /// Permission code stored in ViewState. It reads as empty until first load sets it.
        /// </summary>
        protected string RangeCode
        {
            get
            {
                if (this.ViewState["RangeCode"] != null)
                {
                    return this.ViewState["RangeCode"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["RangeCode"] = value;
            }
        }

        /// <summary>
        /// 导入参数
        /// </summary>
        protected string ImportParam
        {
            // Returns the "names$,ids" text built by Init_ImportParam, or an empty string before
            // that runs.
            get
            {
                if (this.ViewState["ImportParam"] == null)
                {
                    return "";
                }
                return this.ViewState["ImportParam"].ToString();
            }
            set
            {
                this.ViewState["ImportParam"] = value;
            }
        }


        #region ui

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionCompetencyAssign));
            // Cleared on every request so that script from the previous postback does not run
            // again.
            ltscript.Text = "";
            if (!this.IsPostBack)
            {
                //职务
                this.KDXGridJob.Headers[0].Columns[0].Caption = HRResource.GetResource("职务名称", "009039048211");
                this.KDXGridJob.Headers[0].Columns[1].Caption = HRResource.GetResource("职务类型", "009039047258");
                this.KDXGridJob.Headers[0].Columns[2].Caption = HRResource.GetResource("对应职位", "009039048212");

                //职位
                this.KDXGridPosition.Headers[0].Columns[0].Caption = HRResource.GetResource("部门", "009039045600");
                this.KDXGridPosition.Headers[0].Columns[1].Caption = HRResource.GetResource("职位名称", "009039046874");
                this.KDXGridPosition.Headers[0].Columns[2].Caption = HRResource.GetResource("当前任职人", "009039048213");

                this.KDXGridCompetency.Headers[0].Columns[0].Caption = HRResource.GetResource("指标类型", "009039047994");
                this.KDXGridCompetency.Headers[0].Columns[1].Caption = HRResource.GetResource("指标编号", "009039048206");
                this.KDXGridCompetency.Headers[0].Columns[2].Caption = HRResource.GetResource("素质指标", "009039047996");
                this.KDXGridCompetency.Headers[0].Columns[3].Caption = HRResource.GetResource("指标级别", "009039048168");
                this.KDXGridCompetency.Headers[0].Columns[4].Caption = HRResource.GetResource("重要性", "009039048207");

                Init_ImportParam();
                // The permission code is looked up for one fixed permission Guid and kept for
                // later requests.
                this.RangeCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("DE8FAF24-33D6-471D-B442-96369DE75E36") });
                // When a position id is passed, hdRadio becomes "1", so lbSure_Click reads the
                // position grid. Otherwise hdRadio keeps its markup value.
                if (Request["positionid"] != null && Request["positionId"] != string.Empty)
                {
                    hdRadio.Value = "1";
                }

            }
        }

        #region 初始化导入参数
        /// <summary>
        /// Joins import names with "|,", appends "$,", then joins the ids the same way. Imports A
        /// and B with ids x and y give "A|,B$,x|,y", and an empty list gives "$,".
        /// </summary>
        private void Init_ImportParam()
        {
            ArrayList myList = PositionCompetencyImport.List();

            string importName = "";
            string importValue = "";

            foreach (PositionCompetencyImport systemImport in myList)
            {
                if (importName != "")
                {
                    importName = importName + "|,";
                }
                importName = importName + systemImport.Name;
                if (importValue != "")
                {
                    importValue = importValue + "|,";
                }
                importValue = importValue + systemImport.ID;
            }
            this.ImportParam = importName + "$," + importValue;
        }
        #endregion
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion

        #region 按钮事件
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // "0" selects the job grid. Any other value uses the position grid.
            if (hdRadio.Value == "0")
            {
                System.Xml.XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(this.KDXGridJob.DataXml);
                XmlNodeList nodes = xmlDocument.GetElementsByTagName("ROW");
                string organStructureIds = string.Empty;
                foreach (XmlElement childElement in nodes)
                {
                    XmlNodeList workItem = childElement.ChildNodes;
                    // Each job row's third cell lists its position ids separated by ";". Each id
                    // becomes a single-quoted item with any embedded quotes doubled, so "a;b"
                    // yields "'a','b'".
                    string all_inherit = ((XmlElement)workItem[2]).GetAttribute("value");
                    if (all_inherit != null && all_inherit != string.Empty)
                    {
                        string[] s = all_inherit.Split(';');
                        for (int i = 0; i < s.Length; i++)
                        {
                            if (organStructureIds != string.Empty)
                            {
                                organStructureIds = organStructureIds + ",";
                            }
                            organStructureIds = organStructureIds + "'" + s[i].Replace("'", "''") + "'";
                        }
                    }
                }
                if (organStructureIds == string.Empty)
                {
                    this.Window_Close();
                }
                this.BatchInsertPosition(organStructureIds);
            }
            else
            {
                System.Xml.XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(this.KDXGridPosition.DataXml);
                XmlNodeList nodes = xmlDocument.GetElementsByTagName("ROW");
                string organStructureIds = string.Empty;
                foreach (XmlElement childElement in nodes)
                {
                    XmlNodeList workItem = childElement.ChildNodes;
                    // In the position grid, the position id is the tag of the row's first cell.
                    string all_inherit = ((XmlElement)workItem[0]).GetAttribute("tag");
                    if (all_inherit != null && all_inherit != string.Empty)
                    {
                        if (organStructureIds != string.Empty)
                        {
                            organStructureIds = organStructureIds + ",";
                        }
                        organStructureIds = organStructureIds + "'" + all_inherit.Replace("'", "''") + "'";
                    }
                }
                if (organStructureIds == string.Empty)
                {
                    this.Window_Close();
                }
                this.BatchInsertPosition(organStructureIds);
            }
            // Window_Close decides the final outcome from _errorMsg and hdSubmitType.
            this.Window_Close();
        }

        private void Window_Close()
        {
            if (_errorMsg != string.Empty)
            {
                // Any collected error is shown as a warning and the window stays open, whatever
                // hdSubmitType says.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "",_errorMsg, _errorMsg));
                return;
            }
            // "close" calls the client close function. "continue" clears the chosen competencies
            // and the grid for another batch. Any other value leaves the page as it is.
            if (hdSubmitType.Value == "close")
            {
                this.ltscript.Text = "f_closeWindow();";
            }
            else if (hdSubmitType.Value == "continue")
            {
                hdCompetencyIds.Value = "";
                this.KDXGridCompetency.DataXml = @"<DATA>
                                                    <ROWGROUP></ROWGROUP>
                                                    <FUNCGROUP></FUNCGROUP>
                                                </DATA>";
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009039045335") + "');";
            }

        }

        /// <summary>
        /// 插入数据库
        /// </summary>
        /// <param name="positionIds"></param>
        private void BatchInsertPosition(string positionIds)
        {
            System.Xml.XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.KDXGridCompetency.DataXml);
            XmlNodeList nodes = xmlDocument.GetElementsByTagName("ROW");
            foreach (XmlElement childElement in nodes)
            {
                // Rank and importance stay Guid.Empty when their cells have no value.
                Guid competencyId = Guid.Empty;
                Guid rankId = Guid.Empty;
                Guid keenessId = Guid.Empty;
                XmlNodeList workItem = childElement.ChildNodes;
                // Cell 0's tag gives the competency id, cell 3's value gives the rank and cell 4's
                // value gives the importance. All other cells are ignored.
                for (int i = 0; i < workItem.Count; i++)
                {
                    if (i == 0)
                    {
                        competencyId = new Guid(((XmlElement)workItem[i]).GetAttribute("tag"));
                    }
                    else if (i == 3)
                    {
                        string rankIdCell = ((XmlElement)workItem[i]).GetAttribute("value");
                        if (rankIdCell != "" && rankIdCell != null)
                        {
                            rankId = new Guid(rankIdCell);
                        }
                    }
                    else if (i == 4)
                    {
                        string keenessIdIdCell = ((XmlElement)workItem[i]).GetAttribute("value");
                        if (keenessIdIdCell != "" && keenessIdIdCell != null)
                        {
                            keenessId = new Guid(keenessIdIdCell);
                        }

                    }
                }

                // A failure for one competency does not stop the others. Messages are appended
                // with no separator between them.
                try
                {
                    PositionCompetency.BatchInsert(positionIds, competencyId, rankId, keenessId);
                }
                catch (Exception ex)
                {
                    _errorMsg += ex.Message;
                }
            }
        }


        #endregion

    }
}
