/*
 * Global usings for every test file, plus a template selector that always returns its Template
 * field.
 */
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using DevExpress.Maui.Core.Internal;
global using Microsoft.Maui;
global using Microsoft.Maui.Controls;
global using Xunit;

namespace DevExpress.Maui.Core.Tests;

class Selector : DataTemplateSelector {
    public DataTemplate Template;
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container) => Template;
}
