/*
 * Lets a user pick competencies for a position and save them along with the level and importance
 * found in each grid row. Page_Load requires a positionid request value. On first load it
 * localizes the grid headers and stores the importance options in ImportParam. Clicking
 * lbCompetency turns the comma-separated IDs in hdCompetencyIds into grid rows. Clicking lbSure
 * reads the grid XML back, and BatchInsertPosition saves one record per row; Window_Close then
 * writes script that either shows the collected errors or closes the window.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// 添加任职要求素质指标
	/// </summary>
	public class PositionCompetencyAdd : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGridCompetency;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGridJob;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGridPosition;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbCompetency;
        protected System.Web.UI.WebControls.LinkButton lbJob;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadio;
        /// <summary>
        /// Collects exception messages from BatchInsertPosition during one request; a non-empty
        /// value keeps the window open in Window_Close.
        /// </summary>
        private string _errorMsg = string.Empty;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCompetency;
        /// <summary>
        /// Importance options are kept in view state across postbacks; the getter returns an empty
        /// string when the value was never set.
        /// </summary>
        protected string ImportParam
        {
            get { return ViewState["ImportParam"]==null?"":ViewState["ImportParam"].ToString(); }
            set { ViewState["ImportParam"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionCompetencyAdd)); 
            ltscript.Text = "";

            // The position ID is required on every request, postbacks included, because
            // lbSure_Click inserts against it.
            if ( Request["positionid"] == null || Request["positionId"] == string.Empty )
            {
                throw new ArgumentNullException("positionid");
            }

            if ( !this.IsPostBack )
            {
                 KDXGridCompetency.Headers[0].Columns[0].Caption = HRResource.GetResource("指标类型", "009039047994");
                 KDXGridCompetency.Headers[0].Columns[1].Caption = HRResource.GetResource("指标编号", "009039048206");
                 KDXGridCompetency.Headers[0].Columns[2].Caption = HRResource.GetResource("素质指标", "009039047996");
                 KDXGridCompetency.Headers[0].Columns[3].Caption = HRResource.GetResource("指标级别", "009039048168");
                 KDXGridCompetency.Headers[0].Columns[4].Caption = HRResource.GetResource("重要性", "009039048207");
                                
                Init_ImportParam();
            }
        }

        /// <summary>
        /// Encodes the importance options as names joined by "|,", then "$,", then the IDs joined
        /// the same way. Options A and B with IDs g1 and g2 give "A|,B$,g1|,g2", and no options
        /// give "$,".
        /// </summary>
        private void Init_ImportParam()
        {
            ArrayList aryList = PositionCompetencyImport.List();
            string temp=""; 
            string temp1 = "";                    
            foreach(PositionCompetencyImport item in aryList)
            {
                if(temp!="") temp+="|,";
                temp+=item.Name;
                
                if(temp1!="") temp1+="|,";
                temp1+=item.ID;
                                       
            }                       
            this.ImportParam=temp+"$,"+temp1;
        }

		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
            this.lbSure.Click += new EventHandler(lbSure_Click);
            this.lbCompetency.Click += new EventHandler(lbCompetency_Click);
			this.Load += new EventHandler(this.Page_Load);

             this.imgBtnSure.Text =  HRResource.GetResource("确定", "009039044261");
             this.imgBtnCancel.Text =  HRResource.GetResource("取消", "009039044262");
             this.imgBtnCompetency.Text = HRResource.GetResource("选择素质指标", "009039048076");
		}

        /// <summary>
        /// Replaces the grid's whole XML with rows for the IDs in hdCompetencyIds, so earlier rows
        /// are dropped and the level and importance cells start blank.
        /// </summary>
        private void lbCompetency_Click(object sender, EventArgs e)
        {
            if ( hdCompetencyIds.Value.Trim() == string.Empty || hdCompetencyIds.Value == null )
                return;
            string strValue = @"<DATA>
									<ROWGROUP>
										@@rows
   									</ROWGROUP>
									<FUNCGROUP>		
									</FUNCGROUP>
								</DATA>
										";
            // Each comma-separated entry must be a GUID, because new Guid throws on anything else.
            string[] Ids = hdCompetencyIds.Value.Split(',');
            StringBuilder sb = new StringBuilder();
            for ( int i = 0; i < Ids.Length; i++ )
            {
                Guid Id = new Guid(Ids[i]);
                Competency itemSelected = new Competency(Id);
                CompetencyCategory competencyCategory = new CompetencyCategory(itemSelected.CategoryID);
                // Each row has five cells: the category full name carrying the competency ID in
                // its tag, the code, the content, then empty level and importance cells whose
                // value attributes BatchInsertPosition reads. Text goes through
                // XmlUtils.ConvertXmlTag because it sits inside single-quoted attributes.
                sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(competencyCategory.FullName) + "' value='' tag='" + itemSelected.ID + "'></CELL><CELL text='" + XmlUtils.ConvertXmlTag(itemSelected.Code) + "' value='' tag=''></CELL><CELL text='" + XmlUtils.ConvertXmlTag(itemSelected.Content) + "' value='' tag=''></CELL><CELL text='' value='' tag=''></CELL><CELL text='' value='' tag=''></CELL></ROW>");
            }
            strValue=strValue.Replace("@@rows",sb.ToString());
            KDXGridCompetency.DataXml = strValue;
        }

        private void lbSure_Click(object sender, EventArgs e)
        {
            // The position ID is wrapped in single quotes, with inner quotes doubled, and passed
            // as the position list.
            this.BatchInsertPosition("'" + Request["positionid"].Replace("'", "''") + "'");
            Window_Close();
        }

        /// <summary>
        /// On errors the emitted script calls showErrorMsg with the JavaScript-encoded message and
        /// leaves the window open; otherwise it sets pageReturnValue to true and closes the window.
        /// </summary>
        private void Window_Close()
        {
            if ( _errorMsg != string.Empty )
            {
                ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(_errorMsg) + "');";
                return;
            }
            ltscript.Text = "pageReturnValue=true;window.close();";
        }

        private void BatchInsertPosition(string positionIds)
        {
            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the parser from fetching external resources named in the XML.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(KDXGridCompetency.DataXml);
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("ROW");
            foreach ( XmlElement xel in nodeList )
            {
                //素质指标
                Guid CompetencyID = Guid.Empty;
                //素质指标级别
                Guid CompetencyLevelID = Guid.Empty;
                //指标重要性
                Guid CompetencyImportID =Guid.Empty;
                XmlNodeList subNodes = xel.ChildNodes;
                for ( int i = 0; i < subNodes.Count; i++ )
                {
                    // Cells are read by position: the tag of cell 0 is the competency ID, and the
                    // values of cells 3 and 4 are the level and importance IDs; an empty value
                    // leaves Guid.Empty.
                    if ( i == 0 )
                        CompetencyID = new Guid(((XmlElement)subNodes[i]).GetAttribute("tag"));
                    else if ( i == 3 )
                    {
                        string value = ((XmlElement)subNodes[i]).GetAttribute("value");
                        if ( value != "" && value != null )
                        {
                            CompetencyLevelID = new Guid(value);
                        }
                    }
                    else if ( i == 4 )
                    {
                        string value = ((XmlElement)subNodes[i]).GetAttribute("value");
                        if ( value != "" && value != null )
                        {
                            CompetencyImportID = new Guid(value);
                        }
                    }

                }
                // Failures are collected per row instead of being thrown, so later rows are still
                // attempted; the messages are appended with no separator.
                try
                {
                    PositionCompetency.BatchInsert(positionIds, CompetencyID, CompetencyLevelID, CompetencyImportID);
                }
                catch ( Exception ex )
                {
                    _errorMsg += ex.Message;
                }
            }
        }
		#endregion
	}
}
