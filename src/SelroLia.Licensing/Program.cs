/*
 * Entry point that configures Avalonia with App and runs the classic desktop lifetime, which
 * passes the arguments to App as desktop.Args.
 */
using System;
using Avalonia;

namespace SelroLia.Licensing
{
    class Program
    {
        [STAThread]
        public static void Main(string[] args) =>
            BuildAvaloniaApp()
                .StartWithClassicDesktopLifetime(args);

        // Avalonia configuration, don't remove; also used by visual designer.
        public static AppBuilder BuildAvaloniaApp() => AppBuilder
            .Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
    }
}
