// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal override void Cloned() { awoken = onEnabled = started = false; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            EngineHost.Advance(co);
            if (!co.done) EngineHost.coroutines.Add(co);
            return co;
        }

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Call { mb = this, method = methodName, at = Time.now + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.invokes.Add(new EngineHost.Call { mb = this, method = methodName, at = Time.now + time, rate = repeatRate }); }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(c => c.mb == (object)this); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(c => c.mb == (object)this && c.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
