/* Stand-in for the SonicFocus library (SFCOM64.dll / SFCOM.dll), which this machine lacks. It
 * keeps the power, selected playback device and preset, and four user controls (vocal
 * clarity, surround, bass, adaptive volume). Each preset (music, movie, game) has factory values
 * and saved values: choosing another preset loads its saved values, choosing the current one again
 * saves the controls as they are, and a reset puts the factory values back. */
#include <wchar.h>

#define SF_SUCCESS 0
#define SF_ERROR (-2147483647)
#define PRESETS 3
#define CONTROLS 4
#define MAX_DEVICES 16

static const int control_types[CONTROLS] = { 1, 2, 3, 4 };
static const int control_max[CONTROLS] = { 10, 10, 10, 1 };
static const int factory[PRESETS][CONTROLS] = { { 5, 5, 6, 0 }, { 7, 8, 4, 0 }, { 4, 9, 7, 0 } };

static int initialized;
static int power = 1;
static int preset;
static int saved[PRESETS][CONTROLS];
static int controls[CONTROLS];
static int selected_device;
static unsigned short devices[MAX_DEVICES][128];
static int device_count;

static void load(int p)
{
    for (int i = 0; i < CONTROLS; i++)
        controls[i] = saved[p][i];
}

int sffxInitLite(void)
{
    if (!initialized) {
        for (int p = 0; p < PRESETS; p++)
            for (int i = 0; i < CONTROLS; i++)
                saved[p][i] = factory[p][i];
        load(preset);
        initialized = 1;
    }
    return SF_SUCCESS;
}

/* The library numbers the playback devices it is asked about in the order it meets them. The
 * ID arrives as UTF-16. */
int sffxGetPlaybackDeviceIndex(const unsigned short *id)
{
    int length = 0;
    if (id == 0)
        return SF_ERROR;
    while (id[length] && length < 127)
        length++;
    for (int d = 0; d < device_count; d++) {
        int i = 0;
        while (i < length && devices[d][i] == id[i])
            i++;
        if (i == length && devices[d][i] == 0)
            return d;
    }
    if (device_count == MAX_DEVICES)
        return SF_ERROR;
    for (int i = 0; i < length; i++)
        devices[device_count][i] = id[i];
    devices[device_count][length] = 0;
    return device_count++;
}

int sffxSetSelectedPlaybackDevice(int index)
{
    if (index < 0 || index >= device_count)
        return SF_ERROR;
    selected_device = index;
    return SF_SUCCESS;
}

int sffxSetPreset(int p)
{
    if (p < 0 || p >= PRESETS)
        return SF_ERROR;
    if (p == preset) {
        for (int i = 0; i < CONTROLS; i++)
            saved[p][i] = controls[i];
    } else {
        preset = p;
        load(p);
    }
    return SF_SUCCESS;
}

int sffxGetPreset(void) { return preset; }

int sffxResetPreset(void)
{
    for (int i = 0; i < CONTROLS; i++)
        controls[i] = factory[preset][i];
    return SF_SUCCESS;
}

int sffxSetPower(int mode)
{
    if (mode != 0 && mode != 1)
        return SF_ERROR;
    power = mode;
    return SF_SUCCESS;
}

int sffxGetPower(void) { return power; }
int sffxGetNumUserControls(void) { return CONTROLS; }

int sffxGetUserControlInfo(int index, int *type, int *max_value)
{
    if (index < 0 || index >= CONTROLS)
        return SF_ERROR;
    *type = control_types[index];
    *max_value = control_max[index];
    return SF_SUCCESS;
}

int sffxSetUserControlValue(int index, int value)
{
    if (index < 0 || index >= CONTROLS || value < 0 || value > control_max[index])
        return SF_ERROR;
    controls[index] = value;
    return SF_SUCCESS;
}

int sffxGetUserControlValue(int index)
{
    if (index < 0 || index >= CONTROLS)
        return SF_ERROR;
    return controls[index];
}
