/*
 * Works out which organization chart view the frame shows and fills the protected string fields
 * that the page markup can read. An anonymous current user sets _isCCUser. Type "org" requires
 * LoginLib.CheckDog("rs") to pass, or the request goes to the error page; any other type is
 * treated as "manager". Without an id, the current user's latest saved view is loaded, or a
 * default scheme is prepared when none exists. With an id, the fields come straight from the query
 * string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowEngine;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common.Util.FlowChart;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.WebUI;


using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.NeptuneChart;

namespace HrWebUIV92.OrganizationalManage
{
    public class SVGFrame : KDBasePage
    {
        protected String ID;
        protected String Action;
        protected String Level;
        protected String Name;
        protected String Description;
        protected String Color;
        protected String Type;
        protected String Actor;
        protected String IsShowUnitPrincipalInfo;
        protected String FrameBaseName;
        protected bool _isCCUser = false;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SVGFrame));

           string username= Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName();
           
           Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user= Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
            if (user.UserType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.ANONYMOUS)
           {
               this._isCCUser = true;
           }

            ID = Request["id"];
            Action = Request["action"];
            Type = Request["type"];
            Actor = Request["actor"];
            FrameBaseName = Request["frameBaseName"];
            if (Type == "org")
            {
                try
                {
                    // Any exception from the check sends the user to the error page and stops all
                    // further field setup.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
            }
            else
            {
                Type = "manager";
            }
            // A null id and an empty id both count as missing. Action "new" returns here, leaving
            // every field except the request values null.
            if (ID == null || ID == String.Empty)
            {
                if (Action == "new")
                {
                    return;
                }
                // The second argument selects the view kind: 0 for "org" and 1 for "manager". Only
                // the first returned row is used.
                DataTable dtb = OrganizationalUnit.GetLatestOrgView(WebUtils.CurrentUser.ID.ToString(), (Type == "org" ? 0 : 1));
                if (dtb.Rows.Count > 0)
                {
                    ID = dtb.Rows[0]["FID"].ToString();
                    Level = dtb.Rows[0]["FLevel"].ToString();
                    Name = dtb.Rows[0]["FName"].ToString();
                    Description = dtb.Rows[0]["FDescription"].ToString();
                    Color = dtb.Rows[0]["FColor"].ToString();
                    IsShowUnitPrincipalInfo = dtb.Rows[0]["FIsShowUnitPrincipal"].ToString();
                    Action = "edit";
                }
                else
                {
                    // When there is no saved view and the action is something other than null or
                    // "new", Level, Name, Description and Color stay null.
                    if (Action == null)
                    {
                        try
                        {
                            // Level comes from the depth of the employee's unit code. For example,
                            // "0001.0002" loses its dots to become "00010002", which has length 8,
                            // and 8 / 4 + 1 = 3. Any exception here falls back to level 2.
                            int unitLevel = WebUtils.CurrentEmployee.OrganizationalUnit.Code.Replace(".", "").Length / 4 + 1;
                            Level = unitLevel.ToString();
                        }
                        catch
                        {
                            Level = "2";
                        }
                        Name = HRResource.GetResource("默认方案", "009019030077");
                        Description = HRResource.GetResource("系统自动创建的方案", "009019030935");
                        Color = "1";
                        // The auto-created scheme has an empty ID and action "auto";
                        // IsShowUnitPrincipalInfo stays null.
                        ID = "";
                        Action = "auto";
                    }
                }
            }
            else
            {
                // With an id, the view's settings are taken unchanged from the query string.
                Level = Request["level"];
                Name = Request["name"];
                Description = Request["description"];
                Color = Request["color"];
                IsShowUnitPrincipalInfo = Request["isShowUnitPrincipalInfo"];
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
