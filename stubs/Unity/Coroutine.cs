// Stand-in for UnityEngine coroutines and yield instructions (engine stand-in, see README):
// Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, ResourceRequest, AssetBundleRequest.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Only isDone exists here; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and the completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal virtual void Done()
        {
            isDone = true;
        }
    }

    /// <summary>
    /// The loaded asset is not exposed here; Unity's ResourceRequest returns it through asset.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
    }

    /// <summary>
    /// No asset is exposed here; Unity's AssetBundleRequest returns the loaded asset through asset
    /// and allAssets.
    /// </summary>
    public class AssetBundleRequest : AsyncOperation
    {
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_Frame;
        double m_Until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_Wait is WaitForEndOfFrame)
            {
                return endOfFrame && Time.frameCount >= m_Frame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.frameCount > m_Frame && Time.s_Time >= m_Until - 1e-6;
            }
            if (m_Wait is Coroutine)
            {
                return ((Coroutine)m_Wait).m_Done;
            }
            if (m_Wait is AsyncOperation)
            {
                return ((AsyncOperation)m_Wait).isDone;
            }
            return Time.frameCount > m_Frame;
        }

        // Runs the coroutine up to its next yield.
        internal void Step()
        {
            while (m_Stack.Count > 0)
            {
                if (m_Done)
                {
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)current);
                    continue;
                }
                m_Wait = current;
                m_Frame = Engine.s_EndOfFrame && current is WaitForEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                if (current is WaitForSeconds)
                {
                    m_Until = Time.s_Time + ((WaitForSeconds)current).m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
