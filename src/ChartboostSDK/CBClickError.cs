namespace ChartboostSDK
{
	/// <summary>
	/// @ingroup Callbacks
	/// </summary>
	public enum CBClickError
	{
		/// <summary>
		/// These unnumbered members take the values 0 to 3 in order, so reordering them changes
		/// their numbers.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
