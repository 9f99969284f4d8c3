/*
 * Holds the user's contact fields as change-notifying properties, keeps them as indented JSON
 * under the roaming application-data folder, and turns them into the subject and body of an
 * activation letter. LoadAsync copies back only Organization, the two names, Mail, Language and
 * AppType, so IsStudent and IsForTrial are never restored and keep whatever the current launch
 * set. SaveJson and SaveXml write the public properties, the XML one element per property found by
 * reflection. The CAD version lives in a static field shared by every instance, written by
 * SetCadVersion and read by GetCadVersion.
 */
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Xml.Linq;
using Aladdin.HASP;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Utils;

namespace SelroLia.Licensing.Common.Contracts;

/// <summary>
/// The user's contact data: sent with an activation request, and kept between launches in
/// ContactInfo.json beside SearchOptions.json.
/// </summary>
public class ContactInfo : SimpleNotifyPropertyChanged
{
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
    };

    /// <summary>
    /// Static, so a value set through SetCadVersion is seen by every ContactInfo and stays null
    /// until set.
    /// </summary>
    private static string? _cadVersion;

    /// <summary>
    /// Recomputed on each access from the roaming application-data folder, so LoadAsync and
    /// SaveAsync always use the same path.
    /// </summary>
    private static string ConfigFile => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "IxviVel",
        "SelroLia.Licensing",
        "ContactInfo.json");

    public string Organization { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

    public string FirstName { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

    public string LastName { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

    public string Mail { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

    public string MachineName => Environment.MachineName;

    /// <summary>
    /// The name of the culture chosen by the user; empty for the default.
    /// </summary>
    public string Language { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

    /// <summary>
    /// The application type that the Guardant request names.
    /// </summary>
    public string AppType { get; set => ChangeAndRaise(ref field, value); } = "CAD";

    public bool IsStudent { get; set => ChangeAndRaise(ref field, value); }

    public bool IsForTrial { get; set => ChangeAndRaise(ref field, value); }

    /// <summary>
    /// Takes the saved fields; a missing or broken file leaves the defaults.
    /// </summary>
    public async Task LoadAsync()
    {
        try
        {
            // Deserialize builds a separate ContactInfo, and the pattern skips a JSON null
            // literal; a missing file or invalid JSON throws and ends in the catch below.
            if (JsonSerializer.Deserialize<ContactInfo>(await File.ReadAllTextAsync(ConfigFile, Encoding.UTF8)) is { } saved)
            {
                // Assigning through the setters raises change notifications, so bound form
                // controls refresh after loading.
                Organization = saved.Organization;
                FirstName = saved.FirstName;
                LastName = saved.LastName;
                Mail = saved.Mail;
                Language = saved.Language;
                AppType = saved.AppType;
            }
        }
        catch (Exception)
        {
            // Defaults stay.
        }
    }

    public async Task SaveAsync()
    {
        // The parent folders may not exist on first save; CreateDirectory does nothing when they
        // do.
        Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile)!);
        // File.Create truncates an earlier file, and the stream is disposed after SaveJson
        // returns.
        await using FileStream stream = File.Create(ConfigFile);
        SaveJson(stream);
    }

    public void SaveJson(Stream stream) => JsonSerializer.Serialize(stream, this, _jsonOptions);

    public void SaveXml(Stream stream) =>
        new XElement(nameof(ContactInfo), GetType().GetProperties().Select(p => new XElement(p.Name, p.GetValue(this))))
            .Save(stream);

    public string ToLetterSubject() => IsForTrial ? Resources.MailSubjectForTrial : Resources.MailSubject;

    public string ToLetterContent()
    {
        StringBuilder text = new();
        foreach ((string label, string value) in new[]
                 {
                     (Resources.OrganizationLabel, Organization),
                     (Resources.FirstNameLabel, FirstName),
                     (Resources.LastNameLabel, LastName),
                     (IsStudent ? Resources.MailLabelStudent : Resources.MailLabel, Mail),
                     (Resources.MachineNameLabel, MachineName)
                 })
        {
            // Each line is the label, a space and the value, or Resources.NotSet when the value is
            // empty or whitespace; the label carries its own colon, so LastName "Petrov" shows as
            // "Фамилия: Petrov".
            text.Append(label).Append(' ').AppendLine(string.IsNullOrWhiteSpace(value) ? Resources.NotSet : value);
        }

        // A blank line separates the contact lines from the additional-info label and the summary
        // text.
        return text.AppendLine().AppendLine(Resources.AdditionalInfoLabel).Append(MessageSummaryInfo.GetSummaryInfo()).ToString();
    }

    public static void SetCadVersion(string cadVersion) => _cadVersion = cadVersion;

    public static string? GetCadVersion() => _cadVersion;

    /// <summary>
    /// GetEntryAssembly can be null, and then the result is null too.
    /// </summary>
    public static string? GetAssemblyVersion() => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

    public static string? GetHaspDllVersion() => typeof(Hasp).Assembly.GetName().Version?.ToString();
}
