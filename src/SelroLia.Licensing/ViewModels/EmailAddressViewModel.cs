using SelroLia.Licensing.Contracts;
using SelroLia.Licensing.ViewModels.Dialogs;

namespace SelroLia.Licensing.ViewModels;

/// <summary>
/// A letter for the user to send by hand: address, subject, attached files and body, with Copy and
/// Ok as in the component versions dialog.
/// </summary>
internal class EmailAddressViewModel(Letter letter)
    : ComponentVersionsViewModel(string.Join("\n", [letter.To, letter.Subject, .. letter.Attached, string.Empty, letter.Body]));
