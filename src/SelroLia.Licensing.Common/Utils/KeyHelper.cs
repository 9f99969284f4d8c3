/*
 * Applies a v2c update file to a HASP key and, if that fails, to a Guardant key. Returns null on
 * success, or the failure codes joined by newlines.
 */
using Aladdin.HASP;
using grdlic;
using System.Collections.Generic;
using System.IO;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Services.Licensing;

namespace SelroLia.Licensing.Common.Utils;

public static class KeyHelper
{
    /// <summary>
    /// Пытается применить v2c файл для HASP и Guardant
    /// </summary>
    /// <param name="filePath">Путь к v2c файлу для HASP или Guardant License</param>
    /// <returns>Сообщение об ошибке</returns>
    public static string ApplyKey(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            return string.Format(Resources.FileNotFound, filePath);
        }

        var msgCollection = new List<string>();

        var hStatus = HaspService.ApplyV2C(filePath);
        if (hStatus == HaspStatus.StatusOk)
        {
            return null;
        }

        // InvalidUpdateData is left out of the message, so only the Guardant result is reported;
        // other HASP failures are kept, giving e.g. "HaspStatus.X\nGuardantStatus.Y".
        if (hStatus != HaspStatus.InvalidUpdateData)
        {
            msgCollection.Add(
               $"{nameof(HaspStatus)}.{hStatus}");
        }

        var gStatus = GuardantService.ApplyV2C(filePath);
        if (gStatus == Status.grd_ok)
        {
            return null;
        }

        msgCollection.Add($"GuardantStatus.{gStatus}");

        return msgCollection.Count > 0 ? string.Join("\n", msgCollection) : null;
    }
}
