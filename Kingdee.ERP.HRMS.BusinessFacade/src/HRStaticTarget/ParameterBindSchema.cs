/*
 * Represents one parameter binding schema, a named record in HR_TS_ParameterBindSchema that ties a
 * statistic target to a set of parameter values. An instance starts either new, from the
 * parameterless constructor with a fresh Guid, or loaded from an id or an existing DataRow;
 * _isNullInstance records which, and Save or SaveWithTrans turn that into an insert or an update.
 * The Parameters getter loads or builds the values lazily into _ht, SetParameter edits them and
 * SaveParameterValue writes them after the schema row. GetCalculateResult passes the values as
 * strings to the owning target's QueryResult.
 */
using System;
using System.Data;
using System.Collections;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// ParameterBindSchema 的摘要说明。
	/// </summary>
	public class ParameterBindSchema
	{
		/// <summary>
		/// Row the schema was loaded from or last inserted; DoUpdate writes the fields back into it
		/// and saves its whole table.
		/// </summary>
		DataRow _valueCache;
		/// <summary>
		/// True for the parameterless constructor until the first insert. It decides whether Save
		/// inserts or updates and how Parameters is built.
		/// </summary>
		bool _isNullInstance=true;

		private System.Guid _schema_id;
		private System.Guid _target_id;
		private string _schemaname;
		
		private Target _target;
		/// <summary>
		/// Parameter values keyed by parameter code; stays null until Parameters is read, and
		/// SaveParameterValue writes nothing while it is null.
		/// </summary>
		private Hashtable _ht;

		public ParameterBindSchema()
		{
			_target=null;
			_ht=null;
			_schema_id=System.Guid.NewGuid();
			_isNullInstance=true;

		}
		public ParameterBindSchema(System.Guid Schema_ID)
		{
			_isNullInstance=false;
			Initialize(Schema_ID);
		}
		public ParameterBindSchema(DataRow row)
		{
			_isNullInstance=false;
			_valueCache=row;
			Initialize(_valueCache);
		}

		/// <summary>
		/// An id with no matching row raises ArgumentNullException, so a loaded instance always has
		/// a stored row behind it.
		/// </summary>
		private void Initialize(System.Guid Schema_ID)
		{
			DataTable dt = ParameterBindSchemaDB.Instance.GetEntityData(Schema_ID.ToString());
                   
			if(dt.Rows.Count==0)
				throw new ArgumentNullException();

			_valueCache=dt.Rows[0];
			Initialize(_valueCache);
		}
		private void Initialize(DataRow row)
		{
			_schema_id=DbUtils.GetGuidValue(row["Schema_ID"]);
			_target_id=DbUtils.GetGuidValue(row["Target_ID"]);
			_schemaname=DbUtils.GetStringValue(row["SchemaName"]);

		}

		public System.Guid Schema_ID{ get{return _schema_id;}}
		public System.Guid Target_ID
		{
			get{return _target_id;}
			set{_target_id=value;}
		}
		public string SchemaName
		{
			get{return _schemaname;}
			set{_schemaname=value;}
		}
		/// <summary>
		/// A new schema with no target gives null. A new schema with a target gets one
		/// ParameterValue per target parameter, each with an empty string value. A loaded schema
		/// reads its stored values. A non-null result is cached in _ht and returned on later reads.
		/// </summary>
		public Hashtable Parameters
		{
			get
			{
				if(_isNullInstance)
				{
					if(_target_id.Equals(System.Guid.Empty))
					{//未指定Target直接返回
						return null;
					}
					else
					{//指定了Target，对所有该Target下的参数创建ParameterValue对象，值为空
						if(_ht==null)
						{
							_ht=new Hashtable();
							ArrayList parm=ParameterInfo.GetParameterByTarget(_target_id);
							for(int i=0;i<parm.Count;i++)
							{
								ParameterValue pv=new ParameterValue();
								pv.BindSchema_ID=_schema_id;
								pv.Parameter=(ParameterInfo)parm[i];
								pv.Value="";
								_ht[pv.Parameter.Code]=pv;
							}
						}
						return _ht;
					}
				}
				else
				{//持久化环境，返回该方案绑定的所有参数的Hashtable
					if(_ht==null)
						_ht=ParameterValue.GetParameterValue(_schema_id);
					return _ht;
				}
			}
		}
		/// <summary>
		/// Constructs a new Target on every read rather than reusing _target.
		/// </summary>
		public Target OwnerTarget
		{
			get
			{
				_target=new Target(_target_id);
				return _target;
			}
		}
		/// <summary>
		/// Runs in the caller's context, whereas SaveWithTrans wraps the same insert or update in
		/// RunInTransaction.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
		public void SaveWithTrans()
		{
			RunInTransaction run=new RunInTransaction();
			RunInTransactionDelegate	rd;
			if(_isNullInstance)
			{
				rd=new RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
				rd=new RunInTransactionDelegate(this.DoUpdate);
			}
			run.Run(rd);
			run.Dispose();
		}
		public void Delete()
		{
			RunInTransaction run=new RunInTransaction();
			RunInTransactionDelegate rd=new RunInTransactionDelegate(this.DoDelete);
			run.Run(rd);
			run.Dispose();
		}
		public static bool Exist(string fieldName,string fieldValue)
		{
			return (ParameterBindSchemaDB.Instance.Exist(fieldName,fieldValue));
		}
		public static bool Exist(string[] fieldNames,string[] fieldValues)
		{
			return (ParameterBindSchemaDB.Instance.Exist(fieldNames,fieldValues));
		}

		/// <summary>
		/// The schema row is saved before its parameter values. Afterwards _valueCache and
		/// _isNullInstance switch the object to update mode, so a second Save updates instead of
		/// inserting the same id again.
		/// </summary>
		private void DoInsert()
		{
			DataTable tbl=ParameterBindSchemaDB.Instance.EmptyTable;
			DataRow newRow=tbl.NewRow();
			CopyTo(newRow);
			tbl.Rows.Add(newRow);
			ParameterBindSchemaDB.Instance.Save(tbl);
			SaveParameterValue();
			_valueCache=newRow;
			_isNullInstance=false;
		}
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			ParameterBindSchemaDB.Instance.Save(_valueCache.Table);
			SaveParameterValue();
		}
		private void SaveParameterValue()
		{
			if(_ht!=null)
			{
				foreach(DictionaryEntry de in _ht)
				{
					ParameterValue pv=(ParameterValue)de.Value;
					pv.Save();
				}
			}
		}
		private void DeleteParameterValue()
		{
			ParameterValue.DeleteParameterBySchema(this.Schema_ID); 
		}
		/// <summary>
		/// Removes the schema row, then each dependent record keyed by the same schema id: employee
		/// unit settings, employee target settings, parameter values, category references and user
		/// grants.
		/// </summary>
		private void DoDelete()
		{
			ParameterBindSchemaDB.Instance.Delete(this.Schema_ID.ToString());
			EmpUnitSetting.DeleteEmpUnitSettingBySchema(this.Schema_ID);
			EmpTargetSetting.DeleteEmpTargetSettingBySchema(this.Schema_ID);
			this.DeleteParameterValue();
			TargetCategory.UnCiteBindSchemForAllCategory(this.Schema_ID);
			UserGrantManager.DeleteBindSchemaGrant(this.Schema_ID);
		}
	
		/// <summary>
		/// Throws ArgumentNullException on a null row; each field passes through
		/// DbUtils.GetNullValue before it is stored.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row==null)
			{
				throw new ArgumentNullException();
			}
			row["Schema_ID"]=DbUtils.GetNullValue(this.Schema_ID);
			row["Target_ID"]=DbUtils.GetNullValue(this.Target_ID);
			row["SchemaName"]=DbUtils.GetNullValue(this.SchemaName);
		}

		/// <summary>
		/// 给方案中指定参数赋值
		/// </summary>
		/// <param name="parameterCode"></param>
		/// <param name="val"></param>
		public void SetParameter(string parameterCode,string val)
		{
			// Parameters is null only for a new schema with no target, and then the call does
			// nothing.
			if(this.Parameters!=null)
			{
				if(Parameters.Contains(parameterCode))
				{
					ParameterValue p=(ParameterValue)Parameters[parameterCode];
					p.Value=val;
					_ht[p.Parameter.Code]=p;
				}
				else
				{
					ParameterValue value=new ParameterValue();
					// A code not yet in the table is looked up for this schema's target; when no
					// row matches, the value is dropped without error.
					string strSql="select * from HR_TS_ParameterInfo where Target_ID = ? and Code = ?";
					DataTable tbl;
					DbUtils.RunSelectCommand(strSql,out tbl, new IDbDataParameter[]{
				  					DbUtils.MakeGuidInParam("", this.Target_ID),
                                     DbUtils.MakeCharInParam("", parameterCode, 80)});
					if(tbl.Rows.Count>0)
					{
						value.ParameterInfo_ID=new Guid(tbl.Rows[0]["ID"].ToString());
						value.BindSchema_ID=_schema_id;
						value.Value=val;
					
						_ht[value.Parameter.Code]=value;
					}
				}
			}
		}
		/// <summary>
		/// 获得方案中指定参数值
		/// </summary>
		/// <param name="parameterCode"></param>
		/// <returns></returns>
		public ParameterValue GetParameter(string parameterCode)
		{
			// Returns null both when Parameters is null and when the code is absent.
			if(this.Parameters!=null)
			{
				if(Parameters.Contains(parameterCode))
				{
					return (ParameterValue)_ht[parameterCode];
				}
			}
			return null;

		}

		#region BO--针对字段HR_TS_ParameterBindSchema.Target_ID的扩展
		//-------------------BO--针对字段HR_TS_ParameterBindSchema.Target_ID的扩展------------------
		public static ArrayList GetSchemaByTarget(System.Guid targetID)
		{
			// Returns null, not an empty list, for an empty id or when no schema matches, so
			// callers must check for null.
			if(targetID.Equals(System.Guid.Empty))
			{
				return null;
			}
			string strSql = "select * from HR_TS_ParameterBindSchema where Target_ID = ?";
			DataTable tbl;
			DbUtils.RunSelectCommand(strSql,out tbl, new IDbDataParameter[]{DbUtils.MakeGuidInParam("@Target_ID",targetID)});
			if(tbl.Rows.Count==0)
				return null;
			ArrayList al=new ArrayList();
			for(int i=0;i<tbl.Rows.Count;i++)
			{
				// Builds each schema from its own row, so no extra query per schema is made here.
				ParameterBindSchema  bs=new ParameterBindSchema(tbl.Rows[i]);
				al.Add(bs);
			}
			return al;
		}
		public static void DeleteSchemaByTarget(System.Guid targetID)
		{
			if(targetID.Equals(System.Guid.Empty))
				return;
			RunInTransaction run=new RunInTransaction();
			RunInTransactionWithParamsDelegate rd=new RunInTransactionWithParamsDelegate(doDeleteSchemaByTarget);
			// The Guid travels boxed in the object array and is unboxed from list[0] in
			// doDeleteSchemaByTarget.
			run.Run(rd,new object[]{targetID});
			run.Dispose();
		}
		private static void doDeleteSchemaByTarget(params object[] list)
		{
			System.Guid targetID =(System.Guid)list[0];
            // Unlike Delete, this path calls only ParameterBindSchemaDB.DeleteSchemaByTarget and
            // none of the dependent cleanups.
            ParameterBindSchemaDB.DeleteSchemaByTarget(targetID);
		}
		//---------------------------------------结束-------------------------------------------------
		#endregion
		public float GetCalculateResult()
		{
			//根据此方案绑定的目标，获取每个参数的值，
			Hashtable hst=new Hashtable();
			Hashtable param=this.Parameters;
			// -1 marks a schema with no parameters available, kept apart from any value the
			// target's query returns.
			if(param==null)
				return -1;
			foreach(DictionaryEntry de in param)
			{
				string s=(string)de.Key;
				ParameterValue pv=(ParameterValue)de.Value;
				// Each value is turned into a string and stored under its parameter code before
				// the target's QueryResult reads the table.
				hst[s]=pv.Value.ToString();
			}
			float fp=this.OwnerTarget.QueryResult(hst);
			return fp;
		}
	}
}
