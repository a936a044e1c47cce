global using hasp_feature_t = uint;
global using hasp_handle_t = uint;
global using hasp_size_t = uint;
global using hasp_fileid_t = uint;
global using hasp_time_t = ulong;
global using hasp_u16_t = ushort;
global using sntl_lg_handle_t = uint;

namespace HiLicense.Sentinels;

enum hasp_status_t
{
	HASP_STATUS_OK = 0,
	HASP_HASP_NOT_FOUND = 7,
	HASP_INV_HND = 9,
	HASP_KEYID_NOT_FOUND = 18,
	HASP_INV_VCODE = 22,
	HASP_INV_TIME = 24,
}

enum sntl_lg_status_t
{
	SNTL_LG_STATUS_OK = 0,
	SNTL_LG_INVALID_PARAMETER = 5004,
	SNTL_LG_INVALID_HANDLE = 5005,
	SNTL_LG_TOO_MANY_OPEN_HANDLES = 5006,
	SNTL_LG_INVALID_API_CALL_SEQUENCE = 5007,
	SNTL_LG_INVALID_VENDOR_CODE = 5008,
	SNTL_LG_MASTER_KEY_CONNECT_ERROR = 5024,
}

enum sntl_lg_license_type_t
{
	SNTL_LG_LICENSE_TYPE_UPDATE = 1,
}

enum sntl_lg_info_type_t
{
	SNTL_LG_INFO_LAST_ERROR_MESSAGE = 2,
}
