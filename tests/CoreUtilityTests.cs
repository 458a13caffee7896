/*
 * Tests small layout and helper routines: star, fixed and auto sizing within a length budget,
 * capping sizes to a budget, tracking the first item index of visible elements, math helpers,
 * ordered ranges, a size converter that also takes a single value, font creation, template
 * selection, and dispatching only when needed.
 */
using System.Globalization;
using Microsoft.Maui.Dispatching;
using Size = Microsoft.Maui.Graphics.Size;

namespace DevExpress.Maui.Core.Tests;

public class CoreUtilityTests {
    /// <summary>
    /// Dispatcher that stores the action instead of running it, so the test can see whether the
    /// work was queued or ran inline.
    /// </summary>
    class Dispatcher : IDispatcher {
        public bool IsDispatchRequired { get; set; }
        public Action Queued;
        public bool Dispatch(Action action) => (Queued = action) != null;
        public bool DispatchDelayed(TimeSpan delay, Action action) => false;
        public IDispatcherTimer CreateTimer() => null;
    }
    /// <summary>
    /// A star length defaults to bounds 0 to 1000, so only the values a test passes change the
    /// result.
    /// </summary>
    static ConstrainedSize Star(double value, double min = 0, double max = 1000) =>
        new ConstrainedSize { Length = new GridLength(value, GridUnitType.Star), MinLength = min, MaxLength = max };
    static ConstrainedSize Fixed(double value) => new ConstrainedSize { Length = new GridLength(value) };

    [Fact]
    public void MeasureSharesBudgetAndPinsStarsAtTheirBounds() {
        var auto = new ConstrainedSize { Length = GridLength.Auto, ContentLength = 20 };
        // From 320, fixed 100 and auto content 20 leave 200, which stars 1 and 3 split into 50 and
        // 150.
        Assert.Equal(new[] { 50d, 100, 150, 20 }, new[] { Star(1), Fixed(100), Star(3), auto }.Measure(320));
        // An even share of 50 is below the minimum of 80, so the first star is pinned at 80 and
        // the other gets the remaining 20.
        Assert.Equal(new[] { 80d, 20 }, new[] { Star(1, min: 80), Star(1) }.Measure(100));
        // The first star is capped at its maximum of 50, and the other takes the remaining 250.
        Assert.Equal(new[] { 50d, 250 }, new[] { Star(1, max: 50), Star(1) }.Measure(300));
        // A fixed 200 is kept although it exceeds the budget of 100, and the star still gets its
        // minimum of 7.
        Assert.Equal(new[] { 200d, 7 }, new[] { Fixed(200), Star(1, min: 7) }.Measure(100));
    }
    [Fact]
    public void FitToBudgetCapsLargestSizes() {
        // 10+50+20 = 80 is over 60, so the largest is cut to 30. Two sizes over a budget of 10
        // become 5 each, and negative sizes become 0.
        Assert.Equal(new[] { 10d, 30, 20 }, new[] { 10d, 50, 20 }.FitToBudget(60));
        Assert.Equal(new[] { 5d, 5 }, new[] { 10d, 20 }.FitToBudget(10));
        Assert.Equal(new[] { 0d, 20 }, new[] { -5d, 20 }.FitToBudget(100));
        Assert.Equal(new[] { 0, 3, 2 }, new[] { -1, 5, 2 }.Select(x => x.Coerce(0, 3)));
    }
    [Fact]
    public void VisibleElementCollectionTracksFirstIndex() {
        // An empty collection returns null from its indexer, and IndexInItemsSource is the Index
        // of its first element.
        var c = new VisibleElementCollection(4);
        Assert.Null(c[0]);
        c.AddToEnd(new LayoutElement { Index = 40 });
        c.AddToEnd(new LayoutElement { Index = 41 });
        c.AddToStart(new LayoutElement { Index = 39 });
        Assert.Equal(39, c.IndexInItemsSource);
        // Position 2, counted from the first element 39, maps to item 41.
        Assert.Equal(41, c.GetIndexInItemsSource(2));
        // true removes from the start (39); false removes from the end (41, then 40). Once empty,
        // the index reads int.MaxValue.
        c.RemoveElement(true);
        Assert.Equal(40, c.IndexInItemsSource);
        c.RemoveElement(false);
        Assert.Equal(40, c.IndexInItemsSource);
        c.RemoveElement(false);
        Assert.Equal(int.MaxValue, c.IndexInItemsSource);
    }
    [Fact]
    public void DXMathComputes() {
        // Lerp extrapolates past t = 1: 10 + (20 - 10) * 1.5 = 25.
        Assert.Equal(25, DXMath.Lerp(10, 20, 1.5));
        Assert.Equal(new[] { 0, 10, 5 }, new[] { -1, 11, 5 }.Select(x => DXMath.ClampInt(0, 10, x)));
        // Angles wrap into one turn: -30 becomes 330, and 725 - 720 = 5.
        Assert.Equal(new[] { 330d, 5 }, new[] { -30d, 725 }.Select(DXMath.SanitizeDegreesDouble));
        var m = new[] { new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 }, new double[] { 7, 8, 9 } };
        // Each result is the vector dotted with one row: 1*1 + 2*2 + 3*3 = 14, 4 + 10 + 18 = 32, 7
        // + 16 + 27 = 50.
        Assert.Equal(new double[] { 14, 32, 50 }, DXMath.MatrixMultiply(new double[] { 1, 2, 3 }, m));
        Assert.Equal(Math.PI, DXMath.ToRadians(180));
    }
    [Fact]
    public void RangesKeepOrderAndInvalidSentinel() {
        // The ends are stored in ascending order whatever the argument order, and IsWithin
        // includes both ends. Invalid contains no value, not even int.MinValue.
        var r = new RangeI(5, 2);
        Assert.Equal("[RangeI: 2 - 5]", r.ToString());
        Assert.Equal(new[] { true, true, false }, new[] { 2, 5, 6 }.Select(r.IsWithin));
        Assert.False(RangeI.Invalid.IsWithin(int.MinValue));
        Assert.Equal("[RangeI: Invalid]", RangeI.Invalid.ToString());
        // RangeD equality does not depend on argument order either.
        Assert.Equal(new RangeD(1, 3), new RangeD(3, 1));
    }
    [Fact]
    public void SizeConverterAcceptsSingleValue() {
        var c = new SizeWithSingleValueTypeConverter();
        Assert.Equal(new Size(10), c.ConvertFrom(null, null, "10"));
        Assert.Equal(new Size(10, 20), c.ConvertFrom(null, null, "10,20"));
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try {
            // "2.5" still parses as 2.5 under de-DE, where the comma is the decimal separator, so
            // parsing does not follow the current culture; a comma separates width from height.
            Assert.Equal(new Size(2.5), c.ConvertFrom(null, null, "2.5"));
        } finally {
            CultureInfo.CurrentCulture = culture;
        }
    }
    [Fact]
    public void FontBuilderAppliesFamilyAndAttributes() {
        // A null family gives the system font with bold weight and italic slant; the last argument
        // turns font scaling off.
        Assert.Equal(Font.SystemFontOfSize(12, FontWeight.Bold, FontSlant.Italic), FontBuilder.CreateFont(FontAttributes.Bold | FontAttributes.Italic, null, 12));
        Assert.Equal(Font.OfSize("Arial", 14, enableScaling: false), FontBuilder.CreateFont(FontAttributes.None, "Arial", 14, false));
    }
    [Fact]
    public void SelectTemplateResolvesSelector() {
        var template = new DataTemplate(typeof(Label));
        DataTemplate selector = new Selector { Template = template };
        Assert.Same(template, selector.SelectTemplate("item", new Label()));
        // On a plain DataTemplate, SelectTemplate returns the template itself; on a selector it
        // returns the selected one.
        Assert.Same(template, template.SelectTemplate("item", new Label()));
    }
    [Fact]
    public void DispatchIfRequiredRunsInlineOrQueues() {
        var d = new Dispatcher();
        int runs = 0;
        // Runs inline while no dispatch is required. Otherwise the action is only handed to
        // Dispatch and runs is left unchanged.
        d.DispatchIfRequered(() => runs++);
        Assert.Equal(1, runs);
        d.IsDispatchRequired = true;
        d.DispatchIfRequered(() => runs++);
        Assert.Equal(1, runs);
        Assert.NotNull(d.Queued);
    }
}
