/*
 * Edits holiday quotas for a set of employees over one period, as a table with one row per
 * employee and one text box per limited holiday type. The employee ids come from the EmployeeIDs
 * query value, or from session when AllModifay is "true", and the period comes from BeginDate and
 * EndDate. Every Page_Load rebuilds the whole table, and box values travel between requests in a
 * ViewState hashtable keyed by employee id plus type id. On the first load that table is filled
 * from stored quotas; on later loads it is merged with the client's edits and can be recalculated
 * from hdCaculator. lbSave then checks each box and creates or updates the quota record through
 * VocationManagement, reporting any failures in one warning.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92
{
	/// <summary>
	/// 假期额度设置
	/// </summary>
	public class VocationSet : Kingdee.HR.Base.KDBasePage
	{
		#region 控件声明
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Table myTable;
		protected System.Web.UI.WebControls.LinkButton lbSave;    
		protected System.Web.UI.WebControls.LinkButton lbCaculator;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSavePos;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCaculator;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectAll;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdChangeInputString ;
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion 
		protected bool ISAudit =false;

		//职员id
		protected System.Guid EmployeeID;
		protected System.Data.DataTable Record;
		protected System.Data.DataRow[] DisplayItems;
		protected string fields;
		protected string sqlWhere;
		//计算返回值
		protected string[] caculatorRtnValue;
		//页面是否为首次加载
		private bool _isEnter;

		/// <summary>
		/// The getter returns a new empty table when nothing is stored, and that table is not kept
		/// until the setter runs. Page_Load therefore writes the working copy back at its end.
		/// </summary>
		protected System.Collections.Hashtable HashInput
		{
			get
			{
				//返回用于存储控件值的哈希表
				if(this.ViewState["HashInput"] == null)
				{
					return new Hashtable() ;
				}
				else
				{
					return (Hashtable)this.ViewState["HashInput"] ;
				}
			}
			set
			{
				this.ViewState["HashInput"] = value ;
			}
		}

		protected string endDate = "";
		protected string beginDate = "";
        /// <summary>
        /// The working copy for the current request. It is loaded from HashInput at the start of
        /// Page_Load, changed while the table is built, and saved back at the end.
        /// </summary>
        private Hashtable _hashInput= new Hashtable();
		/// <summary>
		/// Collects one client statement per text box that sets the box's value again; Page_Load
		/// sends the result out through ltscript.
		/// </summary>
		protected string _setValueScript ="";

		/// <summary>
		/// 判断页面是否被回车
		/// </summary>
		private void SetEnterValue()
		{
			//从ViewState中取值
			Hashtable hashInput = this.HashInput;
			// _isEnter is true only when no values came back in ViewState: on the first request,
			// or when the last render made no boxes because there were no limited holiday types.
			if(hashInput.Count > 0)
			{
				_isEnter = false;
			}
			else
			{
				_isEnter = true;
			}
		}

		/// <summary>
		/// 通过控件值和计算方式获得计算后的值
		/// </summary>
		/// <param name="controlId">控件id</param>
		/// <param name="inputValue">输入值</param>
		/// <param name="calType">计算方式</param>
		/// <returns>控件应该显示的值</returns>
		private string GetNewValueByCaculator(string controlId, decimal inputValue,string calType)
		{
			// Combines the value stored for controlId with inputValue using calType. For example,
			// stored "10" with input 3 gives "13" for "+" and "7" for "-"; for "/" with input 3,
			// stored "10" gives Decimal.Round(3.333…, 2) = "3.33". "=" and any unknown operator
			// return the input, and stored empty text counts as "0".
			string newValue="";
			//在哈希表中找到与控件id对应的控件value

			string CurDeValue = _hashInput[controlId].ToString();
            if (CurDeValue != null && CurDeValue.Length == 0)
            {
                    CurDeValue = "0";
            }
            if (CurDeValue != null)
			{
				decimal deValue= decimal.Parse(CurDeValue);
                switch (calType)
				{
					case "=":
						newValue = inputValue.ToString();
						break;

					case "+":
						decimal sum = deValue + inputValue;
                        newValue = sum.ToString();
						break;

					case "-":
						decimal diff = deValue - inputValue;
						newValue = diff.ToString();
						break;

					case "*":
						decimal mult = Decimal.Round(deValue * inputValue, 2);
                        newValue = mult.ToString();
						break;

					case "/":
						// Division returns an empty string when the stored text is exactly "0" or
						// the input is zero, so the box is shown blank instead of raising
						// DivideByZeroException.
						if(CurDeValue != "0" && inputValue != 0)
						{
							decimal div = Decimal.Round(deValue/inputValue, 2);
                            newValue = div.ToString();
						}
						break;

					default:
						newValue = inputValue.ToString();
						break;
				}
			}

			return newValue;
		}

		/// <summary>
		///记录值 要在人员一览修改假期额度时传过来，不然得到的是‘undfined’
		/// </summary>
        protected string RecordIds
        {
            // The comma-separated employee id string. It is kept in ViewState, but Page_Load sets
            // it again from the query string on every request.
            get
            {
                if (this.ViewState["recordids"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["recordids"].ToString();
                }
            }
            set
            {
                this.ViewState["recordids"] = value;
            }
        }

		/// <summary>
		/// 选中的人员id列表
		/// </summary>
		protected System.Guid[] ids
		{
			// Returns null when nothing is stored. Page_Load sets it only when the id string is
			// non-empty, so otherwise the previous request's ids remain.
			get
			{
				if(this.ViewState["ids"] == null)
				{
					return null;
				}
				else
				{
					return (System.Guid[])this.ViewState["ids"];
				}
			}
			set
			{
				this.ViewState["ids"] = value;
			}
			
		}

		/// <summary>
		/// 为父页面提供一个标志，表示点击了保存按钮
		/// </summary>
		protected bool VocationSetSaved
		{
			get
			{
				// A missing or empty entry reads as false; any other text is read with bool.Parse.
				if( this.ViewState["VocationSetSaved"] == null || this.ViewState["VocationSetSaved"].ToString()==string.Empty)
				{
					return false;
				}
				else
				{
					return bool.Parse(this.ViewState["VocationSetSaved"].ToString());           
				}
			}
			set
			{
				this.ViewState["VocationSetSaved"] = value;
			}
		}
				
		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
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
			this.lbSave.Click +=new System.EventHandler(this.lbSave_Click);
			this.lbCaculator.Click +=new System.EventHandler(this.lbCaculator_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 按钮点击事件
		private void lbCaculator_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// 保存设置
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			DoSave();
		}

		#endregion
		
		#region 页面装入前的事件，动态创建内容。
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.VocationSet));

            // This must come before SetEnterValue and SaveHashFromhdInput, because both read the
            // previous request's values from the working copy.
            _hashInput = this.HashInput;

			//判断页面是否被回车，业务逻辑有所不同
			SetEnterValue();

			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改期间额度", "009019033186");

			// Cleared here and filled with the value script at the end. A save click runs after
			// Load and replaces this text with its own return script.
			ltscript.Text="";
			//筛选条件
            beginDate = Request.QueryString["BeginDate"];
            endDate = Request.QueryString["EndDate"];	
			//获取人员标识串
			RecordIds = Request.QueryString["EmployeeIDs"];
		
			if(hdCaculator.Value != null && hdCaculator.Value != string.Empty)
			{
				// From the indexes used later, the '~'-separated parts are: [0] the decimal
				// operand, [1] the holiday type id of the target column, [2] the operator and [3]
				// the comma-separated ids of the selected employees.
				caculatorRtnValue = hdCaculator.Value.Split('~');
			}

			// Only types whose IsLimited is nonzero get a column. This row order sets the column
			// order for both the header and the data rows.
			DisplayItems = Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.List().Select("IsLimited<>0");

			// When AllModifay is "true" and the session holds a non-empty list, that list replaces
			// the ids from the query string.
			if(	Request.QueryString["AllModifay"] != null 
				&& Request.QueryString["AllModifay"].ToLower().Trim() == "true"
                && Session["VocationQuotaSetEmpIDs"] != null
                && Session["VocationQuotaSetEmpIDs"].ToString() !=string.Empty)
			{
				this.RecordIds = Session["VocationQuotaSetEmpIDs"].ToString();
			}

			//获取人员标识串
			string[] recordIds;
			string recordIds2 = this.RecordIds;

			//记录形如“id1,id2,id3,...,idn”
			recordIds = null;
			// An empty string leaves recordIds null, so ids keeps its earlier ViewState value.
			if( recordIds2 != string.Empty)
			{
				recordIds = recordIds2.Split(',');
			}
			
            if (recordIds != null && recordIds.Length > 0)
            {
                ids = new System.Guid[recordIds.Length];
                for (int i = 0; i < recordIds.Length; i++)
                {
                    // Each piece must be a valid Guid string; a malformed piece makes the Guid
                    // constructor throw.
                    ids[i] = new System.Guid(recordIds[i]);
                }
            }

			// Client edits are merged before the table is rebuilt, so the rebuilt boxes and the
			// new value script show the edited values and not the old ones.
			SaveHashFromhdInput();
			// The table is cleared and rebuilt on every request. The boxes are added during Load,
			// before click handlers run, so ASP.NET still loads their posted text and DoSave can
			// find them by ID.
			myTable.Controls.Clear();
			AddTitleControl();

			BuildChildControls();
			
			ltscript.Text = _setValueScript;
            // Stored back so the next request's SetEnterValue and postback branches see the values
            // shown now.
            this.HashInput = _hashInput;
		}

		private void AddTitleControl()
		{  

			//初始化表格
			TableRow trTitle = new System.Web.UI.WebControls.TableRow();
			// Six fixed header cells come first, then one cell per limited holiday type. This must
			// match the cell order in BuildChildControls.
			trTitle.CssClass = "DataListTitle";
			trTitle.Height = new Unit("28px");

			TableCell cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员姓名", "009019033064");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);

			//所属公司
			cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属公司", "009019031628");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);

			//所属部门
			cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属部门", "009019030350");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);

			//职位
			cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);
      
			//假期期间开始日期
			cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("假期期间开始日期", "009019033187");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);

			//假期期间结束日期
			cellTitle = new System.Web.UI.WebControls.TableCell();
			cellTitle.BorderWidth = new Unit("1px");
			cellTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("假期期间结束日期", "009019033188");
			cellTitle.HorizontalAlign = HorizontalAlign.Center;
			trTitle.Cells.Add(cellTitle);

			//显示假期类型
			foreach(DataRow DataRow in DisplayItems)
			{
				cellTitle = new System.Web.UI.WebControls.TableCell();
				cellTitle.BorderWidth = new Unit("1px");
				cellTitle.Text = (DataRow["name"].ToString());
				cellTitle.HorizontalAlign = HorizontalAlign.Center;
				trTitle.Cells.Add(cellTitle);
			}
			myTable.Rows.Add(trTitle);
		}


		#endregion
		#region 副方法
		/// <summary>
		/// 动态创建子控件
		/// </summary>
		protected void BuildChildControls()
		{
			string controlId="";
              
			TableRow trItem;
			TableCell cellItem;

			// ids is used without a null check, so at least one source of employee ids must have
			// been supplied.
			foreach(System.Guid id in ids)
			{
				//初始化表格
				trItem = new System.Web.UI.WebControls.TableRow();
                cellItem = new System.Web.UI.WebControls.TableCell();
				// Puts the employee id on the rendered row as an "itemid" attribute.
				trItem.Attributes.Add("itemid",id.ToString());

				//根据员工ID获取员工姓名
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emper = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(id);

                //职员姓名
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
				cellItem.HorizontalAlign = HorizontalAlign.Center;
				cellItem.Text = emper.Name;
                trItem.Cells.Add(cellItem);
				cellItem = null;

                //所属公司
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
                // When the employee has no Company, the company cell shows the organizational unit
                // name, the same text as the department cell.
                if (emper.Company != null)
                {
                    cellItem.Text = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit)emper.Company).Name;
                }
                else
                {
                    cellItem.Text = emper.OrganizationalUnit.Name;
                }
				trItem.Cells.Add(cellItem);
                cellItem = null;

				//所属部门
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
				cellItem.Text = emper.OrganizationalUnit.Name;
				trItem.Cells.Add(cellItem);
                cellItem = null;

				//职位名称
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
				cellItem.Text = emper.PrimaryPosition.Name;
				trItem.Cells.Add(cellItem);
                cellItem = null;

				//假期期间开始日期
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
				// beginDate and endDate must parse with DateTime.Parse in the server's culture;
				// they are parsed again for every row.
				cellItem.Text = System.DateTime.Parse(beginDate).ToShortDateString();
				trItem.Cells.Add(cellItem);
                cellItem = null;

				//假期期间结束日期
				cellItem = new System.Web.UI.WebControls.TableCell();
				cellItem.Attributes.Add("nowrap","");
				cellItem.BorderWidth = new Unit("1px");
				cellItem.Text = System.DateTime.Parse(endDate).ToShortDateString();
				trItem.Cells.Add(cellItem);
                cellItem = null;
              
				//根据建立假期额度设置
				VocationManagement _vo = new VocationManagement();

                foreach (DataRow DataRow in DisplayItems)
                {
                    // The employee Guid text joined with the type id. It is the hashtable key and
                    // also the text box ID that DoSave looks up.
                    controlId = id.ToString() + DataRow["VocationTypeID"].ToString();
                    string inputValue = "";

                    //如果为加载时
                    if (_isEnter)
                    {
                        _vo = VocationManagement.GetVocationManagement(
                            id,
                            new Guid(DataRow["vocationTypeID"].ToString()),
                            beginDate,
                            endDate);

                        // A missing record, or a quota of -1, leaves the box empty.
                        if (_vo != null && _vo.VocationTypeQuota != -1)
                        {
                            decimal k = _vo.VocationTypeQuota;
                            inputValue = k.ToString();
                        }
                    }
                    else if (!_isEnter && (caculatorRtnValue == null))
                    {
                        inputValue = _hashInput[controlId].ToString();
                    }
                    else if (caculatorRtnValue != null)
                    {
                        //计算方式 
                        string calType = caculatorRtnValue[2].Trim();

                        //计算 值
                        decimal calValue = decimal.Parse(caculatorRtnValue[0]);

                        //如果计算时返回值中的控件ID为当前控件ID
                        if (caculatorRtnValue != null
                            && DataRow["vocationTypeID"].ToString().ToLower().Trim() == caculatorRtnValue[1].ToLower().Trim())
                        {
                            //如果全选，则都进行修改
                            if (hdSelectAll.Value != null && hdSelectAll.Value == "true")
                            {
                                // When hdSelectAll is "true", every employee's box in the target
                                // column is recalculated.
                                inputValue = GetNewValueByCaculator(controlId, calValue, calType);

                            }
                            else
                            {
                                //找出勾选的列
                                string[] selectedEmpIdList;
                                // Each row starts from its hashtable value. The loop replaces it
                                // with the calculated value when this employee's id appears in the
                                // selected list, and then stops.
                                string empIds = caculatorRtnValue[3];
                                inputValue = _hashInput[controlId].ToString();
                                //记录形如“id1,id2,id3,...,idn”
                                selectedEmpIdList = null;
                                if (empIds != string.Empty)
                                {
                                    selectedEmpIdList = empIds.Split(',');
                                }

                                if (selectedEmpIdList != null && selectedEmpIdList.Length > 0)
                                {
                                    for (int i = 0; i < selectedEmpIdList.Length; i++)
                                    {
                                        if (id == new System.Guid(selectedEmpIdList[i]))
                                        {
                                            inputValue = GetNewValueByCaculator(controlId, calValue, calType);
                                            break;
                                        }
                                        else
                                        {
                                            inputValue = _hashInput[controlId].ToString();
                                        }
                                    }
                                }

                            }
                        }

                        //如果不为当前控件进行数值计算，则显示原有值
                        else
                        {
                            inputValue = _hashInput[controlId].ToString();
                        }

                    }

                    cellItem = new System.Web.UI.WebControls.TableCell();
                    cellItem.Attributes.Add("nowrap", "");
                    cellItem.BorderWidth = new Unit("1px");

                    System.Web.UI.WebControls.TextBox tbValue = new System.Web.UI.WebControls.TextBox();

                    // Uses the same text as controlId, so DoSave's FindControl and the hashtable
                    // refer to the same box.
                    tbValue.ID = id.ToString() + DataRow["VocationTypeID"].ToString();
                    tbValue.Text = inputValue;
                    tbValue.Attributes.Add("onchange", "saveChangeInput(this);");
                    // On the client, onkeyup removes any character that is not a letter, digit,
                    // underscore, '.' or '/'. onKeyPress blocks keys other than digits and '.',
                    // and blocks every key once the value ends in a point followed by two digits.
                    tbValue.Attributes.Add("onkeyup", "value=value.replace(/[^\\w\\.\\/]/ig,'')");
                    //增加只能输入数字和句点的限定
                    tbValue.Attributes.Add("onKeyPress",
                        "if((event.keyCode<48 || event.keyCode>57) && event.keyCode!=46 || /\\.\\d\\d$/.test(value))event.returnValue=false");
                    // The box text is escaped with JavaScriptStringEncode before it goes into the
                    // single-quoted script string.
                    this._setValueScript +=
                        "document.all('" +
                        tbValue.ID +
                        "').value='" +
                        HttpUtility.JavaScriptStringEncode(tbValue.Text) + "';\n";

                    // Keeps the hashtable equal to what is on screen, so the next postback starts
                    // from these values.
                    SaveToHashTmp(tbValue.ID, tbValue.Text);

                    cellItem.Controls.Add(tbValue);
                    trItem.Cells.Add(cellItem);

                }

                myTable.Controls.Add(trItem);
            }
		}

		/// <summary>
		/// 保存控件值到哈希表
		/// </summary>
		/// <param name="controlId"></param>
		/// <param name="inputValue"></param>
		private void SaveToHashTmp(string  controlId, string inputValue)
		{
            // Adds the key or replaces its value, so building the same box twice leaves only one
            // entry.
            if (_hashInput.ContainsKey(controlId))
            {
                _hashInput[controlId] = inputValue;
            }
			else
			{
                _hashInput.Add(controlId, inputValue);
			}
		}
		#endregion

		#region 保存
		/// <summary>
		/// 保存设置
		/// </summary>
		private void DoSave()
		{
			//变量声明
			string info = "";
			// isOK records whether at least one write happened, so a partly failed save still sets
			// VocationSetSaved below.
			bool isOK = false;//是否至少有一个成功
			string controlId="";

			//根据选中的雇员，设置假期额度
			foreach(System.Guid id in ids)
			{
				//根据Id。假期期间，假期类型ID获取VocationManagement和VocationManagementType
				//返回表格格式:id,值
				System.Data.DataTable derRecord = 
					Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.GetVocationManagementListByEmpID(id,beginDate,endDate);

				//遍历VocationManagementType
				foreach(DataRow dr in DisplayItems)
				{
					bool isCurrentTimeError = false;
					System.Guid vmid = System.Guid.Empty;
					
					//获取id+值
                    controlId = id.ToString() + dr["VocationTypeID"].ToString();
                    // FindControl on the table finds the boxes because table rows and cells are
                    // not naming containers.
                    System.Web.UI.Control tbInput = myTable.FindControl(controlId);
					if(tbInput != null && ((System.Web.UI.WebControls.TextBox)tbInput).Text != null )
					{
						string keyValue = ((System.Web.UI.WebControls.TextBox)tbInput).Text;
						//转换
						try
						{
							// A value that parses but is negative adds a message and skips this
							// box. If parsing fails, empty text becomes the string "NULL" and is
							// still saved, while any other text adds an "invalid number" message.
							decimal dtConvert = decimal.Parse(keyValue);//分析转换是否合法
							if(dtConvert <0)
							{
                                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emper = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(id);
								info += emper.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的输入内容[", "009019033189") + dr["name"].ToString()+Kingdee.ERP.HRMS.Common.HRResource.GetResource("]小于零；", "009019033190") + "\r\n";
								isCurrentTimeError = true;
							}
						}
						catch
						{
                            //如果为“空”，则重置为NULL
                            if (keyValue == "" || keyValue == string.Empty)
                            {
                                keyValue = "NULL";
                            }
                            else
                            {
                                //在空时不受影响，只对非法数字进行控制
                                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emper = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(id);
                                info += emper.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的输入内容[", "009019033189") + dr["name"].ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("]为非法数字；", "009019033191") + "\r\n";
                                isCurrentTimeError = true;
                            }
						}
						if(!isCurrentTimeError)
						{
							
							//获取
							DataRow[] drs = null;
							drs = 
								derRecord.Select("vocationtype='" + dr["vocationTypeID"].ToString() + "'");

							//根据vocationManagementType返回VocationManagementID
							if(drs != null && drs.Length >0 && drs[0]["ID"] != null 
								&& drs[0]["ID"].ToString()!= string.Empty)
							{
								vmid = new System.Guid( drs[0]["ID"].ToString());
							}

							//if 是第一次生成假期额度设置，需要将剩余额度已休额度设置，并保存额度
							if( vmid == System.Guid.Empty )
							{
								//当假期额度不为空才有操作，否则，将当前额度设置保存为空
								if(keyValue != "NULL")
								{
									//假期已休额度
									decimal vocationDays = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.GetVocationDays(id,dr["name"].ToString(),beginDate,endDate);

									//如果有已休额度,假期额度不能小于已休额度
									if ( vocationDays != -1 )
									{
										if (decimal.Parse(keyValue)  < vocationDays)
										{
                                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emper = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(id);
											info += emper.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的[", "009019033192") +  dr["name"].ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("]假期额度不能小于已休假天数；", "009019033193");
										}
										else
										{
											decimal quotaDays=decimal.Parse(keyValue);
											decimal remainDays=quotaDays-vocationDays;

											Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.CreateVocationManagement(
												id,
												new System.Guid(dr["vocationTypeID"].ToString()),
                                                        quotaDays.ToString(),
                                                        remainDays.ToString(),
												beginDate,
												endDate);
											isOK = true;
										}
									}
										//如果没有已休额度
									else
									{
										// With no taken days returned, the quota text is saved as
										// both quota and remainder.
										Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.CreateVocationManagement(
											id,
											new System.Guid(dr["vocationTypeID"].ToString()),
                                                    keyValue,
                                                    keyValue,
											beginDate,
											endDate);
										isOK = true;
									}

								}
									//假期额度为空，直接保存
								else
								{
									// The "NULL" text is passed as both quota and remainder.
									Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.CreateVocationManagement(
										id,
										new System.Guid(dr["vocationTypeID"].ToString()),
                                                keyValue, keyValue,
										beginDate,
										endDate);
									isOK = true;
								}

							}

							else
							{
								//假期额度不为空才有操作，否则，将当前额度设置保存为空
								if(keyValue != "NULL")
								{
									//假期已休额度
									decimal vocationDays = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.GetVocationDays(id,dr["name"].ToString(),beginDate,endDate);
									// This branch handles an existing record with the same checks,
									// but updates it by vmid instead of creating a new one.
									string curQutoa = keyValue;

									//如果有已休额度,假期额度不能小于已休额度
									if ( vocationDays != -1 )
									{
										if (decimal.Parse(keyValue)  < vocationDays)
										{
                                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emper = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(id);
											info += emper.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的[", "009019033192") +  dr["name"].ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("]假期额度不能小于已休假天数；", "009019033193");
										}
										else
										{
                                            decimal curQuotaDays = decimal.Parse(keyValue);
                                            // curQutoa equals keyValue, so the remainder is quota
                                            // minus taken days; for example, 12 with 5 taken
                                            // updates to "12" and "7".
                                            decimal curRemainDays = decimal.Parse(curQutoa) - vocationDays;

											Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.updateVocationManagement(
												vmid,
                                                    curQuotaDays.ToString(),
                                                    curRemainDays.ToString());
											isOK = true;
										}
									}
										//如果没有已休额度
									else
									{
										Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.updateVocationManagement(
											vmid,
                                                curQutoa,
                                                curQutoa);
										isOK = true;
									}

								}
									//假期额度为空，直接保存
								else
								{
									Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.updateVocationManagement(
										vmid,
                                            keyValue,keyValue);
									isOK = true;
								}
							}
						}
					}
				}
			}
			
			// An empty info means no box failed. The flag is set either way; when hdSavePos is
			// "true", the script only sets pageReturnValue, otherwise it also closes the window.
			if(info == "")
			{
				if( this.hdSavePos.Value != null && this.hdSavePos.Value.ToLower() == "true")
				{
					this.VocationSetSaved = true;
					//script
                    ltscript.Text = "pageReturnValue=true;";
					//end script
				}
				else
				{
					this.VocationSetSaved = true;
					//script
                    ltscript.Text = "pageReturnValue=true;window.close();";
					//end script
				}

			}
			else
			{
				// When there are failures, the saved flag is set only if some other box was
				// written, and all messages are shown in one warning script block.
				if(isOK)
				{
					this.VocationSetSaved = true;
				}

				//报错
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn",Kingdee.ERP.HRMS.Common.HRResource.GetResource("下列假期额度修改失败！", "009019033194"),info));

			}

		}

		#endregion

		#region 保存值设置
		// 保存控件值
		// 如果屏幕页面size小于实际页面size时，
		//微软会自动生成水平滚动条，此时会将硬编码的html不刷新。
		//为解决此问题，特别使用此多余方法完成。
		private void SaveHashFromhdInput()
		{
			// Edits arrive as '$'-separated entries of the form "controlId~value" and are added to
			// or replace hashtable entries.
			if(hdChangeInputString.Value.Trim().Length > 0)
			{
				string[] allChange = hdChangeInputString.Value.Split('$');
				string[] changeValues;

				foreach(string singleC in allChange)
				{
					changeValues = singleC.Split('~');

                    if (_hashInput.ContainsKey(changeValues[0]))
                    {
                        _hashInput[changeValues[0]] = changeValues[1];
                    }
                    else
                    {
                        _hashInput.Add(changeValues[0], changeValues[1]);
                    }
				}

				// The field is cleared after merging so the same edits are not applied again on
				// the next postback.
				hdChangeInputString.Value = "";
			}
		}

		#endregion
	}
}
