using System;
using System.Windows.Threading;

namespace Nortevo
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// Lets the current dispatcher run all pending work down to background priority, so that
        /// a changed value shows before the caller goes on.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }
    }
}
