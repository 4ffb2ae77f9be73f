/*
 * Stand-in for the FTD2XX driver, the dual-channel FTDI USB adapter and the TDA5230 behind it,
 * so that NewTDAExplorer runs where none of them can be had. It is not the vendor's driver: it
 * exports only the FT_ and FT_W32_ calls that the program makes and acts as a board with one
 * TDA5230 would. Channel A runs the MPSSE commands that TDACom sends to the chip's SPI port,
 * channel B carries the chip's interrupt line.
 *
 * Radio: while CHIP_MODE holds a receive mode, the FIFO is empty and 300 ms passed since the
 * last message came or was read out, the next line of the file named by TDA5230_RX (hex bytes)
 * goes into the FIFO and sets IS bit 0; unless IM masks it, that raises the interrupt line
 * (EV_RING on channel B).
 *
 * Built by NewTDAExplorer.csproj: gcc -shared -fPIC -o libftd2xx.so ftd2xx.c -lpthread
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define FT_OK 0
#define FT_INVALID_HANDLE 1
#define FT_OPEN_BY_SERIAL_NUMBER 1
#define EV_RING 0x100

#define CHIP_MODE 0x01
#define IM 0x02
#define IS 0x03

#define PIN_NCS 0x08
#define PIN_RESET 0x10

typedef struct
{
    unsigned int Flags, Type, ID, LocId;
    char SerialNumber[16];
    char Description[64];
    void *ftHandle;
} FT_DEVICE_LIST_INFO_NODE;

static const char *serials[2] = { "TDA0001A", "TDA0001B" };
static const char *descriptions[2] = { "TDA5230 A", "TDA5230 B" };
static int channel[2];                  /* a handle is the address of its channel */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* adapter */
static int mpsse;                       /* channel A is in MPSSE mode */
static unsigned char pins = PIN_NCS | PIN_RESET;
static unsigned char rx[4096];          /* bytes clocked in, waiting for FT_Read */
static unsigned int rx_len;
static unsigned int comm_mask;          /* events that channel B reports */
static int ring;                        /* interrupt raised, not yet reported */

/* chip */
static unsigned char regs[256];
static unsigned char spi[8];            /* bytes of the current frame, NCS low */
static unsigned int spi_len;
static unsigned char out[5];            /* bytes the chip shifts out next */
static unsigned int out_len, out_pos;
static unsigned char fifo[32];
static unsigned int fifo_len, fifo_pos;

/* radio */
static double last_message;            /* monotonic seconds, far from 0 */
static FILE *feed;
static char feed_path[4096];

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static void radio(void)
{
    char line[1024];
    char *p = line;
    unsigned int value;
    int n;
    const char *path = getenv("TDA5230_RX");

    if ((regs[CHIP_MODE] != 1 && regs[CHIP_MODE] != 2) || fifo_len > 0 || path == NULL
        || now() - last_message < 0.3)
        return;
    if (feed == NULL || strcmp(path, feed_path) != 0)
    {
        if (feed != NULL)
            fclose(feed);
        snprintf(feed_path, sizeof feed_path, "%s", path);
        feed = fopen(path, "r");
    }
    if (feed == NULL || fgets(line, sizeof line, feed) == NULL)
        return;
    while (fifo_len < sizeof fifo && sscanf(p, "%x%n", &value, &n) == 1)
    {
        fifo[fifo_len++] = (unsigned char)value;
        p += n;
    }
    if (fifo_len == 0)
        return;
    fifo_pos = 0;
    last_message = now();
    regs[IS] |= 0x01;
    if (!(regs[IM] & 0x01))
        ring = 1;
}

/* Each exported call takes the lock and gives the radio its chance. */
static void enter(void)
{
    pthread_mutex_lock(&lock);
    radio();
}

static void leave(void)
{
    pthread_mutex_unlock(&lock);
}

static void chip_reset(void)
{
    memset(regs, 0, sizeof regs);
    spi_len = out_len = out_pos = 0;
    fifo_len = fifo_pos = 0;
    ring = 0;
}

/* One byte from the adapter into the chip's SPI port. */
static void chip_in(unsigned char b)
{
    unsigned int n;

    if (spi_len < sizeof spi)
        spi[spi_len++] = b;
    if (spi[0] == 0x02 && spi_len == 3)
    {
        if (spi[1] != IS)               /* the status register is read-only */
            regs[spi[1]] = spi[2];
    }
    else if (spi[0] == 0x03 && spi_len == 2)
    {
        out[0] = regs[spi[1]];
        out_len = 1;
        out_pos = 0;
        if (spi[1] == IS)
            regs[IS] = 0;
    }
    else if (spi[0] == 0x04 && spi_len == 1)
    {
        n = fifo_len - fifo_pos;
        if (n > 4)
            n = 4;
        memset(out, 0, sizeof out);
        memcpy(out, fifo + fifo_pos, n);
        out[4] = (unsigned char)(8 * n);
        out_len = 5;
        out_pos = 0;
        fifo_pos += n;
        if (fifo_pos == fifo_len)       /* read out: the next message comes 300 ms later */
        {
            fifo_len = fifo_pos = 0;
            last_message = now();
        }
    }
}

static unsigned char chip_out(void)
{
    return out_pos < out_len ? out[out_pos++] : 0;
}

static int selected(void)
{
    return !(pins & PIN_NCS) && (pins & PIN_RESET);
}

static void set_pins(unsigned char value)
{
    pins = value;
    if (!(pins & PIN_RESET))
        chip_reset();
    if (pins & PIN_NCS)
        spi_len = out_len = out_pos = 0;
}

/* Runs the MPSSE commands that TDACom sends; stops at any other opcode. */
static void run_mpsse(const unsigned char *b, unsigned int n)
{
    unsigned int i = 0, len, k;

    while (i < n)
    {
        switch (b[i])
        {
        case 0x80:                      /* low pins: value, direction */
            if (i + 2 >= n)
                return;
            set_pins(b[i + 1]);
            i += 3;
            break;
        case 0x86:                      /* clock divisor */
            i += 3;
            break;
        case 0x11:                      /* bytes out: length - 1, then the data */
            if (i + 2 >= n)
                return;
            len = (b[i + 1] | (b[i + 2] << 8)) + 1;
            for (k = 0; k < len && i + 3 + k < n; k++)
                if (selected())
                    chip_in(b[i + 3 + k]);
            i += 3 + len;
            break;
        case 0x20:                      /* bytes in: length - 1 */
            if (i + 2 >= n)
                return;
            len = (b[i + 1] | (b[i + 2] << 8)) + 1;
            for (k = 0; k < len && rx_len < sizeof rx; k++)
                rx[rx_len++] = selected() ? chip_out() : 0xFF;
            i += 3;
            break;
        case 0x87:                      /* send immediate */
            i += 1;
            break;
        default:
            return;
        }
    }
}

unsigned int FT_CreateDeviceInfoList(unsigned int *lpdwNumDevs)
{
    *lpdwNumDevs = 2;
    return FT_OK;
}

unsigned int FT_GetDeviceInfoList(FT_DEVICE_LIST_INFO_NODE *pDest, unsigned int *lpdwNumDevs)
{
    int i;

    memset(pDest, 0, 2 * sizeof *pDest);
    for (i = 0; i < 2; i++)
    {
        strcpy(pDest[i].SerialNumber, serials[i]);
        strcpy(pDest[i].Description, descriptions[i]);
    }
    *lpdwNumDevs = 2;
    return FT_OK;
}

void *FT_W32_CreateFile(const char *lpszName, unsigned int dwAccess, unsigned int dwShareMode,
    void *lpSecurityAttributes, unsigned int dwCreate, unsigned int dwAttrsAndFlags, void *hTemplate)
{
    int i;

    if (dwAttrsAndFlags & FT_OPEN_BY_SERIAL_NUMBER)
        for (i = 0; i < 2; i++)
            if (strcmp(lpszName, serials[i]) == 0)
                return &channel[i];
    return (void *)-1;                  /* INVALID_HANDLE_VALUE */
}

int FT_W32_CloseHandle(void *ftHandle)
{
    if (ftHandle == &channel[0])
        mpsse = 0;
    return ftHandle == &channel[0] || ftHandle == &channel[1];
}

unsigned int FT_SetBitMode(void *ftHandle, unsigned char ucMask, unsigned char ucEnable)
{
    if (ftHandle != &channel[0])
        return FT_INVALID_HANDLE;
    mpsse = (ucEnable == 0x02);
    return FT_OK;
}

unsigned int FT_Write(void *ftHandle, void *lpBuffer, unsigned int dwBytesToWrite, unsigned int *lpBytesWritten)
{
    if (ftHandle != &channel[0])
        return FT_INVALID_HANDLE;
    enter();
    if (mpsse)
        run_mpsse(lpBuffer, dwBytesToWrite);
    *lpBytesWritten = dwBytesToWrite;
    leave();
    return FT_OK;
}

unsigned int FT_GetQueueStatus(void *ftHandle, unsigned int *lpdwAmountInRxQueue)
{
    if (ftHandle != &channel[0])
        return FT_INVALID_HANDLE;
    enter();
    *lpdwAmountInRxQueue = rx_len;
    leave();
    return FT_OK;
}

unsigned int FT_Read(void *ftHandle, void *lpBuffer, unsigned int dwBytesToRead, unsigned int *lpBytesReturned)
{
    unsigned int n;

    if (ftHandle != &channel[0])
        return FT_INVALID_HANDLE;
    enter();
    n = dwBytesToRead < rx_len ? dwBytesToRead : rx_len;
    memcpy(lpBuffer, rx, n);
    memmove(rx, rx + n, rx_len - n);
    rx_len -= n;
    *lpBytesReturned = n;
    leave();
    return FT_OK;
}

int FT_W32_SetCommMask(void *ftHandle, unsigned int ulEventMask)
{
    if (ftHandle != &channel[1])
        return 0;
    enter();
    comm_mask = ulEventMask;
    leave();
    return 1;
}

/* Returns EV_RING once the interrupt line was raised, else event 0 after about a second. */
int FT_W32_WaitCommEvent(void *ftHandle, unsigned int *lpdwEvent, void *lpOverlapped)
{
    int i;

    if (ftHandle != &channel[1])
        return 0;
    *lpdwEvent = 0;
    for (i = 0; i < 100; i++)
    {
        enter();
        if (ring && (comm_mask & EV_RING))
        {
            ring = 0;
            *lpdwEvent = EV_RING;
            leave();
            return 1;
        }
        leave();
        usleep(10000);
    }
    return 1;
}
