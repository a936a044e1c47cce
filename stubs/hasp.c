/* Stand-in for the Sentinel run-time library ("hasp"): a machine with no Sentinel key attached.
   No key is found and no session exists; the info lists no key; time conversion is real. */
#define _DEFAULT_SOURCE
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef unsigned int u32;
typedef unsigned long long u64;
enum { OK = 0, NOT_FOUND = 7, INV_HND = 9, KEYID_NOT_FOUND = 18, INV_VCODE = 22, INV_TIME = 24 };

static int no_key(const char *vendor_code) { return vendor_code && *vendor_code ? NOT_FOUND : INV_VCODE; }

int hasp_login(u32, const char *vendor_code, u32 *) { return no_key(vendor_code); }
int hasp_login_scope(u32, const char *, const char *vendor_code, u32 *) { return no_key(vendor_code); }
int hasp_transfer(const char *, const char *, const char *vendor_code, const char *, char **) { return no_key(vendor_code); }

int hasp_logout(u32) { return INV_HND; }
int hasp_encrypt(u32, void *, u32) { return INV_HND; }
int hasp_decrypt(u32, void *, u32) { return INV_HND; }
int hasp_read(u32, u32, u32, u32, void *) { return INV_HND; }
int hasp_write(u32, u32, u32, u32, void *) { return INV_HND; }
int hasp_get_size(u32, u32, u32 *) { return INV_HND; }
int hasp_get_rtc(u32, u64 *) { return INV_HND; }
int hasp_legacy_encrypt(u32, void *, u32) { return INV_HND; }
int hasp_legacy_decrypt(u32, void *, u32) { return INV_HND; }
int hasp_legacy_set_rtc(u32, u64) { return INV_HND; }
int hasp_legacy_set_idletime(u32, unsigned short) { return INV_HND; }
int hasp_get_sessioninfo(u32, const char *, char **) { return INV_HND; }

int hasp_update(const char *, char **) { return KEYID_NOT_FOUND; }

int hasp_get_info(const char *, const char *, const char *vendor_code, char **info)
{
	if (!vendor_code || !*vendor_code)
		return INV_VCODE;
	*info = strdup("<?xml version=\"1.0\"?><hasp_info/>");
	return OK;
}

void hasp_free(char *info) { free(info); }

int hasp_get_version(int *major, int *minor, int *generation, int *build, const char *)
{
	*major = 1, *minor = 2, *generation = 3, *build = 4;
	return OK;
}

int hasp_datetime_to_hasptime(u32 day, u32 month, u32 year, u32 hour, u32 minute, u32 second, u64 *time)
{
	struct tm t = { .tm_sec = second, .tm_min = minute, .tm_hour = hour, .tm_mday = day, .tm_mon = month - 1, .tm_year = year - 1900 };
	time_t seconds = timegm(&t);
	/* timegm carries a field out of range into the next, so a date that does not exist comes back changed */
	if (year < 1970 || t.tm_year != year - 1900 || t.tm_mon != month - 1 || t.tm_mday != day || t.tm_hour != hour || t.tm_min != minute || t.tm_sec != second)
		return INV_TIME;
	*time = seconds;
	return OK;
}

int hasp_hasptime_to_datetime(u64 time, u32 *day, u32 *month, u32 *year, u32 *hour, u32 *minute, u32 *second)
{
	time_t seconds = time;
	struct tm t;
	gmtime_r(&seconds, &t);
	*day = t.tm_mday, *month = t.tm_mon + 1, *year = t.tm_year + 1900, *hour = t.tm_hour, *minute = t.tm_min, *second = t.tm_sec;
	return OK;
}
