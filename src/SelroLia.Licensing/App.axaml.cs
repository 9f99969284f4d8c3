/*
 * Starts the licensing UI under a desktop lifetime. It parses the command-line arguments, picks a
 * UI culture from the requested language (falling back to ru-RU), and applies that culture to the
 * thread and to resource lookup. It then opens either a rehost window or the main window, filled
 * from the parsed input.
 */
using System;
using System.Globalization;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helper;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Properties;
using SelroLia.Licensing.Views;

namespace SelroLia.Licensing
{
    public class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Because this is async void, the caller does not wait for parsing, and the window is
        /// shown and the base method runs only after the await resumes.
        /// </summary>
        public override async  void OnFrameworkInitializationCompleted()
        {
            
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                var inputData = await AppInputParser.CheckInputArgs(desktop.Args);
               
                
                var cultures = CultureHelper.GetAvailableCultures(Properties.Resources.ResourceManager)
                    .Select(c => new CultureItem(c))
                    .ToList();
                

                var defaultCulture = new CultureInfo("ru-RU");
                // The requested language must equal a culture name that has resources exactly; for
                // example, an unknown or missing language falls through to ru-RU.
                var selectedCulture = cultures.FirstOrDefault(x => x.Name == inputData.FormData.Language)?.Culture ?? 
                                      defaultCulture;


                System.Threading.Thread.CurrentThread.CurrentCulture = selectedCulture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = selectedCulture;
                // Setting the resource class culture makes its lookups use the selected culture
                // rather than depending on whichever thread reads them.
                Properties.Resources.Culture = selectedCulture;
                
                
                Window mainForm;
                
                // A zero owner handle means a standalone window that is resizable and shown in the
                // taskbar; a non-zero handle turns both off.
                if (inputData.Mode == MainWindowMode.Rehost)
                {
                    mainForm = new RehostWindow()
                    {
                        CanResize = inputData.OwnerHwnd == IntPtr.Zero,
                        FormData = inputData.FormData,
                        ShowInTaskbar = inputData.OwnerHwnd == IntPtr.Zero
                    };
                    
                }
                else
                {
                    mainForm = new MainWindow()
                    {
                        CanResize = inputData.OwnerHwnd == IntPtr.Zero,
                        DaysLeft = inputData.DaysLeft,
                        Expired = inputData.Expired,
                        Features = inputData.Features ?? [],
                        Mode = inputData.Mode,
                        FormData = inputData.FormData,
                        ShowInTaskbar = inputData.OwnerHwnd == IntPtr.Zero,
                        Student = inputData.IsStudent
                    };
               
                }
                mainForm.Show();
            }
            base.OnFrameworkInitializationCompleted();
        }
      
    }
}
