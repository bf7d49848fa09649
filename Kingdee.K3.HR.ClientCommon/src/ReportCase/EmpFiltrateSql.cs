  /*
   * Builds the SQL text for employee filter reports and employee F7 lookups over HM_EMPLOYEES. It
   * extends CommonSqlBase by overriding its FROM clause, key fields, field ID lists and the
   * select, advanced and other-condition hooks. Lists of F7FieldCondition are turned into
   * predicates joined with AND, and conditions that share a positive GroupIndex are ORed inside
   * one bracket. The organisational scope clause is fetched from a remote employee provider using
   * PermissionMenuID and then cached, so PermissionMenuID should be set before RightSql is first
   * read.
   */
  using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Kingdee.K3.HR.ClientCommon.UserControls;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    public class EmpFiltrateSql : CommonSqlBase
    {
        private Guid _permissionMenuID;
        /// <summary>
        /// Cache for RightSql. It stays null until the first read, and it is refetched while it is
        /// null or empty.
        /// </summary>
        private string _right=null;
        public EmpFiltrateSql(ParseFiltrate parseFiltrate)
            : base(parseFiltrate)
        {

        }
        public EmpFiltrateSql()
        {
        }


        protected override string FromSql 
        {
            get
            {
                StringBuilder fromSql = new StringBuilder();

                // {0} is filled with CRLF so each join starts on its own line. All joins are LEFT,
                // so employees with no work info, position or attendance rows still appear. Only
                // the position link flagged IsPrimary = '1' is joined. HM_EMPLOYEES is joined a
                // second time as Leader through HR_ATS_BaseInfo.FLeaderID.
                fromSql.AppendFormat(
                    "FROM [HM_EMPLOYEES]   {0}" +
                    @"                    LEFT JOIN [HM_EM_WORKINFO] ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID  {0}" +
                    @"                    LEFT JOIN [HM_EM_WORKTYPE] ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_ {0}" +
                    @"                    LEFT JOIN [ORG_POSITION_EMPLOYEE] ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1'  {0}" +
                    @"                    LEFT JOIN [ORG_POSITION] ON ORG_Position_Employee.PositionID = ORG_Position.ID {0}" +
                    @"                    LEFT JOIN [ORG_UNIT] ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'    {0}" +
                    @"                    LEFT JOIN [ORG_JOBCLASS] ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID AND Org_JobClass.IsDeleted = '0'  {0}" +
                    @"                    LEFT JOIN [ORG_JOB] ON ORG_Position.JobID = ORG_Job.ID AND ORG_Job.IsDelete = '0'   {0}" +
                    @"                    LEFT JOIN [ORG_JOBGRADE] ON Org_JobGrade.ID = Org_JobClass.GradeID AND Org_JobGrade.IsDelete = '0'  {0}" +
                    @"                    LEFT JOIN [HM_EM_SEX_CODE] ON HM_EM_Sex_Code.ID = HM_Employees.Sex {0}" +
                    @"                    LEFT JOIN [HR_ATS_BASEINFO] ON HM_Employees.EM_ID = HR_ATS_BaseInfo.FEmpID  {0}" +
                    @"                    LEFT JOIN [HM_EMPLOYEES] [LEADER] ON HR_ATS_BaseInfo.FLeaderID = Leader.EM_ID ", "\r\n");

                return fromSql.ToString();
            }
        }

        protected override string MainTable
        {
            get { return "HM_EMPLOYEES"; }
        }
        protected override string MainField
        {
            get { return "EM_ID,FEmpID"; }
        }
        protected override string ReportName
        {
            get { return "EmployeeFilterScheme"; }
        }

        /// <summary>
        /// Quoted, comma-separated GUIDs ready to drop into an SQL IN list.
        /// </summary>
        protected override string FieldID
        {
            get
            {
                return
             "'E4CF25D5-BE8E-44F5-B171-73E938735E8A',\r\n" +
             "                    'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',\r\n" +
             "\t\t\t\t\t'9AF80184-3E19-4A05-AF69-37802AA6ADF0',\r\n" +
             "                    'CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C',\r\n" +
             "                    '5C5420A1-CBC6-4263-AD63-0E801A3511A9',\r\n" +
             "                    '342520DF-5A0C-48F5-A174-AF4A6611B27A',\r\n" +
             "                    '65E460A1-7D81-4D9A-BC7F-314EBB594C9D',\r\n" +
             "                    '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9',\r\n" +
             "                    'AA2E7C25-D43F-4F22-AB31-59BD66521F01'";
            }
        }
        /// <summary>
        /// Same format as FieldID, and each of these three GUIDs also appears in FieldID.
        /// </summary>
        protected override string VisiableDataID
        {
            get
            {
                return
"'E4CF25D5-BE8E-44F5-B171-73E938735E8A',\r\n" +
"                    'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',\r\n" +
"                    'CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C'";
            }
        }

        protected override void AddProjectDataByIDs()
        {
            base.AddProjectDataByIDs();

            // Adds Leader.Name after the base entries as a free-text nvarchar column, with a
            // localized caption loaded by resource key.
            ProjectData pd = new ProjectData();
            pd.sourceTable = "Leader";
            pd.field = "Name";
            pd.fieldName = ResManager.LoadKDString("班组长","005034055334");
            pd.fieldType = "nvarchar";
            pd.ControlType = SysControlType.textbox.ToString();
            this._selectTable.Add(pd);
        }        

        protected override void SetSqlSelect()
        {
            base.SetSqlSelect();

            // Appends the employee key to whatever column list the base built, so every row
            // carries EM_ID.
            _selectSql = _selectSql + ",[HM_EMPLOYEES].[EM_ID]";
           
        }

        protected override void SetSqlAdvanced()
        {
            base.SetSqlAdvanced();
            // When an advanced tab exists, its SQL replaces any _advancedSql the base call set.
            // Otherwise the base value is kept.
            if (_parseFiltrate.advanceTab != null)
                _advancedSql = EmployeeAdvanceFilter.GetAdvanceSQL(_parseFiltrate.advanceTab.outData);
        }

        protected override void SetSqlOther()
        {
            base.SetSqlOther();
            // Overwrites the base _otherSql. If _ConditionParams is not a List<F7FieldCondition>,
            // the as-cast yields null and the result is an empty string.
            _otherSql = EmpFiltrateSql.MakeConditionSql(this._ConditionParams as List<F7FieldCondition>);
        }

        /// <summary>
        /// 获取员工F7展示数据时的SQL
        /// </summary>
        /// <param name="conditionList">F7的过滤条件</param>
        /// <returns>SQL</returns>
        public string GetF7EmpSql(List<F7FieldCondition> conditionList)
        {
            CheckData();

            SetSqlSelect();

            StringBuilder sql = new StringBuilder();
            sql.Append(_selectSql);
            sql.Append(_joinTable);
            string conSql = MakeConditionSql(conditionList);
            // The always-true predicate lets each condition fragment begin with " AND ".
            sql.Append(" WHERE (1 = 1) ");
            sql.Append(conSql);
            sql.Append(RightSql);
            sql.Append(" ORDER BY HM_EMPLOYEES.CODE ");


            return sql.ToString();
        }

        public static string MakeConditionSql(List<F7FieldCondition> conditionList)
        {
            // A null list adds no filtering. An empty list also yields an empty string.
            if (conditionList == null)
                return string.Empty;

            StringBuilder sbFilter = new StringBuilder();
            Hashtable htGroup = new Hashtable();

            string fieldCondition;
            foreach (F7FieldCondition item in conditionList)
            {
                fieldCondition = MakeFieldConditionSql(item);
                // Conditions that produce no SQL are skipped, so they never leave a dangling AND
                // or OR.
                if (fieldCondition == string.Empty)
                    continue;

               
                // Example: A has GroupIndex 0, and B and C have GroupIndex 1. This gives " AND A"
                // in the loop, then " AND (B OR C)" from the group pass. Zero or negative indexes
                // are ANDed singly.
                if (item.GroupIndex > 0)
                {
                    if (htGroup.ContainsKey(item.GroupIndex))
                    {
                        htGroup[item.GroupIndex] += " OR " + fieldCondition;
                    }
                    else
                    {
                        htGroup.Add(item.GroupIndex, fieldCondition);
                    }
                }
                else
                {
                    sbFilter.Append(" AND ");
                    sbFilter.Append(fieldCondition);
                   
                }
            }

            foreach (int  index in htGroup.Keys)
            {
                    sbFilter.AppendFormat( " AND ({0})", htGroup[index]);
                   
            }

            return sbFilter.ToString();
        }

        private static string MakeFieldConditionSql(F7FieldCondition fieldCondition)
        {
            // FieldOperator, FieldName and TableName are dereferenced without null checks, so they
            // must be non-null. A condition whose operator, name and value are all empty produces
            // nothing.
            if (fieldCondition == null || fieldCondition.FieldValue == null || (fieldCondition.FieldOperator.Length == 0 && fieldCondition.FieldName.Length == 0 && fieldCondition.FieldValue.ToString().Length == 0))
                return string.Empty;

            // With no field name, the value text is used verbatim as a ready-made SQL fragment,
            // without quoting or escaping.
            if (fieldCondition.FieldName.Length == 0)
                return fieldCondition.FieldValue.ToString();

            string value = string.Empty;
            string fieldName = fieldCondition.FieldName;

            if (!fieldCondition.TableName.Equals(string.Empty))
            {
                fieldName = fieldCondition.TableName + "." + fieldName;               
            }

            // Single quotes are doubled so the value stays inside its SQL string literal. For
            // example, O'Neil becomes O''Neil.
            string fieldValue = fieldCondition.FieldValue.ToString().Replace("'", "''");

            // Only LIKE wraps the value in % wildcards, and the match is case-insensitive via
            // ToUpper. Example: table HM_EMPLOYEES, field Name, operator like, value Li gives "
            // HM_EMPLOYEES.Name like  '%Li%' ". Every other operator gets the plain quoted value.
            switch (fieldCondition.FieldOperator.ToUpper())
            {
                case "LIKE":
                    value = " '%" + fieldValue + "%' ";
                    break;
                default:
                    value = " '" + fieldValue + "' ";
                    break;
            }

            return " " + fieldName + " " + fieldCondition.FieldOperator + " " + value;
        }
        /// <summary>
        /// 获取或设置菜单ID
        /// </summary>
        public Guid PermissionMenuID
        {
            get { return _permissionMenuID; }
            set { _permissionMenuID = value; }
        }

        /// <summary>
        /// 行政组织范围SQL
        /// </summary>
        protected override string RightSql
        {
            get
            {
                // The provider call happens at most once per instance while it returns a non-empty
                // string. It uses the menu ID current at that moment, and later changes to
                // PermissionMenuID do not refresh the cached clause.
                if (string.IsNullOrEmpty(_right))
                {
                    IEmployeeProvider proxy = RemotingHelper.CreateProxy<IEmployeeProvider>();
                    _right = proxy.GetUnitCodeSQL(new object[] { _permissionMenuID });
                }

                return _right;
            }

        }
    }
}
