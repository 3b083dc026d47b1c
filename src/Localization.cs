/// <summary>
/// Text for a localization key. The game ships English only, and the keys are the English texts,
/// so a key's text is the key itself.
/// </summary>
public static class Localization
{
	public static string GetString(string key)
	{
		return key;
	}

	public static string GetStringWithFormatting(string format, params string[] args)
	{
		return string.Format(GetString(format), args);
	}
}
