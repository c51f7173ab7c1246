/* Stand-in for a USB serial adapter's modem lines, for the device stand-in's pseudo-terminal.
 * Mono's SerialPort reads and sets the modem lines (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC), which
 * a Linux pty refuses with ENOTTY. Loaded with LD_PRELOAD, this answers those four requests
 * itself when the kernel refuses them, and passes every other ioctl on.
 * Build: gcc -shared -fPIC -O2 -o libptymodem.so ptymodem.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && arg)
    {
        int *bits = (int *)arg;
        switch (request)
        {
        case TIOCMGET: *bits = lines; return 0;
        case TIOCMSET: lines = *bits; return 0;
        case TIOCMBIS: lines |= *bits; return 0;
        case TIOCMBIC: lines &= ~*bits; return 0;
        }
    }
    return rc;
}
