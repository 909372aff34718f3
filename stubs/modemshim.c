/*
 * Stand-in helper for the display chain stub, not part of the program: Mono's SerialPort asks a
 * port for its modem lines (TIOCMGET and friends), which a pseudo-terminal does not have, so
 * Open() fails there. Loaded with LD_PRELOAD, this answers those four requests with success
 * (all lines up) when the real ioctl says ENOTTY; every other call goes through unchanged.
 *   gcc -shared -fPIC -o modemshim.so modemshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg) *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return r;
}
