// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and inspector-wired (persistent) calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        // A call set up in the editor; argument, when given, is the object the editor passes to a one-parameter method.
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                foreach (MethodInfo method in call.target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name == call.methodName && call.argument != null && parameters.Length == 1)
                    {
                        method.Invoke(call.target, new object[] { call.argument });
                        break;
                    }
                    if (method.Name == call.methodName && call.argument == null && (parameters.Length == 0 || parameters.Length == args.Length))
                    {
                        method.Invoke(call.target, parameters.Length == 0 ? null : args);
                        break;
                    }
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction> m_Calls;

        private List<UnityAction> Calls
        {
            get { return m_Calls ?? (m_Calls = new List<UnityAction>()); }
        }

        public void AddListener(UnityAction call)
        {
            Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            // Removes only the first matching entry in this stub, unlike Unity, which removes
            // every runtime call with the same target and method.
            Calls.Remove(call);
        }

        public void RemoveAllListeners()
        {
            Calls.Clear();
        }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in Calls.ToArray())
            {
                call();
            }
        }
    }
}
