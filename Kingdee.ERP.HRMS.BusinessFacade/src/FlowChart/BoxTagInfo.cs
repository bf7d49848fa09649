/*
 * BoxTagInfo keeps a box's tag properties as string key/value pairs. The pairs come from text
 * shaped like "key=value;key=value" or from three named properties. Absent keys read as null, and
 * the named setters delete their key when given null. GetValue reads any key, including ones the
 * named properties do not cover. The static ConvertToDic parses the same text format into a
 * separate dictionary without needing an instance.
 */
using System;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.FlowChartDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.FlowChart
{
    /// <summary>
    /// 标签信息类
    /// </summary>
    public class BoxTagInfo
    {
        /// <summary>
        /// This is the single store behind every property and GetValue. Keys use the default
        /// comparer, so "ftarget" and "FTarget" are different entries. LoadFromString and the
        /// property setters are the only code that writes to it.
        /// </summary>
        protected Dictionary<string, string> _tagValueDic;

        /// <summary>
        /// For "FFuncType=Task;FTarget=O", FFuncType becomes "Task", FTarget becomes "O", and
        /// FSystemType stays null because it is absent. A null tagString throws a
        /// NullReferenceException at Split.
        /// </summary>
        public BoxTagInfo(string tagString)
        {
            _tagValueDic = new Dictionary<string, string>();
            LoadFromString(tagString);
        }

        /// <summary>
        /// All three keys are set to empty strings, so their getters return "" rather than null.
        /// </summary>
        public BoxTagInfo()
            : this("", "", "")
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="funcType">功能列表归类取值，可以是任务，会议等各个模块的独立功能列表，也可以是通用功能列表</param>
        /// <param name="target">目标类型：对象(O),列表(L)</param>
        public BoxTagInfo(string funcType, string target, string systemType)
        {
            // The dictionary must exist before the three setters below run, because each setter
            // writes into it.
            _tagValueDic = new Dictionary<string, string>();
            // A null argument leaves the key absent instead of storing null, so the matching
            // getter still returns null.
            this.FFuncType = funcType;
            this.FTarget = target;
            this.FSystemType = systemType;
        }

        /// <summary>
        /// 功能列表归类取值
        /// </summary>
        /// <remarks>可以是任务，会议等各个模块的独立功能列表，也可以是通用功能列表</remarks>
        public string FFuncType
        {
            get
            {
                if (_tagValueDic.ContainsKey("FFuncType"))
                {
                    return _tagValueDic["FFuncType"] as string;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Assigning null removes the key, so the getter goes back to returning null.
                if (value != null)
                {
                    _tagValueDic["FFuncType"] = value;
                }
                else
                {
                    if (_tagValueDic.ContainsKey("FFuncType"))
                        _tagValueDic.Remove("FFuncType");
                }
            }
        }

        /// <summary>
        /// BOX目标类型
        /// </summary>
        /// <remarks>目标类型包括：单据对象(O),单据列表(L).审批流界面控制参数据以此取值</remarks>
        public string FTarget
        {
            get
            {
                if (_tagValueDic.ContainsKey("FTarget"))
                {
                    return _tagValueDic["FTarget"] as string;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    _tagValueDic["FTarget"] = value;
                }
                else
                {
                    if (_tagValueDic.ContainsKey("FTarget"))
                        _tagValueDic.Remove("FTarget");
                }
            }
        }

        /// <summary>
        /// 标记类型名
        /// </summary>
        public virtual string FTypeName
        {
            get
            {
                // Subclasses can override this to report their own type name; the base class
                // always returns this fixed text.
                return "BoxTagInfo";
            }
        }

        public string FSystemType
        {
            get
            {
                if (_tagValueDic.ContainsKey("FSystemType"))
                {
                    return _tagValueDic["FSystemType"] as string;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    _tagValueDic["FSystemType"] = value;
                }
                else
                {
                    if (_tagValueDic.ContainsKey("FSystemType"))
                        _tagValueDic.Remove("FSystemType");
                }
            }
        }

        /// <summary>
        /// 从标记内容字符串加载属性值
        /// </summary>
        /// <param name="tagString"></param>
        public void LoadFromString(string tagString)
        {
            // Empty elements are skipped; an element without "=" makes tagObj[1] throw
            // IndexOutOfRangeException; any text after a second "=" is dropped.
            string[] tagPropertys = tagString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string[] tagObj = new string[2];
            for (int i = 0; i < tagPropertys.Length; i++)
            {
                // Keys and values are not trimmed. The text " FTarget=L" stores the key "
                // FTarget", which the FTarget property will not find.
                tagObj = tagPropertys[i].Split('=');
                // The indexer lets a later duplicate key overwrite an earlier one.
                _tagValueDic[tagObj[0]] = tagObj[1];
            }
        }

        /// <summary>
        /// 将字符串Tag转换为Dictionary
        /// </summary>
        /// <param name="tagString"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ConvertToDic(string tagString)
        {
            Dictionary<string, string> tagDic = new Dictionary<string, string>();
            // Parsing follows the same rules as LoadFromString: empty segments are skipped, a
            // segment without "=" throws, and text after a second "=" is lost.
            string[] tagPropertys = tagString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string[] tagObj = new string[2];
            for (int i = 0; i < tagPropertys.Length; i++)
            {
                tagObj = tagPropertys[i].Split('=');
                // Unlike LoadFromString, Add throws on a duplicate key.
                tagDic.Add(tagObj[0], tagObj[1]);
            }
            // The returned dictionary is separate from any instance, so later changes to it do not
            // affect a BoxTagInfo.
            return tagDic;
        }

        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            // This works like the named getters but accepts any key, so keys that only
            // LoadFromString wrote can be read. A null key throws ArgumentNullException from
            // ContainsKey.
            if (_tagValueDic.ContainsKey(key))
            {
                return _tagValueDic[key] as string;
            }
            else
            {
                return null;
            }
        }
    }
}
