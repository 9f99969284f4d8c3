// Stand-in for the Guardant licensing runtime, grdlic: a vendor library with a licence manager
// behind it that no package registry serves. It holds only what GuardantService calls. Its licence
// store is a folder: GRDLIC_STANDIN_DIR, or when unset "grdlic-standin" under the user's local
// application data, with one file per installed licence. A request names this host; a licence is an
// XML element guardant_license with a hexadecimal id and the machine it was issued for.
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace grdlic;

public enum Status
{
    grd_ok,
    grd_invalid_license
}

public record License(uint Id, string MachineName);

public static class GrdLic
{
    private static string Folder => Environment.GetEnvironmentVariable("GRDLIC_STANDIN_DIR") is { Length: > 0 } dir
        ? dir
        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "grdlic-standin");

    public static Version ApiVersion => typeof(GrdLic).Assembly.GetName().Version!;

    public static Status CreateRequest(string appType, string machineName, out string request)
    {
        request = new XElement("guardant_request",
            new XAttribute("app", appType),
            new XAttribute("machine", machineName),
            new XAttribute("fingerprint",
                Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)))[..16])).ToString();
        return Status.grd_ok;
    }

    public static Status ReadLicense(string text, out License? license)
    {
        license = null;
        try
        {
            XElement root = XElement.Parse(text);
            if (root.Name != "guardant_license" || root.Attribute("id") is not { } id)
                return Status.grd_invalid_license;

            license = new License(Convert.ToUInt32(id.Value, 16), (string?)root.Attribute("machine") ?? string.Empty);
            return Status.grd_ok;
        }
        catch (Exception ex) when (ex is XmlException or FormatException or OverflowException)
        {
            return Status.grd_invalid_license;
        }
    }

    public static Status Activate(string text)
    {
        Status status = ReadLicense(text, out License? license);
        if (status == Status.grd_ok)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, $"{license!.Id:X8}.lic"), text);
        }

        return status;
    }

    public static List<License> GetLicenses()
    {
        List<License> licenses = [];
        if (Directory.Exists(Folder))
        {
            foreach (string file in Directory.GetFiles(Folder, "*.lic"))
            {
                if (ReadLicense(File.ReadAllText(file), out License? license) == Status.grd_ok)
                    licenses.Add(license!);
            }
        }

        return licenses;
    }
}
