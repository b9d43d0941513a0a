namespace rescueteam
{
	/// <summary>
	/// Members carry explicit numbers, so reordering or renaming them keeps each value.
	/// </summary>
	public enum ShopItems
	{
		FORGE = 3,
		OXIGENIZER_OLD = 5
	}
}
