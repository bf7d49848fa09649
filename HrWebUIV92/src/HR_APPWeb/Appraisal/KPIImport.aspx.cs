/*
 * Imports appraisal indicator types and their indicators together from an uploaded Excel sheet. On
 * the first load the page takes the file path from the hdFilePath request value, keeps it in
 * ViewState and lists the workbook's sheets. Clicking the refresh link reads the chosen sheet into
 * a DataTable and runs ImportData through RunInTransaction. ImportData loads the custom-field
 * definitions into dtUserField, checks the sheet's column layout against them, then walks the rows
 * in type-code order: it validates each row, creates missing types and inserts or updates
 * indicators. Row failures are collected into one text and reported with success and failure
 * counts at the end.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.ERP.HRMS.BusinessFacade.Common;
using kingdee.bos.util;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using HRForm;
using Kingdee.HR.Base;

using System.Data.OleDb;
using System.Web.Util;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Web.Utils.UI;

namespace HR_APPWeb.Appraisal
{
    // 评估指标导入使用(类型+指标一起导入)
    public class KPIImport2 : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtSheetName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        //ltscript脚本组件
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.DropDownList ddlSheetName;
        
        /// <summary>
        /// Custom-field definitions, filled at the start of each ImportData call. Each row supplies
        /// Name (the expected column header), sys_field_name_ (the storage key) and DataLength.
        /// CheckUserFieldName and CheckUserFieldLength read it, so they only work after ImportData
        /// has filled it.
        /// </summary>
        private DataTable dtUserField;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(KPIImport2));
            imgBtnOk.Text = HRResource.GetResource("确定", "009036039732");
            imgBtn2.Text = HRResource.GetResource("取消", "009036039579");
            // Cleared on every request because a Literal keeps its text in view state; without
            // this, an alert written by one postback would run again on the next one.
            ltscript.Text = "";
            

            if (!this.IsPostBack)
            {
                //系统审计分析
                int intLogID = SystemManager.K3Log.LogStart(this);

                // The path only arrives on the first, non-postback request. The FilePath property
                // stores it in ViewState so the later import postback can still open the file.
                if (Request["hdFilePath"]!= null && Request["hdFilePath"].ToString() != "")
                {
                    FilePath = Request["hdFilePath"].ToString();
                }

                
                if (this.FilePath != "")
                {
                    //获取excel的工作表名称
                    DataTable dt = ExcelLoader.GetExcelSchema(this.FilePath);
                    if ((dt != null) && (dt.Rows.Count > 0))
                    {
                        string sheetName = "";
                        ddlSheetName.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Column 0 of the schema table holds the sheet name. Trailing '$'
                            // characters are removed in a loop, so 'Sheet1$' is listed as
                            // 'Sheet1', and that stripped text is what GetDataFromExcel later
                            // receives.
                            sheetName = dt.Rows[i][0].ToString();

                            //去掉末尾的$号
                            while (sheetName.EndsWith("$"))
                            {
                                sheetName = sheetName.Substring(0, sheetName.Length - 1);
                            }
                            ListItem li = new ListItem(sheetName,sheetName);
                            ddlSheetName.Items.Add(li);
                        }

                        // With more than one sheet, the second entry is preselected; with exactly
                        // one, the list keeps its default first entry.
                        if (this.ddlSheetName.Items.Count > 1)
                        {
                            this.ddlSheetName.Text = this.ddlSheetName.Items[1].Text;
                        }

                    }

                }
                //系统审计分析
                SystemManager.K3Log.LogEnd(intLogID, 0);
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// Backed by ViewState so the path survives postbacks. It returns an empty string rather
        /// than null when nothing was stored, which the empty-path checks rely on.
        /// </summary>
        private string FilePath
        {
            get
            {
                if (this.ViewState["FilePath"] != null)
                {
                    return this.ViewState["FilePath"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.ViewState["FilePath"] = value;
            }
        }
        #endregion

        #region 事件处理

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
            this.lbRefresh.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region data import
        //导入数据
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            // Runs when lbRefresh is clicked, the only handler wired in InitializeComponent. Both
            // a file path and a sheet name must be present before anything is read.
            string sheetName = "";

          
            sheetName = ddlSheetName.SelectedValue;

            #region Check
            if (this.FilePath == null || this.FilePath == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("上传文件不能空！", "009036042352") + "');";
                return;
            }
            if (sheetName == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009036040885") + "');";
                return;
            }
#endregion

            try
            {
                DataTable dt = null;

                // The whole sheet is loaded before the transaction starts. RunInTransaction then
                // calls ImportData with the table as its single parameter, read there as list[0].
                // Any exception from loading or importing lands in the catch below and is shown as
                // an alert, with the message escaped for the script string.
                dt = ExcelLoader.GetDataFromExcel(this.FilePath, sheetName);
                RunInTransaction rt = new RunInTransaction();
                rt.Run(new RunInTransactionWithParamsDelegate(ImportData), dt);
            }
            catch (Exception ex)
            {
                ltscript.Text = "alert('" + EscapeString(ex.Message) + "');";
            }
           
        }




        #region Helper
        // 判断自定义字段是否一致
        private bool CheckUserFieldName(DataTable dt)
        {
            // Custom-field columns must follow the six fixed columns in dtUserField row order, so
            // custom field i is expected at column 6 + i, compared case-insensitively. The caller
            // checks the column count before this runs.
            for (int i = 0; i < dtUserField.Rows.Count; i++)
            {
                if (dt.Columns[6 + i].ColumnName.ToLower() != dtUserField.Rows[i]["Name"].ToString().ToLower())
                {
                    return false;
                }
            }

            return true;
        }

        private string CheckUserFieldLength(Hashtable ht)
        {
             String strMsg = string.Empty;
             // Returns the message for the first custom field whose value in ht, keyed by
             // sys_field_name_, is longer than its DataLength, or an empty string when all values
             // fit. For example, a limit of 10 and a 12-character value produce a message naming
             // that field and 10.
             for (int i = 0; i < dtUserField.Rows.Count; i++)
             {
                 if (ht[dtUserField.Rows[i]["sys_field_name_"].ToString()].ToString().Length > Convert.ToInt32(dtUserField.Rows[i]["DataLength"].ToString()))
                 {
                     strMsg = String.Format(HRResource.GetResource("自定义字段[{0}]的长度不能大于[{1}]， 该行记录导入失败！", "009036053956"), dtUserField.Rows[i]["Name"].ToString(), dtUserField.Rows[i]["DataLength"].ToString());
                     return strMsg;
                }
             }
             return strMsg;
        }
        #endregion

        #region DataImpport
        //导入数据
        private void ImportData(params object[] list)
        {
            //获取自定义字段
            dtUserField = KPI.GetKPIUserFieldDataTable();

            Hashtable ht;
            DataTable dt = (DataTable)list[0];
            string TypeCodeHead="";

            // The expected first-column header depends on the UI culture and is kept in square
            // brackets because it also serves as the sort expression below. For any culture other
            // than these three it stays empty, so the header check always fails and the file is
            // rejected as not matching the template.
            if (base.CultureName == "zh-chs")
            {
                TypeCodeHead = "[类型编码]";
            }
            else if (base.CultureName == "zh-cht")
            {
                TypeCodeHead = "[類型編碼]";
            }
            else if (base.CultureName == "en")
            {
                TypeCodeHead = "[type code]";
            }

            //隐藏导入按钮
            this.imgBtnOk.Visible = false;
            // The import button is hidden and cancel becomes close before the format check, so
            // even a rejected file leaves the page in its finished state.
            this.imgBtn2.Text = HRResource.GetResource("关闭", "009036039599");

            // The sheet needs exactly six fixed columns plus one per custom field, a first header
            // equal (ignoring case) to the culture's type-code header, and custom headers in
            // order. The count test runs first, so CheckUserFieldName never indexes past the last
            // column.
            if ((dt.Columns.Count != 6 + dtUserField.Rows.Count) || ("[" + dt.Columns[0].ColumnName.ToLower() + "]" != TypeCodeHead) || !CheckUserFieldName(dt))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的Excel文件格式和标准的导入模板不匹配！", "009036042353") + "');";
                return;
            }

            // Rows are sorted by type-code text, so a parent code such as 01 is processed before
            // its child 01.01, which needs the parent to exist already.
            DataRow[] drs = dt.Select("", TypeCodeHead);

            int CountAll = drs.Length;
            if (CountAll > 0)
            {
                string Info = "";
                int iCount = 0;
                int iSuccessCount = 0;
                #region foreach
                // Each row passes through the checks below in order, and only the first failing
                // check appends its message to Info. Any row that does not reach iSuccessCount++
                // counts toward the failure total CountAll - iSuccessCount.
                foreach (DataRow dr in drs)
                {
                    iCount++;

                    string typeCode = dr[0].ToString().Trim();
                    string typeName = dr[1].ToString().Trim();
                    string typeDesc = dr[2].ToString().Trim();
                    string KPICode = dr[3].ToString().Trim();
                    string KPIContent = dr[4].ToString().Trim();
                    string KPIStandard = dr[5].ToString().Trim();
                    // Prefix for every failure message, identifying the row by type code, type
                    // name, indicator code and content.
                    string rowInfo = "[" + typeCode + "/" + typeName + "/" + KPICode + "/" + KPIContent + "]:";
                    ht = new Hashtable();

                    // Maps each custom field's sys_field_name_ to the trimmed cell in the column
                    // headed by its Name; ht goes to the length check and on to kpi.Store.
                    for (int i = 0; i < dtUserField.Rows.Count; i++)
                    {
                        ht.Add(dtUserField.Rows[i]["sys_field_name_"].ToString(), dr[dtUserField.Rows[i]["Name"].ToString()].ToString().Trim());
                    }

                    //检查数据
                    if (typeCode == "")
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标类型编码为空，该行记录导入失败！", "009036042336") + "\r\n";
                    }
                    else if(typeCode.IndexOf('.') == 0)
                    {
                        // Type codes are dot-separated paths such as 01.02. A code starting or
                        // ending with a dot is refused because splitting it, as done below for the
                        // level and parent code, would give an empty segment.
                        Info = Info + rowInfo + HRResource.GetResource("指标类型编码不能已\".\"开头，该行记录导入失败！", "009036042337") + "\r\n";
                    }
                    else if(typeCode.LastIndexOf('.') == typeCode.Length-1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标类型编码不能已\".\"结尾，该行记录导入失败！", "009036042338") + "\r\n";
                    }
                    else if (typeCode.IndexOf('|')!= -1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标类型编码不能包含\"|\"，该行记录导入失败！", "009036042356") + "\r\n";
                    }
                    else if (typeName == "")
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标类型名称为空，该行记录导入失败！", "009036042339") + "\r\n";
                    }
                    else if (typeName.IndexOf('|') != -1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标类型名称不能包含\"|\"，该行记录导入失败！", "009036042359") + "\r\n";
                    }

                    else if ((KPICode == "") && (KPIContent != ""))
                    {
                        // Indicator code and content must be given together. A row with neither
                        // passes these checks and is handled below as a type-only row.
                        Info = Info + rowInfo + HRResource.GetResource("指标编码为空，该行记录导入失败！", "009036042340") + "\r\n";
                    }
                    else if (KPICode.IndexOf('|') != -1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标编码不能包含\"|\"，该行记录导入失败！", "009036042360") + "\r\n";
                    }
                    else if ((KPICode != "") && (KPIContent == ""))
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标名称为空，该行记录导入失败！", "009036042341") + "\r\n";
                    }
                    else if (KPIContent.IndexOf('|') != -1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("指标名称不能包含\"|\"，该行记录导入失败！", "009036042357") + "\r\n";
                    }
                    else if (KPIStandard.IndexOf('|') != -1)
                    {
                        Info = Info + rowInfo + HRResource.GetResource("评价标准不能包含\"|\"，该行记录导入失败！", "009036042358") + "\r\n";
                    }
                    //自定义字段长度检查
                    else if (!string.IsNullOrEmpty(CheckUserFieldLength(ht)))
                    {
                        // The length check is called a second time here to get its message text
                        // for Info.
                        Info = Info + rowInfo + CheckUserFieldLength(ht) + "\r\n";
                    }

                    else
                    {


                        //判断该类型编码是否已经存在，如果存在，则引入相关的指标
                        if (KPICategory.IsExistKPICategory(typeCode))
                        {
                            Guid iTypeID = KPICategory.GetKPICategoryId(typeCode);

                            //该类型编码已经存在，则检查该类型编码下面是否还有下级类，如果下面还有下级类,则该条记录引入失败
                            if (KPICategory.IsExistChildCategory(iTypeID))
                            {
                                Info = Info + rowInfo + HRResource.GetResource("指标类型已经有下级类型，该行记录导入失败！", "009036042342") + "\r\n";

                            }
                            else//如果该类型下面没有下级类,则将导引入的指标导入该类型中
                            {
                                // IsExistKPIToGuid returns Guid.Empty when no indicator has this
                                // code, otherwise that indicator's ID. An existing indicator is
                                // updated into this type, and its own ID is passed so the
                                // duplicate-content check does not match it against itself.
                                Guid kpiID = KPI.IsExistKPIToGuid(KPICode);
                                if (kpiID != Guid.Empty)//该指标已存在，更新指标内容
                                {
                                    //判断该类型中是否已经存在相同的指标内容，如果存在相同的指标内容，则该记录导入失败
                                    if (KPI.IsExistKPIContent(iTypeID, KPIContent, kpiID))
                                    {
                                        Info = Info + rowInfo + HRResource.GetResource("指标类型中已存在相同的指标内容，该行记录导入失败！", "009036042344") + "\r\n";
                                    }
                                    else
                                    {
                                        UpdateKPI(kpiID, iTypeID, KPICode, KPIContent, KPIStandard,ht);
                                        iSuccessCount++;
                                    }
                                }
                                else//指标不存在，插入该指标
                                {
                                    //判断该类型中是否已经存在相同的指标内容，如果存在相同的指标内容，则该记录导入失败
                                    if (KPI.IsExistKPIContent(iTypeID, KPIContent))
                                    {
                                        Info = Info + rowInfo + HRResource.GetResource("指标类型中已存在相同的指标内容，该行记录导入失败！", "009036042344") + "\r\n";
                                    }
                                    else
                                    {
                                        // A row with no indicator code cannot add anything to an
                                        // existing type, so it is reported as a failure here.
                                        if (KPICode != "")
                                        {
                                            //插入指标
                                            InsertKPI(iTypeID, KPICode, KPIContent, KPIStandard, ht);
                                          
                                            iSuccessCount++;
                                            
                                        }
                                        else
                                        {
                                            Info = Info + rowInfo + HRResource.GetResource("指标编码为空，该行记录导入失败！", "009036042340") + "\r\n";
                                        }

                                    }
                                }
                            }
                        }
                        else//如果该类型编码不已经存在，则先将该类型导入，然后将类型对应指标导入该类型中
                        {
                            KPICategory KPICate = new KPICategory();

                            Guid typeID = Guid.Empty;

                            // The type is new. A code without a dot becomes a top-level type at
                            // level 1 with Guid.Empty as parent; a dotted code needs its parent
                            // type to exist already.
                            if (typeCode.IndexOf('.') < 0)
                            {
                                //插入顶级类型
                                typeID = KPICate.Insert(typeName, typeCode, typeDesc, 0, 1, Guid.Empty);

                                //插入指标
                                if (KPICode != "")
                                {
                                    Guid kpiID = KPI.IsExistKPIToGuid(KPICode);
                                    if (kpiID != Guid.Empty)//该指标已存在，更新指标内容
                                    {
                                        //判断该类型中是否已经存在相同的指标内容，如果存在相同的指标内容，则该记录导入失败
                                        if (KPI.IsExistKPIContent(typeID, KPIContent, kpiID))
                                        {
                                            Info = Info + rowInfo + HRResource.GetResource("指标类型中已存在相同的指标内容，该行记录导入失败！", "009036042344") + "\r\n";
                                        }
                                        else
                                        {
                                            UpdateKPI(kpiID, typeID, KPICode, KPIContent, KPIStandard,ht);
                                            iSuccessCount++;
                                        }

                                    }
                                    else
                                    {
                                        InsertKPI(typeID, KPICode, KPIContent, KPIStandard, ht);
                                        iSuccessCount++;
                                    }
                                }
                            }
                            else
                            {
                                //如果类型不是顶级类型，获取父类型编码
                                string parentTypeCode = GetParentCategoryCode(typeCode);

                                //判断父类型编码是否存在该类型下
                                if (!KPICategory.IsExistKPICategory(parentTypeCode))
                                {
                                    Info = Info + rowInfo + HRResource.GetResource("指标类型没有对应的上级指标类型，该行记录导入失败！", "009036042345") + "\r\n";
                                }
                                else
                                {
                                    // The parent may hold child types but no indicators, so a
                                    // parent that already has indicators cannot receive a new
                                    // child type.
                                    Guid parentTypeID = KPICategory.GetKPICategoryId(parentTypeCode);
                                  
                                    //如果父类型存在，该类型下已有指标，则该记录导入失败
                                    if (KPICategory.IsExistKPIMember(parentTypeID))
                                    {
                                        Info = Info + rowInfo + HRResource.GetResource("指标类型对应的上级指标类型中已有指标，该行记录导入失败！", "009036042346") + "\r\n";

                                    }
                                    else
                                    {
                                        //如果父类型存在，该类型下还没有指标，则导入该条指标记录
                                        //插入类型
                                        int iLevel = typeCode.Split('.').Length;

                                        // The level is the number of dot-separated segments, so
                                        // 01.02.03 gives 3. The type is inserted under
                                        // parentTypeID before any indicator is attached to it.
                                        typeID = KPICate.Insert(typeName, typeCode, typeDesc, 0, iLevel, parentTypeID);

                                        //插入指标
                                        if (KPICode != "")
                                        {
                                            // Under a newly created child type, the indicator is
                                            // inserted or updated without the duplicate-content
                                            // check used in the other branches. The row counts as
                                            // a success whether or not it carried an indicator
                                            // code.
                                            Guid kpiID = KPI.IsExistKPIToGuid(KPICode);
                                            if (kpiID != Guid.Empty)//该指标已存在，更新指标内容
                                            {
                                                UpdateKPI(kpiID, typeID, KPICode, KPIContent, KPIStandard, ht);
                                            }
                                            else
                                            {
                                                InsertKPI(typeID, KPICode, KPIContent, KPIStandard, ht);
                                            }
                                        }

                                        iSuccessCount++;

                                    }

                                }


                            }


                        }

                    }

                }
                #endregion


                // When no row reported a failure, an alert shows the success count and the window
                // closes. Otherwise a warning block shows success and failure counts with Info as
                // the detail, and the window stays open.
                if (Info == "")
                {
                    ltscript.Text = "alert('" + String.Format(HRResource.GetResource("导入数据成功，共导入 {0} 条记录。", "009036042361"), iSuccessCount) + "');window.close();";
                }
                else
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", String.Format(HRResource.GetResource("导入数据完成，成功导入 {0} 条数据，有 {1} 条数据未成功导入！", "009036042362"), iSuccessCount, CountAll - iSuccessCount), Info));
                }

            }
            else
            {
                // Reached when the sheet matches the template but has no data rows.
                ltscript.Text = "alert('" + HRResource.GetResource("导入文件没有数据！", "009036042351") + "');";
            }
        }

        //插入指标到数据库中
        private void InsertKPI(Guid categoryID,string KPICode,string KPIContent,string KPIStandard)
        {
            KPI kpi = new KPI();
            kpi.CategoryID = categoryID;
            kpi.Code = KPICode;
            kpi.Content = KPIContent;
            kpi.Standard = KPIStandard;
            kpi.Level = 1;
            //插入指标到数据库中
            kpi.Store();
        }

        //插入指标到数据库及其扩展字段
        private void InsertKPI(Guid categoryID, string KPICode, string KPIContent, string KPIStandard, Hashtable ht)
        {
            // Every indicator imported here is stored at level 1, whatever the level of the type
            // it belongs to.
            KPI kpi = new KPI();
            kpi.CategoryID = categoryID;
            kpi.Code = KPICode;
            kpi.Content = KPIContent;
            kpi.Standard = KPIStandard;
            kpi.Level = 1;
            //插入指标到数据库中
            kpi.Store(ht);
        }


        //更新指标
        private void UpdateKPI(Guid ID, Guid categoryID, string KPICode, string KPIContent, string KPIStandard,Hashtable ht)
        {
            KPI kpi = new KPI();
            // Like InsertKPI, but ID is set to the existing indicator. Type, code, content,
            // standard and custom fields all come from the row, none from the stored indicator.
            kpi.ID = ID;
            kpi.CategoryID = categoryID;
            kpi.Code = KPICode;
            kpi.Content = KPIContent;
            kpi.Standard = KPIStandard;
            kpi.Level = 1;

            //更新指标
            kpi.Store(ht);
        }
        //获取类型的上级类型编码
        private string GetParentCategoryCode(string categoryCode)
        {
            // Takes everything before the last dot, so 01.02.03 gives 01.02. A code with no dot,
            // or whose only dot is at position 0, gives an empty string.
            int index = categoryCode.LastIndexOf('.');
            string parentCode;
            if (index > 0)
            {
                parentCode = categoryCode.Substring(0, index);
            }
            else
            {
                parentCode = "";
            }
            return parentCode; ;
        }
        #endregion

        #endregion
    }
}
