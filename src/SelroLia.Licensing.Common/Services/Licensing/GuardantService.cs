using grdlic;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;

namespace SelroLia.Licensing.Common.Services.Licensing;

/// <summary>
/// The Guardant counterpart of HaspService, over the grdlic API.
/// </summary>
public static class GuardantService
{
    private const string _requestFileName = "guardant.c2v";

    /// <summary>
    /// Writes the Guardant request entry; nothing is written when the request cannot be made.
    /// </summary>
    public static async Task<(bool, Status)> SaveC2VAsync(ZipArchive archive, string appType, string machineName)
    {
        (Status status, string request) = await Task.Run(
            () => (GrdLic.CreateRequest(appType, machineName, out string request), request));
        if (status != Status.grd_ok)
            return (false, status);

        using StreamWriter writer = new(archive.CreateEntry(_requestFileName).Open(), Encoding.UTF8);
        await writer.WriteAsync(request);
        return (true, status);
    }

    public static Status ApplyV2C(string filePath) => GrdLic.Activate(File.ReadAllText(filePath));

    /// <summary>
    /// Returns null for a file that is not a Guardant licence; a missing file throws.
    /// </summary>
    public static KeyInfo? GetKeyInfoFromV2C(string fileName) =>
        GrdLic.ReadLicense(File.ReadAllText(fileName), out License? license) == Status.grd_ok ? ToKeyInfo(license!) : null;

    /// <summary>
    /// Returns null on any exception, including a missing file.
    /// </summary>
    public static KeyInfo? GetKeyInfoFromV2CSafe(string fileName)
    {
        try
        {
            return GetKeyInfoFromV2C(fileName);
        }
        catch (Exception) { return null; }
    }

    public static Version? GetApiVersion() => GrdLic.ApiVersion;

    /// <summary>
    /// Appends the installed licences to the caller's list, like HaspService.GetKeys.
    /// </summary>
    public static void GetKeys(List<KeyInfo> keys)
    {
        foreach (License license in GrdLic.GetLicenses())
            keys.Add(ToKeyInfo(license));
    }

    private static KeyInfo ToKeyInfo(License license) =>
        new() { Id = license.Id, IsGuardant = true, MachineName = license.MachineName };
}
