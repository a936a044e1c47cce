using System;
using System.Runtime.InteropServices;
using HiLicense.Sentinels;

unsafe
{
	string vendorCode = args.Length > 0 ? args[0] : "";
	uint feature = args.Length > 1 ? uint.Parse(args[1]) : 0, session, handle;

	int major = 0, minor = 0, generation = 0, build = 0;
	var status = HaspAPI.hasp_get_version(ref major, ref minor, ref generation, ref build, vendorCode);
	Console.WriteLine($"run-time version: {status} {major}.{minor}.{generation}.{build}");
	Console.WriteLine($"login to Feature {feature}: {HaspAPI.hasp_login(feature, vendorCode, &session)}");

	char* info = null, license = null, state = null;
	status = HaspAPI.hasp_get_info("<haspscope/>", "<haspformat format=\"keyinfo\"/>", vendorCode, ref info);
	Console.WriteLine($"keys seen: {status} {Marshal.PtrToStringAnsi((nint)info)}");
	if (info != null)
		HaspAPI.hasp_free(info);

	LicGenAPI.sntl_lg_initialize(null, &handle);
	LicGenAPI.sntl_lg_start(handle, null, vendorCode, sntl_lg_license_type_t.SNTL_LG_LICENSE_TYPE_UPDATE, "<sentinelLicense/>", null);
	var generated = LicGenAPI.sntl_lg_generate_license(handle, null, ref license, ref state);
	LicGenAPI.sntl_lg_get_info(handle, sntl_lg_info_type_t.SNTL_LG_INFO_LAST_ERROR_MESSAGE, ref info);
	Console.WriteLine($"licence generation: {generated} {Marshal.PtrToStringAnsi((nint)info)}");
	LicGenAPI.sntl_lg_free_memory(info);
	LicGenAPI.sntl_lg_cleanup(&handle);
}
