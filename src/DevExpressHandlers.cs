using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Keeps the controls' handler registrations and adds them to the app's handler collection,
    /// which the library's start hands over when MAUI first builds its handler factory; a control
    /// may register when its type first initialises, before or after that.
    /// </summary>
    public static class DevExpressHandlers {
        static readonly List<Action<IMauiHandlersCollection>> registrations = new List<Action<IMauiHandlersCollection>>();
        static IMauiHandlersCollection handlers;
        internal static void SetHandlers(IMauiHandlersCollection value) {
            handlers = value;
            registrations.ForEach(x => x(value));
        }
        public static void TryAddHandler<TView, THandler>() where TView : IView where THandler : IViewHandler {
            Action<IMauiHandlersCollection> register = x => x.TryAddHandler<TView, THandler>();
            registrations.Add(register);
            if(handlers != null)
                register(handlers);
        }
    }
    public class DXLabelHandler : Microsoft.Maui.Handlers.LabelHandler {
    }
}
