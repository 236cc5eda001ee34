/*
 * Stand-in for the modem-control lines (RTS, DTR, CTS, ...) of a real serial port, for the tests' socat pty pairs.
 * A pseudo-terminal has no such lines: Linux refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC on it, and Mono's
 * SerialPort.Open fails on them. Preloaded (LD_PRELOAD), this ioctl answers those requests on a terminal that refuses
 * them, keeping each descriptor's lines; every other call is the real ioctl's.
 * Build: gcc -shared -fPIC -o serialpty.so serialpty.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[4096];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    int *arg, result, error;

    va_start(args, request);
    arg = va_arg(args, int *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == 0 || fd < 0 || fd >= 4096 ||
        (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC))
        return result;
    error = errno;
    if (!isatty(fd)) {
        errno = error;
        return result;
    }
    if (request == TIOCMGET)
        *arg = lines[fd];
    else if (request == TIOCMSET)
        lines[fd] = *arg;
    else if (request == TIOCMBIS)
        lines[fd] |= *arg;
    else
        lines[fd] &= ~*arg;
    return 0;
}
