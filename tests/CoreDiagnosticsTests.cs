/*
 * Checks how HotReloadHelper, VisualTreeElementImpl and VisualDiagnosticsHelper track visual
 * children and report additions and removals with indexes. The test class itself serves as the
 * diagnostics service: it is registered in the constructor and cleared in Dispose, and its
 * callbacks write "+id" and "-id index" to the log. Track instead logs the same format from MAUI's
 * VisualDiagnostics events for one owner.
 */
using System.Collections.Specialized;
using Service = DevExpress.Maui.Core.Internal.HotReloadHelper.VisualDiagnosticsHelper;

namespace DevExpress.Maui.Core.Tests;

public class CoreDiagnosticsTests : HotReloadHelper.IVisualDiagnostics, IDisposable {
    readonly List<string> log = new List<string>();
    public CoreDiagnosticsTests() {
        // xUnit creates a new instance for each test, so every test runs between this registration
        // and Dispose.
        Service.TestSetService(this);
        Service.IsInTest = true;
    }
    public void Dispose() {
        Service.TestClearService();
        Service.IsInTest = false;
    }
    public void OnChildAdded(IVisualTreeElement parent, IVisualTreeElement child) => log.Add("+" + ((Element)child).ClassId);
    public void OnChildRemoved(IVisualTreeElement parent, IVisualTreeElement child, int index) => log.Add("-" + ((Element)child).ClassId + index);
    // MAUI's VisualDiagnostics reports only while its diagnostics feature is on.
    void Track(object owner) {
        AppContext.SetSwitch("Microsoft.Maui.RuntimeFeature.EnableMauiDiagnostics", true);
        // Only changes under the given owner are logged, in the same format as the service
        // callbacks.
        VisualDiagnostics.VisualTreeChanged += (s, e) => {
            if(e.Parent == owner)
                log.Add(e.ChangeType == VisualTreeChangeType.Add ? "+" + ((Element)e.Child).ClassId : "-" + ((Element)e.Child).ClassId + e.ChildIndex);
        };
    }
    static Label[] Labels(params string[] ids) => ids.Select(x => new Label { ClassId = x }).ToArray();

    [Fact]
    public void HotReloadHelperTracksAndReportsChildren() {
        var owner = new ContentView();
        var h = new HotReloadHelper(owner);
        var x = Labels("a", "b", "c", "d");
        // OnChildChanged parents the new child to the owner and unparents the old one, reporting
        // the removal at index 0 before the addition.
        h.OnChildChanged(null, x[0]);
        Assert.Same(owner, x[0].Parent);
        h.OnChildChanged(x[0], x[1]);
        Assert.Null(x[0].Parent);
        Assert.Equal(new[] { x[1] }, h.GetVisualChildren());
        // In the event args the new item is a and the old items are c and d at index 2, so the
        // removals are reported at 2 and 3 and the addition after them.
        h.OnChildrenCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, new[] { x[0] }, new[] { x[2], x[3] }, 2));
        Assert.Equal(new[] { "+a", "-a0", "+b", "-c2", "-d3", "+a" }, log);
    }
    [Theory, InlineData(false), InlineData(true)]
    public void HotReloadHelperReportsClearingWithRealIndexes(bool dx) {
        var h = new HotReloadHelper(new ContentView());
        // Clear is reported as one removal per item with its real index, for both collection
        // types, rather than as a single reset.
        ObservableCollectionCore<Label> items = dx ? new DXObservableCollection<Label>() : new ObservableCollectionCore<Label>();
        foreach(var x in Labels("a", "b", "c"))
            items.Add(x);
        h.SubscribeChildren(items);
        items.Clear();
        // After unsubscribing, the later Add and Clear add nothing to the log.
        h.UnsubscribeChildren(items);
        items.Add(new Label());
        items.Clear();
        Assert.Equal(new[] { "-a0", "-b1", "-c2" }, log);
    }
    [Fact]
    public void HotReloadHelperReportsRangeChangesItemByItem() {
        var h = new HotReloadHelper(new ContentView());
        var items = new DXObservableCollection<Label>();
        items.CollectionChanged += h.OnChildrenCollectionChanged;
        // Range operations are reported one item at a time; the removed range gives indexes 0 and
        // 1 in turn.
        items.AddRange(Labels("s", "t"));
        items.RemoveRange(0, 2);
        Assert.Equal(new[] { "+s", "+t", "-s0", "-t1" }, log);
    }
    [Fact]
    public void VisualTreeElementImplTracksAndReportsChildren() {
        var owner = new ContentView();
        Track(owner);
        var impl = new VisualTreeElementImpl(owner);
        var x = Labels("a", "b");
        impl.OnChildChanged(null, x[0]);
        Assert.Same(owner, x[0].Parent);
        impl.OnChildChanged(x[0], x[1]);
        Assert.Null(x[0].Parent);
        Assert.Equal(new[] { x[1] }, impl.GetVisualChildren());
        Assert.Equal(new[] { "+a", "-a0", "+b" }, log);
    }
    [Fact]
    public void VisualDiagnosticsHelperReportsIndexesFromAddTime() {
        var owner = new ContentView();
        Track(owner);
        var h = new VisualDiagnosticsHelper(owner);
        var x = Labels("a", "b", "c");
        var items = x.Take(2).ToList();
        // The indexes come from when the items were added: replacing b reports "-b1", and removing
        // a later reports "-a0".
        h.OnChildrenChanged(items, null, items.ToArray());
        items[1] = x[2];
        h.OnChildChanged(items, x[1], x[2]);
        items.RemoveAt(0);
        h.OnChildrenChanged(items, new[] { x[0] }, null);
        Assert.Equal(new[] { "+a", "+b", "-b1", "+c", "-a0" }, log);
    }
}
