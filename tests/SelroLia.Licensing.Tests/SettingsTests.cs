/*
 * Checks that AppInputParser.CheckInputArgs turns launch arguments into an AppLaunchContext, and
 * that SearchOptions and ContactInfo round-trip through JSON files in
 * TestEnvironment.ConfigFolder. It also checks the text that ContactInfo builds for a request
 * letter. Some parser results reach other static state as well: the CAD version lands in
 * ContactInfo and a saved language lands in the resource culture. The constructor clears the
 * settings folder before each test. EditionResources at the end gives the resource fallback test a
 * resource class that has no set of its own.
 */
using System.Globalization;
using System.Resources;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helpers;
using SelroLia.Licensing.Common.Utils;

namespace SelroLia.Licensing.Tests;

/// <summary>
/// Launch arguments, saved search options and contact data, and the letter text.
/// </summary>
public class SettingsTests
{
    public SettingsTests() => TestEnvironment.Reset();

    [Fact]
    public async Task ModeWordsChooseTheMode()
    {
        // Mode words match in any letter case. An unknown word, and also no arguments at all, fall
        // back to Activation.
        foreach ((string word, MainWindowMode mode) in new[]
                 {
                     ("TRIAL", MainWindowMode.Trial), ("shorttrial", MainWindowMode.ShortTrial),
                     ("rehost", MainWindowMode.Rehost), ("notfound", MainWindowMode.NotFound),
                     ("something", MainWindowMode.Activation)
                 })
        {
            Assert.Equal(mode, (await AppInputParser.CheckInputArgs([word])).Mode);
        }

        Assert.Equal(MainWindowMode.Activation, (await AppInputParser.CheckInputArgs([])).Mode);
    }

    [Fact]
    public async Task TrialArgumentsGiveDaysFeaturesAndExpiry()
    {
        // Features "1,,3" parse to [1, 3] with the empty item skipped. "12" becomes DaysLeft, and
        // the seventh argument is what ContactInfo.GetCadVersion() returns afterwards.
        AppLaunchContext trial = await AppInputParser.CheckInputArgs(["trial", "x", "0", "no", "1,,3", "12", "23.1"]);
        Assert.Equal((false, 12, "23.1"), (trial.Expired, trial.DaysLeft, ContactInfo.GetCadVersion()));
        Assert.Equal([1, 3], trial.Features);

        // Zero days left counts as expired, and so does shorttrial given without any further
        // arguments.
        Assert.True((await AppInputParser.CheckInputArgs(["trial", "x", "0", "no", "1", "0"])).Expired);
        Assert.True((await AppInputParser.CheckInputArgs(["shorttrial"])).Expired);
    }

    [Fact]
    public async Task StudentNeverOpensNotFound()
    {
        // "student" in the fourth place turns notfound into Activation and sets IsStudent.
        AppLaunchContext context = await AppInputParser.CheckInputArgs(["notfound", "x", "0", "student"]);

        Assert.Equal((MainWindowMode.Activation, true), (context.Mode, context.IsStudent));
    }

    [Fact]
    public async Task SavedLanguageIsTakenAtStart()
    {
        // The saved language is read during parsing and applied both to the form data and to the
        // shared resource culture.
        await new ContactInfo { Language = "zh-Hans" }.SaveAsync();

        AppLaunchContext context = await AppInputParser.CheckInputArgs(["activation"]);

        Assert.Equal(("zh-Hans", "zh-Hans"), (context.FormData.Language, Common.Properties.Resources.Culture.Name));
    }

    [Fact]
    public void EditionResourcesAreFoundForALanguageCode()
    {
        // After wrapping for "de", even an invariant-culture lookup answers from the edition set.
        Assert.True(ResourceManagerFallbackWrap.WrapInCadResources(typeof(EditionResources), "de"));

        Assert.Equal("Edition", EditionResources.ResourceManager.GetString("Title", CultureInfo.InvariantCulture));
    }

    [Fact]
    public async Task SearchOptionsAreSavedAndLoaded()
    {
        SearchOptions options = new();
        options.CurrentUser.KeyAddress = "keys.example.com";
        options.LocalMachine.KeyType = 2;
        await options.SaveAsync();

        SearchOptions loaded = new();
        await loaded.LoadAsync();

        Assert.Equal(("keys.example.com", 2), (loaded.CurrentUser.KeyAddress, loaded.LocalMachine.KeyType));
        // IsAnySet is true once any scope holds a value.
        Assert.True(loaded.IsAnySet);
    }

    [Fact]
    public void ChangesForSaveCompareEveryScopeByValue()
    {
        SearchOptions options = new();
        // Copy gives a separate object with equal values, so no change is reported, while a null
        // original always counts as changed.
        SearchOptions original = options.Copy();
        Assert.False(options.HasChangesForSave(original));
        Assert.True(options.HasChangesForSave(null!));

        options.LocalMachineForProduct.KeyId = "42";
        Assert.True(options.HasChangesForSave(original));

        // With KeyId cleared, the only difference left is in CurrentUserForProduct, which shows
        // that this scope is compared too.
        options.LocalMachineForProduct.KeyId = string.Empty;
        options.CurrentUserForProduct.KeyType = 1;
        Assert.True(options.HasChangesForSave(original));
    }

    [Fact]
    public async Task ContactDataIsSavedAndABrokenFileKeepsDefaults()
    {
        await new ContactInfo { Organization = "Org", Mail = "a@example.com", IsForTrial = true }.SaveAsync();
        ContactInfo loaded = new();
        await loaded.LoadAsync();
        // IsForTrial was saved as true but comes back false, so it does not survive the round
        // trip.
        Assert.Equal(("Org", "a@example.com", false), (loaded.Organization, loaded.Mail, loaded.IsForTrial));

        // Malformed JSON makes LoadAsync keep its defaults instead of throwing.
        File.WriteAllText(Path.Combine(TestEnvironment.ConfigFolder, "ContactInfo.json"), "{ broken");
        ContactInfo defaults = new();
        await defaults.LoadAsync();
        Assert.Equal((string.Empty, "CAD"), (defaults.Organization, defaults.AppType));
    }

    [Fact]
    public void LetterTextNamesEveryFieldAndTheTrialSubject()
    {
        ContactInfo contact = new() { FirstName = "Ivan", Mail = "ivan@example.com" };

        string content = contact.ToLetterContent();
        // An empty organization is written as a placeholder word rather than left blank.
        Assert.Contains("Организация: не указано", content);
        Assert.Contains("Имя: Ivan", content);
        Assert.Contains("Электронная почта: ivan@example.com", content);
        Assert.Contains($"Имя машины: {Environment.MachineName}", content);
        // Line endings are normalised so the check passes on both Windows and Unix.
        Assert.Contains("Дополнительная информация:\nLicensing Program Version:", content.ReplaceLineEndings("\n"));
        Assert.Equal("Защита FLEX hasp - предложения", contact.ToLetterSubject());

        // Student and trial flags change both the mail line and the subject.
        contact.IsStudent = true;
        contact.IsForTrial = true;
        Assert.Contains("email или информация о студже ivan@example.com", contact.ToLetterContent());
        Assert.Equal("Защита FLEX hasp - запрос ознакомительного ключа для TRIAL версии", contact.ToLetterSubject());
    }
}

/// <summary>
/// Shaped like a generated resources class, with no set of its own; EditionResources.i.de.resx is
/// its edition set.
/// </summary>
internal static class EditionResources
{
    /// <summary>
    /// Created lazily, named by the type's full name in its own assembly, the same way a generated
    /// resources class does it.
    /// </summary>
    private static ResourceManager? resourceMan;

    internal static ResourceManager ResourceManager =>
        resourceMan ??= new ResourceManager(typeof(EditionResources).FullName!, typeof(EditionResources).Assembly);
}
