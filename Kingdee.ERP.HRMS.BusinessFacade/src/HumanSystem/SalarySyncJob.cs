/*
 * Holds the settings of one salary sync task (language, connection details, sync type, operation
 * type, task ID and sync object ID) and turns them into parameter strings. The properties only
 * read and write their backing fields, except Language, which normalizes the stored culture name
 * when read. Both ToString and GetPaSyncArgString read Language, so they both get the same short
 * language code, but they produce different string formats.
 */
using System;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 薪资同步任务
    /// </summary>
    public class SalarySyncJob
    {
        /// <summary>
        /// 同步类型
        /// </summary>
        private SalarySyncType syncType;

        /// <summary>
        /// 操作类型
        /// </summary>
        private AffairOperationType optype;

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// 当前语言
        /// </summary>
        private string currentLanguage = HRResource.GetCultureInfo().Name.ToLower();

        /// <summary>
        /// 连接字符串
        /// </summary>
        private string cnn = string.Empty;

        /// <summary>
        /// 连接类型
        /// </summary>
        private string cnntype = string.Empty;

        /// <summary>
        /// 事务ID
        /// </summary>
        private Guid affairID = Guid.Empty;

        /// <summary>
        /// 同步对象ID
        /// </summary>
        private Guid synObjID = Guid.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SalarySyncJob()
        {
        }

        #region Public Property

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
            set
            {
                this.startTime = value;
            }
        }

        /// <summary>
        /// 语言
        /// </summary>
        public string Language
        {
            get
            {
                // The setter stores the value unchanged, so the getter lowercases it here and
                // writes it back to the field. For example, "ZH-CHS" is stored as "zh-chs" and
                // returned as "chs".
                this.currentLanguage = this.currentLanguage.ToLower();
                // Only simplified and traditional Chinese get short codes. Any other culture comes
                // back lowercased in full.
                if (this.currentLanguage == "zh-chs")
                {
                    return "chs";
                }
                if (this.currentLanguage == "zh-cht")
                {
                    return "cht";
                }
                // For example, a culture name of "en-US" is returned as "en-us".
                return this.currentLanguage;
            }
            set
            {
                // No normalization happens here. Case folding and the Chinese code mapping are
                // applied only when the value is read through the getter.
                this.currentLanguage = value;
            }
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectString
        {
            get
            {
                return this.cnn;
            }
            set
            {
                this.cnn = value;
            }
        }

        /// <summary>
        /// 连接类型
        /// </summary>
        public string ConnectType
        {
            get
            {
                return this.cnntype;
            }
            set
            {
                this.cnntype = value;
            }
        }

        /// <summary>
        /// 同步类型
        /// </summary>
        public SalarySyncType SyncType
        {
            get
            {
                return this.syncType;
            }
            set
            {
                this.syncType = value;
            }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public AffairOperationType OpType
        {
            get
            {
                return this.optype;
            }
            set
            {
                this.optype = value;
            }
        }

        /// <summary>
        /// 事务ID
        /// </summary>
        public Guid AffairID
        {
            get
            {
                return this.affairID;
            }
            set
            {
                this.affairID = value;
            }
        }

        /// <summary>
        /// 同步对象ID
        /// </summary>
        public Guid SynObjID
        {
            get
            {
                return this.synObjID;
            }
            set
            {
                this.synObjID = value;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 转换为参数字符串
        /// </summary>
        /// <returns>参数字符串</returns>
        public override string ToString()
        {
            // Builds key~value pairs joined by "|". The two enums are written as their integer
            // values, and the two Guids use their default hyphenated form.
            return "Language~" + this.Language
                + "|ImpType~" + (int)this.syncType
                + "|ImpID~" + this.synObjID.ToString()
                + "|OperationType~" + (int)this.optype
                + "|AffairID~" + this.affairID.ToString();
        }

        /// <summary>
        /// 获取薪资同步参数字符串
        /// </summary>
        /// <param name="type">操作类型</param>
        /// <returns>参数字符串</returns>
        public string GetPaSyncArgString(AffairOperationType type)
        {
            // This format differs from ToString in four ways: it starts with "#", it has no
            // separator between the language and "ImpType", it writes the enums by name, and it
            // takes the operation type from the argument rather than from the OpType field. For
            // example, with language "chs" the string begins "#chsImpType~".
            return "#" + this.Language
                + "ImpType~" + this.syncType.ToString()
                + "|ImpID~" + this.synObjID.ToString()
                + "|OperationType~" + type.ToString()
                + "|AffairID~" + this.affairID.ToString();
        }

        #endregion
    }
}
