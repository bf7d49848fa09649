/*
 * Maintains the people assigned to a performer of an appraisal solution in one of three roles
 * chosen by the ftype query value: 0 organisational-unit head, 1 target issuer, 2 grade confirmer.
 * Page_Load runs on every request and rebuilds the solution and performer ids from the query
 * string before the click handlers run, so those handlers depend on it. The grid pulls rows
 * through GetDatasource, whose query depends on ftype. lbAdd_Click and lbRemove_Click write to the
 * solution and then rebind the grid. For ftype 1, several performers are handled at once through
 * parallel comma-separated lists of ids and object types.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;


namespace HrWebUIV92.Appraisal
{
	public class SolutionEmployeeEdit : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbAdd;
		protected System.Web.UI.WebControls.LinkButton lbRemove;
		protected System.Web.UI.WebControls.LinkButton lbSaveSetting;
		protected string[] rangeCodes;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Solution solution;
		/// <summary>
		/// Role selector read from the query string; it defaults to 1 when absent or empty and
		/// picks the banner, the data query, the grid key and the add and remove paths.
		/// </summary>
		protected int ftype;
		/// <summary>
		/// Exam type of the loaded solution. Only 0 and 1 select a permission code; other values
		/// leave RangesCode empty and rangeCodes unset.
		/// </summary>
		protected int intExamType;
        /// <summary>
        /// Object type of the single performer, used by the ftype 2 add path: 0 compares candidates
        /// with the employee, 1 with the primary position, and 2 adds nothing. It defaults to 1.
        /// </summary>
        protected int FObjectType;
		/// <summary>
		/// Filled by the client with the ids to add. For ftype 0 it is a comma list of employee
		/// ids; for ftypes 1 and 2 it is "positionIds|employeeIds", with both lists in the same
		/// order.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden addEmployeeText;
		protected System.Web.UI.HtmlControls.HtmlInputHidden removeEmployeeText;

		/// <summary>
		/// performerid is the single performer id for ftypes 0 and 2. PerformerID is what
		/// solution.GetPerformerId returns for it and is compared with employee or position ids
		/// when adding grade confirmers.
		/// </summary>
		protected Guid performerid,PerformerID;
        /// <summary>
        /// For ftype 1, the raw comma-separated performer ids from the query string.
        /// performeridsArr is its split form, and PerformerIDS maps each entry through
        /// GetPerformerId, index by index.
        /// </summary>
        protected string performerids;
        protected string[] performeridsArr;
        /// <summary>
        /// Comma-separated object type codes for ftype 1, one per entry of performerids in the same
        /// order; defaults to "1".
        /// </summary>
        protected string FObjectTypes;
        protected Guid[] PerformerIDS;

		/// <summary>
		/// Kept in view state; it reads "false" until an add or remove sets it to "true", and then
		/// stays "true" across later postbacks.
		/// </summary>
		protected string IsRefresh
		{
			get
			{
				if (this.ViewState["IsRefresh"] != null )
				{
					return this.ViewState["IsRefresh"].ToString();
				}
				else
				{
					return "false";
				}

			}
			set
			{
				this.ViewState["IsRefresh"] = value ;

			}
		}
        /// <summary>
        /// 权限
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }

            }
            set
            {
                ViewState["RangesCode"] = value;

            }
        }
		

        /// <summary>
        /// Sets the localized headers of grid columns 1 and 2, so the markup must define at least
        /// three columns.
        /// </summary>
        private void InitialGrid()
        {
            ((DataGrid)(dgItemList)).Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");
            ((DataGrid)(dgItemList)).Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SolutionEmployeeEdit));
			// Missing or empty query values fall back to defaults, while a non-numeric value makes
			// Convert.ToInt32 throw.
			if(Request.QueryString["ftype"] == null || Request.QueryString["ftype"] =="" )
			{
				ftype = 1;
			}
			else
			{
				ftype = Convert.ToInt32(Request.QueryString["ftype"].ToString());
			}
			if(Request.QueryString["performerid"] == null || Request.QueryString["performerid"] =="" )
			{
				performerid = Guid.Empty;
			}
			else
			{
                // With ftype 1 the value is a comma list kept as text; otherwise it must be one
                // Guid, or the Guid constructor throws.
                if (ftype == 1)
                {
                    performerids = Request.QueryString["performerid"].ToString();
                }
                else
                {
                    performerid = new Guid(Request.QueryString["performerid"].ToString());
                }
			}
			if(Request.QueryString["fObjectType"] == null || Request.QueryString["fObjectType"] =="" )
			{
				FObjectType = 1;
			}
			else
			{
                FObjectType = Convert.ToInt32(Request.QueryString["fObjectType"].ToString());
			}
            if (Request.QueryString["fObjectTypes"] == null || Request.QueryString["fObjectTypes"] == "")
            {
                FObjectTypes = "1";
            }
            else
            {
                FObjectTypes = Request.QueryString["fObjectTypes"].ToString();
            }
			ltscript.Text = "";
			// SolutionId is required on every request; a missing or malformed value makes the Guid
			// constructor throw.
			solution = Solution.GetSolution(new Guid(Request.QueryString["SolutionId"]));
			intExamType = (int)solution.ExamType;
            int i;
			if(ftype != 1)
			{
				PerformerID = solution.GetPerformerId(performerid);
			}
			else
			{
                performeridsArr = performerids.Split(',');
                // Each performer id is paired with the object type at the same index, so both
                // lists must have the same length. When they differ, the method returns here
                // before the banner is set and before the grid is bound.
                if (performeridsArr.Length != FObjectTypes.Split(',').Length)
                {
                    return;
                }
                PerformerIDS = new Guid[performeridsArr.Length];
                for (i = 0; i < performeridsArr.Length; i++)
                {
                    PerformerIDS[i] = solution.GetPerformerId(new Guid(performeridsArr[i]));
                }

			}
            // Any ftype other than 0, 1 or 2 leaves the banner text unchanged.
            switch (ftype)
            {

            case 0:
                    this.MyBanner1.text = HRResource.GetResource("组织单元负责人设置", "009036043689"); 
                    break;
                case 1:
                    this.MyBanner1.text = HRResource.GetResource("指定目标下达人设置", "009036043690"); 
                    break;
                case 2:
                    MyBanner1.text = HRResource.GetResource("指定等级确定人设置", "009036043691"); 
			        break;
            }
            // Permission codes and the first grid bind happen only on the first request. View
            // state carries RangesCode across postbacks, while rangeCodes is filled only here.
            if (!IsPostBack)
            {
                InitialGrid();
                // Both calls use the same access-control type per exam type. RangesCode takes the
                // array overload and stores a string, while rangeCodes takes the single-Guid
                // overload and keeps an array.
                switch (intExamType)
                {
                    case 0:
                        Guid[] acpType = new Guid[1];
                        acpType[0] = new Guid("14F020EE-EE09-4333-81EA-76D3D1507161");                        
                        this.RangesCode = WebUtils.GetPermissionCode(acpType);
                        rangeCodes = WebUtils.GetPermissionCode(new Guid("14F020EE-EE09-4333-81EA-76D3D1507161"));
    			        break;
                    case 1:
                        Guid[] acType = new Guid[1];
                        acType[0] = new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1");
                        this.RangesCode = WebUtils.GetPermissionCode(acType);
                        rangeCodes = WebUtils.GetPermissionCode(new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1"));
			        break;
                }

			
                dgItemList.RegisteRequireGenerateAttribute("name","EmpName");
                dgItemList.DataBind();
            }
		}
		#region 获取职位信息
		/// <summary>
		/// Chooses the list query by role. ftype 1 passes the whole comma-separated performer
		/// string, the others pass the single performer Guid, and the default branch is reached
		/// only for ftypes outside 0 to 2.
		/// </summary>
		protected DataTable GetDatasource()
		{
			switch(ftype)
			{
				case 0 :
					return Solution.GetUnitManagerList(performerid);
				case 1 :
					return Solution.GetSenderList(performerids);
				case 2 :
					return Solution.GetConfirmManList(performerid);
				default:
					return Solution.GetSenderList(performerid);
			}
		}
		#endregion
		#region Grid事件处理事件
		/// <summary>
		/// Called by the grid whenever it binds. The key field has to match the query chosen by
		/// GetDatasource: EM_ID for target issuer rows and FID for the other lists.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
			if(ftype == 1)
			{
				dgItemList.DataKeyField = "EM_ID";
			}
			else
			{
				dgItemList.DataKeyField = "FID";
			}
		}
		#endregion

		#region 事件处理
		/// <summary>
		/// Adds people to the chosen role, skipping anyone who would be assigned to themselves. It
		/// then sets IsRefresh and rebinds the grid so the new rows show.
		/// </summary>
		private void lbAdd_Click(object sender, System.EventArgs e)
		{
			//添加员工
			string pram_value,strSendIds,strTemp;
			string strFailureName = "";
            string strEmpId = "";
            string strPosId = "";
            string strPrintMsg = string.Empty;
            switch (ftype)
			{
				// Builds the position list from each employee's primary position, in the same
				// order as the employee ids. All of them are added for the single performer with
				// role code 0.
				case 0:
					pram_value = addEmployeeText.Value;
                    foreach (string item in pram_value.Split(','))
                    {
                        Employee emp = new Employee(new Guid(item));
                        if (strPosId != "")
                        {
                            strPosId += ",";
                        }
                        strPosId += emp.PrimaryPosition.ID.ToString();
                    }
                    solution.AddSender(performerid, strPosId, pram_value, 0);
					break;
				case 1:
					strTemp = addEmployeeText.Value;
                    // outstring[0] holds the position ids and outstring[1] the employee ids;
                    // strTemp1[j] is the position for employee strTemp2[j].
                    string[] outstring = strTemp.Split('|');
					strSendIds = outstring[0];
                    pram_value = outstring[1];
                    string[] strTemp1 = strSendIds.Split(',');
                    string[] strTemp2 = pram_value.Split(',');
                    string[] strTemps = FObjectTypes.Split(',');
                    // Each performer is processed separately with its own object type. The id
                    // lists, position lists and failure names are cleared after each one, while
                    // strPrintMsg collects messages for all of them.
                    for (int i = 0; i < PerformerIDS.Length; i++)
                    {
                        int k = Convert.ToInt32(strTemps[i]);
                        switch (k)
                        {
                            // Type 0 performers are employees: a candidate equal to the performer
                            // is reported, and the rest go into parallel lists, e.g. employees
                            // E1,E2 at positions P1,P2 give "E1,E2" and "P1,P2".
                            case 0:
                                for (int j = 0; j < strTemp2.Length; j++)
                                {
                                    Employee emp = new Employee(new Guid(strTemp2[j]));
                                    if (emp.ID == PerformerIDS[i])
                                    {
                                        if (strFailureName != "")
                                        {
                                            strFailureName += ",";
                                        }
                                        strFailureName += emp.Name;
                                    }
                                    else
                                    {
                                        if (strEmpId != "")
                                        {
                                            strEmpId += ",";
                                            strPosId += ",";
                                        }
                                        strEmpId += emp.ID.ToString();
                                        strPosId += strTemp1[j];
                                    }
                                }
                                if (strFailureName != string.Empty)
                                {
                                    strPrintMsg += string.Format(HRResource.GetResource("职员类型评估对象[{0}]设置目标下达人失败！原因：目标下达人不能是评估对象本人！", "009036057087"), strFailureName) + "<br>";
                                }
                                break;
                            // Type 1 performers are positions: a candidate whose primary position
                            // is that position is reported under the position's full name.
                            case 1:
                                for (int j = 0; j < strTemp2.Length; j++)
                                {
                                    Employee emp = new Employee(new Guid(strTemp2[j]));
                                    if (emp.PrimaryPosition.ID == PerformerIDS[i])
                                    {
                                        if (strFailureName != "")
                                        {
                                            strFailureName += ",";
                                        }
                                        strFailureName += emp.Name;
                                    }
                                    else
                                    {
                                        if (strEmpId != "")
                                        {
                                            strEmpId += ",";
                                            strPosId += ",";
                                        }
                                        strEmpId += emp.ID.ToString();
                                        strPosId += strTemp1[j];
                                    }
                                }
                                if (strFailureName != string.Empty)
                                {
                                    Position emp = new Position(PerformerIDS[i]);
                                    strPrintMsg += string.Format(HRResource.GetResource("职位类型评估对象[{0}]设置目标下达人失败！原因：目标下达人不能是该职位上的任职人员！", "009036057089"), emp.FullName) + "<br>";
                                }
                                break;
                            // Type 2 takes the submitted lists unchanged, with no self check.
                            case 2:
                                strEmpId = pram_value;
                                strPosId = strSendIds;
                                break;
                        }
                        // AddSender runs only when at least one candidate survived, and it uses
                        // the raw performer id rather than the mapped PerformerIDS entry.
                        if (strEmpId != string.Empty)
                        {
                            solution.AddSender(new Guid(performeridsArr[i]), strPosId, strEmpId, 1);
                            strEmpId = "";
                            strPosId = "";
                        }
                        strFailureName = "";
                    }
                    // All failures are shown in one modal error dialog. The title and the
                    // collected message are URL-encoded and joined with "~" in the ErrMsg query
                    // value.
                    if (strPrintMsg != string.Empty)
                    {
                        string title = HRResource.GetResource("错误信息", "009020033614");
                        string mess = Server.UrlEncode(strPrintMsg);
                        string wintitle = Server.UrlEncode(HRResource.GetResource("部分评估对象设置目标下达人失败！请点击高级查看详细信息。", "009036057088"));
                        string opurl = "var opurl=\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + wintitle + "~" + mess + "\";";
                        opurl += "window.showModalDialog(opurl, '" + title + "',\"dialogWidth:425px;dialogHeight:106px;status:no;resizable: yes; scroll:no\");";
                        ltscript.Text = opurl;
                    }
					break;
				case 2:
					strTemp = addEmployeeText.Value;
                    outstring = strTemp.Split('|');
					strSendIds = outstring[0];
					pram_value = outstring[1];
					strTemp1 = strSendIds.Split(',');
					strTemp2 = pram_value.Split(',');
					// Grade confirmers get the same self check as target issuers, but against the
					// single PerformerID, and any rejection is shown in a JavaScript-encoded alert
					// instead of a dialog.
					switch(FObjectType)
					{
						case 0:							
					
							for(int j = 0;j<strTemp2.Length;j++)
							{
								Employee emp = new Employee(new Guid(strTemp2[j]));
								if(emp.ID == PerformerID)
								{
									if(strFailureName !="")
									{
										strFailureName +=",";
									}
									strFailureName += emp.Name;
								}
								else
								{
									if(strEmpId != "")
									{
										strEmpId +=",";
										strPosId +=",";
									}
									strEmpId +=emp.ID.ToString();
									strPosId += strTemp1[j];
								}
							}
							if(strFailureName !="")
							{
                                ltscript.Text = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(String.Format(HRResource.GetResource("【{0}】不能指定等级确定人是自己！", "009036043694"), strFailureName)) + "');";
							}
						
							break;
						case 1:
					
							for(int j = 0;j<strTemp2.Length;j++)
							{
								Employee emp = new Employee(new Guid(strTemp2[j]));
								if(emp.PrimaryPosition.ID== PerformerID)
								{
									if(strFailureName !="")
									{
										strFailureName +=",";
									}
									strFailureName += emp.Name;
								}
								else
								{
									if(strEmpId != "")
									{
										strEmpId+=",";
										strPosId +=",";
									}
									strEmpId +=emp.ID.ToString();
									strPosId += strTemp1[j];
								}
							}
							if(strFailureName !="")
							{
                                ltscript.Text = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(String.Format(HRResource.GetResource("【{0}】是在相同职位的任职人不能指定为等级确定人！", "009036043695"), strFailureName)) + "');";
							}
						
							break;
						// Object type 2 leaves both lists empty, so nothing is added below.
						case 2:
							break;
					}

					// Role code 2 is written only if some candidate was kept.
					if(strEmpId !="")
					{
						solution.AddSender(performerid,strPosId,strEmpId,2);
					}
					break;
			}

			this.IsRefresh = "true";
			dgItemList.DataBind();
		}

		/// <summary>
		/// Removes the ids posted in removeEmployeeText. For ftype 1 the performer list is passed
		/// too, so the removal is limited to those performers; the grid is then rebound.
		/// </summary>
		private void lbRemove_Click(object sender, System.EventArgs e)
		{
			string pram_value = this.removeEmployeeText.Value;

			if(ftype == 1)
			{
				solution.DeleteSender(performerids,pram_value);
			}
			else
			{
				solution.DeleteSender(pram_value);
			}
			this.IsRefresh = "true";
			dgItemList.DataBind();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load, click and grid handlers are
		/// attached before the page raises those events.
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
			this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
			this.lbRemove.Click += new System.EventHandler(this.lbRemove_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
	}
}
