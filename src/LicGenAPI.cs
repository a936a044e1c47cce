using System.Runtime.InteropServices;

namespace HiLicense.Sentinels;

/// <summary>
/// LLM API
/// </summary>
static unsafe class LicGenAPI
{
	/// <summary>
	/// The handle written here feeds every later call and must end with sntl_lg_cleanup.
	/// </summary>
	[DllImport("licgen", EntryPoint = nameof(sntl_lg_initialize))]
	public static extern sntl_lg_status_t sntl_lg_initialize(void* init_param, sntl_lg_handle_t* handle);

	[DllImport("licgen", EntryPoint = nameof(sntl_lg_start), CharSet = CharSet.Ansi)]
	public static extern sntl_lg_status_t sntl_lg_start(sntl_lg_handle_t handle, void* start_param, string vendor_code, sntl_lg_license_type_t license_type, string license_definition, string current_state);

	[DllImport("licgen", EntryPoint = nameof(sntl_lg_apply_template), CharSet = CharSet.Ansi)]
	public static extern sntl_lg_status_t sntl_lg_apply_template(sntl_lg_handle_t handle, string license_definition);

	[DllImport("licgen", EntryPoint = nameof(sntl_lg_decode_current_state), CharSet = CharSet.Ansi)]
	public static extern sntl_lg_status_t sntl_lg_decode_current_state(sntl_lg_handle_t handle, string vendor_code, string current_state, ref char* readable_state);

	/// <summary>
	/// The license and resultant state are library-allocated outputs. Each must be released
	/// separately with sntl_lg_free_memory.
	/// </summary>
	[DllImport("licgen", EntryPoint = nameof(sntl_lg_generate_license), CharSet = CharSet.Ansi)]
	public static extern sntl_lg_status_t sntl_lg_generate_license(sntl_lg_handle_t handle, string generation_param, ref char* license, ref char* resultant_state);

	[DllImport("licgen", EntryPoint = nameof(sntl_lg_get_info))]
	public static extern sntl_lg_status_t sntl_lg_get_info(sntl_lg_handle_t handle, sntl_lg_info_type_t info_type, ref char* info);

	/// <summary>
	/// This releases memory returned by this library. Buffers from the hasp runtime go to hasp_free
	/// instead.
	/// </summary>
	[DllImport("licgen", EntryPoint = nameof(sntl_lg_free_memory))]
	public static extern void sntl_lg_free_memory(void* memory_reference);

	/// <summary>
	/// It takes the handle's address so the library can clear it when releasing the session.
	/// </summary>
	[DllImport("licgen", EntryPoint = nameof(sntl_lg_cleanup))]
	public static extern sntl_lg_status_t sntl_lg_cleanup(sntl_lg_handle_t* handle);

	[DllImport("licgen", EntryPoint = nameof(sntl_lg_get_version))]
	public static extern sntl_lg_status_t sntl_lg_get_version(ref int major_version, ref int minor_version, ref int build_server, ref int build_number);

	/// <summary>
	/// Calling any member of this class first triggers the shared native setup, just as for
	/// HaspAPI.
	/// </summary>
	static LicGenAPI()
	{
		Sentinel.TriggerStaticConstructor();
	}
}
