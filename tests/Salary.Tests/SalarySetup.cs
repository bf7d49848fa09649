using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;

namespace Salary.Tests
{
    /// <summary>
    /// A published salary scheme built as the salary pages' dispatchers build it: a payroll item taken into the salary
    /// (SalaryItem.AddSalaryItem), a point item 职级 with the values 一级/二级 (SalaryPointItem, SalaryPointItemData),
    /// the scheme's salary item with its point item and standard rows 一级 5000, 二级 8000 (SalaryPointstandard), the
    /// property 职员代码 (EntityProp.EmpAtbSave) chosen for the scheme, and two employees.
    /// </summary>
    internal class SalarySetup
    {
        public string Field, ItemName, Code;
        public Guid SchemeID, SLItemID, StandardSItemID, PointItemID, PropertyID;
        public Guid[] Employees = new Guid[2];

        public SalarySetup()
        {
            Code = TestDatabase.Unique("S");
            Field = "F" + Code;
            ItemName = Code + "工资";
            int itemID = Math.Abs(Guid.NewGuid().GetHashCode());
            DbUtils.RunCommand("insert into t_PAItem (FItemID, FItemName, FEmpField) values (?, ?, ?)", DbUtils.MakeInt32InParam("FItemID", itemID),
                DbUtils.MakeNVarCharInParam("FItemName", ItemName, 80), DbUtils.MakeNVarCharInParam("FEmpField", Field, 80));
            new SalaryItem().AddSalaryItem(Guid.NewGuid(), itemID);
            SLItemID = (Guid)DbUtils.RunScalarCommand("select FID from HR_PL_SLItem where FItemID = ?", DbUtils.MakeInt32InParam("FItemID", itemID));

            PointItemID = Guid.NewGuid();
            new SalaryPointItem().SaveSalaryPointItem(Guid.Empty, Code, Code + "职级", "", "", "1", "", "", "FP" + Code, PointItemID);
            foreach (string value in new[] { "一级", "二级" })
            {
                new SalaryPointItemData().SaveSLItemData("FID\tNULL\t\nFSPItemID\t" + PointItemID + "\nFCode\t" + value + "\nFName\t" + value + "\n");
            }

            string ids = "\t";
            SalaryVersion versions = new SalaryVersion();
            versions.SaveSingleRec(ref ids, "FCode\t" + Code + "\nFName\t" + Code + "\nFVerType\t1\n");
            SchemeID = new Guid(ids);
            SalaryPointstandard sps = new SalaryPointstandard();
            sps.FVersionID = SchemeID;
            sps.FSLItemID = SLItemID;
            sps.SaveSalaryItem();
            StandardSItemID = (Guid)sps.GetSItemByVersion().Rows[0]["FID"];
            sps.FStandardSItemID = StandardSItemID;
            sps.FSPItemStr = PointItemID + "|";
            sps.SaveSalaryPoint();
            DataTable rows = new DataTable();
            foreach (string column in new[] { "FID", "FP" + Code.ToLower(), "FAmount" })
            {
                rows.Columns.Add(column);
            }
            rows.Rows.Add("", "一级", "5000");
            rows.Rows.Add("", "二级", "8000");
            sps.UpdataSLStandardData(rows);
            versions.UpdateStatus(SchemeID + "\n" + Code + "\n2\n" + Guid.NewGuid() + "\n");

            PropertyID = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_V_PL_EntityPropPool (FID, FSqlTableName, FFieldName, FSqlFieldName, FDataType) values (?, 'HM_Employees', ?, 'Code', 'varchar')",
                DbUtils.MakeGuidInParam("FID", PropertyID), DbUtils.MakeNVarCharInParam("FFieldName", Code + "代码", 80));
            new EntityProp().EmpAtbSave(PropertyID, 1, 0, "", "varchar", 80, 0);
            SalaryPointstandard.SaveSalaryProperty(Guid.NewGuid(), PropertyID, SchemeID, 1, 1);

            for (int i = 0; i < 2; i++)
            {
                Employees[i] = Guid.NewGuid();
                DbUtils.RunCommand("insert into HM_Employees (EM_ID, Code, Name, Status, FItemID) values (?, ?, ?, 1, ?)", DbUtils.MakeGuidInParam("EM_ID", Employees[i]),
                    DbUtils.MakeNVarCharInParam("Code", Code + i, 80), DbUtils.MakeNVarCharInParam("Name", Code + "员工" + i, 50),
                    DbUtils.MakeInt32InParam("FItemID", Math.Abs(Guid.NewGuid().GetHashCode())));
                DbUtils.RunCommand("insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values (?, ?, 1)",
                    DbUtils.MakeGuidInParam("EmID", Employees[i]), DbUtils.MakeGuidInParam("PositionID", Guid.NewGuid()));
            }
        }

        /// <summary>A new version of the type (1 scheme, 2 grade version), in planning.</summary>
        public Guid NewVersion(int type)
        {
            string ids = "\t", code = TestDatabase.Unique("V");
            new SalaryVersion().SaveSingleRec(ref ids, "FCode\t" + code + "\nFName\t" + code + "\nFVerType\t" + type + "\n");
            return new Guid(ids);
        }

        /// <summary>An employee's amount of the item in the record.</summary>
        public object Amount(Guid recordID)
        {
            return DbUtils.RunScalarCommand("select " + Field + " from HR_PL_SalaryLayout_DefAmount where FID = ?", DbUtils.MakeGuidInParam("FID", recordID));
        }
    }
}
