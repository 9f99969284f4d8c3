/*
 * Tracks whether the SearchOptions object bound to this view has been edited since it was
 * assigned. Each time SearchData is set, the view takes a snapshot of the new object with Copy,
 * subscribes to PropertyChanged on four of its nested option objects and recomputes HasChanges. A
 * notification from any of those objects triggers another recomputation against the snapshot, so
 * edits made in place keep HasChanges current. On reassignment, the previous object is
 * unsubscribed before the new one is attached.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Avalonia;
using Avalonia.Controls;
using SelroLia.Licensing.Common.Helpers;

namespace SelroLia.Licensing.Views;

/// <summary>
/// Контрол редактирования параметров поиска объектов защиты (LocalMachine / CurrentUser).
/// </summary>
public partial class SearchOptionsView : UserControl
{
    public static readonly StyledProperty<SearchOptions?> SearchDataProperty =
        AvaloniaProperty.Register<SearchOptionsView, SearchOptions?>(
            nameof(SearchData),
            defaultValue: null,
            defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

    /// <summary>
    /// Данные для редактирования (LocalMachine и CurrentUser).
    /// Редактирование происходит прямо в этом объекте.
    /// </summary>
    public SearchOptions? SearchData
    {
        get => GetValue(SearchDataProperty);
        set => SetValue(SearchDataProperty, value);
    }

    public static readonly StyledProperty<bool> IsValidProperty =
        AvaloniaProperty.Register<SearchOptionsView, bool>(
            nameof(IsValid),
            defaultValue: true,
            defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

    /// <summary>
    /// Признак валидности значений в контроле.
    /// </summary>
    public bool IsValid
    {
        get => GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    /// <summary>
    /// The default is true, but the constructor's subscription recalculates the value at once, so
    /// it reads false until an edit is detected.
    /// </summary>
    public static readonly StyledProperty<bool> HasChangesProperty =
        AvaloniaProperty.Register<SearchOptionsView, bool>(
            nameof(HasChanges),
            defaultValue: true,
            defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

    /// <summary>
    /// Признак того, что текущие данные в контроле отличаются от исходных <see cref="SearchData"/>.
    /// </summary>
    public bool HasChanges
    {
        get => GetValue(HasChangesProperty);
        set => SetValue(HasChangesProperty, value);
    }

    /// <summary>
    /// This is the snapshot taken when SearchData was assigned. While it is null there is nothing
    /// to compare against, and HasChanges is forced to false.
    /// </summary>
    private SearchOptions? _originalOptions;

    /// <summary>
    /// This is the live object whose nested notifications are subscribed. It is kept so that the
    /// same instance can be unsubscribed when SearchData changes.
    /// </summary>
    private SearchOptions? _attachedOptions;

    public SearchOptionsView()
    {
        InitializeComponent();

        // Avalonia's GetObservable emits the current value on subscription, so SearchDataChanged
        // also runs once during construction.
        this.GetObservable(SearchDataProperty)
            .Subscribe(SearchDataChanged);
    }

    private void SearchDataChanged(SearchOptions? newOptions)
    {
        // Отвязываем старый объект
        if (_originalOptions != null)
        {
            // Unsubscribing the old object stops its later edits from recomputing HasChanges
            // against the new snapshot.
            DetachPropertyChanged(_attachedOptions!);
            _originalOptions = null;
        }

        if (newOptions != null)
        {
            // Сохраняем "исходное состояние" отдельно для подсчёта HasChanges
            _originalOptions = newOptions.Copy();
            // The snapshot is taken before subscribing, so it reflects the state at the moment of
            // assignment.
            AttachPropertyChanged(_attachedOptions = newOptions);
        }

        UpdateHasChanges();
    }

    private void AttachPropertyChanged(SearchOptions options)
    {
        // Only these four nested objects are observed, and a notification from any of them leads
        // to a recount.
        options.CurrentUserForProduct.PropertyChanged += OnDataPropertyChanged;
        options.LocalMachineForProduct.PropertyChanged += OnDataPropertyChanged;
        options.CurrentUser.PropertyChanged += OnDataPropertyChanged;
        options.LocalMachine.PropertyChanged += OnDataPropertyChanged;
    }

    private void DetachPropertyChanged(SearchOptions options)
    {
        options.CurrentUserForProduct.PropertyChanged -= OnDataPropertyChanged;
        options.LocalMachineForProduct.PropertyChanged -= OnDataPropertyChanged;
        options.CurrentUser.PropertyChanged -= OnDataPropertyChanged;
        options.LocalMachine.PropertyChanged -= OnDataPropertyChanged;
    }

    private void OnDataPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        UpdateHasChanges();
    }

    private void UpdateHasChanges()
    {
        if (_originalOptions != null)
        {
            // Сравниваем текущее состояние SearchData с состоянием из _originalOptions
            HasChanges = SearchData?.HasChangesForSave(_originalOptions) ?? false;
        }
        else
        {
            HasChanges = false;
        }
    }


}
