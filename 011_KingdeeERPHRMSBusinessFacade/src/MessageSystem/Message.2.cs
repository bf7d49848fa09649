using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Kingdee.K3.PUBLIC.COMMON.MessageCenter;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "MessageSoap", Namespace = "http://tempuri.org/")]
    public class PortalMessage : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        #region 局部常量

        private const string SYSTYPE = "WEBHR";                                         // 发送系统类型
        private const string SYSTEMNAME = "HR web";                                     // 系统名称    
        private const string INTERFACENAME = "Kingdee.K3.HR.HRPortal.HRMessage, Kingdee.K3.HR.HRPortal";       // 发送消息用的接口

        #endregion

        // PortalMessage 方法中用于控制 UseDefaultCredentials 的变量，有时候该值会被修改
        private bool useDefaultCredentialsSetExplicitly;

        public PortalMessage()
            : this(String.Empty)
        {
            
        }

        readonly string _portalURL = string.Empty;
        readonly string  _serviceURL = string.Empty;

        /// <remarks/>
        public PortalMessage(string portalURL)
        {
            if (string.IsNullOrEmpty(portalURL))
            {
                _portalURL = LoginLib.GetPortalAccess();    // 获得门户访问地址
            }
            else
            {
                _portalURL = portalURL;
            }

            _serviceURL = _portalURL + "/WebServices/Message.asmx";
            
            Url = _serviceURL;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public static bool TryGetPortalURL(out string portalURL)
        {
            try
            {
                portalURL = LoginLib.GetPortalAccess();
                return true;
            }
            catch (Exception)
            {
                portalURL = string.Empty;
                return false;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (IsLocalFileSystemWebService(base.Url)
                            && !useDefaultCredentialsSetExplicitly
                            && !IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        private System.Collections.Generic.List<PartProfile> GetPortalMessageProfile(Guid msgID)
        {
            System.Collections.Generic.List<PartProfile> oPro = new System.Collections.Generic.List<PartProfile>();
            oPro.Add(new PartProfile("MsgID", msgID.ToString()));
            return oPro;
        }

        private MessageTask GetPortalMessageTaskFile(Guid senderID, Guid msgID, string sendUserCompanyName)
        {
            MessageTask messageTask = new MessageTask();
            #region 获取HR系统帐套号
            string hrDbID = string.Empty;
            if (System.Web.HttpContext.Current == null
                || System.Web.HttpContext.Current.Session["HrDbID"] == null)
            {
                //从门户访问HR
                string connetString = DbUtils.ConnectionString;
                LoginLib talb = new LoginLib();
                AccountCollection accounts = talb.GetAccts("", "");  //获取所有帐套

                for (int i = 0; i < accounts.Count; i++)
                {
                    if (connetString == accounts[i].ConnectString)
                    {
                        hrDbID = accounts[i].ID.ToString();
                        break;
                    }
                }
            }
            else
            {
                //web页面访问HR
                hrDbID = System.Web.HttpContext.Current.Session["HrDbID"].ToString();
            }
            #endregion

            messageTask.sAcctID = hrDbID;
            messageTask.sCompanyName = sendUserCompanyName;
            messageTask.sPortalAddr = this._portalURL;
            messageTask.sSysType = SYSTYPE;
            messageTask.sInterfaceName = INTERFACENAME;
            messageTask.sSettingInterfaceName = string.Empty;
            messageTask.oPartProfile = GetPortalMessageProfile(msgID);
            return messageTask;
        }


        private Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message GetPortalMessageSchema(Guid senderID, Guid recieverID, string subject, string body, Guid msgID, MsgType mt)
        {
            Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message Msg = new Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message();
            User sendUser = null;
            string name = string.Empty;
            string sendUserCompanyName = string.Empty;

            //发送的用户名称
            if (senderID == Guid.Empty || User.GetUser(senderID).Account.ToLower() == "system")
            {
                name = HRResource.GetResource("人力资源系统", "009004027231"); //传递账号system则从门户显示人力资源系统作为发送人名称
            }
            else
            {
                sendUser = User.GetUser(senderID);
                //获取门户同名用户
                string msgUserName = User.GetPortalUserNameByK3(sendUser.Name);
                if (msgUserName.Length == 0)
                {
                    name = sendUser.EmployeeName;
                }
                else
                {
                    name = msgUserName;
                }
            }

            Msg.sendUser = name;

            //门户系统使用门户id标识用户，将HR系统ID 转换为门户用户名
            string receiveName = User.GetPortalUserNameByK3(User.GetUser(recieverID).Name);
            if (receiveName.Length == 0)
            {
                //门户系统中找不到对应的用户，可能未同步。会影响门户系统的代办首页查询。
                return Msg; 
            }

            System.Collections.Generic.List<string> receiveUsers = new System.Collections.Generic.List<string>();
            receiveUsers.Add(receiveName);
            Msg.receiveUsers = receiveUsers;
            Msg.msgName = subject;
            //代办类型，body有值
            if (mt == MsgType.OfAffairs)
            {
                Msg.msgContent = body;
            }
            else
            {
                Msg.msgContent = String.Empty;
            }
            Msg.attachment = null;

            sendUserCompanyName = SystemVersion.GetAccountCompanyName();

            Msg.taskFile = GetPortalMessageTaskFile(senderID, msgID, sendUserCompanyName);
            Msg.important = Important.General;
            Msg.msgType = mt;
            Msg.sCompanyName = sendUserCompanyName;
            Msg.sSystemName = SYSTEMNAME;
            return Msg;
        }

        /// <remarks/>
        public void SendMessage(Guid senderID, Guid recieverID, string subject, string body, Guid msgID, MsgType mt)
        {
            Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message message = GetPortalMessageSchema(senderID, recieverID, subject, body, msgID, mt);
            if (message == null || message.receiveUsers == null || message.receiveUsers.Count == 0)
            {
                return;
            }
            this.Send(message);
        }

        /// <remarks/>
        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Send", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Send(Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message message)
        {
            this.Invoke("Send", new object[1] { message });
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url.Length == 0)
            {
                return false;
            }
            Uri wsUri = new Uri(url);

            if (wsUri.Port >= 1024
                && String.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// MessageCollection 消息集合类
    /// <para>[工作流登记]</para>
    /// <para>Version:2.0.0</para>
    /// </summary>
    /// <remarks>
    /// 消息流传递类
    /// </remarks>
    public class MessageCollection : ICollection
    {
        private const int _MinimumGrow = 4;
        private Message[] _array;
        private Int32 _size;
        private Int32 _capacity;
        /// <summary>
        /// 消息初始化
        /// </summary>
        /// <remarks>
        /// 初始化新的消息实例
        /// </remarks>
        public MessageCollection()
        {
            _array = new Message[16];
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        ///消息初始化重载
        /// </summary>
        /// <remarks>
        /// 初始化新的消息实例
        /// </remarks>
        /// <param name="dt"></param>
        public MessageCollection(DataTable dt)
        {
            _array = new Message[16];
            _capacity = 0;
            _size=0;
            Guid Mid;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Mid = (Guid)dt.Rows[i]["ID"];
                Add(new Message(Mid));
            }
        }
        /// <summary>
        /// 返回包含当前全部消息的新集合
        /// </summary>
        /// <param name="importance">重要度</param>
        /// <returns>得到的集合</returns>
        /// <remarks>
        /// 复制集合中的全部消息
        /// </remarks>
        public MessageCollection Select(Importance importance)
        {
            MessageCollection collection = new MessageCollection();
            for (int i = 0; i < this.Count; i++)
            {
                collection.Add(this[i]);
            }
            return collection;
        }

        #region ICollection 成员
        /// <summary>
        /// 得到消息集合中消息条数
        /// </summary>
        /// <value>消息集合中消息条数</value>
        /// <remarks>
        /// 返回一个整形的值用于Message的统计
        /// </remarks>
        public int Count
        {
            get
            {
                return this._size;
            }
        }
        /// <summary>
        /// 得到消息集合和消息集合的同步
        /// </summary>
        /// <value>消息集合和消息集合的同步</value>
        /// <remarks>
        /// true[同步][false][异步]
        /// </remarks>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 取消息集合同步对象
        /// </summary>
        /// <remarks>
        /// 返回消息集合的对象
        /// </remarks>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// 将集合中的某条消息复制到数组的指定索引位置
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        /// <remarks></remarks>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }
        internal Message GetElement(int i)
        {
            return _array[i % _array.Length];
        }
        /// <summary>
        /// 枚举器
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 返回一个指定消息集合的枚举数对象
        /// </remarks>
        public IEnumerator GetEnumerator()
        {
            return new MessageEnumerator(this);
        }
        #region ItemEnumerator
        /// <summary>
        /// 消息集合枚举器
        /// </summary>
        /// <remarks>
        /// 构建枚举器类
        /// </remarks>
        public class MessageEnumerator : IEnumerator
        {
            private MessageCollection _lc;
            private int _index;
            private object _curentelement;
            internal MessageEnumerator(MessageCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
            }
            /// <summary>
            /// 将计算器 向前移动至下一个对象，并返回true和false
            /// </summary>
            /// <returns></returns>
            /// <remarks>返回 枚举器是否已从集合中读取到最后的值</remarks>
            public virtual bool MoveNext()
            {
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                else
                {
                    this._curentelement = this._lc.GetElement(_index);
                    this._index++;
                    if (this._index == this._lc._size)
                    {
                        this._index = -1;
                    }
                    return true;
                }
            }
            /// <summary>
            /// 循环对象开始位置
            /// </summary>
            /// <remarks></remarks>
            public virtual void Reset()
            {
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
                else
                {
                    this._index = 0;
                }
                this._curentelement = this._lc._array;
            }
            /// <summary>
            /// 枚举器
            /// </summary>
            /// <returns></returns>
            /// <remarks>
            /// 返回一个枚举数对象
            /// </remarks>
            public virtual object Current
            {
                get
                {
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new InvalidOperationException("Invalid operation");
                        }
                    }
                    return this._curentelement;
                }

            }//property
        }//inner class
        #endregion
        #endregion
        #region IList 成员

        /// <summary>
        ///  取消息集合是否是具有固定大小的集合
        /// </summary>
        /// <value>false[大小固定的集合][true[非固定大小集合]</value>
        /// <remarks>
        /// 返回一个布尔值判断集合是否是固定的
        /// </remarks>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 取指定索引的值
        /// </summary>
        /// <value>判断值是否是只读的</value>
        /// <remarks>
        /// 返回一个布尔值判断集合是否只读
        /// </remarks>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 得到消息集合中消息的重载
        /// </summary>
        /// <param name="index">指定消息集合下标</param>
        /// <value>得到一个消息实例</value>
        /// <remarks>
        /// 根据消息的下标得到一条消息实例
        /// </remarks>
        public Message this[int index]
        {
            get
            {
                if (index <= _capacity)
                {
                    return _array[index];
                }
                throw new Exception("数组越界");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 取指定的key
        /// </summary>
        /// <value>得到的key值</value>
        /// <remarks></remarks>
        public Message this[string itemname]
        {
            get
            {
                throw new Exception("To be suplied");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 在消息集合中添加消息
        /// </summary>
        /// <param name="value">需要添加的消息</param>
        /// <returns>返回消息集合是否是以消息重重</returns>
        /// <remarks>
        /// 返回一个整形判断添加是否成功
        /// </remarks>
        public int Add(Message value)
        {
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        return -1;
                    }
                }
            }
            if (_size == _array.Length)
            {
                int i = _array.Length * 2;
                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }
                SetCapacity(i);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        private void SetCapacity(int capacity)
        {
            Message[] array = new Message[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, array, 0, _size);
                }
                else
                {
                    Array.Copy(_array, 0, array, 0, _array.Length);
                    Array.Copy(_array, 0, array, _array.Length, _capacity);
                }
            }
            _array = array;
            _capacity = _size;
        }
        /// <summary>
        /// 清空消息集合
        /// </summary>
        public void Clear()
        {
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        /// 检查消息集合是否有指定的此条消息
        /// </summary>
        /// <param name="value">消息类型的参数</param>
        /// <returns>true[消息在集合中查找成功][false[消息在集合中查找失败]</returns>
        /// <remarks>
        /// 根据需要查找的消息返回一个布尔值
        /// </remarks>
        public bool Contains(Message value)
        {
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检查消息集合中指定消息的索引
        /// </summary>
        /// <param name="value">指定消息集合中的key值</param>
        /// <returns>-1[所在索引为空]其他[满足指定条件的消息的索引]</returns>
        /// <remarks>
        /// 根据指定的key值得到消息的索引
        /// </remarks>
        public int IndexOf(Message value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (!((_array[i]) == null))
                {
                    if (value == _array[i])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// 在消息查询中添加消息
        /// </summary>
        /// <param name="index">指定消息集合中的key值</param>
        /// <param name="value">指定的消息实例</param>
        /// <remarks>添加指定的消息到消息集合中</remarks>
        public void Insert(int index, Message value)
        {
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    _array[i] = _array[i - 1];
                }
                else
                {
                    _array[i] = value;
                }
            }
            if (_size == _array.Length)
            {
                int i = _array.Length * 2;
                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }
                SetCapacity(i);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }
        /// <summary>
        /// 删除消息集合中指定的消息
        /// </summary>
        /// <param name="value">需要删除的消息实例</param>
        /// <remarks>根据实例删除消息集合中指定的消息</remarks>
        public void Remove(Message value)
        {
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < _array.Length; i++)
            {
                if (!(_array[i] == null))
                {
                    if (value == _array[i])
                    {
                        RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 删除消息集合中指定的消息
        /// </summary>
        /// <param name="index">需要删除的消息实例索引</param>
        /// <remarks>根据实例索引删除消息集合中指定的消息</remarks>
        public void RemoveAt(int index)
        {
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = _array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            _capacity = (_capacity - 1) % _array.Length;
            _size--;
            if (_size == _array.Length / 2)
            {
                int i = _array.Length / 2;
                if (i < _MinimumGrow)
                {
                    i = _MinimumGrow;
                }
                SetCapacity(i);
            }
        }

        #endregion
        #region Remain Functions
        /// <summary>
        /// 获取跟踪页面恢复状态的状态
        /// </summary>
        /// <returns>恢复到上次状态返回true</returns>
        /// <remarks>返回一个布尔值判断是否恢复到原来的状态</remarks>
        public bool IsTrackingViewState
        {
            get
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 消息集合恢复到原来的状态通过page页加载
        /// </summary>
        /// <param name="state"></param>
        public void LoadViewState(object state)
        {
            throw new Exception("To be suplied");
        }
        /// <summary>
        /// 页面失效时，状态集合通过此方式保存
        /// </summary>
        /// <returns></returns>
        public object SaveViewState()
        {
            throw new Exception("To be suplied");
        }
        /// <summary>
        /// 跟踪状态通过系统页面的常用提交方法实现
        /// </summary>
        public void TrackViewState()
        {
            throw new Exception("To be suplied");
        }
        #endregion
    }
}
