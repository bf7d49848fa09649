/*
 * Loads, validates, creates, renumbers and deletes entries of a tree-shaped custom dictionary kept
 * in HR_F7_Item, and maintains their links in HR_F7_itemRef. The tree lives in the dot-separated
 * code: an entry's parent is the code before its last dot, and a subtree is found with LIKE
 * 'code.%' within the same class and owner. An instance is filled by ID, by code or from a DataRow
 * through IntiItem, and the instance methods work on that loaded state. Create, update, delete and
 * relinking run their Do* worker inside a JobTransaction, and those workers also keep FLevel and
 * the parent's FDetail leaf flag current.
 */
using System;
using System.Data;
using System.Data.OleDb;


using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.WebUtils;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// F7自定义数据字典接口。
	/// </summary>
	public class FItem
	{
        /// <summary>
        /// Key of the loaded row. It stays Guid.Empty for a blank object, and IntiItem() uses that
        /// to decide between lookup by ID and lookup by code.
        /// </summary>
        protected Guid m_itemID;
        private string m_itemClassID ;
        private string m_itemOwnerID;
        /// <summary>
        /// Starts as "" so FName is not null on a blank object; the other string fields stay null
        /// until a row is loaded.
        /// </summary>
        private string m_itemName = "";
        private string m_itemNumber;
        private int m_itemLevel;
        private string m_itemParentID;
        private string m_itemFullName;
        private string m_itemRemark;
        /// <summary>
        /// 1 marks a leaf and 0 an entry with children: DoCreateItem inserts new rows with 1 and
        /// sets the parent to 0.
        /// </summary>
        private int m_itemIsDetail;
        private int m_itemIsDeleted;
		/// <summary>
		/// Set only when a constructor receives Guid.Empty or an empty code; no row is read in that
		/// case. Exposed as NullObj.
		/// </summary>
		private bool m_newObj;

        #region  Public Method

		/// <summary>
		///  F7自定义数据字典初始化接口
		/// </summary>
       public FItem()
        {}


		/// <summary>
		///  F7自定义数据字典初始化接口
		/// </summary>
		/// <param name="itemID">数据字典ID</param>
        public FItem(Guid itemID)
        {
            // A non-empty ID loads the row at once, and IntiItem throws when no row has that ID.
            m_itemID  = itemID;
            if (!m_itemID.Equals(Guid.Empty))
            {
                IntiItem();
            }
            else
            {
                m_newObj = true;
            }
        }


		/// <summary>
		///  F7自定义数据字典初始化接口
		/// </summary>
		/// <param name="itemNumber">数据字典代码</param>
        public FItem(string itemNumber)
        {
            m_itemNumber = itemNumber;
            // A null code throws NullReferenceException here. An empty code gives a blank object;
            // any other code must match a row or IntiItem throws.
            if (!m_itemNumber.Equals(string.Empty))
            {
                IntiItem();
            }
            else
            {
                m_newObj = true;
            }
        }



        public FItem(DataRow dataRow)
        {
            // Builds the object straight from a row that is already fetched, without a database
            // query; FItemID must parse as a Guid. m_newObj stays false.
            m_itemID = new Guid(dataRow["FItemID"].ToString());
            m_itemNumber = dataRow["FNumber"].ToString();
            IntiItem(dataRow);
        }

        public bool NullObj
        {
            get { return m_newObj; }
        }

        #endregion
        #region Private Method
        /// <summary>
        /// Copies every column into the fields. A DBNull column turns into "" through ToString, so
        /// a root entry ends up with FItemParentID "". The integer columns pass 0 to GetInt32Value
        /// as the fallback value.
        /// </summary>
        private void IntiItem(DataRow item)
        {
            m_itemID = new Guid(item["FItemID"].ToString());
            m_itemNumber = item["FNumber"].ToString();
            m_itemClassID = item["FItemClassID"].ToString();
            m_itemOwnerID = item["FItemOwnerID"].ToString();
            m_itemName = item["FName"].ToString();
            m_itemParentID = item["FParentID"].ToString();
            m_itemLevel = DbUtils.GetInt32Value(item["FLevel"].ToString(), 0);
            m_itemIsDeleted = DbUtils.GetInt32Value(item["FDeleted"].ToString(), 0);
            m_itemIsDetail = DbUtils.GetInt32Value(item["FDetail"].ToString(), 0);
            m_itemRemark = item["FRemark"].ToString();
            m_itemFullName = item["FFullName"].ToString();
        }

        /// <summary>
        /// Looks the row up by ID when one is set and by code otherwise, then uses the first row
        /// returned. If neither key is set, or no row matches, it throws, so a constructor never
        /// returns an object that is only half filled.
        /// </summary>
        private void IntiItem()
        {
			DbInfo dbInfo = new DbInfo();
            DataTable dt = null;
            string sqlcom ="";

            if(m_itemID != Guid.Empty)
            {
                sqlcom = @"select * from HR_F7_Item 
                            where FItemID = ?";
                dbInfo.RunSelectCommand(sqlcom, out dt, 
                    DbUtils.MakeGuidInParam("FItemOwnerID", m_itemID));
            }
            else if (m_itemNumber != string.Empty)
            {
                sqlcom = @"select * from HR_F7_Item 
                            where FNumber = ?";
                dbInfo.RunSelectCommand(sqlcom, out dt,
                    DbUtils.MakeNVarCharInParam("FNumber", m_itemNumber, 80));
            }
            else
            {
                dt = null;
            }

            if(null != dt && dt.Rows.Count > 0)
            {   
                DataRow itemRow = dt.Rows[0];
                IntiItem(itemRow);
            }
            else
            {
                throw new Exception("Fitem is not exists!");
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal: O'Neil becomes
        /// O''Neil. Null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the LIKE wildcards in brackets so a code is matched literally: "A_1" becomes
        /// "A[_]1". '[' is replaced first; otherwise the brackets added for % and _ would be
        /// escaped again.
        /// </summary>
        private static string SqlLikeText(string value)
        {
            return SqlText(value).Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Finds an entry by code within one class and owner. Both IDs must be Guid strings or new
        /// Guid throws FormatException, and the method throws when no row matches.
        /// </summary>
        private static FItem GetItemByNumber(string number, string itemClassID, string itemOwnerID)
        {
            DbInfo dbInfo = new DbInfo();
            DataTable dt = null;
            dbInfo.RunSelectCommand(@"select * from HR_F7_Item 
                            where FNumber = ? and FItemClassID = ? and FItemOwnerID = ?", out dt,
                DbUtils.MakeNVarCharInParam("FNumber", number, 80),
                DbUtils.MakeGuidInParam("FItemClassID", new Guid(itemClassID)),
                DbUtils.MakeGuidInParam("FItemOwnerID", new Guid(itemOwnerID)));
            if (null == dt || dt.Rows.Count == 0)
            {
                throw new Exception("Fitem is not exists!");
            }
            return new FItem(dt.Rows[0]);
        }
        #endregion

        #region Property
        public Guid ItemID 
        {
            get{ return m_itemID;}
        }

        public string FItemClassID 
        {
            get{ return m_itemClassID;}
        }
        public string FItemOwnerID
        {
            get{ return this.m_itemOwnerID;}
        }

        public string FItemParentID
        {
            get{ return this.m_itemParentID;}
        }

        public string FName
        {
            get{  return this.m_itemName;}
        }
        public string FNumber
        {
            get{ return this.m_itemNumber;}
        }
        
        public int FDetail
        {
            get{ return this.m_itemIsDetail;}
        }
        public int FLevel
        {
            get{ return this.m_itemLevel;}
        }
        public int FDeleted
        {
            get{ return this.m_itemIsDeleted;}
        }
        public string FRemark
        {
            get{ return this.m_itemRemark;}
        }

        /// <summary>
        /// Last segment of the code: "01.02.03" gives "03".
        /// </summary>
        public string SubItemNumber
        {
            get
            {
                string temp ="";
                return GetSubItemNumber(this.FNumber,out temp);
            }
        }

        /// <summary>
        /// Code without its last segment: "01.02.03" gives "01.02", and a root code gives "".
        /// </summary>
        public string ParentItemNumber
        {
            get
            {
                string parentNumber = "";
                GetSubItemNumber(this.FNumber,out parentNumber);
                return parentNumber;
            }

        }

        /// <summary>
        /// Builds a new FItemClass on each access; FItemClassID must parse as a Guid.
        /// </summary>
        public FItemClass FItemClass
        {
            get { return new FItemClass(new Guid(this.FItemClassID));}
        }

        #endregion

        #region Static

        /// <summary>
        /// True when the count is above 0 for this code among entries of this owner whose class has
        /// the given key.
        /// </summary>
        public static bool IsExistsNumber(string number, Guid ownerID, string fItemClassKey)
        {
            string strSql = @"select count(*) from HR_F7_Item 
                            join HR_F7_Itemclass  on HR_F7_Itemclass.FItemClassID=HR_F7_Item.FItemClassid
                            where HR_F7_Itemclass.FItemClassKey = ? 
                            and HR_F7_Item.FItemOwnerID= ?  and HR_F7_Item.FNumber = ?                            
                            ";
			DbInfo dbInfo = new DbInfo();
            object count =dbInfo.RunScalarCommand(strSql,
                DbUtils.MakeNVarCharInParam("FItemClassKey", fItemClassKey, 80),
                DbUtils.MakeGuidInParam("FItemOwnerID", ownerID),
                DbUtils.MakeNVarCharInParam("FNumber", number, 80));

            if (DbUtils.GetInt32Value(count) <= 0)
            {
                return false;
            }
             
            return true;
        }

        /// <summary>
        /// Same check as IsExistsNumber, but it matches on FName.
        /// </summary>
        public static bool IsExistsName(string name, Guid ownerID, string fItemClassKey)
        {
            string strSql = @"select count(*) from HR_F7_Item 
                            join HR_F7_Itemclass  on HR_F7_Itemclass.FItemClassID=HR_F7_Item.FItemClassid
                            where HR_F7_Itemclass.FItemClassKey = ? 
                            and HR_F7_Item.FItemOwnerID= ?  and HR_F7_Item.Fname = ?                            
                            ";
			DbInfo dbInfo = new DbInfo();
			object count =dbInfo.RunScalarCommand(strSql, 
                DbUtils.MakeNVarCharInParam("FItemClassKey", fItemClassKey, 80),
                DbUtils.MakeGuidInParam("FItemOwnerID", ownerID),
                DbUtils.MakeNVarCharInParam("Fname", name, 80));

            if (DbUtils.GetInt32Value(count) <= 0)
            {
                return false;
            }
             
            return true;
        }

        /// <summary>
        /// False when the last segment is empty, which happens when the code ends with a dot
        /// ("01.") or is empty.
        /// </summary>
        public static bool IsValidSubNumber(string number)
        {
            string parentNumber = "";
            string temp = GetSubItemNumber(number, out parentNumber);
            if (temp != "")
            {
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns the resource message of the first one that
        /// fails, or the string "true" when all pass. The name and code duplicate checks are
        /// skipped when the value is unchanged, so an edit that keeps the same name or code passes.
        /// </summary>
        public static string CheckData(string name, string oldName, string number,string oldNumber, Guid ownerID, string fItemClassKey)
        {
            string parentNumber = "";
            GetSubItemNumber(number, out parentNumber);
            // A root code has no parent to check; for a child code such as "01.02", "01" must
            // already exist for this owner and class key.
            if (parentNumber != "" && !IsExistsNumber(parentNumber, ownerID, fItemClassKey))
            {
                return HRResource.GetResource("上级代码在数据库中不存在，请重新输入！", "009004027489");
            }

            if ( name != oldName && IsExistsName(name, ownerID, fItemClassKey))
            {
                return HRResource.GetResource("该名称在数据库中已经存在，请重新输入！", "009004027490");
            }

            if( number!=oldNumber && IsExistsNumber(number, ownerID, fItemClassKey))
            {
                return HRResource.GetResource("该代码在数据库中已经存在，请重新输入！", "009004027491");
            }

            if(!IsValidSubNumber(number))
            {
                return  HRResource.GetResource("该代码输入有误，最后一个字符不能为点号！", "009004027492");
            }
            return "true";            
        }

        /// <summary>
        /// Returns "" when no class has this key, and DoCreateItem then creates one.
        /// </summary>
        public static string GetItemClassID(string fItemClassKey)
        {
            string sql = "Select FItemClassID from HR_F7_ItemClass WHERE FItemClassKey = ?";
			DbInfo dbInfo = new DbInfo();
            object itemClassId =dbInfo.RunScalarCommand(sql,
                DbUtils.MakeNVarCharInParam("FItemClassKey", fItemClassKey, 80));
            if (itemClassId != null && itemClassId.ToString() != "")
            {
                return itemClassId.ToString();
            }
            return "";
        }



        /// <summary>
        /// Runs DoCreateItem in a JobTransaction. The argument order here must match the list
        /// indexes that DoCreateItem reads. The result is the new item's ID or a resource error
        /// message.
        /// </summary>
        public static string CreateItem(string name, string number, string remark,  Guid ownerID, string fItemClassKey)
        {
            FItem item = new FItem();
            RunInTransactionWithParamsReturnString method =
                new RunInTransactionWithParamsReturnString(item.DoCreateItem);
            JobTransaction tran = new JobTransaction();

            return tran.RunInTransaction(method, name, number, remark, ownerID, fItemClassKey);
        }


        /// <summary>
        /// Runs DoRefItem in a transaction to move, add or remove the link of one reference.
        /// </summary>
        public static string RefItem(Guid newItemID, Guid oldItemID, Guid itemRefID)
        {
            FItem item = new FItem();
            RunInTransactionWithParamsReturnString method =
                new RunInTransactionWithParamsReturnString(item.DoRefItem);
            JobTransaction tran = new JobTransaction();

            return tran.RunInTransaction(method, newItemID, oldItemID, itemRefID);
        }

        /// <summary>
        /// Guid.ToString gives 36 characters, so both strings are non-empty and the delete runs for
        /// any input, Guid.Empty included.
        /// </summary>
        public static void DeleteRefItem(Guid itemID, Guid itemRefID)
        {
			DbUpdate dbUpdate = new DbUpdate();
            string sfItemID = itemID.ToString();
            string sFRefID = itemRefID.ToString();

            if (sfItemID != "" && sFRefID != "")
            {
                string sql = "Delete from HR_F7_itemRef where FitemId='" + sfItemID + "' And FRefId='" + sFRefID + "'";
                dbUpdate.RunCommand(sql);
            }

        }
        /// <summary>
        /// Trace for "01.02.03": the split gives ["01","02","03"], the last segment is "03", and
        /// the parent is Substring(0, 8-2-1=5), which is "01.02". "01" gives parent "". "01." gives
        /// the segment "" and the parent "01". A null code throws.
        /// </summary>
        public static string GetSubItemNumber(string fItemNumber, out string parentItemNumber)
        {
            string[] splitNumber = fItemNumber.Split('.');
            string subNumber = splitNumber[splitNumber.Length - 1];
           
            
            if (splitNumber.Length != 1)
            {
                parentItemNumber = fItemNumber.Substring(0, fItemNumber.Length - subNumber.Length - 1);
            }
            else
            {
                parentItemNumber = "";
            }           
            return subNumber;
        }

        #endregion


        /// <summary>
        /// The object must be loaded: DoUpdateItem reads its current code, class, owner, parent and
        /// level.
        /// </summary>
        public string UpdateItem(string name, string number, string remark)
        {
            RunInTransactionWithParamsReturnString  method =
                                 new RunInTransactionWithParamsReturnString(this.DoUpdateItem);
            JobTransaction tran = new JobTransaction();

            return tran.RunInTransaction(method, name, number, remark);
        }

        /// <summary>
        /// Removes the loaded entry, its whole subtree and their links in one transaction.
        /// </summary>
        public string DeleteItem()
        {
            RunInTransactionReturnString method =
                new RunInTransactionReturnString(this.DoDeleteItem);
            JobTransaction tran = new JobTransaction();

            return tran.RunInTransaction(method);
        }

        public void DeleteRefItem(Guid itemRefID)
        {
			DbUpdate dbUpdate = new DbUpdate();
            string sfItemID = ItemID.ToString();
            string sFRefID = itemRefID.ToString();

            if (sfItemID != "" && sFRefID != "")
            {
                string sql = "Delete from HR_F7_itemRef where FitemId='" + sfItemID + "' And FRefId='" + sFRefID + "'";
                dbUpdate.RunCommand(sql);
            }

        }
        #region   Private Method

        /// <summary>
        /// Counts the rows whose code starts with itemNumber followed by a dot: "01" matches
        /// "01.02" and "01.02.03" but not "011".
        /// </summary>
        private bool IsExistsSubItems(string itemNumber, string itemClassID, string itemOwnerID)
        {
            string strSql = "Select count(*) from HR_F7_Item where Fnumber Like '" + SqlLikeText(itemNumber) 
                + ".%'  AND FItemClassID = '" + SqlText(itemClassID) + "'" +
                    "AND FItemOwnerID = '" + SqlText(itemOwnerID) + "'";
			DbInfo dbInfo = new DbInfo();
			object count =dbInfo.RunScalarCommand(strSql);
            if ( 0 >= DbUtils.GetInt32Value(count))
            {
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// The list holds name, number, remark, owner ID and class key, in the order CreateItem
        /// passes them.
        /// </summary>
        private string DoCreateItem(params object[] list)
        {
            string name = list[0].ToString();
            string number = list[1].ToString();
            string remark = list[2].ToString();
            Guid ownerID = new Guid(list[3].ToString());
            string fItemClassKey = list[4].ToString();

            string fItemClassID = GetItemClassID(fItemClassKey);

            // When the class key is unknown, a class row is created on the fly with a new ID and
            // the CustomF7Table table name.
            if (fItemClassID == "")
            {
                Guid ggg = Guid.NewGuid();
                fItemClassID = ggg.ToString();
                // IndexOf > 0 requires "group" after the first character; a key that starts with
                // "group" gets the query-scheme label.
                string menumtype = fItemClassKey.IndexOf("group")>0 ?"查询群组":"查询方案";
                string sql2 = @"
	                                        INSERT INTO HR_F7_ItemClass([FItemclassID],[FItemclassKey] ,[FNumber],[FName],[FName_Cht],[FName_en],
	                                        [FSQLTableName],[FTableID],[FIndex],[FIsSystem],[FRemark])
		                                        VALUES('" + fItemClassID + @"','" + SqlText(fItemClassKey) + @"','fItemClassKey" + menumtype + @"','','','','CustomF7Table',null,1,0,'')";
                DbUtils.RunCommand(sql2);
            }

            Guid fItemID = Guid.NewGuid();
            string ffItemID = fItemID.ToString();

            string sfNumber = number;
            string sfItemOwnerID = ownerID.ToString();
            string FName = name;
            string sfRemark = remark;
            string fParentID;
            string parentNumber="";
            // An empty last segment rejects a code that ends with a dot.
            string tempNumber = GetSubItemNumber(sfNumber, out parentNumber);//检测代码中是否有误
            if (tempNumber == "")
            {
                return HRResource.GetResource("错误的代码输入！", "009004027493");
            }

            int fLevel;
            int parentIsDetail;
            if (parentNumber != "")
            {
                // Throws when no entry has the parent code, which aborts the transaction. The
                // parent lookup is limited to this owner and class.
                FItem parentItem = GetItemByNumber(parentNumber, fItemClassID, sfItemOwnerID);
                // Stored already quoted so it can drop straight into VALUES and into the WHERE
                // below; for a root entry it is the unquoted literal null.
                fParentID = "'" + parentItem.ItemID + "'";
                fLevel = parentItem.FLevel + 1;
                parentIsDetail = parentItem.FDetail;
            }
            else
            {
                fParentID = "null";
                fLevel = 1;
                parentIsDetail = 0;
            }
            
            // A new entry is always inserted as a leaf (FDetail 1) and not deleted (FDeleted 0),
            // one level below its parent.
            string strSql = @"INSERT INTO [HR_F7_Item]([FItemID], [FItemclassID],[FItemOwnerID], [FNumber], [FName], 
                                    [FParentID],[FLevel], [FDetail], [FDeleted], [FRemark])
                        VALUES('" + ffItemID + "','" + fItemClassID + "','" + sfItemOwnerID + "','" + SqlText(sfNumber) + "','" + SqlText(FName) + "',"
                        + fParentID + "," + fLevel + ",1,0,'" + SqlText(sfRemark) +"')";

            DbUtils.RunCommand(strSql);

            // fLevel > 1 only when a parent was found. A parent that was a leaf gains a child, so
            // its flag is cleared.
            if (fLevel > 1&& parentIsDetail == 1)
            {
                strSql = "UPDATE HR_F7_Item SET FDetail=0 WHERE FItemID=" + fParentID;
                DbUtils.RunCommand(strSql);
            }


            // Success returns the new ID as a string. A failure returns a resource message
            // instead, so callers must tell the two apart.
            return ffItemID;
        
        }

        /// <summary>
        /// The list holds name, number and remark. sfGetNumber receives the parent part of the new
        /// code.
        /// </summary>
        private string DoUpdateItem(params object[] list)
        {
            string name = list[0].ToString();
            string number = list[1].ToString();
            string remark = list[2].ToString();
            DbUpdate dbUpdate = new DbUpdate();
            string sql;
            string sFName = name;
            string sfNumber = number;
            string sfGetNumber="";
            string sfParentID = "";
            // An empty last segment rejects a code that ends with a dot, before anything is
            // written.
            string tempNumber = GetSubItemNumber(sfNumber, out sfGetNumber);
            if (tempNumber == "")
            {
                return HRResource.GetResource("错误的代码输入！", "009004027493");
            }
            string sfRemark = remark;
            int fLevel = 1;
            string fItemClassID;
            string fItemClassKey;
            string fItemOwnerID;
            string fItemParentID;

            string fNumber;
            string newParental="";
            int intOldLevel;

            Guid fItemID = this.ItemID;
            string ffItemID = fItemID.ToString();
            fNumber = this.FNumber;
            fItemClassID = this.FItemClassID;
            fItemClassKey = this.FItemClass.FItemClassKey;
            fItemOwnerID = this.FItemOwnerID;
            fItemParentID = this.FItemParentID;

            string parentNumber = "";
            // parentNumber is the old parent's code. It is used at the end to see whether that
            // parent has become a leaf.
            GetSubItemNumber(fNumber, out parentNumber);

            intOldLevel = this.FLevel;

            // Only a changed code moves the entry and renumbers its subtree.
            if (sfNumber != fNumber)
            {
                // A new parent equal to the old code would put the entry under itself, as when
                // "01" becomes "01.05".
                if (sfGetNumber == fNumber)
                {
                    return HRResource.GetResource("不能把当前节点作为其自身的上级！", "009004027494");
                }


                if (sfGetNumber != "")
                {
                    // Throws when the new parent code does not exist, which aborts the
                    // transaction. Its level sets the new level of the entry.
                    FItem item = GetItemByNumber(sfGetNumber, fItemClassID, fItemOwnerID);
                    newParental = item.ItemID.ToString();
                    fLevel = item.FLevel + 1;

                    // The new parent now has a child, so it stops being a leaf.
                    if (item.FDetail != 0)
                    {
                        sql = "Update HR_F7_Item Set FDetail=0 Where FItemID = '" + newParental +"'";
                        dbUpdate.RunCommand(sql);
                    }
                }

                // Only the leading prefix equal to the old code is swapped for the new code. Only rows
                // matched by the WHERE clause below are touched, so the node itself is updated
                // separately afterwards.
                sql = "Update HR_F7_Item Set FNumber = '" + SqlText(sfNumber) + "' + SUBSTRING(FNumber, " + (fNumber.Length + 1) + ", 4000)";
                // Descendants move by the same number of levels as the entry: going from level 2
                // to a root code (level 1) subtracts 1 from each.
                if (fLevel > 0 && fLevel != intOldLevel)
                {
                    sql += " ,FLevel=Flevel + " + fLevel + " - " + intOldLevel; 
                }

                sql += @" Where FNumber Like '"+ SqlLikeText(fNumber) +@".%'  AND FItemClassID = '" + SqlText(fItemClassID)
                                    + "'AND FItemOwnerID = '" + SqlText(fItemOwnerID) + @"'";
                dbUpdate.RunCommand(sql);

            }
            else
            {
                // Same code: the level and parent stay as loaded.
                fLevel = intOldLevel;
                newParental = fItemParentID;
            }

            // An empty newParental means a root entry, so FParentID is written as null. An
            // unchanged root also lands here, because its DBNull parent was loaded as "".
            if (newParental != "")
            {
                sql = @"UPDATE HR_F7_Item  SET FNumber='" + SqlText(sfNumber) + "', FName = '" + SqlText(sFName) 
                    + "', FParentID='" + newParental 
                    + "', FLevel=" + fLevel +",  FRemark='" + SqlText(sfRemark) 
                    + "' WHERE FitemID='" + ItemID.ToString() + "'";

                dbUpdate.RunCommand(sql);
            }
            else
            {
                sql = @"UPDATE HR_F7_Item  SET FNumber='" + SqlText(sfNumber) + "', FName = '" + SqlText(sFName) 
                    + "', FParentID= null , FLevel=" + fLevel + ",  FRemark='" + SqlText(sfRemark)
                    + "' WHERE FitemID='" + ItemID.ToString() + "'";
                dbUpdate.RunCommand(sql);
            }

            // After a move, the old parent may have no children left. Example: moving "01.02" to
            // "03.02" turns "01" back into a leaf if it had no other children. When the code is
            // unchanged, the entry is still a child, so the count stays above 0.
            if( parentNumber.Trim() != "") 
            {
                 
                if (!IsExistsSubItems(parentNumber, fItemClassID, fItemOwnerID))
                {
                    sql = "Update HR_F7_Item set FDetail = 1 where FItemID = '" + SqlText(fItemParentID) + "'";
                    dbUpdate.RunCommand(sql);
                }
            }

            return "true";            
        }

        /// <summary>
        /// Replaces the link of reference itemRefID from oldItemID to newItemID. Guid.Empty on
        /// either side stands for no item.
        /// </summary>
        private string DoRefItem(params object[] list)
        {
            Guid newItemID = new Guid(list[0].ToString());
            Guid oldItemID = new Guid(list[1].ToString());
            Guid itemRefID = new Guid(list[2].ToString());
            DbUpdate dbUpdate = new DbUpdate();
            string sql = "";
            string sfItemID = "";
            string sFItemIDRef = "";
            string sFRefID = "";

            if (newItemID != Guid.Empty)
            {
                sfItemID = newItemID.ToString();
            }
            if (oldItemID != Guid.Empty)
            {
                sFItemIDRef = oldItemID.ToString();
            }

            sFRefID = itemRefID.ToString();

            // The same item on both sides, or no item on either side, needs no change.
            if (sFItemIDRef == sfItemID)
            {
                return "true";
            }

            // Move: the old link is deleted before the new one is inserted.
            if (sFItemIDRef != "" && sFRefID != "" && sfItemID != "")
            {
                sql = "Delete from HR_F7_itemRef where FitemId='" + sFItemIDRef + "' And FRefId='" + sFRefID + "'";
                dbUpdate.RunCommand(sql);
                sql = @"INSERT INTO HR_F7_itemRef ([FItemID], [FRefID]) 
                             VALUES('" + sfItemID + "','" + sFRefID + "' )";
                dbUpdate.RunCommand(sql);
                return "true";
            }

            // No old item: only the new link is added.
            if (sFItemIDRef == "" && sFRefID != "" && sfItemID != "")
            {

                sql = @"INSERT INTO HR_F7_itemRef ([FItemID], [FRefID]) 
                             VALUES('" + sfItemID + "','" + sFRefID + "' )";
                dbUpdate.RunCommand(sql);
                return "true";
            }

            // No new item: only the old link is removed.
            if (sFItemIDRef != "" && sFRefID != ""&& sfItemID == "")
            {
                sql = "Delete from HR_F7_itemRef where FitemId='" + sFItemIDRef + "' And FRefId='" + sFRefID + "'";
                dbUpdate.RunCommand(sql);
                return "true";
            }

            return HRResource.GetResource("没有要添加到文件夹的项目！", "009004027495");
   
        }

        /// <summary>
        /// Works on the loaded entry: its code, class and owner pick the subtree, and its parent ID
        /// is used for the leaf reset.
        /// </summary>
        private string DoDeleteItem()
        {
			DbUpdate dbUpdate = new DbUpdate();
            string sql;
            string fNumber;
            string fClassID;
            string fOwnerID;
            string lfParentID;
            fNumber = this.FNumber;
            fClassID = this.FItemClassID;
            fOwnerID = this.FItemOwnerID;
            lfParentID = this.FItemParentID;
            string lfParentNumber = "" ;          
            GetSubItemNumber(fNumber, out lfParentNumber);

            
            // Links are removed first, because the subquery finds the IDs through the HR_F7_Item
            // rows that the next statement deletes.
            sql = @"delete from HR_F7_ItemRef where Fitemid in ( 
                              Select a.FitemID from HR_F7_Item a Where 
                                    (a.Fnumber ='" + SqlText(fNumber) + "' or a.Fnumber like '" + SqlLikeText(fNumber) + @".%' ) 
                                    AND a.FItemClassID = '" + SqlText(fClassID) + "' AND a.FItemOwnerID = '" + SqlText(fOwnerID) + "' ) ";
            dbUpdate.RunCommand(sql);


            // Deletes the entry and its whole subtree by code prefix. Like the renumbering, this
            // is limited to this class and owner.
            sql = @"delete from HR_F7_Item Where (Fnumber ='" + SqlText(fNumber) + "' or Fnumber like '" + SqlLikeText(fNumber) + ".%' ) "
                + "AND FItemClassID = '" + SqlText(fClassID) + "' AND FItemOwnerID = '" + SqlText(fOwnerID) + "'";
            dbUpdate.RunCommand(sql);

            // A root entry has no parent to update. Otherwise the parent becomes a leaf again once
            // no code below it remains.
            if (lfParentNumber.Trim() != "")
            {      
                if (!IsExistsSubItems(lfParentNumber, fClassID, fOwnerID))
                {
                    sql = "Update HR_F7_Item set FDetail = 1 where FItemID = '" + SqlText(lfParentID) + "'";
                    dbUpdate.RunCommand(sql);
                }
            }

            return "true";
        }
        #endregion

    }
}
