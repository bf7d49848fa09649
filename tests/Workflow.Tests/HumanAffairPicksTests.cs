using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The personnel affairs submitted with the type and reason picked on their pages (the F7 picks' key into the row's hidden
    /// input, the name into its box; the pages' PutData hands both on): the bills keep them.
    /// </summary>
    public class HumanAffairPicksTests
    {
        // 离职 (HumanResignation) for 李四 with 辞职类别 辞职 and 离职原因 个人原因: the dimission bill keeps the type's and the
        // reason's names; 离退休 (HumanRetire) with 离退类别 退休 and 离退原因 身体原因: the retirement bill keeps their IDs.
        [Fact]
        public void The_type_and_reason_picked_are_kept_on_the_bill()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "Clerk");
            Guid emp = Guid.NewGuid(), unit = HumanBillTests.Unit(), post = HumanBillTests.Post(unit);
            HumanBillTests.Affair("859816B9-5CB7-4B6D-9D06-63E61AF0F06D", emp, post);
            Service service = ServiceFactory.Instance.GetService(new Guid("859816B9-5CB7-4B6D-9D06-63E61AF0F06D"));
            IProcessData data = HumanBillTests.Data(service, "姓名", "李四", emp);
            HumanBillTests.Set(data, "职位", "Bill Post", post);
            HumanBillTests.Set(data, "拟离职日期", "2026-04-30", Guid.Empty);
            HumanBillTests.Set(data, "辞职类别", "辞职", new Guid("040522F1-A6DB-488F-B2DA-28B9AA95B795"));
            HumanBillTests.Set(data, "离职原因", "个人原因", new Guid("58020AF6-07D9-4657-9A1B-162E3F97661E"));
            new ServiceOperation(data, service).Submit();
            DataTable bill;
            DbUtils.RunSelectCommand("SELECT DimissionType, Reason FROM Wf_biz_DimissionInfo WHERE EM_ID = ?", out bill, DbUtils.MakeGuidInParam("EM_ID", emp));
            Assert.Equal(new object[] { "辞职", "个人原因" }, bill.Rows[0].ItemArray);

            emp = Guid.NewGuid();
            HumanBillTests.Affair("01BE7EE3-81FA-4542-BB1C-82C2477F428C", emp, HumanBillTests.Post(unit));
            service = ServiceFactory.Instance.GetService(new Guid("01BE7EE3-81FA-4542-BB1C-82C2477F428C"));
            data = HumanBillTests.Data(service, "离退休人员", "李四", emp);
            HumanBillTests.Set(data, "离退日期", "2026-09-30", Guid.Empty);
            HumanBillTests.Set(data, "离退类别", "退休", new Guid("3616D477-7B7D-44AD-BFC3-9BCAB8B388A0"));
            HumanBillTests.Set(data, "离退原因", "身体原因", new Guid("D3CF2F3C-EB0A-47F3-AB28-02B9E8A04B3B"));
            new ServiceOperation(data, service).Submit();
            DbUtils.RunSelectCommand("SELECT typeid, RetireReason FROM Wf_biz_RetireInfo WHERE EM_ID = ?", out bill, DbUtils.MakeGuidInParam("EM_ID", emp));
            Assert.Equal(new object[] { new Guid("3616D477-7B7D-44AD-BFC3-9BCAB8B388A0"), new Guid("D3CF2F3C-EB0A-47F3-AB28-02B9E8A04B3B") },
                bill.Rows[0].ItemArray);
        }
    }
}
