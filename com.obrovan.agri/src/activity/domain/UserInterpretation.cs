namespace com.obrovan.agri.activity.domain
{
	/// <summary>
	/// Different interpretations of heat detection history items.
	/// </summary>
	public enum UserInterpretation
	{
		/// <summary>
		/// Default value where nothing is changed by a client.
		/// </summary>
		DEFAULT,

		/// <summary>
		/// The animal wasn't in heat, e.g. was standing on a cow mat.
		/// </summary>
		NOT_IN_HEAT,
	}
}
