using System;
using System.Linq;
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

var handlers = app.Services.GetRequiredService<IMauiHandlersFactory>();
var label = new DXLabel { Text = "Hello" };
Console.WriteLine($"DXLabel handler: {handlers.GetHandler(label.GetType()).GetType().Name}");

var row = new[] {
    new ConstrainedSize { Length = new GridLength(100), MaxLength = double.MaxValue },
    new ConstrainedSize { Length = GridLength.Star, MinLength = 0, MaxLength = double.MaxValue },
    new ConstrainedSize { Length = new GridLength(3, GridUnitType.Star), MinLength = 0, MaxLength = 120 },
};
Console.WriteLine($"Row of 100, * and 3* (max 120) in 300: {string.Join(", ", row.Measure(300))}");
