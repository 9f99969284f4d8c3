/*
 * Tests the licensing code without windows: the request archive built from a ContactInfo, argument
 * quoting, applying code files through KeyHelper to either runtime, and which Sentinel keys
 * HaspService.GetKeys reports. xUnit makes a new instance for each test, so the constructor's
 * TestEnvironment.Reset runs before every one and each test starts from the state Reset sets.
 */
using System.IO.Compression;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Common.Services.Licensing;
using SelroLia.Licensing.Common.Utils;

namespace SelroLia.Licensing.Tests;

/// <summary>
/// The request archive, code files and the found-keys rules, through the Common part.
/// </summary>
public class LicensingTests
{
    public LicensingTests() => TestEnvironment.Reset();

    [Fact]
    public async Task RequestArchiveHoldsContactDataAndGuardantRequest()
    {
        ContactInfo contact = new() { Mail = "user@example.com", AppType = "Student CAD" };

        string path = await ActivationRequestBuilder.CreateArchiveAsync(contact);

        using ZipArchive archive = ZipFile.OpenRead(path);
        // The order is fixed: the JSON named after the machine, the XML, then the Guardant
        // request, and the index checks below rely on it.
        Assert.Equal(
            [$"contact_info_{Environment.MachineName}.json", "contact_info.xml", "guardant.c2v"],
            archive.Entries.Select(e => e.FullName));
        Assert.Contains("user@example.com", new StreamReader(archive.Entries[0].Open()).ReadToEnd());
        Assert.Contains("<Mail>user@example.com</Mail>", new StreamReader(archive.Entries[1].Open()).ReadToEnd());
        // AppType reaches the Guardant request as its app attribute.
        Assert.Contains("app=\"Student CAD\"", new StreamReader(archive.Entries[2].Open()).ReadToEnd());
    }

    [Fact]
    public void QuoteInAnArgumentIsEscaped() =>
        Assert.Equal("\"say\\\"hi\"", ArgumentUtils.QuoteArgs("say\"hi"));

    [Fact]
    public void ApplyKeyNamesAMissingFile()
    {
        string path = Path.Combine(TestEnvironment.Root, "missing.v2c");

        // A missing file is reported by a message that contains its path.
        Assert.Contains(path, KeyHelper.ApplyKey(path));
    }

    [Fact]
    public void GuardantCodeFileIsAppliedAndListed()
    {
        string path = TestEnvironment.WriteFile("guardant.v2c", "<guardant_license id=\"1A2B3C4D\" machine=\"host-1\" />");

        // Null means success; the licence is then stored and listed below.
        Assert.Null(KeyHelper.ApplyKey(path));

        List<KeyInfo> keys = [];
        GuardantService.GetKeys(keys);
        KeyInfo key = Assert.Single(keys);
        // The id 1A2B3C4D is read as hexadecimal and StringId shows it back in the same form.
        Assert.Equal(("1A2B3C4D", "host-1", true), (key.StringId, key.MachineName, key.IsGuardant));
    }

    [Fact]
    public void TextThatNoRuntimeTakesReportsBothStatuses()
    {
        string path = TestEnvironment.WriteFile("plain.v2c", "not a code file");

        // When neither runtime accepts the text, both statuses are joined by a newline, Sentinel
        // first.
        Assert.Equal("HaspStatus.InvalidFile\nGuardantStatus.grd_invalid_license", KeyHelper.ApplyKey(path));
    }

    [Fact]
    public void SentinelUpdateOfAnotherShapeIsLeftToGuardant()
    {
        string path = TestEnvironment.WriteFile("other.v2c", "<hasp_info><haspscope /></hasp_info>");

        // A hasp_info root with no key inside gets no Sentinel line; only the Guardant status is
        // reported.
        Assert.Equal("GuardantStatus.grd_invalid_license", KeyHelper.ApplyKey(path));
    }

    [Fact]
    public void FoundKeysLeaveOutTrialsAndMarkOldHardwareKeys()
    {
        // One software key, two hardware keys of versions 3.25 and 4.1, and one key whose feature
        // licence is a trial.
        foreach ((string name, string key) in new[]
                 {
                     ("sl.v2c", "<hasp id=\"101\" type=\"HASP-SL\" version=\"1.0\" />"),
                     ("old.v2c", "<hasp id=\"102\" type=\"HASP-HL\" version=\"3.25\" />"),
                     ("hl.v2c", "<hasp id=\"103\" type=\"HASP-HL\" version=\"4.1\" />"),
                     ("trial.v2c", "<hasp id=\"104\" version=\"1.0\"><feature id=\"5\"><license><license_type>trial</license_type></license></feature></hasp>")
                 })
        {
            Assert.Equal(Aladdin.HASP.HaspStatus.StatusOk, HaspService.ApplyV2C(TestEnvironment.SentinelCodeFile(name, key)));
        }

        List<KeyInfo> keys = [];
        HaspService.GetKeys(keys);
        // Key 104, the trial, is left out; of the hardware keys, 102 at version 3.25 is marked
        // obsolete and 103 at 4.1 is not.
        Assert.Equal(
            [(101L, false, false), (102L, true, true), (103L, true, false)],
            keys.Select(k => (k.Id, k.IsHardware, k.IsObsolete)));

        List<KeyInfo> softwareKeys = [];
        HaspService.GetKeys(softwareKeys, slOnly: true);
        // slOnly keeps only 101, the software key.
        Assert.Equal([101L], softwareKeys.Select(k => k.Id));
    }
}
