// Stand-in for UnityEngine.MonoBehaviour (engine stand-in, see README): coroutines and Invoke on the frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!m_GameObject.IsLive || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            Engine.s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.s_Coroutines.ForEach(co => co.m_Done |= ReferenceEquals(co.m_Owner, this) && ReferenceEquals(co.m_Routine, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this))
            {
                routine.m_Done = true;
            }
        }

        public void StopCoroutine(string methodName)
        {
            Engine.s_Coroutines.ForEach(co => co.m_Done |= ReferenceEquals(co.m_Owner, this) && co.m_MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.s_Coroutines.ForEach(co => co.m_Done |= ReferenceEquals(co.m_Owner, this));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Engine.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }
    }
}
