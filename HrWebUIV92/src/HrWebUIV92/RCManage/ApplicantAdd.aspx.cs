/*
 * Serves a form that records a job applicant: with no ApplicantID in the query string it adds a
 * new one, and with an ApplicantID it loads that applicant and saves changes back to it. Page_Load
 * rebuilds permission range codes and view flags on every request. On the first load only, it sets
 * field captions from table metadata (initInfoHead), fills the code-table drop-downs (inti) and
 * then, for an existing applicant, selects and fills values from the stored record (initinfo).
 * Clicking imgOk runs BtnOk_Click, which checks dates and the name before calling creatapp;
 * creatapp packs the form into one ordered parameter array, updates or adds the applicant, then
 * links the chosen positions through AddApplicantToHighType or UpdateCommonInterview depending on
 * the applicant category. Messages and follow-up navigation reach the browser as script, either
 * written into ltscript or registered as client script blocks.
 */
using System;
using System.Data;
using System.Drawing;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using System.Web;
using System.ComponentModel;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using OrganizationalUnitCategory = Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// Applicant 的摘要说明。
    /// </summary>
    public class ApplicantAdd : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// 初始化用户登录门户的图片信息
        /// </summary>
        private void InitialServerImg()
        {
            // The image path is built relative to the parent folder of this page, under the folder
            // named by ImagePackURL.
            this.btnOK.ImageUrl = "../" + ImagePackURL + "/btn_sure_1.gif";
        }

        #region 页面加载
        protected System.Web.UI.WebControls.CheckBox continus_add;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;
        protected System.Web.UI.WebControls.TextBox Name;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox IdcardCode;
        protected System.Web.UI.WebControls.TextBox PassportID;
        protected System.Web.UI.WebControls.TextBox ForiginName;
        protected System.Web.UI.WebControls.TextBox Age;
        protected System.Web.UI.WebControls.TextBox JobTitle;
        protected System.Web.UI.WebControls.TextBox CompanyTel;
        protected System.Web.UI.WebControls.TextBox HomeTel;
        protected System.Web.UI.WebControls.TextBox txtrecommender;
        protected System.Web.UI.WebControls.TextBox txtnumber;
        protected System.Web.UI.WebControls.Image ImgPhoto;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
        protected System.Web.UI.WebControls.TextBox Tel;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.TextBox Address;
        protected System.Web.UI.WebControls.TextBox Email;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        /// <summary>
        /// Holds the birth date as text; BtnOk_Click and creatapp parse it with DateTime.Parse, and
        /// initinfo fills it from the stored applicant.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Birthday;
        protected System.Web.UI.WebControls.ImageButton btnOK;
        protected System.Web.UI.HtmlControls.HtmlGenericControl intit;
        protected string m_companycode;
        protected System.Web.UI.WebControls.ImageButton btnCancle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isInterViewer;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList SexDr;
        protected System.Web.UI.WebControls.DropDownList NationalityDr;
        protected System.Web.UI.WebControls.DropDownList HukouDr;
        protected System.Web.UI.WebControls.DropDownList MarrayDr;
        protected System.Web.UI.WebControls.DropDownList HealthDr;
        protected System.Web.UI.WebControls.DropDownList YearsalaryDr;
        protected System.Web.UI.WebControls.DropDownList WorktimeDr;
        protected System.Web.UI.WebControls.DropDownList HomeplaceDr;
        protected System.Web.UI.WebControls.DropDownList applytypeDrp;
        protected System.Web.UI.WebControls.DropDownList phaseDrp;
        protected System.Web.UI.WebControls.DropDownList drpTradeSimilarity;
        protected System.Web.UI.WebControls.DropDownList drpPositionSimilarity;
        protected System.Web.UI.WebControls.DropDownList MinZu;
        protected System.Web.UI.WebControls.RadioButton addother;
        protected System.Web.UI.WebControls.RadioButton continuadd;
        protected System.Web.UI.HtmlControls.HtmlImage lookup;
        /// <summary>
        /// Comma-separated position ids chosen for the applicant. UpdateCommonInterview reads it
        /// together with activityids, applydates and delflags and pairs their entries by index, so
        /// all four lists must be kept in the same order.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedposids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden activityids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden applydates;
        /// <summary>
        /// Further comma-separated position ids; each one not already linked to the applicant gets
        /// a new interview record, and for the higher category they are merged into the position
        /// list passed to AddApplicantToHighType.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden otherpositionids;
        /// <summary>
        /// Receives the joined position names in initinfo, the same text that goes into
        /// txtPosition.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden originposnames;
        protected System.Web.UI.HtmlControls.HtmlInputHidden applydate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden delflags;
        /// <summary>
        /// Holds the job title id; initinfo sets it next to the displayed title name, and creatapp
        /// sends it as the job title value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hjobtitle;
        /// <summary>
        /// Holds the recruitment channel id; creatapp uses it both as the channel value and to look
        /// up the channel type.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hchannelid;
        protected System.Web.UI.WebControls.TextBox txtchannel;
        protected System.Web.UI.WebControls.TextBox txtremark1;
        protected System.Web.UI.WebControls.Label Status;
        protected System.Web.UI.WebControls.TextBox PastName;
        protected System.Web.UI.WebControls.TextBox JiGuan;
        protected System.Web.UI.WebControls.TextBox ChuShengdi;
        protected System.Web.UI.WebControls.TextBox PostCode;
        protected System.Web.UI.WebControls.DropDownList Zhengzi;
        protected System.Web.UI.WebControls.DropDownList JiaTingChusheng;
        protected System.Web.UI.WebControls.DropDownList Chengfen;
        protected System.Web.UI.WebControls.DropDownList drpbloodtype;
        protected System.Web.UI.WebControls.DropDownList drpremark2;
        protected System.Web.UI.WebControls.TextBox Ziyeleibie;
        protected System.Web.UI.WebControls.TextBox ContinuWorkTime;
        protected System.Web.UI.WebControls.TextBox CurrentTrade;
        /// <summary>
        /// Work start date as text. Page_Load clears it on first load, initinfo fills it only when
        /// a stored date exists, and BtnOk_Click rejects any date from today onward.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginWorkTime;
        protected System.Web.UI.WebControls.TextBox txtrecommenderphone;
        protected System.Web.UI.WebControls.TextBox txtrecommenderplace;
        protected System.Web.UI.WebControls.TextBox txtrecommenderrelation;
        protected System.Web.UI.WebControls.TextBox txtFNowAbode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBDDate;
        protected System.Web.UI.WebControls.TextBox txtFWeight;
        protected System.Web.UI.WebControls.TextBox txtFStature;
        protected System.Web.UI.WebControls.TextBox txtFFilePlace;
        protected System.Web.UI.WebControls.TextBox txtFApplyReason;
        protected System.Web.UI.WebControls.TextBox txtFMerit;
        protected System.Web.UI.WebControls.TextBox txtFHobby;
        /// <summary>
        /// Date the professional title was obtained; BtnOk_Click accepts dates up to and including
        /// today.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFGetCPTime;
        protected System.Web.UI.WebControls.TextBox txtFOtherApplyPos;
        protected System.Web.UI.WebControls.DropDownList FFoodTypeDr;
        protected System.Web.UI.WebControls.CheckBox FPledge;
        /// <summary>
        /// Application date; BtnOk_Click checks it against the same today-inclusive limit as
        /// hdFGetCPTime.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFApplyDate;

        protected System.Web.UI.WebControls.RegularExpressionValidator Validator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator Validator2;
        protected System.Web.UI.WebControls.Label lblEnglishName;
        protected System.Web.UI.WebControls.Label lblPastName;
        protected System.Web.UI.WebControls.Label lblAppNumber;
        protected System.Web.UI.WebControls.Label lblOtherWork;
        protected System.Web.UI.WebControls.Label lblAppChannel;
        protected System.Web.UI.WebControls.Label lblRecommender;
        protected System.Web.UI.WebControls.Label lblRecommenderRelation;
        protected System.Web.UI.WebControls.Label lblRecommenderPhone;
        protected System.Web.UI.WebControls.Label lblRecommenderPlace;
        protected System.Web.UI.WebControls.Label lblCardCode;
        protected System.Web.UI.WebControls.Label lblPassport;
        protected System.Web.UI.WebControls.Label lblBirthday;
        protected System.Web.UI.WebControls.Label lblAge;
        protected System.Web.UI.WebControls.Label lblSex;
        protected System.Web.UI.WebControls.Label lblWeight;
        protected System.Web.UI.WebControls.Label lblHeight;
        protected System.Web.UI.WebControls.Label lblBloodType;
        protected System.Web.UI.WebControls.Label lblMoblie;
        protected System.Web.UI.WebControls.Label lblOfficeTel;
        protected System.Web.UI.WebControls.Label lblHomeTel;
        protected System.Web.UI.WebControls.Label lblAddress;
        protected System.Web.UI.WebControls.Label lblEmail;
        protected System.Web.UI.WebControls.Label lblNation;
        protected System.Web.UI.WebControls.Label lblHuKou;
        protected System.Web.UI.WebControls.Label lblFoodType;
        protected System.Web.UI.WebControls.Label lblMarray;
        protected System.Web.UI.WebControls.Label lblHealth;
        protected System.Web.UI.WebControls.Label lblYearSalary;
        protected System.Web.UI.WebControls.Label lblWorkTime;
        protected System.Web.UI.WebControls.Label lblHomePlace;
        protected System.Web.UI.WebControls.Label lblHomePlaceDetail;
        protected System.Web.UI.WebControls.Label lblJiGuan;
        protected System.Web.UI.WebControls.Label lblChuShengDi;
        protected System.Web.UI.WebControls.Label lblPostCode;
        protected System.Web.UI.WebControls.Label lblMiZhu;
        protected System.Web.UI.WebControls.Label lblZhengZhi;
        protected System.Web.UI.WebControls.Label lblHomeBirth;
        protected System.Web.UI.WebControls.Label lblChengFen;
        protected System.Web.UI.WebControls.Label lblBeginWorkTime;
        protected System.Web.UI.WebControls.Label lblContiueWorkTime;
        protected System.Web.UI.WebControls.Label lblDocPlace;
        protected System.Web.UI.WebControls.Label lblBaoDaoDate;
        protected System.Web.UI.WebControls.Label lblProfTitle;
        protected System.Web.UI.WebControls.Label lblGetTitleTime;
        protected System.Web.UI.WebControls.Label lblOldJobType;
        protected System.Web.UI.WebControls.Label lblNowJobType;
        protected System.Web.UI.WebControls.Label lblTradeSimilarity;
        protected System.Web.UI.WebControls.Label lblPositionSimilarity;
        protected System.Web.UI.WebControls.Label lblApplyReason;
        protected System.Web.UI.WebControls.Label lblMerit;
        protected System.Web.UI.WebControls.Label lblHobby;
        protected System.Web.UI.WebControls.Label lblMark1;
        protected System.Web.UI.WebControls.Label lblMark2;
        protected System.Web.UI.WebControls.Label lblApplyDate;
        

        /// <summary>
        /// Comma-joined organisational unit codes from the user's permission ranges, set in
        /// Page_Load; the value that stays is the filtered list, in which each code is followed by
        /// a comma.
        /// </summary>
        protected string rangeCodes;
        /// <summary>
        /// Set to "view" whenever an ApplicantID is present in the query string.
        /// </summary>
        protected string flag;
        /// <summary>
        /// Holds "common" or "high" for the applicant type; Page_Load resets it on each request,
        /// and the stored PersonalCategory or applytypeDrp_SelectedIndexChanged can raise it to
        /// "high".
        /// </summary>
        protected HtmlInputHidden apptype;


        /// <summary>
        /// "onlyview" when the request's flag value is "onlyview", otherwise an empty string.
        /// </summary>
        protected string onlyviewflag;


        /// <summary>
        /// Copy of the request's pageflag value, taken on every request.
        /// </summary>
        protected string backflag;


        /// <summary>
        /// Carries the pageflag request value across postbacks; it is set only on first load and is
        /// then put into both navigation URLs by BtnOk_Click.
        /// </summary>
        protected HtmlInputHidden pageflag;
        /// <summary>
        /// Unit codes returned by WebUtils.GetPermissionCode; Page_Load walks them twice to build
        /// rangeCodes.
        /// </summary>
        protected string[] ranges;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        /// <summary>
        /// Id of the applicant's photo row; empty unless initinfo finds exactly one photo row with
        /// a non-null FID.
        /// </summary>
        protected string PhotoID;

        /// <summary>
        /// Runs on every request, postbacks included, so option captions, validator messages, the
        /// photo, apptype, rangeCodes and the view flags are rebuilt each time. Filling lists and
        /// loading a stored applicant happen only on the first load, because the controls keep
        /// their items and values in view state across postbacks and a second fill would add
        /// duplicate items. Nothing here sits inside a try block, so a malformed ApplicantID or a
        /// failing lookup ends the request with an exception.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

            PrepareResources(typeof(ApplicantAdd));
            // The same resource text is given to continus_add and addother; only addother and
            // continuadd are read when saving.
            continus_add.Text = HRResource.GetResource("保存并录入其他信息", "009039046324");//保存并录入其他信息
            addother.Text = HRResource.GetResource("保存并录入其他信息", "009039046324");
            continuadd.Text = HRResource.GetResource("连续添加", "009039044254");
            FPledge.Text = HRResource.GetResource("应聘人承诺：以上情况均属实，录用后发现不实愿受处分。", "009039046401");
            // The default picture and an empty PhotoID are set on each request; initinfo replaces
            // both when the stored applicant has a photo.
            ImgPhoto.ImageUrl = "../" + ImagePackURL + "/none.gif";
            PhotoID = "";
            #region 相关的提示信息            
            // Validator messages come from resources on each request; the ID card message is set
            // at the end of Page_Load, once its caption is known.
            RegularExpressionValidator3.ErrorMessage = HRResource.GetResource("电话号码有误！", "009039046358");
            RegularExpressionValidator5.ErrorMessage = HRResource.GetResource("EMail地址有误！", "009039046411");
            RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空！", "009039046343");


            #endregion


            this.apptype.Value = "common";
            // Each returned entry is an organisational unit code for the fixed permission id; an
            // empty array leaves rangeCodes empty.
            ranges = WebUtils.GetPermissionCode(new Guid("3f636713-ee3a-4c27-9a26-aaf350d65ea2"));

            // Joins the codes with commas and no trailing comma, so {"A","B"} gives "A,B". The
            // rangeCodes value set from this is overwritten further down by the filtered list.
            string rangestring = String.Empty;
            foreach (string range in ranges)
            {
                if (rangestring != String.Empty)
                {
                    rangestring += ",";
                }
                rangestring += range;
            }
            this.rangeCodes = rangestring;

            #region 初始化应聘人员的信息
            // The continue flag comes from the navigation script that BtnOk_Click writes when
            // continuadd is checked, so the reloaded form shows a blue save confirmation.
            if (Request["continue"] == "true")
            {
                Status.ForeColor = System.Drawing.Color.Blue;
                Status.Text = HRResource.GetResource("保存成功！请继续添加！", "009039046325");
            }

            // new Guid throws FormatException for text that is not a GUID, and nothing in
            // Page_Load catches it.
            if (Request.QueryString["ApplicantID"] != null && Request.QueryString["ApplicantID"] != "")
            {
                Applicant Apps = new Applicant(new Guid(Request.QueryString["ApplicantID"].ToString()));
                // PersonalCategory 1 is the same value as the second applytypeDrp item, so a
                // stored applicant of that category starts as "high" before any postback changes
                // it.
                if (Apps.PersonalCategory == 1)
                {
                    this.apptype.Value = "high";
                }
                flag = "view";
            }
            #endregion
            #region 初始化用信息
            string Code = "";
            backflag = Request["pageflag"];
            for (int i = 0; i < ranges.Length; i++)
            {
                string range = ranges[i];

                // Each range is looked up as a unit under BaseFramework.ID, and units whose
                // Category is 4 are left out. Kept codes are each followed by a comma, so codes
                // "A" and "B" with only "B" excluded give "A,"; if no unit is kept the result is
                // empty.
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(BaseFramework.ID, range);
                if (unit.Category != (OrganizationalUnitCategory)4) //如果不是HR部门则，用于判断的序列设置为“无”
                {
                    Code += range + ",";
                }
            }
            this.rangeCodes = Code;
            // In view-only mode the lookup image is hidden, so no position can be picked.
            if (Request["flag"] == "onlyview")
            {
                this.onlyviewflag = "onlyview";
                lookup.Visible = false;
            }
            else
            {
                this.onlyviewflag = "";
            }
            #endregion

            if (!IsPostBack)
            {
                // Item values "0" and "1" are parsed as the category passed to
                // Applicant.AddApplicant, while applytypeDrp_SelectedIndexChanged compares item
                // text, so both the value and the resource text of the first item must stay in
                // step with those methods.
                applytypeDrp.Items.Add(new ListItem(HRResource.GetResource("普通应聘人员", "009039046329"), "0"));
                applytypeDrp.Items.Add(new ListItem(HRResource.GetResource("高级人才", "009039046346"), "1"));
                applytypeDrp.SelectedIndex = 0;
                ltscript.Text = "";
                // Stored so the pageflag survives postbacks and can be forwarded in the navigation
                // URLs after saving.
                pageflag.Value = Request["pageflag"];
                // Captions and list items must exist before initinfo runs, because it selects
                // values by scanning the items of each list.
                initInfoHead();
                inti();
                hdBeginWorkTime.Value = "";

                // An existing applicant is edited in place, so the two follow-up options meant for
                // new records are hidden.
                if (Request.QueryString["ApplicantID"] != null && Request.QueryString["ApplicantID"] != "")
                {
                    Guid ApplicantID = new Guid(Request.QueryString["ApplicantID"]);
                    Applicant Apps = new Applicant(ApplicantID);
                    initinfo(Apps);
                    addother.Visible = false;
                    continuadd.Visible = false;
                }
            }
            // Built after initInfoHead so the ID card caption taken from metadata appears in the
            // message; on postbacks the label keeps that text through view state.
            RegularExpressionValidator6.ErrorMessage = string.Format(HRResource.GetResource("{0}必须为15或18位数字(或第18位为X)", "009039046365"), lblCardCode.Text);
        }
        #endregion

        #region 保存并关闭功能
        /// <summary>
        /// Handles imgOk, as wired in InitializeComponent. The checks run in order, and the first
        /// one that fails writes an alert into ltscript and returns, so one click shows at most one
        /// message and nothing is saved. Text that DateTime.Parse cannot read throws and lands in
        /// the catch below as a save failure.
        /// </summary>
        private void BtnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The birth date must be strictly before today; a date equal to today is rejected.
                if (Birthday.Value != null && Birthday.Value != "")
                {
                    DateTime BirthDate = DateTime.Parse(Birthday.Value);
                    if (BirthDate >= System.DateTime.Today)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 出生日期填写错误！ ", "009039046326") + "');";
                        return;
                    }
                }
                // Same rule as the birth date: the work start date must lie before today.
                if (hdBeginWorkTime.Value != null && hdBeginWorkTime.Value != "")
                {
                    if (DateTime.Parse(hdBeginWorkTime.Value) >= System.DateTime.Today)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 参加工作日期应小于当前日期！ ", "009039046327") + "');";
                        return;
                    }
                }
                // Only a completely empty name is caught here; a name made of spaces passes.
                if (Name.Text == "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 姓名不能为空！ ", "009039046328") + "');";
                    return;
                }
                if (hdFGetCPTime.Value != null && hdFGetCPTime.Value != "")
                {
                    // Comparing against tomorrow lets today pass: a value dated today is accepted
                    // and one dated tomorrow is rejected.
                    if (DateTime.Parse(hdFGetCPTime.Value) >= System.DateTime.Today.AddDays(1))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("职称取得时间填写错误！", "009039046402") + "');";
                        return;
                    }
                }
                if (hdFApplyDate.Value != null && hdFApplyDate.Value != "")
                {
                    // Uses the same limit as the title date, so an application dated today is
                    // allowed.
                    if (DateTime.Parse(hdFApplyDate.Value) >= System.DateTime.Today.AddDays(1))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("登记时间填写错误！", "009039046403") + "');";
                        return;
                    }
                }


                // creatapp shows its own failure message and returns Guid.Empty instead of
                // throwing, so an empty id stops the navigation scripts below.
                Guid newID = creatapp();
                if (newID == Guid.Empty)
                {
                    return;
                }
                // Both options write the same literal, so if both were checked the continue-adding
                // script would replace the other. With neither checked, no navigation script is
                // written.
                if (addother.Checked == true)
                {
                    // Navigates the frame two levels up to the details page with the new id, the
                    // selected position ids and the pageflag, each passed through
                    // EncodeQueryValue.
                    ltscript.Text = "parent.parent.navigate('Applicant_Default.aspx?ApplicantID=" + newID.ToString() + "&PositionIDs=" + EncodeQueryValue(selectedposids.Value) + "&pageflag=" + EncodeQueryValue(pageflag.Value) + "');";
                }
                if (continuadd.Checked == true)
                {
                    // Reloads the entry page with continue=true, which Page_Load turns into the
                    // blue saved message.
                    ltscript.Text = "parent.parent.navigate('Applicant_Default.aspx?pageflag=" + EncodeQueryValue(pageflag.Value) + "&continue=true');";
                }
            }
            catch (Exception ex)
            {
                // Each registered block gets a new GUID as its key, so repeated failures never
                // collide on the same script key.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("保存失败!", "009039044709"), ex.Message));
            }
        }

        /// <summary>
        /// The value ends up in a query string that itself sits inside a single-quoted script
        /// string, so it is URL-encoded first and then escaped for script; null becomes an empty
        /// string. For example, "a b" becomes "a+b" and "x,y" becomes "x%2cy".
        /// </summary>
        private static string EncodeQueryValue(string value)
        {
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? ""));
        }
        #endregion
        #region  初始化web菜单及资源国际化

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the load, click and selection-change
        /// handlers are attached before the page raises those events; it also sets the OK and
        /// cancel button captions from resources.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 表单设计器所必需的。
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
            this.imgOk.Click += new EventHandler(this.BtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.applytypeDrp.SelectedIndexChanged += new System.EventHandler(this.applytypeDrp_SelectedIndexChanged);

            this.imgOk.Text = HRResource.GetResource("确定", "009039044261");
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion
        #region 下拉内容

        #region 应聘人员类型的改变
        /// <summary>
        /// Change events are raised after Page_Load, which has already reset apptype to "common",
        /// so the value set here stands for the rest of the request. Any item whose text differs
        /// from the first item's resource text counts as "high".
        /// </summary>
        protected void applytypeDrp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.applytypeDrp.SelectedItem.Text.ToString().Trim() == HRResource.GetResource("普通应聘人员", "009039046329"))
            {
                this.apptype.Value = "common";
            }
            else
            {
                this.apptype.Value = "high";
            }
        }
        #endregion

        /// <summary>
        /// 初始化国际化
        /// </summary>
        private void initInfoHead()
        {

            // Reads the field definitions of a fixed table and copies the trimmed Name of each
            // known field id into its caption label. Ids are upper-cased before comparing, so
            // lower-case ids in the data still match. Each match ends with continue, so a row sets
            // at most one label. A field with no row keeps the caption from the markup, and if two
            // rows share an id, the later row wins.
            string tableID = "B2A2F391-1D23-4AC9-A778-78E463979CED";//应聘记录
            Guid tID = new Guid(tableID);
            TableFactory tf = new TableFactory();
            DataTable dt = tf.GetFields(tID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "7D130370-5190-465C-A406-13543B7B89F9")
                {
                    lblEnglishName.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "4E0BE1E2-4F40-43BE-83B6-F39E4B92F3A9")
                {
                    lblPastName.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "5D8123BC-8127-4EBA-A1C1-8CE519A940F7")
                {
                    lblAppNumber.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "449E7F75-8ACB-4905-ABBA-A1B82C14FCB9")
                {
                    lblOtherWork.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "494604B3-A179-4FFB-9888-01B9B264CA61")
                {
                    lblAppChannel.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "6A519845-0294-47A5-9713-BEB6C9E89C04")
                {
                    lblRecommender.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "92EA8EDC-8D2A-4777-A2D9-37D12C7D6A20")
                {
                    lblRecommenderRelation.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "404F1466-9CD7-4A4E-B67C-5EAF978C304F")
                {
                    lblRecommenderPhone.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "F4F101B6-D5BF-48B2-9197-1D9D68E417DE")
                {
                    lblRecommenderPlace.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "C080022E-8C84-465B-A926-7C25F9F5AF10")
                {
                    lblCardCode.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "4556C414-D449-442C-B4E8-38747E07DB92")
                {
                    lblPassport.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "80596BA6-6D74-4D48-B238-A9B8BFD66017")
                {
                    lblBirthday.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "19A6DC18-748C-4975-8D6F-5C2CA839D5FD")
                {
                    lblAge.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "6D21B313-B517-4537-B2A6-399B1623C161")
                {
                    lblSex.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "05CC910F-3030-434D-8D3F-A0ED57E8C17E")
                {
                    lblWeight.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "3D072C72-D3D9-43F9-8650-90022E29E47C")
                {
                    lblHeight.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "DFDC95E7-BCDF-4096-9DD9-27BCAE8E482A")
                {
                    lblBloodType.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "75450181-C208-49EA-BAAE-594A480F0604")
                {
                    lblMoblie.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "18730949-7C71-401C-AEB7-594D022A0D3D")
                {
                    lblOfficeTel.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "E8BBD017-BF93-43E4-BF51-0B03A0A5EDFB")
                {
                    lblHomeTel.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "0F25E375-6C2E-4AE2-8926-AA33A035052E")
                {
                    lblAddress.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "B749ED83-15E8-4FF5-8212-42BC9C912017")
                {
                    lblEmail.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "CF4EA5A4-DE52-4EF8-86D2-FCC9A94894DB")
                {
                    lblNation.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "E8A8AF60-6917-4994-B5BF-8DB981C4FD80")
                {
                    lblHuKou.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "697C446A-F1BE-4BA8-8326-53A5481CCF94")
                {
                    lblFoodType.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }

                if (dt.Rows[i]["ID"].ToString().ToUpper() == "45CCA00C-A1F0-4B0C-ABD4-F01CA945C122")
                {
                    lblMarray.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "5ECA42F4-CC08-41C8-8B88-BEC774A187E3")
                {
                    lblHealth.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "6082E744-DB5D-4E76-8223-65E4D3A7BA64")
                {
                    lblYearSalary.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "1A84504A-7A2E-45AD-92AA-6C63633F6EBC")
                {
                    lblWorkTime.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "3EBC2D2E-4364-48DD-9746-0B3EFCFFC1DF")
                {
                    lblHomePlace.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "58989B74-EBCF-4C0A-9A32-01173E8AF1AF")
                {
                    lblHomePlaceDetail.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "BCD89CCA-9CCC-4537-BFE2-6890AFB6FDB5")
                {
                    lblJiGuan.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "B0D47079-9D6F-460D-9F0D-992655C11AAE")
                {
                    lblChuShengDi.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "9A958CFD-8CCB-48B7-92C9-F0221F737463")
                {
                    lblPostCode.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "9F1AF4F3-CEDA-4162-BA9C-137A8CBB5889")
                {
                    lblMiZhu.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "EE72E1F8-3891-4594-AEDB-5AEDD42CB9B0")
                {
                    lblZhengZhi.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }

                if (dt.Rows[i]["ID"].ToString().ToUpper() == "2CDD6635-E1F2-4928-9EEA-AA154F6E1C65")
                {
                    lblHomeBirth.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "32661022-46B4-4DE3-A13D-E80862542C26")
                {
                    lblChengFen.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "2FA7B1D0-6183-4B00-88BC-0B77CDEFA130")
                {
                    lblBeginWorkTime.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "3A9CD63E-2716-497D-A09D-C0379B4D8640")
                {
                    lblContiueWorkTime.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "2A555E1A-D3A6-4D9F-B862-ECA0E1274451")
                {
                    lblDocPlace.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "906A77DE-04CC-4E3E-B98E-AAEBE80CEA22")
                {
                    lblBaoDaoDate.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }

                if (dt.Rows[i]["ID"].ToString().ToUpper() == "BEEAC34A-56AD-42DD-984B-98422896425F")
                {
                    lblProfTitle.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "FB9789A1-EACB-4FFE-B346-3F8DA425CC70")
                {
                    lblGetTitleTime.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "B3331D9B-B959-4FEA-A1ED-E8E7C62A8BD4")
                {
                    lblOldJobType.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "EF4042F1-58AE-4E38-ABBE-36EE764A09AE")
                {
                    lblNowJobType.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }

                if (dt.Rows[i]["ID"].ToString().ToUpper() == "AB3EB9A8-DA48-4BA6-9528-FA1CC10B4BAE")
                {
                    lblTradeSimilarity.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "87D1B965-B46C-438B-9CB0-9449E2AACCA8")
                {
                    lblPositionSimilarity.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "AD25AFB3-09B9-44E1-9219-E2B72AFB44FA")
                {
                    lblApplyReason.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "EB41F07F-A72B-4083-84A7-C1086EAD769D")
                {
                    lblMerit.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "8B924EEB-0C0F-4594-A8B3-45989791010D")
                {
                    lblHobby.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "EB299622-64DC-40DF-A101-8460F1197AA2")
                {
                    lblMark1.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "DC059D5D-8273-42CB-A2EC-F1971F6FD0B9")
                {
                    lblMark2.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
                if (dt.Rows[i]["ID"].ToString().ToUpper() == "1FBB7375-D8C7-4814-80EB-170B767842F6")
                {
                    lblApplyDate.Text = dt.Rows[i]["Name"].ToString().Trim();
                    continue;
                }
            }
        }
        #endregion
        #region 初始化就职信息
        /// <summary>
        /// 初始化就职信息
        /// </summary>
        private void inti()
        {
            // Fills every drop-down from its code table. Apart from the sex list, each gets an
            // empty first item; creatapp treats a blank choice as no value, and initinfo's scans
            // land on that item when a stored code is blank. The sex list is data-bound without an
            // empty item, so a code is always selected, and creatapp passes it to int.Parse. An
            // exception stops filling at the failing list, leaves later lists empty and shows a
            // warning, and intit becomes visible only when every list was filled.
            try
            {
                #region 初始化性别列表
                SexDr.DataSource = CodeClass.GetSexList().DefaultView;
                SexDr.DataTextField = "Description";
                SexDr.DataValueField = "Code";
                SexDr.DataBind();
                #endregion
                #region 初始化健康状态
                DataTable codeList = CodeClass.GetHealthList();
                HealthDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    HealthDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion
                #region 初始化婚姻状态
                codeList = CodeClass.GetMarrayList();
                MarrayDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    MarrayDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion
                #region 初始化国籍列表
                codeList = CodeClass.GetNationalityList();
                NationalityDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    NationalityDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion								 
                #region 初始化户口 
                codeList = CodeClass.GetHukouList();
                HukouDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    HukouDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion								 
                #region 初始化期望薪金 
                codeList = CodeClass.GetYearSalaryList();
                YearsalaryDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    YearsalaryDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion								 
                #region 初始化期望工作时间
                codeList = CodeClass.GetWorkPeriodList();
                WorktimeDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    WorktimeDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion								
                #region 初始化户籍所在地								
                codeList = CodeClass.GetHomePlaceList();
                HomeplaceDr.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    HomeplaceDr.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion
                #region 初始化候选人状态
                codeList = CodeClass.GetPhaseList();
                phaseDrp.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    // Candidate states use the Name and ID columns instead of Description and
                    // Code.
                    phaseDrp.Items.Add(new ListItem(codeList.Rows[i]["Name"].ToString(), codeList.Rows[i]["ID"].ToString().Trim()));
                }
                #endregion
                #region 相关政治面貌
                codeList = CodeClass.GetPoliticList();
                Zhengzi.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    Zhengzi.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }

                #endregion
                #region 相关家庭出身

                codeList = CodeClass.GetFamilyOriginList();
                JiaTingChusheng.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    JiaTingChusheng.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }
                #endregion
                #region 相关个人成份

                codeList = CodeClass.GetPersonalIngredientList();
                Chengfen.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    Chengfen.Items.Add(new ListItem(codeList.Rows[i]["Description"].ToString(), codeList.Rows[i]["Code"].ToString().Trim()));
                }

                #endregion
                #region 相关民族
                codeList = CodeClass.GetNationList();
                MinZu.Items.Add(new ListItem("", ""));//增加空白行
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    // Nations use NationName for the text and ID for the value.
                    MinZu.Items.Add(new ListItem(codeList.Rows[i]["NationName"].ToString(), codeList.Rows[i]["ID"].ToString().Trim()));

                }
                #endregion
                #region 从属行业
                codeList = CodeClass.GetTradeSimilarityList();
                drpTradeSimilarity.Items.Add(new ListItem("", ""));
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    // DataTable column lookup falls back to a case-insensitive match, so "name"
                    // and "ID" find columns whose names differ only in case.
                    drpTradeSimilarity.Items.Add(new ListItem(codeList.Rows[i]["name"].ToString(), codeList.Rows[i]["ID"].ToString()));
                }
                #endregion
                #region 相同职位
                codeList = CodeClass.GetPositionSimilarityList();
                drpPositionSimilarity.Items.Add(new ListItem("", ""));
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    drpPositionSimilarity.Items.Add(new ListItem(codeList.Rows[i]["name"].ToString(), codeList.Rows[i]["ID"].ToString()));
                }
                #endregion
                #region 血型
                codeList = CodeClass.GetBloodTypeList();
                drpbloodtype.Items.Add(new ListItem("", ""));
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    drpbloodtype.Items.Add(new ListItem(codeList.Rows[i]["name"].ToString(), codeList.Rows[i]["id"].ToString()));
                }
                #endregion
                #region 备用二
                codeList = CodeClass.GetRemarkList();
                drpremark2.Items.Add(new ListItem("", ""));
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    drpremark2.Items.Add(new ListItem(codeList.Rows[i]["name"].ToString(), codeList.Rows[i]["id"].ToString()));
                }
                #endregion

                //带出食谱类型 增加  
                codeList = CodeClass.GetFoodTypeList();
                // Food types use FName and FID, and unlike the other lists the blank first item's
                // value is not an empty string.
                FFoodTypeDr.Items.Add(new ListItem("", "00000000-0000-0000-0000-000000000000"));
                for (int i = 0; i < codeList.Rows.Count; i++)
                {
                    FFoodTypeDr.Items.Add(new ListItem(codeList.Rows[i]["FName"].ToString(), codeList.Rows[i]["FID"].ToString().Trim()));
                }

                // Reached only when every list above was filled without an exception.
                intit.Visible = true;
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("初始化失败!", "009039044446"), ex.Message));
            }
        }
        #endregion
        #region 读取就职信息

        /// <summary>
        /// 读取信息
        /// </summary>
        /// <param name="app"></param>
        private void initinfo(Applicant app)
        {
            // Loads the stored applicant into the form. It must run after inti, because each
            // drop-down value is chosen by scanning the items inti added. Any exception stops
            // filling at that point and shows an initialisation warning, leaving the remaining
            // fields as they were.
            try
            {
                // Positions are read twice, with the second argument 0 and then 1. Names from the
                // first table are joined into posnames and their ids into posids; the second table
                // adds only names whose id text is not already found in posids. For id A in the
                // first table and ids A and B in the second, posnames gets the names of A and then
                // B.
                DataTable Apppos = Applicant.GetApplicantPos(Request.QueryString["ApplicantID"].ToString(), 0);
                DataTable Apppos2 = Applicant.GetApplicantPos(Request.QueryString["ApplicantID"].ToString(), 1);
                string posnames = "";
                string posids = "";
                for (int i = 0; i < Apppos.Rows.Count; i++)
                {
                    if (!(Apppos.Rows[i]["positionid"] is DBNull))
                    {
                        Position Pos = new Position(new Guid(Apppos.Rows[i]["positionid"].ToString()));
                        if (posnames != "")
                        {
                            posnames += ",";
                            posids += ",";
                        }
                        posnames += Pos.Name;
                        posids += Apppos.Rows[i]["positionid"].ToString();
                    }
                }
                for (int i = 0; i < Apppos2.Rows.Count; i++)
                {
                    if (!(Apppos2.Rows[i]["positionid"] is DBNull))
                    {
                        // The check is a substring search on the joined id text, so an id already
                        // taken from the first table is skipped.
                        if (posids.IndexOf(Apppos2.Rows[i]["positionid"].ToString()) > -1)
                        {
                        }
                        else
                        {
                            Position Pos = new Position(new Guid(Apppos2.Rows[i]["positionid"].ToString()));
                            if (posnames != "")
                            {
                                posnames += ",";
                            }
                            posnames += Pos.Name;
                        }
                    }

                }

                // For category 1 the type list is locked on the second item and the candidate
                // state is selected; otherwise it is locked on the first item, so the type of a
                // stored applicant cannot be changed here.
                if (app.PersonalCategory == 1)
                {
                    this.applytypeDrp.SelectedIndex = 1;
                    this.applytypeDrp.Enabled = false;
                    #region 候选人状态
                    // Each selection loop below sets SelectedIndex to every item in turn and stops
                    // at the first item whose trimmed value equals the stored value; when nothing
                    // matches, the last item stays selected. Here Applicant.HighGetPhase is called
                    // again on every pass.
                    for (int i = 0; i < this.phaseDrp.Items.Count; i++)
                    {
                        phaseDrp.SelectedIndex = i;
                        if (phaseDrp.SelectedItem.Value.ToString().TrimEnd(null) == (Applicant.HighGetPhase(Request.QueryString["ApplicantID"].ToString()).TrimEnd(null)))
                            break;
                    }
                    #endregion
                }
                else
                {
                    this.applytypeDrp.SelectedIndex = 0;
                    applytypeDrp.Enabled = false;
                }
                #region 性别
                for (int i = 0; i < this.SexDr.Items.Count; i++)
                {
                    this.SexDr.SelectedIndex = i;
                    // Unlike the other loops, the stored sex value is compared without trimming
                    // its trailing spaces.
                    if (SexDr.SelectedItem.Value.ToString().TrimEnd(null) == (app.Sex))
                        break;
                }
                #endregion
                #region 健康状态
                for (int i = 0; i < this.HealthDr.Items.Count; i++)
                {
                    HealthDr.SelectedIndex = i;
                    if (HealthDr.SelectedItem.Value.ToString().TrimEnd(null) == app.Health.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 婚姻状况
                for (int i = 0; i < this.MarrayDr.Items.Count; i++)
                {
                    MarrayDr.SelectedIndex = i;
                    if (MarrayDr.SelectedItem.Value.ToString().TrimEnd(null) == app.Marray.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 国籍/地区
                for (int i = 0; i < this.NationalityDr.Items.Count; i++)
                {
                    NationalityDr.SelectedIndex = i;
                    if (NationalityDr.SelectedItem.Value.ToString().TrimEnd(null) == app.Nationality.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 工作时间
                for (int i = 0; i < this.WorktimeDr.Items.Count; i++)
                {
                    WorktimeDr.SelectedIndex = i;
                    if (WorktimeDr.SelectedItem.Value.ToString().TrimEnd(null) == app.WorkPeriod.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 户籍性质
                for (int i = 0; i < this.HukouDr.Items.Count; i++)
                {
                    HukouDr.SelectedIndex = i;
                    if (HukouDr.SelectedItem.Value.ToString().TrimEnd(null) == app.Census.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 期望年薪
                for (int i = 0; i < this.YearsalaryDr.Items.Count; i++)
                {
                    YearsalaryDr.SelectedIndex = i;
                    if (YearsalaryDr.SelectedItem.Value.ToString().TrimEnd(null) == app.YearSalary.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 户籍所在地
                for (int i = 0; i < this.HomeplaceDr.Items.Count; i++)
                {
                    HomeplaceDr.SelectedIndex = i;
                    if (HomeplaceDr.SelectedItem.Value.ToString().TrimEnd(null) == app.HomePlace.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                // The channel name is shown in the text box, while the id goes to hchannelid,
                // which creatapp reads back.
                if (app.ReqChannelID.ToString() != "")
                {
                    this.txtchannel.Text = CodeClass.GetChannelName(app.ReqChannelID.ToString());
                    this.hchannelid.Value = app.ReqChannelID.ToString();
                }
                #region 政治面貌
                for (int i = 0; i < this.Zhengzi.Items.Count; i++)
                {
                    Zhengzi.SelectedIndex = i;
                    if (Zhengzi.SelectedItem.Value.ToString().TrimEnd(null) == app.PoliticCode.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 家庭出身
                {
                    for (int i = 0; i < this.JiaTingChusheng.Items.Count; i++)
                    {
                        JiaTingChusheng.SelectedIndex = i;
                        if (JiaTingChusheng.SelectedItem.Value.ToString().TrimEnd(null) == app.FamilyCode.TrimEnd(null))
                            break;
                    }
                }
                #endregion
                #region 个人成份
                for (int i = 0; i < this.Chengfen.Items.Count; i++)
                {
                    Chengfen.SelectedIndex = i;
                    if (Chengfen.SelectedItem.Value.ToString().TrimEnd(null) == app.IngredientCode.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 相关民族
                for (int i = 0; i < this.MinZu.Items.Count; i++)
                {
                    MinZu.SelectedIndex = i;
                    if (MinZu.SelectedItem.Value.ToString().TrimEnd(null) == app.Nation.ToString().TrimEnd(null))
                        break;
                }
                #endregion
                #region 食谱信息
                // An empty food type id selects the blank first item directly instead of scanning.
                if (app.FFoodTypeID.ToString() == "") FFoodTypeDr.SelectedIndex = 0;
                else
                {
                    for (int i = 0; i < this.FFoodTypeDr.Items.Count; i++)
                    {
                        FFoodTypeDr.SelectedIndex = i;
                        if (FFoodTypeDr.SelectedItem.Value.ToString().TrimEnd(null) == app.FFoodTypeID.ToString().TrimEnd(null))
                            break;
                    }
                }

                #endregion
                // Both get the joined names; txtPosition is what creatapp sends as the last
                // parameter.
                originposnames.Value = posnames;
                txtPosition.Text = posnames;
                lookup.Visible = false;
                // A stored applicant is opened in view mode with the position lookup hidden.
                flag = "view";

                // Plain text fields are copied straight from the stored record; Birthday goes into
                // a hidden input that BtnOk_Click and creatapp read back as text.
                Name.Text = app.AppName;
                IdcardCode.Text = app.IDCard;
                Birthday.Value = app.Birthday;
                Tel.Text = app.Tel;
                Address.Text = app.Address;
                Email.Text = app.EMail;

                PastName.Text = app.EverName;
                JiGuan.Text = app.NativePlace;
                ChuShengdi.Text = app.BirthPlace;
                PostCode.Text = app.PostCode;
                // DateTime.MinValue stands for no recorded date, so the hidden field stays empty
                // as Page_Load left it.
                if (app.AttendWorkTime != DateTime.MinValue)
                {
                    hdBeginWorkTime.Value = app.AttendWorkTime.ToString();
                }
                // Shown as text; on save, creatapp turns an emptied box back into "0".
                ContinuWorkTime.Text = app.ContinueWorkTime.ToString();
                Ziyeleibie.Text = app.WorkTitle;
                CurrentTrade.Text = app.NowWorkSpeciality;
                ForiginName.Text = app.ForiginName;
                // A stored age above 0 is shown as it is. Otherwise, as in creatapp, it is worked
                // out from the birth date.
                if (app.Age > 0)
                {
                    Age.Text = app.Age.ToString();
                }
                else if (app.Birthday != "")
                {
                    // Same rule as in creatapp: for someone born 30 calendar years ago whose
                    // birthday is still to come this year, DiffYear starts at 30, adding 30 years
                    // lands after today, so 29 is shown.
                    DateTime BirthDate = DateTime.Parse(app.Birthday);
                    int DiffYear = System.DateTime.Now.Year - BirthDate.Year;
                    if (BirthDate.AddYears(DiffYear) > System.DateTime.Today)
                        DiffYear--;
                    Age.Text = DiffYear.ToString();
                }
                CompanyTel.Text = app.CompanyTel;
                HomeTel.Text = app.HomeTel;
                PassportID.Text = app.Passport;
                // The title name is looked up for display, while hjobtitle keeps the id that
                // creatapp saves.
                if (app.JobTitle.ToString() != "")
                {
                    JobTitle.Text = CodeClass.GetJobTitleName(app.JobTitle.ToString().Trim());
                    this.hjobtitle.Value = app.JobTitle.ToString();
                }
                #region "从属行业"
                // Guid-valued lists are scanned only when a value is stored; an empty Guid leaves
                // the blank first item selected.
                if (app.TradeSimilarity != Guid.Empty)
                {
                    for (int i = 0; i < this.drpTradeSimilarity.Items.Count; i++)
                    {
                        drpTradeSimilarity.SelectedIndex = i;
                        if (drpTradeSimilarity.SelectedItem.Value == app.TradeSimilarity.ToString())
                            break;
                    }
                }
                #endregion
                #region "相同职位"
                if (app.PositionSimilarity != Guid.Empty)
                {
                    for (int i = 0; i < this.drpPositionSimilarity.Items.Count; i++)
                    {
                        drpPositionSimilarity.SelectedIndex = i;
                        if (drpPositionSimilarity.SelectedItem.Value == app.PositionSimilarity.ToString())
                            break;
                    }
                }
                #endregion
                #region 血型
                if (app.BloodType != Guid.Empty)
                {
                    for (int i = 0; i < this.drpbloodtype.Items.Count; i++)
                    {
                        drpbloodtype.SelectedIndex = i;
                        if (drpbloodtype.SelectedItem.Value == app.BloodType.ToString())
                            break;
                    }
                }
                #endregion
                // The remaining stored values are shown through ToString, and creatapp sends the
                // boxes' text back unchanged on save.
                txtrecommender.Text = app.Recommender.ToString();
                txtnumber.Text = app.Number.ToString();
                txtremark1.Text = app.Remark1.ToString();

                txtrecommenderphone.Text = app.FRecommenderPhone.ToString();
                txtrecommenderplace.Text = app.FRecommenderPlace.ToString();
                txtrecommenderrelation.Text = app.FRecommenderRelation.ToString();

                txtFNowAbode.Text = app.FNowAbode.ToString();
                // Removes the text ".00", so a stored 172.00 shows as 172, while 65.50 is left as
                // it is.
                txtFStature.Text = app.FStature.ToString().Replace(".00", "");
                txtFWeight.Text = app.FWeight.ToString().Replace(".00", "");
                hdFGetCPTime.Value = app.FGetCPTime.ToString();
                txtFFilePlace.Text = app.FFilePlace.ToString();
                txtFMerit.Text = app.FMerit.ToString();
                txtFHobby.Text = app.FHobby.ToString();
                txtFApplyReason.Text = app.FApplyReason.ToString();
                // Only the stored text "1" checks the box; creatapp writes 1 or 0 back.
                if (app.FPledge.ToString() == "1")
                {
                    FPledge.Checked = true;
                }
                else
                {
                    FPledge.Checked = false;
                }
                txtFOtherApplyPos.Text = app.FOtherApplyPos.ToString();
                // Dates go into hidden inputs as ToString text; BtnOk_Click parses hdFApplyDate
                // again before saving.
                hdFApplyDate.Value = app.FApplyDate.ToString();
                hdBDDate.Value = app.FBDDate.ToString();

                #region "备用二"
                // Same guarded scan as the other Guid-valued lists.
                if (app.Remark2 != Guid.Empty)
                {
                    for (int i = 0; i < this.drpremark2.Items.Count; i++)
                    {
                        drpremark2.SelectedIndex = i;
                        if (drpremark2.SelectedItem.Value == app.Remark2.ToString())
                            break;
                    }
                }
                #endregion
                #region "照片"
                // A photo is shown only when exactly one row comes back; with none or several, the
                // default picture stays. A null FID returns early, which skips nothing further,
                // since this is the last step.
                DataTable dtPhoto = Photo.GetInfoByApplicantID(new Guid(Request.QueryString["ApplicantID"]));
                if (dtPhoto.Rows.Count == 1)
                {
                    if (dtPhoto.Rows[0]["FID"] is DBNull)
                        return;
                    ImgPhoto.ImageUrl = GetPhotoUrl(dtPhoto.Rows[0]["FID"].ToString());
                    PhotoID = dtPhoto.Rows[0]["FID"].ToString();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("初始化失败!", "009039044446"), ex.Message));
            }
        }
        #region "照片"

        /// <summary>
        /// Builds a relative link to ApplicantPhoto.aspx with the photo row id, used as the image
        /// source.
        /// </summary>
        private string GetPhotoUrl(string id)
        {
            return "ApplicantPhoto.aspx?ID=" + id;
        }
        #endregion
        #endregion
        #region 面试信息的维护
        /// <summary>
        /// 修改面试信息
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="status"></param>
        private void UpdateCommonInterview(string appid, int status)
        {
            // Links positions to an applicant through interview records. When selectedposids is
            // set and activityids, applydates and delflags are all non-empty, each position is
            // paired by index with its activity, date and flag: a position not yet linked is
            // created when its flag is "1", and a linked one is updated when its flag is "1" or
            // deleted otherwise. When any of those three lists is empty, every selected position
            // gets a new record dated now with status 8, with no check for an existing link. Ids
            // from otherpositionids then get the same status-8 record unless already linked.
            string ApplicantID = appid;
            string[] positionids;
            string[] activityid;
            string[] applydate;
            string[] delflag;
            int i = 0;
            InterView iv;
            // Status for new records created with flag "1"; creatapp derives it from the pageflag
            // request value.
            int Phase = status;
            try
            {
                // When selectedposids is empty, only the otherpositionids step below runs.
                if (((this.selectedposids.Value != "")) && ((this.selectedposids.Value != String.Empty)))
                {
                    // After splitting on commas, the activity, date and flag lists need at least
                    // as many entries as there are positions; a shorter list raises an index
                    // error, which the catch below turns into a warning. Records saved before the
                    // error stay saved, since each Save stands alone.
                    positionids = this.selectedposids.Value.Split(new char[] { ',' });
                    activityid = this.activityids.Value.Split(new char[] { ',' });
                    applydate = this.applydates.Value.Split(new char[] { ',' });
                    delflag = this.delflags.Value.Split(new char[] { ',' });
                    if ((this.applydates.Value != "") && (this.delflags.Value != "") && (this.activityids.Value != ""))
                    {
                        for (i = 0; i < positionids.Length; i++)
                        {
                            // IsHasPosition decides between creating a new record and changing or
                            // removing the existing one.
                            if (!Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsHasPosition(ApplicantID, positionids[i].ToString()))
                            {

                                if (delflag[i] == "1")   //新增
                                {
                                    iv = new InterView();
                                    iv.ID = Guid.NewGuid();
                                    iv.ApplicantID = new Guid(ApplicantID);
                                    iv.PositionID = new Guid(positionids[i].ToString());
                                    // An empty activity or the text "no" leaves ActivityID unset.
                                    if ((activityid[i] != null) && (activityid[i] != String.Empty) && activityid[i] != "no")
                                    {
                                        iv.ActivityID = new Guid(activityid[i].ToString());
                                    }
                                    if ((applydate[i] != "") || (applydate[i] != String.Empty))
                                    {
                                        iv.ApplicantDate = DateTime.Parse(applydate[i].ToString());
                                    }
                                    else
                                    {
                                        iv.ApplicantDate = System.DateTime.Now;
                                    }
                                    iv.Status = Phase;
                                    iv.Save();
                                }
                            }
                            else
                            {
                                if (delflag[i] == "1")
                                {

                                    // The activity id is passed as raw text, while the date is
                                    // parsed here, so an empty date entry throws.
                                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.InterviewUpdate(new Guid(ApplicantID),
                                    new Guid(positionids[i]), activityid[i], DateTime.Parse(applydate[i]));
                                }
                                else
                                {
                                    //删除
                                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.InterviewDelete(new Guid(ApplicantID),
                                    new Guid(positionids[i]));
                                }
                            }
                        }
                    }
                    else   //没有提交更改action与Applytime
                    {
                        for (i = 0; i < positionids.Length; i++)
                        {
                            iv = new InterView();
                            iv.ID = Guid.NewGuid();
                            iv.ApplicantID = new Guid(ApplicantID);
                            iv.PositionID = new Guid(positionids[i].ToString());
                            iv.ApplicantDate = System.DateTime.Now;
                            // Positions added without action data get the fixed status 8 and the
                            // current time, whatever phase creatapp passed in.
                            iv.Status = 8;
                            iv.Save();
                        }
                    }
                }
                if ((this.otherpositionids.Value != "") || (this.otherpositionids.Value != String.Empty))
                {
                    string[] otherpositionid = this.otherpositionids.Value.Split(new char[] { ',' });

                    foreach (string eachpositonid in otherpositionid)
                    {
                        // Skips positions already linked, so saving the same other ids again adds
                        // no duplicate records.
                        if (!Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.IsHasPosition(ApplicantID, eachpositonid))
                        {
                            iv = new InterView();
                            iv.ID = Guid.NewGuid();
                            iv.ApplicantID = new Guid(ApplicantID);
                            iv.PositionID = new Guid(eachpositonid);
                            iv.ApplicantDate = System.DateTime.Now;
                            iv.Status = 8;
                            iv.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so creatapp still returns the applicant id
                // and BtnOk_Click goes on to write its navigation script.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
            }
        }
        #endregion
        #region 保存应聘人员的基本信息
        /// <summary>
        /// 创建应聘人员
        /// </summary>
        private Guid creatapp()
        {
            // Saves the form as an applicant and returns its id. When anything throws, it shows a
            // warning and returns Guid.Empty, which BtnOk_Click uses to stop. A non-empty
            // ApplicantID in the query string selects the edit path; otherwise a new applicant is
            // added.
            try
            {
                int phase = 0;
                // The phase handed to UpdateCommonInterview depends on the pageflag: "filtrate"
                // gives 0, "interview" gives 2, "hive" gives 8, and any other value or none keeps
                // 0.
                switch (Request["pageflag"])
                {
                    case "filtrate":
                        phase = 0;
                        break;
                    case "interview":
                        phase = 2;
                        break;
                    case "hive":
                        phase = 8; break;
                    default:
                        break;
                }
                string strills = Name.Text;
                string strIDCode = IdcardCode.Text;
                string strOfficeTel = Tel.Text;
                string strHomeAddress = Address.Text;
                string strHomeMail = Email.Text;
                // The sex list has no blank item, so a value is always selected; a value that is
                // not an integer throws and fails the save.
                int Sex = int.Parse(SexDr.SelectedItem.Value);
                string Birthdayvalue = Birthday.Value;
                string Nation = "";
                // For each optional list, the empty first item yields "", and a chosen code has
                // its trailing whitespace removed.
                if (NationalityDr.SelectedItem.Value != "")
                {
                    Nation = NationalityDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string Marray = "";
                if (MarrayDr.SelectedItem.Value != "")
                {
                    Marray = MarrayDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string Income = "";
                if (YearsalaryDr.SelectedItem.Value != "")
                {
                    Income = YearsalaryDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string HomePalce = "";
                if (HomeplaceDr.SelectedItem.Value != "")
                {
                    HomePalce = HomeplaceDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string NowAbode = txtFNowAbode.Text.ToString().Trim();

                string Worktime = "";
                if (WorktimeDr.SelectedItem.Value != "")
                {
                    Worktime = WorktimeDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string HukouProperty = "";
                if (HukouDr.SelectedItem.Value != "")
                {
                    HukouProperty = HukouDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string Health = "";
                if (HealthDr.SelectedItem.Value != "")
                {
                    Health = HealthDr.SelectedItem.Value.ToString().TrimEnd(null);
                }
                string strchannelid = "";
                strchannelid = this.hchannelid.Value.ToString();
                string strchanneltype = "";
                if (strchannelid != "")
                {
                    // The channel type is looked up only when a channel id was chosen; otherwise
                    // both channel values are sent as "".
                    strchanneltype = CodeClass.GetChannelType(strchannelid);
                }
                // Category 0 or 1 from the type list; it is used only when a new applicant is
                // added, since the edit path reads the stored category instead.
                int Pcategory = int.Parse(applytypeDrp.SelectedItem.Value.ToString());
                //'又名
                string PastName = this.PastName.Text;
                //籍贯
                string JiGuan = this.JiGuan.Text;
                //出生地
                string ChuShengdi = this.ChuShengdi.Text;
                //邮政编码
                string PostCode = this.PostCode.Text;
                //政治面貌
                string Zhengzi = "";
                if (this.Zhengzi.SelectedItem.Value != "")
                {
                    Zhengzi = this.Zhengzi.SelectedItem.Value.ToString().TrimEnd(null);
                }
                //家庭出身
                string JiaTingChusheng = "";
                if (this.JiaTingChusheng.SelectedItem.Value != "")
                {
                    JiaTingChusheng = this.JiaTingChusheng.SelectedItem.Value.ToString().TrimEnd(null);
                }
                //个人成份
                string Chengfen = "";
                if (this.Chengfen.SelectedItem.Value != "")
                {
                    Chengfen = this.Chengfen.SelectedItem.Value.ToString().TrimEnd(null);
                }
                //职业类别
                string Ziyeleibie = this.Ziyeleibie.Text;
                //参加工作时间
                string ShenGongZuoShiJian = this.hdBeginWorkTime.Value;
                //连续工龄
                string ContinuWorkTime;
                // An empty box is sent as "0" rather than as an empty string.
                if (this.ContinuWorkTime.Text == "")
                {
                    ContinuWorkTime = "0";
                }
                else
                {
                    ContinuWorkTime = this.ContinuWorkTime.Text;
                }
                //现从事专业
                string ZhuangYe = this.CurrentTrade.Text;
                //公司电话
                string CompanyTel1 = this.CompanyTel.Text.ToString().Trim();
                string HomeTel1 = this.HomeTel.Text.ToString().Trim();
                #region 年龄 被用于各种比较 不可以返回null值
                int txtAge = 0;

                // An entered age is parsed with int.Parse, so non-numeric text throws and fails
                // the save; with no entered age and no birth date, the age stays 0.
                if (this.Age.Text.ToString() == "")
                {
                    if (Birthday.Value != "")
                    {
                        // One year less when this year's birthday has not yet come.
                        DateTime BirthDate = DateTime.Parse(Birthday.Value.ToString());
                        // Example: a birth year 40 years back with the birthday later this year
                        // gives 40, adding 40 years lands after today, so the age becomes 39.
                        txtAge = System.DateTime.Now.Year - BirthDate.Year;
                        if (BirthDate.AddYears(txtAge) > System.DateTime.Today)
                            txtAge--;
                    }
                }
                else
                {
                    txtAge = int.Parse(Age.Text.ToString());
                }
                #endregion
                string txtPassport = PassportID.Text.ToString().Trim();
                string jobtitleid = hjobtitle.Value;
                string txtForiginName = this.ForiginName.Text.ToString().Trim();
                string strMZID = MinZu.SelectedItem.Value.ToString().Trim();
                // Values from the Guid-based lists are taken as they are, so their blank items
                // send an empty string.
                string Tradeesimid = drpTradeSimilarity.SelectedItem.Value.ToString();
                string Posesimid = drpPositionSimilarity.SelectedItem.Value.ToString();
                string txtrcmder = txtrecommender.Text.ToString();
                string drpbloodtype1 = drpbloodtype.SelectedItem.Value.ToString();
                string txtnumber1 = txtnumber.Text.ToString();
                string drpremark21 = drpremark2.SelectedItem.Value.ToString();
                string txtremark11 = txtremark1.Text.ToString();
                string txtrecommenderphone1 = txtrecommenderphone.Text.ToString();
                string txtrecommenderplace1 = txtrecommenderplace.Text.ToString();
                string txtrecommenderrelation1 = txtrecommenderrelation.Text.ToString();
                string FStature = txtFStature.Text.ToString().Trim();
                string FWeight = txtFWeight.Text.ToString().Trim();
                string FGetCPTime = hdFGetCPTime.Value;
                string FFilePlace = txtFFilePlace.Text.ToString();
                string FMerit = txtFMerit.Text.ToString();
                string FHobby = txtFHobby.Text.ToString();
                string FApplyReason = txtFApplyReason.Text.ToString();
                string FFoodTypeID = this.FFoodTypeDr.SelectedItem.Value.ToString().Trim();
                string FOtherApplyPos = txtFOtherApplyPos.Text.ToString();
                string FApplyDate = hdFApplyDate.Value;
                string FBDDate = hdBDDate.Value;
                string Position = txtPosition.Text;

                // The array is passed as a whole to Applicant.Update or Applicant.AddApplicant, so
                // its order is the only link between each value and its field; inserting, removing
                // or moving an entry shifts every value after it. Two slots are always sent as
                // literal empty strings. Height and weight go as a boxed 0 when left empty and as
                // text otherwise, and the pledge goes as 1 or 0.
                object[] paralist = new object[]{strills,		//--姓名
		strIDCode,		//--身份证件号码
		strOfficeTel,		//--联系电话(办公室)
		strHomeAddress,	//--联系地址
		strHomeMail,		//--E-mail地址
		Sex, //--性别			
		Birthdayvalue,	//--出生日期		
		Nation,		//--国籍/地区
		Marray,		//--婚姻状况
		Income,		//--期望年薪
		HomePalce,		//--户籍所在地		
		Worktime,		//--期望工作时间		
		HukouProperty,	//--户口性质
		Health,	//--健康状况
		strchannelid,	   //--
                PastName,//--又名
		JiGuan,		//--户籍地址                                          
		ChuShengdi,	//--出生地                                           
		PostCode,		    //--邮政编码                                           
		Zhengzi,//--政治面貌(代码)                                    
		JiaTingChusheng,//--家庭出身(代码)
		Chengfen,		//--个人成分                             
		Ziyeleibie,  //--职业类型 
		ShenGongZuoShiJian,//--参加工作时间                         
		ContinuWorkTime,   //--连续工龄                             
		ZhuangYe,		//--现从事专业                           
		strMZID,         //--民族                                          
		CompanyTel1,		//--公司电话                                          
		HomeTel1,		//--家庭电话                                          
		txtAge, //--年龄                                                                           
		txtPassport, //--护照号                                         
		jobtitleid, //--职称
		txtForiginName, //--原文姓名 
		Tradeesimid, //--从属行业
		Posesimid, //--相同职位  
                "", //--爱好                                        
		txtrcmder, //--推荐人                                         
		drpbloodtype1, //--血型id                                         
		"", //--备注1  
                txtnumber1, //--人才号     
                txtremark11, //--备注2 
		drpremark21, //--备用二
		strchanneltype,//--来源渠道类型
                txtrecommenderphone1,//应聘人：推荐人电话
		txtrecommenderplace1,//应聘人：推荐人单位
		txtrecommenderrelation1,//应聘人：与推荐人关系
		NowAbode,//--现住地
		FStature == "" ? (object)0 : FStature,//--应聘人：身高
		FWeight == "" ? (object)0 : FWeight,//--应聘人：体重
		FGetCPTime,//--应聘人：职称取的日期
		FFilePlace,//--应聘人：档案存放地
		FMerit,//--应聘人：应聘人特长
		FHobby,//--应聘人：兴趣爱好
		FApplyReason,//--应聘人：应聘原因
		FFoodTypeID,//--食谱种类
		FPledge.Checked ? 1 : 0,//--应聘人：承若                                                        
		FOtherApplyPos,//--应聘人：其他北京应聘的职务                              
		FApplyDate,//--应聘人：应聘日期                                    
		FBDDate,//--应聘人：提交报到日期 
		Position};//--其他应聘职位

                // Edit path: the record is updated first, and positions are linked again only when
                // either hidden id list is non-empty.
                if (base.Request.QueryString["ApplicantID"] != null && base.Request.QueryString["ApplicantID"] != "")
                {
                    Guid ApplicantID = new Guid(Request.QueryString["ApplicantID"]);
                    Applicant.Update(ApplicantID, paralist);
                    if (this.selectedposids.Value != "" || this.otherpositionids.Value != "")
                    {
                        // Without other ids, the position list is the selected ids alone.
                        string[] Sposids = this.selectedposids.Value.ToString().Split(new char[] { ',' });
                        // The category is read from the stored applicant rather than from the
                        // drop-down, which initinfo locks for existing records.
                        Applicant ssApp = new Applicant(ApplicantID);
                        if (ssApp.PersonalCategory == 1)
                        {
                            // The candidate state from phaseDrp is used, with "1" when its blank
                            // item is selected.
                            string phases = phaseDrp.SelectedItem.Value.ToString();
                            if (phases == "")
                            {
                                phases = "1";
                            }
                            if (this.otherpositionids.Value != "")
                            {
                                // Other ids are appended after the selected ones, so "a,b" and "c"
                                // give a, b, c.
                                string sspos = this.selectedposids.Value.ToString() + "," + this.otherpositionids.Value.ToString();
                                Sposids = sspos.Split(new char[] { ',' });
                            }
                            Applicant.AddApplicantToHighType(Request.QueryString["ApplicantID"].ToString(), Sposids, int.Parse(phases));
                        }
                        else
                        {
                            UpdateCommonInterview(ApplicantID.ToString(), phase);
                        }
                    }
                    // The existing id is returned, so BtnOk_Click navigates just as it does for a
                    // new record.
                    return ApplicantID;
                }
                else
                {
                    // Add path: the new id comes from Applicant.AddApplicant, which receives the
                    // category from the type list.
                    Guid id = Applicant.AddApplicant(paralist, Pcategory);
                    if (this.selectedposids.Value != "" || this.otherpositionids.Value != "")
                    {
                        string[] Sposids = this.selectedposids.Value.ToString().Split(new char[] { ',' });
                        // The type is read from the drop-down here, since the applicant was only
                        // just created.
                        if (applytypeDrp.SelectedItem.Value.ToString() == "1")
                        {
                            string phases = phaseDrp.SelectedItem.Value.ToString();
                            if (phases == "")
                            {
                                phases = "1";
                            }
                            if (this.otherpositionids.Value != "")
                            {
                                string sspos = this.selectedposids.Value.ToString();
                                // If the selected id text is longer than 10 characters, the other
                                // ids are appended; otherwise the other ids are used alone. With
                                // selected "" and other "c,d", the list is c, d.
                                if (sspos.Length > 10)
                                {
                                    sspos += "," + this.otherpositionids.Value.ToString();
                                }
                                else
                                {
                                    sspos = this.otherpositionids.Value.ToString();
                                }
                                Sposids = sspos.Split(new char[] { ',' });
                            }
                            Applicant.AddApplicantToHighType(id.ToString(), Sposids, int.Parse(phases));
                        }
                        else
                        {
                            UpdateCommonInterview(id.ToString(), phase);
                        }
                    }
                    // BtnOk_Click puts this id into the details URL when addother is checked.
                    return id;
                }
            }
            catch (Exception ex)
            {
                // Covers failures from parsing, from the update or add, and from the high-category
                // linking; the message is registered, and Guid.Empty tells BtnOk_Click not to
                // navigate.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("保存失败!", "009039044709"), ex.Message));
                return Guid.Empty;
            }


        }
        #endregion
    }

}
