/*
 * Turns a view-model instance into a new view through a fixed table of exact types.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using SelroLia.Licensing.ViewModels;
using SelroLia.Licensing.ViewModels.Dialogs;
using SelroLia.Licensing.Views;
using SelroLia.Licensing.Views.Controls;
using SelroLia.Licensing.Views.Controls.Dialogs;

namespace SelroLia.Licensing;

public static class ViewLocator
{
    /// <summary>
    /// Keys match the exact runtime type, so a subclass of a listed view model is not found.
    /// </summary>
    private static readonly Dictionary<Type, Type> _viewMappings = new Dictionary<Type, Type>
    {
        { typeof(EmailAddressViewModel), typeof(EmailAddressView) },
        { typeof(ComponentVersionsViewModel), typeof(ComponentVersionsView) },
    };
    
    public static UserControl ResolveView(object viewModel)
    {
        var viewModelType = viewModel.GetType();
        if (_viewMappings.TryGetValue(viewModelType, out var viewType))
        {
            // Each call builds a new view through its parameterless constructor; the cast yields
            // null if the mapped type is not a UserControl.
            return Activator.CreateInstance(viewType) as UserControl;
        }
        // Unmapped types throw instead of returning null.
        throw new InvalidOperationException($"View not found for {viewModelType}");
    }
}
