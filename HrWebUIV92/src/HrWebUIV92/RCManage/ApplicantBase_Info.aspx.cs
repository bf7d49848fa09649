/*
 * Shows one applicant's base personal data in a read-only form. On the first request, Page_Load
 * calls inti to bind each code-list dropdown and add the applicant's own position item. It then
 * calls initinfo, which selects the stored value in each dropdown and copies the text and date
 * fields. Both methods read the "apid" query value on their own and each builds its own Applicant
 * from it, so the applicant is loaded twice per first request. m_companycode is set before inti
 * runs because inti passes it on. Postbacks skip binding and loading entirely.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Global;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// Read-only display of an applicant's base personal data. Dropdowns are bound first and then
    /// selected to match the applicant.
    /// </summary>
    public class ApplicantBase_Info : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Holds at most one item, added by inti from the applicant's position. No list of all
        /// positions is bound here.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlposition;
        protected System.Web.UI.WebControls.TextBox emName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox emEverName;
        protected System.Web.UI.WebControls.DropDownList emSexDr;
        protected System.Web.UI.WebControls.TextBox emIdcardCode;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
        protected System.Web.UI.WebControls.DropDownList emNationalityDr;
        protected System.Web.UI.WebControls.DropDownList emPoliticsDr;
        protected System.Web.UI.WebControls.TextBox emNativePlace;
        protected System.Web.UI.WebControls.TextBox emBirthPlace;
        protected System.Web.UI.WebControls.TextBox emTel;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.TextBox emAddress;
        protected System.Web.UI.WebControls.TextBox emPostalCode;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected System.Web.UI.WebControls.TextBox emEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected System.Web.UI.WebControls.DropDownList emHealthDr;
        protected System.Web.UI.WebControls.DropDownList emMarriedStatusDr;
        protected System.Web.UI.WebControls.DropDownList emFamilyOriginDr;
        protected System.Web.UI.WebControls.DropDownList emPersonalIngredientDr;
        protected System.Web.UI.WebControls.DropDownList emEmploymentTypeDr;
        protected System.Web.UI.WebControls.TextBox emContinueWorkTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox emWorkTerm;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.TextBox emNowWorkSpeciality;
        protected System.Web.UI.WebControls.TextBox emIDCardAddress;
        /// <summary>
        /// A hidden input rather than a text box, so the birthday string set in initinfo is sent to
        /// the client unchanged.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden emBirthday;
        protected System.Web.UI.HtmlControls.HtmlInputHidden emStartworkTime;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Made visible at the end of inti, only after every dropdown has been bound.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl intit;

        /// <summary>
        /// Null when CompanyCode is absent from the query string. It is passed as it is to
        /// RecruitUnit.GetPositions.
        /// </summary>
        protected string m_companycode;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, before the postback check.
            PrepareResources(typeof(ApplicantBase_Info), true);           
            // CompanyCode limits which positions RecruitUnit.GetPositions returns; it is read on
            // every request.
            m_companycode = Request.QueryString["CompanyCode"];
            // On a postback, no dropdown is rebound and no applicant is reloaded, so the controls
            // show only what the page state restores.
            if (!IsPostBack)
            {
                // inti must run before initinfo, because initinfo selects among the items inti
                // binds.
                inti();

                // With a missing or empty apid, the dropdowns stay bound but nothing is selected
                // for an applicant, and the text fields stay empty.
                if (Request.QueryString["apid"] != null && Request.QueryString["apid"] != "")
                {
                    // new Guid throws on a malformed apid, and nothing here catches it, so the
                    // request fails.
                    Guid applyid = new Guid(Request.QueryString["apid"]);
                    // A second Applicant for the same id; inti has already built its own.
                    Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant info = new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant(applyid);
                    initinfo(info);
                }


            }
        }

        ///<summary>
        /// 绑定下拉列表
        ///</summary>
        private void inti()
        {
            // This table is loaded but not bound. The position dropdown only ever gets the
            // applicant's own position.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionCollection dt = RecruitUnit.GetPositions(m_companycode, 2);
            ListItem item;
            // Same test as in Page_Load, so the position item exists only when an applicant id is
            // given.
            if (Request.QueryString["apid"] != null && Request.QueryString["apid"] != "")
            {
                Guid applyid = new Guid(Request.QueryString["apid"]);
                Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant app = new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant(applyid);
                // The position's ID becomes the item value that initinfo later compares against
                // app.Position.ID.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = app.Position;
                // Name and department are fetched through static calls keyed by the applicant id,
                // apart from the Applicant instance above.
                string positionname = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant.GetPositionName(applyid);
                string positionDept = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant.GetPositionDept(applyid);
                // The item text reads "dept--position" and its value is the position id, which
                // initinfo matches case-insensitively.
                item = new ListItem(positionDept + "--" + positionname, position.ID.ToString());
                ddlposition.Items.Add(item);
            }
            //性别
            emSexDr.DataSource = CodeConverter.GetSexTypeList().DefaultView;
            emSexDr.DataTextField = "SexType";
            emSexDr.DataValueField = "id";
            emSexDr.DataBind();
            //健康状况
            emHealthDr.DataSource = CodeConverter.GetHealthList().DefaultView;
            emHealthDr.DataTextField = "Health";
            emHealthDr.DataValueField = "id";
            emHealthDr.DataBind();
            //婚姻状况
            emMarriedStatusDr.DataSource = CodeConverter.GetMarriedStatusList().DefaultView;
            // The column name is used as it stands; it must match the name in the returned table
            // exactly.
            emMarriedStatusDr.DataTextField = "MarridStatus";
            emMarriedStatusDr.DataValueField = "id";
            emMarriedStatusDr.DataBind();
            //民族
            emNationalityDr.DataSource = CodeConverter.GetNationList().DefaultView;
            emNationalityDr.DataTextField = "NationName";
            emNationalityDr.DataValueField = "ID";
            emNationalityDr.DataBind();
            //个人成分
            emPersonalIngredientDr.DataSource = CodeConverter.GetPerInList().DefaultView;
            emPersonalIngredientDr.DataTextField = "PersonalIngredient";
            emPersonalIngredientDr.DataValueField = "ID";
            emPersonalIngredientDr.DataBind();
            //政治面貌
            emPoliticsDr.DataSource = CodeConverter.GetPoliticsStatusList().DefaultView;
            emPoliticsDr.DataTextField = "PoliticsStatus";
            emPoliticsDr.DataValueField = "ID";
            emPoliticsDr.DataBind();
            //家庭出身
            emFamilyOriginDr.DataSource = CodeConverter.GetFamilyOriginList();
            emFamilyOriginDr.DataTextField = "FamilyOrigin";
            emFamilyOriginDr.DataValueField = "ID";
            emFamilyOriginDr.DataBind();
            //员工类别
            emEmploymentTypeDr.DataSource = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.GetAllSpeciality();
            emEmploymentTypeDr.DataTextField = "Name";
            emEmploymentTypeDr.DataValueField = "ID";
            emEmploymentTypeDr.DataBind();
            // Reached only when every binding above succeeds; an exception earlier leaves intit at
            // its markup setting.
            intit.Visible = true;
        }

        /// <summary>
        /// Each loop selects the item whose value equals the applicant's stored code. When nothing
        /// matches, the loop leaves the last item selected, not the first. An empty list leaves no
        /// selection.
        /// </summary>
        private void initinfo(Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant app)
        {          
            // The loops are independent. Each one steps the dropdown's own selection forward until
            // the value matches or the list ends.
            int i;
            for (i = 0; i < emSexDr.Items.Count; i++)
            {
                emSexDr.SelectedIndex = i;
                // Sex is compared through ToString. Example: with item values "1","2","3" and
                // app.Sex = 2, index 0 fails, index 1 matches, and the loop breaks with index 1
                // selected.
                if (emSexDr.SelectedItem.Value == app.Sex.ToString())
                {
                    break;
                }
            }

            int j;
            for (j = 0; j < emHealthDr.Items.Count; j++)
            {
                emHealthDr.SelectedIndex = j;
                // Health is compared as a string with no conversion, so the match is exact and
                // case-sensitive.
                if (emHealthDr.SelectedItem.Value == app.Health)
                {
                    break;
                }
            }

            int k;
            for (k = 0; k < emMarriedStatusDr.Items.Count; k++)
            {
                emMarriedStatusDr.SelectedIndex = k;
                // Like Sex, MarriedStatus is converted with ToString before the exact comparison.
                if (emMarriedStatusDr.SelectedItem.Value == app.MarriedStatus.ToString())
                {
                    break;
                }
            }

            int l;
            for (l = 0; l < emNationalityDr.Items.Count; l++)
            {
                emNationalityDr.SelectedIndex = l;
                if (emNationalityDr.SelectedItem.Value == app.Nationality)
                {
                    break;
                }
            }

            int m;
            for (m = 0; m < emPersonalIngredientDr.Items.Count; m++)
            {
                emPersonalIngredientDr.SelectedIndex = m;
                if (emPersonalIngredientDr.SelectedItem.Value == app.PersonalIngredient)
                {
                    break;
                }
            }

            int n;
            for (n = 0; n < emPoliticsDr.Items.Count; n++)
            {
                emPoliticsDr.SelectedIndex = n;
                if (emPoliticsDr.SelectedItem.Value == app.PoliticsStatus)
                {
                    break;
                }
            }

            int p;
            for (p = 0; p < emFamilyOriginDr.Items.Count; p++)
            {
                emFamilyOriginDr.SelectedIndex = p;
                if (emFamilyOriginDr.SelectedItem.Value == app.FamilyOrigin)
                {
                    break;
                }
            }

            int q;
            for (q = 0; q < emEmploymentTypeDr.Items.Count; q++)
            {
                emEmploymentTypeDr.SelectedIndex = q;
                if (emEmploymentTypeDr.SelectedItem.Value == app.EmploymentType)
                {
                    break;
                }
            }


            int r;
            // ddlposition holds one item at most, so this loop runs once or not at all. The single
            // item stays selected whether or not the ids match.
            for (r = 0; r < ddlposition.Items.Count; r++)
            {
                ddlposition.SelectedIndex = r;
                // Ids are compared in lower case, because Guid text case from the list may differ
                // from Guid.ToString().
                if (ddlposition.SelectedItem.Value.ToLower() == app.Position.ID.ToString().ToLower())
                {
                    break;
                }
            }

            // Text fields are filled after all the selections, straight from the applicant's
            // properties.
            this.emName.Text = app.Name;
            this.emEverName.Text = app.EverName;
            this.emIdcardCode.Text = app.IDCardID;
            // Dates go into hidden inputs, as plain strings taken from the applicant.
            this.emBirthday.Value = app.Birthday;
            this.emNativePlace.Text = app.NativePlace;
            this.emBirthPlace.Text = app.BirthPlace;
            this.emTel.Text = app.Telphone;
            this.emAddress.Text = app.Address;
            this.emPostalCode.Text = app.Postalcode;
            this.emEmail.Text = app.EMail;
            // StartWordTime goes into the hidden emStartworkTime input as a plain string, like the
            // birthday.
            this.emStartworkTime.Value = app.StartWordTime;
            // Numeric values are turned into text with ToString, in the current culture's default
            // format.
            this.emContinueWorkTime.Text = app.ContinueWorkTime.ToString();
            this.emWorkTerm.Text = app.WorkTerm.ToString();
            this.emNowWorkSpeciality.Text = app.NowWorkSpeciality;
            this.emIDCardAddress.Text = app.IDCardAddress;
        }

        /// <summary>
        /// InitializeComponent attaches Page_Load to Load here, before base.OnInit. Without it,
        /// Page_Load would never run and the form would stay empty.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Base initialization runs last, after the handler is attached.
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

    }
}
