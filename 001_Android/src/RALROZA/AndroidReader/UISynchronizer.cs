using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using RALROZA.AndroidReader.Activities;

namespace RALROZA.AndroidReader
{
    /// <summary>
    /// Runs work on the UI thread and waits until it is done.
    /// </summary>
    public static class UISynchronizer
    {
        private static Thread uiThread;

        /// <summary>
        /// Called on the UI thread, once MainActivity.Instance is set.
        /// </summary>
        public static void Initialize()
        {
            uiThread = Thread.CurrentThread;
        }

        /// <summary>
        /// Runs the action on the UI thread (at once when already on it) and rethrows what it throws.
        /// </summary>
        public static void RunSync(Action action)
        {
            if (Thread.CurrentThread == uiThread)
            {
                action();
                return;
            }

            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                MainActivity.Instance.RunOnUiThread(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            error?.Throw();
        }
    }
}
