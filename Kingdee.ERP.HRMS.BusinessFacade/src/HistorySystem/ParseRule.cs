/*
 * Base for rules that copy one business-table row into a history record. A subclass supplies the
 * insert and update SQL, and Save drives the sequence Check, BuildSQL, execute. BuildSQL resolves
 * the business table from the relation's BusiTableID and reads the rows matching BusiWhere. It
 * then uses only the first row, choosing insert or update from OperType.
 */
using System;
using System.Data;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.HistoryOrgDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	/// <summary>
	///解析规则的抽象类
	/// </summary>
	public abstract class ParseRule
	{
		/// <summary>
		///构造规则
		/// </summary>
		protected HistoryRelation _historyRelation;
		/// <summary>
		/// 构造规则的详细资料
		/// </summary>
		protected HistoryRelationDetailCollection _historyRelationDetail;
		/// <summary>
		/// 变动的员工id
		/// </summary>
		protected Guid _emID;

		/// <summary>
		///初始化
		/// </summary>
		public ParseRule(HistoryRelation hr,HistoryRelationDetailCollection hrd,Guid emID)
		{
			_historyRelation=hr;
			_historyRelationDetail=hrd;
			_emID=emID;
		}
		/// <summary>
		/// 解析之前检查解析规则的正确性以及满足解析的条件
		/// </summary>
		public virtual bool Check()
		{
			return true;
		}
		/// <summary>
		/// 保存解析结果
		/// </summary>
		public virtual void Save()
		{
			// A false Check stops with an exception before any database read or write happens.
			if(!Check())
				throw new Exception("check failure!");
			string sql=BuildSQL();
			// An empty string means no business row matched, so nothing is executed.
			if(sql!="")
				ExcuteSQLDB.ExcuteSQL(sql);
		}

		/// <summary>
		/// 构造sql语句
		/// </summary>
		protected string BuildSQL()
		{
			string sql="";
			StringBuilder busiSql=new StringBuilder();
			
			Table table=new Table(this._historyRelation.BusiTableID);
			string busiTableName=table.SysName;
           
			// BusiWhere is appended directly after the table name, so it must be empty or a
			// complete clause such as a where condition.
			busiSql.Append("select * from "+busiTableName+" "+this._historyRelation.BusiWhere);
			DataTable dt=ExcuteSQLDB.ExcuteSelectSQL(busiSql.ToString());
			if(dt==null||dt.Rows.Count==0)
				return sql;
			TableFieldCollection templateFields=table.Fields;
			// OperType 0 builds an insert from the first row; every other value builds an update.
			if(this._historyRelation.OperType==0)
			{
				sql=this.BuildInsertSQL(dt.Rows[0],templateFields);
			}
			else
			{
				sql=this.BuildUpdateSQL(dt.Rows[0],templateFields);
			}

			return sql;
		}
	

        /// <summary>
		/// 构造update sql
		/// </summary>
		protected abstract string BuildUpdateSQL(DataRow dr,TableFieldCollection sourceTableFields);

		/// <summary>
		/// 构造insert语句
		/// </summary>
		protected abstract string BuildInsertSQL(DataRow dr,TableFieldCollection sourceTableFields);

		/// <summary>
		/// 根据字段id，获取字段名称
		/// </summary>
		protected string GetFieldName(TableFieldCollection tableFields,Guid id)
		{
			// Linear search that returns the first field with a matching ID, or an empty string
			// when none matches.
			string strName="";
			foreach(TableField tf in tableFields)
			{
				if(tf.ID==id)
				{
					strName=tf.SysName;
					break;
				}
					
			}
			return strName;
		}
	}
}
