// Stand-in for the Sentinel (HASP) runtime library, Aladdin.HASP: a vendor library with a licence
// manager behind it that no package registry serves. It holds only the members that HaspService
// calls. Its licence manager is a folder: HASP_STANDIN_DIR, or when unset "hasp-standin" under the
// user's local application data. keys.xml there lists the installed keys; Update installs a key from
// a code file, Transfer moves one out. Login always refuses: the licence check stays in force.
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Aladdin.HASP;

public enum HaspStatus
{
    StatusOk,
    FeatureNotFound,
    InvalidUpdateData,
    InvalidFile,
    DriverTooOld,
    InternalError,
    KeyIdNotFound,
    InvalidRecipient
}

public record HaspFeature(int Id);

public sealed class Hasp : IDisposable
{
    private const string ManagerVersion = "18.0.0";

    private static string Folder => Environment.GetEnvironmentVariable("HASP_STANDIN_DIR") is { Length: > 0 } dir
        ? dir
        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "hasp-standin");

    private static string KeysFile => Path.Combine(Folder, "keys.xml");

    private static string Fingerprint =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)))[..16];

    public Hasp(HaspFeature feature)
    {
    }

    public HaspStatus Login(string vendorCode) => HaspStatus.FeatureNotFound;

    public void Dispose()
    {
    }

    /// <summary>
    /// Answers by the format asked for: the host fingerprint, one key's C2V, the recipient location,
    /// the key list, or else the licence manager's version.
    /// </summary>
    public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string? info)
    {
        XElement request = XElement.Parse(format);
        string? kind = (string?)request.Attribute("format");

        if (kind == "host_fingerprint")
        {
            info = new XElement("host_fingerprint", Fingerprint).ToString();
        }
        else if (kind == "updateinfo")
        {
            if (FindKey(LoadKeys(), scope) is not { } key)
                return HaspStatus.KeyIdNotFound;

            info = ToCodeFile(key);
        }
        else if ((string?)request.Attribute("root") == "location")
        {
            info = new XElement("location",
                new XElement("license_manager",
                    new XAttribute("id", Fingerprint),
                    new XAttribute("time", DateTimeOffset.UtcNow.ToUnixTimeSeconds()),
                    new XElement("hostname", Environment.MachineName),
                    new XElement("version", ManagerVersion),
                    new XElement("host_fingerprint", Fingerprint))).ToString();
        }
        else if (request.Element("hasp") is not null)
        {
            info = LoadKeys().ToString();
        }
        else
        {
            info = new XElement("hasp_info", new XElement("license_manager", new XElement("version", ManagerVersion))).ToString();
        }

        return HaspStatus.StatusOk;
    }

    /// <summary>
    /// Installs the key of a code file shaped hasp_info/haspscope/vendor/hasp, replacing a key with
    /// the same id. A key without a type is a software key.
    /// </summary>
    public static HaspStatus Update(string update, ref string? acknowledge)
    {
        XElement root;
        try
        {
            root = XElement.Parse(update);
        }
        catch (XmlException)
        {
            return HaspStatus.InvalidFile;
        }

        XElement? key = root.Name == "hasp_info" ? root.Element("haspscope")?.Element("vendor")?.Element("hasp") : null;
        if (key?.Attribute("id") is null)
            return HaspStatus.InvalidUpdateData;

        key.SetAttributeValue("type", (string?)key.Attribute("type") ?? "HASP-SL");
        XElement keys = LoadKeys();
        FindKey(keys, key.ToString())?.Remove();
        keys.Add(key);
        SaveKeys(keys);

        acknowledge = new XElement("ack", new XAttribute("id", (string)key.Attribute("id")!)).ToString();
        return HaspStatus.StatusOk;
    }

    /// <summary>
    /// Removes the key named in the scope and returns the code file that installs it on the
    /// recipient.
    /// </summary>
    public static HaspStatus Transfer(string action, string scope, string vendorCode, string recipient, ref string? info)
    {
        try
        {
            if (XElement.Parse(recipient).Element("license_manager")?.Element("host_fingerprint") is null)
                return HaspStatus.InvalidRecipient;
        }
        catch (XmlException)
        {
            return HaspStatus.InvalidRecipient;
        }

        XElement keys = LoadKeys();
        if (FindKey(keys, scope) is not { } key)
            return HaspStatus.KeyIdNotFound;

        key.Remove();
        SaveKeys(keys);
        info = ToCodeFile(key);
        return HaspStatus.StatusOk;
    }

    private static XElement LoadKeys() => File.Exists(KeysFile) ? XElement.Load(KeysFile) : new XElement("hasp_info");

    private static void SaveKeys(XElement keys)
    {
        Directory.CreateDirectory(Folder);
        keys.Save(KeysFile);
    }

    /// <summary>
    /// The key whose id is that of the first hasp element in the given XML.
    /// </summary>
    private static XElement? FindKey(XElement keys, string xml)
    {
        string? id = (string?)XElement.Parse(xml).DescendantsAndSelf("hasp").FirstOrDefault()?.Attribute("id");
        return keys.Elements("hasp").FirstOrDefault(k => (string?)k.Attribute("id") == id);
    }

    private static string ToCodeFile(XElement key) =>
        new XElement("hasp_info", new XElement("haspscope", new XElement("vendor", new XElement(key)))).ToString();
}
