using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using SelroLia.Licensing.Common;
using SelroLia.Licensing.Common.Configuration;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helper;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Services.Licensing;
using SelroLia.Licensing.Common.Utils;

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

    #endregion

    
}
