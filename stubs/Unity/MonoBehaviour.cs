// Stand-in for UnityEngine.MonoBehaviour (engine stand-in, see README): coroutines and Invoke on the frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines go into the Engine's shared list and take their first step at once when started;
    /// StopAllCoroutines only marks this behaviour's own ones done, and Invoke timing is left to
    /// the Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, false);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null });
            return Begin(routine);
        }

        Coroutine Begin(IEnumerator routine)
        {
            if (!m_GameObject.IsLive || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            Engine.s_Coroutines.ForEach(co => co.m_Done |= ReferenceEquals(co.m_Owner, this));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }
    }
}
