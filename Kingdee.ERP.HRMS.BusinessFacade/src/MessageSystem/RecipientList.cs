/*
 * Wraps one recipient-list record (sender, recipient and owner IDs, a numeric ID and a category)
 * as an object that is loaded by ID or from a DataRow, edited through properties and written back
 * through RecipientListDB. An instance from the parameterless constructor is inserted on its first
 * save, and after a successful insert later saves update the row kept in valueCache. Instances
 * built from an ID or a row always update. The static helpers pass category, owner and recipient
 * arguments straight to RecipientListDB without building objects.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class RecipientList
	{
        #region 初始化
        /// <summary>
        /// Row the object was loaded from or inserted as. DoUpdate writes the fields back into it
        /// and saves its owning table, so it must be set before any update.
        /// </summary>
        private DataRow valueCache;
        /// <summary>
        /// True only for objects made by the parameterless constructor that have not yet been
        /// inserted. Save and SaveWithTrans use it to choose insert over update.
        /// </summary>
        private bool isNullInstance;
        private Guid senderID;
        private Guid recipientID;
        private Guid owerID;
        private Int32 id;
        private RecipientListCategory category;

        /// <summary>
        /// Starts an unsaved instance with every field at its default, so the first Save inserts a
        /// new row.
        /// </summary>
        public RecipientList()
        {
            this.isNullInstance = true;
        }

        /// <summary>
        /// Loads the record with this ID from the database. An ID with no row makes Initialize
        /// throw ArgumentNullException.
        /// </summary>
        public RecipientList(Int32 id)
        {
            this.isNullInstance = false;
            this.Initialize(id);
        }

        /// <summary>
        /// Keeps the caller's row as the cache, so later updates write into that row and save the
        /// table it belongs to.
        /// </summary>
        public RecipientList(DataRow row)
        {
            this.isNullInstance = false;
            this.valueCache = row;
            this.Initialize(valueCache);
        }

        /// <summary>
        /// Looks the record up by its ID as a string and keeps only the first row returned. An
        /// empty result throws ArgumentNullException with no parameter name.
        /// </summary>
        private void Initialize(int id)
        {
            DataTable rowSet = RecipientListDB.Instance.GetEntityData(id.ToString());
            if (rowSet.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            else
            {
                this.valueCache = rowSet.Rows[0];
                this.Initialize(valueCache);
            }
        }
      
        /// <summary>
        /// Copies the five columns into fields. The category integer is kept only when
        /// RecipientListCategory defines a member with that value; any other number becomes
        /// NoSpecified, so loading never yields an undefined enum value.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this.senderID       = DbUtils.GetGuidValue(row["FSenderID"]);
            this.recipientID = DbUtils.GetGuidValue(row["FRecipientID"]);
            this.owerID             = DbUtils.GetGuidValue(row["FOwnerID"]);
            this.id                      = DbUtils.GetInt32Value(row["FID"]);
            int temp = DbUtils.GetInt32Value(row["FCategoryID"], 0);
            if (Enum.IsDefined(typeof(RecipientListCategory), temp))
            {
                this.category = ((RecipientListCategory)(temp));
            }
            else
            {
                this.category = RecipientListCategory.NoSpecified;
            }
        }
        #endregion
        /// <summary>
        /// The property setters only change fields. Nothing reaches the database until Save,
        /// SaveWithTrans or Delete runs.
        /// </summary>
        public Guid SenderID
        {
            get
            {
                return this.senderID;
            }
            set
            {
                this.senderID = value; 
            }
        }

        public Guid RecipientID
        {
            get
            {
                return this.recipientID;
            }
            set
            {
                this.recipientID = value;
            }
        }

        public Guid OwnerID
        {
            get
            {
                return this.owerID;
            }
            set
            {
                this.owerID = value;
            }
        }

        public Int32 ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public RecipientListCategory Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }

        /// <summary>
        /// Calls DoInsert or DoUpdate directly, without the RunInTransaction wrapper that
        /// SaveWithTrans uses.
        /// </summary>
        public void Save()
        {
            if (this.isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// Makes the same insert-or-update choice as Save, but hands the chosen method to
        /// RunInTransaction.Run as a delegate and then disposes the transaction object.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction trans = new RunInTransaction();
            RunInTransactionDelegate dele;
            if (this.isNullInstance)
            {
                dele = new RunInTransactionDelegate(this.DoInsert);
            }
            else
            {
                dele = new RunInTransactionDelegate(this.DoUpdate);
            }
            trans.Run(dele);
            trans.Dispose();            
        }

        /// <summary>
        /// Deletes the stored row for the current ID inside a RunInTransaction. The object's
        /// fields, cache and isNullInstance flag are left as they were.
        /// </summary>
        public void Delete()
        {
            RunInTransaction trans = new RunInTransaction();
            RunInTransactionDelegate dele = new RunInTransactionDelegate(this.DoDelete);
            trans.Run(dele);
            trans.Dispose();
        }

        #region 静态方法
        /// <summary>
        /// Asks the data layer whether a record has fieldValue in the column fieldName. The array
        /// overload passes parallel arrays of names and values.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return RecipientListDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return RecipientListDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Builds a new row from the data layer's empty table schema, fills it through CopyTo and
        /// saves that table. Keeping the row and clearing isNullInstance afterwards makes the next
        /// Save update this row instead of inserting again.
        /// </summary>
        private void DoInsert()
        {
            DataTable tempTableSchema = RecipientListDB.Instance.EmptyTable;
            DataRow newRow = tempTableSchema.NewRow();
            this.CopyTo(newRow);
            tempTableSchema.Rows.Add(newRow);
            RecipientListDB.Instance.Save(tempTableSchema);
            this.valueCache = newRow;
            this.isNullInstance = false;
        }

        /// <summary>
        /// Writes the fields into the cached row and passes its whole owning table to Save, not
        /// just this row.
        /// </summary>
        private void DoUpdate()
        {
            this.CopyTo(this.valueCache);
            RecipientListDB.Instance.Save(this.valueCache.Table);
        }

        /// <summary>
        /// Deletes by the ID converted to a string, the same key form Initialize uses to look
        /// records up.
        /// </summary>
        private void DoDelete()
        {
            RecipientListDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// Writes every field, FID included, into the given row through DbUtils.GetNullValue. A
        /// null row throws ArgumentNullException before any column is touched.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            else
            {
                row["FSenderID"]                    = DbUtils.GetNullValue(this.senderID);
                row["FRecipientID"]              = DbUtils.GetNullValue(this.recipientID);
                row["FOwnerID"]                    = DbUtils.GetNullValue(this.owerID);
                row["FID"]                               = DbUtils.GetNullValue(this.id);
                row["FCategoryID"]                 = DbUtils.GetNullValue(this.category);
            }
        }

        /// <summary>
        /// The static helpers cast the category to its integer value before calling
        /// RecipientListDB. The string overloads carry several IDs in one string, and the string's
        /// format is left to RecipientListDB.
        /// </summary>
        public static void AddRecipient(RecipientListCategory category, Guid owerID, Guid recipientID, Guid senderID)
        {
            RecipientListDB.Instance.AddRecipient((int)category, owerID, recipientID, senderID);
        }

        public static void AddRecipient(RecipientListCategory category, Guid ownerID, string recipientIDs)
        {
            RecipientListDB.Instance.AddRecipient((int)category, ownerID, recipientIDs);
        }

        /// <summary>
        /// Passes only the category and the owner. The overloads below narrow the deletion to one
        /// recipient, a string of recipients, or a string of record IDs.
        /// </summary>
        public static void DeleteRecipient(RecipientListCategory category, Guid ownerID)
        {
            RecipientListDB.Instance.DeleteRecipient((int)category, ownerID);
        }
        public static void DeleteRecipient(RecipientListCategory category, Guid ownerID, Guid recipientID)
        {
            RecipientListDB.Instance.DeleteRecipient((int)category, ownerID, recipientID);
        }

        public static void DeleteRecipient(RecipientListCategory category, Guid ownerID, string recipientIDs)
        {
            RecipientListDB.Instance.DeleteRecipient((int)category, ownerID, recipientIDs);
        }

        public static void DeleteRecipient(string IDs)
        {
            RecipientListDB.Instance.DeleteRecipient(IDs);
        }

        /// <summary>
        /// Returns a new DataTable with no columns or rows, without calling the database, when the
        /// category is NoSpecified or the owner is Guid.Empty. For example,
        /// GetRecipient(RecipientListCategory.NoSpecified, ownerId) gives Rows.Count 0.
        /// </summary>
        public static DataTable GetRecipient(RecipientListCategory category, Guid owerID)
        {
            if ((category == RecipientListCategory.NoSpecified) || (owerID == Guid.Empty))
            {
                return new DataTable();
            }
            else
            {
                return RecipientListDB.Instance.GetRecipient((int)category, owerID);
            }
        }

        /// <summary>
        /// Fetches records by a string of IDs and does not check for an empty or null string.
        /// </summary>
        public static DataTable GetRecipient(string IDs)
        {
            return RecipientListDB.Instance.GetRecipient(IDs);
        }
        #endregion
	}
}
