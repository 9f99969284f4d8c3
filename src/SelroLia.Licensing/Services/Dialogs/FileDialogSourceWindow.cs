/*
 * Wraps an Avalonia storage provider so pickers return plain local file paths: the open picker
 * gives one path per chosen file, or an empty list when cancelled, and the save picker gives null
 * when cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;

namespace SelroLia.Licensing.Services.Dialogs;

public class FileDialogSourceWindow : IFileDialogService
{
    private IStorageProvider _storageProvider;

    public FileDialogSourceWindow(IStorageProvider storageProvider)
    {
        _storageProvider = storageProvider;
    }

    public async Task<List<string>> ShowOpenFileDialogAsync(FilePickerOpenOptions options)
    {
        var paths = await _storageProvider.OpenFilePickerAsync(options);
        // LocalPath turns each file URI into a platform path.
        return paths.Count > 0 ? paths.Select(x => x.Path.LocalPath).ToList() : [];
    }

    public async Task<string> ShowSaveFileDialogAsync(FilePickerSaveOptions options)
    {
        var path = await _storageProvider.SaveFilePickerAsync(options);
        return path?.Path.LocalPath;
    }
}
