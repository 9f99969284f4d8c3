/*
 * Wraps the Sentinel HASP runtime for licensing on the local machine: checking the license manager
 * version, logging in to features, listing keys, producing C2V and recipient data into a zip,
 * applying V2C updates and rehosting keys. Login, SaveC2V, SaveRecipient, GetRecipient,
 * GetFingerPrint and ApplyV2C first call ValidateVersion, which reads the local license manager
 * version through Hasp.GetInfo and rejects anything below 18.0. Queries are sent as scope and
 * format XML strings, and the returned XML is parsed with XmlDocument.
 */
using Aladdin.HASP;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using SelroLia.Licensing.Common.Properties;

namespace SelroLia.Licensing.Common.Services.Licensing;

public static class HaspService
{
    /// <summary>
    /// Passed to every GetInfo, Login and Transfer call in this class.
    /// </summary>
    private const string _vendorCode = "YOUR_HASP_VENDOR_CODE";

    /// <summary>
    /// Entry name written by SaveRecipient and looked up again by Rehost.
    /// </summary>
    private const string _recipientFileName = "recipient_sentinel.r2h";

    /// <summary>
    /// On failure the query status is returned unchanged; a version like 8.31 compares below 18.0
    /// and yields DriverTooOld.
    /// </summary>
    public static HaspStatus ValidateVersion()
    {
        HaspStatus result = GetHaspVersion(out System.Version? version);
        if (result != HaspStatus.StatusOk)
            return result;

        if (version < new System.Version(18, 0))
            return HaspStatus.DriverTooOld;

        return HaspStatus.StatusOk;
    }

    /// <summary>
    /// Asks the local license manager for its version elements and keeps the highest one that
    /// parses, e.g. 18.0 and 21.2 give 21.2. Returns InternalError when the query succeeds but no
    /// version parses; malformed XML throws from LoadXml.
    /// </summary>
    private static HaspStatus GetHaspVersion(out System.Version? version)
    {
        string scope =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspscope>" +
@"    <license_manager hostname=""localhost"" />" +
@"</haspscope>";

        string format =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspformat  root=""hasp_info"">" +
@"  <license_manager>" +
@"    <element name=""version"" />" +
@"  </license_manager> " +
@"</haspformat>";

        version = null;

        #region GetInfo

        string? infoResult = null;
        HaspStatus status = Hasp.GetInfo(scope, format, _vendorCode, ref infoResult);

        if (status != HaspStatus.StatusOk || infoResult is null)
            return status;

        #endregion

        XmlDocument doc = new();
        doc.LoadXml(infoResult);
        if (doc.DocumentElement?.Name == "hasp_info")
        {
            foreach (XmlNode sessionNode in doc.DocumentElement.ChildNodes)
            {
                if (sessionNode.Name != "license_manager")
                    continue;

                foreach (XmlNode prop in sessionNode.ChildNodes)
                {
                    if (prop.Name != "version")
                        continue;

                    string? ver = prop.FirstChild?.Value?.ToString();

                    if (!string.IsNullOrEmpty(ver) &&
                        System.Version.TryParse(ver, out System.Version? v))
                    {
                        if (version == null || version < v)
                            version = v;
                    }
                }
            }
        }

        if (version is null)
            return HaspStatus.InternalError;

        return HaspStatus.StatusOk;
    }

    /// <summary>
    /// Swallows any exception and maps every failure to an empty Version (0.0), so callers always
    /// get a value they can display or compare.
    /// </summary>
    public static System.Version GetHaspVersionSafe()
    {
        try
        {
            if (GetHaspVersion(out System.Version? ver) == HaspStatus.StatusOk && ver is not null)
                return ver;
        }
        catch (Exception) { }

        return new System.Version();
    }

    /// <summary>
    /// Tries each feature in order and stops at the first StatusOk; an empty array yields
    /// FeatureNotFound. Each Hasp is disposed at the end of its iteration, the successful one
    /// included, so only the status leaves this method.
    /// </summary>
    public static HaspStatus Login(int[] features)
    {
        HaspStatus status = ValidateVersion();
        if (status != HaspStatus.StatusOk)
            return status;

        // HaspStatus.FeatureNotFound
        // No key with the specified feature is plugged in, or no such feature is defined in the key (See Remarks).
        status = HaspStatus.FeatureNotFound;

        foreach (int feature in features)
        {
            using Hasp hasp = new(new HaspFeature(feature));
            status = hasp.Login(_vendorCode);
            if (status == HaspStatus.StatusOk)
                break;
        }

        return status;
    }

    /// <summary>
    /// Adds host_fingerprint.c2v and then one {id}.c2v per key found by GetKeys. Keys whose C2V
    /// query fails are skipped, and the result is still true, even when there are no keys.
    /// </summary>
    public static (bool, HaspStatus) SaveC2V(ZipArchive archive, string machineName)
    {
        HaspStatus validationStatus = ValidateVersion();
        if (validationStatus != HaspStatus.StatusOk)
            return (false, validationStatus);

        string? fingerPrint = GetFingerPrint();
        if (fingerPrint is null)
            return (false, validationStatus);

        AddStringToArchive(archive, "host_fingerprint.c2v", fingerPrint);

        List<KeyInfo> keys = [];
        GetKeys(keys);

        foreach (KeyInfo key in keys)
        {
            string? c2vData = GetKeyC2V(key.Id);

            if (c2vData is null) continue;

            AddStringToArchive(archive, $"{key.Id}.c2v", c2vData);
        }

        return (true, validationStatus);
    }

    public static bool SaveRecipient(ZipArchive archive)
    {
        if (ValidateVersion() != HaspStatus.StatusOk)
            return false;

        string? recipientData = GetRecipient();
        if (recipientData is null) return false;

        AddStringToArchive(archive, _recipientFileName, recipientData);

        return true;
    }

    /// <summary>
    /// Disposing the writer flushes and closes the entry stream before the next entry is created;
    /// Encoding.UTF8 also writes a byte order mark first.
    /// </summary>
    private static void AddStringToArchive(ZipArchive archive, string entryName, string content)
    {
        using StreamWriter writer = new(archive.CreateEntry(entryName, CompressionLevel.Optimal).Open(), Encoding.UTF8);
        writer.Write(content);
    }

    /// <summary>
    /// Returns the license manager's location XML (id, time, hostname, version, host fingerprint)
    /// as raw text, or null when validation or the query fails.
    /// </summary>
    public static string? GetRecipient()
    {
        HaspStatus validationStatus = ValidateVersion();
        if (validationStatus != HaspStatus.StatusOk)
            return null;

        string scope =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspscope>" +
@"    <license_manager hostname=""localhost"" />" +
@"</haspscope>";

        string format =
@"<haspformat root=""location"">" +
@"    <license_manager>" +
@"        <attribute name=""id"" />" +
@"        <attribute name=""time"" />" +
@"        <element name=""hostname"" />" +
@"        <element name=""version"" />" +
@"        <element name=""host_fingerprint"" />" +
@"     </license_manager>" +
@"</haspformat>";

        #region GetInfo

        string? infoResult = null;
        HaspStatus status = Hasp.GetInfo(scope, format, _vendorCode, ref infoResult);

        if (status == HaspStatus.StatusOk)
        {
            return infoResult;
        }
        else
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Follows the same steps as GetRecipient, but the format asks for the host fingerprint alone.
    /// </summary>
    public static string? GetFingerPrint()
    {
        HaspStatus validationStatus = ValidateVersion();
        if (validationStatus != HaspStatus.StatusOk)
            return null;

        string scope =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspscope>" +
@"    <license_manager hostname=""localhost"" />" +
@"</haspscope>";

        string format =
@"<haspformat format=""host_fingerprint""/>";

        #region GetInfo

        string? infoResult = null;
        HaspStatus status = Hasp.GetInfo(scope, format, _vendorCode, ref infoResult);

        if (status == HaspStatus.StatusOk)
        {
            return infoResult;
        }
        else
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Appends to the caller's list rather than replacing it, and a failed query leaves the list
    /// unchanged. Keys holding a trial license are skipped, as are keys without an id or version
    /// attribute.
    /// </summary>
    public static void GetKeys(List<KeyInfo> keys, bool slOnly = false)
    {
        string scope =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspscope>" +
@"    <license_manager hostname=""localhost"" />" +
@"</haspscope>";

        string format =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
@"<haspformat root=""hasp_info"">" +
@"    <hasp>" +
@"        <attribute name=""id"" />" +
@"        <attribute name=""type"" />" +
@"        <attribute name = ""version"" />" +
@"        <feature>" +
@"            <attribute name=""id"" />" +
@"            <element name=""license"" />" +
@"        </feature>" +
@"    </hasp>" +
@"</haspformat>";

        #region GetInfo

        string? infoResult = null;
        HaspStatus status = Hasp.GetInfo(scope, format, _vendorCode, ref infoResult);

        if (status != HaspStatus.StatusOk || infoResult is null)
            return;

        #endregion

        XmlDocument doc = new();
        doc.LoadXml(infoResult);
        if (doc.DocumentElement?.Name == "hasp_info")
        {
            foreach (XmlNode sessionNode in doc.DocumentElement.ChildNodes)
            {
                // A missing type attribute compares as not HASP-SL, so such a key counts as
                // hardware and is dropped when slOnly is set.
                bool isHl = sessionNode.Attributes?["type"]?.Value.ToUpper() != "HASP-SL";
                if (slOnly && isHl)
                    continue;

                if (sessionNode.Attributes?["id"] != null)
                {
                    // long.Parse throws on a non-numeric id, and the exception reaches the caller.
                    long resId = long.Parse(sessionNode.Attributes["id"]!.Value);

                    bool isTrial = false;
                    foreach (XmlNode prop in sessionNode.ChildNodes)
                    {
                        if (prop.Name != "feature")
                            continue;

                        foreach (XmlNode licNode in prop.ChildNodes)
                        {
                            if (licNode.Name != "license")
                                continue;

                            foreach (XmlNode licTypeNode in licNode.ChildNodes)
                            {
                                // Only the first license_type of each license node is checked,
                                // because the break below fires whether or not it says trial.
                                if (licTypeNode.Name != "license_type")
                                    continue;

                                string? licType = licTypeNode.FirstChild?.Value?.ToString();
                                if (!string.IsNullOrEmpty(licType) &&
                                    licType == "trial")
                                {
                                    isTrial = true;
                                }
                                break;
                            }

                            if (isTrial)
                                break;
                        }

                        if (isTrial)
                            break;
                    }

                    if (!isTrial && sessionNode.Attributes?["version"] != null)
                    {
                        // Hardware keys with a major version below 4 are flagged obsolete; version
                        // 3.25, for example, gives Major 3.
                        System.Version resVer = new(sessionNode.Attributes["version"]!.Value);
                        keys.Add(new KeyInfo()
                        {
                            Id = resId,
                            IsGuardant = false,
                            IsHardware = isHl,
                            IsObsolete = isHl && resVer.Major < 4
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Transfers the key to the machine described by the recipient entry in the archive and writes
    /// the resulting update XML to resultFileName. A missing entry returns InvalidFile, and a
    /// non-OK transfer writes nothing and only returns the status.
    /// </summary>
    public static HaspStatus Rehost(long key, ZipArchive recipientArchive, string resultFileName)
    {
        ZipArchiveEntry? recipientEntry = recipientArchive.GetEntry(_recipientFileName);
        if (recipientEntry is null)
        {
            return HaspStatus.InvalidFile;
        }

        string recipientData;
        using (StreamReader reader = new(recipientEntry.Open(), Encoding.UTF8))
        {
            recipientData = reader.ReadToEnd();
        }
        // https://aladdincs.ru/help/HASP/master/HASP_Update_XML_query.htm
        string update =
            $"""
            <?xml version="1.0" encoding="UTF-8" ?>
            <rehost><hasp id="{key}" /></rehost>
            """;

        // https://aladdincs.ru/help/HASP/master/HASP_Query_XML_query.htm
        string query =
            $"""
            <?xml version="1.0" encoding="UTF-8" ?>
            <haspscope><hasp id="{key}" /></haspscope>
            """;

        string? updateInfo = null;
        HaspStatus status = Hasp.Transfer(update, query, _vendorCode,
                                    recipientData, ref updateInfo);

        if (status == HaspStatus.StatusOk && updateInfo is not null)
        {
            try
            {
                // Any old file is removed first; if writing fails, the partial file is deleted and
                // the exception rethrown.
                File.Delete(resultFileName);
                File.WriteAllText(resultFileName, updateInfo, Encoding.UTF8);
            }
            catch
            {
                File.Delete(resultFileName);
                throw;
            }
        }

        return status;
    }

    /// <summary>
    /// Fetches the update info (C2V) for one key by limiting the query scope to its id; returns
    /// null on any non-OK status.
    /// </summary>
    private static string? GetKeyC2V(long key)
    {
        string scope = string.Format(
            @"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
            @"<haspscope>" +
            @"    <hasp id=""{0}"" />" +
            @"</haspscope>",
            key);

        string format =
            @"<haspformat format=""updateinfo""/>";

        #region GetInfo

        string? infoResult = null;
        HaspStatus status = Hasp.GetInfo(scope, format, _vendorCode, ref infoResult);

        if (status != HaspStatus.StatusOk)
        {
            return null;
        }

        #endregion

        return infoResult;
    }

    /// <summary>
    /// Reads the whole V2C file and hands it to Hasp.Update, returning its status; the text placed
    /// in updateInfo is discarded.
    /// </summary>
    public static HaspStatus ApplyV2C(string filePath)
    {
        HaspStatus status = ValidateVersion();
        if (status != HaspStatus.StatusOk)
            return status;

        System.IO.StreamReader inputStreamReader = new(filePath);

        #region Update

        string inputXml = inputStreamReader.ReadToEnd();
        inputStreamReader.Close();

        string? updateInfo = null;
        return Hasp.Update(inputXml, ref updateInfo);

        #endregion
    }

    /// <summary>
    /// Reads the key id from hasp_info/haspscope/vendor/hasp. Each element indexer takes the first
    /// matching child, and a missing id attribute gives an empty StringId. The result is always
    /// marked as a non-Guardant software key.
    /// </summary>
    public static KeyInfo? GetKeyInfoFromV2C(string fileName)
    {
        XmlDocument doc = new();
        doc.Load(fileName);

        if (doc.DocumentElement?.Name != "hasp_info")
            return null;

        XmlElement? haspscope = doc.DocumentElement["haspscope"];
        if (haspscope is null)
            return null;

        XmlElement? vendor = haspscope["vendor"];
        if (vendor is null)
            return null;

        XmlElement? hasp = vendor["hasp"];
        if (hasp is null)
            return null;

        return new KeyInfo()
        {
            StringId = hasp.GetAttribute("id"),
            IsGuardant = false,
            IsHardware = false
        };
    }

    /// <summary>
    /// Returns null instead of throwing, for example for a missing file or malformed XML.
    /// </summary>
    public static KeyInfo? GetKeyInfoFromV2CSafe(string fileName)
    {
        try
        {
            return GetKeyInfoFromV2C(fileName);
        }
        catch (Exception) { return null; }
    }
}
