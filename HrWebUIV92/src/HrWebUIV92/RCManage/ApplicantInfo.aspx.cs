/*
 * Renders a read-only résumé page for one applicant, chosen by the ApplicantID query string. On
 * the first request Page_Load fills the protected string fields from one summary row and binds
 * each repeater to its own table from the Applicant facade. It also loads the attachment markup
 * and a plain-text copy of the résumé. It then finds the applicant's photo record, writes the
 * image into the RCManage/Photos folder if no file of that name exists yet (shrinking it to fit an
 * 80-wide, 130-high box), and points ImgPhoto at that file or at a default image. Postbacks
 * rebuild nothing, so on a postback the string fields stay null.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	///		ApplicantDetails 的摘要说明。
	/// </summary>
	public class ApplicantInfo : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// Holds the raw ApplicantID query-string value. Page_Load sets it only on the first
		/// request, and like the other string fields here it is not kept in view state, so it is
		/// null on a postback.
		/// </summary>
		protected string ApplicantID;
        //应聘者单值数据
		protected string ApplicantName;
		protected string Sex;
		protected string Birthday;
		protected string HomePlace;
		protected string WorkPeriod;
		protected string Census;
		protected string CurrentYearlySalary;
		protected string CurrencyType;
		protected string ContactAddress;
		protected string PostalCode;
		protected string Email;
		protected string HomeTel;
		protected string Mobile;
		protected string OfficeTel;
		protected string Pager;
		protected string HomePage;

		protected string DimissionTimeSpan;
		protected string BaseYearlySalary;
		protected string YearlyAllowance;
		protected string YearlyBonus;
		protected string StockInfo;
		protected string SelfRemark;
		protected string WorkKind;   //希望工作性质
		protected string WillTrade;	 //感兴趣行业
		protected string WorkPlace;   //希望工作地区
		protected string MonthSalary;  //月薪要求
		protected string Function;	  //应聘职能
		protected string CompanyKind;  //感兴趣公司性质
		protected string InterviewRemark;
		protected string FinalRemark;			 //评语 
		protected string ResumeRemark;			//简历内容

        /// <summary>
        /// These txt-prefixed fields are plain strings, not controls; InitApplicantSingleInfo fills
        /// them with text that is already formatted, such as a short date or a height with its
        /// unit.
        /// </summary>
        protected string txtFApplyDate;			//求职日期
        protected string txtFStature;			//身高
        protected string txtFWeight;			//体重
        protected string txtFNowAbode;   		//现住处
        protected string txtFFoodTypeID;   		//食宿
        protected string txtFFilePlace;   		//户口所在地
        protected string txtJobTitle;   		//申报职称
        protected string txtFGetCPTime;   		//申报职称获得时间
        protected string txtRecommender;   		//推荐人
        protected string txtFRecommenderPlace;   		//推荐人公司
        protected string txtFRecommenderRelation;   		//推荐人关系
        protected string txtFRecommenderPhone;   		//推荐人电话
        protected string txtFApplyReason;   		//辞职原因
        protected string txtFMerit;   		//自我评价
        protected string txtFHobby;   		//业余爱好


		protected System.Web.UI.WebControls.Repeater RptWorkCourse;  //工作经历
        protected System.Web.UI.WebControls.Repeater RptPrjExperience; //项目经历
		protected System.Web.UI.WebControls.Repeater RptEduCourse;
		protected System.Web.UI.WebControls.Repeater RptTraining;
		protected System.Web.UI.WebControls.Repeater RptCertificates;  //资格证书
		protected System.Web.UI.WebControls.Repeater RptLanguage;
		protected System.Web.UI.WebControls.Repeater RptITSkills;
        protected System.Web.UI.HtmlControls.HtmlGenericControl imgPrint;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Span1;
		protected System.Web.UI.WebControls.Repeater RptAttchInfo;

        protected System.Web.UI.WebControls.Repeater RptFamilyRelation;
        protected System.Web.UI.WebControls.TextBox txtAllInfor;

        protected System.Web.UI.WebControls.Image ImgPhoto;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltResumeAccessory;
        /// <summary>
        /// Carries the session's connection string into the rendered page; Page_Load copies it, and
        /// a session without a ConnectionString entry makes the ToString call throw.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdConnectionString;

        /// <summary>
        /// Builds a new Applicant object only to read its AllInfor text, and copies that text into
        /// txtAllInfor.
        /// </summary>
        private void IniAllInfor(Guid applicantId)
        {
            //通过应聘者Id生成简历的文本文档给WORD的自动插返回
            Applicant applicant   = new Applicant(applicantId);
            txtAllInfor.Text     = applicant.AllInfor;
        }

		/// <summary>
		/// 装载网页数据和设置session变量及服务器端控件
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ApplicantInfo));

			// All loading runs only on the first request; a postback relies on the controls' view
			// state and leaves the string fields unset.
			if(Page.IsPostBack == false)
			{
                ltscript.Text = "";

                hdConnectionString.Value = Session["ConnectionString"].ToString();

				ApplicantID  = Request.QueryString["ApplicantID"];
				// A missing or empty id stops the page with an exception, and a value that is not
				// a valid GUID makes the Guid constructor throw a FormatException.
				if(ApplicantID == null || ApplicantID == string.Empty)
				{
					throw(new Exception("The applicant is null!"));
				}
                Guid applicantId = new Guid(ApplicantID);

                IniAllInfor(applicantId);
				//应聘者单值数据的初始化
				InitApplicantSingleInfo(applicantId);
				//工作经历
				InitWorkCourse(applicantId);
                //项目经验
                InitPrjExperience(applicantId);
				//教育经历
				InitEduCourse(applicantId);
				//所接受的培训
				InitTraining(applicantId);
				//资格证书信息
				InitCertificates(applicantId);
				//语言能力
				InitLanguageAbility(applicantId);
				//计算机技能
				InitITSkills(applicantId);
				//附件信息
				InitAttchInfo(applicantId);
				//家庭关系
				InitFamilyRelationInfo(applicantId);

                // The markup returned by LoadResumeAccessory is placed into the literal as is.
                ltResumeAccessory.Text = Applicant.LoadResumeAccessory(applicantId, "v", 3);



                // Parses the query string again instead of reusing applicantId. Exactly one photo
                // row is expected; any other row count, including two or more, falls to the
                // default image.
                DataTable tablePhoto = Photo.GetInfoByApplicantID(new Guid(Request.QueryString["ApplicantID"]));

                if (tablePhoto.Rows.Count == 1)
                {
                    // A row whose file name is null leaves ImgPhoto without an ImageUrl.
                    if (!(tablePhoto.Rows[0]["FFileName"] is System.DBNull))
                    {
                        // The stored file name passes through ConverToUTF8, so the name on disk
                        // keeps only characters with codes up to 255. The same encoding is applied
                        // to the URL further down, so the two always point at the same file.
                        string strPath = Request.PhysicalApplicationPath + "RCManage\\Photos\\" + ConverToUTF8(tablePhoto.Rows[0]["FFileName"].ToString());

                        // The image is written only when no file of that name exists, so later
                        // views serve the file already on disk, and a new photo stored under the
                        // same name is not rewritten.
                        if (System.IO.File.Exists(strPath) == false)
                        {
                            Photo photo = new Photo(new Guid(tablePhoto.Rows[0]["FID"].ToString()));

                            byte[] photoData = photo.Data;
                            if (photoData != null)
                            {
                                // Bmp is the fallback, so any MIME type not listed below, such as
                                // image/png, is saved as a bitmap.
                                ImageFormat tempformat=ImageFormat.Bmp;
                                if (tablePhoto.Rows[0]["FPhotoType"].ToString() == "image/jpeg" || tablePhoto.Rows[0]["FPhotoType"].ToString() == "image/pjpeg" || tablePhoto.Rows[0]["FPhotoType"].ToString() == "image/jpg")
                                {
                                    tempformat = ImageFormat.Jpeg;

                                }
                                if (tablePhoto.Rows[0]["FPhotoType"].ToString() == "image/gif")
                                {
                                    tempformat = ImageFormat.Gif;

                                }
                                if (tablePhoto.Rows[0]["FPhotoType"].ToString() == "image/bmp")
                                {
                                    tempformat = ImageFormat.Bmp;
                                }
                                MemoryStream ms = new MemoryStream(photoData);
                                System.Drawing.Image image = System.Drawing.Image.FromStream(ms);

                                // An image that already fits the 80-wide, 130-high box is saved at
                                // its own size and is never enlarged.
                                if (image.Height <= 130 && image.Width <= 80)
                                {
                                    Bitmap original = new Bitmap(image);
                                    try
                                    {
                                        original.Save(strPath, tempformat);
                                    }
                                    catch
                                    {
                                        // Any failure to save is caught here and does not throw;
                                        // it only queues a localized alert script that also closes
                                        // the window.
                                        ltscript.Text = "alert('"+HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046579") + "');window.close();";
                                    }
                                }
                                else
                                {
                                    // 1.625 is 130 divided by 80, the height-to-width ratio of the
                                    // box: a relatively taller image is limited by its height, a
                                    // wider one by its width. Example: 260 high by 100 wide gives
                                    // 2.6, so b1 is 0.5 and the saved image is 130 by 50.
                                    float bl = (float)image.Height / (float)image.Width;
                                    float fbj=(float)1.625;

                                    if (bl > fbj)
                                    {
                                        float b1 = 130 / (float)image.Height;
                                        Size newSize = new Size();
                                        newSize.Height = (int)((float)image.Height * b1);
                                        newSize.Width = (int)((float)image.Width * b1);
                                        Bitmap original = new Bitmap(image, newSize);
                                        try
                                        {
                                            original.Save(strPath, tempformat);
                                        }
                                        catch
                                        {
                                            ltscript.Text = "alert('" + HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046579") + "');window.close();";
                                        }
                                    }
                                    else
                                    {
                                        // Width-bound case. Example: 200 by 200 gives a ratio of
                                        // 1, b1 is 0.4 and the result is 80 by 80; 100 high by 160
                                        // wide gives b1 0.5 and a result of 50 by 80. The int
                                        // casts truncate, so a side can come out one pixel short.
                                        float b1 = 80 / (float)image.Width;
                                        Size newSize = new Size();
                                        newSize.Height = (int)((float)image.Height * b1);
                                        newSize.Width = (int)((float)image.Width * b1);
                                        Bitmap original = new Bitmap(image, newSize);
                                        MemoryStream newStrem = new MemoryStream();
                                        try
                                        {
                                            original.Save(strPath, tempformat);
                                        }
                                        catch
                                        {
                                            ltscript.Text = "alert('" + HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\RCManage\\Photos]的目录安全性，给予[Users]用户组[写入]权限！", "009039046579") + "');window.close();";
                                        }
                                    }
                                }

                            }
                        }
                        // The site root is the request URL cut just before the first "RCManage".
                        // The page must therefore be served from a path containing that segment;
                        // otherwise IndexOf returns -1 and Substring throws.
                        string uri = Request.Url.AbsoluteUri;
                        string uripath = uri.Substring(0, uri.IndexOf("RCManage"));
                        ImgPhoto.ImageUrl = uripath + "RCManage/Photos/" + ConverToUTF8(tablePhoto.Rows[0]["FFileName"].ToString());
                    }
                }
                else
                {
                    string uri = Request.Url.AbsoluteUri;
                    string uripath = uri.Substring(0, uri.IndexOf("RCManage"));
                    ImgPhoto.ImageUrl = uripath + ImagePackURL + "/none.gif";
                }

			}
		}

        /// <summary>
        /// Keeps characters with codes 0 to 255 as they are and replaces every other character with
        /// its UTF-8 bytes, written as uppercase hex with no separator. For example "a中" becomes
        /// "aE4B8AD". Bytes of a multi-byte UTF-8 sequence are all 0x80 or higher, so each one
        /// always yields two hex digits.
        /// </summary>
        private string ConverToUTF8(string s)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];

                if (0 <= c && c <= 255)
                {
                    sb.Append(c.ToString());
                }
                else
                {
                    Byte[] bytes = Encoding.UTF8.GetBytes(c.ToString());

                    foreach (byte b in bytes)
                    {
                        int tmp = b;
                        if (tmp < 0)
                        {
                            tmp = tmp + 256;
                        }
                        sb.Append(tmp.ToString("X"));
                    }
                }
            }

            return sb.ToString();
        }
		/// <summary>
		/// 初始化单值信息
		/// </summary>
		/// <param name="applicantId">要查看的应聘者id</param>
		private void InitApplicantSingleInfo(Guid applicantId)
		{
			// The first row is taken without a count check, so an applicant id with no résumé row
			// makes Rows[0] throw.
			DataTable dt = Applicant.GetApplicantResumeInfo(applicantId);  //获取应聘者简历单值数据
			DataRow applicant = dt.Rows[0];
			ApplicantName = applicant["ApplicantName"].ToString();
			Sex = applicant["Sex"].ToString();
        
			// A null or non-date Birthday fails the cast and becomes an empty string.
			try
			{
				Birthday = ((DateTime)applicant["Birthday"]).ToShortDateString();
			}
			catch
			{
                Birthday = string.Empty;
			}

			HomePlace = applicant["HomePlace"].ToString();

			WorkPeriod = applicant["WorkPeriod"].ToString();

			Census = applicant["Census"].ToString();
			CurrentYearlySalary = applicant["CurrentYearSalary"].ToString();
			CurrencyType = applicant["CurrencyType"].ToString();
           ContactAddress = applicant["ContactAddress"].ToString();
			PostalCode = applicant["PostalCode"].ToString();
			Email = applicant["Email"].ToString();
			HomeTel = applicant["HomeTel"].ToString();
			Mobile = applicant["Mobile"].ToString();
			OfficeTel = applicant["OfficeTel"].ToString();
			Pager = applicant["Pager"].ToString();
			HomePage = applicant["HomePage"].ToString();
			DimissionTimeSpan = applicant["DimissionTimeSpan"].ToString();
			BaseYearlySalary = applicant["BaseYearlySalary"].ToString();
			YearlyAllowance = applicant["YearlyAllowance"].ToString();
			YearlyBonus = applicant["YearlyBonus"].ToString();
			StockInfo = applicant["StockInfo"].ToString();
			SelfRemark = applicant["SelfRemark"].ToString();
			//=================希望工作性质=============================
			WorkKind = applicant["WorkKind"].ToString();
			
			//=================感兴趣行业=============================
			WillTrade=applicant["TradeNames"].ToString();

			//=================希望工作地区=============================
			WorkPlace=applicant["WorkPlaceNames"].ToString();

			//========================月薪要求==========================
            MonthSalary = applicant["MonthSalary"].ToString();           

			//=================应聘职位===============================
			Function=applicant["FunctionNames"].ToString();

			//===========感兴趣的公司性质
			CompanyKind=applicant["CompanyKindNames"].ToString();

			//=================================
			InterviewRemark = applicant["InterviewRemark"].ToString();
			FinalRemark = applicant["FinalRemark"].ToString();
		
			ResumeRemark = applicant["ResumeRemark"].ToString();

            // DBNull turns into an empty string through ToString, and DateTime.Parse rejects that,
            // so a missing date shows as blank; the same holds for FGetCPTime below.
            try
            {
                txtFApplyDate = DateTime.Parse(applicant["FApplyDate"].ToString()).ToShortDateString();
            }
            catch
            {
                txtFApplyDate = "";
            }

            try
            {
                txtFGetCPTime = DateTime.Parse(applicant["FGetCPTime"].ToString()).ToShortDateString();
            }
            catch
            {
                txtFGetCPTime = "";
            }

          

            // Only the exact text "0" is blanked. Otherwise every ".00" is removed before the unit
            // is added, so 175.00 shows as 175(cm) while 175.50 stays 175.50(cm); weight below
            // follows the same rule with kg.
            if (applicant["FStature"].ToString() == "0")
            {
                txtFStature = "";
            }
            else
            {
                txtFStature = applicant["FStature"].ToString().Replace(".00", "")+"(cm)";
            }

            if (applicant["FWeight"].ToString() == "0")
            {
                txtFWeight = "";
            }
            else
            {
                txtFWeight = applicant["FWeight"].ToString().Replace(".00", "")+"(kg)";
            }
            txtFNowAbode = applicant["FNowAbode"].ToString();
            txtFFoodTypeID = applicant["FFoodType"].ToString();
            txtFFilePlace = applicant["FFilePlace"].ToString();
            txtJobTitle = applicant["JobTitle"].ToString();
            txtRecommender = applicant["Recommender"].ToString();
            txtFRecommenderPlace = applicant["FRecommenderPlace"].ToString();            
            txtFRecommenderRelation = applicant["FRecommenderRelation"].ToString();
            txtFRecommenderPhone = applicant["FRecommenderPhone"].ToString();
            txtFApplyReason = applicant["FApplyReason"].ToString();
            txtFMerit = applicant["FMerit"].ToString();
           
            txtFHobby = applicant["FHobby"].ToString();
		}//InitApplicantSingleInfo()

		/// <summary>
		/// 初始化工作经历
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitWorkCourse(Guid applicantId)
		{
			// Every Init method has the same shape: one facade query for its section, bound
			// straight to its repeater, so an empty table simply renders no items.
			DataTable dt = Applicant.GetApplicantWorkCourse(applicantId);
			RptWorkCourse.DataSource = dt;
			RptWorkCourse.DataBind();
		}//InitWorkCourse()

        /// <summary>
        /// 初始化项目经验
        /// </summary>
        /// <param name="applicantId"></param>
        private void InitPrjExperience(Guid applicantId)
        {
            DataTable dt = Applicant.GetApplicantPrjExperience(applicantId);
            RptPrjExperience.DataSource = dt;
            RptPrjExperience.DataBind();
        }//InitPrjExperience()

		/// <summary>
		/// 初始化教育经历
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitEduCourse(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantEduCourse(applicantId);
			RptEduCourse.DataSource = dt;
			RptEduCourse.DataBind();
		}//InitEduCourse()

		/// <summary>
		/// 初始化培训经历
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitTraining(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantTrainingCourse(applicantId);
			RptTraining.DataSource = dt;
			RptTraining.DataBind();
		}//InitTraining()

		/// <summary>
		/// 初始化资格证书信息
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitCertificates(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantCertificates(applicantId);
			RptCertificates.DataSource = dt;
			RptCertificates.DataBind();
		}//InitCertificates()
		
		/// <summary>
		/// 初始化语言能力
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitLanguageAbility(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantLanguageAbility(applicantId);
			RptLanguage.DataSource = dt;
			RptLanguage.DataBind();
		}//InitLanguageAbility()
		
		/// <summary>
		/// 初始化计算机技能
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitITSkills(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantITSkills(applicantId);
			RptITSkills.DataSource = dt;
			RptITSkills.DataBind();
		}//InitITSkills()
		
		/// <summary>
		/// 初始化附件信息
		/// </summary>
		/// <param name="applicantId"></param>
		private void InitAttchInfo(Guid applicantId)
		{
			DataTable dt = Applicant.GetApplicantAttchInfo(applicantId);
			RptAttchInfo.DataSource = dt;
			RptAttchInfo.DataBind();
		}//InitAttchInfo()

        //获取家庭关系信息，并填充RptFamilyRelation
        private void InitFamilyRelationInfo(Guid applicantId)
        {
            DataTable dt = Applicant.GetFamilyRelationInfo(applicantId);
            RptFamilyRelation.DataSource = dt;
            RptFamilyRelation.DataBind();
        }
        /// <summary>
        /// 转换为空显示成至今
        /// </summary>
        /// <param name="drv"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        protected string ConvertDate(DataRowView drv, string fieldName)
        {
            // Is protected so the page's data-binding expressions can reach it. A non-null value
            // must be a DateTime or the cast throws, and DBNull yields a localized text from the
            // resource table.
            if (drv[fieldName] != DBNull.Value)
            {
                //格式中不能含有关于中文的格式串
                return ((DateTime)(drv[fieldName])).ToShortDateString();
            }
            return HRResource.GetResource("至今", "009039046510");
        }//ConvertDate()

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before any
		/// later page event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
