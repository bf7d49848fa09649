/*
 * Parses argument strings, with the shared Instance also carrying grid and column layout strings.
 * GetFromArgStr reads one entry per line, with a name and a value separated by tab or by
 * caller-given delimiters. GetWord takes one piece of a single delimited string. GetEMIDByUserID
 * passes a user id to MyTeamDB and returns the employee id it gives back. The layout fields only
 * hold their defaults here, and they keep whatever values callers assign, because Instance always
 * returns the same object.
 */
using System;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.FormSchedule;
using Kingdee.ERP.HRMS.BusinessFacade.Util;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Report;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyHR
{
    public class MyHRBase
    {
        /// <summary>
        /// Backs Instance. Because the public string fields live on this object, a value set
        /// through Instance is seen by every caller that uses Instance.
        /// </summary>
        private static MyHRBase _instance;
        /// <summary>
        /// 台头串
        /// </summary>
        public string Heads = "";
        /// <summary>
        /// 列宽串
        /// </summary>
        public string Widths = "";
        /// <summary>
        /// 对齐串
        /// </summary>
        public string Aligns = "";
        /// <summary>
        /// 表关系串
        /// </summary>
        protected string tblAlias = "hr_ins_entityunit.=hieu." + "\n" + "hr_ins_entitySort.=hies." + "\n";
        /// <summary>
        /// 字段关系串缓存
        /// </summary>
        protected System.Text.StringBuilder fldRef = new System.Text.StringBuilder("");

        /// <summary>
        /// KDGridView控件定义
        /// </summary>
        public string KDGridAligns = "";
        public string KDGridCellRWs = "";
        public string KDGridFTypes = "";
        public string KDGridListItem = "";
        public string KDGridTexts = "";
        public string KDGridSingleWidths = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyHRBase()
        {
        }

        public static MyHRBase Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new MyHRBase();
                }
                return _instance;
            }
        }
        
        /// <summary>
        /// 获取按Name存放参数
        /// </summary>
        /// <param name="Name">参数名</param>
        /// <param name="argStr">参数字符串</param>
        /// <param name="defVal">默认值</param>
        /// <returns>参数值</returns>
        public string GetFromArgStr(string Name,string argStr,string defVal)
        {
            string sRet=defVal;
            // Each line of argStr is one entry. The first line whose name matches, ignoring case,
            // wins, and later duplicates are ignored. For example, Name "Width" with argStr
            // "width\t80\nheight\t20" returns "80". If no line matches, defVal is returned. A
            // matching line with no tab has no second element, so reading sArray[1] throws.
            foreach(string sArg in argStr.Split("\n".ToCharArray()))
            {
                string[] sArray=sArg.Split("\t".ToCharArray());//分隔符
                if(sArray[0].ToLower()==Name.ToLower())
                {
                    sRet=sArray[1].ToString();
                    break;
                }
            }
            return sRet;
        }

        /// <summary>
        /// 获取按Name存放参数
        /// </summary>
        /// <param name="Name">参数名</param>
        /// <param name="argStr">参数字符串</param>
        /// <param name="defVal">默认值</param>
        /// <param name="splitChr">分隔符</param>
        /// <returns>参数值</returns>
        public string GetFromArgStr(string Name, string argStr, string defVal, string splitChr)
        {
            string sRet = defVal;
            // Every character in splitChr is a separate delimiter. With "=:", both "a=1" and "a:1"
            // give "1". The value ends at the next delimiter, so "a=1=2" gives "1".
            foreach (string sArg in argStr.Split("\n".ToCharArray()))
            {
                string[] sArray = sArg.Split(splitChr.ToCharArray());//分隔符
                if (sArray[0].ToLower() == Name.ToLower())
                {
                    sRet = sArray[1].ToString();
                    break;
                }
            }
            return sRet;
        }
        /// <summary>
        /// 获取特定串中的指定串
        /// </summary>
        /// <param name="argStr">参数字符串</param>
        /// <param name="pos">位置(下标为0起)</param>
        /// <param name="splitChr">分隔符</param>
        /// <param name="defVal">缺省值</param>
        /// <returns>返回串_内容</returns>
        public string GetWord(string argStr, int pos, string splitChr, string defVal)
        {
            string sRet = defVal;
            try
            {
                // Any exception, such as pos out of range or a null argument, returns defVal
                // instead. GetWord("a,b,c", 1, ",", "x") gives "b", while pos 5 gives "x". Empty
                // pieces count as positions, so "a,,c" at pos 1 gives "".
                sRet = argStr.Split(splitChr.ToCharArray())[pos].ToString();
            }
            catch
            {
                sRet = defVal;
            }
            return sRet;
        }

        /// <summary>
        /// 通过UserID获取EMID
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string GetEMIDByUserID(Guid UserID)
        {
            // Each call makes a new data-access object and returns its result unchanged.
            Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB objTeamDB = new Kingdee.ERP.HRMS.DataAccess.MyHRDB.MyTeamDB();
            string sRet = objTeamDB.GetEMIDByUserID(UserID);
            return sRet;
        }
    }
}
