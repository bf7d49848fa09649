/*
 * Edits one employee's fixed identity data: name, code, ID card and passport numbers, and
 * professional title. The remaining base fields and advanced fields are handed to two
 * organizational input controls. Page_Load copies request values into view state and configures
 * both controls, and on first load calls init to apply data rights and fill the fields.
 * Button1_Click checks that the ID card and passport numbers are not already used, writes the
 * fixed fields and title, and saves the controls. It then sets a session flag and redirects back
 * here, so the next Page_Load shows the success alert. Wherever a right value is checked, 2 means
 * full edit.
 */
#region Source

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Format;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Comparer;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SalarySystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Permission;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.K3.HR.Common.Log;
using CommService = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.CommService;
using HRParam = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRParam;
using HSHelp = Kingdee.ERP.HRMS.BusinessFacade.HSHelp;
using Speciality = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality;
using View = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.View;
using k_Format = Kingdee.ERP.HRMS.BusinessFacade.Format;
using DropDownList = System.Web.UI.WebControls.DropDownList;
#endregion

using UserType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EditBaseInfo 的摘要说明。
	/// </summary>
	public class EditBaseInfo : KDBasePage
	{
		#region 页面控件
		protected TextBox txtIDName;
		protected TextBox txtPassportNum;
		protected TextBox emNativePlace;
		protected TextBox emEverName;
		protected TextBox emBirthPlace;
		protected DropDownList emSexDr;
		protected TextBox emMobile;
		protected TextBox emTel;
		protected TextBox emHeight;
		protected TextBox emBankName;
		protected TextBox emBankAccountNum;
		protected TextBox emSocialSecuityNum;
		protected TextBox emIDAddress;
		protected TextBox txtEmployeeTypeCategory;
		protected System.Web.UI.WebControls.TextBox txtEmployeeTypeLevel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdtype;
		protected System.Web.UI.WebControls.RadioButton rbIDName;
		protected System.Web.UI.WebControls.RadioButton rbPassport;
		protected System.Web.UI.WebControls.TextBox emAddress;
		protected System.Web.UI.WebControls.TextBox emPostalCode;
		protected System.Web.UI.WebControls.TextBox emEmail;
		protected System.Web.UI.WebControls.TextBox txtEmployeeTypeDr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeTypeDr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden emStartworkTime;
		#region AwardDate
		protected System.Web.UI.HtmlControls.HtmlInputHidden emAwardDate;
		#endregion
		protected System.Web.UI.WebControls.TextBox emContinueWorkTime;
		protected System.Web.UI.WebControls.TextBox emWorkTerm;
		protected System.Web.UI.WebControls.TextBox emIDCardAddress;
		protected System.Web.UI.WebControls.TextBox emNowWorkSpeciality;
		protected System.Web.UI.HtmlControls.HtmlInputHidden emBirthday;
		protected System.Web.UI.WebControls.DropDownList emNationalityDr;
		protected System.Web.UI.WebControls.DropDownList emBloodType;
		protected System.Web.UI.WebControls.DropDownList emHealthDr;
		protected System.Web.UI.WebControls.DropDownList emMarriedStatusDr;
		protected System.Web.UI.WebControls.DropDownList emFamilyOriginDr;
		protected System.Web.UI.WebControls.DropDownList emPersonalIngredientDr;
		protected System.Web.UI.WebControls.DropDownList emEngagerTypeDr;
		protected System.Web.UI.WebControls.DropDownList emContractTypeDr;
		protected System.Web.UI.WebControls.DropDownList emPoliticsDr;
		protected TextBox txtDiplomaDegree;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Image Photo;
		protected System.Web.UI.WebControls.Repeater tablelist;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton lbnDeleteEmployee;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.LinkButton LbGenerateCoding;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal ltscript1;
		protected TextBox emCode;
		protected TextBox emName;
        protected TextBox txtK3Number;
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl SingletonInput;
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl EmployeeBaseInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdBirthday;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdWorkTime;

		#endregion

		/// <summary>
		/// Set to true only by Page_Load when RightTypeForHM_employees is 2; nothing in this class
		/// sets it back to false.
		/// </summary>
		public bool HasBaseInfoRight = false;
		/// <summary>
		/// Parsed from the "emid" query string on every request and not kept in view state, so
		/// every request, including postbacks, needs that parameter.
		/// </summary>
		protected System.Guid m_emid = System.Guid.Empty;
		/// <summary>
		/// Filled only in init, and only when employee data rights apply to a normal user. It is
		/// the ID passed to the field and table right queries.
		/// </summary>
		protected System.Guid m_ownerid = System.Guid.Empty;

		/// <summary>
		/// Kept in view state so it survives postbacks; empty when never set. Page_Load parses it
		/// with new Guid on every request.
		/// </summary>
		public string TableID
		{
			get
			{
				if (ViewState["tableID"] != null)
					return ViewState["tableID"].ToString();
				return string.Empty;
			}
			set
			{
				ViewState["tableID"] = value;
			}
		}

        /// <summary>
        /// String flag rather than bool: "true" when the system coding rule is positive, "false"
        /// otherwise. Recomputed on every request in Page_Load.
        /// </summary>
        public string IsUseSysGen = "false";

		/// <summary>
		/// Holds a ready-made query fragment, "&amp;Enable=false" or "&amp;Enable=true", which
		/// Button1_Click appends to its redirect URL. It is empty when the request had no Enable
		/// value.
		/// </summary>
		protected string RightType
		{
			get
			{
				if (ViewState["RightType"] == null)
					return string.Empty;
				return ViewState["RightType"].ToString();
			}
			set
			{
				ViewState["RightType"] = value;
			}
		}

		/// <summary>
		/// Copied from hdBirthday in Linkbutton2_Click and held in view state across postbacks.
		/// </summary>
		protected string Birthday
		{
			get
			{
				if (ViewState["Birthday"] != null)
					return ViewState["Birthday"].ToString();
				return string.Empty;
			}
			set
			{
				ViewState["Birthday"] = value;
			}
		}

		/// <summary>
		/// Copied from hdWorkTime in Linkbutton2_Click alongside Birthday.
		/// </summary>
		protected string WorkTime
		{
			get
			{
				if (ViewState["WorkTime"] != null)
					return ViewState["WorkTime"].ToString();
				return string.Empty;
			}
			set
			{
				ViewState["WorkTime"] = value;
			}
		}

        /// <summary>
        /// Page_Load only overwrites this with a non-empty request value that is not Guid.Empty, so
        /// a postback keeps the view-state value. Both input controls and the birthday update parse
        /// it as a Guid.
        /// </summary>
        public string EmployeeID
        {
            get
            {
                if (ViewState["employeeID"] != null)
                {
                    return ViewState["employeeID"].ToString();
                }
                return string.Empty;
            }
            set
            {
                ViewState["employeeID"] = value;
            }
        }

		/// <summary>
		/// String forms of the Photo control's Height and Width units, filled in init.
		/// </summary>
		public string photoHeight="";
		public string photoWidth="";
		/// <summary>
		/// Defaults to 2, full edit, when never set. Without the data-right switch, or for
		/// non-normal users, every action guarded by this check is allowed; init overwrites it only
		/// for normal users under the switch.
		/// </summary>
		public int RightTypeForHM_employees
		{
			get
			{
				if (ViewState["RightTypeForHM_employees"]!=null)
				{
					return int.Parse(ViewState["RightTypeForHM_employees"].ToString());
				}
				return 2;
			}
			set
			{
				ViewState["RightTypeForHM_employees"] = value;
			}
		}
        /// <summary>
        /// 增加高级信息-权限控制
        /// </summary>
        public int RightTypeForHM_employeesAddInfo
        {
            // Same default of 2 as RightTypeForHM_employees. Button1_Click checks it to decide
            // whether SingletonInput is saved.
            get
            {
                if (ViewState["RightTypeForHM_employeesAddInfo"] != null)
                {
                    return int.Parse(ViewState["RightTypeForHM_employeesAddInfo"].ToString());
                }
                return 2;
            }
            set
            {
                ViewState["RightTypeForHM_employeesAddInfo"] = value;
            }
        }
		/// <summary>
		/// Filled only in Button1_Click as an "&amp;OutOfPositionReportName=" fragment for the
		/// redirect; otherwise it stays empty and adds nothing to the URL.
		/// </summary>
		private string outOfPositionReportName = string.Empty;

		#region  职位异动-职位渐变

		/// <summary>
		/// Getter returns false when the view-state value is missing or empty. The value goes
		/// through the redirect as bool.ToString ("True"/"False"), which Page_Load reads back with
		/// a lower-cased comparison against "true".
		/// </summary>
		protected bool IsFromOutOfPosition
		{
			set
			{
				ViewState["IsFromOutOfPosition"] = value;
			}
			get
			{
				return ViewState["IsFromOutOfPosition"] != null && ViewState["IsFromOutOfPosition"].ToString() != string.Empty && bool.Parse(ViewState["IsFromOutOfPosition"].ToString());
			}
		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Resources must be prepared before any HRResource lookup or culture check below.
			base.PrepareResources(typeof(EditBaseInfo));
			// Texts are set only on first load; view state carries them across postbacks.
			if(!IsPostBack)
			{
				rbIDName.Text = HRResource.GetResource("唯一标识", "009019030501");//证件类型：身份证/护照号码
				rbPassport.Text = HRResource.GetResource("唯一标识", "009019030501");//证件类型：身份证/护照号码
				RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("姓名不能为空！", "009019031355");
			}

			this.emName.MaxLength = 50;

			// Client-side handlers are attached by name on every request, because attributes added
			// in code are not kept between requests.
			this.txtIDName.Attributes.Add("onfocusout","checkIt('txtIDName');");
			this.txtIDName.MaxLength = 18;

			this.txtPassportNum.Attributes.Add("onfocusout","checkIt('txtPassportNum');");
			this.txtPassportNum.MaxLength = 100;
			
			this.rbIDName.Attributes.Add("onclick","selectChanged('rbIDName');");
			this.rbPassport.Attributes.Add( "onclick", "selectChanged('rbPassport');");
			
			// EmployeeID and TableID ignore an all-zero Guid string, keeping any earlier
			// view-state value instead.
			if(Request.Params["EmployeeID"]!=null && Request.Params["EmployeeID"]!="")
			{
				string s=Request.Params["EmployeeID"].ToString();
				if(s!=System.Guid.Empty.ToString())
					this.EmployeeID=Request.Params["EmployeeID"].ToString();
			}

			this.emCode.MaxLength=100;
            //首先判断是否使用系统职员编码生成策略
            int rule = EmployeeCoding.GetCodingSetting();
            if (rule > 0)
            {
                IsUseSysGen = "true";
                if (rule == 1)
                {
                    this.emCode.ReadOnly = true;
                }
                else
                {
                    this.emCode.ReadOnly = false;
                }
            }
            else
            {
                this.emCode.ReadOnly = false;
                IsUseSysGen = "false";
            }
			if(Request["TableID"]!=null && Request["TableID"]!="")
			{
				string s=Request.Params["TableID"].ToString();
				if(s!=System.Guid.Empty.ToString())
					this.TableID=Request["TableID"].ToString();
			}
			// Any Enable value other than "false" (case-insensitive) becomes "&Enable=true", so
			// the flag is preserved through the redirect.
			if(Request["Enable"] != null && Request["Enable"] != string.Empty)
			{
				if (Request["Enable"].ToLower() == "false")
				{
					RightType = "&Enable=false";
				}
				else
				{
					RightType = "&Enable=true";
				}
				
			}
			#region  职位异动-职位渐变
			if (this.Page.Request["IsFromOutOfPosition"] != null && this.Page.Request[
				"IsFromOutOfPosition"].ToString() != string.Empty && this.Page.Request[
				"IsFromOutOfPosition"].ToString().ToLower().Trim() == "true")
			{
				IsFromOutOfPosition = true;
			}
			else
			{
				IsFromOutOfPosition = false;
			}
			#endregion
			// Both controls are configured on every request, because Page_Load runs before
			// postback click handlers and their Save calls depend on these settings.
			// EmployeeBaseInfo always uses a fixed table GUID; SingletonInput uses the requested
			// TableID.
			this.EmployeeBaseInfo.TableID=new System.Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F");
			this.EmployeeBaseInfo.FirstColWidth="130px";
			this.EmployeeBaseInfo.SecondColWidth="376px";
			this.EmployeeBaseInfo.keyItemName="EM_ID";
			this.EmployeeBaseInfo.OID=new System.Guid(this.EmployeeID);
			this.EmployeeBaseInfo.itemType=1;

			this.SingletonInput.TableID=new System.Guid(TableID);
			this.SingletonInput.FirstColWidth="130px";
			this.SingletonInput.SecondColWidth="376px";
			this.SingletonInput.keyItemName="EM_ID";
			this.SingletonInput.OID=new System.Guid(this.EmployeeID);	
			this.SingletonInput.itemType=1;

			m_emid = new System.Guid(Request.QueryString["emid"]);
			
			// Fields are filled and rights applied only on first load; on postbacks the controls
			// keep their posted and view-state values.
			if(!IsPostBack)
			{
				init();
			}
			// Clearing both script literals on every request means an alert or focus script is
			// emitted only in the response that produced it.
			ltscript.Text="";
			ltscript1.Text="";
			//根据是否已保单来判断是出现弹出框
			if(Session["EditBaseInfoSaved"]!=null && Session["EditBaseInfoSaved"].ToString()!=string.Empty && bool.Parse(Session["EditBaseInfoSaved"].ToString()) == true)
			{
				this.ltscript.Text = "alert('"+HRResource.GetResource(" 保存成功！ ","009019028664")+"');";
				Session["EditBaseInfoSaved"] = "false";
				#region 是否同步薪资
				//同步薪资
				if(Session["BaseInfoSalarySyn"]!=null && Session["BaseInfoSalarySyn"].ToString()!=string.Empty)
				{
					this.hdSalarySyn.Value = Session["BaseInfoSalarySyn"].ToString();
					Session["BaseInfoSalarySyn"] = "";
				}
				else
				{
					this.hdSalarySyn.Value = "";
				}				
				#endregion
			}

			if (RightTypeForHM_employees == 2)
			{
				HasBaseInfoRight = true;
			}
		}

		private void initdr()
		{
			string sBusinessObjectFullName="Human.Employee";	//业务对象名称
			Guid employeeTableGuid=new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F");//职员基本信息表Guid
			Guid EmpAddtionalInfoGuid=new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD");//高级信息Guid

			TableCollection tc=Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table.GetTableList(sBusinessObjectFullName);
			for(int i=0;i<tc.Count;i++)
			{
				Guid g=tc[i].ID;
				if(g.Equals(employeeTableGuid) || g.Equals(EmpAddtionalInfoGuid) )//不在列表中显示
				{
					tc.RemoveAt(i);
				}
			}
			this.tablelist.DataSource=tc;
			this.tablelist.DataBind();

		}
		private void init()
		{
			bool bEmpDataRightControl = false;//职员数据权限控制开关
			// The switch is on only when the first row's FValue, trimmed and lower-cased, equals
			// "1"; no rows or any other value leaves it off.
			DataTable dataTable = BaseInfo.GetSysParamValue("EmpDataRight");
			if (dataTable != null && dataTable.Rows.Count > 0)
			{
				bEmpDataRightControl = dataTable.Rows[0]["FValue"].ToString().ToLower().Trim() == "1" ? true : false;
			}
			// Rights are narrowed only for normal users under the switch; everyone else keeps the
			// default of 2 for both table rights and sees all four top fields.
			if (bEmpDataRightControl == true && SysManager.GetAdminType(WebUtils.GetCurrentUserName()) == UserType.Normal)
			{
				m_ownerid = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name).Owner.ID;
				getTopFieldsRight(m_ownerid.ToString());
				RightTypeForHM_employees = getTableRight(m_ownerid.ToString(), "F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F");
                RightTypeForHM_employeesAddInfo = getTableRight(m_ownerid.ToString(), "66BB2DD9-05EA-4E0D-9592-11FC78D99F77");
			}

			Employee emp=new Employee(m_emid);

			//初始化职称控件
			Speciality.EmployeeSpeciality empSpeciality=Speciality.GetEmployeeSpeciality(new Employee(m_emid));
			if(empSpeciality!=null)
			{
				string specialityDR=empSpeciality.Title.ID.ToString();
				if(specialityDR!=null && specialityDR!=string.Empty)
				{
					hdEmployeeTypeDr.Value=specialityDR;
					txtEmployeeTypeDr.Text=empSpeciality.Title.Name;
					txtEmployeeTypeCategory.Text=empSpeciality.Title.Category.Name;
					txtEmployeeTypeLevel.Text=empSpeciality.Title.Level.Name;
					// The award date is shown only when it is neither DateTime.MinValue nor the
					// short-date string "1900-01-01"; otherwise the box is blanked.
					if (empSpeciality.AwardDate != DateTime.MinValue && empSpeciality.AwardDate.ToShortDateString()!="1900-01-01")
					{
						emAwardDate.Value=empSpeciality.AwardDate.ToShortDateString();
					}
					else 
					{
						emAwardDate.Value="";
					}
				}
			}
			

			EmpDiploma emDegree=new EmpDiploma(m_emid);
			txtDiplomaDegree.Text = emDegree.MainDiploma;

			emName.Text = emp.Name;
			txtK3Number.Text = emp.K3Number;
			
			// Defaults to the photo-serving page. When no stored photo content exists, it switches
			// to a file under Photos. A placeholder name is swapped for the current culture's
			// variant (zh-cht, en, or default), and the same culture choice is the fallback when
			// the mapped file does not exist on disk.
			string photoUrl=GetPhotoUrl(emp.ID,"photos/"+emp.PhotoName);
			if (Accessory.GetPhotoContent(emp.ID) == null)
			{
				string photoName=emp.PhotoName;
				photoUrl = "../HumanManage/Photos/"+photoName;
				if (photoName.ToLower()=="none.gif" || photoName.ToLower()=="none_cht.gif" || photoName.ToLower()=="none_en.gif")
				{
					if (this.Resources.Culture.Name.ToLower() == "zh-cht")
					{
						photoUrl="../HumanManage/Photos/none_cht.gif";
					}
					else if (this.Resources.Culture.Name.ToLower() == "en")
					{
						photoUrl="../HumanManage/Photos/none_en.gif";
					}
					else
					{
						photoUrl="../HumanManage/Photos/none.gif";
					}
				}

				if (!File.Exists(Server.MapPath(photoUrl)))
				{
					if (this.Resources.Culture.Name.ToLower() == "zh-cht")
					{
						photoUrl="../HumanManage/Photos/none_cht.gif";
					}
					else if (this.Resources.Culture.Name.ToLower() == "en")
					{
						photoUrl="../HumanManage/Photos/none_en.gif";

					}
					else
					{
						photoUrl="../HumanManage/Photos/none.gif";

					}
				}
			}

			Photo.ImageUrl = photoUrl;
			photoHeight=Photo.Height.ToString();
			photoWidth=Photo.Width.ToString();
			
			txtIDName.Text=emp.IDCardID;
			txtPassportNum.Text=emp.Passport;
			// Any certificate class other than Passport selects the ID card radio button.
			if(emp.UniqueCertificateClass==UniqueCertificateClass.Passport)
				this.rbPassport.Checked=true;
			else
				this.rbIDName.Checked=true;
			this.emCode.Text=emp.Code;
		}
		/// <summary>
		/// Postback that refreshes the title, category and level boxes from the title ID placed in
		/// hdEmployeeTypeDr. It keeps the birthday and work-time hidden values in view state, then
		/// returns focus to the level box.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			if (RightTypeForHM_employees == 2)
			{				
				Speciality empSpeciality;
				if(hdEmployeeTypeDr.Value!=null && hdEmployeeTypeDr.Value!="")
				{
					Guid specialityID=new Guid(hdEmployeeTypeDr.Value);
					empSpeciality=new Speciality(specialityID);
					if(empSpeciality!=null)
					{
						hdEmployeeTypeDr.Value=empSpeciality.ID.ToString();
						this.txtEmployeeTypeDr.Text=empSpeciality.Name;
						this.txtEmployeeTypeCategory.Text=empSpeciality.Category.Name;
						this.txtEmployeeTypeLevel.Text=empSpeciality.Level.Name;
					}

					Birthday=hdBirthday.Value;
					WorkTime=hdWorkTime.Value;
				}

				ltscript1.Text="EditBaseInfo.txtEmployeeTypeLevel.focus();";
				
			}
		}

		/// <summary>
		/// Save handler. The fixed-field and title updates run only with base-info edit right. The
		/// control saves run with either right. The method always ends in a redirect unless the
		/// uniqueness check or a save fails first.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if (RightTypeForHM_employees == 2)
			{

				string employeeName=emName.Text;
				string idNum=txtIDName.Text;
				string passPortNum=txtPassportNum.Text;
				
				Employee emptest=new Employee(m_emid);
				// Uniqueness is checked only when the number changed and is non-empty. A match on
				// another employee shows an alert and returns before anything is written.
				if( emptest.IDCardID.Trim()!=idNum.Trim() && idNum.Trim()!="")
				{	
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployeeIDCard(idNum);
					if(emp!=null && emp.ID!=m_emid)
					{
						ltscript.Text="alert('"+HRResource.GetResource(" 身份证号已被","009019031364")+"[" + HttpUtility.JavaScriptStringEncode(emp.Name) + "]"+HRResource.GetResource("占用！ ","009019031365")
							+"')";
						return;
					}
				}

				if( emptest.Passport.Trim()!=passPortNum.Trim() && passPortNum.Trim()!="")
				{
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployeePassport(passPortNum);
					if(emp!=null && emp.ID!=m_emid)
					{
						ltscript.Text="alert('"+HRResource.GetResource(" 护照号码已被","009019031366")+"[" + HttpUtility.JavaScriptStringEncode(emp.Name) + "]"+HRResource.GetResource("占用！ ","009019031365")
							+"')";
						return;
					}
				}

				// The certificate class comes from hdtype and must parse as an int. It is passed
				// to UpdateEmpFixInfo as a string.
				int certificateClass=int.Parse(hdtype.Value);
				string employeeCode=emCode.Text.Trim();
				Guid objID=new Guid(Request.QueryString["emid"]);

				Employee.UpdateEmpFixInfo(employeeName,objID,employeeCode,idNum,passPortNum ,certificateClass.ToString());
				
				// This read happens before the title is granted; the value is replaced by the
				// re-read below.
				Speciality.EmployeeSpeciality empSpeciality=Speciality.GetEmployeeSpeciality(emptest);
				///修改职称信息
				string specialityID=hdEmployeeTypeDr.Value;
				if(specialityID!=null && specialityID!=string.Empty)
				{
					Guid employID=new Guid(specialityID);
					Speciality spcility=new Speciality(employID);					
					// Grants the chosen title with the award date string from the hidden field.
					spcility.GrandEmloyee(new Employee(m_emid),emAwardDate.Value);
				}
				
				// Re-reading after the grant shows what was actually stored. When the employee has
				// no title, only the award date box is cleared.
				empSpeciality=Speciality.GetEmployeeSpeciality(emptest);
				if(empSpeciality!=null)
				{
					System.Guid employeeTypeDR=empSpeciality.Title.ID;
					specialityID=employeeTypeDR.ToString();
					if(specialityID!=null && specialityID!=string.Empty)
					{
						hdEmployeeTypeDr.Value=specialityID;
					
						txtEmployeeTypeDr.Text=empSpeciality.Title.Name;
						txtEmployeeTypeCategory.Text=empSpeciality.Title.Category.Name;
						txtEmployeeTypeLevel.Text=empSpeciality.Title.Level.Name;
					}
				}

				else
					emAwardDate.Value = "";
			}
			
			bool bsaveSuccessedFlg=false;
			//保存职员基本信息
			if( RightTypeForHM_employees==2 || RightTypeForHM_employeesAddInfo == 2)
			{
				try
				{
					if (RightTypeForHM_employees == 2)
					{
						this.EmployeeBaseInfo.Save();

						#region forbirthday
						//update HRMS_Employees table for birthday			
						Guid employeeID= new Guid(this.EmployeeID);
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee cEmployee = new Employee(employeeID) ;
						// The birthday is derived from the ID card number only when it is empty.
						// For example, a 15-character number with "850312" at positions 6–11 gives
						// "1985-03-12". An 18-character number with "19850312" at positions 6–13
						// gives the same date. Other lengths leave it unset.
						if (cEmployee.Birthday == "" && cEmployee.IDCardID!="")
						{ 
							try
							{
								string birthd = "";
								if (cEmployee.IDCardID.Length ==15)
								{
									string birthdYY = cEmployee.IDCardID.Substring(6,2) ;
									string birthdMM = cEmployee.IDCardID.Substring(8,2) ;
									string birthdDD = cEmployee.IDCardID.Substring(10,2) ;
									birthd = "19" + birthdYY + "-" + birthdMM + "-" + birthdDD;
						
								}
								else if (cEmployee.IDCardID.Length ==18	)
								{
									string birthdYY = cEmployee.IDCardID.Substring(6,4) ;
									string birthdMM = cEmployee.IDCardID.Substring(10,2) ;
									string birthdDD = cEmployee.IDCardID.Substring(12,2) ;
									birthd = birthdYY + "-" + birthdMM + "-" + birthdDD;
								} 
								if (birthd != "")
								{
									// DateTime.Parse is used only to reject an impossible date. It
									// throws into the empty catch, so a bad ID number skips the
									// birthday update without failing the save.
									DateTime aaa = DateTime.Parse(birthd);
									string ddl="UPDATE hm_employees SET Birthday='" + birthd + "' WHERE em_id = '" + cEmployee.ID + "'";
									DbUtils.RunCommand(ddl);
								}
							}
							catch{}
						}
						#endregion
					}

					//高级信息修改数据权限控制
					if (RightTypeForHM_employeesAddInfo == 2)
					{
						this.SingletonInput.Save();
					}
				
					bsaveSuccessedFlg = true;
				}
				catch(Exception ex)
				{
					string _args = Server.UrlEncode(HRResource.GetResource("员工基本信息保存失败！","009019031367"));
					string _stackTrace= Server.UrlEncode(ex.Message);
					string _url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+_args+"~"+_stackTrace;
					ltscript.Text="MsgWindow(\""+_url+"\",'"+HRResource.GetResource("操作失败","009019027666")+"');";
					return;
				}

			}

			//如果所有需要保存的操作都成功的话，则添加保存成功的提示
			if(bsaveSuccessedFlg==true)
			{
				Session["EditBaseInfoSaved"]="true";
                //创建员工数据同步服务作业（异动），由定时轮询获取K/3系统进行处理 业务时间：当前时间
                Employee.CreatePaSyncJobForModify(m_emid, DateTime.Now);
                LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), emName.Text, emCode.Text.Trim()));
			}

			if (this.Page.Request["OutOfPositionReportName"] != null && this.Page.Request[
				"OutOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
			{
				outOfPositionReportName = "&OutOfPositionReportName=" + this.Page.Request[
					"OutOfPositionReportName"].ToString();
			}

			#region  职位异动-职位渐变

			// The employee ID is passed both as emid and EmployeeID, which lets Page_Load rebuild
			// m_emid and the view-state EmployeeID on the fresh GET, along with TableID, Enable,
			// and the position flags.
			Response.Redirect("EditBaseInfo.aspx?emid=" + this.m_emid.ToString() + "&TableID=" + TableID.ToString()
				+ "&EmployeeID=" + this.m_emid.ToString() + "&DisplayAll=True" + RightType + "&IsFromOutOfPosition=" +
				IsFromOutOfPosition.ToString() + this.outOfPositionReportName);

			#endregion
		}

        /// <summary>
        /// Fills the code box from the system coding rule. Rule 1 generates onto the loaded
        /// Employee object and reads its Code. Rule 2 generates by user rule and then reloads the
        /// employee to read the stored code. Other rule values do nothing.
        /// </summary>
        protected void LbGenerateCoding_Click(object sender, System.EventArgs e)
        {
            //根据系统编码策略生成职员代码
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCoding empCoding = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCoding();
            int iType = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCoding.GetCodingSetting();
            if (iType == 1)
            {
                Employee emp = new Employee(new Guid(EmployeeID));
                if (empCoding.GenerateCoding(emp))
                {
                    emCode.Text = emp.Code;
                    ltscript.Text = "alert('" + HRResource.GetResource(" 成功生成代码！", "009019031368") + "');f_Refresh();";
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 信息不足无法生成职员代码！", "009019031369") + "');";
                }
            }
            else if (iType == 2)
            {
                //按照用户规则重新生成职员代码
                if (empCoding.GenerateCodingByUserRule(0, new Guid(EmployeeID)))
                {
                    Employee emp = new Employee(new Guid(EmployeeID));
                    emCode.Text = emp.Code;
                    ltscript.Text = "alert('" + HRResource.GetResource(" 成功生成代码！", "009019031368") + "');f_Refresh();";
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 信息不足无法生成职员代码！", "009019031369") + "');";
                }
            }
        }

		/// <summary>
		/// Drops the employee and navigates the grandparent frame back to the employee tree. Any
		/// exception from Drop is reported as the employee having business records that prevent
		/// deletion.
		/// </summary>
		private void on_deleteemployee(object sender, EventArgs e)
		{

			try
			{
				if(m_emid!=Guid.Empty)
				{
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp=new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(m_emid);
					emp.Drop();
					ltscript.Text="alert('"+HRResource.GetResource("员工基本信息保存失败！","009019031367")+"');parent.parent.location.href=encodeURI('../Public/LeftTreeFrameset.aspx?framebasename="+HRResource.GetResource("职员维护","009019028416")+"&treeviewname="+HRResource.GetResource("员工档案","009019029427")+"&frmrighturl=../HumanManage/InfoMain.aspx&SelectType=Employee&ShowType=OrgUnit,Employee&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&DisplayBS=false')";
				}
			}
			catch
			{
				ltscript.Text="alert('"+HRResource.GetResource(" 该职员已发生业务关系，不能删除！ ","009019031342")+"');";
            }

		}

		/// <summary>
		/// Both branches return the photo-serving page URL keyed only by employee ID; fileName does
		/// not affect the result.
		/// </summary>
		protected string GetPhotoUrl(Guid empid,string fileName)
		{
			try
			{
				return "EmployeePhoto.aspx?EmployeeID=" + empid.ToString();
			}
			catch //如果找不到文件，使用默认的图片
			{
				return "EmployeePhoto.aspx?EmployeeID=" + empid.ToString();
			}
		}
		#region 数据权限控制改变(取职员对非职员菜单的相关权限，主要用于主页面相关字段的数据控制)
		protected void getTopFieldsRight(string employeeID)
		{
			// Single quotes are doubled before the ID is concatenated into the SQL text.
			string safeEmployeeID = (employeeID ?? string.Empty).Replace("'", "''");
			// Unions the employee's direct field rights with field rights from active schemes
			// owned by the employee or one of their positions. It also includes schemes owned by
			// any active unit whose code prefixes the employee's unit code. Results are limited to
			// four field GUIDs, and MAX picks the most permissive value per field: direct 1 plus
			// scheme 2 gives 2.
			string fieldsRightSql=@" select Fr.FieldID as FieldID,max(Fr.rightType) as rightType
										from (
											select FieldID,rightType from HRMS_EmployeeRight_Field where  em_id =  '"+safeEmployeeID+@"'
											union
											select distinct hdf.FFieldID as FieldID,hdf.FRightType as rightType from HRMS_DataRightScheme_Field hdf 
												join (select hdo.schemaid as SchemaId
												from hm_employees hm
													join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
													join org_position op on op.id = ope.positionid and op.isdelete=0
													join org_unit ou on ou.id = op.unitid and ou.statusid=1 
													join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
													join HRMS_DataRightScheme hds on hdo.SchemaID=hds.FID		
												where hdo.schemaid is not null AND hds.FIsDeleted=0 and hm.EM_ID = '"+safeEmployeeID+@"'
												union
												select hou.schemaid as SchemaId
												from hm_employees hm
													join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
													join org_position op on op.id = ope.positionid and op.isdelete=0
													join org_unit ou on ou.id = op.unitid and ou.statusid=1 
													join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
													join HRMS_DataRightScheme hd on hou.SchemaID = hd.FID 
												where hou.schemaid is not null And hd.FIsDeleted = 0 and hm.EM_ID = '"+safeEmployeeID+"') hs on hs.SchemaID = hdf.FSchemeID"+@"
											) Fr where fieldID in('B6A68988-EC02-4397-A650-1FA54F4DBEB4','E4CF25D5-BE8E-44F5-B171-73E938735E8A','CB25FACB-5849-47AB-8142-CDD91F1FA3A3','DA7DC23B-441F-493E-AA4D-B51BAD2E784D') group by Fr.FieldID ";
			DataTable ds;
			DbUtils.RunSelectCommand(fieldsRightSql,out ds);
			if(ds != null && ds.Rows.Count>0)
			{
				for (int i=0;i<ds.Rows.Count;i++)
				{
					string fieldID = ds.Rows[i]["FieldID"].ToString().ToUpper();
					// An unparsable right value falls back to 0, which hides the field.
					int rightType = 0;
					try
					{
						rightType = int.Parse(ds.Rows[i]["rightType"].ToString());
					}
					catch
					{
						rightType = 0;
					}
					// For each of the four fields, 1 disables the box, 0 hides it, and any other
					// value, such as 2, leaves it editable.
					switch(fieldID)
					{
						case "B6A68988-EC02-4397-A650-1FA54F4DBEB4"://证件号
							if(rightType == 1)
							{
								this.txtIDName.Enabled = false;
							}
							else
							{
								if(rightType == 0)
								{
									this.txtIDName.Visible = false;
								}
							}
							break;
						case "E4CF25D5-BE8E-44F5-B171-73E938735E8A"://职员编码
							if(rightType == 1)
							{
								this.emCode.Enabled = false;
							}
							else
							{
								if(rightType == 0)
								{
									this.emCode.Visible = false;
								}
							}
							break;
						case "CB25FACB-5849-47AB-8142-CDD91F1FA3A3"://职员姓名
							if(rightType == 1)
							{
								this.emName.Enabled = false;
							}
							else
							{
								if(rightType == 0)
								{
									this.emName.Visible = false;
								}
							}
							break;
						case "DA7DC23B-441F-493E-AA4D-B51BAD2E784D"://护照号码
							if(rightType == 1)
							{
								this.txtPassportNum.Enabled = false;
							}
							else
							{
								if(rightType == 0)
								{
									this.txtPassportNum.Visible = false;
								}
							}
							break;
					}
				}
			}
		}
		#endregion

		#region 数据权限控制（取职员相关表页的权限）
		/// <summary>
		/// Returns the first row's rightType for the given table. When there are no rows or the
		/// value does not parse, it returns 0, so every action that requires 2 is skipped.
		/// </summary>
		protected int getTableRight(string employeeID,string tableID)
		{
			int rightType = 0;
			TableFactory tableFactory = new TableFactory();
			DataTable tableRight = tableFactory.GetTableRight(new Guid(employeeID),new Guid(tableID));
			if (tableRight!=null && tableRight.Rows.Count>0)
			{
				try
				{
					rightType = int.Parse(tableRight.Rows[0]["rightType"].ToString());
				}
				catch
				{
					rightType = 0;
				}
			}
			return rightType;
		}
		#endregion
        #region Web 窗体设计器生成的代码

		/// <summary>
		/// Handlers are wired during Init, so they are attached before Load and the postback events
		/// run.
		/// </summary>
		public EditBaseInfo()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}
		#region Web Form Designer generated code

		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbnDeleteEmployee.Click+=new EventHandler(on_deleteemployee);

            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.LbGenerateCoding.Click += new System.EventHandler(LbGenerateCoding_Click);
        }
        #endregion
        #endregion
    }
}
