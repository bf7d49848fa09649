/*
 * Edits the history-mapping configuration in a spread grid at two levels. With no operType it
 * lists relations between history and business types and tables. With operType "Detail" it lists
 * the field mappings of the relation named by RelationID. Both values come from the request and
 * are kept in ViewState, so they survive postbacks that carry no query string. InitData sets the
 * grid layout on every load and picks the binding. Each binding sets pipe-separated headers,
 * widths, fields and cell types, and fills the combo-box columns with XML built from lookup
 * tables.
 */
using System;
using System.Data;
using System.Resources;
using Kingdee.ERP.HRMS.Common;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysSetting
{
    /// <summary>
    /// 历史数据维护
    /// </summary>
    public class HistoryConfig : KDBasePage 
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected string operType = "";

        /// <summary>
        /// Returns an empty string when unset, and InitData treats that as the top level.
        /// </summary>
        public string OperType
        {
            get
            {
                if (this.ViewState["OperType"] != null)
                {
                    return this.ViewState["OperType"].ToString();
                }

                return "";
            }
            set
            {
                this.ViewState["OperType"] = value;
            }
        }

        /// <summary>
        /// Parsed as a Guid in BindRelationDetail, so Detail mode needs a valid id here or the
        /// parse throws.
        /// </summary>
        public string RelationID
        {
            get
            {
                if (this.ViewState["RelationID"] != null)
                {
                    return this.ViewState["RelationID"].ToString();
                }

                return "";
            }
            set
            {
                this.ViewState["RelationID"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            if (Request["operType"] != null && Request["operType"] != "")
            {
                // Only a non-empty request value overwrites ViewState, so a postback without the
                // parameter keeps the earlier mode.
                OperType = Request["operType"].ToString();
            }

            if (Request["RelationID"] != null && Request["RelationID"] != "")
            {
                RelationID = Request["RelationID"].ToString();
            }


            // Runs on every request, postbacks included, so the grid is reloaded from the database
            // each time.
            InitData();

        }

        private void InitData()
        {
            KDSpread1.ExtentX = 0;
            KDSpread1.ExtentY = 35;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "98%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;

            // Any other operType value leaves the grid with layout only and no data.
            switch (OperType)
            {
                case "":
                    BindRelation();
                    break;              
                case "Detail":
                    BindRelationDetail();
                    break;
            }
        }

        //绑定一级数据
        private void BindRelation()
        {
            DataTable dt = null;
            DataTable lstRelaType = null;
            DataTable lstTable = null;

            KDSpread1.HeaderText = "ID|HisType|BusiType|HisTable|BusiTable|HisWhere|BusiWhere|OperType|IsUsed|Remark";
            // A width of 0 hides the FID key column; the widths line up one-to-one with the
            // headers and fields.
            KDSpread1.ColsWidth = "0|20|20|20|20|40|40|10|10|10";
            KDSpread1.FieldText = "FID|FHisTypeID|FBusiTypeID|FHisTableID|FBusiTableID|FHisWhere|FBusiWhere|FOperType|FIsUsed|FRemark";
            KDSpread1.CellTypes = "FID|FHisTypeID=ComboBox|FBusiTypeID=ComboBox|FHisTableID=ComboBox|FBusiTableID=ComboBox|FHisWhere|FBusiWhere|FOperType|FisUsed|FRemark";

            dt = HistoryRelation.GetHistoryRelation();
            KDSpread1.DataSource = dt;

            // The code list loaded here feeds both type combo columns, and the table list feeds
            // both table combo columns.
            lstRelaType = BasePublicCode.GetBasePublicCodeList(new Guid("3897FEBD-ED28-4AC2-B715-3F7F662ABE1A"));
            lstTable = TableDB.GetTableList(); 
            
            string strRelationComboBoxXML = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(lstRelaType, "CodeName", "CodeId");               
            string strTableComboBoxXML = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(lstTable, "Name", "ID");
            // Combo sources are joined as "column=xml" pairs separated by '^'; each column name
            // must match a ComboBox entry in CellTypes.
            KDSpread1.ComboBoxDataSource_Str = "FHisTypeID=" + strRelationComboBoxXML + "^FBusiTypeID=" + strRelationComboBoxXML + "^FHisTableID=" + strTableComboBoxXML + "^FBusiTableID=" + strTableComboBoxXML;
        }

        //绑定二级数据
        private void BindRelationDetail()
        {
            DataTable dt = null;
            
            DataTable lstBusiness = null;        
            DataTable lstHistory = null;

            KDSpread1.HeaderText = "ID|Relation|BusiField|HisField|Remark";
            // FID and FRelationID are hidden with a width of 0 but still kept as fields.
            KDSpread1.ColsWidth = "0|0|20|20|20";
            KDSpread1.FieldText = "FID|FRelationID|FBusiFieldID|FHisFieldID|FRemark";
            KDSpread1.CellTypes = "FID|FRelationID|FBusiFieldID=ComboBox|FHisFieldID=ComboBox|FRemark";

            dt = HistoryRelationDetail.GetRelationDetailByRelationID(new Guid(RelationID));
            KDSpread1.DataSource = dt;

            //得到业务系统表、字段列表
            lstHistory = HistoryRelationDetail.GetFieldsByRelation(new Guid(RelationID), "FHisTableID");
            lstBusiness = HistoryRelationDetail.GetFieldsByRelation(new Guid(RelationID), "FBusiTableID");

            DataTable dtTable = TableDB.GetTableList();
                    
            string strHisComboBoxXML = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(lstHistory, "Name", "ID");
            string strBusComboBoxXML = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(lstBusiness, "Name", "ID");
            // The business fields feed FBusiFieldID and the history fields feed FHisFieldID.
            KDSpread1.ComboBoxDataSource_Str = "FBusiFieldID=" + strBusComboBoxXML + "^FHisFieldID=" + strHisComboBoxXML; 
        }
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
