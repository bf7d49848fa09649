/*
 * Wraps one row of the HR_TS_TargetType table as an object holding a code, a serial code and names
 * in three languages. An instance either loads its row by ID or takes an existing DataRow, and
 * copies the columns into fields. The parameterless constructor makes a new, unsaved instance
 * instead. Save and SaveWithTrans insert a new row on the first save; after that they copy the
 * fields back into the cached row and save its table. TypeName reads or writes one of the three
 * language fields, chosen from the lower-cased current culture name. Static helpers check whether
 * a type exists, list all types by serial code, and list the targets joined to one type.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// TargetType 的摘要说明。
	/// </summary>
	public class TargetType
	{		
		/// <summary>
		/// Row the fields were read from. DoUpdate writes changes back into it and saves its table,
		/// so it must be set before any update.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for instances built with no arguments and not yet inserted. Save and
		/// SaveWithTrans use it to choose insert over update.
		/// </summary>
		private bool _isNullInstance;
		private Guid _type_id;
		private string _serialcode;
		private string _code;
		private string _typename;
		private string _typename_cht;
		private string _typename_en;
		/// <summary>
		/// Lower-cased culture name, read once when the object is created, so a later culture
		/// change does not affect this instance.
		/// </summary>
		private string mLanguage = HRResource.GetCultureInfo().Name.ToLower();
		
		public TargetType()
		{
			_isNullInstance = true;

		}

		public TargetType(Guid Type_ID)
		{
			_isNullInstance = false;
			Initialize(Type_ID);
		}

		public TargetType(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#region 初始化实例
		/// <summary>
		/// 根据给定的类型ID，读取指标类型数据表的有关信息
		/// </summary>
		/// <param name="Type_ID">类型</param>
		private void Initialize(Guid Type_ID)
		{
			DataTable table = TargetTypeDB.Instance.GetEntityData(Type_ID.ToString());
			// An unknown ID yields no rows and is reported as ArgumentNullException.
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = table.Rows[0];		
			Initialize(_valueCache);
		}

		/// <summary>
		/// 初始化实例
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			_type_id = DbUtils.GetGuidValue(row["Type_ID"]);
			_serialcode = DbUtils.GetStringValue(row["SerialCode"]);
			_code = DbUtils.GetStringValue(row["Code"]);
			_typename = DbUtils.GetStringValue(row["TypeName"]);
			_typename_cht = DbUtils.GetStringValue(row["TypeName_cht"]);			
			_typename_en = DbUtils.GetStringValue(row["TypeName_en"]);			
		}

		#endregion
		#region Public Data members
		/// <summary>
		/// 类型ID
		/// </summary>
		public Guid Type_ID
		{
			get{ return _type_id;}
		}
		/// <summary>
		/// 序数码
		/// </summary>
		public string SerialCode
		{
			get{ return _serialcode;}
			set{_serialcode = value;}
		}
		/// <summary>
		/// 编码
		/// </summary>
		public string Code
		{
			get{ return _code;}
		}
		/// <summary>
		/// 类型名称简体
		/// </summary>
		private string TypeName_chs
		{
			get{ return _typename;}
			set{ _typename = value;}
		}
		/// <summary>
		/// 类型名称繁体
		/// </summary>
		private string TypeName_cht
		{
			get{ return _typename_cht;}
			set{ _typename_cht = value;}
		}

		/// <summary>
		/// 类型名称英文
		/// </summary>
		private string TypeName_en
		{
			get{ return _typename_en;}
			set{ _typename_en = value;}
		}

		/// <summary>
		/// 类型名称
		/// </summary>
		public string TypeName
		{
			get{
				// Matches exact names only. For example "en-us" is not "en", so it falls to the
				// default and returns the simplified Chinese name.
				switch(mLanguage)
				{	
					case "zh-chs":
						return TypeName_chs;
					case "zh-cht":
						return TypeName_cht;						
					case "en":
						return TypeName_en;
					default:
						return TypeName_chs;
				}				
			}
			// Writes to the same language field the getter reads, so the other two language fields
			// keep their values.
			set{
				switch(mLanguage)
				{
					case "zh-chs":
						TypeName_chs = value;
						break;
					case "zh-cht":
						TypeName_cht = value;
						break;															
					case "en":
						TypeName_en = value;
						break;
					default:
						TypeName_chs = value;
						break;						
				}
			}
		}
		#endregion

		#region 公共方法		
		/// <summary>
		/// 保存修改
		/// </summary>
		public void Save()
		{
			if (_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}

		/// <summary>
		/// 用事务的方式保存修改
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction runInTrans = new RunInTransaction();
			RunInTransactionDelegate dlg;
			// Same insert-or-update choice as Save, but the chosen step runs through a
			// RunInTransaction.
			if (_isNullInstance)
				dlg = new RunInTransactionDelegate(DoInsert);
			else
				dlg = new RunInTransactionDelegate(DoUpdate);
			runInTrans.Run(dlg);
			runInTrans.Dispose();
		}
		/// <summary>
		/// 删除实体
		/// </summary>
		public void Delete()
		{
			RunInTransaction runInTrans = new RunInTransaction();
			RunInTransactionDelegate dlg = new RunInTransactionDelegate(DoDelete);
			runInTrans.Run(dlg);
			runInTrans.Dispose();
		}
		/// <summary>
		/// 判断是否存在该实体
		/// </summary>		
		public static bool Exist(string fieldName,string fieldValue)
		{
			return TargetTypeDB.Instance.Exist(fieldName,fieldValue);			
		}

		/// <summary>
		/// 判断是否存在该实体
		/// </summary>		
		public static bool Exist(string[] fieldNames,string[] fieldValues)
		{
			return TargetTypeDB.Instance.Exist(fieldNames,fieldValues);			
		}
		#endregion 

		#region 私有方法
		/// <summary>
		/// 插入新记录
		/// </summary>
		private void DoInsert()
		{
			DataTable table = TargetTypeDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			TargetTypeDB.Instance.Save(table);
			// Keeping the new row and clearing the flag makes every later save take the update
			// path.
			_valueCache = row;
			_isNullInstance = false;
		}
		/// <summary>
		/// 更新实体
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			// Saves the row's whole owning table, not just this row.
			TargetTypeDB.Instance.Save(_valueCache.Table);
		}
		/// <summary>
		/// 删除方法
		/// </summary>
		private void DoDelete()
		{
			TargetTypeDB.Instance.Delete(Type_ID.ToString());
		}		
		/// <summary>
		/// 插入 或 更新 呈现给数据库
		/// </summary>
		/// <param name="row"></param>
		private void CopyTo(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException();
			// Each field goes through GetNullValue before it is stored. All six columns are
			// written on insert and update alike.
			row["Type_ID"] = DbUtils.GetNullValue(Type_ID);
			row["SerialCode"] = DbUtils.GetNullValue(SerialCode);
			row["Code"] = DbUtils.GetNullValue(Code);
			// The TypeName column always receives the simplified-name field, whatever the current
			// language.
			row["TypeName"] = DbUtils.GetNullValue(TypeName_chs);
			row["TypeName_cht"] = DbUtils.GetNullValue(TypeName_cht);			
			row["TypeName_en"] = DbUtils.GetNullValue(TypeName_en);			
		}
		#endregion

		
		/// <summary>
		/// 得到对应此类型的指标组
		/// </summary>
		public DataTable GetTargetsBelongTo()
		{
			string sql = 
				@"select tar.* from HR_TS_TargetType tt
					inner join HR_TS_Target tar on tt.Type_ID = tar.TargetTypeID
					where tt.Type_ID = ? order by tar.SerialCode asc";

			DataTable result;
			// The single "?" placeholder is bound to this instance's ID.
			DbUtils.RunSelectCommand(sql, out result, DbUtils.MakeGuidInParam("Type_ID", this._type_id));
			// Returns null rather than an empty table when the type has no targets.
			if(result.Rows.Count>0)
			   return result;
			else 
                return null;
		  
		}

		public static System.Collections.ArrayList GetAllTargetType()
		{
			string sql ="select * from HR_TS_TargetType order by SerialCode asc";
			DataTable result;
			DbUtils.RunSelectCommand(sql, out result);
			// Returns null rather than an empty list when the table has no rows.
			if(result.Rows.Count>0)
			{
				System.Collections.ArrayList _array_targetgrp = new System.Collections.ArrayList();
				for(int i=0;i<result.Rows.Count;i++)
				{
					// Rows wrapped this way are not new instances, so saving one of them updates
					// rather than inserts.
					TargetType oTargetType = new TargetType(result.Rows[i]);
					_array_targetgrp.Add(oTargetType);
				}
				return _array_targetgrp;

			}
			else 
				return null;
		}

	}
}
