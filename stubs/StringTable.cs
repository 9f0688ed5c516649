/// <summary>
/// Stand-in for the backup tool's hidden string table. The strings stay hidden: every id reads as
/// string.Empty (an id's digits would break FileDialog.Filter, and the form would not open).
/// </summary>
internal static class StringTable
{
    public static string ex(int id)
    {
        return string.Empty;
    }
}
