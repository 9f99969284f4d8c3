/*
 * Drives RehostWindow in the headless Avalonia app through the three rehost steps. Two Sentinel
 * folders, machineA and machineB, play two machines, and OpenOn switches between them before each
 * window opens. FakeDialogs answers each file picker with the next queued path, in the order the
 * step asks, and records every message so a test can await the text. Step 1 on the receiver writes
 * the recipient file. Step 2 on the holder reads it and writes the transfer file. Step 3 on the
 * receiver applies that transfer file.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using SelroLia.Licensing.Common.Services.Licensing;
using SelroLia.Licensing.Views;

namespace SelroLia.Licensing.Tests;

/// <summary>
/// Moves a software key between two Sentinel stand-in folders through the rehost window.
/// </summary>
public class RehostWindowTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the path queue and the recorded messages never
    /// carry over between tests.
    /// </summary>
    private readonly FakeDialogs _dialogs = new();

    /// <summary>
    /// Runs before every test and deletes all key folders and saved settings, so keys applied in
    /// one test cannot show up in another.
    /// </summary>
    public RehostWindowTests() => TestEnvironment.Reset();

    /// <summary>
    /// The folder must be switched before the window is created, because the assertions right after
    /// Show expect the key list to be filled from that folder already.
    /// </summary>
    private RehostWindow OpenOn(string machine)
    {
        TestEnvironment.UseSentinelFolder(machine);
        RehostWindow window = new() { DialogService = _dialogs, FileDialogService = _dialogs };
        window.Show();
        return window;
    }

    /// <summary>
    /// Raises Click directly, so the handler's async work runs on in the background and the test
    /// has to wait for a file or a message afterwards.
    /// </summary>
    private static void Click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    private static async Task WaitForFileAsync(string path)
    {
        // Polls up to 100 times at 10 ms, about one second, and returns without failing if the
        // file never appears.
        for (int i = 0; i < 100 && !File.Exists(path); i++)
            await Task.Delay(10);
    }

    [AvaloniaFact]
    public async Task SoftwareKeyMovesInThreeSteps()
    {
        string recipient = Path.Combine(TestEnvironment.Root, "recipient.zip");
        string transfer = Path.Combine(TestEnvironment.Root, "transfer.h2h");
        TestEnvironment.UseSentinelFolder("machineA");
        // Both an SL key (77) and an HL key (78) go to machineA, but only 77 is expected in the
        // rehost list below.
        HaspService.ApplyV2C(TestEnvironment.SentinelCodeFile("sl.v2c", "<hasp id=\"77\" type=\"HASP-SL\" version=\"1.0\" />"));
        HaspService.ApplyV2C(TestEnvironment.SentinelCodeFile("hl.v2c", "<hasp id=\"78\" type=\"HASP-HL\" version=\"5.0\" />"));

        RehostWindow receiver = OpenOn("machineB");
        Assert.True(receiver.noSlKeysTextBlock.IsVisible);
        _dialogs.Paths.Enqueue(recipient);
        Click(receiver.step1Button);
        await WaitForFileAsync(recipient);

        RehostWindow holder = OpenOn("machineA");
        Assert.Equal([77L], holder.keysListBox.Items.Cast<KeyInfo>().Select(k => k.Id));
        // Queue order is picker order: step 2 first opens the recipient file, then saves the
        // transfer file.
        _dialogs.Paths.Enqueue(recipient);
        _dialogs.Paths.Enqueue(transfer);
        Click(holder.step2Button);
        await WaitForFileAsync(transfer);
        Assert.Empty(holder.keysListBox.Items);

        receiver = OpenOn("machineB");
        _dialogs.Paths.Enqueue(transfer);
        Click(receiver.step3Button);
        Assert.Equal("Прошивка лицензионного кода выполнена успешно.", await _dialogs.WaitForAsync());
        List<KeyInfo> received = [];
        // Reads keys from machineB, the folder still selected, to prove key 77 arrived there.
        HaspService.GetKeys(received);
        Assert.Equal([77L], received.Select(k => k.Id));
        // An empty queue shows that every picker the steps opened got its path.
        Assert.Empty(_dialogs.Paths);
    }

    [AvaloniaFact]
    public async Task RecipientFileWithoutItsEntryGivesTheStatus()
    {
        TestEnvironment.UseSentinelFolder("machineA");
        HaspService.ApplyV2C(TestEnvironment.SentinelCodeFile("sl.v2c", "<hasp id=\"77\" version=\"1.0\" />"));
        RehostWindow holder = OpenOn("machineA");
        string notRecipient = Path.Combine(TestEnvironment.Root, "other.zip");
        // A valid but empty zip, so step 2 finds no recipient entry in it. Dispose writes the
        // archive and closes the file.
        new System.IO.Compression.ZipArchive(File.Create(notRecipient), System.IO.Compression.ZipArchiveMode.Create).Dispose();
        _dialogs.Paths.Enqueue(notRecipient);
        _dialogs.Paths.Enqueue(Path.Combine(TestEnvironment.Root, "transfer.h2h"));

        Click(holder.step2Button);

        // FakeDialogs joins the error text and the exception message with a newline, so the status
        // name comes from the exception.
        Assert.Equal("Ошибка переноса ключа.\nHaspStatus.InvalidFile", await _dialogs.WaitForAsync());
        Assert.Single(holder.keysListBox.Items);
    }

    [AvaloniaFact]
    public async Task NoSoftwareKeyStopsStepTwo()
    {
        // After Reset machineA holds no keys, and no paths are queued, so step 2 must stop at its
        // message before asking for a file.
        RehostWindow holder = OpenOn("machineA");

        Click(holder.step2Button);

        Assert.Equal("Программные ключи не найдены.", await _dialogs.WaitForAsync());
    }
}
