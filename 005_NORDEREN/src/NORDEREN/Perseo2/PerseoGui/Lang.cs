/*
 * Lists the interface languages the application can switch to and keeps the chosen one in user
 * settings. Availaible builds a culture-name to display-name map on its first read and returns the
 * same map afterwards. It scans neutral cultures, adds en directly and adds any other culture only
 * if a satellite resource assembly for it can be loaded. Writing Current saves the settings at
 * once.
 */
using NORDEREN.Perseo2.PerseoGui.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace NORDEREN.Perseo2.PerseoGui {
  public static class Lang {
    private static Dictionary<string, string> availaible;
    public static Dictionary<string, string> Availaible {
      get {
        if (availaible == null) {
          availaible = GetAvailable();
        }
        return availaible;
      }
    }

    public static string Current {
      get => Settings.Default.Lang;
      set {
        Settings.Default.Lang = value;
        Settings.Default.Save();
      }
    }

    private static Dictionary<string, string> GetAvailable() {
      Dictionary<string, string> aviables = new Dictionary<string, string>();

      Assembly assamble = Assembly.GetAssembly(typeof(Lang));
      foreach (var culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures)) {
        if (culture.Name == "en") {
          // The native name is shown with a capital first letter and the rest in lower case, so
          // "español" becomes "Español".
          aviables.Add(culture.Name, culture.NativeName.Substring(0, 1).ToUpper() + culture.NativeName.Substring(1).ToLower());
          continue;
        }
        try {
          // The returned assembly is not used; the call only checks whether one exists, and a
          // culture without one throws FileNotFoundException and is skipped.
          assamble.GetSatelliteAssembly(culture);
          aviables.Add(culture.Name, culture.NativeName.Substring(0, 1).ToUpper() + culture.NativeName.Substring(1).ToLower());
        } catch (FileNotFoundException) {
        }
      }
      return aviables;
    }
  }
}
