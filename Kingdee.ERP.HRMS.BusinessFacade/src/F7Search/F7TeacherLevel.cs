/*
 * Serves the teacher-level lookup by querying HR_Base_Item rows joined to HR_Base_Itemclass,
 * limited to one item class and sorted by FNumber, at read-uncommitted isolation via DbUtils.
 * GetSearchResult and GetAdvSearchResult reuse their conditionParams argument as the item class
 * id. They store it in FItemClassID, blank the parameter, embed the stored id as a quoted literal
 * in the where clause, and only then call the base MakeConditionSql. GetLastSearchResult ignores
 * the class and filters only by a supplied FItemID list. FItemClassID is instance state that stays
 * set after a search, so reading it later returns the class used by the last search on this
 * object.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 讲员级别
	/// </summary>
	public class F7TeacherLevel:F7Base
	{
		/// <summary>
		/// 类型
		/// </summary>
		private static readonly string TYPE="teacherlevel";
		/// <summary>
		/// Holds the item class id taken from the last GetSearchResult or GetAdvSearchResult call;
		/// empty until one of them runs.
		/// </summary>
		private string m_itemClassID="";

		/// <summary>
		/// 构造函数
		/// </summary>
		public F7TeacherLevel()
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
				return new F7TeacherLevel();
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
				return HRResource.GetResource("讲师级别查询", "009004027449");
			}
		}


		/// <summary>
		/// 主键栏位
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				// Names the T1.FItemID column that the select head returns and GetLastSearchResult
				// filters on.
				return "FItemID";
			}
		}


		/// <summary>
		/// Settable from outside, but both search methods overwrite it with their conditionParams
		/// before building SQL.
		/// </summary>
		public string FItemClassID
		{
			get
			{
				return this.m_itemClassID;
			}
			set
			{
				this.m_itemClassID=value;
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

			//记录交换属性
			this.FItemClassID=conditionParams;
			// Cleared after being stored, so MakeConditionSql receives an empty params string
			// rather than the class id.
			conditionParams="";
			System.Text.StringBuilder sbSelect=new System.Text.StringBuilder();
			System.Text.StringBuilder sbFrom=new System.Text.StringBuilder();

			string sSelectCaption=this.GetSelectIniString();

			sbSelect.Append(sSelectCaption);
			// No MakeSelectSql call in this method, so the select list stays the six fixed T1
			// columns whatever xmlNode holds.
			sbSelect.Append("\n");

			string sFromCaption=this.GetFromIniString();
			sbFrom.Append(sFromCaption);
			sbFrom.Append("\n");

			string sWhere="";

			sbFrom.Append("\n");


			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			// Null becomes empty and each single quote is doubled before the id goes between
			// quotes, so A'B becomes 'A''B'; the T2.FItemclassID test limits rows to that class,
			// while 1<>2 is always true.
			sbWhere.Append(" where 1<>2 And T2.FItemclassID='"+(this.FItemClassID ?? "").Replace("'","''")+"'");
			//增加对条件的处理逻辑
			sbWhere=this.MakeConditionSql(sbWhere,conditionField,conditionValue,sWhere,conditionParams,strCompare);
					
			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();

			string orderString=this.GetOrderString();
			
			strSQL=strSQL+orderString;
			DataTable sampleTable;
			try
			{
				// Only the query execution is inside the try; building the SQL is not protected.
				DbUtils.RunSelectCommand(strSQL,Isolation.ReadUncommited,out sampleTable);
			}
			catch
			{
				// Any failure yields an empty DataTable with no columns instead of an exception.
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

			sbFrom.Append("\n");


			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			sbWhere.Append(" where  ");
			// Only the exact empty string gives 1=2 and no rows; any other text goes verbatim into
			// T1.FItemID in (...), and no item-class filter is applied in this method.
			if(conditionSql =="")
			{
				sbWhere.Append(" 1=2");
			}
			else
			{
				sbWhere.Append(" T1.FItemID in (" + conditionSql + ")");
			}
			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();
			strSQL=strSQL+this.GetOrderString();

			DataTable sampleTable;
			// No try/catch here, so database errors reach the caller.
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
		
			// Same swap as GetSearchResult: the params string is taken as the class id and then
			// cleared before the condition builder sees it.
			this.FItemClassID=conditionParams;
			conditionParams="";

			System.Text.StringBuilder sbSelect=new System.Text.StringBuilder();
			System.Text.StringBuilder sbFrom=new System.Text.StringBuilder();

			string sSelectCaption=this.GetSelectIniString();

			sbSelect.Append(sSelectCaption);
			// This method and GetLastSearchResult extend the select list through MakeSelectSql;
			// GetSearchResult does not.
			sbSelect=this.MakeSelectSql(sbSelect,xmlNode,conditionFields);
			sbSelect.Append("\n");

			string sFromCaption=this.GetFromIniString();
			sbFrom.Append(sFromCaption);
			sbFrom.Append("\n");

			sbFrom.Append("\n");

			System.Text.StringBuilder sbWhere=new System.Text.StringBuilder();
			sbWhere.Append(" where 1<>2 And T2.FItemclassID='"+(this.FItemClassID ?? "").Replace("'","''")+"'");
			//增加对条件的处理逻辑
			sbWhere=this.MakeConditionSql(sbWhere,conditionString,conditionParams);
					
			strSQL=sbSelect.ToString()+sbFrom.ToString()+sbWhere.ToString();

			strSQL=strSQL+this.GetOrderString();

			DataTable sampleTable;
			// Errors from the query propagate to the caller.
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
			string selectClause="select T1.FItemID,T1.FItemclassID,T1.FName,T1.FName_CHT,T1.FName_EN,T1.FNumber  ";
			return selectClause;
		}

		/// <summary>
		/// 获取from头部分
		/// </summary>
		/// <returns>from头部分</returns>
		private string GetFromIniString()
		{
			// Inner join: an item whose FItemClassID has no matching row in HR_Base_Itemclass
			// never appears in any result.
			string fromClause=@"  from HR_Base_Item T1 
						  join HR_Base_Itemclass T2 on T1.FItemClassID=T2.FItemclassID ";
			return fromClause;
		}

		/// <summary>
		/// 获取排序语句
		/// </summary>
		private string GetOrderString()
		{
			string orderByClause=" order by T1.FNumber ";
			return orderByClause;
		}


		#endregion
	}
}
