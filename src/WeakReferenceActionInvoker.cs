/*
 * Two invokers built on WeakReferenceActionInvokerBase call a stored action by reflection on the
 * target held in ActionTargetReference. The call is skipped when either the method or the target
 * is gone. The generic invoker casts its parameter to T, and the other passes no arguments.
 */
using System;

namespace DevExpress.Maui.Core.Internal;
public class WeakReferenceActionInvoker<T> : WeakReferenceActionInvokerBase {
    public WeakReferenceActionInvoker(object target, Action<T> action) : base(target, action) { }

    protected override void Execute(object parameter) {
        var method = ActionMethod;
        var target = ActionTargetReference.Target;
        if(method is not null && target is not null) {
            method.Invoke(target, [(T)parameter]);
        }
    }
}
public class WeakReferenceActionInvoker : WeakReferenceActionInvokerBase {
    public WeakReferenceActionInvoker(object target, Action action) : base(target, action) { }

    protected override void Execute(object parameter) {
        var method = ActionMethod;
        var target = ActionTargetReference.Target;
        if(method is not null && target is not null) {
            method.Invoke(target, null);
        }
    }
}
