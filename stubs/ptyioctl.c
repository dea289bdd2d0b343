/* Part of the relay board stand-in: preloaded with LD_PRELOAD, it lets Mono use the
   pseudo-terminal of stubs/relay.sh as a serial port. TIOCMGET and TIOCMSET, which a
   pseudo-terminal refuses with ENOTTY, answer 0; every ioctl goes to the real one first. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*realIoctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!realIoctl)
    {
        realIoctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    int result = realIoctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        return 0;
    }
    return result;
}

/* The stand-in takes each frame as it is written, but the pseudo-terminal keeps the bytes
   until socat reads them, so the flush of DiscardOutBuffer right after the lock frame would drop
   that frame at random. Here it answers 0 and drops nothing. */
int tcflush(int fd, int queue)
{
    return 0;
}
