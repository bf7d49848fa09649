/*
 * Builds HR statistics report data for a company and reads stored notes from t_Note. Each
 * statistics method loads the Company, collects the codes of its SubCompanies, and passes the
 * company id, its code and that code list to a new ReportDB, which returns the DataTable. The
 * other report methods pass their arguments straight to ReportDB. The note methods query t_Note
 * directly through DbInfo or DbUtils, and GetNoteBlobString turns the stored binary content into
 * an uppercase hex string. The only shared state is the static hex digit table, and each call
 * creates its own ReportDB.
 */
#region

using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 报表类
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Holds no state. Every member below is static, so callers never need an instance.
        /// </summary>
        public Report()
        {
        }

        /// <summary>
        /// 获取人员性质统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanySexStat(Guid companyid)
        {
            // Gathers the codes of the company's SubCompanies for ReportDB. The same steps repeat
            // in each statistics method below, and only the final ReportDB call differs.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                // The array is sized exactly to the subsidiary count and filled in collection
                // order. For example, three subsidiaries give a three-element code array.
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                // A company without subsidiaries passes null to ReportDB, not an empty array.
                companys = null;
            }
            var re = new ReportDB();
            // The company id, the company's own code and the subsidiary codes all go to the data
            // layer, which builds the statistics table.
            return re.GetCompanySexStat(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取婚姻状况统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyMarriedStatusStat(Guid companyid)
        {
            // Same subsidiary-code gathering as GetCompanySexStat; null is passed when there are
            // none.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }
            var re = new ReportDB();
            return re.GetCompanyMarriedStatusStat(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取人年龄段统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyAgeStat(Guid companyid)
        {
            // Same subsidiary-code gathering as the methods above, feeding the age-band statistics
            // query.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }
            var re = new ReportDB();
            return re.GetCompanyAgeStat(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取员工工作年限统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyConWorkTimeStat(Guid companyid)
        {
            // Same subsidiary-code gathering, feeding the working-years statistics query.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }
            var re = new ReportDB();
            return re.GetCompanyConWorkTimeStat(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取基层人员工作期限统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyWorkTerm(Guid companyid)
        {
            // Same subsidiary-code gathering, feeding the work-term statistics query.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }
            var re = new ReportDB();
            return re.GetCompanyWorkTerm(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取员工文化程度统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyDiploma(Guid companyid)
        {
            // Same subsidiary-code gathering, feeding the education-level statistics query.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }
            var re = new ReportDB();
            return re.GetCompanyDiploma(companyid, companycode, companys);
        }


        /// <summary>
        /// 企业工作职系统计表
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        public static DataTable GetCompanyJobCategoryStat(Guid companyid)
        {
            // Same subsidiary-code gathering, feeding the job-category statistics query.
            string[] companys;
            var aCompany = new Company(companyid);
            string companycode = aCompany.Code;
            CompanyCollection subCompanies = aCompany.SubCompanies;
            int subcompanynumber = subCompanies.Count;
            if (subcompanynumber > 0)
            {
                companys = new string[subcompanynumber];
                for (int i = 0; i < subcompanynumber; i++)
                {
                    companys[i] = subCompanies[i].Code;
                }
            }
            else
            {
                companys = null;
            }

            var re = new ReportDB();
            return re.GetCompanyJobCategoryStat(companyid, companycode, companys);
        }

        /// <summary>
        /// 获取职系名称
        /// </summary>
        /// <param name="jobcategoryid"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static DataTable GetJobName(Guid jobcategoryid, byte index)
        {
            var re = new ReportDB();
            // The category id and byte index are forwarded unchanged to ReportDB.GetJobName.
            return re.GetJobName(jobcategoryid, index);
        }

        /// <summary>
        /// 获取人力资源状况EMS报表数据
        /// </summary>
        /// <param name="ReportObject"></param>
        /// <param name="CompanyCode"></param>
        /// <param name="EnterDate"></param>
        /// <returns></returns>
        public static DataTable GetEmsReport(string ReportObject, string CompanyCode, DateTime EnterDate)
        {
            var re = new ReportDB();
            // The EMS data comes from ReportDB.GetEmployees, and all three arguments are forwarded
            // unchanged.
            return re.GetEmployees(ReportObject, CompanyCode, EnterDate);
        }

        /// <summary>
        /// 获取人力资源统计数据
        /// </summary>
        /// <param name="CompanyCode"></param>
        /// <param name="EnterDate"></param>
        /// <returns></returns>
        public static DataTable[] GetHrInfoStat(string CompanyCode, DateTime EnterDate)
        {
            var re = new ReportDB();
            // Returns the DataTable array produced by ReportDB.GetHrInfoStatDB as it comes.
            return re.GetHrInfoStatDB(CompanyCode, EnterDate);
        }

        /// <summary>
        /// 获取企业编码符合某一特定单元类型的组织单元集合
        /// </summary>
        /// <param name="CompanyCode"></param>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public static DataTable GetNextUnit(string CompanyCode, string UnitType)
        {
            var re = new ReportDB();
            // Company code and unit type are forwarded unchanged to ReportDB.GetNextUnitDB.
            return re.GetNextUnitDB(CompanyCode, UnitType);
        }

        /// <summary>
        /// 获取备注信息
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DataTable GetNoteInfo(string type)
        {
            // The ? placeholder is positional, so the single parameter built below binds to Ftype.
            // Rows come back sorted by Fname.
            string sqlText = @"
								select * 
									from t_Note 
										where Ftype = ?
											order by Fname
							";
            DataTable dt;
            var db = new DbInfo();
            // The type is sent as a varchar parameter of length 80. RunSelectCommand fills dt
            // through its out argument.
            db.RunSelectCommand(sqlText, out dt, DbUtils.MakeVarCharInParam("Ftype", type, 80));
            return dt;
        }

        /// <summary>
        /// 获取流文件内容
        /// </summary>
        /// <param name="notename"></param>
        /// <returns></returns>
        public static string GetNoteBlobString(string notename)
        {
            string sqlText = "select Fdata from t_Note where FName=?";
            // Fetches the single Fdata value of the note whose FName matches. The name is sent as
            // an nvarchar parameter of length 255.
            object o = DbUtils.RunScalarCommand(sqlText, DbUtils.MakeNVarCharInParam("FName", notename, 255));
            // Any scalar that is not a byte array makes this cast throw, so the matching note's
            // Fdata must hold binary content.
            var content = (byte[]) o;
            return ToHexString(content);
        }

        /// <summary>
        /// Maps a value 0 to 15 to its uppercase hex character. ToHexString indexes it with one
        /// half of a byte at a time.
        /// </summary>
        private static char[] hexDigits = {
                                              '0', '1', '2', '3', '4', '5', '6', '7',
                                              '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
                                          };

        /// <summary>
        /// Encodes each byte as two uppercase hex characters, high half first. The output is always
        /// twice the input length, and an empty array gives an empty string.
        /// </summary>
        private static string ToHexString(byte[] bytes)
        {
            var chars = new char[bytes.Length*2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                // b >> 4 selects the high four bits and b & 0xF the low four. For example, 0x3C
                // writes '3' at i*2 and 'C' at i*2+1.
                chars[i*2] = hexDigits[b >> 4];
                chars[i*2 + 1] = hexDigits[b & 0xF];
            }
            return new string(chars);
        }

        /// <summary>
        /// 自定义报表数据源查找
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public static DataTable GetReportDataSource(string strSql)
        {
            DataTable o;
            // Runs the caller's SQL text unchanged under read-uncommitted isolation, so the result
            // can include rows from transactions not yet committed.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out o);
            return o;
        }
    }
}
