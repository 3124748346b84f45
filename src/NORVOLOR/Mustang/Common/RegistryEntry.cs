namespace NORVOLOR.Mustang.Common
{
    using Microsoft.Win32;

    /// <summary>
    /// Reads the settings the installation keeps in the registry.
    /// </summary>
    public static class RegistryEntry
    {
        /// <summary>
        /// The key under HKEY_LOCAL_MACHINE that holds the settings of every component.
        /// </summary>
        public const string BaseKey = @"SOFTWARE\NORVOLOR\Mustang";

        /// <summary>
        /// Gets a setting as text.
        /// </summary>
        /// <param name="key">The component's key below <see cref="BaseKey"/>, such as "Acquisition Server".</param>
        /// <param name="valueName">The name of the value.</param>
        /// <param name="view">The registry view to read.</param>
        /// <returns>The value as text, or null when the key or the value is missing.</returns>
        public static string GetValue(string key, string valueName, RegistryView view)
        {
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var subKey = root.OpenSubKey(BaseKey + @"\" + key))
            {
                return subKey?.GetValue(valueName)?.ToString();
            }
        }
    }
}
