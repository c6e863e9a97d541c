/*
 * Names the integer codes for lactivator activity kinds, with 0 meaning unknown.
 */
namespace com.obrovan.agri.activity
{
	public enum LactivatorActivityTypes
	{
        UNKNOWN = 0, 

        INTIME = 1, 

        LEG_REALTIME = 2, 

        NECK_REALTIME = 3
	}
}
