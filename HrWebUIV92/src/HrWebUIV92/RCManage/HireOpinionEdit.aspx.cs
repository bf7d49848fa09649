/*
 * Loads and saves the review opinions that several hiring stages record for one applicant, all on
 * one edit page. On every request Page_Load reads an area setting table. For each stage whose flag
 * is "1", it copies that stage's caption texts into protected string fields. On the first request
 * only, it also fills the applicant header, the shared opinion dropdowns, the hour and minute
 * dropdowns and the certificate lists, then copies each enabled stage's stored record into the
 * controls. Hidden inputs carry the applicant and interview IDs, the appraiser IDs and the dates
 * across postbacks, and the save button runs do_save, which rereads the setting and writes each
 * enabled stage back.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// Page class whose controls are declared in the markup. It covers seven stages: CEO approve,
    /// user dept, office, related dept, HR initial, HR and register. Each stage follows the same
    /// pattern: a _Desc method reads its captions, an Init_*Time method fills its hour and minute
    /// lists, a loader copies the stored record into the controls, and a Save method writes the
    /// controls back.
    /// </summary>
    public class HireOpinionEdit : Kingdee.HR.Base.KDBasePage
	{		
        /// <summary>
        /// HR initial stage controls. InitHRInit fills the opinion dropdown, the reason box and the
        /// appraiser's name, unit and position boxes, and SaveHRInit reads the same controls back.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dllhrinitopinion;
        protected System.Web.UI.WebControls.TextBox txthrinitreason;
        protected System.Web.UI.WebControls.CheckBox ckcheckidcard;
        protected System.Web.UI.WebControls.CheckBox ckcheckdegree;
        protected System.Web.UI.WebControls.CheckBox ckcheckpositiontitle;
        protected System.Web.UI.WebControls.CheckBox ckckeckdimission;
        protected System.Web.UI.WebControls.CheckBox ckcheckdaiye;
        protected System.Web.UI.WebControls.CheckBox ckcheckwugongxuke;
        protected System.Web.UI.WebControls.CheckBox ckcheckshangganzheng;
        protected System.Web.UI.WebControls.TextBox txthrinitappraiser;
        protected System.Web.UI.WebControls.TextBox txthrinitdept;
        protected System.Web.UI.WebControls.TextBox txthrinitpos;
        /// <summary>
        /// User dept stage controls. txtusedeptplanposition only shows a position name; the planned
        /// position ID itself travels in hdusedeptplanpositionid.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlusedeptopinion;
        protected System.Web.UI.WebControls.TextBox txtusedeptreason;
        protected System.Web.UI.WebControls.TextBox txtusedeptplanposition;
        protected System.Web.UI.WebControls.TextBox txtusedeptplandate;
        protected System.Web.UI.WebControls.TextBox txtusedeptother;
        protected System.Web.UI.WebControls.TextBox txtusedeptappraiser;
        protected System.Web.UI.WebControls.TextBox txtusedept;
        protected System.Web.UI.WebControls.TextBox txtusedeptpos;
        /// <summary>
        /// Related dept stage controls, loaded by InitRelateDept and written by SaveRelateDept.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlrelatedeptopinion;
        protected System.Web.UI.WebControls.TextBox txtrelatedeptreason;
        protected System.Web.UI.WebControls.TextBox txtrelatedeptappraiser;
        protected System.Web.UI.WebControls.TextBox txtrelatedept;
        protected System.Web.UI.WebControls.TextBox txtrelatedeptpos;
        /// <summary>
        /// HR stage controls. On save, txthrtrytime and txthrcontracttime are parsed as int, and
        /// the two salary boxes and the traffic fee box as decimal. txthrcontracttype ends up
        /// showing the contract name, while the contract type ID is kept in hdhrcontractid.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txthrsurveyresult;
        protected System.Web.UI.WebControls.DropDownList dllhropinion;
        protected System.Web.UI.WebControls.TextBox txthrreason;
        protected System.Web.UI.WebControls.CheckBox Checkbox1;
        protected System.Web.UI.WebControls.CheckBox Checkbox2;
        protected System.Web.UI.WebControls.CheckBox Checkbox3;
        protected System.Web.UI.WebControls.CheckBox Checkbox4;
        protected System.Web.UI.WebControls.CheckBox Checkbox5;
        protected System.Web.UI.WebControls.CheckBox Checkbox6;
        protected System.Web.UI.WebControls.CheckBox Checkbox7;
        protected System.Web.UI.WebControls.TextBox txthrtrytime;
        protected System.Web.UI.WebControls.TextBox txthrcontracttime;
        protected System.Web.UI.WebControls.TextBox txthrpositionsalary;
        protected System.Web.UI.WebControls.TextBox txthrappraisesalary;
        protected System.Web.UI.WebControls.TextBox txthrcontracttype;
        protected System.Web.UI.WebControls.TextBox txthrtrafficfee;
        protected System.Web.UI.WebControls.TextBox txthrother;
        protected System.Web.UI.WebControls.TextBox txthrdeptappraiser;
        protected System.Web.UI.WebControls.TextBox txthrdept;
        protected System.Web.UI.WebControls.TextBox txthrdeptpos;
        /// <summary>
        /// Office stage controls, loaded by InitOfficeDrt and written by SaveOfficeDrt.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dllofficeopinion;
        protected System.Web.UI.WebControls.TextBox txtofficereason;
        protected System.Web.UI.WebControls.TextBox txtofficeappraiser;
        protected System.Web.UI.WebControls.TextBox txtofficedept;
        protected System.Web.UI.WebControls.TextBox txtofficepos;
        /// <summary>
        /// CEO approve stage controls, loaded by InitCEOApprove and written by SaveCEOApprove.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dllceoopinion;
        protected System.Web.UI.WebControls.TextBox txtceoreason;
        protected System.Web.UI.WebControls.TextBox txtceoappraiser;
        protected System.Web.UI.WebControls.TextBox txtceodept;
        protected System.Web.UI.WebControls.TextBox txtceopos;
        /// <summary>
        /// Register stage controls. The position and dept boxes are derived from the register
        /// position ID, ddlregistermentor holds the FHasMentorContract value, and the three mentor
        /// boxes are filled from an Employee lookup.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtregisterdept;
        protected System.Web.UI.WebControls.TextBox txtregisterposition;
        protected System.Web.UI.WebControls.TextBox txtregistercontract;
        protected System.Web.UI.WebControls.TextBox txtregistercontractperiod;
        protected System.Web.UI.WebControls.DropDownList ddlregistermentor;
        protected System.Web.UI.WebControls.TextBox txtmentor;
        protected System.Web.UI.WebControls.CheckBox ckregisteridcard;
        protected System.Web.UI.WebControls.CheckBox ckregisterdegree;
        protected System.Web.UI.WebControls.CheckBox ckregisterpositiontitle;
        protected System.Web.UI.WebControls.CheckBox ckregisterdimission;
        protected System.Web.UI.WebControls.CheckBox ckregisterdaiye;
        protected System.Web.UI.WebControls.CheckBox ckregisterwugongxuke;
        protected System.Web.UI.WebControls.CheckBox ckregistershangganzheng;
        protected System.Web.UI.WebControls.TextBox txtregisterappraiser;
        protected System.Web.UI.WebControls.TextBox txtregisterappraiserdept;
        protected System.Web.UI.WebControls.TextBox txtregisterpos;
        /// <summary>
        /// Applicant header boxes, filled by InitApplicant for display; no Save method reads them.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtapplicantname;
        protected System.Web.UI.WebControls.TextBox txtapplydept;
        protected System.Web.UI.WebControls.TextBox txtapplyposition;
        protected System.Web.UI.WebControls.TextBox txtmentordept;
        protected System.Web.UI.WebControls.TextBox txtmentorposition;
        /// <summary>
        /// Per-stage flags. Each is set to "0" on the first request and then to "1" for every stage
        /// enabled at that time. This class never reads them back, so they only carry that state in
        /// the posted form.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregister;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdceoapprove;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrinit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhr;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hduserdept;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdrelatedept;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdofficedrt;
        /// <summary>
        /// Applicant and interview IDs, copied from the query string on the first request. Every
        /// loader and Save method parses them with new Guid, so a blank or non-GUID value throws
        /// FormatException.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdapplicantid;
        /// <summary>
        /// Copied from the query string on the first request; nothing else in this class reads it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdapplicanttype;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdinterviewid;
        /// <summary>
        /// In each fen/miao pair, the fen list holds the hour (values "00" to "23") and the miao
        /// list holds the minute ("00" to "59"). On save they replace the time part of the date
        /// kept in the matching hidden field.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dllhrinitfen;
        protected System.Web.UI.WebControls.DropDownList dllhrinitmiao;
        protected System.Web.UI.WebControls.DropDownList ddluserdeptfen;
        protected System.Web.UI.WebControls.DropDownList ddluserdeptmiao;
        protected System.Web.UI.WebControls.DropDownList ddlrelatedeptfen;
        protected System.Web.UI.WebControls.DropDownList ddlrelatedeptmiao;
        protected System.Web.UI.WebControls.DropDownList ddlhrfen;
        protected System.Web.UI.WebControls.DropDownList ddlhrmiao;
        protected System.Web.UI.WebControls.DropDownList ddlofficefen;
        protected System.Web.UI.WebControls.DropDownList ddlofficemiao;
        protected System.Web.UI.WebControls.DropDownList ddlceofen;
        protected System.Web.UI.WebControls.DropDownList ddlceomiao;
        protected System.Web.UI.WebControls.DropDownList ddlregfen;
        protected System.Web.UI.WebControls.DropDownList ddlregmiao;
        /// <summary>
        /// Hidden date texts. For the appraise dates, only the date part is used on save, with the
        /// time taken from the dropdowns. The plan and register dates are parsed whole.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hduserdeptappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrinitappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdrelateappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdofficeappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdceoappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregregisterdate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrplanregisterdate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregappraisedate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hduserdeptplandate;
        /// <summary>
        /// Appraiser IDs written as GUID strings by the loaders. On save, a blank value leaves the
        /// record's FAppraiserID as it was.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrinitappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hduserdeptappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdrelatedeptappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdofficeappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdceoappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrappraiserid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregisterappraiserid;
        /// <summary>
        /// The HR contract type ID, plus the register position, contract and mentor IDs. Each Save
        /// method applies these only when they are non-blank.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdhrcontractid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdusedeptplanpositionid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregisterpositionid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregistercontractid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdregistermentorid;
        /// <summary>
        /// The three certificate lists share one source. Items are ticked on load from each stage's
        /// saved certificate rows, and the ticked values are collected on save.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList cbxListHrinit;
        protected System.Web.UI.WebControls.CheckBoxList cbxListHr;
        protected System.Web.UI.WebControls.CheckBoxList cbxListRegister;
        protected System.Web.UI.WebControls.LinkButton lbsave;

        /// <summary>
        /// Set only on the first request, from the query string. A new page instance is built per
        /// request, so these are null on postbacks, and later code reads the hidden fields instead.
        /// </summary>
        protected string appid;
        protected string interviewid;
        /// <summary>
        /// True only when the query string's mode is exactly "HumanManage" on the first request;
        /// false otherwise, including on every postback.
        /// </summary>
        protected bool IsFromHumanManage;

        //申报类型[1-总经理申报，2-用人部门-申报，3-办事处申报，4-相关部门，5-HR初审，6-HR专员,7-登记]
        protected string ceotablename = "";//总经理申报表名
        /// <summary>
        /// Caption fields, filled on every request by the _Desc methods from each stage's
        /// GetTableInfo hashtable. This class does not read them; because they are protected, the
        /// page markup can.
        /// </summary>
        protected string ceoopinion = "";
        protected string ceoreason="";
        protected string ceodept="";
        protected string ceoappraiser="";
        protected string ceopos="";
        protected string ceoappraisedate="";

        protected string hrinittablename = "";//人力资源初审表名
        protected string hrinitopinion = "";
        protected string hrinitreason="";
        protected string hrinitdept="";
        protected string hrinitappraiser="";
        protected string hrinitpos="";
        protected string hrinitappraisedate="";

        protected string hrtablename = "";//人力资源专员表名
        protected string hropinion = "";
        protected string hrreason = "";
        protected string hrdept = "";
        protected string hrappraiser = "";
        protected string hrpos = "";
        protected string hrappraisedate = "";
        /// <summary>
        /// Extra HR captions. Note that InitHR_Desc reads the traffic fee caption from the key
        /// "traficfee", spelled as shown.
        /// </summary>
        protected string hrsurveyresult = "";
        protected string hrprobationperiod = "";
        protected string hrcontractperiod = "";
        protected string hrperformancesalary = "";
        protected string hrpositionsalary = "";
        protected string hrother = "";
        protected string hrcontracttype = "";
        protected string hrtrafficfee = "";
        protected string hrplandate ="";

        protected string officetablename = "";//办事处申报表名
        protected string officeopinion = "";
        protected string officereason = "";
        protected string officedept = "";
        protected string officeappraiser = "";
        protected string officepos = "";
        protected string officeappraisedate = "";

        protected string userdepttablename = "";//用人部门申报表名
        protected string userdeptopinion = "";
        protected string userdeptreason = "";
        protected string userdeptdept = "";
        protected string userdeptappraiser = "";
        protected string userdeptpos = "";
        protected string userdeptappraisedate = "";
        protected string userdeptplanpos = "";
        protected string userdeptplandate = "";
        protected string userdeptother = "";

        protected string relatedepttablename = "";//相关部门申报表名
        protected string relatedeptopinion = "";
        protected string relatedeptreason = "";
        protected string relatedeptdept = "";
        protected string relatedeptappraiser = "";
        protected string relatedeptpos = "";
        protected string relatedeptappraisedate = "";

        protected string regtablename = "";//人力资源登记表名
        protected string regregposition = "";
        protected string regmentor = "";
        protected string regmentorcontract = "";
        protected string regpos = "";
        protected string regappraiser = "";
        protected string regdept = "";
        protected string regappraisedate = "";


        /// <summary>
        /// Runs on every request. The _Desc readers run every time so the caption fields are set
        /// even on postbacks. Controls are filled only on the first request, so on a postback the
        /// user's edits survive from view state for lbsave_Click to read.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Called before any stage setup below, with this page's type.
            base.PrepareResources(typeof(HireOpinionEdit));

            // Any failure during setup, such as a missing query key, a missing setting key or a
            // bad GUID, is caught below and shown as a client-side warning, so the page still
            // renders.
            try
            {
                //获取设置信息
                System.Collections.Hashtable ht = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReviewExamArea.GetAreaSetting();
                // A stage is enabled only when its setting value trims to "1". For example " 1 "
                // enables it, while "0" or "2" do not. If the key is missing, ToString on null
                // throws and control jumps to the catch.
                if (ht["ceoapprove"].ToString().Trim() == "1")
                {
                    InitCEOApprove_Desc();
                }
                if (ht["userdept"].ToString().Trim() == "1")
                {
                    InitUserDept_Desc();
                }
                if (ht["officedrt"].ToString().Trim() == "1")
                {
                    InitOfficeDrt_Desc();
                }
                if (ht["relatedept"].ToString().Trim() == "1")
                {
                    InitRelateDept_Desc();
                }
                if (ht["hrinit"].ToString().Trim() == "1")
                {
                    InitHRInit_Desc();
                }
                if (ht["hr"].ToString().Trim() == "1")
                {
                    InitHR_Desc();
                }
                if (ht["register"].ToString().Trim() == "1")
                {
                    InitRegister_Desc();
                }

                // First request only. Everything below fills controls whose values then persist
                // across postbacks.
                if (!IsPostBack)
                {
                    // All hidden dates start blank, and only a loader that finds a stored date
                    // fills one. On save, a blank date leaves the record's date unchanged.
                    hduserdeptappraisedate.Value = "";
                    hdhrinitappraisedate.Value = "";
                    hdrelateappraisedate.Value = "";
                    hdhrappraisedate.Value = "";
                    hdofficeappraisedate.Value = "";
                    hdceoappraisedate.Value = "";
                    hdregregisterdate.Value = "";
                    hdhrplanregisterdate.Value = "";
                    hdregappraisedate.Value = "";
                    hduserdeptplandate.Value = "";

                    if (this.Page.Request["mode"] != null && this.Page.Request["mode"].ToString() == "HumanManage")
                    {
                        IsFromHumanManage = true;
                    }
                    // The Request indexer returns null when a key is absent, so a missing
                    // applicantid, interviewid or applicanttype makes ToString throw and the catch
                    // reports it.
                    appid = Request["applicantid"].ToString();
                    hdapplicantid.Value = appid;
                    interviewid = Request["interviewid"].ToString();
                    hdinterviewid.Value = interviewid;
                    hdapplicanttype.Value = Request["applicanttype"].ToString();

                    // These two must run before the stage loaders, because the loaders select
                    // opinion items by value and need the items to exist.
                    InitApplicant();
                    InitDllOpinion();

                    // Reset every flag first, so a stage disabled in the setting reports "0".
                    hdceoapprove.Value = "0";
                    hduserdept.Value = "0";
                    hdofficedrt.Value = "0";
                    hdrelatedept.Value = "0";
                    hdhrinit.Value = "0";
                    hdhr.Value = "0";
                    hdregister.Value = "0";

                    // Relabels the second and third mentor items with localized texts. The markup
                    // must supply at least three items, or Items[2] throws
                    // ArgumentOutOfRangeException.
                    ddlregistermentor.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未签", "009039046806");
                    ddlregistermentor.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已签", "009039046807");


                    // For each enabled stage, the time dropdowns are filled before the loader
                    // runs, because setting SelectedValue on an empty list would throw.
                    if (ht["ceoapprove"].ToString().Trim() == "1")
                    {
                        Init_CEOTime();
                        InitCEOApprove(appid);
                        hdceoapprove.Value = "1";

                    }
                    if (ht["userdept"].ToString().Trim() == "1")
                    {
                        Init_UserDeptTime();
                        InitUserDept(appid);
                        hduserdept.Value = "1";
                    }
                    if (ht["officedrt"].ToString().Trim() == "1")
                    {
                        Init_OfficeTime();
                        InitOfficeDrt(appid);
                        hdofficedrt.Value = "1";
                    }
                    if (ht["relatedept"].ToString().Trim() == "1")
                    {
                        Init_RelateDeptTime();
                        InitRelateDept(appid);
                        hdrelatedept.Value = "1";
                    }
                    if (ht["hrinit"].ToString().Trim() == "1")
                    {
                        // Binds the certificate list before InitHRInit so that the loader has
                        // items to tick.
                        Init_cbxListHrinit();
                        Init_HRInitTime();
                        InitHRInit(appid);
                        hdhrinit.Value = "1";
                    }
                    if (ht["hr"].ToString().Trim() == "1")
                    {
                        // The same order as the HR initial stage: certificate list, then time
                        // lists, then the loader.
                        Init_cbxListHr();
                        Init_HRTime();
                        InitHR(appid);
                        hdhr.Value = "1";
                    }
                    if (ht["register"].ToString().Trim() == "1")
                    {
                        // The register stage also binds its certificate list before loading.
                        Init_cbxListRegister();
                        Init_RegisterTime();
                        InitRegister(appid);
                        hdregister.Value = "1";
                    }
                }
            }
            catch (Exception ex)
            {
                // A fresh GUID as the script key means repeated messages never share a key. The
                // localized failure title is shown with the exception text as the detail.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", 
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
            }
        }
		
		 /// 
        /// 读取应聘者的相关信息
        /// 
        private void InitApplicant()
        {
            // An empty positionid, or the all-zero GUID, skips the lookup and leaves the dept and
            // position boxes blank. A missing key makes ToString throw, and Page_Load's catch
            // reports it.
            string Jobid = Request["positionid"].ToString();
            if (Jobid != "")
            {
                if (Jobid != System.Guid.Empty.ToString())
                {
                    
                        // Parses the query value again, so a non-GUID positionid throws
                        // FormatException here.
                        Position JobObj = new Position(new System.Guid(Request["positionid"].ToString()));
                        txtapplydept.Text = JobObj.OrgUnitFullName;
                        txtapplyposition.Text = JobObj.Name;
                    
                }
            }

            // applicantid must parse as a GUID. Only the applicant's name is shown.
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant Applicant = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant(new System.Guid(Request["applicantid"].ToString()));
            txtapplicantname.Text = Applicant.AppName;
            
        }

        /// 
        /// 初始化所有点评下拉列表
        /// 
        private void InitDllOpinion()
        {
            // All six opinion dropdowns get the same list from one query. Each starts with a blank
            // item whose value is "", and on save that empty value means the FOpinionID is left
            // untouched. Example: rows (A, id1) and (B, id2) give the items "", A, B in every
            // dropdown.
            DataTable Dt = HRInitCmt.GetList();
            
            // Clearing first means calling this again never duplicates entries.
            dllceoopinion.Items.Clear();
            dllhrinitopinion.Items.Clear();
            dllhropinion.Items.Clear();
            dllofficeopinion.Items.Clear();
            ddlrelatedeptopinion.Items.Clear();
            ddlusedeptopinion.Items.Clear();

            dllceoopinion.Items.Add(new ListItem("", ""));
            dllhrinitopinion.Items.Add(new ListItem("", ""));
            dllhropinion.Items.Add(new ListItem("", ""));
            dllofficeopinion.Items.Add(new ListItem("", ""));
            ddlrelatedeptopinion.Items.Add(new ListItem("", ""));
            ddlusedeptopinion.Items.Add(new ListItem("", ""));
            
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    // Item text comes from the fname column and the value from fid. The loaders
                    // compare that value with each record's FOpinionID.
                    dllceoopinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                    dllhrinitopinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                    dllhropinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                    dllofficeopinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                    ddlrelatedeptopinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                    ddlusedeptopinion.Items.Add(new ListItem(Dt.Rows[i]["fname"].ToString(), Dt.Rows[i]["fid"].ToString()));
                }
            }
        }



        /// 
        /// 读取总经理审批信息描述
        /// 
        private void InitCEOApprove_Desc()
        {
            // Every key read below must be present in the returned hashtable; a missing one makes
            // ToString throw, and Page_Load's catch reports it.
            Hashtable hs = IOCEOApprove.GetTableInfo();
            ceotablename = hs["tablename"].ToString();
            ceoappraisedate = hs["appraisedate"].ToString();
            ceoappraiser = hs["appraisername"].ToString();
            ceodept = hs["dept"].ToString();
            ceoopinion = hs["opinion"].ToString();
            ceopos = hs["position"].ToString();
            ceoreason = hs["opinionreason"].ToString();
        }
        /// 
        /// 读取总经理审批信息
        /// 
        /// 
        private void InitCEOApprove(string applicantid)
        {
            // Loads only when an interview ID was passed, although the record is looked up by
            // applicant ID alone.
            if (hdinterviewid.Value!=null && hdinterviewid.Value!="")
            {
                // A null result means no record exists yet, and the controls stay empty.
                // SaveCEOApprove will then create one.
                IOCEOApprove CEOObj = IOCEOApprove.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (CEOObj != null)
                {
                    // Matches item values, after trimming, against FOpinionID's default GUID
                    // string form and stops at the first match. If nothing matches, the blank
                    // first item set by InitDllOpinion stays selected.
                    for (int i = 0; i < dllceoopinion.Items.Count; i++)
                    {
                        if (dllceoopinion.Items[i].Value.Trim() == CEOObj.FOpinionID.ToString())
                        {
                            dllceoopinion.SelectedIndex = i;
                           
                            break;
                        }
                    }
                    txtceoreason.Text = CEOObj.FOpinionReason;
                    
                    txtceoappraiser.Text = CEOObj.FAppraiserName;
                    txtceodept.Text = CEOObj.FAppraiseUnitName;
                    txtceopos.Text = CEOObj.FAppraiserPositionName;
                    // DateTime.MinValue is taken to mean no date is stored, so the hidden field
                    // stays blank and the time dropdowns keep their first item.
                    if (CEOObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // Example: a stored time of 14:05:37 puts the full text into the hidden
                        // field, "14" into ddlceofen and "05" into ddlceomiao. The seconds are
                        // dropped on the next save. Every two-digit value exists in the lists, so
                        // SelectedValue always finds an item; for hour 00 it picks the blank first
                        // item, which also has the value "00".
                        hdceoappraisedate.Value = CEOObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        ddlceofen.SelectedValue = CEOObj.FAppraiseDate.ToString("HH");
                        ddlceomiao.SelectedValue = CEOObj.FAppraiseDate.ToString("mm");
                    }
                    // Kept in a hidden field so SaveCEOApprove can write the same appraiser ID
                    // back.
                    hdceoappraiserid.Value = CEOObj.FAppraiserID.ToString();
                }
            }
            
        }

        /// 
        /// 读取HR初审信息描述
        /// 
        private void InitHRInit_Desc()
        {
            // Reads the HR initial stage's captions with the same keys as the CEO stage.
            Hashtable hs = IOHRInit.GetTableInfo();
             hrinittablename = hs["tablename"].ToString();
             hrinitappraisedate = hs["appraisedate"].ToString();
             hrinitappraiser = hs["appraisername"].ToString();
             hrinitdept = hs["dept"].ToString();
             hrinitopinion = hs["opinion"].ToString();
             hrinitpos = hs["position"].ToString();
             hrinitreason = hs["opinionreason"].ToString();
        }
        /// 
        /// 读取HR初审信息
        /// 
        /// 
        private void InitHRInit(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup as the CEO stage: by applicant ID, and only when an interview ID is
                // present.
                IOHRInit HRObj = IOHRInit.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (HRObj != null)
                {
                    // Opinion matching as in InitCEOApprove: first match wins, and no match keeps
                    // the blank item.
                    for (int i = 0; i < dllhrinitopinion.Items.Count; i++)
                    {
                        if (dllhrinitopinion.Items[i].Value.Trim() == HRObj.FOpinionID.ToString())
                        {
                            dllhrinitopinion.SelectedIndex = i;

                            break;
                        }
                    }
                    txthrinitreason.Text = HRObj.FOpinionReason;

                    txthrinitappraiser.Text = HRObj.FAppraiserName;
                    txthrinitdept.Text = HRObj.FAppraiseUnitName;
                    txthrinitpos.Text = HRObj.FAppraiserPositionName;

                    if (HRObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // Same split as the CEO stage: the full text goes to the hidden field, the
                        // hour to dllhrinitfen and the minute to dllhrinitmiao.
                        hdhrinitappraisedate.Value = HRObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        dllhrinitfen.SelectedValue = HRObj.FAppraiseDate.ToString("HH");
                        dllhrinitmiao.SelectedValue = HRObj.FAppraiseDate.ToString("mm");
                    }
                    hdhrinitappraiserid.Value = HRObj.FAppraiserID.ToString();

                    // Every saved certificate row ticks each list item whose trimmed value equals
                    // its trimmed fcertificateid. Rows with IDs not in the list are ignored, and a
                    // null table ticks nothing.
                    DataTable dt = IOHRInit.GetHRInitCertificateList(HRObj.FID);
                    if (dt != null)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            for (int k = 0; k < cbxListHrinit.Items.Count; k++)
                            {
                                if (cbxListHrinit.Items[k].Value.Trim() == dt.Rows[j]["fcertificateid"].ToString().Trim())
                                {
                                    cbxListHrinit.Items[k].Selected = true;
                                }
                            }
                        }
                    }
                }
            }
            
        }

        /// 
        /// 读取HR专员申报信息描述
        /// 
        private void InitHR_Desc()
        {
            // Beyond the common captions, reads the survey, period, salary, contract, fee and
            // planned register date captions.
            Hashtable hs = IOHRDept.GetTableInfo();
            hrtablename = hs["tablename"].ToString();
            hrsurveyresult = hs["surveyresult"].ToString();
            hrappraisedate = hs["appraisedate"].ToString();
            hrappraiser = hs["appraisername"].ToString();
            hrdept = hs["dept"].ToString();
            hropinion = hs["opinion"].ToString();
            hrpos = hs["position"].ToString();
            hrreason = hs["opinionreason"].ToString();
            hrprobationperiod = hs["probationperiod"].ToString();
            hrcontractperiod = hs["contractperiod"].ToString();
            hrperformancesalary = hs["performancesalary"].ToString();
            hrpositionsalary = hs["positionsalary"].ToString();
            hrother = hs["other"].ToString();
            hrcontracttype = hs["contracttype"].ToString();
            hrtrafficfee = hs["traficfee"].ToString();
            hrplandate = hs["planregisterdate"].ToString();
        }
        /// 
        /// 读取HR专员申报信息
        /// 
        /// 
        private void InitHR(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup rule as the other stages.
                IOHRDept HRObj = IOHRDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (HRObj != null)
                {
                    for (int i = 0; i < dllhropinion.Items.Count; i++)
                    {
                        if (dllhropinion.Items[i].Value.Trim() == HRObj.FOpinionID.ToString())
                        {
                            dllhropinion.SelectedIndex = i;

                            break;
                        }
                    }
                    
                    // Survey result and reason are copied as plain text.
                    txthrsurveyresult.Text = HRObj.FSurveyResult;
                    txthrreason.Text = HRObj.FOpinionReason;
                    
                    txthrdeptappraiser.Text = HRObj.FAppraiserName;
                    txthrdept.Text = HRObj.FAppraiseUnitName;
                    txthrdeptpos.Text = HRObj.FAppraiserPositionName;
                    // Numeric fields are shown with ToString and parsed back with int.Parse or
                    // decimal.Parse on save. A stored 0 therefore appears as "0", not blank, and
                    // is written back as 0.
                    txthrtrytime.Text = HRObj.FProbationPeriod.ToString();
                    txthrcontracttime.Text = HRObj.FContractPeriod.ToString();
                    txthrpositionsalary.Text = HRObj.FPositionSalary.ToString();
                    txthrappraisesalary.Text = HRObj.FPerformanceSalary.ToString();
                    // This box briefly holds the contract type ID. The next assignment to it,
                    // further down, replaces that with FContractName, which is what is shown.
                    txthrcontracttype.Text = HRObj.FContractTypeID.ToString();
                    txthrtrafficfee.Text = HRObj.FTrafficFee.ToString();
                    txthrother.Text = HRObj.FOther.ToString();
                    txthrcontracttype.Text = HRObj.FContractName;
                    if(HRObj.FPlanRegisterDate!=DateTime.MinValue)
                    {
                        // The planned register date uses the default DateTime text form. SaveHR
                        // reparses it with DateTime.Parse, so it must stay parseable in the
                        // current culture.
                        hdhrplanregisterdate.Value = HRObj.FPlanRegisterDate.ToString();
                    }
                    // The contract type ID lives here and is written back by SaveHR when
                    // non-blank.
                    hdhrcontractid.Value = HRObj.FContractTypeID.ToString();
                    if (HRObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // Unlike the other stages, this hidden date uses the default DateTime
                        // text. SaveHR still reads only its date part, through DateTime.Parse.
                        hdhrappraisedate.Value = HRObj.FAppraiseDate.ToString();
                        ddlhrfen.SelectedValue = HRObj.FAppraiseDate.ToString("HH");
                        ddlhrmiao.SelectedValue = HRObj.FAppraiseDate.ToString("mm");
                    }
                    if (HRObj.FPlanRegisterDate != DateTime.MinValue)
                    {
                        hdhrplanregisterdate.Value = HRObj.FPlanRegisterDate.ToString();
                    }
                    // The appraiser ID is kept for SaveHR to write back.
                    hdhrappraiserid.Value = HRObj.FAppraiserID.ToString();

                    // Ticks the HR certificate list from the rows saved under this record's FID,
                    // using the same matching as InitHRInit.
                    DataTable dt = IOHRDept.GetHRCertificateList(HRObj.FID);
                    if (dt != null)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            for (int k = 0; k < cbxListHr.Items.Count; k++)
                            {
                                if (cbxListHr.Items[k].Value.Trim() == dt.Rows[j]["fcertificateid"].ToString().Trim())
                                {
                                    cbxListHr.Items[k].Selected = true;
                                }
                            }
                        }
                    }
                }
            }
            
        }

        /// 
        /// 读取用人部门申报信息描述
        /// 
        private void InitUserDept_Desc()
        {
            // Also reads the planned position, planned date and other captions for the user dept
            // stage.
            Hashtable hs = IOUserDept.GetTableInfo();
            userdepttablename = hs["tablename"].ToString();
            userdeptappraisedate = hs["appraisedate"].ToString();
            userdeptappraiser = hs["appraisername"].ToString();
            userdeptdept = hs["dept"].ToString();
            userdeptopinion = hs["opinion"].ToString();
            userdeptpos = hs["position"].ToString();
            userdeptreason = hs["opinionreason"].ToString();
            userdeptplanpos = hs["planposition"].ToString();
            userdeptplandate = hs["plandate"].ToString();
            userdeptother = hs["other"].ToString();

        }
        /// 
        /// 读取用人部门申报信息
        /// 
        /// 
        private void InitUserDept(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup rule as the other stages.
                IOUserDept UserObj = IOUserDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (UserObj != null)
                {
                    for (int i = 0; i < ddlusedeptopinion.Items.Count; i++)
                    {
                        if (ddlusedeptopinion.Items[i].Value.Trim() == UserObj.FOpinionID.ToString())
                        {
                            ddlusedeptopinion.SelectedIndex = i;

                            break;
                        }
                    }
                    txtusedeptreason.Text = UserObj.FOpinionReason;
                    txtusedeptappraiser.Text = UserObj.FAppraiserName;
                    txtusedept.Text = UserObj.FAppraiseUnitName;
                    txtusedeptpos.Text = UserObj.FAppraiserPositionName;
                    txtusedeptother.Text = UserObj.FOther;
                    // The ID is stored even when it is the all-zero GUID. In that case
                    // SaveUserDept, seeing a non-blank value, parses it and writes the empty GUID
                    // back.
                    hdusedeptplanpositionid.Value = UserObj.FPlanPositionID.ToString();
                    // The position name is looked up only for a real ID, so the all-zero GUID
                    // leaves the planned position box blank.
                    if (UserObj.FPlanPositionID.ToString() != "00000000-0000-0000-0000-000000000000")
                    {
                        Position PosObj = new Position(new System.Guid(UserObj.FPlanPositionID.ToString()));
                        txtusedeptplanposition.Text = PosObj.Name;
                    }

                    hduserdeptappraiserid.Value = UserObj.FAppraiserID.ToString();
                    if (UserObj.FPlanRegisterDate != DateTime.MinValue)
                    {
                        // The planned register date uses the default DateTime text and is reparsed
                        // whole by SaveUserDept.
                        hduserdeptplandate.Value = UserObj.FPlanRegisterDate.ToString();
                    }
                    if (UserObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // The usual split of the appraise date into the hidden date plus hour and
                        // minute dropdowns.
                        hduserdeptappraisedate.Value = UserObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        ddluserdeptfen.SelectedValue = UserObj.FAppraiseDate.ToString("HH");
                        ddluserdeptmiao.SelectedValue = UserObj.FAppraiseDate.ToString("mm");
                    }
                }
            }
        }

        /// 
        /// 读取相关部门申报信息描述
        /// 
        private void InitRelateDept_Desc()
        {
            // Related dept captions, with the same keys as the CEO stage.
            Hashtable hs = IORelateDept.GetTableInfo();
            relatedepttablename = hs["tablename"].ToString();
            relatedeptappraisedate = hs["appraisedate"].ToString();
            relatedeptappraiser = hs["appraisername"].ToString();
            relatedeptdept = hs["dept"].ToString();
            relatedeptopinion = hs["opinion"].ToString();
            relatedeptpos = hs["position"].ToString();
            relatedeptreason = hs["opinionreason"].ToString();
        }
        /// 
        /// 读取相关部门申报信息
        /// 
        /// 
        private void InitRelateDept(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup rule as the other stages. This stage has only the common opinion and
                // appraiser fields.
                IORelateDept RelateObj = IORelateDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (RelateObj != null)
                {
                    for (int i = 0; i < ddlrelatedeptopinion.Items.Count; i++)
                    {
                        if (ddlrelatedeptopinion.Items[i].Value.Trim() == RelateObj.FOpinionID.ToString())
                        {
                            ddlrelatedeptopinion.SelectedIndex = i;

                            break;
                        }
                    }
                    
                    txtrelatedeptreason.Text = RelateObj.FOpinionReason;
                    
                    txtrelatedeptappraiser.Text = RelateObj.FAppraiserName;
                    txtrelatedept.Text = RelateObj.FAppraiseUnitName;
                    txtrelatedeptpos.Text = RelateObj.FAppraiserPositionName;

                    if (RelateObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // The usual split into the hidden date plus hour and minute dropdowns.
                        hdrelateappraisedate.Value = RelateObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        ddlrelatedeptfen.SelectedValue = RelateObj.FAppraiseDate.ToString("HH");
                        ddlrelatedeptmiao.SelectedValue = RelateObj.FAppraiseDate.ToString("mm");
                    }
                    hdrelatedeptappraiserid.Value = RelateObj.FAppraiserID.ToString();
                }
            }
        }

        /// 
        /// 读取办事处申报信息描述
        /// 
        private void InitOfficeDrt_Desc()
        {
            // Office captions, with the same keys as the CEO stage.
            Hashtable hs = IOOfficeDrt.GetTableInfo();
            officetablename = hs["tablename"].ToString();
            officeappraisedate = hs["appraisedate"].ToString();
            officeappraiser = hs["appraisername"].ToString();
            officedept = hs["dept"].ToString();
            officeopinion = hs["opinion"].ToString();
            officepos = hs["position"].ToString();
            officereason = hs["opinionreason"].ToString();
        }
        /// 
        /// 读取办事处申报信息
        /// 
        /// 
        private void InitOfficeDrt(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup rule as the other stages.
                IOOfficeDrt OfficeObj = IOOfficeDrt.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (OfficeObj != null)
                {
                    for (int i = 0; i < dllofficeopinion.Items.Count; i++)
                    {
                        if (dllofficeopinion.Items[i].Value.Trim() == OfficeObj.FOpinionID.ToString())
                        {
                            dllofficeopinion.SelectedIndex = i;

                            break;
                        }
                    }
                    
                    txtofficereason.Text = OfficeObj.FOpinionReason;
                    
                    txtofficeappraiser.Text = OfficeObj.FAppraiserName;
                    txtofficedept.Text = OfficeObj.FAppraiseUnitName;
                    txtofficepos.Text = OfficeObj.FAppraiserPositionName;
                    if (OfficeObj.FAppraiseDate != DateTime.MinValue)
                    {
                        // The usual split into the hidden date plus hour and minute dropdowns.
                        hdofficeappraisedate.Value = OfficeObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        ddlofficefen.SelectedValue = OfficeObj.FAppraiseDate.ToString("HH");
                        ddlofficemiao.SelectedValue = OfficeObj.FAppraiseDate.ToString("mm");
                    }
                    hdofficeappraiserid.Value = OfficeObj.FAppraiserID.ToString();
                }
            }
        }

        /// 
        /// 读取人力资源登记信息描述
        /// 
        private void InitRegister_Desc()
        {
            // Register captions: register position, mentor, mentor contract and the appraiser
            // fields. This stage has no opinion caption.
            Hashtable hs = IORegister.GetTableInfo();
            regtablename = hs["tablename"].ToString();
            regregposition = hs["regposition"].ToString();
            regmentor = hs["mentor"].ToString();
            regmentorcontract = hs["mentorcontract"].ToString();
            regpos = hs["position"].ToString();
            regappraiser = hs["appraisername"].ToString();
            regdept = hs["dept"].ToString();
            regappraisedate = hs["appraisedate"].ToString();
        }
        /// 
        /// 读取人力资源登记信息
        /// 
        /// 
        private void InitRegister(string applicantid)
        {
            if (hdinterviewid.Value != null && hdinterviewid.Value != "")
            {
                // Same lookup rule as the other stages. The register record has no opinion field.
                IORegister RegObj = IORegister.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
                if (RegObj != null)
                {
                    // The position name and its unit's full name are shown only for a non-empty
                    // position ID.
                    if (RegObj.FRegisterPositionID != System.Guid.Empty)
                    {
                        Position Pos = new Position(new Guid(RegObj.FRegisterPositionID.ToString()));
                        txtregisterposition.Text = Pos.Name;
                        txtregisterdept.Text = Pos.OrgUnitFullName;
                    }
                    // Holds the contract type ID only until the later assignment replaces it with
                    // FContractName.
                    txtregistercontract.Text = RegObj.FContractTypeID.ToString();
                    txtregistercontractperiod.Text = RegObj.FContractPeriod.ToString();
                    
                    // For a real mentor ID, the mentor's name, unit name and primary position name
                    // are filled from the Employee record.
                    if (RegObj.FMentorID.ToString() != "00000000-0000-0000-0000-000000000000")
                    {
                        Employee mentor = new Employee(new System.Guid(RegObj.FMentorID.ToString()));
                        txtmentor.Text = mentor.Name;
                        txtmentordept.Text = mentor.OrgUnitName;
                        txtmentorposition.Text = mentor.PrimaryPosition.Name;
                    }
                    txtregisterappraiser.Text = RegObj.FAppraiserName;
                    txtregisterappraiserdept.Text = RegObj.FAppraiseUnitName;
                    txtregisterpos.Text = RegObj.FAppraiserPositionName;
                    txtregistercontract.Text = RegObj.FContractName;

                    hdregisterappraiserid.Value = RegObj.FAppraiserID.ToString();
                    // FHasMentorContract's text must equal one of the dropdown's item values. If
                    // none matches, setting SelectedValue throws, the fields after it stay
                    // unloaded, and Page_Load's catch reports the error.
                    ddlregistermentor.SelectedValue = RegObj.FHasMentorContract.ToString();
                    if (RegObj.FAppraiseDate != DateTime.MinValue)
                    {
                        hdregappraisedate.Value = RegObj.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss");
                        ddlregfen.SelectedValue = RegObj.FAppraiseDate.ToString("HH");
                        ddlregmiao.SelectedValue = RegObj.FAppraiseDate.ToString("mm");
                    }
                    if (RegObj.FRegisterDate != DateTime.MinValue)
                    {
                        // The register date uses the default DateTime text and is reparsed whole
                        // by SaveRegister.
                        hdregregisterdate.Value = RegObj.FRegisterDate.ToString();
                    }

                    // Stores the position ID for SaveRegister and sets the dept and position boxes
                    // from the same Position record again.
                    if (RegObj.FRegisterPositionID.ToString() != "00000000-0000-0000-0000-000000000000")
                    {
                        hdregisterpositionid.Value = RegObj.FRegisterPositionID.ToString();
                        Position Pos = new Position(new Guid(RegObj.FRegisterPositionID.ToString()));
                        txtregisterdept.Text = Pos.OrgUnitFullName;
                        txtregisterposition.Text = Pos.Name;
                    }

                    // Ticks the register certificate list from the rows saved under this record's
                    // FID.
                    DataTable dt = IORegister.GetRegisterCertificateList(RegObj.FID);
                    if (dt != null)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            for (int k = 0; k < cbxListRegister.Items.Count; k++)
                            {
                                if (cbxListRegister.Items[k].Value.Trim() == dt.Rows[j]["fcertificateid"].ToString().Trim())
                                {
                                    cbxListRegister.Items[k].Selected = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// 
        /// 读取证书列表 - 用于计算分
        /// 
        private void Init_cbxListHrinit()
        {
            // Binds to the certificate table, with fname as the text and id as the value. All
            // three lists use this same source, so a certificate ID means the same thing in every
            // stage. DataBind replaces any earlier items.
            cbxListHrinit.DataSource = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IOHRInit.GetCertificateList();
            cbxListHrinit.DataTextField = "fname";
            cbxListHrinit.DataValueField = "id";
            cbxListHrinit.DataBind();
        }
        /// <summary>
        /// Same source and columns as cbxListHrinit; InitHR ticks items in this list.
        /// </summary>
        private void Init_cbxListHr()
        {
            cbxListHr.DataSource = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IOHRInit.GetCertificateList();
            cbxListHr.DataTextField = "fname";
            cbxListHr.DataValueField = "id";
            cbxListHr.DataBind();
        }
        /// <summary>
        /// Same source and columns again; InitRegister ticks items in this list.
        /// </summary>
        private void Init_cbxListRegister()
        {
            cbxListRegister.DataSource = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IOHRInit.GetCertificateList();
            cbxListRegister.DataTextField = "fname";
            cbxListRegister.DataValueField = "id";
            cbxListRegister.DataBind();
        }
        
        /// 
        /// 初始化HR初审时间 - 时 分
        /// 
        private void Init_HRInitTime()
        {
            // Items are appended without clearing, so this runs only on the first request. The
            // hour list gets a blank item with value "00", then 24 items with unpadded text and
            // padded values: i=7 gives text "7" and value "07", i=15 gives "15" and "15". That
            // makes 25 items.
            dllhrinitfen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    dllhrinitfen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    dllhrinitfen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            // The minute list pads both text and value: i=5 gives "05" and "05". With the blank
            // "00" item first, it has 61 items.
            dllhrinitmiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    dllhrinitmiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    dllhrinitmiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }
        /// 
        /// 初始化用人部门时间 - 时 分
        /// 
        private void Init_UserDeptTime()
        {
            // Same layout as Init_HRInitTime, for the user dept pair: 25 hour items and 61 minute
            // items, each list starting with a blank item valued "00".
            ddluserdeptfen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddluserdeptfen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddluserdeptfen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddluserdeptmiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddluserdeptmiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddluserdeptmiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 初始化相关部门时间 - 时 分
        /// 
        private void Init_RelateDeptTime()
        {
            // Same layout as Init_HRInitTime, for the related dept pair.
            ddlrelatedeptfen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddlrelatedeptfen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlrelatedeptfen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddlrelatedeptmiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddlrelatedeptmiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlrelatedeptmiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 初始化办事处时间 - 时 分
        /// 
        private void Init_OfficeTime()
        {
            // Same layout as Init_HRInitTime, for the office pair.
            ddlofficefen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddlofficefen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlofficefen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddlofficemiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddlofficemiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlofficemiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 初始化HR专员时间 - 时 分
        /// 
        private void Init_HRTime()
        {
            // Same layout as Init_HRInitTime, for the HR pair.
            ddlhrfen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddlhrfen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlhrfen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddlhrmiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddlhrmiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlhrmiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 初始化总经理时间 - 时 分
        /// 
        private void Init_CEOTime()
        {
            // Same layout as Init_HRInitTime, for the CEO pair.
            ddlceofen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddlceofen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlceofen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddlceomiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddlceomiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlceomiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 初始化登记时间 - 时 分
        /// 
        private void Init_RegisterTime()
        {
            // Same layout as Init_HRInitTime, for the register pair.
            ddlregfen.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 24; i++)
            {
                if (i < 10)
                {
                    ddlregfen.Items.Add(new ListItem(i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlregfen.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
            ddlregmiao.Items.Add(new ListItem("", "00"));
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                {
                    ddlregmiao.Items.Add(new ListItem("0" + i.ToString(), "0" + i.ToString()));
                }
                else
                {
                    ddlregmiao.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }
        }

        /// 
        /// 保存总经理审批信息
        /// 
        private void SaveCEOApprove()
        {
            // Updates the applicant's existing CEO record or creates one. Lookup is by applicant
            // ID only, so repeated saves overwrite the same record instead of adding more.
            IOCEOApprove CEOObj = IOCEOApprove.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (CEOObj == null)
            {
                // A new record gets a fresh FID; an existing record keeps its own.
                CEOObj = new IOCEOApprove();
                CEOObj.FID = System.Guid.NewGuid();
            }
            // Both hidden IDs must parse as GUIDs. A blank interview ID throws FormatException,
            // which aborts do_save and is reported by lbsave_Click.
            CEOObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            CEOObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            // The blank item leaves FOpinionID unchanged: whatever was stored, or the default on a
            // new object.
            if (dllceoopinion.SelectedValue != "")
            {
                CEOObj.FOpinionID = new System.Guid(dllceoopinion.SelectedValue);
            }
            CEOObj.FOpinionReason = txtceoreason.Text.ToString();

            // A blank appraiser ID leaves FAppraiserID unchanged.
            if (hdceoappraiserid.Value != null && hdceoappraiserid.Value != "")
            {
                CEOObj.FAppraiserID = new System.Guid(hdceoappraiserid.Value);
            }
            CEOObj.FAppraiserName = txtceoappraiser.Text;
            CEOObj.FAppraiserPositionName = txtceopos.Text;
            CEOObj.FAppraiseUnitName = txtceodept.Text;
            if (hdceoappraisedate.Value != null && hdceoappraisedate.Value != "")
            {
                // Keeps the date part of the hidden value and replaces the time with the
                // dropdowns, with seconds set to 0. Example: a stored time of 14:05:37 with "09"
                // and "30" selected saves 09:30:00 on the same day. A blank hidden date keeps the
                // old date even if the dropdowns were changed.
                CEOObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdceoappraisedate.Value).ToString("yyyy-MM-dd")
                    + " "+ddlceofen.SelectedValue
                    + ":"+ddlceomiao.SelectedValue+":00");
            }
            // Writes the assembled record.
            CEOObj.Save();
        }
        /// 
        /// 保存HR初审信息
        /// 
        private void SaveHRInit()
        {
            // Same create-or-update pattern as SaveCEOApprove, followed by the certificate list.
            IOHRInit HRObj = IOHRInit.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (HRObj == null)
            {
                HRObj = new IOHRInit();
                HRObj.FID = System.Guid.NewGuid();
            }
            // The record ID is captured before Save and later used as the owner key of the
            // certificate list.
            System.Guid tmpGuid = HRObj.FID;
            HRObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            HRObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            // A blank opinion leaves FOpinionID unchanged.
            if (dllhrinitopinion.SelectedValue != "")
            {
                HRObj.FOpinionID = new System.Guid(dllhrinitopinion.SelectedValue);
            }
            HRObj.FOpinionReason = txthrinitreason.Text;
            HRObj.FAppraiserName = txthrinitappraiser.Text;
            HRObj.FAppraiserPositionName = txthrinitpos.Text;
            HRObj.FAppraiseUnitName = txthrinitdept.Text;

            
            if (hdhrinitappraisedate.Value != null && hdhrinitappraisedate.Value != "")
            {
                // Same date rebuild as the CEO stage: the date from the hidden field, the time
                // from dllhrinitfen and dllhrinitmiao, with seconds set to 0.
                HRObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdhrinitappraisedate.Value).ToString("yyyy-MM-dd")
                    + " " + dllhrinitfen.SelectedValue
                    + ":" + dllhrinitmiao.SelectedValue + ":00");
            }

            if (hdhrinitappraiserid.Value != null && hdhrinitappraiserid.Value != "")
            {
                HRObj.FAppraiserID = new System.Guid(hdhrinitappraiserid.Value);
            }
            // The main record is saved before the certificate list written below.
            HRObj.Save();

            // 获取证书ID数组
            ArrayList certificateids = new ArrayList();
            // Collects the trimmed values of every ticked item. If nothing is ticked, an empty
            // list is passed on unchanged.
            for (int i = 0; i < cbxListHrinit.Items.Count; i++)
            {
                if (cbxListHrinit.Items[i].Selected)
                {
                    certificateids.Add(cbxListHrinit.Items[i].Value.Trim());
                }
            }
            //保存证书列表
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IOHRInit.SaveHRInitCertificateList(certificateids, tmpGuid);
        }
        /// 
        /// 保存HR专员申报信息
        /// 
        private void SaveHR()
        {   
            // Same create-or-update pattern as the other stages; HR also carries survey, contract,
            // salary and fee fields.
            IOHRDept HRObj = IOHRDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (HRObj == null)
            {
                HRObj = new IOHRDept();
                HRObj.FID = System.Guid.NewGuid();
            }
            // Captured as the owner key of the HR certificate list saved after the record.
            System.Guid tmpGuid = HRObj.FID;
            HRObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            HRObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            if (dllhropinion.SelectedValue != "")
            {
                HRObj.FOpinionID = new System.Guid(dllhropinion.SelectedValue);
            }
            HRObj.FOpinionReason = txthrreason.Text;
            HRObj.FAppraiserName = txthrdeptappraiser.Text;
            HRObj.FAppraiserPositionName = txthrdeptpos.Text;
            HRObj.FAppraiseUnitName = txthrdept.Text;
            if (hdhrappraisedate.Value != null && hdhrappraisedate.Value != "")
            {
                // Same date rebuild as the other stages, using ddlhrfen and ddlhrmiao.
                HRObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdhrappraisedate.Value).ToString("yyyy-MM-dd")
                        + " " + ddlhrfen.SelectedValue
                        + ":" + ddlhrmiao.SelectedValue + ":00");
            }
            if (hdhrappraiserid.Value != null && hdhrappraiserid.Value != "")
            {
                HRObj.FAppraiserID = new System.Guid(hdhrappraiserid.Value);
            }
            
            HRObj.FSurveyResult = txthrsurveyresult.Text;

            // A blank box leaves the stored value unchanged. Non-blank text must be a whole
            // number: "3.5" or "abc" throws FormatException, stops do_save and shows the failure
            // message.
            if (txthrtrytime.Text != "")
            {
                HRObj.FProbationPeriod = int.Parse(txthrtrytime.Text);
            }
            if (txthrcontracttime.Text != "")
            {
                HRObj.FContractPeriod = int.Parse(txthrcontracttime.Text);
            }
            if (txthrpositionsalary.Text!="")
            {
                // decimal.Parse follows the current culture, so the decimal separator accepted
                // depends on the server's culture settings.
                HRObj.FPositionSalary = decimal.Parse(txthrpositionsalary.Text);
            }
            if (txthrappraisesalary.Text != "")
            {
                HRObj.FPerformanceSalary = decimal.Parse(txthrappraisesalary.Text);
            }
            // The contract type ID comes from the hidden field, and the visible box is saved
            // separately as FContractName.
            if (hdhrcontractid.Value!=null && hdhrcontractid.Value!="")
            {
                HRObj.FContractTypeID = new System.Guid(hdhrcontractid.Value);
            }
            HRObj.FContractName = txthrcontracttype.Text;
            if (txthrtrafficfee.Text != "")
            {
                HRObj.FTrafficFee = decimal.Parse(txthrtrafficfee.Text);
            }
            if(hdhrplanregisterdate.Value!=null && hdhrplanregisterdate.Value!="")
            {
                // The planned register date is parsed whole from its hidden text, time included.
                HRObj.FPlanRegisterDate = DateTime.Parse(hdhrplanregisterdate.Value);
            }
            HRObj.FOther = txthrother.Text;
            // The record is saved before its certificate list.
            HRObj.Save();

            // 获取证书ID数组
            ArrayList certificateids = new ArrayList();
            // Ticked HR certificates are collected the same way as in SaveHRInit.
            for (int i = 0; i < cbxListHr.Items.Count; i++)
            {
                if (cbxListHr.Items[i].Selected)
                {
                    certificateids.Add(cbxListHr.Items[i].Value.Trim());
                }
            }
            //保存证书列表
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IOHRDept.SaveHRCertificateList(certificateids, tmpGuid);

        }
        /// 
        /// 保存用人部门审批信息
        /// 
        private void SaveUserDept()
        {
            // Same create-or-update pattern; the user dept stage adds the planned position, the
            // planned date and a free-text other field.
            IOUserDept UserObj = IOUserDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (UserObj == null)
            {
                UserObj = new IOUserDept();
                UserObj.FID = System.Guid.NewGuid();
            }
            UserObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            UserObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            if (ddlusedeptopinion.SelectedValue != "")
            {
                UserObj.FOpinionID = new System.Guid(ddlusedeptopinion.SelectedValue);
            }
            UserObj.FOpinionReason = txtusedeptreason.Text.ToString();
            
            if (hduserdeptappraiserid.Value != null && hduserdeptappraiserid.Value != "")
            {
                UserObj.FAppraiserID = new System.Guid(hduserdeptappraiserid.Value);
            }
            UserObj.FAppraiserName = txtusedeptappraiser.Text;
            UserObj.FAppraiserPositionName = txtusedeptpos.Text;
            UserObj.FAppraiseUnitName = txtusedept.Text;

            if (hduserdeptappraisedate.Value != null && hduserdeptappraisedate.Value != "")
            {
                // Same date rebuild, using ddluserdeptfen and ddluserdeptmiao.
                UserObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hduserdeptappraisedate.Value).ToString("yyyy-MM-dd")
                    + " " + ddluserdeptfen.SelectedValue
                    + ":" + ddluserdeptmiao.SelectedValue + ":00");
            }
            // A non-blank hidden ID, including the all-zero GUID text, is parsed and written.
            if (hdusedeptplanpositionid.Value != null && hdusedeptplanpositionid.Value != "")
            {
                UserObj.FPlanPositionID = new System.Guid(hdusedeptplanpositionid.Value);
            }
            if (hduserdeptplandate.Value != null && hduserdeptplandate.Value != "")
            {
                // The planned date is parsed whole; a blank value leaves it unchanged.
                UserObj.FPlanRegisterDate = DateTime.Parse(hduserdeptplandate.Value);
            }
            UserObj.FOther = txtusedeptother.Text;
            UserObj.Save();
        }
        /// 
        /// 保存相关部门申报信息
        /// 
        private void SaveRelateDept()
        {
            // Same create-or-update pattern with only the common opinion and appraiser fields.
            IORelateDept RelateObj = IORelateDept.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (RelateObj == null)
            {
                RelateObj = new IORelateDept();
                RelateObj.FID = System.Guid.NewGuid();
            }
            RelateObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            RelateObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            if (ddlrelatedeptopinion.SelectedValue != "")
            {
                RelateObj.FOpinionID = new System.Guid(ddlrelatedeptopinion.SelectedValue);
            }
            RelateObj.FOpinionReason = txtrelatedeptreason.Text.ToString();
            
            if (hdrelatedeptappraiserid.Value != null && hdrelatedeptappraiserid.Value != "")
            {
                RelateObj.FAppraiserID = new System.Guid(hdrelatedeptappraiserid.Value);
            }
            RelateObj.FAppraiserName = txtrelatedeptappraiser.Text;
            RelateObj.FAppraiserPositionName = txtrelatedeptpos.Text;
            RelateObj.FAppraiseUnitName = txtrelatedept.Text;

            if (hdrelateappraisedate.Value != null && hdrelateappraisedate.Value != "")
            {
                // Same date rebuild, using ddlrelatedeptfen and ddlrelatedeptmiao.
                RelateObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdrelateappraisedate.Value).ToString("yyyy-MM-dd")
                    + " " + ddlrelatedeptfen.SelectedValue
                    + ":" + ddlrelatedeptmiao.SelectedValue + ":00");
            }
            RelateObj.Save();
        }

        /// 
        /// 保存办事处申报信息
        /// 
        private void SaveOfficeDrt()
        {
            // Same create-or-update pattern with only the common opinion and appraiser fields.
            IOOfficeDrt OfficeObj = IOOfficeDrt.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (OfficeObj == null)
            {
                OfficeObj = new IOOfficeDrt();
                OfficeObj.FID = System.Guid.NewGuid();
            }
            OfficeObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            OfficeObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            if (dllofficeopinion.SelectedValue != "")
            {
                OfficeObj.FOpinionID = new System.Guid(dllofficeopinion.SelectedValue);
            }
            OfficeObj.FOpinionReason = txtofficereason.Text.ToString();
            
            if (hdofficeappraiserid.Value != null && hdofficeappraiserid.Value != "")
            {
                OfficeObj.FAppraiserID = new System.Guid(hdofficeappraiserid.Value);
            }
            OfficeObj.FAppraiserName = txtofficeappraiser.Text;
            OfficeObj.FAppraiserPositionName = txtofficepos.Text;
            OfficeObj.FAppraiseUnitName = txtofficedept.Text;
            if (hdofficeappraisedate.Value != null && hdofficeappraisedate.Value != "")
            {
                // Same date rebuild, using ddlofficefen and ddlofficemiao.
                OfficeObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdofficeappraisedate.Value).ToString("yyyy-MM-dd")
                    + " " + ddlofficefen.SelectedValue
                    + ":" + ddlofficemiao.SelectedValue + ":00");
            }
            OfficeObj.Save();
        }

        /// 
        /// 保存人力资源登记信息
        /// 
        private void SaveRegister()
        {
            // Same create-or-update pattern. The register stage has no opinion; it saves the
            // position, contract, mentor and register date, then the certificate list.
            IORegister RegObj = IORegister.GetObjectByApplicantID(new System.Guid(hdapplicantid.Value));
            if (RegObj == null)
            {
                RegObj = new IORegister();
                RegObj.FID = System.Guid.NewGuid();
            }
            // Captured as the owner key of the register certificate list.
            System.Guid tmpGuid = RegObj.FID;
            RegObj.FApplicantID = new System.Guid(hdapplicantid.Value);
            RegObj.FInterviewID = new System.Guid(hdinterviewid.Value);
            
            RegObj.FAppraiserName = txtregisterappraiser.Text;
            RegObj.FAppraiserPositionName = txtregisterpos.Text;
            RegObj.FAppraiseUnitName = txtregisterappraiserdept.Text;
            if (hdregappraisedate.Value != null && hdregappraisedate.Value != "")
            {
                // Same date rebuild, using ddlregfen and ddlregmiao.
                RegObj.FAppraiseDate = DateTime.Parse(DateTime.Parse(hdregappraisedate.Value).ToString("yyyy-MM-dd")
                    + " " + ddlregfen.SelectedValue
                    + ":" + ddlregmiao.SelectedValue + ":00");
            }
            if (hdregisterappraiserid.Value != null && hdregisterappraiserid.Value != "")
            {
                RegObj.FAppraiserID = new System.Guid(hdregisterappraiserid.Value);
            }
            if (hdregregisterdate.Value != null && hdregregisterdate.Value != "")
            {
                // The register date is parsed whole from its hidden text.
                RegObj.FRegisterDate = DateTime.Parse(hdregregisterdate.Value);
            }
            if (hdregisterpositionid.Value != null && hdregisterpositionid.Value != "")
            {
                RegObj.FRegisterPositionID = new System.Guid(hdregisterpositionid.Value);
            }
            if (hdregistercontractid.Value != null && hdregistercontractid.Value != "")
            {
                RegObj.FContractTypeID = new System.Guid(hdregistercontractid.Value);
            }
            if (txtregistercontractperiod.Text != "")
            {
                // Must be a whole number when non-blank, or int.Parse throws and the whole save is
                // reported as failed.
                RegObj.FContractPeriod = int.Parse(txtregistercontractperiod.Text);
            }
            if (ddlregistermentor.SelectedValue != "")
            {
                // The selected mentor item's value is parsed as an int; the blank item leaves
                // FHasMentorContract unchanged.
                RegObj.FHasMentorContract = int.Parse(ddlregistermentor.SelectedValue);
            }
            if (hdregistermentorid.Value != null && hdregistermentorid.Value != "")
            {
                // The mentor ID is applied only when the hidden field is non-blank.
                RegObj.FMentorID = new System.Guid(hdregistermentorid.Value);
            }
            // The visible contract box, filled with the contract name on load, is saved as
            // FContractName.
            RegObj.FContractName = txtregistercontract.Text;
            RegObj.Save();

            // 获取证书ID数组
            ArrayList certificateids = new ArrayList();
            // Ticked register certificates are collected the same way as in SaveHRInit.
            for (int i = 0; i < cbxListRegister.Items.Count; i++)
            {
                if (cbxListRegister.Items[i].Selected)
                {
                    certificateids.Add(cbxListRegister.Items[i].Value.Trim());
                }
            }
            //保存证书列表
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.IORegister.SaveRegisterCertificateList(certificateids, tmpGuid);

        }

        /// <summary>
        /// Handles the save button. do_save runs through a RunInTransaction object, and the success
        /// message is shown only if Run returns normally.
        /// </summary>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // do_save is wrapped in a RunInTransactionDelegate and handed to Run. An exception
                // from any stage's save propagates out to the catch below.
                RunInTransaction RunObj = new RunInTransaction();
                RunInTransactionDelegate RunDelegate = new RunInTransactionDelegate(do_save);
                RunObj.Run(RunDelegate);
                RunObj.Dispose();

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "",
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009039044259"),
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009039044259")));
            }
            catch (Exception ex)
            {
                // On failure, shows the localized failure title with the exception text, just as
                // Page_Load does.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "",
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
            }
        }
        /// <summary>
        /// Rereads the area setting instead of trusting the hidden flags, so the stages saved are
        /// those enabled at click time. A stage enabled after the page was loaded would therefore
        /// be saved from controls that were never filled.
        /// </summary>
        private void do_save()
        {
            System.Collections.Hashtable ht = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReviewExamArea.GetAreaSetting();
            // Saves run in a fixed order. The HR initial, HR and register stages each write their
            // certificate list right after their own record.
            if (ht["ceoapprove"].ToString().Trim() == "1")
            {
                SaveCEOApprove();
            }
            if (ht["userdept"].ToString().Trim() == "1")
            {
                SaveUserDept();
            }
            if (ht["officedrt"].ToString().Trim() == "1")
            {
                SaveOfficeDrt();
            }
            if (ht["relatedept"].ToString().Trim() == "1")
            {
                SaveRelateDept();
            }
            if (ht["hrinit"].ToString().Trim() == "1")
            {
                SaveHRInit();
            }
            if (ht["hr"].ToString().Trim() == "1")
            {
                SaveHR();
            }
            if (ht["register"].ToString().Trim() == "1")
            {
                SaveRegister();
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and Click handlers before base.OnInit runs, so
        /// Page_Load is hooked up before the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// 
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
        }
        #endregion
        
    }
}
