namespace NsMap
{
	/// <summary>An inspector number: baseValue give or take variance, drawn anew on each read.</summary>
	[System.Serializable]
	public struct IntWithRange
	{
		public int baseValue;
		public int variance;

		public int getValue { get { return baseValue - variance + ERandom.RandInt(2 * variance + 1); } }
	}
}
