/*
 * Lists license check results: 0 means a valid license, 1 through 5 are specific failures, and -1
 * is an unknown failure.
 */
namespace com.obrovan.agri.services.license
{
    public enum LicenseState
    {
        VALID_LICENSE = 0,
        INVALID_SERIALNUMBER = 1,
        INVALID_LICENSE_FILE = 2,
        INVALID_PRODUCT = 3,
        INVALID_UNLOCK_CODE = 4,
        INVALID_EXPIRED = 5,
        INVALID_UNKNOWN = -1
    }
}
