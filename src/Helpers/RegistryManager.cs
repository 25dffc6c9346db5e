using Microsoft.Win32;

namespace RENBERIO.Fatca.Helpers {
  /// <summary>
  /// Manages access to Windows registry.
  /// </summary>
  public class RegistryManager {
    /// <summary>
    /// Проверяет, установлен ли B2W.
    /// </summary>
    public static bool IsExistB2WInstall() {
      string tKeyName = @"SOFTWARE\Wellaren Inform\Balance2\General";

      // Reads the 32-bit registry view, so the same key is found from 64-bit processes. Counts as
      // installed only if RootPath exists.
      RegistryKey tKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(tKeyName);
      if (tKey != null) {
        return !(tKey.GetValue(@"RootPath") == null);
      }

      return false;
    }
  }
}
