/*
 * Wraps one row of the MS_Previse alert-rule table and drives the rule's lifecycle across its
 * database rows, a scheduled PreviseJob and its owner unit codes. Most read properties parse a
 * column of the cached DataRow on each access, several others run a fresh query every time, and
 * the three setters write straight to MS_Previse without touching the cached row. Static finders
 * query MS_Previse and wrap each result row in a PreviseRule. Create computes a job start time
 * from the start time and lead, builds a JobEntry so its JobID can be stored with the rule, saves
 * the rule through PreviseRuleDB, registers the job with SimpleSchedulerService and records owner
 * unit codes. Update reuses or rebuilds the job in the same order, and Delete runs DoDelete
 * through RunInTransaction.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;

using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Pair = System.Web.UI.Pair;
using RunInTransaction = Kingdee.ERP.HRMS.Common.RunInTransaction;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// PreviseRule 的摘要说明。
	/// 一个预警规则，就是预警规则表中的一行记录，为规则而生
	/// 不包括预警规则列表
	/// </summary>
	public class PreviseRule
	{
		/// <summary>
		/// 用于缓存规则的行
		/// </summary>
		private DataRow _rowCache = null;
		/// <summary>
		/// 用一行来初始化，由规则列表数组产生其中每个规则对象的时候会调用这个
		/// </summary>
		/// <param name="dataRow"></param>
		public PreviseRule( DataRow dataRow )
		{
			// Every row-backed property indexes _rowCache, so a null row is rejected here instead
			// of failing later at the first property read.
			if( dataRow == null )
			{
				throw new ArgumentNullException();
			}
			_rowCache = dataRow;
		}

		/// <summary>
		/// 啥也不干的构造函数
		/// </summary>
		public PreviseRule()
		{
		}

		/// <summary>
		/// 规则ID
		/// </summary>
		public Guid ID
		{
			// Throws when the column is DBNull, because DBNull.ToString() is empty and new Guid
			// cannot parse it. On an instance made with the parameterless constructor _rowCache is
			// null, so this and every other row-backed getter throws NullReferenceException.
			get
			{
				return new Guid( _rowCache["ID"].ToString() );
			}
		}

		/// <summary>
		/// 规则名称
		/// </summary>
		public string Name
		{
			get
			{
				// DBNull reads as an empty string here, since DBNull.ToString() returns an empty
				// string.
				return _rowCache["Name"].ToString();
			}
		}

		/// <summary>
		/// 规则描述
		/// </summary>
		public string Comment
		{
			get
			{
				return _rowCache["Comment"].ToString();
			}
		}


		/// <summary>
		/// 所包含附件的ID
		/// </summary>
		public Guid AttachmentID
		{
			get 
			{
                // A rule with no attachment maps to Guid.Empty, so callers compare against
                // Guid.Empty instead of handling a parse error.
                if (_rowCache["attachment_id"] != System.DBNull.Value)
                {
                    return new Guid(_rowCache["attachment_id"].ToString());
                }
                return Guid.Empty;
			}
		}

		/// <summary>
		/// 默认邮件标题
		/// </summary>
		public string PartySbject
		{
			get 
			{
                // Reads the UserDefaultIndex column; DBNull gives an empty subject.
                if (_rowCache["UserDefaultIndex"] != System.DBNull.Value)
                {
                    return _rowCache["UserDefaultIndex"].ToString();
                }
                return "";
			}
		}

		/// <summary>
		/// 默认邮件正文
		/// </summary>
		public string PartyBody
		{
			get 
			{
				// Same DBNull-to-empty rule as PartySbject.
				if( _rowCache["UserDefaultBody"] != System.DBNull.Value )
				{
					return _rowCache["UserDefaultBody"].ToString();
				}
                return "";
			}
		}

		/// <summary>
		/// 获取所属的预警规则类别
		/// 
		/// </summary>
		/// <returns></returns>
		public PreviseProject Project
		{
			get
			{
				// Runs a project lookup on every access; read it once and keep the result when it
				// is needed repeatedly.
				return PreviseProject.GetPreviseProject( new Guid( _rowCache["ProjectID"].ToString() ) );
			}
		}

		public Guid ProjectID
		{
			get
			{
				// Same column as Project but without the lookup; GetProjectName uses it to query
				// the project table directly.
				return new Guid( _rowCache["ProjectID"].ToString() );
			}
		}

		public bool IsSendParty
		{
			get
			{
				// A direct cast, so the column must hold a boolean; DBNull throws
				// InvalidCastException.
				return (bool)_rowCache["IsSendParty"];
			}
		}

		public bool IsShowEngOrNickName
		{
			get
			{
				// Convert.ToBoolean also accepts numeric values, where non-zero is true, but
				// DBNull still throws.
				return Convert.ToBoolean(_rowCache["FIsShowEngOrNickName"]);
			}
		}
		public Guid SenderID
		{
			get
			{
				// Both tests cover a rule with no sender: DBNull.ToString() is empty, so such a
				// rule yields Guid.Empty instead of a parse error.
				if( _rowCache["SenderID"]!= null && _rowCache["SenderID"].ToString() != string.Empty ) 
				{
					return new Guid( _rowCache["SenderID"].ToString() );
				}
				else
				{
					return Guid.Empty;
				}
			}
		}
		/// <summary>
		/// 获取发送人的信息
		/// </summary>
		public Guid SenderUserId
		{
			get 
			{
				// SenderID holds an employee ID; GetUserID maps it to the HRMS_Users row whose
				// FEmpID matches, running one query per read.
				return GetUserID(this.SenderID);
			}
		}

		public string Sender
		{
			get 
			{
				// SenderUserId is read twice on this path, so a sender costs two lookup queries
				// plus User.GetUser; a sender with no matching user gives an empty name.
				if (this.SenderUserId != Guid.Empty) 
				{
					User u = User.GetUser(this.SenderUserId);
					return u.Owner.Name;
			
				}
				else
				{
					return string.Empty;
				}
			}
		}


		public string IsSendPartyString
		{
			get
			{
				// Turns the flag into a display label through HRResource, with a separate resource
				// ID for each branch.
				if( IsSendParty )
				{
                    return HRResource.GetResource("是", "009004025587");
				}
				else
				{
                    return HRResource.GetResource("否", "009004025588");
				}
			}
		}

		/// <summary>
		/// 获取预警消息的接受人信息
		/// </summary>
		public UserCollection Recipients
		{
			get
			{
				// Not cached: each read re-queries MS_Previse_Recipients and loads every user, and
				// it returns null, not an empty collection, when the rule has no recipients.
				return GetRecipients();
			}
		}

		/// <summary>
		/// 获取预警消息的接受组织单位
		/// </summary>
		public OrganizationalUnitCollection Units
		{
			get
			{
				// Each read re-queries MS_Previse_Unit; the result is null when no units are
				// linked.
				return GetUnits();
			}
		}

		public ArrayList CertificateClass
		{
		    get
		    {
				// Each read re-queries; unlike Recipients and Units this returns an empty list,
				// never null, when nothing is linked.
				return GetCertificateClasses();
			}
		}

		public decimal AheadOfNum
		{
			get 
			{
				// Parsed from the text form of AheadDays; DBNull throws FormatException.
				return decimal.Parse( _rowCache["AheadDays"].ToString() );
			}
		}

		public int StatisticFrequency
		{
			get 
			{
				// int.Parse of the column text; DBNull throws FormatException.
				return int.Parse( _rowCache["StatisticFrequency"].ToString() );
			}
		}

		public DateTime StartDateTime
		{
			get 
			{
				return DateTime.Parse( _rowCache["StartDateTime"].ToString() );
			}
			set 
			{
				// The setter writes only to MS_Previse. _rowCache is not touched, so the getter on
				// this same instance keeps returning the value loaded earlier.
				string update_restring = @"Update MS_Previse Set StartDateTime = ? Where ID = ?";

				// Parameters are positional, so their order must match the ? placeholders: the new
				// value first, the rule ID second.
				IDbDataParameter[] paramcoll = new IDbDataParameter[] 
				{
                    DbUtils.MakeDateTimeInParam("", value),
                    DbUtils.MakeGuidInParam("", this.ID)
				};

				DbUtils.RunCommand(update_restring,paramcoll);
			}
		}

		public DateTime StartAtTime
		{
			get 
			{
				// startattime is not an MS_Previse column; it exists only in rows from queries
				// that join hrms_jobschedulers, such as GetPreviseRuleListByProject and the
				// custom-rule lists. On a rule from GetPreviseRule, whose query selects only
				// MS_Previse, the column is absent and DataRow throws ArgumentException.
				return DateTime.Parse( _rowCache["startattime"].ToString() );
			}
		}
		public Guid JobId
		{
			get 
			{
				// Links the rule to its SimpleSchedulerService job; Update and DoDelete use this
				// value to find the job.
				return new Guid(_rowCache["job_id"].ToString());
			}
			set 
			{
				// As with StartDateTime, only the database row changes; the cached job_id stays as
				// loaded.
				string update_restring = @"Update MS_Previse Set Job_Id = ? Where ID = ?";

                IDbDataParameter[] paramcoll = new IDbDataParameter[] 
				{
                    DbUtils.MakeGuidInParam("", value),
                    DbUtils.MakeGuidInParam("", this.ID)
				};

				DbUtils.RunCommand(update_restring,paramcoll);
			}
		}

		/// <summary>
		/// 获取和设置系统模版保存的SchemaID
		/// </summary>
		public Guid SchemaID
		{
			get 
			{
				// An empty or DBNull SchemaID means no filter schema; DoDelete drops a schema only
				// when this is not Guid.Empty.
				if(_rowCache["SchemaID"] != null && _rowCache["SchemaID"].ToString() != "") 
				{
					return new Guid(_rowCache["SchemaID"].ToString());
				}
				return Guid.Empty;
			}
			set 
			{
				// Updates the database only; the cached SchemaID read by the getter is unchanged.
				string update_restring = @"Update MS_Previse Set SchemaID = ? Where ID = ?";

                IDbDataParameter[] paramcoll = new IDbDataParameter[] 
				{
                    DbUtils.MakeGuidInParam("", value),
                    DbUtils.MakeGuidInParam("", this.ID)
				};

				DbUtils.RunCommand(update_restring,paramcoll);
			}
		}

		/// <summary>
		/// 是不是流程的离退休预警
		/// </summary>
		public bool IsWorkFlow
		{
			get
			{
				// A missing value, which DBNull turns into an empty string, counts as true, so
				// such rules are treated as workflow rules and the retire-age queries below are
				// skipped.
				if(_rowCache["IsWorkFlow"] == null) 
				{
					return true;
				}
				else if(_rowCache["IsWorkFlow"].ToString() == string.Empty) 
				{
					return true;
				}
				else 
				{
					return (bool)_rowCache["IsWorkFlow"];
				}
			}

		}

		/// <summary>
		/// 离退休年龄
		/// </summary>
		public int RetirePreviseAge
		{
			get
			{
				// Only non-workflow rules have a retire age. Each read runs
				// GetRetireAgePreviseRule, and a missing row or an empty age gives 0; a stored age
				// of 60 returns 60.
				if(!(this.IsWorkFlow)) 
				{
					DataTable dtable_retireage = new DataTable();
					dtable_retireage = this.GetRetireAgePreviseRule();
					if(dtable_retireage != null
						&& dtable_retireage.Rows.Count > 0 
						&& dtable_retireage.Rows[0]["RetirePreviseAge"].ToString() != string.Empty) 
					{
						return int.Parse(dtable_retireage.Rows[0]["RetirePreviseAge"].ToString());
					}
					else 
					{
						return 0;
					}
				}
				else 
				{
					return 0;
				}
				
			}
		}

		public DataTable UnitCodes
		{
			get 
			{
				// Re-queries on each read and returns the code and name of every ORG_Unit linked
				// through MS_Previse_Unit.
				return GetUnitCodes();
			}
		}

		/// <summary>
		/// 提前预警的单位
		/// </summary>
		public int AheadPreviseUnit
		{
			get 
			{
				// int.Parse of the column text; DBNull throws FormatException.
				return int.Parse(_rowCache["AheadPreviseUnit"].ToString());
			}
		}

		/// <summary>
		/// 频率预警单位
		/// </summary>
		public int FreqPreviseUnit
		{
			get 
			{
				return int.Parse(_rowCache["FreqPreviseUnit"].ToString());
			}
		}

		/// <summary>
		/// 年龄和天数的关系
		/// </summary>
		public int AgeRelation
		{
			get 
			{
				// Gated by the same checks as RetirePreviseAge, including the test on the
				// RetirePreviseAge column, so it is 0 whenever that age would be 0.
				if(!(this.IsWorkFlow)) 
				{
					DataTable dtable_retireage = new DataTable();
					dtable_retireage = this.GetRetireAgePreviseRule();
					if(dtable_retireage != null
						&& dtable_retireage.Rows.Count > 0 
						&& dtable_retireage.Rows[0]["RetirePreviseAge"].ToString() != string.Empty) 
					{
						// The value itself comes from the AgeRelation column of that same row.
						return int.Parse(dtable_retireage.Rows[0]["AgeRelation"].ToString());
					}
					else 
					{
						return 0;
					}
				}
				else 
				{
					return 0;
				}
			}
		}


		/// <summary>
		/// 年限提前预警的历期
		/// </summary>
		public decimal Range 
		{
			get 
			{
				// DBNull yields 0, so a rule without a range reads as having none.
				if(_rowCache["range"] != System.DBNull.Value) 
				{
					return Convert.ToDecimal(_rowCache["range"]);
				}
				return 0;
			}
		}

		/// <summary>
		/// 年限提前预警的历期单位
		/// </summary>
		public int RangePreviseUnit 
		{
			get 
			{
				// DBNull yields 0, matching Range.
				if(_rowCache["RangePreviseUnit"] != System.DBNull.Value) 
				{
					return Convert.ToInt32(_rowCache["RangePreviseUnit"]);
				}
				return 0;
			}
		}

		/// <summary>
		/// 获取预警规则使用组织单位编码
		/// </summary>
		public DataTable OwnertUnitCodes
		{
			get 
			{
				// Re-queries on each read, under read-uncommitted isolation.
				return GetOwnertUnitCodes();
			}
		}

		/// <summary>
		/// 按照项目获取所有预警规则
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public static ArrayList GetPreviseRuleListByProject( Guid projectId , string unitCode )
		{
			// Builds the rule list for a project, optionally narrowed to rules whose owner unit
			// code starts with any of the comma-separated prefixes in unitCode.
			ArrayList ruleList = new ArrayList();

			// ProjectID is added first because its ? is the first placeholder in the final SQL;
			// the LIKE parameters follow in the order their placeholders are appended.
			List<IDbDataParameter> paramList = new List<IDbDataParameter>();
			paramList.Add(DbUtils.MakeGuidInParam("ProjectID", projectId));

			// unitCode must not be null. Blank entries are skipped, but non-blank ones are used
			// untrimmed, so "01, 02" produces the prefixes "01%" and " 02%".
			string[] unitCodes = unitCode.Split(',');
			StringBuilder condition = new StringBuilder();
			for (int index = 0; index < unitCodes.Length; index++)
			{
				if (unitCodes[index].Trim().Length > 0)
				{
					condition.Append(" OR MS_Previse_OwnerUnitCode.ownerunitcode Like ?");
					paramList.Add(DbUtils.MakeNVarCharInParam("", unitCodes[index] + "%", 4000));
				}
			}
			// Removing three characters from index 1 strips the leading "OR ": " OR a Like ? OR a
			// Like ?" becomes " a Like ? OR a Like ?".
			if (condition.Length > 0)
				condition = condition.Remove(1, 3);

			// The left join can repeat a rule once per owner code, hence distinct. The inner join
			// drops any rule without a hrms_jobschedulers row and supplies the startattime column
			// that StartAtTime reads.
			string get_restring = @"Select distinct MS_Previse.*,hrms_jobschedulers.startattime From MS_Previse 
						left join MS_Previse_OwnerUnitCode on MS_Previse.ID = MS_Previse_OwnerUnitCode.PreviseID 
						inner join hrms_jobschedulers on ms_previse.job_id = hrms_jobschedulers.id 
						Where MS_Previse.ProjectID = ?";

			// With an empty or all-blank unitCode no filter is added and every rule of the project
			// is returned.
			if (condition.Length > 0)
				get_restring = get_restring + " and (" + condition.ToString() + ")";

			DataTable ruleTable = null;
			IDbDataParameter[] paramcoll = paramList.ToArray();

			DbUtils.RunSelectCommand(get_restring, out ruleTable, paramcoll);

			// Wraps each result row in its own PreviseRule; an empty result gives an empty list.
			for (int index = 0; index < ruleTable.Rows.Count; index++)
			{
				ruleList.Add(new PreviseRule(ruleTable.Rows[index]));
			}

			return ruleList;
		}

		/// <summary>
		/// 根据预警类型编码获取自定义预警规则
		/// </summary>
		/// <param name="itemNumber"></param>
		/// <returns></returns>
		public static DataTable GetCustomPreviseRuleListByItemNumber(string itemNumber, string dataType)
		{
			// Lists custom rules, MS_Previse joined with MS_Previse_Custom, together with their
			// table, field and item names and job start time, optionally filtered by item-number
			// prefix and by data type.
			string select_string;
			DataTable ruleTable = null;
			IDbDataParameter[] paramcoll = new IDbDataParameter[0];
			// itemNumber is reused: once its value becomes the LIKE parameter ("A01" becomes
			// "A01%"), the variable is overwritten with the SQL fragment appended below. With an
			// empty itemNumber no parameter is made and paramcoll stays empty.
			if (itemNumber != "")
			{
				paramcoll = new IDbDataParameter[] 
				{
					DbUtils.MakeNVarCharInParam("", itemNumber + "%", 4000)
				};
				itemNumber = " and hi.FNumber like ?";
			}

			// "int" selects DataType 0 and "datetime" DataType 1, ignoring case and surrounding
			// spaces; any other value drops the filter. dataType is overwritten with the fragment
			// and must not be null.
			switch (dataType.ToLower().Trim())
			{
				case "int":
					dataType = " And msc.DataType = 0";
					break;
				case "datetime":
					dataType = " And msc.DataType = 1";
					break;
				default:
					dataType = string.Empty;
					break;
			}

			// The ProjectID and FItemClassid literals are fixed. The item tables are left-joined,
			// so rules without an item reference still appear with a null itemName.
			select_string = @"Select ms.*,msc.*,ht.name as tableName,hfd.name as fieldName,hi.fname as itemName,job.startattime
									From MS_Previse ms
									join MS_Previse_Custom msc on ms.id= msc.ruleid
									left join HRMS_Tables ht on ht.id=msc.tableid
									left join HRMS_Fields hfd on hfd.id = msc.fieldid
									left join HR_Base_ItemRef hf on  convert (nvarchar(200),msc.id)=replace(replace(hf.FRefid,'{',''),'}','') 
									left join HR_Base_Item hi on hi.FItemID = hf.FItemID and FItemClassid = 'C4C847A4-E239-40DD-AA8E-0424BFE64CE8'
									inner join hrms_jobschedulers job on job.id = ms.job_id
								Where ms.ProjectID = 'D2F74236-22CD-4BEE-9F57-EB8EB7C1BC5C' ";

			// Appended after the fixed WHERE clause, so the single ? in this fragment pairs with
			// the only parameter.
			if (itemNumber != "")
				select_string += itemNumber;

			if (dataType != string.Empty)
				select_string += dataType;

			// Column names follow the current culture: "name as tableName" matches inside "ht.name
			// as tableName", giving ht.Name_Cht or ht.Name_EN. The replacement is case-sensitive,
			// and every other culture keeps the default name columns.
			if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
			{
				select_string = select_string.Replace("name as tableName", "Name_Cht as tableName");
				select_string = select_string.Replace("name as fieldName", "Name_Cht as fieldName");
			}
			else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
			{
				select_string = select_string.Replace("name as tableName", "Name_EN as tableName");
				select_string = select_string.Replace("name as fieldName", "Name_EN as fieldName");
			}

			DbUtils.RunSelectCommand(select_string, out ruleTable, paramcoll);
			return ruleTable;
		}

		/// <summary>
		/// 根据人员获取其适用的自定义预警规则
		/// </summary>		
		/// <returns></returns>
		public static DataTable GetCustomPreviseRuleListByEmpID( Guid emid, string dataType )
		{
			// Lists the custom rules that apply to one employee, in the same column layout as
			// GetCustomPreviseRuleListByItemNumber.
			DataTable ruleTable = null;
			string select_string;
			// Same data type mapping as in GetCustomPreviseRuleListByItemNumber.
			switch (dataType.ToLower().Trim())
			{
				case "int":
					dataType = " And msc.DataType = 0";
					break;
				case "datetime":
					dataType = " And msc.DataType = 1";
					break;
				default:
					dataType = string.Empty;
					break;
			}

			// A rule is kept when its item has no number, or when its item number equals one that
			// starts with the number of an item owned, through MS_Previse_TypeOwner, by the
			// employee or by one of the employee's positions, jobs or units. Only non-deleted
			// positions and units with statusid 1 count. The employee ID is written into the SQL
			// text, which is why no parameters are passed.
			select_string = @"Select ms.*,msc.*,ht.name as tableName,hfd.name as fieldName,hi.fname as itemName,job.startattime
									From MS_Previse ms
									join MS_Previse_Custom msc on ms.id= msc.ruleid
									left join HRMS_Tables ht on ht.id=msc.tableid
									left join HRMS_Fields hfd on hfd.id = msc.fieldid
									left join HR_Base_ItemRef hf on  convert (nvarchar(200),msc.id)=replace(replace(hf.FRefid,'{',''),'}','') 
									left join HR_Base_Item hi on hi.FItemID = hf.FItemID
									inner join hrms_jobschedulers job on job.id = ms.job_id
								Where ms.ProjectID = 'D2F74236-22CD-4BEE-9F57-EB8EB7C1BC5C' 
								And (
										exists(select distinct hbi.FNumber from HR_Base_Item hbi
													join (
															select hi.* from HR_Base_Item hi
															join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID 
															join MS_Previse_TypeOwner mto on hi.fitemid=mto.itemid
															join 
															(
															select distinct ope.emid as EM_ID,op.id AS PositionID,oj.id AS JobID,ou.id AS UnitID from org_position_employee ope 
															join org_position op on op.id=ope.positionid and op.isdelete=0
															left join org_job oj on oj.id=op.jobid  and oj.isdelete=0 
															left join org_unit ou on ou.id=op.unitid 
															where   ou.statusid=1 And ope.emid ='" + emid.ToString() + @"') a on mto.OwnerID = a.EM_ID or (mto.OwnerID = a.PositionID) or(mto.OwnerID = a.JobID) or (mto.OwnerID = a.UnitID)
															Where HR_Base_ItemClass.FItemClassid = 'C4C847A4-E239-40DD-AA8E-0424BFE64CE8' )  b on hbi.Fnumber like b.fnumber + '%' and hi.FItemClassid = 'C4C847A4-E239-40DD-AA8E-0424BFE64CE8'
												 where  hbi.FNumber = hi.FNumber)  or ( hi.FNumber is null)
									)
						";

			// Appended after the closing parenthesis, so the data type filter applies to every
			// rule kept by the ownership test.
			if (dataType != string.Empty)
				select_string += dataType;

			// Same culture-based column replacement as in GetCustomPreviseRuleListByItemNumber.
			if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
			{
				select_string = select_string.Replace("name as tableName", "Name_Cht as tableName");
				select_string = select_string.Replace("name as fieldName", "Name_Cht as fieldName");
			}
			else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
			{
				select_string = select_string.Replace("name as tableName", "Name_EN as tableName");
				select_string = select_string.Replace("name as fieldName", "Name_EN as fieldName");
			}

			DbUtils.RunSelectCommand(select_string, out ruleTable, new IDbDataParameter[0]);

			return ruleTable;
		}

		/// <summary>
		/// 根据ID获得一个预警规则
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static PreviseRule GetPreviseRule( Guid id )
		{
			// Selects only MS_Previse columns, so StartAtTime cannot be read on the returned rule.
			string get_restring = @"Select * From MS_Previse Where id = ?";

			DataTable ruleTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("ID", id)
			};

			DbUtils.RunSelectCommand(get_restring,out ruleTable,paramcoll);

			// Returns null when no rule has this ID.
			if( ruleTable.Rows.Count > 0 )
				return new PreviseRule(ruleTable.Rows[0]);
			return null;
		}

        /// <summary>
        /// Creates a rule together with its scheduled job and owner unit codes and returns the new
        /// rule ID.
        /// </summary>
        public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
            // This initial value is replaced by GetPreviseDate through its out parameter.
            DateTime previseDateTime = startDateTime;
               
            PreviseJob previseJob = new PreviseJob();
            // The lead is passed negated, so aheadDays 3 reaches GetPreviseDate as -3 together
            // with aheadPreviseUnit. The result becomes the job start time, while startDateTime
            // itself is what the rule row stores.
            previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);

            Guid jobId;
            // The job is built before the rule row so its JobID can be stored in
            // MS_Previse.job_id. Its argument string is the machine name and the current culture
            // name joined by '#', the format Update later rewrites.
            JobEntry job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			jobId = job.JobID;

            // The rule is saved before the job is registered, so if this insert throws the
            // scheduler never receives the job.
            Guid ruleId = PreviseRuleDB.Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID,aheadPreviseUnit,freqPreviseUnit, range, rangePreviseUnit);

            // Registration follows the insert, and then the owner codes are recorded against the
            // new rule ID.
            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.AddMuil(ownerUnitCode, ruleId);
            return ruleId;
		}

        /// <summary>
        /// Same sequence as the first overload, also storing isShowEngOrNickName.
        /// </summary>
        public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode,bool isShowEngOrNickName)
        {
            DateTime previseDateTime = startDateTime;

            PreviseJob previseJob = new PreviseJob();
            previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);

            Guid jobId;
            JobEntry job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
            jobId = job.JobID;

            Guid ruleId = PreviseRuleDB.Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit,isShowEngOrNickName);

            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.AddMuil(ownerUnitCode, ruleId);
            return ruleId;
        }
		/// <summary>
		/// Same sequence, also passing certificateClassIds to PreviseRuleDB.Create.
		/// </summary>
		public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, string certificateClassIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
			DateTime previseDateTime = startDateTime;
               
			PreviseJob previseJob = new PreviseJob();
			previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);

			Guid jobId;
			JobEntry job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			jobId = job.JobID;

			Guid ruleId = PreviseRuleDB.Create(projectId, name, comment, unitIds, recipientsIds, certificateClassIds,isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID,aheadPreviseUnit,freqPreviseUnit, range, rangePreviseUnit);

			SimpleSchedulerService.Instance.AddJob(job);
			PreviseRuleOwner.AddMuil(ownerUnitCode, ruleId);
			return ruleId;
		}

        /// <summary>
        /// Same sequence for retirement rules, passing IsWorkFlow, RetirePreviseAge and
        /// ageRelation.
        /// </summary>
        public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SchemaID, bool IsWorkFlow, int RetirePreviseAge, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, int ageRelation, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
            DateTime previseDateTime = startDateTime;
               
            PreviseJob previseJob = new PreviseJob();
            previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);

            Guid jobId;
            JobEntry job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			jobId = job.JobID;

            Guid ruleId = PreviseRuleDB.Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SchemaID, IsWorkFlow,RetirePreviseAge, SenderID, aheadPreviseUnit, freqPreviseUnit, ageRelation, range, rangePreviseUnit);

            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.AddMuil(ownerUnitCode, ruleId);
            return ruleId;
		}

		/// <summary>
		/// 算出提前预警的时间
		/// </summary>
		/// <param name="startDateTime"></param>
		/// <param name="aheadPreviseUnit"></param>
		/// <param name="aheadDays"></param>
		/// <returns></returns>
		private DateTime GetPreviseDateTime(DateTime startDateTime, int aheadPreviseUnit, decimal aheadDays)
		{
			// Now is only a placeholder, because every branch below assigns the result.
			DateTime previseDateTime = System.DateTime.Now;
			// Needs this rule's ID, so it works only on an instance loaded from a row. A rule with
			// no MS_Previse_Custom entry, or one whose DataType is not 0, gets the shifted time.
			PreviseRuleCustom prc = PreviseRuleCustom.GetRuleCustomByRuleID(ID);
			PreviseJob previseJob = new PreviseJob();

			if (prc == null)
			{
				previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);
			}
			else
			{
				// DataType 0 is the "int" type in the custom-rule queries, and such rules start
				// exactly at startDateTime. A start of 10:00 with aheadDays 2 stays 10:00 for
				// DataType 0; otherwise it goes to GetPreviseDate with -2.
				if (prc.DataType == 0)
				{
					previseDateTime = startDateTime;
				}
				else
				{
					previseJob.GetPreviseDate(startDateTime, aheadPreviseUnit, out previseDateTime, -aheadDays);
				}
			}
			return previseDateTime;
		}

        /// <summary>
        /// Rewrites this rule and reschedules its job, keeping the existing job when the scheduler
        /// still has it.
        /// </summary>
        public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
            Guid jobId;
            // Finds the job by the cached JobId. Unlike Create, the start time goes through
            // GetPreviseDateTime, so custom "int" rules are not shifted.
            JobEntry job = SimpleSchedulerService.Instance.GetJob(this.JobId);

            DateTime previseDateTime = this.GetPreviseDateTime(startDateTime, aheadPreviseUnit, aheadDays);

			// When the scheduler no longer has the job, a new one is made, and its new JobID is
			// written into the rule by the update below.
			if (job == null)
				job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			else
			{
				job.StartAtTime = previseDateTime;
				string argsStr = job.ArgsString;
				// Only the text before the first '#' is kept, and the current culture replaces the
				// rest: "SRV1#zh-CHS" becomes "SRV1#en" under an English culture. Text without '#'
				// just gets the suffix.
				if (argsStr.IndexOf('#') != -1)
					argsStr = argsStr.Split('#')[0];
				job.ArgsString = argsStr + "#" + HRResource.GetCultureInfo().Name;
			}
			jobId = job.JobID;

            // The database update runs before AddJob, so the stored job_id matches the job being
            // registered; _rowCache still holds the old job_id afterwards.
            PreviseRuleDB rule = new PreviseRuleDB(this.ID);
			rule.Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);

            // AddJob is called for both a new and a reused job.
            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.UpdateMuil(ownerUnitCode, this.ID);
		}

        /// <summary>
        /// Same steps as the first Update overload, also storing isShowEngOrNickName.
        /// </summary>
        public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode,bool isShowEngOrNickName)
        {
            Guid jobId;
            JobEntry job = SimpleSchedulerService.Instance.GetJob(this.JobId);

            DateTime previseDateTime = this.GetPreviseDateTime(startDateTime, aheadPreviseUnit, aheadDays);

            if (job == null)
                job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
            else
            {
                job.StartAtTime = previseDateTime;
                string argsStr = job.ArgsString;
                if (argsStr.IndexOf('#') != -1)
                    argsStr = argsStr.Split('#')[0];
                job.ArgsString = argsStr + "#" + HRResource.GetCultureInfo().Name;
            }
            jobId = job.JobID;

            PreviseRuleDB rule = new PreviseRuleDB(this.ID);
            rule.Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit, isShowEngOrNickName);

            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.UpdateMuil(ownerUnitCode, this.ID);
        }

		/// <summary>
		/// Same steps, also passing certificateClassIds.
		/// </summary>
		public void Update(string name, string comment, string unitIds, string recipientsIds, string certificateClassIds,bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
			Guid jobId;
			JobEntry job = SimpleSchedulerService.Instance.GetJob(this.JobId);

			DateTime previseDateTime = this.GetPreviseDateTime(startDateTime, aheadPreviseUnit, aheadDays);

			if (job == null)
				job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			else
			{
				job.StartAtTime = previseDateTime;
				string argsStr = job.ArgsString;
				if (argsStr.IndexOf('#') != -1)
					argsStr = argsStr.Split('#')[0];
				job.ArgsString = argsStr + "#" + HRResource.GetCultureInfo().Name;
			}
			jobId = job.JobID;

			PreviseRuleDB rule = new PreviseRuleDB(this.ID);
			rule.Update(name, comment, unitIds, recipientsIds,certificateClassIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);

			SimpleSchedulerService.Instance.AddJob(job);
			PreviseRuleOwner.UpdateMuil(ownerUnitCode, this.ID);
		}

		/// <summary>
		/// Same steps for retirement rules, passing IsWorkFlow, RetirePreviseAge and ageRelation.
		/// </summary>
		public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid attachment_id, string userDefaultIndex, string userDefaultBody, bool IsWorkFlow, int RetirePreviseAge, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, int ageRelation, decimal range, int rangePreviseUnit, string ownerUnitCode)
		{
            Guid jobId;
            JobEntry job = SimpleSchedulerService.Instance.GetJob(this.JobId);

            DateTime previseDateTime = this.GetPreviseDateTime(startDateTime, aheadPreviseUnit, aheadDays);

			if (job == null)
				job = new JobEntry(previseDateTime, typeof(PreviseJob), HRMSRuntime.DbSetting.MachineName + "#" + HRResource.GetCultureInfo().Name);
			else
			{
				job.StartAtTime = previseDateTime;
				string argsStr = job.ArgsString;
				if (argsStr.IndexOf('#') != -1)
					argsStr = argsStr.Split('#')[0];
				job.ArgsString = argsStr + "#" + HRResource.GetCultureInfo().Name;
			}
			jobId = job.JobID;

			PreviseRuleDB rule = new PreviseRuleDB(this.ID);
            rule.Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id, userDefaultIndex, userDefaultBody, IsWorkFlow,RetirePreviseAge, SenderID, aheadPreviseUnit, freqPreviseUnit, ageRelation, range, rangePreviseUnit);

            SimpleSchedulerService.Instance.AddJob(job);
            PreviseRuleOwner.UpdateMuil(ownerUnitCode, this.ID);
		}

		/// <summary>
		/// Runs DoDelete through a RunInTransactionDelegate, so all deletion steps go through
		/// RunInTransaction.
		/// </summary>
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate deleting = new RunInTransactionDelegate(DoDelete);
			run.Run(deleting);
		}

		
		/// <summary>
		/// 删除单一的预警规则
		/// </summary>
		public void DoDelete()
		{
            // Owner codes go first, then the scheduler job, then any filter schema, and the rule
            // row last. ID, JobId and SchemaID are read from the cached row, so they stay
            // available throughout.
            PreviseRuleOwner.DeleteSinglePreviseOwner(this.ID);
			JobEntry job = SimpleSchedulerService.Instance.GetJob( JobId );
			// A job that is already gone from the scheduler is skipped instead of failing the
			// delete.
			if( job != null )
			{
				SimpleSchedulerService.Instance.RemoveJob(job);
			}
			PreviseRuleDB rule = new PreviseRuleDB(this.ID);
			// Only a set SchemaID leads to FilterSchema.Drop.
			if(this.SchemaID != Guid.Empty)
				Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema.Drop(this.SchemaID);
			rule.Delete();

		}

		/// <summary>
		/// 根据模版ID删除对应规则
		/// </summary>
		/// <param name="schemaID"></param>
		public static void DeleteSchemaID( Guid schemaID )
		{
			// Clears the reference in every rule that uses this schema, leaving the rules
			// themselves in place.
			string update_restring = @"Update MS_Previse set schemaID = null Where schemaID = ?";

			IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", schemaID)
			};

			DbUtils.RunCommand( update_restring , paramcoll );
		}

		/// <summary>
		/// 复制时使用这个方法得到复制的规则名
		/// </summary>
		/// <param name="ruleName"></param>
		/// <returns></returns>
		public static string GetCopyRuleName( string ruleName )
		{
			// The number of existing names that start with ruleName followed by '[' decides the
			// copy suffix.
			string ret = "";
			// '[[]' is T-SQL LIKE syntax for a literal '[', so the pattern matches only names of
			// the form ruleName[...
			string select_string = @"select count(*) from MS_Previse 
					where name like ?+'[[]%'";

			IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeNVarCharInParam("", ruleName, 50)
			};

			object o = DbUtils.RunScalarCommand(select_string,paramcoll);

			// The count plus one, zero-padded to four digits. With two copies already present the
			// result is ruleName, '[', the localized copy word, "0003" and ']'.
			int rowCount = DbUtils.GetInt32Value(o, 0) + 1;
			string postFix = rowCount.ToString("0000");
			ret = ruleName + @"[" + HRResource.GetResource("复件", "009004027240") + postFix + @"]";

			return ret;
		}

		/// <summary>
		/// 由人员实体Id获取用户的ID
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		private Guid GetUserID( Guid userId )
		{
			// The argument is matched against FEmpID, so it is an employee ID, and the result is
			// the user row ID; Guid.Empty when no user has that employee.
			string get_restring = @"Select ID
									From HRMS_Users 
											Where FEmpID = ?";

			DataTable dtable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", userId)
			};

			DbUtils.RunSelectCommand(get_restring,out dtable,paramcoll);
		
			if( dtable.Rows.Count > 0 )
			{
				return new Guid( dtable.Rows[0]["ID"].ToString() );

			}
			return Guid.Empty;
		}

		/// <summary>
		/// 获取预警消息的接受人信息
		/// </summary>
		private UserCollection GetRecipients()
		{
			string get_restring = @"Select UserID From MS_Previse_Recipients Where PreviseID = ?";

			UserCollection users = new UserCollection();
			DataTable userTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", ID)
			};

			DbUtils.RunSelectCommand(get_restring,out userTable,paramcoll);
		
			// No rows gives null rather than an empty UserCollection, so callers must check for
			// null.
			if( userTable.Rows.Count <= 0 )
			{
				return null;
			}
			for( int i = 0 ; i < userTable.Rows.Count ; i++ )
			{
				// One User.GetUser call is made per recipient row.
				users.Add( User.GetUser( new Guid(userTable.Rows[i]["UserID"].ToString()) ));
			}
			return users;
		}

		/// <summary>
		/// 获取预警消息的接受组织单位
		/// </summary>
		private OrganizationalUnitCollection GetUnits()
		{
			string get_restring = @"Select UnitID From MS_Previse_Unit Where PreviseID = ?";

			OrganizationalUnitCollection Units = new OrganizationalUnitCollection();
			DataTable userTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", ID)
			};

			DbUtils.RunSelectCommand(get_restring, out userTable, paramcoll);

			// Null, not an empty collection, when no units are linked.
			if( userTable.Rows.Count <= 0 )
			{
				return null;
			}
			for( int i = 0 ; i < userTable.Rows.Count ; i++ )
			{
				Units.Add(OrganizationalUnit.GetOrganizationalUnit(new Guid(userTable.Rows[i]["UnitID"].ToString())));
			}
			return Units;
		}

		/// <summary>
		/// 获取预警证件类型信息
		/// </summary>
		/// <returns></returns>
		private ArrayList GetCertificateClasses()
		{
			ArrayList lstCertificateClasses = new ArrayList();
			// The left join keeps certificate links whose class row is missing; their FName reads
			// as an empty string.
			string get_restring = @"Select FName,certificateClassID From MS_Previse_certificateClass A left join 
                          HM_EM_CertificateClass B ON A.certificateClassID=B.ID Where PreviseID = ?";

			DataTable userTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", ID)
			};

			DbUtils.RunSelectCommand(get_restring, out userTable, paramcoll);

			if( userTable.Rows.Count <= 0 )
			{
				return lstCertificateClasses;
			}
			for( int i = 0 ; i < userTable.Rows.Count ; i++ )
			{
				// Each entry is a System.Web.UI.Pair with the class name in First and the class ID
				// as a string in Second.
				Pair pr = new Pair();
				pr.First = userTable.Rows[i]["FName"].ToString();
				pr.Second = userTable.Rows[i]["certificateClassID"].ToString();
				lstCertificateClasses.Add(pr);
			}
			return lstCertificateClasses;
		}

		/// <summary>
		/// 获取这个规则关联的所有组织单位编码
		/// </summary>
		/// <returns></returns>
		private DataTable GetUnitCodes()
		{
			// Inner join: linked units that are missing from ORG_Unit are left out.
			string get_restring = @"Select B.Code As UCode ,b.name
							From MS_Previse_Unit A
								INNER JOIN ORG_Unit B ON A.UnitID = B.ID
									Where A.PreviseID = ?";

			DataTable resultTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", ID)
			};

			DbUtils.RunSelectCommand(get_restring,out resultTable,paramcoll);
			return resultTable;
		}
		/// <summary>
		/// Same query as GetUnitCodes, but static and keyed by a rule ID passed in, so no loaded
		/// rule is needed.
		/// </summary>
		public static DataTable GetEmpUnitCodes( Guid previseid)
		{
			string get_restring = @"Select B.Code As UCode ,b.name
							From MS_Previse_Unit A
								INNER JOIN ORG_Unit B ON A.UnitID = B.ID
									Where A.PreviseID = ?";

			DataTable resultTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", previseid)
			};

			DbUtils.RunSelectCommand(get_restring, out resultTable, paramcoll);
			return resultTable;
		}

		public string GetProjectName( string cultureName )
		{
			// The name column follows cultureName: zh-cht reads Name_Cht and en reads Name_EN,
			// compared without case, and every other culture reads Name. Each variant aliases its
			// column to Name, so the read below stays the same.
			string get_restring = @"Select ID, Name From MS_Previse_Project Where id = ?";
			if (cultureName.Equals("zh-cht", StringComparison.OrdinalIgnoreCase))
				get_restring = "Select ID,Name_Cht as Name From MS_Previse_Project Where id = ?";
			else if (cultureName.Equals("en", StringComparison.OrdinalIgnoreCase))
				get_restring = "Select ID,Name_EN as Name From MS_Previse_Project Where id = ?";
			
			DataTable projectTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("ID", ProjectID)
			};

			DbUtils.RunSelectCommand(get_restring,out projectTable,paramcoll);
			
			// An unknown ProjectID yields an empty string.
			if( projectTable.Rows.Count <= 0 )
				return "";
			// DataTable column lookup ignores case, so "name" finds the Name alias.
			return projectTable.Rows[0]["name"].ToString();
		}

		/// <summary>
		/// 获取规则对应的年龄
		/// </summary>
		/// <returns></returns>
		public DataTable GetRetireAgePreviseRule()
		{
			string get_restring = @"Select PreviseID,RetirePreviseAge,AgeRelation From MS_Previse_RetireAge Where PreviseID = ?";

			DataTable ruleTable;
			// Reads under ReadUncommitted, so changes not yet committed by other transactions can
			// be seen.
			Isolation IL = Isolation.ReadUncommitted;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("PreviseID", ID)
			};

			DbUtils.RunSelectCommand(get_restring, IL, out ruleTable, paramcoll);
			return ruleTable;
		}

		/// <summary>
		/// 获取预警规则使用组织单位编码
		/// </summary>
		/// <returns></returns>
		private DataTable GetOwnertUnitCodes()
		{
			// Joins on the unit code rather than the unit ID, so codes with no ORG_Unit row are
			// dropped.
			string get_restring = @"Select B.Code As UCode ,b.name As UName
								From MS_Previse_OwnerUnitCode A
									INNER JOIN ORG_Unit B ON A.OwnerUnitCode = B.Code
										Where A.PreviseID = ?";


			Isolation IL = Isolation.ReadUncommitted;
			DataTable resultTable;
            IDbDataParameter[] paramcoll = new IDbDataParameter[] 
			{
                DbUtils.MakeGuidInParam("", ID)
			};

			DbUtils.RunSelectCommand(get_restring, IL, out resultTable, paramcoll);
			return resultTable;
		}
	}
}
