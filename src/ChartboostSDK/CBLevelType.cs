namespace ChartboostSDK
{
	/// <summary>
	/// These are the level types supported by Chartboost. You can view further info at:
	/// http://answers.chartboost.com/forums/264928-advertise-faq/suggestions/7290860-share-level-progression-data-with-chartboost
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// <c>HIGHEST_LEVEL_REACHED</c> should be sent when unlocking new levels in a series of steadily increasing difficulty.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		/// <summary>
		/// <c>CURRENT_AREA</c> should be sent when unlocking new areas in long-form role-playing games.
		/// </summary>
		CURRENT_AREA = 2,
		/// <summary>
		/// <c>CHARACTER_LEVEL</c> should be sent when gaining XP and progressing through character levels.
		/// </summary>
		CHARACTER_LEVEL = 3,
		/// <summary>
		/// <c>OTHER_SEQUENTIAL</c> should be sent when your level progression metric doesn't fall under any other predefined categories, but is still sortable.
		/// </summary>
		OTHER_SEQUENTIAL = 4,
		/// <summary>
		/// <c>OTHER_NONSEQUENTIAL</c> should be sent when your level progression metric doesn't fall under any other predefined categories, and is not necessarily sortable.
		/// </summary>
		OTHER_NONSEQUENTIAL = 5
	}
}
