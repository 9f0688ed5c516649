/// <summary>
/// The INI section and key names, and the table and column names, that the camera window uses.
/// Each constant holds its own member name.
/// </summary>
internal static class az42
{
	public const string IniFilePath1 = "IniFilePath1";
	public const string Section1 = "Section1";
	public const string Section2 = "Section2";
	public const string Section3 = "Section3";
	public const string IniFilePathextention = ".ini";

	public const string ev5 = "ev5";
	public const string security_x12 = "security_x12";
	public const string security_xq3 = "security_xq3";
	public const string security_z26 = "security_z26";
	public const string absolutename40 = "absolutename40";
	public const string securityname41 = "securityname41";
}

internal static class SettingsValueReader
{
	/// <summary>
	/// The INI value as read, or fallback when it is empty.
	/// </summary>
	public static string ValueOrDefault(string value, string fallback)
	{
		return value.Length == 0 ? fallback : value;
	}
}
