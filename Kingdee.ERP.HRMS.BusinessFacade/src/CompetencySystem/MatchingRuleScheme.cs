/*
 * Represents one matching-rule scheme record. Its ID, name, remark and creation date come from a
 * DataRow, either passed in or fetched by ID through MatchingRuleSchemeDB, and are written back
 * inside a RunInTransaction run. Save inserts for an instance built without data and updates
 * otherwise, and both paths refuse a name that MatchingRuleSchemeDB.IsNameExist reports. The Rules
 * XML becomes one MatchingRules record per row, each tied to this scheme's ID, and Delete removes
 * those records before the scheme row.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	public class MatchingRuleScheme
	{
		/// <summary>
		/// Holds the row the values were loaded from, or the row DoInsert added. DoUpdate writes
		/// into this row and saves its Table, so an update needs it set.
		/// </summary>
		DataRow _valueCache;
        /// <summary>
        /// True for an instance built without data until its first successful insert; Save uses it
        /// to choose DoInsert over DoUpdate.
        /// </summary>
        private bool _isNullInstance;
		
		private Guid _id;
		private string _name;
		private string _remark;
		private DateTime _createdate;
		private string _rules;


        public MatchingRuleScheme()
        {
            _isNullInstance =true;
        }

        public MatchingRuleScheme(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        public MatchingRuleScheme(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        void Initialize(Guid ID)
        {
            DataTable table = MatchingRuleSchemeDB.Instance.GetEntityData(ID.ToString());
            // An ID with no stored row fails here with ArgumentNullException instead of leaving
            // the fields empty.
            if (table.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = table.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Rules is not read from the row, so on a loaded instance it stays null until assigned.
        /// </summary>
        void Initialize(DataRow row)
        {
			_id = DbUtils.GetGuidValue(row["ID"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
        }

		/// <summary>
        /// 方案内码
		/// </summary>
		public Guid ID
		{
			get{return _id;}
			set{_id=value;}
		}
        /// <summary>
        /// 方案名称
        /// </summary>
		public string Name
		{
			get{return _name;}
			set{_name=value;}
		}
        /// <summary>
        /// 备注
        /// </summary>		
		public string Remark
		{
			get{return _remark;}
			set{_remark=value;}
		}
        /// <summary>
        /// 建立时间
        /// </summary>
		public DateTime CreateDate
		{
			get{return _createdate;}
			set{_createdate=value;}
		}
        /// <summary>
        /// 匹配规则
        /// </summary>
        public string Rules
        {
            get { return _rules; }
            set { _rules = value; }
        }

		public void Save()
		{
			RunInTransaction tx = new RunInTransaction();

            RunInTransactionDelegate method;            
            
            if (_isNullInstance)
            {
                method = new RunInTransactionDelegate(DoInsert);

            }
            else
            {
                method = new RunInTransactionDelegate(DoUpdate);
            }
			// DoInsert or DoUpdate runs through tx.Run, so the scheme row and its matching rules
			// are written in the same run.
			tx.Run(method);
			            			            
		}		
		
		public void Delete()
		{
            RunInTransaction tx = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(DoDelete);
            tx.Run(method);		
		}
		
		/// <summary>
		/// Parses Rules and saves one MatchingRules record per DATA/ROWGROUP/ROW element. The value
		/// attributes of a row's first three child nodes give the required level, real level and
		/// match GUIDs. A row with fewer than three children, no value attribute or a value that is
		/// not a GUID throws.
		/// </summary>
		void SaveMatching()
		{
			XmlDocument xdoc=new XmlDocument ();	
			xdoc.XmlResolver=null;
			xdoc.LoadXml(Rules);
			XmlNodeList rowList=xdoc.SelectNodes("DATA/ROWGROUP/ROW");
			if (rowList!=null)
			{
				XmlNodeList cellNodes;
				// One MatchingRules object is reused, and each row sets a new ID and all three
				// GUIDs on it before Save.
				MatchingRules matchRule=new MatchingRules();
				foreach(XmlNode  row in rowList)
				{
					cellNodes = row.ChildNodes;
					matchRule.ID=Guid.NewGuid();
					matchRule.SchemeID=this.ID;
					matchRule.ReqLevelID=new Guid(cellNodes[0].Attributes["value"].Value);
					matchRule.RealLevelID=new Guid(cellNodes[1].Attributes["value"].Value);
					matchRule.MatchID=new Guid(cellNodes[2].Attributes["value"].Value);					
					matchRule.Save();

				}
			}			
		}
		
        void DoInsert()
        {
			if(!MatchingRuleSchemeDB.IsNameExist(this.ID.ToString(),this.Name))
			{	
				DataTable table = MatchingRuleSchemeDB.Instance.EmptyTable;
				DataRow newRow = table.NewRow();
				CopyTo(newRow);
				table.Rows.Add(newRow);
				MatchingRuleSchemeDB.Instance.Save(table);                
				//保存匹配规则
				this.SaveMatching();
				// Caching the new row and clearing the flag makes a later Save on this instance
				// update instead of inserting again.
				_valueCache = newRow;
				_isNullInstance = false;
			}
			else
				throw new Exception (HRResource.GetResource("方案名称已经存在，保存失败！", "009004027483"));
	        
        }

        void DoUpdate()
        {
			Guid _ID=this.ID;
			if(!MatchingRuleSchemeDB.IsNameExist(_ID.ToString(),this.Name))
			{
				CopyTo(_valueCache);				
				MatchingRuleSchemeDB.Instance.Save(_valueCache.Table);
				//先删除以前的匹配规则,再保存现在的匹配规则
				if (this.Rules != null)
				{
					// Stored rules are replaced only when Rules was assigned. With Rules null, the
					// scheme's existing rules stay as they are.
					MatchingRulesDB.DeleteRulesByScheme(this.ID.ToString());
					this.SaveMatching();
				}
			}
			else
				throw new Exception (HRResource.GetResource("方案名称已经存在，保存失败！", "009004027483"));
        }

        void DoDelete()
        {
			Guid _ID=this.ID ;
			// Rule records are deleted first, then the scheme row, both within Delete's single
			// tx.Run call.
			MatchingRulesDB.DeleteRulesByScheme(_ID.ToString());
			MatchingRuleSchemeDB.Instance.Delete(this.ID.ToString());			
        }

        void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
			// Rules is not copied into the row; rule data lives only in the MatchingRules records.
			row["ID"]= DbUtils.GetNullValue(this.ID);
			row["Name"]= DbUtils.GetNullValue(this.Name);
			row["Remark"]= DbUtils.GetNullValue(this.Remark);
			row["CreateDate"]= DbUtils.GetNullValue(this.CreateDate);			
        }

		/// <summary>
		/// 获取全部能力匹配规则方案
		/// </summary>		
		public static DataTable GetList()
		{
			return MatchingRuleSchemeDB.GetList();
		}
	}
}
