/* Stands in for a real serial port's modem lines: an LD_PRELOAD library that answers the four
   TIOCM* ioctls which fail on a pty (ENOTTY), so Mono's SerialPort can open the stand-in printer's
   pty. Every other ioctl, and these four where the real call works, go to the real ioctl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long req, ...)
{
   static int (*real)(int, unsigned long, ...);
   va_list ap;
   va_start(ap, req);
   int *arg = va_arg(ap, int *);
   va_end(ap);
   if (!real)
      real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
   int r = real(fd, req, arg);
   if (r == 0 || (errno != ENOTTY && errno != EINVAL)
       || (req != TIOCMGET && req != TIOCMSET && req != TIOCMBIS && req != TIOCMBIC))
      return r;
   if (req == TIOCMGET) *arg = lines;
   else if (req == TIOCMSET) lines = *arg;
   else if (req == TIOCMBIS) lines |= *arg;
   else lines &= ~*arg;
   return 0;
}
