/*
 * Serves a lookup search over labour contracts, joining each contract to its category item in one
 * fixed item class and showing the category name in the current culture's language. Every search
 * limits categories to those the logged-in employee may see, through the EXISTS clause built on
 * GetSubSqlForRight. Both this filter and the column choice depend on HttpContext.Current. The
 * simple and advanced searches can also narrow results to a category number subtree passed in
 * conditionParams. The follow-up search reloads chosen contracts by ContractID, and all results
 * are ordered by category number and contract name.
 */
using System;
using System.Data;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Xml;
using System.Text;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	public class F7WorkContract:F7Base
	{
		private static readonly string TYPE = "workcontract";

		public F7WorkContract()
		{
		}
		public override IF7Manager NewInstance { get { return new F7WorkContract();} }

		public override string Type
		{
			get{return TYPE;}
		}

		public override string Name
		{
			get { return HRResource.GetResource("劳动合同查询","009004027454"); }
		}

		public override string PrimaryKeyField
		{
			get {return "ContractID";}
		}

		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string sql = "";
			string TransCondition = "";
			StringBuilder sb = new StringBuilder();
			string strFirstSql="";

			#region 获得当前登陆雇员

			User user = User.GetUser(HttpContext.Current.User.Identity.Name);
			Employee owner = user.Owner;

			#endregion

			strFirstSql = GetSelectIniString(rangs);
			sb.Append(strFirstSql);

			//特殊的权限
			string strunitright="";

			if(conditionParams!=null && conditionParams.Length>0)
			{
				// Matches the given category and its descendants by dotted number. For example,
				// "01" matches "01" and "01.02" but not "012", because descendants must continue
				// with a dot.
				TransCondition = " (hi.FNumber = '" + conditionParams.Replace("'","''") + "' OR hi.FNumber like '" + conditionParams.Replace("'","''") + ".%') ";
			}
            
			StringBuilder sbCondition = new StringBuilder();
			sbCondition.Append(" where 1=1 ");

			// Keeps a contract when its category number equals, or descends by dotted number from,
			// a category the user is granted. Contracts whose category number is null pass
			// through. With no rights join (owner null), b holds every category of the class, so
			// nothing is filtered out.
			sbCondition.Append(@"and (exists(select distinct hbi.FNumber from HR_Base_Item hbi
														join (
																select hi.* from HR_Base_Item hi
																join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID " + GetSubSqlForRight() + @" Where HR_Base_ItemClass.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB' )  b on (hbi.Fnumber = b.FNumber or hbi.Fnumber like b.FNumber + '.%') and hi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
												 where  hbi.FNumber = hi.FNumber)  or ( hi.FNumber is null)
									)");

			// The unit-rights argument is always empty, and the category subtree filter goes in
			// through the parameter slot.
			sbCondition = MakeConditionSql(sbCondition,conditionField,conditionValue,strunitright,TransCondition,strCompare);
			sql = sb.ToString() + sbCondition.ToString();
			sql += GetOrderString();
			//执行数据查询
			DataTable dt;
			// A failed query gives an empty DataTable with no columns instead of an exception.
			try
			{
				DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
			}
			catch
			{
				dt = new DataTable();
			}
			return dt;
		}

		public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string sql = "";

			#region 获得当前登陆雇员

			User user = User.GetUser(HttpContext.Current.User.Identity.Name);
			Employee owner = user.Owner;

			#endregion

			StringBuilder sbFirstSql = new StringBuilder();
			string strFirstSql = GetSelectIniString(rangs);
			sbFirstSql.Append(strFirstSql);

			StringBuilder sbCondition = new StringBuilder();
			sbCondition.Append(" where ");

			sbCondition.Append(@" (exists(select distinct hbi.FNumber from HR_Base_Item hbi
														join (
																select hi.* from HR_Base_Item hi
																join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID " + GetSubSqlForRight() + @" Where HR_Base_ItemClass.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB' )  b on (hbi.Fnumber = b.FNumber or hbi.Fnumber like b.FNumber + '.%') and hi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
												 where  hbi.FNumber = hi.FNumber)  or ( hi.FNumber is null)
									)");

			// An empty selection becomes "1=2", so no rows are returned and no empty IN list is
			// produced.
			if(conditionSql!="")
			{
				sbCondition.Append(" and (hmc.ContractID in (" + conditionSql + "))");
			}
			else
			{
				sbCondition.Append(" and (1=2)");
			}
			sql = sbFirstSql.ToString() + sbCondition.ToString();
			sql += GetOrderString();
            
			DataTable dt;
			DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
			return dt;
		}

		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string sql = "";

			#region 获得当前登陆雇员

			User user = User.GetUser(HttpContext.Current.User.Identity.Name);
			Employee owner = user.Owner;

			#endregion

			StringBuilder sbFirstSql = new StringBuilder();
			string strFirstSql = GetSelectIniString(rangs);
			sbFirstSql.Append(strFirstSql);

			StringBuilder sbCondition = new StringBuilder();
			string TransCondition = "";
			if(conditionParams!=null && conditionParams.Length>0)
			{
				TransCondition = " (hi.FNumber = '" + conditionParams.Replace("'","''") + "' OR hi.FNumber like '" + conditionParams.Replace("'","''") + ".%') ";
			}

			sbCondition.Append(@" where 1=1 ");
			sbCondition.Append(@"and (exists(select distinct hbi.FNumber from HR_Base_Item hbi
														join (
																select hi.* from HR_Base_Item hi
																join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID " + GetSubSqlForRight() + @" Where HR_Base_ItemClass.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB' )  b on (hbi.Fnumber = b.FNumber or hbi.Fnumber like b.FNumber + '.%') and hi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
												 where  hbi.FNumber = hi.FNumber)  or ( hi.FNumber is null)
									)");

			sbCondition = MakeConditionSql(sbCondition,conditionString,TransCondition);
			sql = sbFirstSql.ToString() + sbCondition.ToString();
			sql += GetOrderString();
			DataTable dt;
			DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
			return dt;
		}

		private string GetSubSqlForRight()
		{
			#region 获得当前登陆雇员

			User user = User.GetUser(HttpContext.Current.User.Identity.Name);
			Employee owner = user.Owner;

			#endregion
			
			string rightSql = "";

			// Without an owning employee no join is added, which leaves the category filter in the
			// callers unrestricted.
			if(owner != null)
			{
				// Collects the category item ids granted to the employee directly, to any of their
				// positions or jobs, or to their position's unit or any unit whose code is a
				// prefix of it (its ancestors). Deleted positions and jobs are skipped, and only
				// units with statusid 1 count. The result is inner-joined to hi, so categories
				// without a grant drop out.
				rightSql = @"join 
							(
							select distinct mto.itemID
							from org_position_employee ope 
							join org_position op on op.id=ope.positionid and op.isdelete=0
							left join org_job oj on oj.id=op.jobid  and oj.isdelete=0 
							left join org_unit ou on ou.id=op.unitid 
							left join org_unit ou1 on ou.code like ou1.code + '%'
							left join HM_EM_ContractsType_Owners mto on mto.OwnerID = ope.EMID or (mto.OwnerID = op.ID) or (mto.OwnerID = oj.ID) or (mto.OwnerID = ou1.ID)
							where   ou.statusid=1 And ope.emid ='" + owner.ID.ToString() + "' ) mto on hi.FItemid=mto.itemid ";
			}
			return rightSql;
		}


		private string GetSelectIniString(string[] companyCodes)
		{
			// {0} is filled with the localized name column. IsHasFile holds the ContractID when
			// the contract has a template and is NULL otherwise.
			string iString = @"Select hi.{0} AS CategoryName, 
								hmc.ContractID, hmc.Name, 
								hi.FItemID as CategoryID, hmc.Expiration, 
								hmc.Remark,hi.FNumber,'IsHasFile'=Case When template is not null THEN ContractID ELSE NULL END
                                From HM_EM_ContractInfo hmc
                                join HR_Base_Item hi on hi.FItemID = hmc.CategoryID and FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
                                ";

			string NameFieldName = string.Empty;
			// The culture name is upper-cased before matching. ZH-CHS uses FName, ZH-CHT uses
			// FName_CHT, and any other culture, such as EN-US, falls back to FName_EN.
			switch(HRResource.GetCultureInfo().Name.ToUpper())
			{
				case "ZH-CHS" :
					NameFieldName = "FName";
					break;
				case "ZH-CHT" :
					NameFieldName = "FName_CHT";
					break;
				default :
					NameFieldName = "FName_EN";
					break;
			}

			return string.Format(iString,NameFieldName);
		}

		private string GetFromIniString()
		{
			return "";
		}

		#region 获得排序条件

		private string GetOrderString()
		{
			// Sorting by category number first keeps categories in tree order, with each subtree's
			// contracts grouped together and sorted by name.
			return " ORDER BY hi.FNumber,hmc.Name";
		}

		#endregion

	}
}
