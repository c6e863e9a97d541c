/*
 * Enumerates the sex values livestock can take, including an undetermined case.
 */
namespace com.obrovan.agri.services.livestock {
	public enum Sex {
		/// <summary>
		/// Unknown is implicitly 0, so it is the enum's default value.
		/// </summary>
		Unknown,
		Male,
		Female
	}
}
