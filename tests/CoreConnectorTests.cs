/*
 * Covers three connectors that let a parent view host children and content. DXChildrenConnector
 * mirrors its logical and visual lists into the parent's LogicalChildren and reports each change.
 * DXCommandConnector follows a command's CanExecute. DXContentBundleConnector resolves content and
 * template once the parent is loaded.
 */
namespace DevExpress.Maui.Core.Tests;

public class CoreConnectorTests {
    [Fact]
    public void ChildrenStandInParentLogicalChildren() {
        var parent = new ContentView { BindingContext = "a" };
        var log = new List<string>();
        // The callbacks receive the child, its index and a flag that is True for visual children,
        // as "+v0True" in the log shows.
        var c = new DXChildrenConnector(parent, (x, i, v) => log.Add($"+{x.ClassId}{i}{v}"), (x, i, v) => log.Add($"-{x.ClassId}{i}{v}"));
        Label l1 = new Label { ClassId = "a" }, l2 = new Label { ClassId = "b" }, v1 = new Label { ClassId = "v" };
        c.LogicalChildren.Add(l1);
        c.VisualChildren.Add(v1);
        c.LogicalChildren.Insert(0, l2);
        // Logical children come first and visual children after, although v1 was added before l2.
        Assert.Equal(new[] { l2, l1, v1 }, parent.LogicalChildren);
        Assert.Equal(parent.LogicalChildren, c.AllChildren);
        parent.BindingContext = "b";
        Assert.Equal("b", v1.BindingContext);
        // Clear removes logical children from the end backwards ("-a1" then "-b0") and takes the
        // inherited binding context away from them, while visual children stay.
        c.LogicalChildren.Clear();
        Assert.Equal(new[] { v1 }, parent.LogicalChildren);
        Assert.Null(l1.BindingContext);
        Assert.Equal(new[] { "+a0False", "+v0True", "+b0False", "-a1False", "-b0False" }, log);
    }
    [Fact]
    public void ChildPropertyHandlersFire() {
        // The trailing true allows per-child property handlers; a connector built without it
        // throws NotSupportedException on registration.
        var c = new DXChildrenConnector(new ContentView(), delegate { }, delegate { }, true);
        var hits = new List<string>();
        c.RegisterLogicalChildPropertyChanged("Text", x => hits.Add("l" + x.ClassId));
        c.RegisterVisualChildPropertyChanged("Text", x => hits.Add("v" + x.ClassId));
        Label l = new Label { ClassId = "1" }, v = new Label { ClassId = "2" };
        c.LogicalChildren.Add(l);
        c.VisualChildren.Add(v);
        l.Text = "x";
        v.Text = "x";
        // Removing v detaches its handler, so changing its Text afterwards adds no hit.
        c.VisualChildren.Remove(v);
        v.Text = "y";
        Assert.Equal(new[] { "l1", "v2" }, hits);
        var plain = new DXChildrenConnector(new ContentView(), delegate { }, delegate { });
        Assert.Throws<NotSupportedException>(() => plain.RegisterLogicalChildPropertyChanged("Text", null));
        Assert.Throws<NotSupportedException>(() => plain.RegisterVisualChildPropertyChanged("Text", null));
    }
    [Fact]
    public void CommandConnectorFollowsCommand() {
        bool allowed = false;
        object ran = null;
        int changed = 0;
        var command = new Command(p => ran = p, p => allowed && (string)p != "no");
        // The callback counts the connector's change notifications; the steps below yield four of
        // them.
        var c = new DXCommandConnector(() => changed++) { Command = command };
        Assert.False(c.CanExecute);
        c.Execute("x");
        Assert.Null(ran);
        allowed = true;
        command.ChangeCanExecute();
        Assert.True(c.CanExecute);
        c.Execute("x");
        Assert.Equal("x", ran);
        // UpdateCanExecute evaluates CanExecute again with the given parameter; "no" is refused.
        c.UpdateCanExecute("no");
        Assert.False(c.CanExecute);
        c.CommandParameter = "p";
        // Once CommandParameter is set, it is passed in place of the Execute argument, so the
        // command runs with "p" even though "no" would be refused.
        c.Execute("no");
        Assert.Equal("p", ran);
        Assert.Equal(4, changed);
    }
    [Fact]
    public void ContentBundleResolvesTemplateOnLoad() {
        var parent = new ContentView();
        var c = new DXContentBundleConnector(parent);
        DataTemplate template = new DataTemplate(typeof(Label)), selected = new DataTemplate(typeof(Label));
        c.Content = "item";
        c.ContentTemplate = template;
        c.ContentTemplateSelector = new Selector { Template = selected };
        // Nothing is resolved while the parent is not yet loaded.
        Assert.Null(c.ActualContent);
        DXContentBundle raised = null;
        c.ActualContentChanged += (s, e) => raised = e.NewValue;
        // Placing the parent in another view loads it and resolves the bundle; while both are set,
        // ContentTemplate wins over the selector.
        new ContentView().Content = parent;
        Assert.Same(raised, c.ActualContent);
        Assert.Equal("item", raised.Content);
        Assert.Same(template, raised.Template);
        // With ContentTemplate cleared, the selector's template is used. A selector assigned to
        // ContentTemplate itself throws.
        c.ContentTemplate = null;
        Assert.Same(selected, c.ActualContent.Template);
        c.Content = "other";
        Assert.Equal("other", c.ActualContent.Content);
        Assert.Throws<NotSupportedException>(() => c.ContentTemplate = new Selector());
    }
    [Fact]
    public void ContentBindingContextFollowsParentUnlessSetElsewhere() {
        // The content inherits the parent's binding context only while it has none of its own.
        // Replaced content loses what it inherited, and a context set on the content directly
        // sticks.
        var parent = new ContentView { BindingContext = "a" };
        var c = new DXContentBundleConnector(parent);
        Label first = new Label(), own = new Label { BindingContext = "own" }, late = new Label();
        c.Content = first;
        parent.BindingContext = "b";
        Assert.Equal("b", first.BindingContext);
        c.Content = own;
        Assert.Null(first.BindingContext);
        parent.BindingContext = "c";
        Assert.Equal("own", own.BindingContext);
        c.Content = late;
        Assert.Equal("c", late.BindingContext);
        late.BindingContext = "x";
        parent.BindingContext = "d";
        Assert.Equal("x", late.BindingContext);
    }
}
