/*
 * Turns the launcher's command-line arguments into an AppLaunchContext. The first argument picks
 * the window mode, and later positional arguments give the owner process id, the student flag, the
 * feature list, the days left, the CAD version and the host name. It also loads ContactInfo and
 * uses its saved language to set the thread culture and Resources.Culture. The host flags from
 * args[7] must be set before the resource wrapping and the trial-disabled check, which both read
 * them.
 */
using System.Diagnostics;
using System.Globalization;
using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Common.Helper;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Utils;

namespace SelroLia.Licensing.Common.Helpers
{
	/// <summary>
	/// Result of CheckInputArgs; Expired is the final value, after any override from the
	/// trial-disabled rule.
	/// </summary>
	public record AppLaunchContext
	{
		public bool Expired { get; set; }

		public int[] Features { get; set; }

		public int DaysLeft { get; set; }

		public bool IsStudent { get; set; }

		public MainWindowMode Mode { get; set; }

		public ContactInfo FormData { get; set; }

		public nint OwnerHwnd { get; set; }
	}

	public static class AppInputParser
	{
		public static async Task<AppLaunchContext> CheckInputArgs(string[] args)
		{
			MainWindowMode mode = MainWindowMode.Activation;
			bool expired = false;
			bool student = false;
			int daysLeft = 0;

			if (args.Length > 0)
			{
				// The match ignores case, so "Trial" selects Trial. A missing or unknown first
				// argument leaves Activation. "shortexpired" is the only case that sets Expired
				// here.
				switch (args[0].ToLower())
				{
					case "trial":
						mode = MainWindowMode.Trial;
						break;
					case "shorttrial":
						mode = MainWindowMode.ShortTrial;
						break;
					case "shortexpired":
						mode = MainWindowMode.ShortTrial;
						expired = true;
						break;
					case "rehost":
						mode = MainWindowMode.Rehost;
						break;
					case "notfound":
						mode = MainWindowMode.NotFound;
						break;
				}
			}

			var contactInfo = new ContactInfo();

			await contactInfo.LoadAsync();

			// Uses the available culture whose name equals the saved language, and otherwise the
			// current culture.
			var cultureObject = CultureHelper.GetAvailableCultures(Resources.ResourceManager)
				.Select(c => new CultureItem(c))
				.FirstOrDefault(x => x.Name == contactInfo.Language)
				?.Culture ?? CultureInfo.CurrentCulture;

			// Set the culture
			Thread.CurrentThread.CurrentCulture = cultureObject;
			Thread.CurrentThread.CurrentUICulture = cultureObject;
			Resources.Culture = cultureObject;

			var ownerHwnd = IntPtr.Zero;

			// args[1] is never read. A process id of 0 leaves OwnerHwnd at zero.
			if (args.Length > 2 && int.Parse(args[2]) is int i && i != 0)
			{
				ownerHwnd = Process.GetProcessById(i).MainWindowHandle;
			}

			var supportedFeatures = Array.Empty<int>();

			if (args.Length > 3)
			{
				student = args[3] == "student";
			}

			if (args.Length > 4)
			{
				// Empty entries are dropped, so "3,7,,12" gives [3, 7, 12].
				supportedFeatures = [.. args[4].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s))];
			}

			if (args.Length > 5)
			{
				// If parsing fails, TryParse leaves daysLeft at 0.
				int.TryParse(args[5], out daysLeft);
			}

			if (args.Length > 6)
			{
				ContactInfo.SetCadVersion(args[6]);
			}

			if (args.Length > 7)
			{
				// Both flags are assigned, so any other value clears both of them.
				CurrentThreadCountrySpecifics.IsJalratixCad = args[7] == "jalratix";
				CurrentThreadCountrySpecifics.IsInCad = args[7] == "welbetor";
			}

			// For simulative oem resources
			if (CurrentThreadCountrySpecifics.IsJalratixCad)
			{
				ResourceManagerFallbackWrap.WrapJalratixResources(typeof(Resources), cultureObject.DisplayName);
			}
			else if (CurrentThreadCountrySpecifics.IsInCad)
			{
				ResourceManagerFallbackWrap.WrapInCadResources(typeof(Resources), cultureObject.DisplayName);
			}

			if (student)
			{
				// A student launch never shows the NotFound mode; it falls back to Activation.
				if (mode == MainWindowMode.NotFound)
				{
					mode = MainWindowMode.Activation;
				}
			}


			if (CurrentThreadCountrySpecifics.IsTrialDisabled)
			{
				// This overrides every earlier Expired value: only Trial with daysLeft above 0
				// stays unexpired. For example, Trial with 0 days left, or ShortTrial, comes out
				// expired.
				expired = !(mode == MainWindowMode.Trial && daysLeft > 0);
			}

			return new AppLaunchContext
			{
				Expired = expired,
				Features = supportedFeatures,
				DaysLeft = daysLeft,
				IsStudent = student,
				Mode = mode,
				FormData = contactInfo,
				OwnerHwnd = ownerHwnd
			};
		}
	}
}
