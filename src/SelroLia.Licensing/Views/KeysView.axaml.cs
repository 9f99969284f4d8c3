/*
 * Avalonia user control that exposes a nullable array of KeyInfo as a bindable styled property.
 */
using Avalonia;
using Avalonia.Controls;
using SelroLia.Licensing.Common.Services.Licensing;

namespace SelroLia.Licensing.Views;

public partial class KeysView : UserControl
{
    /// <summary>
    /// Registered as a styled property, so Keys accepts bindings and styles; its default value is
    /// null.
    /// </summary>
    public static readonly StyledProperty<KeyInfo[]?> KeysProperty = AvaloniaProperty.Register<KeysView, KeyInfo[]?>(nameof(Keys));

    public KeyInfo[]? Keys
    {
        get => GetValue(KeysProperty);
        set => SetValue(KeysProperty, value);
    }

    public KeysView()
    {
        InitializeComponent();
    }
}
