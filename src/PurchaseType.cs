/// <summary>
/// The store's products: dot bundles (consumable), and non-consumables (the dot doubler, the
/// designer mode, the endless mode and the themes). WinterTheme is bought with dots;
/// None is the "purchase" of a theme that needs none (the free theme).
/// </summary>
public enum PurchaseType
{
	SmallDotBundle,
	MediumDotBundle,
	LargeDotBundle,
	DotDoubler,
	DesignerMode,
	EndlessMode,
	MidnightTheme,
	WinterTheme,
	None
}
