/*
 * Checks the library's startup registrations through the test app's service container. The handler
 * factory maps DXLabel to DXLabelHandler and keeps that mapping when another handler is offered
 * later. Each platform service interface resolves to the library's own class.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    public class StartTests {
        [Fact]
        public void DXLabelGetsItsHandlerAndAFirstRegistrationIsKept() {
            var factory = TestApp.GetService<IMauiHandlersFactory>();
            Assert.IsType<DXLabelHandler>(factory.GetHandler(new DXLabel().GetType()));
            // TryAddHandler does not replace a registration that already exists, so the factory
            // still returns DXLabelHandler.
            DevExpressHandlers.TryAddHandler<DXLabel, LabelHandler>();
            Assert.IsType<DXLabelHandler>(factory.GetHandler(typeof(DXLabel)));
        }
        [Fact]
        public void PlatformServicesResolveToTheLibrarysImplementations() {
            Assert.IsType<DXPrintService>(TestApp.GetService<IDXPrintService>());
            Assert.IsType<DXSaveFileDialogService>(TestApp.GetService<IDXSaveFileDialogService>());
            Assert.IsType<ThreadUtilsService>(TestApp.GetService<IPlatformThreadUtilsService>());
            Assert.IsType<PlatformThemeManager>(TestApp.GetService<IPlatformThemeManager>());
        }
        [Fact]
        public void ActualEnableStandardLayoutFallsBackToTheGlobalSetting() {
            var label = new DXLabel();
            DXLabel.GlobalEnableStandardLayout = true;
            Assert.True(label.ActualEnableStandardLayout);
            // A value set on the label wins over the global one in both directions. The global
            // value applies only while the label's own value is unset.
            label.EnableStandardLayout = false;
            Assert.False(label.ActualEnableStandardLayout);
            DXLabel.GlobalEnableStandardLayout = false;
            label.EnableStandardLayout = true;
            Assert.True(label.ActualEnableStandardLayout);
        }
    }
}
