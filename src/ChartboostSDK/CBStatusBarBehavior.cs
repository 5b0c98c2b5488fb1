namespace ChartboostSDK
{
	/// <summary>
	/// @ingroup Styles
	/// </summary>
	public enum CBStatusBarBehavior
	{
		// Status and Nav Bar are hidden or kept hidden and will force re-hide any views made visible through user interaction
		Ignore,
		// Ad automatically adjusts positioning or size based on the visibility of the Status Bar and Nav Bar
		RespectButtons,
		// Ad automatically adjusts positioning based on the visibility of
		// the Status Bar and Nav Bar. 
		// **For Legacy iPhone 5.0 Use Only**
		// Make ad full screen by covering Status Bar and Nav Bar 
		// when determining final Ad size
		Respect
	}
}
