// Stand-in for COM+ just-in-time activation as the program relies on it: a serviced component is
// activated (Activate) before the first call made on it from outside, and deactivated
// (Deactivate) when a method marked [AutoComplete] returns or throws, or when it is disposed.
// COM+ transactions are not rebuilt: each command commits on its own (ContextUtil votes are kept
// but change nothing).
using System;
using System.EnterpriseServices;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;

namespace Stubs.EnterpriseServices
{
    [JustInTimeActivationContext]
    public abstract class ServicedComponent : ContextBoundObject, IDisposable
    {
        internal bool m_active;

        protected virtual void Activate()
        {
        }

        protected virtual void Deactivate()
        {
        }

        protected virtual bool CanBePooled()
        {
            return false;
        }

        protected virtual void Construct(string s)
        {
        }

        internal void DoActivate()
        {
            if (!m_active)
            {
                Activate();
                m_active = true;
            }
        }

        internal void DoDeactivate()
        {
            if (m_active)
            {
                m_active = false;
                Deactivate();
            }
        }

        public void Dispose()
        {
            DoDeactivate();
            GC.SuppressFinalize(this);
        }

        public static void DisposeObject(ServicedComponent sc)
        {
            if (sc != null)
                sc.Dispose();
        }
    }

    /// <summary>
    /// Puts each serviced component in a context of its own whose object sink activates and
    /// deactivates it around the calls.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class JustInTimeActivationContextAttribute : ContextAttribute, IContributeObjectSink
    {
        public JustInTimeActivationContextAttribute() : base("JustInTimeActivation")
        {
        }

        public override bool IsContextOK(Context ctx, System.Runtime.Remoting.Activation.IConstructionCallMessage msg)
        {
            return false;
        }

        public override void GetPropertiesForNewContext(System.Runtime.Remoting.Activation.IConstructionCallMessage msg)
        {
            msg.ContextProperties.Add(new JustInTimeActivationContextAttribute());
        }

        public IMessageSink GetObjectSink(MarshalByRefObject obj, IMessageSink nextSink)
        {
            return new ActivationSink((ServicedComponent)obj, nextSink);
        }
    }

    internal sealed class ActivationSink : IMessageSink
    {
        private readonly ServicedComponent m_component;
        private readonly IMessageSink m_next;

        public ActivationSink(ServicedComponent component, IMessageSink next)
        {
            m_component = component;
            m_next = next;
        }

        public IMessageSink NextSink
        {
            get { return m_next; }
        }

        public IMessage SyncProcessMessage(IMessage msg)
        {
            IMethodMessage call = msg as IMethodMessage;
            if (call == null || IsDispose(call))
                return m_next.SyncProcessMessage(msg);

            m_component.DoActivate();
            try
            {
                return m_next.SyncProcessMessage(msg);
            }
            finally
            {
                MethodBase method = call.MethodBase;
                if (method != null && method.IsDefined(typeof(AutoCompleteAttribute), true))
                    m_component.DoDeactivate();
            }
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            return m_next.AsyncProcessMessage(msg, replySink);
        }

        private static bool IsDispose(IMethodMessage call)
        {
            return call.MethodName == "Dispose" || call.MethodName == "Finalize";
        }
    }

    /// <summary>
    /// The votes that [AutoComplete] methods and callers cast; with no COM+ transaction they are
    /// only kept.
    /// </summary>
    public static class ContextUtil
    {
        [ThreadStatic]
        private static bool s_abort;

        public static void SetComplete()
        {
            s_abort = false;
        }

        public static void SetAbort()
        {
            s_abort = true;
        }

        public static bool MyTransactionVote
        {
            get { return !s_abort; }
        }

        public static object Transaction
        {
            get { return null; }
        }
    }
}
