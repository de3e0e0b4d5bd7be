// Stand-in (README, "Stand-ins"; System.ServiceModel.NetNamedPipe is not served): the
// Begin/End pairs of the channels' operations, over their tasks.
namespace System.ServiceModel.Channels
{
    internal static class TaskApm
    {
        /// <summary>
        /// <paramref name="task"/> as the IAsyncResult of a Begin method: completed with the task,
        /// holding <paramref name="state"/>, and handed to <paramref name="callback"/> then.
        /// </summary>
        internal static IAsyncResult ToApm<T>(this Task<T> task, AsyncCallback callback, object state)
        {
            var result = new TaskCompletionSource<T>(state);
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    result.TrySetException(t.Exception.InnerExceptions);
                }
                else if (t.IsCanceled)
                {
                    result.TrySetCanceled();
                }
                else
                {
                    result.TrySetResult(t.Result);
                }
                callback?.Invoke(result.Task);
            }, TaskScheduler.Default);
            return result.Task;
        }
    }
}
