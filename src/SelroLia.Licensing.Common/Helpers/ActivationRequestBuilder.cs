/*
 * Packs an activation request into a new zip in the temp folder and returns its path. The contact
 * details go in twice, as JSON named after the machine and as XML. The HASP C2V data (Windows
 * only) and the Guardant C2V data follow. All of it is written on a worker thread.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Services.Licensing;

namespace SelroLia.Licensing.Common.Helpers;

public static class ActivationRequestBuilder
{
    public static async Task<string> CreateArchiveAsync(ContactInfo contactInfo)
    {
        ArgumentNullException.ThrowIfNull(contactInfo);

        string machineName = Environment.MachineName;
        // GetRandomFileName returns a random 8.3 name and .zip is appended after it, so a name
        // like a1b2c3d4.e5f becomes a1b2c3d4.e5f.zip.
        string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");

        await Task.Run(async () =>
        {
            using FileStream fs = new(tempFile, FileMode.Create, FileAccess.Write, FileShare.None);
            using ZipArchive archive = new(fs, ZipArchiveMode.Create, false);

            using (MemoryStream jsonStream = new())
            {
                contactInfo.SaveJson(jsonStream);
                // Rewinding is required, or CopyToAsync would start at the end of the stream and
                // copy nothing.
                jsonStream.Position = 0;

                ZipArchiveEntry entry = archive.CreateEntry($"contact_info_{machineName}.json");
                using Stream entryStream = entry.Open();
                await jsonStream.CopyToAsync(entryStream);
            }

            using (MemoryStream xmlStream = new())
            {
                contactInfo.SaveXml(xmlStream);
                xmlStream.Position = 0;

                ZipArchiveEntry entry = archive.CreateEntry("contact_info.xml");
                using Stream entryStream = entry.Open();
                await xmlStream.CopyToAsync(entryStream);
            }

            // Collects the failing status of each provider and is thrown only when no provider
            // succeeded.
            string exceptionMessage = Resources.C2vError;
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                (bool haspOk, var haspStatus) = HaspService.SaveC2V(archive, machineName);
                // The HASP status is appended only on failure, while the Guardant status below is
                // always appended.
                exceptionMessage += !haspOk ? $"\n{nameof(Aladdin.HASP.HaspStatus)}.{haspStatus}" : string.Empty;

                (bool guardantOk, grdlic.Status guardantStatus) = await GuardantService.SaveC2VAsync(
                    archive, contactInfo.AppType, machineName);
                exceptionMessage += $"\nGuardantStatus.{guardantStatus}";

                // One provider succeeding is enough; an exception thrown here reaches the caller
                // through the awaited Task.Run.
                if (!haspOk && !guardantOk)
                {
                    throw new OperationCanceledException(exceptionMessage);
                }
            }
            else
            {
                (bool guardantOk, grdlic.Status guardantStatus) = await GuardantService.SaveC2VAsync(
                    archive, contactInfo.AppType, machineName);
                exceptionMessage += $"\nGuardantStatus.{guardantStatus}";

                if (!guardantOk)
                {
                    throw new OperationCanceledException(exceptionMessage);
                }
            }
        });

        return tempFile;
    }
}
