/*
 * Opens the system file manager at a file's location. On Windows, Explorer selects the file; on
 * Linux, the folder is opened with xdg-open or, if that throws, with caja and nautilus; on other
 * platforms nothing happens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SelroLia.Licensing.Common.Utils;

public static class ExplorerUtils
{
    private const string ExplorerExe = "explorer.exe";
    private const string XdgOpen = "xdg-open";

    public static void ShowFileInExplorer(string filePath)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            var dirPath = Path.GetDirectoryName(filePath)!;

            dirPath = ArgumentUtils.QuoteArg(dirPath);
            filePath = ArgumentUtils.QuoteArg(filePath);

            // On major versions above 5, Explorer's "/select," switch highlights the quoted file;
            // on older versions, only the quoted folder is opened.
            var replacementFilePart = Environment.OSVersion.Version.Major > 5
                ? "/select," + filePath
                : dirPath;
            // The using block disposes the returned Process handle at once; Explorer is not waited
            // for.
            using (Process.Start(ExplorerExe, replacementFilePart))
            {
            }
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            var dirPath = Path.GetDirectoryName(filePath);

            try
            {
                using (Process.Start(XdgOpen, dirPath!))
                {
                }
            }
            catch
            {
                // Both fallbacks are tried in turn with their failures ignored, so nautilus is
                // started whether or not caja was.
                try
                {
                    Process.Start("caja", dirPath!);
                }
                catch
                {
                    /* ignore */
                }

                try
                {
                    Process.Start("nautilus", dirPath!);
                }
                catch
                {
                    /* ignore */
                }
            }
        }
    }
}
