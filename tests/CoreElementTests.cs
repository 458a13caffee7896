/*
 * Checks that DXElementBaseCore follows the loaded state of the view that holds it, passes that
 * state on to its logical children, and runs property-changed handlers in the order they were
 * registered.
 */
namespace DevExpress.Maui.Core.Tests;

public class CoreElementTests {
    class DXElement : DXElementBaseCore {
        /// <summary>
        /// Upper-case letters come from the overrides and lower-case letters from the events;
        /// "LlUu" shows each override runs before its event.
        /// </summary>
        public string Log = "";
        public DXElement() {
            Loaded += (s, e) => Log += "l";
            Unloaded += (s, e) => Log += "u";
        }
        public bool Live => IsLoaded;
        protected override void OnLoaded() => Log += "L";
        protected override void OnUnloaded() => Log += "U";
    }
    // A view gets Loaded once it is in a Window, and Unloaded when taken out of the page.
    static ContentPage Load(View view) {
        var page = new ContentPage { Content = view };
        new Window(page);
        return page;
    }
    [Fact]
    public void IsLoadedFollowsParentViewAndReachesChildren() {
        DXElement root = new DXElement(), child = new DXElement(), late = new DXElement();
        root.LogicalChildrenCore.Add(child);
        var view = new ContentView();
        view.AddLogicalChild(root);
        var page = Load(view);
        Assert.True(child.Live);
        // A child added to an element that is already loaded becomes loaded at once.
        root.LogicalChildrenCore.Add(late);
        Assert.True(late.Live);
        page.Content = null;
        Assert.False(child.Live);
        Assert.Equal("LlUu", root.Log);
        Load(view);
        // Removing the root from its view unloads it even though the view is still in a window.
        view.RemoveLogicalChild(root);
        Assert.False(root.Live);
    }
    [Fact]
    public void PropertyChangedHandlersRunInOrder() {
        var e = new DXElement();
        var log = "";
        e.RegisterPropertyChanged(nameof(e.ClassId), () => log += "1");
        e.RegisterPropertyChanged(nameof(e.ClassId), () => log += "2");
        e.ClassId = "x";
        Assert.Equal("12", log);
    }
}
