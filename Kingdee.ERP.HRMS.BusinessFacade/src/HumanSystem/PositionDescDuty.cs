/*
 * Wraps one duty entry of a position description. A row from PositionDescDutyDB becomes a
 * read-only object, either through the DataRow constructor or through GetInstance. Creation,
 * update, deletion, existence checks and listing go straight to PositionDescDutyDB. The fields are
 * set once in the constructor and have no setters, so Update or Drop does not change an object
 * already loaded; call GetInstance again to see the stored state.
 */
using System;
using System.Collections.Generic;

using Kingdee.ERP.HRMS.Common;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class PositionDescDuty
    {
        private Guid   m_id;
        private  string m_desc;
        /// <summary>
        /// Assigned once in the constructor through the out argument, which the readonly modifier
        /// permits only there.
        /// </summary>
        public readonly Guid PositionDescriptionID;
        private string m_serialNo;
        private float  m_weight;

        public PositionDescDuty(DataRow dataRow)
        {
            DbUtils.GetValue(dataRow, "ID", out m_id);
            DbUtils.GetValue(dataRow, "Description", out m_desc);
            DbUtils.GetValue(dataRow, "SerialNo", out m_serialNo);
            DbUtils.GetValue(dataRow , "PositionDescriptionID" , out PositionDescriptionID);
            // A DBNull weight is stored as -1, so Weight returns -1 for a duty with no weight.
            // Otherwise the value is parsed from its string form, so a stored 0.25 becomes 0.25f;
            // both ToString and Single.Parse use the current culture's number format.
            if (dataRow["Weight"] == DBNull.Value)
                m_weight = -1f;
            else
                m_weight = Single.Parse(dataRow["Weight"].ToString());
        }
        public static PositionDescDuty GetInstance(Guid id)
        {
            DataRow row = PositionDescDutyDB.GetData(id);
            // Returns null when no row exists for the id, so callers must check before use.
            if (row != null)
                return new PositionDescDuty(row);
            return null;
        }

        public float Weight
        {
            get { return m_weight; }
        }
        public Guid ID
        {
            get { return m_id; }
        }
        public string Description
        {
            get { return m_desc; }
        }
        public string SerialNo
        {
            get { return m_serialNo; }
        }
        
        public static Boolean Exists(String serialNo)
        {
            return PositionDescDutyDB.Exists(serialNo);
        }
        public static Boolean Exists(Guid id)
        {
            return PositionDescDutyDB.Exists(id);
        }


        public static Guid CreateEx(Guid posDescId, string serialNo, string desc, float weight)
        {
            return PositionDescDutyDB.CreateEx(posDescId, serialNo, desc, weight);
        }

        public static Guid Create(Guid posDescId, string serialNo, string desc, float weight)
        {
            return PositionDescDutyDB.Create(posDescId, serialNo, desc, weight);
        }

        /// <summary>
        /// Same as the four-argument Create, except that no serial number is passed to the data
        /// layer.
        /// </summary>
        public static Guid Create(Guid posDescId, string desc, float weight)
        {
            return PositionDescDutyDB.Create(posDescId, desc, weight);
        }

        public void Drop()
        {
            PositionDescDutyDB.Drop(m_id);
        }
        public static void Drop(Guid id)
        {
            PositionDescDutyDB.Drop(id);
        }

        public static void Update(Guid id, Guid posDescId, string serialNo, string desc, float weight)
        {
            PositionDescDutyDB.Update(id, posDescId, serialNo, desc, weight);
        }
        /// <summary>
        /// Updates the stored record for this instance's id, but this object's fields keep their
        /// old values.
        /// </summary>
        public void Update(Guid posDescId, string serialNo, string desc, float weight)
        {
            PositionDescDutyDB.Update(m_id, posDescId, serialNo, desc, weight);
        }

        /// <summary>
        /// Throws NullReferenceException when desc is null, because desc.ID is read before any
        /// query runs.
        /// </summary>
        public static PositionDescDutyCollection List(PositionDescription desc)
        {
            DataTable t = PositionDescDutyDB.List(desc.ID);
            return new PositionDescDutyCollection(t);
        }


        public static PositionDescDutyCollection List()
        {
            DataTable t = PositionDescDutyDB.List();
            return new PositionDescDutyCollection(t);
        }
    }
}
