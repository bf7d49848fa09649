using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// The advanced page of the competency match report's filter (CMPManage/CompetencyMatchReportAdvance.aspx), framed by
    /// Public/ReportFilter.aspx with the chosen scheme (SchemaId).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class CompetencyMatchAdvanceTests
    {
        // 显示方式 changed while a scheme that saved the other one is open: the reload (Session, then the scheme again) shows the
        // user's choice.
        [Fact]
        public void The_chosen_display_style_wins_over_the_schemes_saved_one()
        {
            TestDatabase.Connect();
            Guid scheme = Guid.NewGuid();
            FilterSchema.CreateSchema(scheme, Guid.NewGuid(), "方式", "CompetencyMatchReport", false, false, false,
                "<Schema><Advance>0~0~1~~~~</Advance></Schema>", "", "", "");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/CMPManage/CompetencyMatchReportAdvance.aspx", "SchemaId=" + scheme),
                new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            HttpContext.Current = context;
            try
            {
                context.Session["User"] = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("administrator");
                context.Session["SelectedShowCompetentcyMatchType"] = "0";
                HrWebUIV92.CMPManage.CompetencyMatchReportAdvance page = new HrWebUIV92.CMPManage.CompetencyMatchReportAdvance();
                typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { context });
                foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    if (typeof(Control).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        field.SetValue(page, Activator.CreateInstance(field.FieldType));
                page.GetType().GetMethod("Page_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });

                Func<string, object> control = name => page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Assert.Equal("0", ((HtmlInputHidden)control("hdStyleValue")).Value);
                Assert.Equal(new[] { true, false }, new[] { ((RadioButton)control("spStyle1")).Checked, ((RadioButton)control("spStyle2")).Checked });
            }
            finally { HttpContext.Current = null; }
        }
    }
}
