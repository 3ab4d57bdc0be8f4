/* Stand-in for the USB I/O board and its driver DLL, USBIODLLDemo.dll: not the real driver.
   It exports the four functions that Form1 imports. Port 1 is a 4-bit latch that starts at F;
   nothing else is wired to its pins, so reading it gives the latch back.
   USBIO_BOARDS gives how many boards are connected (1 when unset), read at each GetNo call. */
#include <stdlib.h>

static unsigned char port1 = 0x0F;

unsigned char GetNo(void)
{
    const char *boards = getenv("USBIO_BOARDS");
    return boards ? (unsigned char)atoi(boards) : 1;
}

void P1Write(unsigned char newVal)
{
    port1 = newVal & 0x0F;
}

unsigned char P1WriteBit(unsigned char bit, int on)
{
    if (on)
        port1 |= 1 << bit;
    else
        port1 &= ~(1 << bit);
    port1 &= 0x0F;
    return port1;
}

unsigned char P1Read(void)
{
    return port1;
}
