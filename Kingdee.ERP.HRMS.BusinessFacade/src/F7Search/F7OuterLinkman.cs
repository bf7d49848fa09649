/*
 * Serves the outer-linkman lookup by building SELECT statements over HR_SMS_OuterLinkman and
 * running them through DbUtils at read-uncommitted isolation. Each of the three search methods
 * builds the same shape in the same order. It starts with the fixed "select ID" head, extended by
 * the base class's MakeSelectSql from the XML definition. The fixed from clause and a where clause
 * follow, with " order by Name" last. GetSearchResult and GetAdvSearchResult hand their where
 * builder to the base MakeConditionSql, while GetLastSearchResult filters by a caller-supplied ID
 * list instead. The class keeps no state between calls, so NewInstance simply returns a fresh
 * object.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 外部联系人
	/// </summary>
	public class F7OuterLinkman:F7Base
	{
		/// <summary>
		/// 类型
		/// </summary>
		private static readonly string TYPE="outerlinkman";

		/// <summary>
		/// 构造函数
		/// </summary>
		public F7OuterLinkman()
		{
		}

		#region Public Property

		/// <summary>
		/// 新实例
		/// </summary>
		public override IF7Manager NewInstance
		{
			get
			{
				// Every read returns a new, independent object rather than this instance.
				return new F7OuterLinkman();
			}
		}

		/// <summary>
		/// 类型
		/// </summary>
		public override string Type
		{
			get 
			{
				return TYPE;
			}
		}

		/// <summary>
		/// F7名称
		/// </summary>
		public override string Name
		{
			get 
			{
				return HRResource.GetResource("外部联系人F7查询","009004027439");
			}
		}


		/// <summary>
		/// 主键栏位
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				// Matches the ID column that every select head starts with and that
				// GetLastSearchResult filters on.
				return "ID";
			}
		}
		#endregion

		#region Public Methord

		/// <summary>
		/// 获取F7查询的Sql以及数据
		/// </summary>
		/// <param name="conditionField">条件栏位</param>
		/// <param name="conditionValue">栏位值</param>
		/// <param name="xmlNode">F7定义</param>
		/// <param name="rangs">指标范围</param>
		/// <param name="conditionParams">条件参数</param>
		/// <param name="strCompare">比较</param>
		/// <returns>查询数据</returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode,string[] rangs,string conditionParams,string strCompare)
		{
			
			string strSQL="";

			System.Text.StringBuilder sbSelect=new System.Text.StringBuilder();
			System.Text.StringBuilder sbFrom=new System.Text.StringBuilder();

			string sSelectCaption=this.GetSelectIniString();

			sbSelect.Append(sSelectCaption);
			// The builder returned by MakeSelectSql replaces the local one, so later appends go to
			// whatever object it hands back.
			sbSelect=this.MakeSelectSql(sbSelect,xmlNode,conditionField);
			
			sbSelect.Append("\n");


			string sFromCaption=this.GetFromIniString();
			sbFrom.Append(sFromCaption);
			sbFrom.Append("\n");

			// Passed empty to MakeConditionSql; this method adds no where text of its own beyond
			// the always-true start.
			string sWhere="";
			sbFrom.Append("\n");


			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			// 1<>2 is always true, so the clause is complete and matches every row on its own
			// before MakeConditionSql receives it.
			sbWhere.Append(" where 1<>2 ");
			//增加对条件的处理逻辑
			sbWhere=this.MakeConditionSql(sbWhere,conditionField,conditionValue,sWhere,conditionParams,strCompare);
					
			// Parts are joined as select, from, where; the order clause is appended afterwards
			// because it must come last.
			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();

			string orderString=this.GetOrderString();
			strSQL=strSQL+orderString;
			DataTable sampleTable;
			try
			{
				// Only this call is inside the try, so only failures while running the query are
				// caught.
				DbUtils.RunSelectCommand(strSQL,Isolation.ReadUncommited,out sampleTable);
				

			}
			catch
			{
				// On any exception the error is dropped and an empty DataTable with no columns is
				// returned, so callers always get a non-null table.
				sampleTable=new DataTable();
			}
			return sampleTable;
		}

		/// <summary>
		/// 根据设定的查询语句构造之前查询结果的sql及数据
		/// </summary>
		/// <param name="conditionSql">之前的查询条件</param>
		/// <param name="xmlNode">F7定义</param>
		/// <param name="rangs">指标范围</param>
		/// <returns>数据表</returns>
		public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode,string[] rangs)
		{
			string strSQL="";

			System.Text.StringBuilder sbSelect=new System.Text.StringBuilder();
			System.Text.StringBuilder sbFrom=new System.Text.StringBuilder();

			sbSelect.Append(this.GetSelectIniString());			
			sbSelect=this.MakeSelectSql(sbSelect,xmlNode,"");
			sbSelect.Append("\n");

			sbFrom.Append(this.GetFromIniString());

			sbFrom.Append("\n");

			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			sbWhere.Append(" where  ");
			// Only the exact empty string takes the 1=2 branch, which returns the selected columns
			// with no rows; any other text is placed verbatim inside ID in (...), so it must be a
			// list of ID values or a subquery returning IDs.
			if(conditionSql !="")
			{
				sbWhere.Append(" ID in ("+ conditionSql+")");
				
			}
			else
			{
				sbWhere.Append(" 1=2");
			}

			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();
			strSQL=strSQL+this.GetOrderString();
				
			DataTable sampleTable;
			// No try/catch here, so database errors reach the caller, unlike GetSearchResult.
			DbUtils.RunSelectCommand(strSQL,Isolation.ReadUncommited,out sampleTable);

			return sampleTable;
		}

		/// <summary>
		/// 根据条件查询
		/// </summary>
		/// <param name="conditionFields">条件字段</param>
		/// <param name="conditionString">条件字符串</param>
		public override DataTable GetAdvSearchResult(string[] conditionFields,string conditionString,XmlNode xmlNode,string[] rangs,string conditionParams)
		{

			string strSQL="";
		

			System.Text.StringBuilder sbSelect=new System.Text.StringBuilder();
			System.Text.StringBuilder sbFrom=new System.Text.StringBuilder();

			string sSelectCaption=this.GetSelectIniString();

			sbSelect.Append(sSelectCaption);
			// This overload receives the whole conditionFields array rather than a single field.
			sbSelect=this.MakeSelectSql(sbSelect,xmlNode,conditionFields);
			sbSelect.Append("\n");

			string sFromCaption=this.GetFromIniString();
			sbFrom.Append(sFromCaption);
			sbFrom.Append("\n");

			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			sbWhere.Append(" where 1<>2 ");
			//增加对条件的处理逻辑
			sbWhere=this.MakeConditionSql(sbWhere,conditionString,conditionParams);
					
			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();

			string orderString=this.GetOrderString();
			strSQL=strSQL+orderString;

			DataTable sampleTable;
			// Errors from the query propagate to the caller here as well.
			DbUtils.RunSelectCommand(strSQL,Isolation.ReadUncommited,out sampleTable);
			return sampleTable;
		}

		#endregion

		#region Helper Method
		/// <summary>
		/// 获取选择字段的头部分
		/// </summary>
		/// <returns>选择字段的头部分</returns>
		private string GetSelectIniString()
		{
			return "select ID ";
		}

		/// <summary>
		/// 获取from头部分
		/// </summary>
		/// <returns>from头部分</returns>
		private string GetFromIniString()
		{
			return " from HR_SMS_OuterLinkman ";
		}

		/// <summary>
		/// 获取排序语句
		/// </summary>
		private string GetOrderString()
		{
			return " order by Name ";
		}


		#endregion
	}
}
