/*
 * Builds a plain-text diagnostic block: program and CAD versions, then licensing library versions,
 * and, when a v2c file exists, the key ID and host it names. Key info is read from the file by
 * HASP first (on Windows only) and by Guardant second. Without key info, both vendors' library
 * lines are written, the HASP lines again on Windows only.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Services.Licensing;

namespace SelroLia.Licensing.Common.Utils
{
    /// <summary>
    /// Формирует текст с указанием рабочей среды и ошибки
    /// </summary>
    public static class MessageSummaryInfo
    {
        public static string GetSummaryInfo(string v2cFilePath = null)
        {
            StringBuilder msg = new StringBuilder();

            msg.Append("Licensing Program Version: ").Append(ContactInfo.GetAssemblyVersion()).AppendLine();

            if (!string.IsNullOrWhiteSpace(ContactInfo.GetCadVersion()))
            {
                msg.Append("SELROLIA CAD Version: ").Append(ContactInfo.GetCadVersion()).AppendLine();
            }

            KeyInfo fingerprintKeyInfo = null;
            // A null path, or a path that does not exist, skips the key lookup and leads to the
            // branch that writes both vendors' lines below.
            if (v2cFilePath != null && File.Exists(v2cFilePath))
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    fingerprintKeyInfo = HaspService.GetKeyInfoFromV2CSafe(v2cFilePath);
                }

                if (fingerprintKeyInfo == null)
                {
                    fingerprintKeyInfo = GuardantService.GetKeyInfoFromV2CSafe(v2cFilePath);
                }
            }

            if (fingerprintKeyInfo == null)
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    AppendHaspInfo(msg);
                }
                AppendGuardantInfo(msg);
            }
            else
            {
                // With key info present, only the matching vendor's lines are written; a HASP key
                // on a non-Windows system gets no library lines, only Key ID and Host.
                if (!fingerprintKeyInfo.IsGuardant)
                {
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        AppendHaspInfo(msg);
                    }
                }
                else
                {
                    AppendGuardantInfo(msg);
                }

                msg.Append("Key ID: ").AppendLine(fingerprintKeyInfo.StringId);
                if (!string.IsNullOrEmpty(fingerprintKeyInfo.MachineName))
                {
                    msg.Append("Host: ").AppendLine(fingerprintKeyInfo.MachineName);
                }
            }

            return msg.ToString();
        }

        private static void AppendHaspInfo(StringBuilder sb)
        {
            // The license manager line is left out when its version cannot be read, but the
            // library line is always written.
            var haspVersion = HaspService.GetHaspVersionSafe();
            if (haspVersion != null)
            {
                sb.Append("Sentinel License Manager Version: ").AppendLine(haspVersion.ToString());
            }

            sb.Append("Sentinel Library Version: ").AppendLine(ContactInfo.GetHaspDllVersion());
        }

        private static void AppendGuardantInfo(StringBuilder sb)
        {
            // Nothing is written when the Guardant API version is null.
            var grdVersion = GuardantService.GetApiVersion();
            if (grdVersion != null)
            {
                sb.Append("Guardant Library Version: ").AppendLine(grdVersion.ToString());
            }
        }
    }
}
