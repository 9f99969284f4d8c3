/*
 * Serves as a base user control for MsBox dialogs through the IFullApi<string> contract, holding
 * the chosen button text and a close callback supplied by the host. Until the host calls
 * SetCloseAction, Close and CloseWindow do nothing.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using MsBox.Avalonia.Base;
using SelroLia.Licensing.Common.Properties;

namespace SelroLia.Licensing.Views.Controls.Dialogs
{
    public class DialogView : UserControl, IFullApi<string>
    {
        #region Определения

        /// <summary>
        /// Starts as the localized Ok text, so a dialog closed without any SetButtonResult call
        /// reports Ok.
        /// </summary>
        private string? _buttonResult = Common.Properties.Resources.Ok;
        private Action? _closeAction;

        #endregion

        #region Конструктор

        public DialogView()
        {
        }

        #endregion

        #region Методы

        public void SetFullApi(ISetFullApi<string> fullApi)
        {
            // Hands this view, not the argument, to a DataContext that implements
            // ISetFullApi<string>; any other DataContext, including null, is left alone.
            if (DataContext is ISetFullApi<string> setFullApi)
            {
                setFullApi.SetFullApi(this);
            }
        }

        public virtual Task Copy()
        {
            return Task.CompletedTask;
        }

        public virtual string? GetButtonResult()
        {
            return _buttonResult;
        }

        public virtual void SetButtonResult(string? bdName)
        {
            _buttonResult = bdName;
        }

        public virtual void SetCloseAction(Action? closeAction)
        {
            _closeAction = closeAction;
        }

        public virtual void Close()
        {
            _closeAction?.Invoke();
        }

        /// <summary>
        /// Has an event-handler signature so it can be wired directly to an event; sender and
        /// eventArgs are ignored.
        /// </summary>
        public virtual void CloseWindow(object? sender, EventArgs eventArgs)
        {
            Close();
        }

        #endregion
    }
}
