using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Platform.Storage;
using MsBox.Avalonia.Base;
using SelroLia.Licensing.Services.Dialogs;

[assembly: AvaloniaTestApplication(typeof(SelroLia.Licensing.Tests.TestEnvironment))]
// The tests share the stand-ins' key stores and the settings folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelroLia.Licensing.Tests;

/// <summary>
/// Points the settings folder and both stand-ins at a temporary folder before any test runs.
/// </summary>
public static class TestEnvironment
{
    public static string Root { get; } = Directory.CreateTempSubdirectory("selrolia-tests-").FullName;

    public static string ConfigFolder => Path.Combine(Root, "config", "IxviVel", "SelroLia.Licensing");

    [ModuleInitializer]
    internal static void Initialize()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Root, "config")).FullName);
        UseSentinelFolder("hasp");
        Environment.SetEnvironmentVariable("GRDLIC_STANDIN_DIR", Path.Combine(Root, "grdlic"));
    }

    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    /// <summary>
    /// Switches the Sentinel stand-in to another folder, as if on another machine.
    /// </summary>
    public static void UseSentinelFolder(string name) =>
        Environment.SetEnvironmentVariable("HASP_STANDIN_DIR", Path.Combine(Root, name));

    /// <summary>
    /// Empties both stand-ins' key stores and the saved settings.
    /// </summary>
    public static void Reset()
    {
        UseSentinelFolder("hasp");
        foreach (string folder in new[] { "hasp", "grdlic", "machineA", "machineB" }.Select(f => Path.Combine(Root, f)).Append(ConfigFolder))
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }

    public static string WriteFile(string name, string text)
    {
        string path = Path.Combine(Root, name);
        File.WriteAllText(path, text);
        return path;
    }

    public static string SentinelCodeFile(string name, string key) =>
        WriteFile(name, $"<hasp_info><haspscope><vendor>{key}</vendor></haspscope></hasp_info>");
}

/// <summary>
/// Answers the file pickers with the paths the test queued and keeps every message and dialog
/// that the window shows.
/// </summary>
internal sealed class FakeDialogs : IDialogService, IFileDialogService
{
    public Queue<string> Paths { get; } = new();

    public List<string> Shown { get; } = [];

    public List<string?> SummaryFiles { get; } = [];

    public Task<string> ShowErrorMessageAsync(string title, string content, string? v2cFilePath = null)
    {
        SummaryFiles.Add(v2cFilePath);
        return Show(content);
    }

    public Task<string> ShowInfoMessageAsync(string title, string content) => Show(content);

    public Task ShowTaskExceptionMsgAsync(Exception exception, string content, string? v2cFilePath = null) =>
        Show(content + "\n" + exception.Message);

    public Task<string> ShowDialogWindowAsync<TViewModel>(TViewModel viewModel, (int Height, int Width) parameters)
        where TViewModel : ISetFullApi<string>, IInput => Show(viewModel.InputValue);

    public Task<List<string>?> ShowOpenFileDialogAsync(FilePickerOpenOptions options) =>
        Task.FromResult<List<string>?>([Paths.Dequeue()]);

    public Task<string?> ShowSaveFileDialogAsync(FilePickerSaveOptions options) =>
        Task.FromResult<string?>(Paths.Dequeue());

    /// <summary>
    /// Waits for the handler that a click started to show its count-th message.
    /// </summary>
    public async Task<string> WaitForAsync(int count = 1)
    {
        for (int i = 0; i < 500 && Shown.Count < count; i++)
            await Task.Delay(10);

        Assert.True(Shown.Count >= count, "the window showed no message");
        return Shown[count - 1];
    }

    private Task<string> Show(string content)
    {
        Shown.Add(content);
        return Task.FromResult("Ok");
    }
}
