/// <summary>
/// The INI section and key names, and the table and column names, that the camera window uses.
/// </summary>
internal static class CardStoreNames
{
	public const string IniSection = "IniFilePath1";
	public const string Section1 = "Section1";
	public const string Section2 = "Section2";
	public const string Section3 = "Section3";
	public const string IniFileExtension = ".ini";

	public const string Table = "ev5";
	public const string PictureColumn = "security_x12";
	public const string CardColumn = "security_xq3";
	public const string Section2Column = "security_z26";
	public const string Section3Suffix = "absolutename40";
	public const string TimeSuffix = "securityname41";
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
