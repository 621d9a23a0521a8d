/* Stand-in for cellcore.dll, the phone's SIM: the SIM asks for its PIN until SimUnlockPhone is
 * called, and any PIN unlocks it. Only SimUnlockPhone prints a line (with the PIN) to stderr. */
#include <stdio.h>

static int locked = 2; /* 1 ready, 2 PIN needed */

int SimInitialize(unsigned flags, int callback, unsigned param, int *sim) { *sim = 1; return 0; }
int SimDeinitialize(int sim) { return 0; }
int SimGetPhoneLockedState(int sim, unsigned *state) { *state = locked; return 0; }

int SimUnlockPhone(int sim, const char *pin, const char *new_pin)
{
    fprintf(stderr, "cellcore: SimUnlockPhone %s\n", pin);
    locked = 1;
    return 0;
}
