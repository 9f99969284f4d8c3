/*
 * Code-behind for the letter dialog: it loads its XAML and passes the dialog's Copy action to the
 * copy command of an EmailAddressViewModel data context.
 */
using System.Threading.Tasks;
using Avalonia.Markup.Xaml;
using SelroLia.Licensing.ViewModels;
using SelroLia.Licensing.Views.Controls.Dialogs;

namespace SelroLia.Licensing.Views.Controls
{
    public class EmailAddressView : DialogView
    {
        public EmailAddressView()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Any other data context does nothing; the command is started but not awaited, so the
        /// returned task is already complete.
        /// </summary>
        public override Task Copy()
        {
            if (DataContext is EmailAddressViewModel vm)
            {
                vm.CopyCommand.Execute(null);
            }
            return Task.CompletedTask;
        }
    }
}
