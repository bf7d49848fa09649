/*
 * Reads the public code rows of one category type through HrBasePublicCodeDB and maps such rows to
 * HrBasePublicCode objects; a caller can pass GetPublicCode's table to PopulateHrBasePublicCode.
 * Deriving from MarshalByRefObject lets callers in other application domains use an instance by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class BaseCodeProvider : MarshalByRefObject, IBaseCodeProvider
    {
        public DataTable GetPublicCode(Guid categoryTypeId)
        {
            // A new data-access object is made on each call, so nothing is kept between calls.
            HrBasePublicCodeDB codeDB = new HrBasePublicCodeDB();
            DataTable data = codeDB.GetPublicCodeByCategoryType(categoryTypeId);
            return data;
        }

        public List<HrBasePublicCode> PopulateHrBasePublicCode(DataTable dt)
        {
            List<HrBasePublicCode> result = new List<HrBasePublicCode>();
            HrBasePublicCode entity = null;
            // An empty table gives an empty list, not null. Guid and int columns are cast
            // directly, so a missing column or DBNull there throws, while DBNull in a text column
            // becomes an empty string.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    entity = new HrBasePublicCode();
                    entity.Id = (Guid)dr["fid"];
                    entity.Number = dr["fnumber"].ToString();
                    entity.Name = dr["fname"].ToString();
                    entity.CategorytypeId = (Guid)dr["fcategorytypeid"];
                    entity.Index = (int)dr["findex"];
                    entity.Enum = (int)dr["fenum"];
                    entity.NameEn = dr["fname_en"].ToString();
                    entity.NameCht = dr["fname_cht"].ToString();
                    entity.Remark = dr["fremark"].ToString();
                    entity.IsFixed = (int)dr["fisfixed"];
                    result.Add(entity);
                }
            }
            return result;
        }
    }
}
