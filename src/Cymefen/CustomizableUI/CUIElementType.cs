namespace Cymefen.CustomizableUI
{
	/// <summary>
	/// The kinds of UI element a colour pack colours.
	/// </summary>
	public enum CUIElementType
	{
		Background,
		Foreground,
		Text
	}
}
