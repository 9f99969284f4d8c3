/*
 * Guides a software key transfer through three buttons: step 1 saves a recipient file as a zip
 * archive, step 2 moves the selected key into a transfer file for a chosen recipient file, and
 * step 3 applies a transfer file through MainWindow.ApplyKeyAsync. The list shows only software
 * keys and is read at construction and again after each step 2, so a moved key drops out. A
 * cancelled picker ends a step silently; failures go to DialogService.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Aladdin.HASP;
using Avalonia.Controls;
using Avalonia.Interactivity;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Services.Licensing;
using SelroLia.Licensing.Services.Dialogs;

namespace SelroLia.Licensing.Views;

/// <summary>
/// Moves a software key to another machine: the recipient file is saved on the machine that
/// receives the key, the transfer file on the machine that holds it, and applied on the first.
/// </summary>
public partial class RehostWindow : Window
{
    public ContactInfo? FormData { get; set; }

    internal IDialogService DialogService { get; set; }

    internal IFileDialogService FileDialogService { get; set; }

    public RehostWindow()
    {
        InitializeComponent();

        DialogService = new DialogSourceWindow(this);
        FileDialogService = new FileDialogSourceWindow(StorageProvider);
        // Runs after InitializeComponent, which creates keysListBox and noSlKeysTextBlock.
        ReadKeys();
    }

    private void ReadKeys()
    {
        List<KeyInfo> keys = [];
        HaspService.GetKeys(keys, slOnly: true);
        keysListBox.ItemsSource = keys;
        // With an empty list SelectedItem stays null, and step 2 then shows NoSlKeys.
        keysListBox.SelectedIndex = 0;
        noSlKeysTextBlock.IsVisible = keys.Count == 0;
    }

    private async void OnStep1Click(object? sender, RoutedEventArgs e)
    {
        string? path = await MainWindow.PickFileToSaveAsync(FileDialogService,
            Properties.Resources.RecipientFileTitle, Properties.Resources.RecipientFileFilter);
        if (string.IsNullOrEmpty(path))
            return;

        bool saved;
        // The using block closes the archive before the check, so the file on disk is finished
        // even when SaveRecipient reports failure; File.Create overwrites an existing file.
        using (ZipArchive archive = new(File.Create(path), ZipArchiveMode.Create))
            saved = HaspService.SaveRecipient(archive);

        if (!saved)
            await DialogService.ShowErrorMessageAsync(Title!, Properties.Resources.RehostError);
    }

    private async void OnStep2Click(object? sender, RoutedEventArgs e)
    {
        if (keysListBox.SelectedItem is not KeyInfo key)
        {
            await DialogService.ShowErrorMessageAsync(Title!, Properties.Resources.NoSlKeys);
            return;
        }

        if (await MainWindow.PickFileToOpenAsync(FileDialogService,
                Properties.Resources.RecipientFileTitle, Properties.Resources.RecipientFileFilter) is not { } recipientPath)
            return;

        string? path = await MainWindow.PickFileToSaveAsync(FileDialogService,
            Properties.Resources.RehostFileTitle, Properties.Resources.RehostFileFilter);
        if (string.IsNullOrEmpty(path))
            return;

        HaspStatus status;
        // The recipient archive is closed before the list is reread.
        using (ZipArchive recipient = ZipFile.OpenRead(recipientPath))
            status = HaspService.Rehost(key.Id, recipient, path);

        // Reread whatever the status, since the key may have left this machine.
        ReadKeys();
        // The message adds the status by name, for example "HaspStatus.KeyIdNotFound".
        if (status != HaspStatus.StatusOk)
            await DialogService.ShowErrorMessageAsync(Title!, $"{Properties.Resources.RehostError}\n{nameof(HaspStatus)}.{status}");
    }

    private async void OnStep3Click(object? sender, RoutedEventArgs e) =>
        await MainWindow.ApplyKeyAsync(Title, FileDialogService, DialogService,
            Properties.Resources.RehostFileTitle, Properties.Resources.RehostFileFilter);
}
