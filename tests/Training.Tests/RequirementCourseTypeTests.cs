using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class RequirementCourseTypeTests
    {
        public RequirementCourseTypeTests()
        {
            TestDatabase.Connect();
        }

        // 培训需求 (TrainRequirementEdit) 确定 with a 建议课程: refused with the page's message while no 课程类型 is chosen, then
        // stored with the 课程类别 that the category picker (ClassTypeTree) put into hdClassTypeId.
        [Fact]
        public void A_requirement_with_an_advised_course_is_stored_with_the_chosen_course_type()
        {
            TrainClassType type = new TrainClassType();
            type.ID = Guid.NewGuid();
            type.ParentID = new Guid("3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7");
            type.Code = TestDatabase.Unique("K");
            type.Name = "Management";
            type.CreateDate = DateTime.Now;
            type.Save();

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("TrainRequirementEdit.aspx", "http://127.0.0.1/TRManage/TrainRequirementEdit.aspx", ""),
                new HttpResponse(TextWriter.Null));
            try
            {
                object page = new HrWebUIV92.TRManage.TrainRequirementEdit();
                foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    if (typeof(Control).IsAssignableFrom(field.FieldType))
                        field.SetValue(page, Activator.CreateInstance(field.FieldType));
                // the request as the page has it while it runs (the save reads Request["noticeid"])
                typeof(Page).GetField("_request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, HttpContext.Current.Request);
                Func<string, object> control = name => page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                foreach (string grid in new[] { "xgClass", "xgEmployee", "xgPosition" })
                    ((Kingdee.ERP.Web.UI.WebControls.KDXGrid)control(grid)).DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                string no = TestDatabase.Unique("R");
                ((TextBox)control("txtNo")).Text = no;
                ((TextBox)control("txtName")).Text = "Leaders";
                ((TextBox)control("txtClassName")).Text = "Coaching";
                ((HtmlInputHidden)control("hdApplyDate")).Value = "2026-05-04";
                ((HtmlInputHidden)control("hdUnitId")).Value = Guid.NewGuid().ToString();
                MethodInfo ok = page.GetType().GetMethod("imgBtnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance);

                ok.Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Equal("您输入了建议课程，请再选择课程类型，保存失败！", ((Label)control("lblStatus")).Text);
                Assert.False(TrainRequirement.Exist("TrainNo", no));

                ((HtmlInputHidden)control("hdClassTypeId")).Value = type.ID.ToString();
                ok.Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Equal("window.close();", ((Literal)control("ltScript")).Text);
                Guid id = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HR_TR_TrainRequirement WHERE TrainNo = ?",
                    DbUtils.MakeNVarCharInParam("TrainNo", no, 50)));
                TrainRequirement saved = new TrainRequirement(id);
                Assert.Equal("Coaching", saved.ClassName);
                Assert.Equal(type.ID, saved.ClassTypeID);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
