/*
 * Declares the "Device" test collection, whose tests never run in parallel.
 */
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    [CollectionDefinition("Device", DisableParallelization = true)] public class DeviceCollection { }
}
