/*
 * Represents one training material record backed by a DataRow, and keeps its class links and
 * attachment files in step with it. A parameterless instance counts as new, so Save runs DoInsert;
 * an instance built from an ID or a row runs DoUpdate. Both paths, like Delete, are handed to
 * RunInTransaction.Run. CopyTo moves the properties into the row before each write. The Classes
 * XML and the comma-separated DeletedFiles set by the caller are read only while saving. Delete
 * refuses while any class link still points at the material.
 */
#pragma warning disable 1591
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using System.Xml;

	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
	
	#region Entity Class

	public class TrainMaterial
	{
		#region Init
		/// <summary>
		/// Backing row, set by the ID and row constructors and by DoInsert; DoUpdate writes the
		/// properties back into it and saves its whole Table.
		/// </summary>
		private DataRow _valueCache;	
		
		/// <summary>
		/// True until the record has been written. Save reads it to choose DoInsert or DoUpdate,
		/// and DoInsert clears it so that a second Save updates the same row.
		/// </summary>
		private bool _isNullInstance;
		private string _name;
		private string _brief;
		private Guid _id;
		private DateTime _publicdate;
		
		// 用于记录删除的附件ID
		private string _deletedfiles;
		// 暂存课程
		private string _classes;


		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainMaterial()
		{
			_isNullInstance = true ;
		}
		/// <summary>
		/// TrainMaterial构造函数，从数据库中自动生成数据对象
		/// </summary>
		/// <param name="ID"></param>
		public TrainMaterial(Guid ID)
		{
			_isNullInstance = false;			
			Initialize(ID);
			
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="row"></param>
		public TrainMaterial(DataRow row)
		{
			_isNullInstance = false;			
			_valueCache = row;		
			
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			DataTable dt = TrainMaterialDB.Instance.GetEntityData(ID.ToString());
			if(dt.Rows.Count == 0)
			{
				// An ID with no stored row fails here with ArgumentNullException instead of
				// leaving a half-filled object.
				throw new ArgumentNullException() ;
			}

			_valueCache = dt.Rows[0];
			
			// 这句话把dttable构建成对你数据对象属性
			Initialize(_valueCache);
		}

		/// <summary>
		/// 初始化本对象
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			// The columns read here must match the ones CopyTo writes, or a property is lost on
			// the next update.
			_name=DbUtils.GetStringValue(row["Name"]);
			_brief=DbUtils.GetStringValue(row["Brief"]);
			_id=DbUtils.GetGuidValue(row["ID"]);
			_publicdate=DbUtils.GetDateTimeValue(row["PublicDate"]);

		}
		
		/// <summary>
		/// 资料名称
		/// </summary>
		public string Name
		{ 
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}   
		
		/// <summary>
		/// 简介
		/// </summary>
		public string Brief
		{ 
			get
			{
				return this._brief;
			}
			set
			{
				this._brief = value;
			}
		}   
		
		/// <summary>
		/// 课程资料ID
		/// </summary>
		public Guid ID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}   
		
		/// <summary>
		/// 上传日期
		/// </summary>
		public DateTime PublicDate
		{
			get
			{
				return this._publicdate;
			}
			set
			{
				this._publicdate = value;
			}
		}

		/// <summary>
		/// 已删除的文件
		/// </summary>
		public string DeletedFiles
		{
			get
			{
				return this._deletedfiles;
			}
			set
			{
				this._deletedfiles = value;
			}
		}

		/// <summary>
		/// 课程
		/// </summary>
		public string Classes
		{
			get
			{
				return this._classes;
			}
			set
			{
				this._classes = value;
			}
		}


		#endregion
		
		#region Method

		/// <summary>
		/// 保存
		/// </summary>
		public void Save()
		{						
			Kingdee.ERP.HRMS.Common.RunInTransaction trans = new Kingdee.ERP.HRMS.Common.RunInTransaction(); 
			Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runMet; 

			if(_isNullInstance == true )
			{
	            runMet= new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
                runMet = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.DoUpdate);
			}
			
			// 执行该代理指向的函数
			trans.Run (runMet);			
		}

		/// <summary>
		/// 删除
		/// </summary>
		public void Delete()
		{			
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate runMet;
			runMet = new RunInTransactionDelegate(this.DoDelete); 
			// 执行该代理指向的函数
			trans.Run (runMet);	
		}
		#endregion
		
		#region Private Method
		// 保存课程
		private void SaveClass()
		{
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			// Classes must hold well-formed XML before every Save; null or empty text makes
			// LoadXml throw and aborts the save. The null XmlResolver keeps LoadXml from fetching
			// external DTDs or entities.
			xml.LoadXml(this.Classes);
			XmlNodeList list = xml.SelectNodes("DATA/ROWGROUP/ROW");
			if (list != null)
			{
				// One ClassMaterial is reused for every row. ID is renewed on each pass, so each
				// Save writes a new link whose class ID is the value attribute of the row's first
				// child.
				ClassMaterial classMaterial = new ClassMaterial();

				foreach (XmlNode row in list)
				{
					XmlNodeList items = row.ChildNodes;
					classMaterial.ID = Guid.NewGuid();
					classMaterial.MaterialID = this.ID;
					classMaterial.ClassID = new Guid(items[0].Attributes["value"].Value);
					classMaterial.Save();
				}
			}
		}
		// 删除附件
		private void DeleteFile()
		{
			if (this.DeletedFiles != "")
			{
				// Empty pieces are skipped, so "a,,b," deletes only a and b. An empty DeletedFiles
				// deletes nothing, but it must not be null when DoUpdate runs.
				string[] files = this.DeletedFiles.Split(new char[] { ',' });
				foreach (string f in files)
				{
					if (f != "")
					{
                        AttachmentFileDB.Delete(f);
					}
				}
			}
		}

		/// <summary>
		/// 添加
		/// </summary>
		private void DoInsert()
		{
            // The name check comes before any write, so a clash leaves no partial row behind.
            if (TrainMaterialDB.IsNameExist(this.ID.ToString(), this.Name))
            {
                throw new Exception(HRResource.GetResource("资料名称已经存在，保存失败！", "009004026848"));
            }
			DataTable dt = TrainMaterialDB.Instance.EmptyTable;

			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);

			TrainMaterialDB.Instance.Save(dt);
			// Keeping the saved row lets a later Save go through DoUpdate against it.
			_valueCache = row;
			_isNullInstance = false;
			// 保存课程资料与课程关联数据
			SaveClass();			
		}

		/// <summary>
		/// 修改
		/// </summary>
		private void DoUpdate()
		{
            if (TrainMaterialDB.IsNameExist(this.ID.ToString(), this.Name))
            {
                throw new Exception(HRResource.GetResource("资料名称已经存在，保存失败！", "009004026848"));
            }

			// The row is updated first. The old class links are then removed before SaveClass
			// re-adds them from Classes, so the stored links end up exactly as the XML lists them
			// instead of accumulating.
			CopyTo(this._valueCache);			
			TrainMaterialDB.Instance.Save(this._valueCache.Table);
				
			// 删除以前保存的课程资料与课程关联数据
			ClassMaterialDB.DeleteClassByMaterial(this.ID.ToString());
			// 删除附件
			DeleteFile();
			// 保存课程资料与课程关联数据
			SaveClass();

		}

		/// <summary>
		/// 删除
		/// </summary>
		private void DoDelete()
		{
            // Any remaining class link blocks deletion. Otherwise attachments are removed first
            // and the material row last.
            if (ClassMaterialDB.GetListByMaterial(ID.ToString()).Rows.Count > 0)
            {
                throw new Exception("资料被课程引用，删除失败！");
            }
            AttachmentFileDB.DeleteFileByMaterial(this.ID.ToString());
			
			// 删除课程资料
			TrainMaterialDB.Instance.Delete(this.ID.ToString());
			
		}
	
		// 数据赋值
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}	
	    
			row["Name"]=DbUtils.GetNullValue(this.Name);
	    
			row["Brief"] = DbUtils.GetNullValue(this.Brief);

			row["ID"] = DbUtils.GetNullValue(this.ID);

			row["PublicDate"] = DbUtils.GetNullValue(this.PublicDate);
	    
		}
		#endregion
		
		#region Static method

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="sort"></param>
		/// <returns></returns>
		static public DataTable GetList(string condition, string sort)
		{
			return TrainMaterialDB.GetList(condition, sort);
		}
		
		#endregion
		
	}
	#endregion

}
