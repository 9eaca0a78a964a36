namespace NORDEREN.Perseo2.PerseoGui.Properties {
  /// <summary>
  /// User settings: the installation's id for the error reports, whether settings from an earlier
  /// version are still to be taken over, and the chosen interface language.
  /// </summary>
  internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
    private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default => defaultInstance;

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue("")]
    public string InstallationID {
      get => (string)this["InstallationID"];
      set => this["InstallationID"] = value;
    }

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue("True")]
    public bool CallUpgrade {
      get => (bool)this["CallUpgrade"];
      set => this["CallUpgrade"] = value;
    }

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue("")]
    public string Lang {
      get => (string)this["Lang"];
      set => this["Lang"] = value;
    }
  }
}
