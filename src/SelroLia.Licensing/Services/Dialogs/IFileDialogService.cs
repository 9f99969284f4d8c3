using Avalonia.Platform.Storage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelroLia.Licensing.Services.Dialogs
{
    /// <summary>
    /// Интерфейс для взаимодействия с FileDialogService
    /// </summary>
    public interface IFileDialogService
    {
        /// <summary>
        /// Вызывает диалоговое окно открытия файла
        /// </summary>
        /// <param name="options">Параметры диалога</param>
        /// <returns>Список выбранных файлов</returns>
        public Task<List<string>?> ShowOpenFileDialogAsync(FilePickerOpenOptions options);

        /// <summary>
        /// Вызывает диалоговое окно сохранения файла
        /// </summary>
        /// <param name="options">Параметры диалога</param>
        /// <returns>Путь к файлу</returns>
        public Task<string?> ShowSaveFileDialogAsync(FilePickerSaveOptions options);
    }
}
