using System;
using System.IO;
using System.Text;
using Android.App;
using Android.StandIn;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;

// The app runs on the Android device stand-in (stubs/Android) and starts the library as an app does.
AndroidDevice.Start();
var builder = MauiApp.CreateBuilder();
builder.UseMauiApp<Application>();
builder.UseDevExpress();
var app = builder.Build();
AndroidDevice.Launch(app);
AndroidDevice.RunOnMainThread(() => AndroidDevice.Launch(new Activity(), null, null, 0, null));

var handlers = app.Services.GetRequiredService<IMauiHandlersFactory>();
var label = new DXLabel { Text = "Hello" };
Console.WriteLine($"DXLabel handler: {handlers.GetHandler(label.GetType()).GetType().Name}");

var row = new[] {
    new ConstrainedSize { Length = new GridLength(100), MaxLength = double.MaxValue },
    new ConstrainedSize { Length = GridLength.Star, MaxLength = double.MaxValue },
    new ConstrainedSize { Length = new GridLength(3, GridUnitType.Star), MaxLength = 120 },
};
// Measure is given 300 units for the three entries, the third being 3 stars capped at MaxLength
// 120; the lengths it returns are printed comma-separated.
Console.WriteLine($"Row of 100, * and 3* (max 120) in 300: {string.Join(", ", row.Measure(300))}");

var print = app.Services.GetRequiredService<IDXPrintService>();
// The stream holds only the bytes of a PDF header line, under the job name Report.
var printed = await print.PrintAsync(new MemoryStream(Encoding.UTF8.GetBytes("%PDF-1.4")), "Report");
Console.WriteLine($"Printed: {printed}");

var themeManager = (PlatformThemeManager)app.Services.GetRequiredService<IPlatformThemeManager>();
// SystemSeedColor may be null; the ?. then yields null, and the interpolation prints nothing after
// the colon.
Console.WriteLine($"System seed colour chroma: {themeManager.SystemSeedColor?.Chroma:F2}");
