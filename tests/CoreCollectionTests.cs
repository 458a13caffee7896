/*
 * Checks the order of DXObservableCollection notifications: before-events fire, then
 * CollectionChanged, then after-events. The test runs both through the class's own events and
 * through IDXObservableCollection. Each log entry holds the index, the items and the Count at that
 * moment.
 */
namespace DevExpress.Maui.Core.Tests;

public class CoreCollectionTests {
    static List<string> Log(DXObservableCollection<string> c, bool viaInterface) {
        var log = new List<string>();
        DXEventHandler<IDXObservableCollectionChangedEventArgs> h(string name) =>
            (s, e) => log.Add($"{name}{e.Index}:{string.Join(",", e.Items.Cast<string>())}:{c.Count}");
        if(viaInterface) {
            IDXObservableCollection i = c;
            i.ItemsAdding += h("adding"); i.ItemsAdded += h("added");
            i.ItemsRemoving += h("removing"); i.ItemsRemoved += h("removed");
        } else {
            c.ItemsAdding += h("adding"); c.ItemsAdded += h("added");
            c.ItemsRemoving += h("removing"); c.ItemsRemoved += h("removed");
        }
        c.Clearing += (s, e) => log.Add("clearing:" + c.Count);
        c.CollectionChanged += (s, e) => log.Add(e.Action.ToString());
        return log;
    }
    [Theory, InlineData(false), InlineData(true)]
    public void ChangesAreRaisedBeforeAndAfter(bool viaInterface) {
        var c = new DXObservableCollection<string> { "a" };
        var log = Log(c, viaInterface);
        c.Add("b");
        c.RemoveAt(0);
        ((IDXObservableCollection)c).InsertRange(0, new[] { "x", "y" });
        // An empty range raises nothing, so no entries appear between the insert's "added" and the
        // range removal's "removing".
        c.AddRange(new string[0]);
        c.RemoveRange(1, 2);
        // A replace raises removing and adding before Replace, and removed and added after. Clear
        // raises removing with every item, then Clearing, Reset, and removed once Count is 0.
        c[0] = "z";
        c.Clear();
        Assert.Equal(new[] {
            "adding1:b:1", "Add", "added1:b:2", "removing0:a:2", "Remove", "removed0:a:1",
            "adding0:x,y:1", "Add", "added0:x,y:3", "removing1:y,b:3", "Remove", "removed1:y,b:1",
            "removing0:x:1", "adding0:z:1", "Replace", "removed0:x:1", "added0:z:1",
            "removing0:z:1", "clearing:1", "Reset", "removed0:z:0" }, log);
    }
}
