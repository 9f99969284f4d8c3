using MsBox.Avalonia.Base;
using System;
using System.Threading.Tasks;

namespace SelroLia.Licensing.Services.Dialogs
{
    /// <summary>
    /// Сервис для взаимодействия диалогами внутри приложения
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Вызвать диалоговое окно ошибки с параметрами
        /// </summary>
        /// <param name="title">Заголовок окна</param>
        /// <param name="content">Сообщение окна</param>
        /// <param name="v2cFilePath">Путь к файлу v2c</param>
        /// <returns>Результат обработки кнопки</returns>
        public Task<string> ShowErrorMessageAsync(string title, string content, string? v2cFilePath = null);

        /// <summary>
        /// Вызвать диалоговое окно сообщения с параметрами
        /// </summary>
        /// <param name="title">Заголовок окна</param>
        /// <param name="content">Сообщение окна</param>
        /// <returns>Результат обработки кнопки</returns>
        public Task<string> ShowInfoMessageAsync(string title, string content);

        /// <summary>
        /// Вызывает диалоговое окно с windows exception
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="content">Сообщение окна</param>
        /// <param name="v2cFilePath">Путь к файлу v2c</param>
        /// <returns></returns>
        public Task ShowTaskExceptionMsgAsync(Exception exception, string content, string? v2cFilePath = null);

        /// <summary>
        /// Вызвать диалоговое окно Avalonia с параметрами
        /// </summary>
        /// <typeparam name="TViewModel">ViewModel</typeparam>
        /// <param name="viewModel">ViewModel</param>
        /// <param name="parameters">Параметры окна</param>
        /// <returns>Результат обработки кнопки</returns>
        public Task<string> ShowDialogWindowAsync<TViewModel>(TViewModel viewModel, (int Height, int Width) parameters)
            where TViewModel : ISetFullApi<string>, IInput;
    }
}
