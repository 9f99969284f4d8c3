/*
 * Keeps static converter instances and two data templates for the main window; both templates
 * build the same wrapped, centered text block that shows the item it is given.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using SelroLia.Licensing.Converters;
using MsBox.Avalonia;

namespace SelroLia.Licensing.Views;

public partial class MainWindow : Window
{
    private static readonly MainWindowModeToVisibilityConverter ModeToVisibilityConverter = new MainWindowModeToVisibilityConverter();

    private static readonly DaysConverter DaysConverter = new DaysConverter();

    private static readonly CountToVisibilityConverter CountToVisibilityConverter = new CountToVisibilityConverter();

    /// <summary>
    /// Both template arguments are ignored, so each call returns a fresh text block whatever the
    /// item type.
    /// </summary>
    private static readonly FuncDataTemplate<object> FirstTextTemplate =
        new FuncDataTemplate<object>((_, _) => CreateCenteredTextBlock());

    private static readonly FuncDataTemplate<object> SecondTextTemplate =
        new FuncDataTemplate<object>((_, _) => CreateCenteredTextBlock());

    private static TextBlock CreateCenteredTextBlock()
    {
        var textBlock = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center,
            TextAlignment = TextAlignment.Center
        };
        // A Binding with no path binds to the DataContext itself, so the text shows the templated
        // item.
        textBlock.Bind(TextBlock.TextProperty, new Binding());
        return textBlock;
    }
}
