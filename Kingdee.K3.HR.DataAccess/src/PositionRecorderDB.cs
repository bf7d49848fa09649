/*
 * Returns the ORG_Record_Info rows for one source id and record type, oldest first by CreateDate,
 * leaving out rows whose Description starts with @@@, loaded through RecorderDB.LoadData.
 */
using System;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess
{
    public class PositionRecorderDB
    {
        public DataTable GetPositionRecorderList(Guid id, int recorderType) {
            string sql = @"SELECT * FROM ORG_Record_Info 
					 where SourceID = '"+ id+@"' and Type= "+recorderType+ @"
						and Description not like '@@@%' 
					Order by CreateDate ";//Description not like '@@@%'：查询时排除所有类型的HR薪酬调薪数据 
            RecorderDB recorderDB = new RecorderDB(); 
			return recorderDB.LoadData(sql);
        }
    }
}
