using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia.Base;
using SelroLia.Licensing.Common.Properties;

namespace SelroLia.Licensing.ViewModels.Dialogs;

/// <summary>
/// A read-only text with Copy, which puts it on the clipboard, and Ok, which closes the dialog.
/// </summary>
public partial class ComponentVersionsViewModel(string text) : ISetFullApi<string>, IInput
{
    private IFullApi<string>? _fullApi;

    public string Text { get; } = text;

    public string InputValue => Text;

    public void SetFullApi(IFullApi<string> fullApi)
    {
        _fullApi = fullApi;
    }

    [RelayCommand]
    private async Task Copy()
    {
        if (TopLevel.GetTopLevel(_fullApi as Visual)?.Clipboard is { } clipboard)
        {
            await clipboard.SetTextAsync(Text);
        }
    }

    [RelayCommand]
    private void Ok()
    {
        _fullApi?.SetButtonResult(Resources.Ok);
        _fullApi?.Close();
    }
}
