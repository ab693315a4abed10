/* Stand-in for the MaxxAudio library (MaxxAudioAPI64.dll / MaxxAudioAPI.dll), which this machine
 * lacks. It keeps the active output mode and sound mode and the current parameter values; its
 * own table gives the factory presets' names and their default parameters for each output mode.
 * The format argument (a WAVEFORMATEX) is only checked for presence. */
#include <string.h>

#define MAXX_SUCCESS 0
#define MAXX_ERROR (-1)
#define OUTPUT_MODES 4
#define SOUND_MODES 4
#define PARAMETERS 10

static const char *names[SOUND_MODES] = { "Movie", "Music", "Voice", "Gaming" };

/* Parameter IDs, as WavesCustomPresetObj asks for them, and their values for each sound mode. */
static const unsigned int ids[PARAMETERS] = { 20, 0x1a, 6, 4, 9, 7, 13, 10, 150, 0x99 };
static const double defaults[SOUND_MODES][PARAMETERS] = {
    { 1, 1, 1, 60, 1, 40, 1, 70, 1, 0 },
    { 1, 0, 1, 50, 1, 50, 1, 40, 0, 0 },
    { 1, 1, 0, 0, 1, 60, 0, 0, 1, 1 },
    { 1, 1, 1, 70, 1, 30, 1, 80, 0, 0 },
};

static int output_mode;
static int sound_mode;
static double values[PARAMETERS];

static int parameter_index(unsigned int id)
{
    for (int i = 0; i < PARAMETERS; i++)
        if (ids[i] == id)
            return i;
    return -1;
}

/* Headphones (output mode 1) get a tenth more of each level parameter than the speakers. */
static double default_value(int parameter, int output, int sound)
{
    double value = defaults[sound][parameter];
    return (output == 1 && value > 1) ? value + value / 10 : value;
}

int MaxxPresetGetActive(const void *wfx, int *output, int *sound)
{
    if (wfx == 0)
        return MAXX_ERROR;
    *output = output_mode;
    *sound = sound_mode;
    return MAXX_SUCCESS;
}

int MaxxPresetSetActive(const void *wfx, int output, int sound)
{
    if (wfx == 0 || output < 0 || output >= OUTPUT_MODES || sound < 0 || sound >= SOUND_MODES)
        return MAXX_ERROR;
    output_mode = output;
    sound_mode = sound;
    for (int i = 0; i < PARAMETERS; i++)
        values[i] = default_value(i, output, sound);
    return MAXX_SUCCESS;
}

int MaxxPresetGetName(const void *wfx, char *name, int length, int output, int sound, int type)
{
    if (wfx == 0 || name == 0 || type != 0 || output < 0 || output >= OUTPUT_MODES || sound < 0 || sound >= SOUND_MODES || length <= (int)strlen(names[sound]))
        return MAXX_ERROR;
    strcpy(name, names[sound]);
    return MAXX_SUCCESS;
}

int MaxxPresetGetDefaultParameter(const void *wfx, unsigned int id, double *value, int output, int sound)
{
    int parameter = parameter_index(id);
    if (wfx == 0 || parameter < 0 || output < 0 || output >= OUTPUT_MODES || sound < 0 || sound >= SOUND_MODES)
        return MAXX_ERROR;
    *value = default_value(parameter, output, sound);
    return MAXX_SUCCESS;
}

int MaxxSetParameter(const void *wfx, unsigned int id, double value)
{
    int parameter = parameter_index(id);
    if (wfx == 0 || parameter < 0)
        return MAXX_ERROR;
    values[parameter] = value;
    return MAXX_SUCCESS;
}
