/* Stand-in for the Sentinel License Generation library ("licgen"): a vendor machine with no
   Master key. Handles and the call order are checked; what needs the Master key can't connect. */
#include <stdlib.h>
#include <string.h>

enum { OK = 0, INVALID_PARAMETER = 5004, INVALID_HANDLE = 5005, TOO_MANY_OPEN_HANDLES = 5006,
	INVALID_API_CALL_SEQUENCE = 5007, INVALID_VENDOR_CODE = 5008, MASTER_KEY_CONNECT_ERROR = 5024 };
enum { HANDLES = 16, LAST_ERROR_MESSAGE = 2 };

/* Slot 0 stays closed: 0 is the invalid handle. */
static struct { int open, started, last; } handles[HANDLES + 1];

#define OPEN_HANDLE(handle) if (handle < 1 || handle > HANDLES || !handles[handle].open) return INVALID_HANDLE
static int keep(unsigned handle, int status) { return handles[handle].last = status; }
static int empty(const char *text) { return !text || !*text; }

int sntl_lg_initialize(void *, unsigned *handle)
{
	for (unsigned slot = 1; slot <= HANDLES; slot++)
		if (!handles[slot].open)
		{
			handles[slot].open = 1, handles[slot].started = 0, handles[slot].last = OK;
			*handle = slot;
			return OK;
		}
	return TOO_MANY_OPEN_HANDLES;
}

int sntl_lg_start(unsigned handle, void *, const char *vendor_code, int license_type, const char *, const char *current_state)
{
	OPEN_HANDLE(handle);
	int status = empty(vendor_code) ? INVALID_VENDOR_CODE
		: license_type < 1 || license_type > 8 ? INVALID_PARAMETER
		: !empty(current_state) ? MASTER_KEY_CONNECT_ERROR : OK;
	handles[handle].started = status == OK;
	return keep(handle, status);
}

int sntl_lg_apply_template(unsigned handle, const char *license_definition)
{
	OPEN_HANDLE(handle);
	return keep(handle, !handles[handle].started ? INVALID_API_CALL_SEQUENCE : empty(license_definition) ? INVALID_PARAMETER : OK);
}

int sntl_lg_generate_license(unsigned handle, const char *, char **, char **)
{
	OPEN_HANDLE(handle);
	return keep(handle, handles[handle].started ? MASTER_KEY_CONNECT_ERROR : INVALID_API_CALL_SEQUENCE);
}

int sntl_lg_decode_current_state(unsigned handle, const char *vendor_code, const char *, char **)
{
	OPEN_HANDLE(handle);
	return keep(handle, empty(vendor_code) ? INVALID_VENDOR_CODE : MASTER_KEY_CONNECT_ERROR);
}

/* Reads the handle's last status without replacing it. */
int sntl_lg_get_info(unsigned handle, int info_type, char **info)
{
	OPEN_HANDLE(handle);
	if (info_type != LAST_ERROR_MESSAGE)
		return INVALID_PARAMETER;
	int last = handles[handle].last;
	*info = strdup(last == OK ? "Success"
		: last == INVALID_PARAMETER ? "Invalid parameter"
		: last == INVALID_API_CALL_SEQUENCE ? "Invalid API call sequence"
		: last == INVALID_VENDOR_CODE ? "Invalid vendor code"
		: "Unable to connect to the Master key");
	return OK;
}

void sntl_lg_free_memory(void *memory_reference) { free(memory_reference); }

int sntl_lg_cleanup(unsigned *handle)
{
	OPEN_HANDLE(*handle);
	handles[*handle].open = 0;
	*handle = 0;
	return OK;
}

int sntl_lg_get_version(int *major, int *minor, int *build_server, int *build_number)
{
	*major = 1, *minor = 2, *build_server = 3, *build_number = 4;
	return OK;
}
