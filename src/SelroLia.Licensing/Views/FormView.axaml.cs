/*
 * A form control that checks contact fields and paints invalid ones with a pale red background.
 * Each new FormData value clears all highlights and marks the form valid. ValidateFormData paints
 * the failing fields, shows a hint and stores the result in IsValid. On text changes,
 * OnFormChanged removes a field's highlight once it holds text and recomputes IsValid from the
 * highlights that remain.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using SelroLia.Licensing.Common.Contracts;

namespace SelroLia.Licensing.Views;

public partial class FormView : UserControl
{
    public static readonly StyledProperty<ContactInfo?> FormDataProperty =
        AvaloniaProperty.Register<FormView, ContactInfo?>(nameof(FormData), defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

    /// <summary>
    /// Defaults to true, so a fresh form shows no error state until validation runs.
    /// </summary>
    public static readonly StyledProperty<bool> IsValidProperty =
        AvaloniaProperty.Register<FormView, bool>(nameof(IsValid), true, defaultBindingMode: Avalonia.Data.BindingMode.OneWay);
    
    public ContactInfo? FormData
    {
        get => GetValue(FormDataProperty);
        set => SetValue(FormDataProperty, value);
    }

    public bool IsValid
    {
        get => GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    /// <summary>
    /// A null FormData counts as not a student, so every field is then required.
    /// </summary>
    private bool IsStudent => FormData is {IsStudent: true};

    public FormView()
    {
        InitializeComponent();
        
        this.GetObservable(FormDataProperty)
            .Subscribe(ResetToInitial);
    }

    private void ResetToInitial(ContactInfo? info)
    {
        IsValid = true;
        fillAllHintTextBlock.IsVisible = false;
        
        // сбрасываем цвета контролов
        organizationTextBox.ClearValue(BackgroundProperty);
        firstNameTextBox.ClearValue(BackgroundProperty);
        lastNameTextBox.ClearValue(BackgroundProperty);
        mailTextBox.ClearValue(BackgroundProperty);
    }
    
    public bool ValidateFormData()
    {
        var result = true;

        // Students skip the organization and name checks. Each field is either painted or cleared,
        // so a highlight left from an earlier run is removed.
        if (!IsStudent && string.IsNullOrWhiteSpace(organizationTextBox.Text))
        {
            result = false;
            organizationTextBox.Background = Brushes.MistyRose;
        }
        else
        {
            organizationTextBox.ClearValue(BackgroundProperty);
        }

        if (!IsStudent && string.IsNullOrWhiteSpace(firstNameTextBox.Text))
        {
            result = false;
            firstNameTextBox.Background = Brushes.MistyRose;
        }
        else
        {
            firstNameTextBox.ClearValue(BackgroundProperty);
        }

        if (!IsStudent && string.IsNullOrWhiteSpace(lastNameTextBox.Text))
        {
            result = false;
            lastNameTextBox.Background = Brushes.MistyRose;
        }
        else
        {
            lastNameTextBox.ClearValue(BackgroundProperty);
        }

        if (!IsMailAdressValid(mailTextBox.Text))
        {
            result = false;
            mailTextBox.Background = Brushes.MistyRose;
        }
        else
        {
            mailTextBox.ClearValue(BackgroundProperty);
        }

        fillAllHintTextBlock.IsVisible = !result;
        IsValid = result;
        
        return result;
    }

    private static bool IsMailAdressValid(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return false;

        var parts = text.Split('@');
        if (parts.Length != 2 || string.IsNullOrWhiteSpace(parts[0]) ||
            string.IsNullOrWhiteSpace(parts[1]))
            return false;

        var domainParts = parts[1].Split('.');
        if (domainParts.Length < 2 || domainParts.Any(string.IsNullOrWhiteSpace))
            return false;

        return true;
    }
    
    private void OnFormChanged(object? sender, TextChangedEventArgs e)
    {
        var source = (TextBox) sender!;
        // Whitespace-only text keeps the highlight. Typing never adds a highlight; only
        // ValidateFormData does.
        if (!string.IsNullOrWhiteSpace(source.Text))
            source.ClearValue(BackgroundProperty);

        // Fields that were never highlighted count as valid. The check compares against the shared
        // MistyRose brush instance.
        IsValid = organizationTextBox.Background != Brushes.MistyRose &&
                  firstNameTextBox.Background != Brushes.MistyRose &&
                  lastNameTextBox.Background != Brushes.MistyRose &&
                  mailTextBox.Background != Brushes.MistyRose;
    }
}
