/* Stand-in for Punch.dll, the native Punch library that Lorsara.Punch.PunchBase imports, which
   cannot be had here. The build compiles it into the output as libPunch.so, the name Mono finds
   for [DllImport("Punch.dll")]. It keeps a handle with an error text, and a current stream. */
#include <stdint.h>
#include <stdlib.h>

typedef struct {
    uint16_t error[96]; /* UTF-16, zero-terminated, as PunchBase reads it */
} PunchHandle;

static const char error_text[] = "Punch stand-in: no native Punch library on this machine";
static int current_stream;

PunchHandle *PCreate(void)
{
    PunchHandle *handle = calloc(1, sizeof(PunchHandle));
    for (int i = 0; error_text[i]; i++)
        handle->error[i] = (uint16_t)error_text[i];
    return handle;
}

void PRelease(PunchHandle *handle)
{
    free(handle);
}

const uint16_t *PGetErrorString(PunchHandle *handle)
{
    return handle->error;
}

/* Switches between the two streams. */
void PSwitchStreams(void)
{
    current_stream = !current_stream;
}
