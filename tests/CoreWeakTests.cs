/*
 * Checks that WeakEvent and WeakReferenceActionInvoker hold their subscribers weakly. A subscriber
 * reclaimed by the GC is skipped on raise or execute, while static handlers and live subscribers
 * keep working. Removal and clearing match handlers, actions and recipients exactly.
 */
using System.Runtime.CompilerServices;

namespace DevExpress.Maui.Core.Tests;

public class CoreWeakTests {
    class Subscriber {
        public static int StaticRuns;
        public int Runs;
        public void On(object sender, EventArgs e) => Runs++;
        public static void OnStatic(object sender, EventArgs e) => StaticRuns++;
        public void Receive(string m) => Runs++;
        public void Ping() => Runs++;
    }
    /// <summary>
    /// The second collection reclaims objects whose finalizers ran during the wait.
    /// </summary>
    static void Collect() {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }
    /// <summary>
    /// NoInlining keeps the subscriber local out of the calling test's frame, so nothing roots it
    /// once the method returns and Collect can reclaim it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static WeakReference Subscribe(WeakEvent<EventHandler, EventArgs> e) {
        var s = new Subscriber();
        e.Add(s.On);
        return new WeakReference(s);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IActionInvoker CreateInvoker(out WeakReference reference) {
        var s = new Subscriber();
        reference = new WeakReference(s);
        // The invoker is the only thing left referring to the subscriber, and the test shows the
        // subscriber can still be collected.
        return new WeakReferenceActionInvoker<string>(s, s.Receive);
    }
    [Fact]
    public void WeakEventDropsCollectedSubscriber() {
        var e = new WeakEvent<EventHandler, EventArgs>();
        var live = new Subscriber();
        e.Add(live.On);
        // A static handler has no target to lose, so it stays and runs once along with the live
        // subscriber.
        e.Add(Subscriber.OnStatic);
        var dead = Subscribe(e);
        Collect();
        Assert.False(dead.IsAlive);
        e.Raise(this, EventArgs.Empty);
        Assert.Equal(1, live.Runs);
        Assert.Equal(1, Subscriber.StaticRuns);
    }
    [Fact]
    public void WeakEventRemovesEachAddedHandler() {
        var e = new WeakEvent<EventHandler, EventArgs>();
        Subscriber a = new Subscriber(), b = new Subscriber();
        e.Add(a.On);
        e.Add((EventHandler)a.On + b.On);
        // Each Remove takes away one a.On entry: after the first one, a runs once and b once;
        // after the second, only b runs. That gives a = 1 and b = 2.
        e.Remove(a.On);
        e.Raise(this, EventArgs.Empty);
        e.Remove(a.On);
        e.Raise(this, EventArgs.Empty);
        Assert.Equal(1, a.Runs);
        Assert.Equal(2, b.Runs);
    }
    [Fact]
    public void ActionInvokerDoesNotRunAfterTargetIsCollected() {
        var invoker = CreateInvoker(out var reference);
        Collect();
        Assert.False(reference.IsAlive);
        // After collection, executing does nothing and Target reads null.
        invoker.ExecuteIfMatched(null, "m");
        Assert.Null(invoker.Target);
    }
    [Fact]
    public void ActionInvokerMatchesRecipientAndAction() {
        Subscriber s = new Subscriber(), other = new Subscriber();
        IActionInvoker invoker = new WeakReferenceActionInvoker<string>(s, s.Receive), plain = new WeakReferenceActionInvoker(s, s.Ping);
        invoker.ExecuteIfMatched(typeof(Label), "m");
        invoker.ExecuteIfMatched(typeof(Subscriber), "m");
        plain.ExecuteIfMatched(null, null);
        // Clearing needs both the action and the recipient to match, so these mismatched pairs
        // leave the invoker working.
        invoker.ClearIfMatched(new Action<string>(other.Receive), s);
        invoker.ClearIfMatched(new Action<string>(s.Receive), other);
        invoker.ExecuteIfMatched(null, "m");
        Assert.Equal(3, s.Runs);
        invoker.ClearIfMatched(new Action<string>(s.Receive), s);
        // The invoker without a parameter clears by recipient alone, with a null action.
        plain.ClearIfMatched(null, s);
        invoker.ExecuteIfMatched(null, "m");
        plain.ExecuteIfMatched(null, null);
        Assert.Equal(3, s.Runs);
    }
}
