using System;
using System.Reflection;

namespace DevExpress.Maui.Core.Internal;
/// <summary>
/// A messenger subscription that holds its recipient and the action's target only weakly.
/// </summary>
public abstract class WeakReferenceActionInvokerBase : IActionInvoker {
    readonly WeakReference targetReference;
    protected MethodInfo ActionMethod { get; private set; }
    protected WeakReference ActionTargetReference { get; }
    public object Target => targetReference.Target;
    protected WeakReferenceActionInvokerBase(object target, Delegate action) {
        targetReference = new WeakReference(target);
        ActionMethod = action.Method;
        ActionTargetReference = new WeakReference(action.Target);
    }
    protected abstract void Execute(object parameter);
    /// <summary>
    /// A null message target type reaches every recipient; otherwise only recipients of that type.
    /// </summary>
    public void ExecuteIfMatched(Type messageTargetType, object parameter) {
        var target = Target;
        if(messageTargetType == null || (target != null && messageTargetType.IsInstanceOfType(target)))
            Execute(parameter);
    }
    /// <summary>
    /// Drops the action when the recipient matches and the action is null or the same method on the
    /// same target.
    /// </summary>
    public void ClearIfMatched(Delegate action, object recipient) {
        if(!ReferenceEquals(recipient, Target))
            return;
        if(action != null && (action.Method != ActionMethod || !ReferenceEquals(action.Target, ActionTargetReference.Target)))
            return;
        ActionMethod = null;
    }
}
