/*
 * Adds a work queue to a background task. AddToQueue creates the queue on first use and appends
 * the items, and ClearQueue empties it if it exists. TaskQueue.Take hands items out first in,
 * first out.
 */
using System.Collections.Generic;

namespace Common_Journal.General.BackgroundTask
{
    public abstract class ABackgroundTaskWithQueue<T> : ABackgroundTask
    {
        public TaskQueue<T> Queue { get; set; }


        public void ClearQueue()
        {
            if (Queue != null)
            {
                Queue.Clear();
            }
        }

        public void AddToQueue(List<T> pItems)
        {
            if (Queue == null)
            {
                Queue = new TaskQueue<T>();
            }

            // A null list throws from AddRange.
            Queue.AddRange(pItems);
        }
    }

    #region Hilfsklassen

    public class TaskQueue<T> : List<T>
    {
        /// <summary>
        ///     Remove the first Item and return it
        /// </summary>
        /// <returns></returns>
        public object Take()
        {
            // Returns null when the queue is empty, so if the queue holds null items a null result
            // does not prove it is empty.
            if (Count > 0)
            {
                var result = this[0];
                RemoveAt(0);
                return result;
            }

            return null;
        }
    }

    #endregion
}
