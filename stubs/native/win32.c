/* Stand-in for the Windows calls TorneMex makes through kernel32 and user32, which this machine
 * lacks (under Mono, kernel32.dll is the runtime itself, without LoadLibrary). TorneMex.dll.config
 * routes kernel32 and user32 here on every system but Windows.
 *
 * LoadLibrary and LoadLibraryEx open a module by dlopen, looking first beside this library, as
 * Windows looks in the program's folder; a module that is not there gives 0, as on Windows.
 * CallNamedPipe answers for the ZALNORIA Assistant on \\.\pipe\stacsv: it keeps the function
 * values it is sent and replies "<command> <status> [<value>]"; other pipes fail.
 * LoadString finds no string resources in the modules dlopen gives, so it fails as Windows does
 * for a missing string. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define PIPE_BUFSIZE (1024 + 128)
#define MAX_FUNCTIONS 256

static char own_dir[4096];

static void find_own_dir(void)
{
    Dl_info info;
    if (own_dir[0] == 0 && dladdr((void *)find_own_dir, &info) && info.dli_fname) {
        strncpy(own_dir, info.dli_fname, sizeof(own_dir) - 1);
        char *slash = strrchr(own_dir, '/');
        if (slash)
            *slash = 0;
        else
            own_dir[0] = 0;
    }
}

void *LoadLibraryEx(const char *name, void *file, unsigned int flags)
{
    char path[4096 + 256];
    (void)file;
    (void)flags;
    if (name == NULL)
        return NULL;
    find_own_dir();
    snprintf(path, sizeof(path), "%s/%s", own_dir, name);
    if (access(path, R_OK) == 0)
        return dlopen(path, RTLD_NOW | RTLD_LOCAL);
    return dlopen(name, RTLD_NOW | RTLD_LOCAL);
}

void *LoadLibrary(const char *name)
{
    return LoadLibraryEx(name, NULL, 0);
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : NULL;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

int LoadString(void *module, unsigned int id, char *buffer, int size)
{
    (void)module;
    (void)id;
    if (buffer && size > 0)
        buffer[0] = 0;
    return 0;
}

/* The Assistant's state: function values by number. */
static int function_numbers[MAX_FUNCTIONS];
static int function_values[MAX_FUNCTIONS];
static int function_count;

static int *function_slot(int number, int create)
{
    for (int i = 0; i < function_count; i++)
        if (function_numbers[i] == number)
            return &function_values[i];
    if (!create || function_count == MAX_FUNCTIONS)
        return NULL;
    function_numbers[function_count] = number;
    function_values[function_count] = 0;
    return &function_values[function_count++];
}

int CallNamedPipe(const char *pipe, const unsigned char *in, int in_size, unsigned char *out, int out_size, int *bytes_read, int timeout)
{
    char message[PIPE_BUFSIZE + 1];
    char reply[PIPE_BUFSIZE];
    int number, value, status;
    (void)timeout;

    if (pipe == NULL || strcmp(pipe, "\\\\.\\pipe\\stacsv") != 0 || in == NULL || out == NULL)
        return 0;
    if (in_size > PIPE_BUFSIZE)
        in_size = PIPE_BUFSIZE;
    memcpy(message, in, in_size);
    message[in_size] = 0;

    if (sscanf(message, "SETFUNCTION %d %d", &number, &value) == 2) {
        int *slot = function_slot(number, 1);
        status = slot == NULL;
        if (slot)
            *slot = value;
        snprintf(reply, sizeof(reply), "SETFUNCTION %d", status);
    } else if (sscanf(message, "GETFUNCTION %d", &number) == 1) {
        int *slot = function_slot(number, 0);
        snprintf(reply, sizeof(reply), "GETFUNCTION %d %d", slot == NULL, slot ? *slot : 0);
    } else {
        snprintf(reply, sizeof(reply), "ERROR 1");
    }

    int length = (int)strlen(reply) + 1;
    if (length > out_size)
        length = out_size;
    memcpy(out, reply, length);
    if (bytes_read)
        *bytes_read = length;
    return 1;
}
