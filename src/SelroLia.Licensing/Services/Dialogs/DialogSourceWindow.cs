/*
 * Shows MsBox.Avalonia message boxes and custom dialog views modally over the window given to the
 * constructor. The error and info boxes each have one Ok button and return the name of the button
 * pressed. ShowTaskExceptionMsgAsync unwraps an exception and passes its message to the error box.
 * ShowDialogWindowAsync hosts the view resolved for a view model in its own window and returns the
 * view's result once that window closes.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using MsBox.Avalonia;
using MsBox.Avalonia.Base;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using MsBox.Avalonia.Windows;
using SelroLia.Licensing.Common.Utils;
using SelroLia.Licensing.Views.Controls.Dialogs;
using Resources = SelroLia.Licensing.Common.Properties.Resources;

namespace SelroLia.Licensing.Services.Dialogs;

public class DialogSourceWindow : IDialogService
{
    private readonly Window _window;

    public DialogSourceWindow(Window window)
    {
        _window = window;
    }

    public async Task<string> ShowErrorMessageAsync(string title, string content, string v2cFilePath = null)
    {
        // The summary from MessageSummaryInfo is added after a newline, with the optional v2c path
        // passed on to it.
        var messageBoxCustomParams = new MessageBoxCustomParams
        {
            ButtonDefinitions = [new ButtonDefinition { Name = Resources.Ok }],
            ContentTitle = title,
            ContentMessage = content + "\n" + MessageSummaryInfo.GetSummaryInfo(v2cFilePath),
            WindowIcon = _window.Icon,
            Icon = Icon.Error,
            MaxWidth = 650,
            Height = 200,
            WindowStartupLocation = WindowStartupLocation.CenterOwner
        };

        return await MessageBoxManager
            .GetMessageBoxCustom(messageBoxCustomParams)
            .ShowWindowDialogAsync(_window);
    }

    public async Task<string> ShowInfoMessageAsync(string title, string content)
    {
        var messageBoxCustomParams = new MessageBoxCustomParams
        {
            ButtonDefinitions = [new ButtonDefinition { Name = Resources.Ok }],
            ContentTitle = title,
            ContentMessage = content,
            WindowIcon = _window.Icon,
            Icon = Icon.Info,
            MaxWidth = 650,
            Height = 150,
            WindowStartupLocation = WindowStartupLocation.CenterOwner
        };

        return await MessageBoxManager
            .GetMessageBoxCustom(messageBoxCustomParams)
            .ShowWindowDialogAsync(_window);
    }

    public async Task ShowTaskExceptionMsgAsync(Exception exception, string defaultMessage, string v2cFilePath = null)
    {
        string message = defaultMessage;
        if (exception != null)
        {
            // Steps down through nested AggregateException wrappers to the first exception that is
            // not one, or that has no inner exception, so the real message is shown.
            while (exception is AggregateException)
            {
                if (exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }
                else
                {
                    break;
                }
            }

            // Given an exception, its message replaces defaultMessage; defaultMessage is used only
            // when exception is null, and a null message shows nothing.
            message = exception?.Message;
        }

        if (message != null)
            await ShowErrorMessageAsync(_window.Title, message, v2cFilePath);
    }

    public async Task<string> ShowDialogWindowAsync<TViewModel>(TViewModel viewModel, (int Height, int Width) parameters)
        where TViewModel : ISetFullApi<string>, IInput
    {
        // The view must derive from DialogView; otherwise this throws before any window is made.
        if (ViewLocator.ResolveView(viewModel) is not DialogView view)
            throw new InvalidOperationException("View must implement DialogView");

        // The view model gets the view before the window opens, so it can use it while shown.
        viewModel!.SetFullApi(view);

        var msBoxWindow = new MsBoxWindow
        {
            Content = view,
            DataContext = viewModel,
            Height = parameters.Height,
            Width = parameters.Width,
            WindowStartupLocation = WindowStartupLocation.CenterOwner
        };

        // This handler only detaches itself, for a window closed some other way, such as from its
        // title bar.
        void OnClosed(object sender, EventArgs e) => msBoxWindow.Closed -= OnClosed;

        msBoxWindow.Closed += OnClosed;

        // The close action detaches the handler before closing, so either path removes it once.
        view.SetCloseAction(() =>
        {
            msBoxWindow.Closed -= OnClosed;
            msBoxWindow.Close();
        });

        await msBoxWindow.ShowDialog(_window);

        // Read only after the modal wait ends, when the view holds the final button.
        return view.GetButtonResult();
    }
}
