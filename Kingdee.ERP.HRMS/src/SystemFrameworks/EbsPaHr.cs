/*
 * Static pass-through methods to a COM component in HrmsSystem: the three read methods return its
 * result cast to an ADODB Recordset, and the two save methods return its string result as is.
 */
using ADODB;

namespace Kingdee.ERP.HRMS.SystemFrameworks 
{
	public class EbsPaHr
	{
		public static Recordset GetPersonPaPutData(string sDsn, string EmpID, string con)
		{		
			HrmsSystem.EbsPaHrClsClass ebsPath = new HrmsSystem.EbsPaHrClsClass();
			// The component returns an untyped object, and this cast throws InvalidCastException
			// if that object is not a Recordset.
			return (ADODB.Recordset)ebsPath.GetPersonPaPutData(sDsn, EmpID, con);
 
		}

		public static Recordset GetPersonPaFundData(string sDsn,string EmpID, string con)
		{
			HrmsSystem.EbsPaHrClsClass ebsPath = new HrmsSystem.EbsPaHrClsClass();
			return (ADODB.Recordset)ebsPath.GetPersonPaFundData(sDsn, EmpID, con);
		}
		public static Recordset GetPaEmpCurData(string sDsn, int type,string EmpID)
		{
			HrmsSystem.EbsPaHrClsClass ebsPath = new HrmsSystem.EbsPaHrClsClass();
			return (ADODB.Recordset)ebsPath.GetPaEmpCurData(sDsn, type, EmpID);
		}
		public static string SaveAutoMatchHrData(string sDsn, string varArr )
		{
			HrmsSystem.EbsPaHrClsClass ebsPath = new HrmsSystem.EbsPaHrClsClass();
			// A new component instance is made per call, and nothing is shared with the read
			// methods.
			return ebsPath.SaveAutoMatchHrData(sDsn, varArr);
		}
		public static string SaveHrOperationData(string sDsn, int lngClsID ,string varArr )
		{
			HrmsSystem.EbsPaHrClsClass ebsPath = new HrmsSystem.EbsPaHrClsClass();
			return ebsPath.SaveHrOperationData(sDsn, lngClsID, varArr);
		}
	}
}
