namespace Elrora.Shared {

/// <summary>
/// The forms of the setting calls without a key, as the settings classes call them: each passes
/// a null key in the process default isolation order.
/// </summary>
public partial class SettingsManager {
	public object GetSetting(string name) {
		return GetSetting(name, null);
	}

	public bool SetSetting(string name, object value, bool throwOnError) {
		return SetSetting(name, null, value, throwOnError);
	}

	public int GetBooleanAsInt(string name) {
		return GetBooleanAsInt(name, null);
	}

	public int SetBooleanAsInt(string name, bool value, bool throwOnError, bool persist) {
		return SetBooleanAsInt(name, null, value, throwOnError, persist);
	}
}
}
