/*
 * Runs an action on the dispatcher's thread: inline when already there, otherwise queued with
 * Dispatch, so the caller may return first.
 */
using Microsoft.Maui.Dispatching;
using System;
namespace DevExpress.Maui.Core.Internal {
    public static class DispatcherExtensions {
        public static void DispatchIfRequered(this IDispatcher dispatcher, Action action) {
            if(dispatcher.IsDispatchRequired)
                dispatcher.Dispatch(action);
            else
                action();
        }
    }
}
