/*
 * Drives MainWindow in Avalonia's headless mode: each test opens a window in one mode with a fresh
 * ContactInfo and FakeDialogs in place of pickers and message boxes, sets controls or raises
 * Click, then waits on FakeDialogs for the text shown. Expected strings are the Russian resources,
 * because Open sets the ru-RU UI culture first. Paths queued in _dialogs.Paths answer the file
 * pickers in turn, and TestEnvironment.Reset runs before each test.
 */
using System.Globalization;
using System.IO.Compression;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Threading;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helper;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Views;

namespace SelroLia.Licensing.Tests;

/// <summary>
/// The main window's jobs, clicked through as a user would, with the pickers and message boxes
/// answered by FakeDialogs.
/// </summary>
public class MainWindowTests
{
    /// <summary>
    /// One instance per test, serving as both DialogService and FileDialogService.
    /// </summary>
    private readonly FakeDialogs _dialogs = new();

    public MainWindowTests() => TestEnvironment.Reset();

    private MainWindow Open(MainWindowMode mode, bool student = false, bool expired = false, int daysLeft = 0)
    {
        // App sets the saved or default culture before it makes the window.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        MainWindow window = new()
        {
            Mode = mode,
            FormData = new ContactInfo(),
            Student = student,
            Expired = expired,
            DaysLeft = daysLeft,
            Features = [1],
            DialogService = _dialogs,
            FileDialogService = _dialogs
        };
        // Show loads the window, so named controls are ready and IsVisible reflects what the
        // window does later.
        window.Show();
        return window;
    }

    /// <summary>
    /// Raises Click as a routed event, without pointer input.
    /// </summary>
    private static void Click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    /// <summary>
    /// Fills all four fields with valid text except the mail, which the caller chooses.
    /// </summary>
    private static void Fill(MainWindow window, string mail)
    {
        window.formView.organizationTextBox.Text = "Org";
        window.formView.firstNameTextBox.Text = "Ivan";
        window.formView.lastNameTextBox.Text = "Petrov";
        window.formView.mailTextBox.Text = mail;
    }

    [AvaloniaFact]
    public void EmptyFormIsMarkedAndNothingIsWritten()
    {
        MainWindow window = Open(MainWindowMode.Activation);
        Fill(window, "not-a-mail");
        // A single space counts as empty, so Organization fails along with the invalid mail.
        window.formView.organizationTextBox.Text = " ";

        Click(window.saveRequestButton);

        Assert.False(window.formView.IsValid);
        Assert.Equal(Brushes.MistyRose, window.formView.organizationTextBox.Background);
        Assert.Equal(Brushes.MistyRose, window.formView.mailTextBox.Background);
        Assert.NotEqual(Brushes.MistyRose, window.formView.firstNameTextBox.Background);
        Assert.True(window.formView.fillAllHintTextBlock.IsVisible);
        // No config folder means the contact data was not saved while the form was invalid.
        Assert.False(Directory.Exists(TestEnvironment.ConfigFolder));
    }

    [AvaloniaFact]
    public void StudentFormAsksForTheMailOnly()
    {
        // In student mode Organization is hidden and only the mail is required.
        MainWindow window = Open(MainWindowMode.Activation, student: true);
        window.formView.mailTextBox.Text = "student@example.com";

        Assert.True(window.FormData.IsStudent);
        Assert.False(window.formView.organizationTextBox.IsVisible);
        Assert.True(window.formView.ValidateFormData());
    }

    [AvaloniaFact]
    public async Task RequestIsSavedAndTheLetterShown()
    {
        MainWindow window = Open(MainWindowMode.Activation);
        Fill(window, "ivan@example.com");
        string path = Path.Combine(TestEnvironment.Root, "request.zip");
        // The queued path answers the save picker that the button opens.
        _dialogs.Paths.Enqueue(path);

        Click(window.saveRequestButton);

        string letter = await _dialogs.WaitForAsync();
        // The letter is joined as in EmailAddressViewModel: address, subject, the attached request
        // path, then the body.
        Assert.StartsWith($"activation@example.com\nЗащита FLEX hasp - предложения\n{path}\n", letter);
        Assert.Contains("Фамилия: Petrov", letter);
        // The saved request archive holds three entries, as in the request archive test.
        Assert.Equal(3, ZipFile.OpenRead(path).Entries.Count);
        // Saving a request also saves the contact data for the next start.
        Assert.True(File.Exists(Path.Combine(TestEnvironment.ConfigFolder, "ContactInfo.json")));
        // An empty BusyMessage shows the busy state has ended.
        Assert.Equal(string.Empty, window.BusyMessage);
    }

    [AvaloniaFact]
    public async Task RequestFailureIsShownWithItsCause()
    {
        MainWindow window = Open(MainWindowMode.Activation);
        Fill(window, "ivan@example.com");
        // The folder does not exist, so creating the file fails and the message adds its cause
        // after a newline.
        _dialogs.Paths.Enqueue(Path.Combine(TestEnvironment.Root, "no-such-folder", "request.zip"));

        Click(window.saveRequestButton);

        Assert.StartsWith("Ошибка при сохранении файла запроса активации.\n", await _dialogs.WaitForAsync());
    }

    [AvaloniaFact]
    public async Task CodeFileIsAppliedOrItsErrorShown()
    {
        MainWindow window = Open(MainWindowMode.Activation);
        // Two paths for two clicks: first a valid Guardant licence, then text no runtime accepts.
        _dialogs.Paths.Enqueue(TestEnvironment.WriteFile("code.v2c", "<guardant_license id=\"00000001\" />"));
        string plain = TestEnvironment.WriteFile("plain.v2c", "text");
        _dialogs.Paths.Enqueue(plain);

        Click(window.applyKeyButton);
        Assert.Equal("Прошивка лицензионного кода выполнена успешно.", await _dialogs.WaitForAsync());

        Click(window.applyKeyButton);
        // The failure text is the error line followed by both runtime statuses, one per line.
        Assert.Equal("Ошибка прошивки лицензионного кода.\nHaspStatus.InvalidFile\nGuardantStatus.grd_invalid_license",
            await _dialogs.WaitForAsync(2));
        // Only the failing file is passed as a summary attachment; the successful one is not.
        Assert.Equal(plain, _dialogs.SummaryFiles.Single());
    }

    [AvaloniaFact]
    public async Task ComponentVersionsListTheProgramAndGuardant()
    {
        MainWindow window = Open(MainWindowMode.Activation);

        Click(window.componentVersionsButton);

        string text = await _dialogs.WaitForAsync();
        Assert.StartsWith("Версии информационных систем:\nLicensing Program Version: ", text);
        // The Guardant version here is 1.0.0.0.
        Assert.Contains("Guardant Library Version: 1.0.0.0", text);
    }

    [AvaloniaFact]
    public async Task ChosenLanguageIsSavedForTheNextStart()
    {
        MainWindow window = Open(MainWindowMode.Activation);
        // SelectedCulture starts from the UI culture set in Open.
        Assert.Equal("ru-RU", window.SelectedCulture.Name);

        // Choosing a language shows the restart message and saves the choice, which a fresh
        // ContactInfo then reads back through LoadAsync.
        window.languageComboBox.SelectedItem = window.CultureItems.Single(c => c.Name == "zh-Hans");

        Assert.Equal("Для применения изменений перезапустите продукт.", await _dialogs.WaitForAsync());
        ContactInfo saved = new();
        await saved.LoadAsync();
        Assert.Equal("zh-Hans", saved.Language);
    }

    [AvaloniaFact]
    public void TrialShowsDaysLeftAndRegisterOpensTheTrialForm()
    {
        MainWindow window = Open(MainWindowMode.Trial, daysLeft: 12);
        // DaysLeft 12 is shown in the trial text.
        Assert.Equal("Осталось 12 дней", window.daysLeftTextBlock.Inlines!.Text!.Trim());

        Click(window.continueTrialButton);
        // Continuing the trial hides the window.
        Assert.False(window.IsVisible);

        window = Open(MainWindowMode.Trial, expired: true);
        // An expired trial disables Continue, leaving Register.
        Assert.False(window.continueTrialButton.IsEffectivelyEnabled);
        Click(window.registerButton);
        Assert.Equal(MainWindowMode.Activation, window.Mode);
        // Register switches to Activation mode, and the letter for a trial form goes to the trial
        // address.
        Assert.Equal("trial@example.com", new Contracts.Letter(window.FormData).To);
    }

    [AvaloniaFact]
    public async Task ShortTrialFormatsTheCodeAndRefusesAWrongOne()
    {
        MainWindow window = Open(MainWindowMode.ShortTrial, expired: true);
        // ShortTrial mode marks the form as for a trial.
        Assert.True(window.FormData.IsForTrial);

        // Non-digits are dropped and the ten digits grouped 4-3-3: "12a345 67890" becomes
        // "1234-567-890" once RunJobs has processed queued UI work.
        window.activationCodeTextBox.Text = "12a345 67890";
        Dispatcher.UIThread.RunJobs();
        Assert.Equal("1234-567-890", window.activationCodeTextBox.Text);

        // A wrong code shows the error and the window stays open.
        Click(window.activateButton);
        Assert.Equal("Неверный код активации.", await _dialogs.WaitForAsync());
        Assert.True(window.IsVisible);
    }

    [AvaloniaFact]
    public async Task NotFoundListsKeysSavesSearchOptionsAndRetries()
    {
        // Installs a Sentinel software key 55 and a Guardant licence ABC before the window lists
        // keys.
        Common.Utils.KeyHelper.ApplyKey(TestEnvironment.SentinelCodeFile("sl.v2c", "<hasp id=\"55\" version=\"1.0\" />"));
        Common.Utils.KeyHelper.ApplyKey(TestEnvironment.WriteFile("g.v2c", "<guardant_license id=\"ABC\" />"));
        MainWindow window = Open(MainWindowMode.NotFound);
        // Polls up to 100 times, 10 ms apart, until CurrentUser.KeyAddress is no longer null.
        for (int i = 0; i < 100 && window.SearchData.CurrentUser.KeyAddress is null; i++)
            await Task.Delay(10);

        // The Sentinel id shows in decimal, the Guardant id as eight hexadecimal digits.
        Assert.Equal(["55 (Программный Sentinel)", "00000ABC (Программный Guardant)"], window.Keys.Select(k => k.ToString()));
        Assert.Equal(2, window.keysView.GetLogicalDescendants().OfType<ListBox>().Single().ItemCount);
        // Apply stays disabled until a setting changes, and setting KeyAddress enables it.
        Assert.False(window.applySearchOptionsButton.IsEffectivelyEnabled);

        window.SearchData.CurrentUser.KeyAddress = "keys.example.com";
        Assert.True(window.applySearchOptionsButton.IsEffectivelyEnabled);
        Click(window.applySearchOptionsButton);
        Assert.Equal("Для применения изменений перезапустите продукт.", await _dialogs.WaitForAsync());
        // The saved SearchOptions.json in the config folder holds the new address.
        Assert.Contains("keys.example.com", File.ReadAllText(Path.Combine(TestEnvironment.ConfigFolder, "SearchOptions.json")));

        Click(window.retrySearchButton);
        // Hasp.Login answers FeatureNotFound, so the retry reports that status by name.
        Assert.Equal("Ключ защиты не найден (FeatureNotFound). Проверьте параметры поиска.", await _dialogs.WaitForAsync(2));
    }
}
