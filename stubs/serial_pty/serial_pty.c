/* Stand-in for the modem lines of a serial port, for a pty that takes the place of the cable.
 * Preloaded (LD_PRELOAD), it wraps ioctl: a modem-line request (TIOCMGET, TIOCMSET, TIOCMBIS,
 * TIOCMBIC) that the real ioctl refuses is answered with success, TIOCMGET with no line set, so
 * that Mono's SerialPort.Open can set DTR and RTS on a pty. Every other call goes to the real
 * ioctl untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == 0)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
        }
        result = 0;
    }
    return result;
}
