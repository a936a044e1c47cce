using System.Runtime.InteropServices;

namespace HiLicense.Sentinels;

/// <summary>
/// HASP SRM API
/// </summary>
static unsafe class HaspAPI
{
	/// <summary>
	/// Strings marshal as ANSI because the native entry points take narrow C strings. The handle is
	/// written through the pointer, so the caller must pass the address of storage that stays fixed
	/// during the call.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_login), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_login(hasp_feature_t feature_id, string vendor_code, hasp_handle_t* handle);

	/// <summary>
	/// The scope string limits which keys the login may pick. Otherwise this behaves like
	/// hasp_login.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_login_scope), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_login_scope(hasp_feature_t feature_id, string scope, string vendor_code, hasp_handle_t* handle);

	[DllImport("hasp", EntryPoint = nameof(hasp_logout))]
	public static extern hasp_status_t hasp_logout(hasp_handle_t handle);

	[DllImport("hasp", EntryPoint = nameof(hasp_encrypt))]
	public static extern hasp_status_t hasp_encrypt(hasp_handle_t handle, void* buffer, hasp_size_t length);

	[DllImport("hasp", EntryPoint = nameof(hasp_decrypt))]
	public static extern hasp_status_t hasp_decrypt(hasp_handle_t handle, void* buffer, hasp_size_t length);

	[DllImport("hasp", EntryPoint = nameof(hasp_read))]
	public static extern hasp_status_t hasp_read(hasp_handle_t handle, hasp_fileid_t fileid, hasp_size_t offset, hasp_size_t length, void* buffer);

	[DllImport("hasp", EntryPoint = nameof(hasp_write))]
	public static extern hasp_status_t hasp_write(hasp_handle_t handle, hasp_fileid_t fileid, hasp_size_t offset, hasp_size_t length, void* buffer);

	[DllImport("hasp", EntryPoint = nameof(hasp_get_size))]
	public static extern hasp_status_t hasp_get_size(hasp_handle_t handle, hasp_fileid_t fileid, hasp_size_t* size);

	[DllImport("hasp", EntryPoint = nameof(hasp_get_rtc))]
	public static extern hasp_status_t hasp_get_rtc(hasp_handle_t handle, hasp_time_t* time);

	[DllImport("hasp", EntryPoint = nameof(hasp_legacy_encrypt))]
	public static extern hasp_status_t hasp_legacy_encrypt(hasp_handle_t handle, void* buffer, hasp_size_t length);

	[DllImport("hasp", EntryPoint = nameof(hasp_legacy_decrypt))]
	public static extern hasp_status_t hasp_legacy_decrypt(hasp_handle_t handle, void* buffer, hasp_size_t length);

	[DllImport("hasp", EntryPoint = nameof(hasp_legacy_set_rtc))]
	public static extern hasp_status_t hasp_legacy_set_rtc(hasp_handle_t handle, hasp_time_t new_time);

	[DllImport("hasp", EntryPoint = nameof(hasp_legacy_set_idletime))]
	public static extern hasp_status_t hasp_legacy_set_idletime(hasp_handle_t handle, hasp_u16_t idle_time);

	/// <summary>
	/// The runtime allocates the info buffer and writes it through the ref pointer. Pass it back to
	/// hasp_free once it has been read.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_get_info), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_get_info(string scope, string format, string vendor_code, ref char* info);

	[DllImport("hasp", EntryPoint = nameof(hasp_get_sessioninfo), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_get_sessioninfo(hasp_handle_t handle, string format, ref char* info);

	/// <summary>
	/// Only buffers that this runtime returned belong here. Memory from the licgen library has its
	/// own release call.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_free))]
	public static extern void hasp_free(char* info);

	/// <summary>
	/// The acknowledgement, like info, is runtime-allocated output to be released with hasp_free.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_update), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_update(string update_data, ref char* ack_data);

	/// <summary>
	/// Action, scope, vendor code and recipient all marshal as ANSI strings. The result comes back
	/// in runtime-owned memory.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_transfer), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_transfer(string action, string scope, string vendor_code, string recipient, ref char* info);

	/// <summary>
	/// The four version parts come back by reference. Only the vendor code goes in.
	/// </summary>
	[DllImport("hasp", EntryPoint = nameof(hasp_get_version), CharSet = CharSet.Ansi)]
	public static extern hasp_status_t hasp_get_version(ref int major_version, ref int minor_version, ref int generation_version, ref int build_number, string vendor_code);

	[DllImport("hasp", EntryPoint = nameof(hasp_datetime_to_hasptime))]
	public static extern hasp_status_t hasp_datetime_to_hasptime(uint day, uint month, uint year, uint hour, uint minute, uint second, hasp_time_t* time);

	[DllImport("hasp", EntryPoint = nameof(hasp_hasptime_to_datetime))]
	public static extern hasp_status_t hasp_hasptime_to_datetime(hasp_time_t time, ref uint day, ref uint month, ref uint year, ref uint hour, ref uint minute, ref uint second);

	/// <summary>
	/// The explicit static constructor makes the runtime run the shared setup before the first call
	/// to any binding in this class, so the native library is prepared before it is loaded.
	/// </summary>
	static HaspAPI()
	{
		Sentinel.TriggerStaticConstructor();
	}
}
