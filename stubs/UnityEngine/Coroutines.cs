// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions, stepped once a frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>
    /// Resumes on the first frame when Time.time has reached the time of the yield plus the seconds.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Runs as a nested routine: checked at the yield and then once a frame while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;

        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                    until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup + Engine.TimeTolerance < until)
                    return true;
                until = -1;
                return false;
            }
        }

        public override void Reset() => until = -1;
    }

    /// <summary>
    /// A running routine of a MonoBehaviour: a stack of IEnumerators, the top one running.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int startFrame, endOfFrame = -1;
        internal float resumeTime = -1;
        internal Coroutine awaited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public static partial class Engine
    {
        /// <summary>
        /// Time comparisons allow this much, so float rounding never costs a waiting routine a frame.
        /// </summary>
        internal const float TimeTolerance = 1e-4f;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool endOfFramePhase;

        /// <summary>
        /// Runs the routine at once up to its first yield. During a frame it is not stepped again that frame.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));
            if (!Alive(owner))
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine) { startFrame = stepping ? Time.frameCount : -1 };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine coroutine in coroutines)
                if (which(coroutine))
                    coroutine.done = true;
        }

        /// <summary>
        /// Stops the coroutines whose object was destroyed or is no longer active, as Unity does.
        /// </summary>
        internal static void StopOrphanCoroutines() => StopCoroutines(coroutine => !Alive(coroutine.owner));

        static void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done || coroutine.startFrame == Time.frameCount || coroutine.endOfFrame >= 0)
                    continue;
                if (coroutine.awaited != null ? coroutine.awaited.done : Time.time + TimeTolerance >= coroutine.resumeTime)
                    Advance(coroutine);
            }
            endOfFramePhase = true;
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutine.endOfFrame >= 0 && coroutine.endOfFrame <= Time.frameCount)
                    Advance(coroutine);
            endOfFramePhase = false;
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        /// <summary>
        /// Moves the top routine on until it yields something to wait for, or the whole stack has ended.
        /// </summary>
        static void Advance(Coroutine coroutine)
        {
            coroutine.resumeTime = coroutine.endOfFrame = -1;
            coroutine.awaited = null;
            while (!coroutine.done)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool running;
                try
                {
                    running = top.MoveNext();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    coroutine.done = true;
                    return;
                }
                if (coroutine.done)
                    return;
                if (!running)
                {
                    coroutine.stack.Pop();
                    coroutine.done = coroutine.stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        coroutine.stack.Push(nested);
                        continue;
                    case Coroutine other when !other.done:
                        coroutine.awaited = other;
                        return;
                    case Coroutine _:
                        continue;
                    case WaitForSeconds wait:
                        coroutine.resumeTime = Time.time + wait.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        coroutine.endOfFrame = stepping && !endOfFramePhase ? Time.frameCount : Time.frameCount + 1;
                        return;
                    default:
                        return;
                }
            }
        }
    }
}
