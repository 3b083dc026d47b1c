/// <summary>
/// Classic is free, Winter is sold for dots, Midnight for money, Custom holds the designer's
/// colours.
/// </summary>
public enum ThemeType
{
	Classic,
	Winter,
	Midnight,
	Custom
}
