// Replaces Talnonex.RegistryKit: string values under HKEY_CURRENT_USER.
using System;
using Microsoft.Win32;

namespace Talnonex.RegistryKit
{
	public static class RegistryWorker
	{
		/// <summary>A missing key or value reads as empty.</summary>
		public static string GetRegistryStringValue(string keyName, string valueName)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
			{
				return key == null ? string.Empty : Convert.ToString(key.GetValue(valueName, string.Empty));
			}
		}

		/// <summary>Writes nothing when the key is missing and createKey is false.</summary>
		public static void SetRegistryStringValue(string keyName, string valueName, string value, bool createKey)
		{
			using (RegistryKey key = createKey ? Registry.CurrentUser.CreateSubKey(keyName) : Registry.CurrentUser.OpenSubKey(keyName, true))
			{
				if (key != null)
				{
					key.SetValue(valueName, value ?? string.Empty);
				}
			}
		}
	}

	public static class DCURegistryItems
	{
		private const string ConversionFolder = @"Software\Talnonex\Conversion";

		/// <summary>The conversion utility's import storage area.</summary>
		public static string DCUImportStorage
		{
			get { return RegistryWorker.GetRegistryStringValue(ConversionFolder, "DCUImportStorage"); }
			set { RegistryWorker.SetRegistryStringValue(ConversionFolder, "DCUImportStorage", value, true); }
		}
	}
}
