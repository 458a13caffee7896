using System;
using Android.StandIn;
using DevExpress.Maui.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;

namespace DevExpress.Maui.Core.Tests {
    /// <summary>
    /// One app for the whole run, started on the device stand-in as an app starts the library.
    /// </summary>
    static class TestApp {
        static readonly Lazy<MauiApp> app = new Lazy<MauiApp>(() => {
            AndroidDevice.Start();
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<Application>();
            builder.UseDevExpress();
            var result = builder.Build();
            result.Services.GetRequiredService<IMauiHandlersFactory>();
            AndroidDevice.Launch(result);
            return result;
        });
        public static MauiApp App => app.Value;
        public static T GetService<T>() => App.Services.GetRequiredService<T>();
    }
}
