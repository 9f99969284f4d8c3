/*
 * Drives the licensing window that the launch code configures through the styled properties before
 * it opens. DataContext is the window itself, so the markup binds straight to these properties,
 * and Mode decides which part is visible. On opening, the student and trial flags are copied into
 * FormData, and in NotFound mode the installed Sentinel and Guardant keys and the search options
 * are loaded. The click handlers cover the remaining tasks: building and saving the activation
 * request archive, applying a code file, checking a trial activation code, retrying the key search
 * and changing the language. They talk to the user only through DialogService and
 * FileDialogService.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Aladdin.HASP;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helper;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Services.Licensing;
using SelroLia.Licensing.Common.Utils;
using SelroLia.Licensing.Contracts;
using SelroLia.Licensing.Services.Dialogs;
using SelroLia.Licensing.Utils;
using SelroLia.Licensing.ViewModels;
using SelroLia.Licensing.ViewModels.Dialogs;

namespace SelroLia.Licensing.Views;

public partial class MainWindow : Window
{

    #region Свойства
    /// <summary>
    /// Режим работы главного окна.
    /// </summary>
    public static readonly StyledProperty<MainWindowMode> ModeProperty =
        AvaloniaProperty.Register<MainWindow, MainWindowMode>(nameof(Mode), MainWindowMode.ProgramInformation);
    
    /// <summary>
    /// Флаг, устанавливаемый при истечении срока пробной лицензии.
    /// </summary>
    public static readonly StyledProperty<bool> ExpiredProperty = 
        AvaloniaProperty.Register<MainWindow, bool>(nameof(Expired), false);
    
    /// <summary>
    /// Флаг, указывающий на то, что операция только для активации. 
    /// </summary>
    public static readonly StyledProperty<bool> ActivationOnlyModeProperty =
        AvaloniaProperty.Register<MainWindow, bool>(nameof(ActivationOnlyMode), true);
    
    
    /// <summary>
    /// Количество дней до окончания пробного периода.
    /// </summary>
    public static readonly StyledProperty<int> DaysLeftProperty = 
        AvaloniaProperty.Register<MainWindow, int>(nameof(DaysLeft));

    
    /// <summary>
    /// Данные, отправляемые на сервер.
    /// </summary>
    public static readonly StyledProperty<ContactInfo> FormDataProperty = 
        AvaloniaProperty.Register<MainWindow, ContactInfo>(nameof(FormData), new ContactInfo());
    
    /// <summary>
    /// Данные о лицензии.
    /// </summary>
    public static readonly StyledProperty<SearchOptions> SearchDataProperty =
        AvaloniaProperty.Register<MainWindow, SearchOptions>(nameof(SearchData), new SearchOptions());
    
    /// <summary>
    /// Сообщение о том, что клиент занят выполнением операции.
    /// </summary>
    public static readonly StyledProperty<string> BusyMessageProperty = 
        AvaloniaProperty.Register<MainWindow, string>(nameof(BusyMessage), string.Empty);
    
    /// <summary>
    /// Список найденных ключей.
    /// </summary>
    public static readonly StyledProperty<KeyInfo[]> KeysProperty = 
        AvaloniaProperty.Register<MainWindow, KeyInfo[]>(nameof(Keys));

    /// <summary>
    /// Flag for student mode. No default is passed to Register, so it starts as false until it is
    /// set or bound, unlike ActivationOnlyMode, which starts as true.
    /// </summary>
    public static readonly StyledProperty<bool> StudentProperty = 
        AvaloniaProperty.Register<MainWindow, bool>(nameof(Student));
    
    
    /// <summary>
    /// Список доступных языков.
    /// </summary>
    public static readonly StyledProperty<IEnumerable<CultureItem>> CultureItemsProperty = 
        AvaloniaProperty.Register<MainWindow, IEnumerable<CultureItem>>(nameof(CultureItems), Array.Empty<CultureItem>());

    
    /// <summary>
    /// Выбранный язык.
    /// </summary>
    public static readonly StyledProperty<CultureItem> SelectedCultureProperty = 
        AvaloniaProperty.Register<MainWindow, CultureItem>(nameof(SelectedCulture), default);

    /// <summary>
    /// Starts as ProgramInformation, the default given to Register. OnRegisterClick switches it to
    /// Activation, and OnOpened reads it once, both for the trial flag and to decide whether to
    /// load keys.
    /// </summary>
    public MainWindowMode Mode
    {
        get => GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    public bool Expired
    {
        get => GetValue(ExpiredProperty);
        set => SetValue(ExpiredProperty, value);
    }

    public bool ActivationOnlyMode
    {
        get => GetValue(ActivationOnlyModeProperty);
        set => SetValue(ActivationOnlyModeProperty, value);
    }

    public int DaysLeft
    {
        get => GetValue(DaysLeftProperty);
        set => SetValue(DaysLeftProperty, value);
    }

    public ContactInfo FormData
    {
        get => GetValue(FormDataProperty);
        set => SetValue(FormDataProperty, value);
    }

    public SearchOptions SearchData
    {
        get => GetValue(SearchDataProperty);
        set => SetValue(SearchDataProperty, value);
    }

    public string BusyMessage
    {
        get => GetValue(BusyMessageProperty);
        set => SetValue(BusyMessageProperty, value);
    }

    /// <summary>
    /// No default is registered, so this stays null until ReadKeys runs. ReadKeys is called on
    /// opening in NotFound mode and again after a failed retry.
    /// </summary>
    public KeyInfo[] Keys
    {
        get => GetValue(KeysProperty);
        set => SetValue(KeysProperty, value);
    }

    public bool Student
    {
        get => GetValue(StudentProperty);
        set => SetValue(StudentProperty, value);
    }

    public IEnumerable<CultureItem> CultureItems
    {
        get => GetValue(CultureItemsProperty);
        set => SetValue(CultureItemsProperty, value);
    }

    /// <summary>
    /// The constructor sets this to the item whose Name equals the current UI culture's name. It
    /// stays null when no available culture matches.
    /// </summary>
    public CultureItem SelectedCulture
    {
        get => GetValue(SelectedCultureProperty);
        set => SetValue(SelectedCultureProperty, value);
    }

    #endregion

    /// <summary>
    /// The features whose login the key search retries.
    /// </summary>
    public int[] Features { get; set; } = [];

    /// <summary>
    /// The constructor sets this to a service backed by this window. The internal setter lets
    /// another implementation replace it after construction, before any handler uses it.
    /// </summary>
    internal IDialogService DialogService { get; set; }

    internal IFileDialogService FileDialogService { get; set; }

    public MainWindow()
    {
        // The markup takes the shared converters and templates from here.
        Resources[nameof(ModeToVisibilityConverter)] = ModeToVisibilityConverter;
        // These are added before InitializeComponent so that the markup can find them when it
        // loads.
        Resources[nameof(DaysConverter)] = DaysConverter;
        Resources[nameof(FirstTextTemplate)] = FirstTextTemplate;
        Resources[nameof(SecondTextTemplate)] = SecondTextTemplate;

        InitializeComponent();

        // Bindings in the markup that have no explicit source resolve against this window's own
        // styled properties.
        DataContext = this;
        DialogService = new DialogSourceWindow(this);
        FileDialogService = new FileDialogSourceWindow(StorageProvider);
        // The spread copies the items into an array, so the cultures are listed from the resource
        // manager only once.
        CultureItems = [.. CultureHelper.GetAvailableCultures(Properties.Resources.ResourceManager).Select(c => new CultureItem(c))];
        SelectedCulture = CultureItems.FirstOrDefault(c => c.Name == CultureInfo.CurrentUICulture.Name)!;
    }

    protected override async void OnOpened(EventArgs e)
    {
        base.OnOpened(e);

        // The launch arguments are all set by now.
        FormData.IsStudent = Student;
        // Computed only here, so IsForTrial keeps its value after OnRegisterClick changes Mode to
        // Activation.
        FormData.IsForTrial = Mode is MainWindowMode.Trial or MainWindowMode.ShortTrial;

        if (Mode == MainWindowMode.NotFound)
        {
            // The keys are read synchronously before the first await. A new SearchOptions is then
            // loaded and assigned as a whole, which raises a property change for the bindings
            // instead of changing the bound object in place.
            ReadKeys();
            SearchOptions options = new();
            await options.LoadAsync();
            SearchData = options;
        }
    }

    /// <summary>
    /// The file types of a resource filter shaped "Description|*.ext".
    /// </summary>
    private static List<FilePickerFileType> FileTypes(string filter) =>
        [.. FilterUtils.ParseFileFilters([filter]).Select(f => new FilePickerFileType(f.Description) { Patterns = f.Extensions })];

    /// <summary>
    /// Returns the first picked path, or null when the dialog returns null or an empty list.
    /// </summary>
    internal static async Task<string?> PickFileToOpenAsync(IFileDialogService fileDialogService, string title, string filter) =>
        (await fileDialogService.ShowOpenFileDialogAsync(new FilePickerOpenOptions { Title = title, FileTypeFilter = FileTypes(filter) }))
            ?.FirstOrDefault();

    internal static Task<string?> PickFileToSaveAsync(IFileDialogService fileDialogService, string title, string filter) =>
        fileDialogService.ShowSaveFileDialogAsync(new FilePickerSaveOptions { Title = title, FileTypeChoices = FileTypes(filter) });

    /// <summary>
    /// Applies the code file that the user picks and tells the outcome; the rehost window applies a
    /// transfer file the same way.
    /// </summary>
    internal static async Task ApplyKeyAsync(string? title, IFileDialogService fileDialogService, IDialogService dialogService,
        string pickerTitle, string fileFilter)
    {
        // Cancelling the picker ends the method without showing any message.
        if (await PickFileToOpenAsync(fileDialogService, pickerTitle, fileFilter) is not { } path)
            return;

        // A null result from ApplyKey means success; a non-null string is the error text. The
        // picked path is passed to the error dialog as its v2cFilePath argument.
        if (KeyHelper.ApplyKey(path) is { } message)
            await dialogService.ShowErrorMessageAsync(title!, Common.Properties.Resources.ActivationError + "\n" + message, path);
        else
            await dialogService.ShowInfoMessageAsync(title!, Common.Properties.Resources.ActivationSuccess);
    }

    private async void OnSaveRequestClick(object? sender, RoutedEventArgs e)
    {
        // An invalid form stops the method before anything is saved or any dialog opens.
        if (!formView.ValidateFormData())
            return;

        try
        {
            // The form data is saved before the picker opens, so it persists even when the user
            // cancels the save dialog.
            await FormData.SaveAsync();

            string? path = await PickFileToSaveAsync(FileDialogService,
                Common.Properties.Resources.C2vTitle, Common.Properties.Resources.C2vFileFilter);
            if (string.IsNullOrEmpty(path))
                return;

            BusyMessage = Properties.Resources.CreateFingerprint;
            // CreateArchiveAsync returns the path of the archive it wrote. That file is moved onto
            // the chosen path, replacing any file already there.
            File.Move(await ActivationRequestBuilder.CreateArchiveAsync(FormData), path, true);
            // Cleared here on success and again in the catch, so a failure while building or
            // moving the archive does not leave the busy message showing.
            BusyMessage = string.Empty;

            // The letter lists the saved archive as its attachment. The tuple is (Height, Width),
            // following the parameter names of ShowDialogWindowAsync.
            await DialogService.ShowDialogWindowAsync(new EmailAddressViewModel(new Letter(FormData, [path])), (400, 560));
            // Runs only after the letter dialog has closed, because that call is awaited.
            ExplorerUtils.ShowFileInExplorer(path);
        }
        catch (Exception ex)
        {
            BusyMessage = string.Empty;
            // Any exception in the try, from saving the form through showing the letter, ends here
            // with C2vError and the exception.
            await DialogService.ShowTaskExceptionMsgAsync(ex, Common.Properties.Resources.C2vError);
        }
    }

    private async void OnApplyKeyClick(object? sender, RoutedEventArgs e) =>
        await ApplyKeyAsync(Title, FileDialogService, DialogService,
            Common.Properties.Resources.SelectKeyTitle, Common.Properties.Resources.V2cFileFilter);

    /// <summary>
    /// The dialog text is the ComponentVersions heading followed by the summary on the next line.
    /// </summary>
    private async void OnComponentVersionsClick(object? sender, RoutedEventArgs e) =>
        await DialogService.ShowDialogWindowAsync(
            new ComponentVersionsViewModel(Common.Properties.Resources.ComponentVersions + "\n" + MessageSummaryInfo.GetSummaryInfo()),
            (220, 380));

    /// <summary>
    /// The pattern in the guard also requires exactly one added item, and that item must be a
    /// CultureItem.
    /// </summary>
    private async void OnLanguageChanged(object? sender, SelectionChangedEventArgs e)
    {
        // The first selection is the current language, set at start.
        if (e.RemovedItems.Count == 0 || e.AddedItems is not [CultureItem culture])
            return;

        // Only the saved language changes here. The interface keeps its current language until the
        // program restarts, as the message that follows tells the user.
        FormData.Language = culture.Name;
        await FormData.SaveAsync();
        await DialogService.ShowInfoMessageAsync(Title!, Common.Properties.Resources.InfoRestartApp);
    }

    private void OnExitClick(object? sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// Opens the activation form; in the trial modes the request then goes to the trial address.
    /// </summary>
    private void OnRegisterClick(object? sender, RoutedEventArgs e) => Mode = MainWindowMode.Activation;

    private void OnActivationCodeChanged(object? sender, TextChangedEventArgs e)
    {
        // Each edit is normalised to the key format.
        string code = TrialActivationUtils.FormatKeyString(activationCodeTextBox.Text ?? string.Empty);
        // The text is reassigned only when formatting changed it. That assignment raises
        // TextChanged again, but formatting an already formatted code returns the same string, so
        // the second pass stops here.
        if (code != activationCodeTextBox.Text)
        {
            activationCodeTextBox.Text = code;
            // Replacing the text would otherwise move the caret away from where the user is
            // typing, so it is placed at the end.
            activationCodeTextBox.CaretIndex = code.Length;
        }
    }

    private async void OnActivateClick(object? sender, RoutedEventArgs e)
    {
        string code = activationCodeTextBox.Text ?? string.Empty;
        // An incomplete code fails at the first test, so CheckKey runs only for a complete code.
        // The code is checked against the CAD version and the machine name in FormData, and the
        // window closes only when the check passes.
        if (TrialActivationUtils.IsKeyComplete(code) &&
            TrialActivationUtils.CheckKey(ContactInfo.GetCadVersion()!, FormData.MachineName, code))
            Close();
        else
            await DialogService.ShowErrorMessageAsync(Title!, Properties.Resources.InvalidActivationCode);
    }

    /// <summary>
    /// Sentinel keys come first in the list, then Guardant licences.
    /// </summary>
    private void ReadKeys()
    {
        List<KeyInfo> keys = [];
        HaspService.GetKeys(keys);
        GuardantService.GetKeys(keys);
        // A new array is assigned rather than the existing one being changed, so the bindings
        // receive a property change.
        Keys = [.. keys];
    }

    private async void OnApplySearchOptionsClick(object? sender, RoutedEventArgs e)
    {
        try
        {
            // The saved options take effect only after a restart, which is why the message that
            // follows asks for one.
            await SearchData.SaveAsync();
            await DialogService.ShowInfoMessageAsync(Title!, Common.Properties.Resources.InfoRestartApp);
        }
        catch (Exception ex)
        {
            // Any failure shows just the exception message under the window title.
            await DialogService.ShowErrorMessageAsync(Title!, ex.Message);
        }
    }

    private async void OnRetrySearchClick(object? sender, RoutedEventArgs e)
    {
        // The login is retried for every feature in Features. A StatusOk result closes the window,
        // so the program can continue.
        HaspStatus status = HaspService.Login(Features);
        if (status == HaspStatus.StatusOk)
        {
            Close();
            return;
        }

        // The key list is read again, so the window shows the current state next to a message that
        // includes the failing status.
        ReadKeys();
        await DialogService.ShowErrorMessageAsync(Title!, string.Format(Properties.Resources.KeyNotFoundCheckSearchOptions, status));
    }
}
