// Stand-in for Unity's coroutine types and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal string MethodName;
        internal Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Wait;
        internal float ResumeTime;
        internal int LastFrame;
        internal bool Done;
    }

    public sealed class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
