/*
 * Resolves an F7 type name to an IF7Service through one shared factory built from the
 * Kingdee.K3.HR configuration section. GetF7Service first looks the lowercased name up in the
 * registry. Otherwise it tries the name as a public code category GUID, and falls back to treating
 * it as a table name. The first business condition, if any, is then handed to the chosen service.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Kingdee.K3.HR.Common;
using System.Configuration;
using Kingdee.K3.HR.Common.ExceptionHandle;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// F7服务工厂类
    /// </summary>
    public class F7ServiceFactory
    {
        /// <summary>
        /// F7工厂对象私有变量
        /// </summary>
        private static volatile F7ServiceFactory _factory;

        /// <summary>
        /// 单例创建同步对象
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// F7服务集合
        /// </summary>
        private Hashtable _f7ServiceList;

        /// <summary>
        /// 构造方法
        /// </summary>
        public F7ServiceFactory()
        {
            _f7ServiceList = new Hashtable();
        }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static F7ServiceFactory GetInstance()
        {
            // Double-checked locking: the volatile field is read without the lock and checked
            // again inside it, so only one thread ever builds the factory.
            if (_factory == null)
            {
                lock (_syncRoot)
                {
                    if (_factory == null)
                    {
                        F7ServiceFactory factory = new F7ServiceFactory();
                        //获取配置信息
                        Kingdee.K3.HR.ServerCommon.Configuration.ServerConfigurationManager config =
                            (Kingdee.K3.HR.ServerCommon.Configuration.ServerConfigurationManager)ConfigurationManager.GetSection("Kingdee.K3.HR");
                        foreach (KeyValuePair<string,string> item in config.F7ClassCollection.ClassCollection)
                        {
                            factory.AddF7Service(item.Key, item.Value);
                        }
                        // Published only after every mapping is added, so a thread passing the
                        // unlocked check never sees a half-filled registry.
                        _factory = factory;
                    }
                }
            }
            return _factory;
        }

        /// <summary>
        /// 添加F7
        /// </summary>
        /// <param name="f7Type">F7类型</param>
        /// <param name="f7TypeValue">F7类型</param>
        public void AddF7Service(string f7Type, string f7TypeValue)
        {
            // Blank names or blank class values are ignored.
            if (f7Type.Trim().Length == 0 || f7TypeValue.Trim().Length == 0)
            {
                return;
            }
            //添加到服务集合
            if (!_f7ServiceList.ContainsKey(f7Type))
            {
                // A repeated name keeps its first class. Keys are stored as given, while
                // GetF7Service lowercases its lookup, so only names registered in lowercase can
                // match.
                _f7ServiceList.Add(f7Type,f7TypeValue);
            }
        }

        /// <summary>
        /// 得到F7
        /// </summary>
        /// <param name="f7Type">F7类型</param>
        /// <param name="businessCondition">业务数据参数,如公共代码分类的TypeID </param>
        /// <returns></returns>
        public IF7Service GetF7Service(string f7Type, params object[] businessCondition)
        {
            //初始化F7服务
            IF7Service service = null;
            //转换为小写
            f7Type = f7Type.Trim().ToLower();
            if (_f7ServiceList.ContainsKey(f7Type))
            {
                service = CreateInstance<IF7Service>(_f7ServiceList[f7Type].ToString());
            }
            else
            {
                // Any exception in this block, whether from a malformed GUID or from the
                // F7PublicCode constructor's query, falls through to the table-name path.
                try
                {
                    if (f7Type == "pubcode" && businessCondition.Length > 0)
                    {
                        // GetF7Service("pubcode", id) reads the category from the first argument.
                        // GetF7Service("pubcode") with no arguments takes the else branch, where
                        // new Guid("pubcode") throws and an F7TableInfo is created instead.
                        Guid pubBusinessTypeID = new Guid(businessCondition[0].ToString());
                        //如果F7类型是指定公共代码,则取指定公共代码数据
                        service = new F7PublicCode(pubBusinessTypeID);
                    }
                    else
                    {
                        Guid pubBusinessTypeID = new Guid(f7Type);
                        //直接通过GUID获取公共代码数据
                        service = new F7PublicCode(pubBusinessTypeID);

                    }
                   

                }
                catch 
                {
                    //直接将f7类型视为表名
                    service = new F7TableInfo(f7Type);
                }
            }
            if (businessCondition.Length > 0 && businessCondition[0] != null)
            {
                // Applies on every path, so with "pubcode" the category ID given is also stored as
                // the business condition.
                service.SetBusinessCondition(businessCondition[0]);
            }
            return service;
        }

        /// <summary>
        /// 创建服务实例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type">服务类全名</param>
        /// <returns></returns>
        private T CreateInstance<T>(string type)
        {
          // The cast throws InvalidCastException if the created object is not a T.
          return (T)Kingdee.K3.HR.Common.Environment.CreateInstance(type);
        }
    }
}
