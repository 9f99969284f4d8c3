/*
 * Holds four sets of search settings: current user and local machine, each in a shared form and a
 * per-product form. It loads and saves them from the registry on Windows, or from a JSON file
 * under the application data folder on other systems. ProductRegistryPath must be set before
 * LoadAsync or SaveAsync for the per-product sets to be read or written by the registry path.
 * Local-machine keys are written only in admin mode, and on systems other than Windows the object
 * always counts as admin. HasChangesForSave compares this instance with another one, such as one
 * made by Copy, to decide whether a save is needed.
 */
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SelroLia.Licensing.Common.Helpers
{
	public class SearchOptions
	{
		/// <summary>
		/// Computed once, when the type is initialized.
		/// </summary>
		private static readonly string _configFile = GetConfigFilePath();

		/// <summary>
		/// Relaxed escaping writes non-ASCII text as is; case-insensitive names let the file's
		/// casing differ when it is read back.
		/// </summary>
		private static readonly JsonSerializerOptions _jsonOptions = new()
		{
			DefaultIgnoreCondition = JsonIgnoreCondition.Never,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			PropertyNameCaseInsensitive = true,
			WriteIndented = true
		};

		private const string SharedRegistryPath = "SOFTWARE\\IxviVel\\Shared Settings";

		/// <summary>
		/// The copy of the shared key in the 32-bit registry view; it is read and written together
		/// with SharedRegistryPath.
		/// </summary>
		private const string SharedRegistryWow6432Path = "SOFTWARE\\WOW6432Node\\IxviVel\\Shared Settings";

		public string ProductName { get; set; } = string.Empty;
		
		public string ProductRegistryPath { get; set; } = string.Empty;

		public SearchOptionsItem CurrentUserForProduct { get; set; } = new();

		public SearchOptionsItem LocalMachineForProduct { get; set; } = new();

		public SearchOptionsItem CurrentUser { get; set; } = new();

		public SearchOptionsItem LocalMachine { get; set; } = new();

		public bool IsAdminMode { get; private set; }

		public bool IsNotAdminMode => !IsAdminMode;

		public bool IsProductSet => !string.IsNullOrEmpty(ProductRegistryPath);

		public bool IsAnySet => CurrentUserForProduct.IsAnySet
			|| LocalMachineForProduct.IsAnySet
			|| CurrentUser.IsAnySet
			|| LocalMachine.IsAnySet;

		/// <summary>
		/// Admin status is fixed at construction and never read from or restored by a file.
		/// </summary>
		public SearchOptions()
		{
			if (OperatingSystem.IsWindows())
			{
				IsAdminMode = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			}
			else
			{
				IsAdminMode = true;
			}
		}

		/// <summary>
		/// Each item goes through its own Copy. IsAdminMode is not copied; the new instance
		/// recomputes it in its constructor.
		/// </summary>
		public SearchOptions Copy() => new()
		{
			ProductName = ProductName,
			ProductRegistryPath = ProductRegistryPath,
			CurrentUser = CurrentUser.Copy(),
			CurrentUserForProduct = CurrentUserForProduct.Copy(),
			LocalMachine = LocalMachine.Copy(),
			LocalMachineForProduct = LocalMachineForProduct.Copy(),
		};

		private static string GetConfigFilePath()
			=> Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				"IxviVel",
				"SelroLia.Licensing",
				"SearchOptions.json"
			);

		/// <summary>
		/// Загружает настройки в зависимости от ОС
		/// </summary>
		public async Task LoadAsync()
		{
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				LoadFromRegistry();
			}
			else
			{
				await LoadFromJsonAsync();
			}
		}

		/// <summary>
		/// Загружает настройки из реестра Windows
		/// </summary>
		private void LoadFromRegistry()
		{
			// The explicit 64-bit view makes a 32-bit process open the same keys as a 64-bit one.
			using var hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
			using var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

			if (IsProductSet)
			{
				using (var key = hkcu.OpenSubKey(ProductRegistryPath))
				{
					// OpenSubKey returns null when the subkey is absent, so TryLoad may receive
					// null.
					CurrentUserForProduct.TryLoad(key);
				}

				using (var key = hklm.OpenSubKey(ProductRegistryPath))
				{
					LocalMachineForProduct.TryLoad(key);

					// ProductName changes only when the local-machine product key holds
					// SetupProductName as a string.
					ProductName = key?.GetValue("SetupProductName") as string
						?? ProductName;
				}
			}

			// Shared Settings

			using var sharedCurrentUser = hkcu.OpenSubKey(SharedRegistryPath);
			CurrentUser.TryLoad(sharedCurrentUser);
			using var sharedLocalMachine = hklm.OpenSubKey(SharedRegistryPath);
			LocalMachine.TryLoad(sharedLocalMachine);
			using var sharedLocalMachineWow6432 = hklm.OpenSubKey(SharedRegistryWow6432Path);
			// The 32-bit copy is loaded into the same LocalMachine item, after the 64-bit key.
			LocalMachine.TryLoad(sharedLocalMachineWow6432);
		}

		/// <summary>
		/// Загружает настройки из JSON-файла для кросс-платформенных ОС
		/// </summary>
		private async Task LoadFromJsonAsync()
		{
			try
			{
				// A missing file keeps the defaults the constructor set.
				if (!File.Exists(_configFile))
				{
					return;
				}

				var jsonString = await File.ReadAllTextAsync(_configFile, Encoding.UTF8);
				// IsAdminMode has a private setter, so the file cannot change it; only the six
				// properties below are taken over.
				var loadedData = JsonSerializer.Deserialize<SearchOptions>(jsonString, _jsonOptions);

				if (loadedData == null)
				{
					return;
				}

				// Whole items are replaced, not merged with the current values.
				ProductName = loadedData.ProductName;

				ProductRegistryPath = loadedData.ProductRegistryPath;

				CurrentUser = loadedData.CurrentUser;

				LocalMachine = loadedData.LocalMachine;

				CurrentUserForProduct = loadedData.CurrentUserForProduct;

				LocalMachineForProduct = loadedData.LocalMachineForProduct;
			}
			catch (Exception)
			{
				// Если файл повреждён или отсутствует — оставляем значения по умолчанию
			}
		}

		public async Task SaveAsync()
		{
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				SaveToRegistry();
			}
			else
			{
				await SaveToJsonAsync();
			}
		}

		private void SaveToRegistry()
		{
			using var hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
			// CreateSubKey opens the key, or creates it if it is absent, so the current-user
			// settings are always written.
			using (var key = hkcu.CreateSubKey(SharedRegistryPath))
			{
				CurrentUser.Apply(key);

				if (IsProductSet)
				{
					// The product path is relative to HKCU itself, not to the shared key.
					using var productKey = hkcu.CreateSubKey(ProductRegistryPath);

					CurrentUserForProduct.Apply(productKey);
				}
			}

			// Without admin rights, HKLM is not touched, and LocalMachine edits are not saved.
			if (IsAdminMode)
			{
				using var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

				using (var key = hklm.CreateSubKey(SharedRegistryPath))
				{
					LocalMachine.Apply(key);

					if (IsProductSet)
					{
						using (var productKey = hklm.CreateSubKey(ProductRegistryPath))
						{
							LocalMachineForProduct.Apply(productKey);
						}
					}

					// The same LocalMachine values go to both registry views, matching the way the
					// load reads both.
					using (var wow6432Key = hklm.CreateSubKey(SharedRegistryWow6432Path))
					{
						LocalMachine.Apply(wow6432Key);
					}
				}
			}
		}

		/// <summary>
		/// A write failure (for example, no rights to the disk) reaches the caller, as a registry
		/// failure does on Windows.
		/// </summary>
		private async Task SaveToJsonAsync()
		{
			var dir = Path.GetDirectoryName(_configFile);

			// CreateDirectory also creates any missing parent folders.
			if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			// The whole object is written, including the read-only flags such as IsAdminMode and
			// IsAnySet; on load these are ignored.
			var jsonString = JsonSerializer.Serialize(this, _jsonOptions);

			await File.WriteAllTextAsync(_configFile, jsonString, Encoding.UTF8);
		}

		public bool HasChangesForSave(SearchOptions original)
		{
			if (original == null)
			{
				// With nothing to compare against, the object always counts as changed.
				return true;
			}

			if (CurrentUser != original.CurrentUser)
			{
				return true;
			}

			// Local-machine differences count only in admin mode, because SaveToRegistry skips
			// HKLM otherwise. A non-admin who changes only LocalMachine gets false.
			if (IsAdminMode && LocalMachine != original.LocalMachine)
			{
				return true;
			}

			if (CurrentUserForProduct != original.CurrentUserForProduct)
			{
				return true;
			}

			if (IsAdminMode && LocalMachineForProduct != original.LocalMachineForProduct)
			{
				return true;
			}

			// ProductName and ProductRegistryPath are not compared, so changing only those reports
			// no changes.
			return false;
		}
	}
}
