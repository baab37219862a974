// Stand-in for UnityEngine's UnitySynchronizationContext: the frame thread's context. What other threads post to it
// (WebClient's progress and completion events) is queued and run in the frame loop, in the order it was posted.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    sealed class UnitySynchronizationContext : SynchronizationContext
    {
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (posted) posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        /// <summary>Runs what was posted before this frame's turn came (what they post runs next frame).</summary>
        internal void Exec()
        {
            int n;
            lock (posted) n = posted.Count;
            while (n-- > 0)
            {
                KeyValuePair<SendOrPostCallback, object> work;
                lock (posted) work = posted.Dequeue();
                try { work.Key(work.Value); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal void Clear()
        {
            lock (posted) posted.Clear();
        }
    }
}
