// Plain stand-in of the Unity engine: MonoBehaviour and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield; null (with an error line) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
        }
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// In this stub the type derives from YieldInstruction. Unity's WaitForSecondsRealtime derives
    /// from CustomYieldInstruction, which is an IEnumerator.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;
        internal int frame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }

        /// <summary>Whether the last yielded wait is over (null / numbers: one frame).</summary>
        internal bool Ready => wait is WaitForSeconds || wait is WaitForSecondsRealtime ? Time.Reached(until, wait is WaitForSecondsRealtime)
            : !(wait is Coroutine c) || c.done;

        internal void Resume()
        {
            frame = Time.frameCount;
            try
            {
                while (stack.Count > 0)
                {
                    IEnumerator e = stack.Peek();
                    if (!e.MoveNext()) { stack.Pop(); continue; }
                    if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
                    wait = e.Current;
                    if (wait is WaitForSeconds w) until = Time.now + w.seconds;
                    if (wait is WaitForSecondsRealtime r) until = Time.real + r.seconds;
                    return;
                }
            }
            catch (System.Exception x) { done = true; Engine.Report(x, owner.GetType().Name + " coroutine"); }
            done = true;
        }
    }
}
