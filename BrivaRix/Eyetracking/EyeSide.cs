namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Which eye's data is used; the numbers are the indices of the settings' eye-side list and are saved
	/// </summary>
	public enum EyeSide
	{
		Left = 0,
		Right = 1,
		/// <summary>
		/// The averaged (or best) eye
		/// </summary>
		Averaged = 2,
		/// <summary>
		/// Both eyes, i.e. the averaged data
		/// </summary>
		Both = Averaged
	}
}
