/*
 * Builds a server-side HTML table of the employee fields a user can pick for batch setting. Fields
 * are grouped into a single-row group and a multi-row group. On the first request, Page_Load calls
 * Init_Table, which runs GetDataSource once per fixed category ID and passes each result to
 * CreateTable. GetDataSource selects field metadata with one of two SQL queries: an unrestricted
 * list, or a list filtered by the current employee's field and table rights. For the first
 * category it also appends two hand-built rows. CreateTable turns each data row into a three-cell
 * table row, with attributes that client script reads.
 */
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;

using AdminRole = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 人事信息批量项目设置页面
    /// </summary>
    public class EmployeeBatchProject : KDBasePage
    {
        /// <summary>
        /// Filled only by CreateTable and Init_Table; each data row it holds has a table-checkbox
        /// cell, a required-checkbox cell and a field-label cell.
        /// </summary>
        protected Table tbList;

        /// <summary>
        /// 页面面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, before the table is built.
            this.PrepareResources(typeof(EmployeeBatchProject));

            // The field list is built only on the first request; postbacks do not run Init_Table
            // again.
            if (!IsPostBack)
            {
                // Rows are appended in this order: the single-row group, then the multi-row group,
                // then one trailing empty row.
                Init_Table();
            }
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Table()
        {
            // The result for this category is rendered with type "Single", and it is the only
            // category that gets the two extra rows in GetDataSource.
            DataTable dtSingle = GetDataSource("A0BD2295-E955-488E-AE6B-974918722F77");
            CreateTable("Single", dtSingle);

            // The result for this category is rendered with type "Multi", so its table labels get
            // the extra blue suffix.
            DataTable dtMulti = GetDataSource("3D8926E5-AF3E-4F51-82F8-8665FAA2488D");
            CreateTable("Multi", dtMulti);

            // The trailing row has three empty cells, matching the three cells of every data row
            // built by CreateTable.
            TableRow row = new TableRow();
            row.Cells.Add(new TableCell());
            row.Cells.Add(new TableCell());
            row.Cells.Add(new TableCell());

            this.tbList.Rows.Add(row);
        }

        /// <summary>
        /// 获取表中所有字段
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        private DataTable GetDataSource(string categoryId)
        {
            // The user name is needed only for the admin-type check that chooses between the two
            // queries.
            string userName = WebUtils.GetCurrentUserName();
            string strSqlFieldsStatement;
            DataTable dtReturn;

            User usec = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

            bool IsUseDataRight = false;

            // The data-right parameter counts as on only when its first row's FValue, trimmed and
            // lowercased, equals "1"; a null result, no rows or any other value leaves it off.
            DataTable dataRight = BaseInfo.GetSysParamValue("EmpDataRight");
            if (dataRight != null && dataRight.Rows.Count > 0)
            {
                IsUseDataRight = dataRight.Rows[0]["FValue"].ToString().ToLower().Trim() == "1" ? true : false;
            }

            // The unrestricted query runs when data rights are off or the user is not
            // AccountAdmin; the rights-filtered query runs only when data rights are on and the
            // user is AccountAdmin.
            if (!IsUseDataRight || SysManager.GetAdminType(usec.Account) != AdminRole.AccountAdmin)
            {
                // The culture picks which name columns feed FieldName and TableName: Name_CHT for
                // "zh-cht", Name_EN for "en", Name otherwise. The aliases stay the same, so
                // CreateTable reads identical column names.
                switch (this.Resources.CultureName.ToLower())
                {
                    case "zh-cht":
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name_CHT As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name_CHT As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                    case "en":
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name_EN As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name_EN As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                    default:
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                }

                // Keeps fields whose table is in a fixed category and also in categoryId. Drops
                // text, ntext and image types, locked tables, locked fields except two fixed IDs,
                // one fixed field ID and three fixed tables. The ORDER BY on table sequence, table
                // ID and field sequence keeps each table's fields adjacent, which CreateTable's
                // grouping depends on.
                string strSQL = strSqlFieldsStatement + @" FROM HRMS_Fields A
								Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
								Inner Join HRMS_Tables C ON A.TableID = C.ID
								LEFT OUTER JOIN HRMS_Fields LHF ON A.RefFieldID = LHF.ID
								LEFT OUTER JOIN HRMS_Tables LHT ON LHF.TableID = LHT.ID
								LEFT OUTER JOIN HRMS_Fields LJHF ON A.RefShowFieldID = LJHF.ID
								Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
								And A.DataType not in('text','ntext','image')
								And C.IsLocked <> 1
								And (A.IsLocked <> 1 
								OR A.ID='4AC748D1-D2DB-4F02-A5C1-02536A964F23'
								OR A.ID='D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C')
								AND (A.ID<>'BAB07409-E2C1-441B-A187-4A501C20E9D6') 
								And not ((A.TableID = '0597D86F-4EBF-475D-9E99-B210BBADF0D2') OR (A.TableID = 'ABDBF650-145C-40E6-A683-E62359185E0A')
                                   OR ( A.TableID = '95526CA7-4FDB-4584-9138-BC7715938274')) 
								And  Exists
									(SELECT TableID
									FROM HRMS_TableCategoryMembers
									Where categoryID = '" + categoryId + @"' and TableID = A.TableID) Order by C.FSequence, A.TableID, A.Sequence_";
                DbUtils.RunSelectCommand(strSQL, out dtReturn);

                // The two hand-built rows are added after the query rows, so they always come
                // last. Both have TableSysName HM_EM_Speciality_Employee, so CreateTable groups
                // them under one table checkbox.
                if (categoryId == "A0BD2295-E955-488E-AE6B-974918722F77")
                {
                    DataRow newRow;

                    // Column names set here must match the SELECT aliases, or the row assignment
                    // throws; AllowNull true renders the required checkbox unchecked.
                    newRow = dtReturn.NewRow();
                    newRow["FieldID"] = "C3DBC58C-2556-44B8-95F1-DF73E96981E1";
                    newRow["FieldName"] = HRResource.GetResource("职称", "009019028216");
                    newRow["FieldSysName"] = "Name";
                    newRow["DataType"] = "nchar";
                    newRow["AllowNull"] = true;
                    newRow["TableID"] = "B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC";
                    newRow["TableSysName"] = "HM_EM_Speciality_Employee";
                    newRow["TableName"] = HRResource.GetResource("职称表", "009019031542");
                    newRow["RefTableSysName"] = "";
                    newRow["RefFieldSysName"] = "";
                    newRow["RefDisplayFieldSysName"] = "";
                    newRow["FBusinessTypeID"] = Guid.Empty;
                    dtReturn.Rows.Add(newRow);

                    newRow = dtReturn.NewRow();
                    newRow["FieldID"] = "86A960F9-5C2D-4FE5-B425-F1D0FE54837E";
                    newRow["FieldName"] = HRResource.GetResource("职称授予时间", "009019031362");
                    newRow["FieldSysName"] = "AwardDate";
                    newRow["DataType"] = "datetime";
                    newRow["AllowNull"] = true;
                    newRow["TableID"] = "573E2872-9FE7-44D8-BFCA-394332BE3976";
                    newRow["TableSysName"] = "HM_EM_Speciality_Employee";
                    newRow["TableName"] = HRResource.GetResource("职称表", "009019031542");
                    newRow["RefTableSysName"] = "";
                    newRow["RefFieldSysName"] = "";
                    newRow["RefDisplayFieldSysName"] = "";
                    newRow["FBusinessTypeID"] = Guid.Empty;
                    dtReturn.Rows.Add(newRow);
                }
            }
            else
            {
                // This ID is placed into each rights subquery below, limiting fields and tables to
                // those this employee can reach.
                Guid currentEmployeeID = WebUtils.CurrentEmployee.ID;
                switch (this.Resources.CultureName.ToLower())
                {
                    case "zh-cht":
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name_CHT As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name_CHT As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                    case "en":
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name_EN As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name_EN As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                    default:
                        strSqlFieldsStatement = @"SELECT A.ID As FieldID, A.Name As FieldName, A.sys_field_name_ As FieldSysName, A.DataType, A.AllowNull,
									A.TableID, C.Sys_table_name As TableSysName, C.Name As TableName,LHT.sys_table_name As RefTableSysName,						
									LHF.sys_field_name_ AS RefFieldSysName, LJHF.sys_field_name_ As RefDisplayFieldSysName,A.FBusinessTypeID";
                        break;
                }

                // D takes, per field, the highest right type from the employee's own field rights
                // and from data-right schemes. Schemes count when owned by the employee, by their
                // positions, or by an org unit whose code prefixes the employee's unit code. For
                // example, a direct right of 1 plus a scheme right of 2 gives 2, so the field
                // passes D.RightType = 2. A field with no right at all gets NULL from the left
                // join and is dropped. Tables must likewise carry right type 2, directly or
                // through a non-deleted scheme.
                string strSQL = strSqlFieldsStatement + @" FROM HRMS_Fields A
								Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
								Inner Join HRMS_Tables C ON A.TableID = C.ID  
                                left Join 
								( select Fr.FieldID as FieldID,max(Fr.rightType) as rightType
										from (
											select FieldID,rightType from HRMS_EmployeeRight_Field where  em_id =  '" + currentEmployeeID.ToString() + @"'
												union
												select distinct hdf.FFieldID as FieldID,hdf.FRightType as rightType from HRMS_DataRightScheme_Field hdf 
													join (select hdo.schemaid as SchemaId
													from hm_employees hm
														join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
														join org_position op on op.id = ope.positionid and op.isdelete=0
														join org_unit ou on ou.id = op.unitid and ou.statusid=1 
														join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
													where hdo.schemaid is not null and hm.EM_ID = '" + currentEmployeeID.ToString() + @"'
												union
												select hou.schemaid as SchemaId
													from hm_employees hm
														join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
														join org_position op on op.id = ope.positionid and op.isdelete=0
														join org_unit ou on ou.id = op.unitid and ou.statusid=1 
														join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
													where hou.schemaid is not null and hm.EM_ID = '" + currentEmployeeID.ToString() + @"') hs on hs.SchemaID = hdf.FSchemeID
									) Fr group by Fr.FieldID 
								) D ON A.ID = D.FieldID 
								LEFT OUTER JOIN HRMS_Fields LHF ON A.RefFieldID = LHF.ID
								LEFT OUTER JOIN HRMS_Tables LHT ON LHF.TableID = LHT.ID
								LEFT OUTER JOIN HRMS_Fields LJHF ON A.RefShowFieldID = LJHF.ID                            
								Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
								And A.DataType not in('text','ntext','image')
                                And C.IsLocked <> 1                                
								And (A.IsLocked <> 1 
								OR A.ID='4AC748D1-D2DB-4F02-A5C1-02536A964F23'
								OR A.ID='D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C')
                                And D.RightType = 2 
								And not ((A.TableID = '0597D86F-4EBF-475D-9E99-B210BBADF0D2') OR (A.TableID = 'ABDBF650-145C-40E6-A683-E62359185E0A') OR
                                    ( A.TableID = '95526CA7-4FDB-4584-9138-BC7715938274')) 
                                And A.TableID In
                                    (select tableid from HRMS_EmployeeRight_Table where RightType = 2 AND EM_ID ='" + currentEmployeeID.ToString() + @"'
										union
										select distinct hdt.FTableID as tableid from HRMS_DataRightScheme_Table hdt 
												join (select hdo.schemaid as SchemaId
														from hm_employees hm
															join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
															join org_position op on op.id = ope.positionid and op.isdelete=0
															join org_unit ou on ou.id = op.unitid and ou.statusid=1 
															join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
														where hdo.schemaid is not null and hm.EM_ID = '" + currentEmployeeID.ToString() + @"'
													union
													select hou.schemaid as SchemaId
														from hm_employees hm
															join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
															join org_position op on op.id = ope.positionid and op.isdelete=0
															join org_unit ou on ou.id = op.unitid and ou.statusid=1 
															join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
														where hou.schemaid is not null and hm.EM_ID = '" + currentEmployeeID.ToString() + @"'
										) hs on hs.SchemaID = hdt.FSchemeID
								inner join HRMS_DataRightScheme hd on hdt.FSchemeID = hd.FID And hd.FIsDeleted = 0
								WHERE hdt.FRightType=2) 
							 And A.TableID In
								(SELECT TableID
									FROM HRMS_TableCategoryMembers
									Where categoryID = '" + categoryId + @"') Order by C.FSequence, A.TableID, A.Sequence_";
                // The same base filters as the unrestricted query apply, so both branches return
                // the same column set and ordering.
                DbUtils.RunSelectCommand(strSQL, out dtReturn);

                // The extra rows need update right on the first hand-built row's table, then each
                // one is added only if its own field passes FieldRight.HasUpdateRight; either,
                // both or none may appear.
                if (categoryId == "A0BD2295-E955-488E-AE6B-974918722F77" && TableRight.HasUpdateRight(new Guid("B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC"), currentEmployeeID))
                {
                    DataRow newRow;
                    // A row from NewRow is not part of the table until Rows.Add, so an unused row
                    // here leaves the result unchanged.
                    newRow = dtReturn.NewRow();

                    if (FieldRight.HasUpdateRight(new Guid("C3DBC58C-2556-44B8-95F1-DF73E96981E1"), currentEmployeeID))
                    {
                        newRow["FieldID"] = "C3DBC58C-2556-44B8-95F1-DF73E96981E1";
                        newRow["FieldName"] = HRResource.GetResource("职称", "009019028216");
                        newRow["FieldSysName"] = "Name";
                        newRow["DataType"] = "nchar";
                        newRow["AllowNull"] = true;
                        newRow["TableID"] = "B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC";
                        newRow["TableSysName"] = "HM_EM_Speciality_Employee";
                        newRow["TableName"] = HRResource.GetResource("职称表", "009019031542");
                        newRow["RefTableSysName"] = "";
                        newRow["RefFieldSysName"] = "";
                        newRow["RefDisplayFieldSysName"] = "";
                        newRow["FBusinessTypeID"] = Guid.Empty;
                        dtReturn.Rows.Add(newRow);
                    }

                    if (FieldRight.HasUpdateRight(new Guid("86A960F9-5C2D-4FE5-B425-F1D0FE54837E"), currentEmployeeID))
                    {
                        // A fresh row is needed because the earlier one may already have been
                        // added to the table.
                        newRow = dtReturn.NewRow();
                        newRow["FieldID"] = "86A960F9-5C2D-4FE5-B425-F1D0FE54837E";
                        newRow["FieldName"] = HRResource.GetResource("职称授予时间", "009019031362");
                        newRow["FieldSysName"] = "AwardDate";
                        newRow["DataType"] = "datetime";
                        newRow["AllowNull"] = true;
                        newRow["TableID"] = "573E2872-9FE7-44D8-BFCA-394332BE3976";
                        newRow["TableSysName"] = "HM_EM_Speciality_Employee";
                        newRow["TableName"] = HRResource.GetResource("职称表", "009019031542");
                        newRow["RefTableSysName"] = "";
                        newRow["RefFieldSysName"] = "";
                        newRow["RefDisplayFieldSysName"] = "";
                        newRow["FBusinessTypeID"] = Guid.Empty;
                        dtReturn.Rows.Add(newRow);
                    }
                }
            }

            // Can be empty when no field passes the filters, in which case CreateTable adds no
            // rows for this category.
            return dtReturn;
        }


        /// <summary>
        /// 创建控件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dt"></param>
        private void CreateTable(string type, DataTable dt)
        {
            // tableStr holds the TableSysName of the last row that got a table checkbox. It starts
            // empty on each call, so each category's first row opens a new group.
            string s = string.Empty;
            string tableStr = string.Empty;
            // Read once per call rather than per row, since every row compares against the same
            // setting.
            int codingSetting = EmployeeCoding.GetCodingSetting();
            foreach (DataRow dr in dt.Rows)
            {
                #region create table
                s = dr["TableSysName"].ToString();

                // tableStr is updated only inside this branch, so skipping a table's first field
                // still lets the next field of that table open the group.
                if ((!((dr["FieldID"].ToString().ToUpper() == "E4CF25D5-BE8E-44F5-B171-73E938735E8A") && (codingSetting == 1))))//员工编码按项目顺序生成的时候,员工编码字段选项不显示
                {
                    TableRow row = new TableRow();
                    // The Type attribute ("Single" or "Multi") lets client script tell which group
                    // a row belongs to.
                    row.Attributes.Add("Type", type);

                    TableCell cbxCell = new TableCell();
                    // A checkbox and label are added only when TableSysName changes from the
                    // previous shown row. For example, fields ordered from tables X, X, Y give a
                    // checkbox on the first X row and the Y row only.
                    if (s != tableStr)
                    {
                        tableStr = dr["TableSysName"].ToString();

                        CheckBox cbx = new CheckBox();
                        cbx.Checked = false;
                        // Each table checkbox calls the client function cbxTable_onclick, passing
                        // itself.
                        cbx.Attributes.Add("onclick", "cbxTable_onclick(this);");
                        cbxCell.Controls.Add(cbx);
                        Label lab = new Label();
                        if (type == "Single")
                        {
                            lab.Text = dr["TableName"].ToString();
                        }
                        else
                        {
                            lab.Text = dr["TableName"].ToString() + "<font color=blue>" + HRResource.GetResource("(多行表)", "009019031543") + "</font>";
                        }
                        cbxCell.Controls.Add(lab);
                    }
                    // Set on every first cell, including those without a checkbox, so each field
                    // row can be tied to its table by name.
                    cbxCell.Attributes.Add("TableSysName", dr["TableSysName"].ToString());
                    row.Cells.Add(cbxCell);

                    TableCell cbxAllowNullCell = new TableCell();
                    CheckBox cbxAllowNull = new CheckBox();
                    // The DataRow value's text is "False" only for a false boolean; true, or an
                    // empty string from DBNull, leaves the required checkbox unchecked.
                    if (dr["AllowNull"].ToString() == "False")
                    {
                        cbxAllowNull.Checked = true;
                    }
                    else
                    {
                        cbxAllowNull.Checked = false;
                    }
                    cbxAllowNullCell.Controls.Add(cbxAllowNull);
                    row.Cells.Add(cbxAllowNullCell);

                    TableCell lblCell = new TableCell();
                    lblCell.Text = dr["FieldName"].ToString();
                    // These cell attributes carry the field's system name, nullability, reference
                    // table and fields, and business type to the page's client script.
                    lblCell.Attributes.Add("FieldSysName", dr["FieldSysName"].ToString());
                    // The same "False" test as the checkbox above, so the AllowNull attribute and
                    // the checkbox always agree.
                    if (dr["AllowNull"].ToString() == "False")
                    {
                        lblCell.Attributes.Add("AllowNull", "false");
                    }
                    else
                    {
                        lblCell.Attributes.Add("AllowNull", "true");
                    }

                    // The hand-built rows set these to empty strings, so they render with empty
                    // reference attributes.
                    lblCell.Attributes.Add("refTable", dr["RefTableSysName"].ToString());
                    lblCell.Attributes.Add("refField", dr["RefFieldSysName"].ToString());
                    lblCell.Attributes.Add("showField", dr["RefDisplayFieldSysName"].ToString());
                    lblCell.Attributes.Add("columnWidth", "100px");
                    // The hand-built rows carry Guid.Empty here, which renders as the all-zero
                    // GUID text.
                    lblCell.Attributes.Add("fBusinessTypeID", dr["FBusinessTypeID"].ToString());
                    row.Cells.Add(lblCell);

                    this.tbList.Rows.Add(row);
                }
                #endregion
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so the Load handler is attached before base
            // initialization continues.
            base.OnInit(e);
        }

        /// <summary>
        /// 重载
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
