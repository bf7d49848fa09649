/*
 * Maps one row linking a class to a channel with an integer type onto an object and writes it back
 * through ClassChannelDB. An instance made with no arguments inserts on Save. One built from an ID
 * or a DataRow keeps that row and, on Save, copies its properties into it and saves its table.
 * Delete removes by ID inside a RunInTransaction, and SaveList turns an XML channel list into one
 * inserted row per ROW element.
 */
using System;
using System.Data ;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.HRMS.Data ;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB ;
using System.Xml ;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem   {
	
	/// <summary>
	/// ClassChannel object 
	/// </summary>

	
	public class ClassChannel {

		#region private memebers	
		
		/// <summary>
		/// Row the values were loaded from; DoUpdate writes the properties back into it and saves
		/// its table, and only the ID and DataRow constructors set it.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for instances made by the no-argument constructor; Save uses it to choose
		/// insert over update, and nothing in this class clears it.
		/// </summary>
		private bool _isNullInstance;		
		
		
		private Guid _id;
		private Guid _classid;
		private Guid _channelid;
		private int _type;
	    
		#endregion

		#region constructor 
	
		/// <summary>
		/// 构造一个新的ClassChannel空引用Null实例
		/// </summary>
		public ClassChannel()
		{
			_isNullInstance = true;
		}
		/// <summary>
		/// 构造一个新的ClassChannel对象实例
		/// </summary>
		/// <param name="ID">主键</param>
		public ClassChannel( Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID) ;
		}
		/// <summary>
		/// 使用Reader数据行构造一个对象
		/// </summary>
		public ClassChannel( DataRow row)
		{	
			_isNullInstance = false;
			
			_valueCache = row ;
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// 使用数据库构造
		/// </summary>
		private void Initialize( Guid ID)
		{
			DataTable aDataTable = ClassChannelDB.Instance.GetEntityData( ID.ToString()) ;
			if(aDataTable.Rows.Count==0)	{
				// A missing row is reported as ArgumentNullException rather than an empty object,
				// so callers loading an ID that may not exist must catch it.
				throw new ArgumentNullException();
			}
			_valueCache = aDataTable.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// 使用Reader数据行构造
		/// </summary>
		private void Initialize( DataRow row)
		{
			_id = DbUtils.GetGuidValue(row[@"ID"]);
			_classid = DbUtils.GetGuidValue(row[@"ClassID"]);
			_channelid = DbUtils.GetGuidValue(row[@"ChannelID"]);
			_type = DbUtils.GetInt32Value(row[@"Type"]);
		}
		#endregion
		
		#region published attributes
		
		public Guid ID{
			get {return _id;}
			set {_id = value ;}
		}
		
		public Guid ClassID{
			get {return _classid;}
			set {_classid = value ;}
		}
		
		public Guid ChannelID{
			get {return _channelid;}
			set {_channelid = value ;}
		}
		
		public int Type{
			get {return _type;}
			set {_type = value ;}
		}
		#endregion

		/// <summary>
		/// 保存ClassChannel对象
		/// </summary>
		public void Save()
		{		
			if(_isNullInstance) {
				DoInsert();
				return;
			}
			DoUpdate() ;
		}
		
				/// <summary>
		/// 删除ClassChannel对象
		/// </summary>
		public void Delete()
		{
			RunInTransaction runner=new RunInTransaction();
			RunInTransactionDelegate aDelegate = new RunInTransactionDelegate(DoDelete) ;
			runner.Run(aDelegate);
		}
			
		
		#region 数据库操作函数:DB开头
		
		/// <summary>
		/// 插入一个新对象
		/// </summary>
		private void DoInsert()
		{
			DataTable aDataTable = ClassChannelDB.Instance.EmptyTable;
			DataRow row = aDataTable.NewRow();
			CopyTo(row);
			aDataTable.Rows.Add(row);
			ClassChannelDB.Instance.Save(aDataTable);
		}
		
		/// <summary>
		/// Update一个对象, 当在一次事务中对多个对象进行操作时,将对象数据全部更新,适用append update delete等使用时机
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			ClassChannelDB.Instance.Save(_valueCache.Table);	
	
		}
		
		/// <summary>
		/// 删除一个对象
		/// </summary>
		private void DoDelete()
		{
			// Deletes by the current ID property, so changing ID before Delete targets a different
			// row.
			ClassChannelDB.Instance.Delete(ID.ToString());
		}
		
		/// <summary>
		/// 复制数据到数据行
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row==null)
				throw new ArgumentNullException();
			row["ID"] = DbUtils.GetNullValue(ID) ;
			row["ClassID"] = DbUtils.GetNullValue(ClassID) ;
			row["ChannelID"] = DbUtils.GetNullValue(ChannelID) ;
			row["Type"] = DbUtils.GetNullValue(Type) ;
		}
		
		#endregion		
		#region public  function
		public static DataTable GetChannelListByClass(string classId) {
			return ClassChannelDB.GetChannelListByClass(classId);
		}
		public static DataTable GetChannelListByActivityClass(string activityClassId,int type) {
			return ClassChannelDB.GetChannelListByActivityClass(activityClassId, type);
		}
		#endregion
		#region public static function
		public static void SaveList(Guid activityClassID, string channels, int type) {
			if (channels == "" || channels == null) {
				return;
			}
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver set, the document is parsed without fetching external resources
			// such as DTDs.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(channels);
			XmlNodeList nodeList = xmlDoc.SelectNodes("DATA/ROWGROUP/ROW");
			if (nodeList != null) {
				// One instance is reused for every row; since DoInsert leaves _isNullInstance
				// true, each Save inserts a new row with the fresh ID set just below.
				ClassChannel classChannel = new ClassChannel();
				foreach (XmlNode node in nodeList) {
					XmlNodeList cells = node.ChildNodes;
					classChannel.ID = System.Guid.NewGuid();					
					// The channel Guid comes from the value attribute of the first child of each
					// ROW, giving one link of activityClassID to that channel with the given type;
					// a missing cell or attribute or a malformed Guid throws and stops the loop,
					// with earlier rows already saved.
					classChannel.ChannelID = new Guid(cells[0].Attributes["value"].Value);
					classChannel.ClassID = activityClassID;
					classChannel.Type = type;
					classChannel.Save();
				}
			}
		}
		#endregion

	}//end of class
}
