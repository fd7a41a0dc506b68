/* Serial shim, preloaded (LD_PRELOAD) into Mono when the program talks to the programmer
 * stand-in (stubs/xprog_device.py) on a pseudo-terminal. It makes Mono's SerialPort behave as a
 * real port under .NET does, the project's code staying as it is:
 *  - the modem-line ioctls (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) that a pty refuses with ENOTTY
 *    succeed, TIOCMGET reporting no line set, so SerialPort.Open() works;
 *  - poll of one pty for input with an infinite timeout and nothing to read returns at once, so
 *    ReadExisting() returns "" instead of blocking for ever.
 * Build: gcc -shared -fPIC -o serialshim.so serialshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = dlsym(RTLD_NEXT, "ioctl");
	int r = real_ioctl(fd, request, arg);
	if (r < 0 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET ||
					  request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return r;
}

static int is_pty(int fd)
{
	struct stat st;
	return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) &&
	       major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int poll(struct pollfd *fds, nfds_t nfds, int timeout)
{
	static int (*real_poll)(struct pollfd *, nfds_t, int);
	int pending;
	if (!real_poll)
		real_poll = dlsym(RTLD_NEXT, "poll");
	if (nfds == 1 && timeout < 0 && (fds[0].events & POLLIN) && is_pty(fds[0].fd) &&
	    ioctl(fds[0].fd, FIONREAD, &pending) == 0 && pending == 0) {
		fds[0].revents = POLLIN;
		return 1;
	}
	return real_poll(fds, nfds, timeout);
}
