// Stand-in for the Unity engine: coroutines and yield instructions (not the real engine).
// EngineLoop steps each coroutine in the frame phase its last yield asked for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine keeps a stack of enumerators. Step advances the top one, pushes any IEnumerator it
    /// yields and pops those that finish. SetWait turns any other yielded value into a frame phase
    /// plus a readiness test, which EngineLoop checks each frame. When the stack empties,
    /// coroutines waiting on this one resume at once. An exception is logged and ends only this
    /// coroutine.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public bool allowSceneActivation { get; set; }

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }
    }

    internal enum CoroutinePhase
    {
        Update,
        EndOfFrame
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal CoroutinePhase m_Phase;
        private Func<bool> m_Ready;
        internal Coroutine m_WaitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
        }

        internal bool IsReady(CoroutinePhase phase)
        {
            return !m_Done && m_Phase == phase && (m_Ready == null || m_Ready());
        }

        // Runs the routine up to its next yield and records when it wants to resume.
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    m_Done = true;
                    // A routine that waits on this one goes on in the same frame, as in Unity.
                    EngineLoop.ResumeWaiters(this);
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (SetWait(y))
                {
                    return;
                }
            }
        }

        // Returns false when the routine may go on at once.
        private bool SetWait(object y)
        {
            m_Phase = CoroutinePhase.Update;
            m_WaitOn = null;
            int frame = Time.frameCount;
            WaitForSeconds wfs = y as WaitForSeconds;
            if (wfs != null)
            {
                float until = Time.time + wfs.m_Seconds;
                m_Ready = () => Time.frameCount > frame && Time.time >= until - 1e-5f;
                return true;
            }
            if (y is WaitForEndOfFrame)
            {
                m_Phase = CoroutinePhase.EndOfFrame;
                m_Ready = null;
                return true;
            }
            Coroutine other = y as Coroutine;
            if (other != null)
            {
                if (other.m_Done)
                {
                    return false;
                }
                m_WaitOn = other;
                m_Ready = () => other.m_Done;
                return true;
            }
            AsyncOperation op = y as AsyncOperation;
            if (op != null)
            {
                m_Ready = () => op.isDone;
                return true;
            }
            WWW www = y as WWW;
            if (www != null)
            {
                m_Ready = () => www.isDone;
                return true;
            }
            // null or any other value: the next frame.
            m_Ready = () => Time.frameCount > frame;
            return true;
        }
    }
}
