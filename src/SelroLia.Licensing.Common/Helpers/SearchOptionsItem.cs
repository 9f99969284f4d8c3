/*
 * Holds one scope's key search settings as change-notifying properties, reads and writes them in a
 * registry key, and compares two scopes by value. TryLoad keeps a value only when its registry
 * type matches, and Apply writes KeyType as a DWORD so that TryLoad's int check accepts it on the
 * next read.
 */
using Microsoft.Win32;
using System.Text.Json.Serialization;
using SelroLia.Licensing.Common.Properties;
using SelroLia.Licensing.Common.Utils;

namespace SelroLia.Licensing.Common.Helpers
{
	/// <summary>
	/// Key search settings of one scope. KeyType 0 is automatic, 1 hardware keys, 2 software keys.
	/// </summary>
	public class SearchOptionsItem : SimpleNotifyPropertyChanged
	{
		public record KeyTypeItem(string Description, int Value);

		public int KeyType { get; set => ChangeAndRaise(ref field, value); }

		/// <summary>
		/// A fixed choice list built from resources, so it is left out of the JSON.
		/// </summary>
		[JsonIgnore]
		public List<KeyTypeItem> KeyTypes { get; } =
			[new(Resources.Auto, 0), new(Resources.KeyTypeHL, 1), new(Resources.KeyTypeSL, 2)];

		public string KeyAddress { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

		public string KeyId { get; set => ChangeAndRaise(ref field, value); } = string.Empty;

		/// <summary>
		/// False only when all three settings hold their defaults: 0, empty and empty.
		/// </summary>
		public bool IsAnySet => KeyType != 0 || !string.IsNullOrEmpty(KeyAddress) || !string.IsNullOrEmpty(KeyId);

		/// <summary>
		/// Copies only the three settings; the copy builds its own KeyTypes list.
		/// </summary>
		public SearchOptionsItem Copy() => new() { KeyType = KeyType, KeyAddress = KeyAddress, KeyId = KeyId };

		/// <summary>
		/// A null key changes nothing; only the values present in the key overwrite.
		/// </summary>
		public void TryLoad(RegistryKey? key)
		{
			// A KeyType stored as a string is not an int and is skipped, leaving the current
			// value.
			if (key?.GetValue(nameof(KeyType)) is int keyType)
				KeyType = keyType;
			if (key?.GetValue(nameof(KeyAddress)) is string keyAddress)
				KeyAddress = keyAddress;
			if (key?.GetValue(nameof(KeyId)) is string keyId)
				KeyId = keyId;
		}

		public void Apply(RegistryKey key)
		{
			key.SetValue(nameof(KeyType), KeyType, RegistryValueKind.DWord);
			key.SetValue(nameof(KeyAddress), KeyAddress);
			key.SetValue(nameof(KeyId), KeyId);
		}

		/// <summary>
		/// Compares the three settings; two nulls are equal, while null against any instance is
		/// unequal because the null side gives null for KeyType.
		/// </summary>
		public static bool operator ==(SearchOptionsItem? left, SearchOptionsItem? right) =>
			left?.KeyType == right?.KeyType && left?.KeyAddress == right?.KeyAddress && left?.KeyId == right?.KeyId;

		public static bool operator !=(SearchOptionsItem? left, SearchOptionsItem? right) => !(left == right);
	}
}
