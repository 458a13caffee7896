/*
 * An event whose subscribers are held only through a WeakReference to each delegate's target, so
 * subscribing does not keep that object alive. Entries live in one list that is locked on itself.
 * Add stores one entry per delegate in the invocation list, and Remove deletes one entry matching
 * target and method. Raise calls each entry through reflection and drops those whose target was
 * collected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace DevExpress.Maui.Core.Internal {
    public class WeakEvent<TEventHandler, TEventArgs> {
        readonly List<WeakHandler> weakHandlers;

        public WeakEvent() : this(0) { }
        public WeakEvent(int capacity) {
            weakHandlers = new List<WeakHandler>(capacity);
        }

        [DebuggerStepThrough]
        public void Add(TEventHandler handler) {
            lock(weakHandlers)
                foreach(var @delegate in ((Delegate)(object)handler).GetInvocationList())
                    weakHandlers.Add(new WeakHandler(@delegate));
        }

        public void Remove(TEventHandler handler) {
            var @delegate = (Delegate)(object)handler;
            lock(weakHandlers) {
                // Searching from the end removes the most recent match, so a handler added twice
                // needs two Remove calls.
                var i = weakHandlers.FindLastIndex(x => Match(x, @delegate));
                if(i >= 0)
                    weakHandlers.RemoveAt(i);
            }
        }

        public void Raise(object sender, TEventArgs e) {
            // Handlers are invoked outside the lock on a snapshot taken under it, so a handler may
            // Add or Remove during Raise; only entries whose target was already collected are
            // removed afterwards.
            List<WeakHandler> handlers;
            lock(weakHandlers)
                handlers = weakHandlers.ToList();
            var removeHandlers = handlers.Where(x => !Invoke(x, sender, e)).ToList();
            lock(weakHandlers)
                removeHandlers.ForEach(x => weakHandlers.Remove(x));
        }

        static bool Invoke(WeakHandler wh, object sender, TEventArgs e) {
            // Static handlers have no target to lose, so they are invoked with a null instance and
            // never pruned.
            if(wh.IsStatic) {
                wh.Method.Invoke(null, new object[] { sender, e });
                return true;
            }
            // Reading Target once into a local holds the object strongly, so it cannot be
            // collected between the null check and the call.
            var target = wh.Target;
            if(target == null)
                return false;
            // An exception from a handler surfaces from MethodInfo.Invoke as
            // TargetInvocationException and ends Raise before pruning.
            wh.Method.Invoke(target, new object[] { sender, e });
            return true;
        }
        static bool Match(WeakHandler wh, Delegate d) {
            return wh.Target == d.Target && wh.Method.Equals(d.Method);
        }

        delegate void WeakEventHandler(object target, object sender, TEventArgs e);

        class WeakHandler {
            readonly WeakReference target;
            public bool IsStatic => target == null;
            public object Target => target?.Target;
            public MethodInfo Method { get; private set; }

            public WeakHandler(Delegate handler) {
                target = handler.Target != null ? new WeakReference(handler.Target) : null;
                Method = handler.Method;
            }
        }
    }
}
