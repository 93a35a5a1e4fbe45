namespace SOLVETRA.Windows.Forms
{
	/// <summary>
	/// String values under absolute HKEY_CURRENT_USER paths, e.g. @"Software\Maker\Tool".
	/// </summary>
	public static class Registry
	{
		/// <summary>
		/// The value names under the key, or null when the key does not exist.
		/// </summary>
		public static string[] HKCUEnumerateAllKeys(string path)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
			{
				return key == null ? null : key.GetValueNames();
			}
		}

		/// <summary>
		/// The value as text, or null when the key or the value does not exist.
		/// </summary>
		public static string HKCUReadString(string path, string name)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
			{
				object value = key == null ? null : key.GetValue(name);
				return value == null ? null : value.ToString();
			}
		}

		/// <summary>
		/// Removes the value; a missing key or value is no error.
		/// </summary>
		public static void HKCUDeleteValue(string path, string name)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true))
			{
				if (key != null)
					key.DeleteValue(name, false);
			}
		}

		/// <summary>
		/// Writes the value as a string, creating the key when needed.
		/// </summary>
		public static void HKCUWrite(string path, string name, string value)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path))
			{
				key.SetValue(name, value);
			}
		}
	}
}
