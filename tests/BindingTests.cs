using System;
using System.Runtime.InteropServices;
using HiLicense.Sentinels;
using Xunit;
using static HiLicense.Sentinels.hasp_status_t;
using static HiLicense.Sentinels.sntl_lg_status_t;

public unsafe class BindingTests
{
	const string VendorCode = "vendor code";

	[Fact]
	public void TimeConvertsBothWaysAndRefusesAnImpossibleDate()
	{
		ulong time;
		Assert.Equal(HASP_STATUS_OK, HaspAPI.hasp_datetime_to_hasptime(29, 2, 2024, 13, 45, 30, &time));
		Assert.Equal((ulong)new DateTimeOffset(2024, 2, 29, 13, 45, 30, TimeSpan.Zero).ToUnixTimeSeconds(), time);
		uint day = 0, month = 0, year = 0, hour = 0, minute = 0, second = 0;
		Assert.Equal(HASP_STATUS_OK, HaspAPI.hasp_hasptime_to_datetime(time, ref day, ref month, ref year, ref hour, ref minute, ref second));
		Assert.Equal((29u, 2u, 2024u, 13u, 45u, 30u), (day, month, year, hour, minute, second));
		Assert.Equal(HASP_INV_TIME, HaspAPI.hasp_datetime_to_hasptime(31, 2, 2024, 0, 0, 0, &time));
	}

	[Fact]
	public void LoginFindsNoKey()
	{
		uint handle;
		Assert.Equal(HASP_HASP_NOT_FOUND, HaspAPI.hasp_login(1, VendorCode, &handle));
		Assert.Equal(HASP_INV_VCODE, HaspAPI.hasp_login_scope(1, "<haspscope/>", "", &handle));
	}

	[Fact]
	public void SessionCallsRefuseWithoutLogin()
	{
		byte* data = stackalloc byte[16];
		uint size;
		ulong time;
		char* info = null;
		Assert.All(new[]
		{
			HaspAPI.hasp_logout(1),
			HaspAPI.hasp_encrypt(1, data, 16),
			HaspAPI.hasp_decrypt(1, data, 16),
			HaspAPI.hasp_read(1, 0, 0, 16, data),
			HaspAPI.hasp_write(1, 0, 0, 16, data),
			HaspAPI.hasp_get_size(1, 0, &size),
			HaspAPI.hasp_get_rtc(1, &time),
			HaspAPI.hasp_legacy_encrypt(1, data, 16),
			HaspAPI.hasp_legacy_decrypt(1, data, 16),
			HaspAPI.hasp_legacy_set_rtc(1, 0),
			HaspAPI.hasp_legacy_set_idletime(1, 0),
			HaspAPI.hasp_get_sessioninfo(1, "<haspformat/>", ref info),
		}, status => Assert.Equal(HASP_INV_HND, status));
	}

	[Fact]
	public void InfoListsTheKeysSeen()
	{
		char* info = null;
		Assert.Equal(HASP_STATUS_OK, HaspAPI.hasp_get_info("<haspscope/>", "<haspformat/>", VendorCode, ref info));
		Assert.Contains("<hasp_info/>", Marshal.PtrToStringAnsi((nint)info));
		HaspAPI.hasp_free(info);
	}

	[Fact]
	public void LicencesCannotMoveWithoutAKey()
	{
		char* info = null;
		Assert.Equal(HASP_KEYID_NOT_FOUND, HaspAPI.hasp_update("<update/>", ref info));
		Assert.Equal(HASP_HASP_NOT_FOUND, HaspAPI.hasp_transfer("<rehost/>", "<haspscope/>", VendorCode, "<recipient/>", ref info));
	}

	[Fact]
	public void GenerationEndsAtTheMasterKey()
	{
		uint handle = 0;
		char* license = null, state = null, message = null;
		Assert.Equal(SNTL_LG_STATUS_OK, LicGenAPI.sntl_lg_initialize(null, &handle));
		Assert.NotEqual(0u, handle);
		Assert.Equal(SNTL_LG_INVALID_API_CALL_SEQUENCE, LicGenAPI.sntl_lg_apply_template(handle, "<license/>"));
		Assert.Equal(SNTL_LG_STATUS_OK, LicGenAPI.sntl_lg_start(handle, null, VendorCode, sntl_lg_license_type_t.SNTL_LG_LICENSE_TYPE_UPDATE, "<license/>", null));
		Assert.Equal(SNTL_LG_MASTER_KEY_CONNECT_ERROR, LicGenAPI.sntl_lg_generate_license(handle, null, ref license, ref state));
		Assert.Equal(SNTL_LG_MASTER_KEY_CONNECT_ERROR, LicGenAPI.sntl_lg_decode_current_state(handle, VendorCode, "<state/>", ref state));
		Assert.Equal(SNTL_LG_STATUS_OK, LicGenAPI.sntl_lg_get_info(handle, sntl_lg_info_type_t.SNTL_LG_INFO_LAST_ERROR_MESSAGE, ref message));
		Assert.Contains("Master key", Marshal.PtrToStringAnsi((nint)message));
		LicGenAPI.sntl_lg_free_memory(message);
		Assert.Equal(SNTL_LG_STATUS_OK, LicGenAPI.sntl_lg_cleanup(&handle));
		Assert.Equal(0u, handle);
	}

	[Fact]
	public void VersionsFillAllFourNumbers()
	{
		int major = 0, minor = 0, generation = 0, build = 0;
		Assert.Equal(HASP_STATUS_OK, HaspAPI.hasp_get_version(ref major, ref minor, ref generation, ref build, VendorCode));
		Assert.Equal((1, 2, 3, 4), (major, minor, generation, build));
		major = minor = generation = build = 0;
		Assert.Equal(SNTL_LG_STATUS_OK, LicGenAPI.sntl_lg_get_version(ref major, ref minor, ref generation, ref build));
		Assert.Equal((1, 2, 3, 4), (major, minor, generation, build));
	}
}
