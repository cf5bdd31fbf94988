/* ioctl_shim.c - LD_PRELOAD shim for running the program (Mono SerialPort) on a socat pty.
 * Mono's SerialPort.Open() and RtsEnable set the modem lines with TIOCMGET/TIOCMSET/TIOCMBIS/
 * TIOCMBIC, and a baud rate outside its table with TIOCGSERIAL/TIOCSSERIAL; a pty refuses these
 * with ENOTTY. This wraps ioctl: it calls the real one and, only when that fails with ENOTTY for
 * one of those requests, reports success (TIOCMGET: 0 lines; TIOCGSERIAL: all fields 0).
 * Build: gcc -shared -fPIC -o libioctl_shim.so ioctl_shim.c -ldl
 * Use:   LD_PRELOAD=/path/to/libioctl_shim.so mono Program.exe */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <linux/serial.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC ||
         request == TIOCGSERIAL || request == TIOCSSERIAL)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        if (request == TIOCGSERIAL && arg)
            memset(arg, 0, sizeof(struct serial_struct));
        errno = 0;
        return 0;
    }
    return rc;
}
