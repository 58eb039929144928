/* Stands in for kernel32.dll's CreateFile as Sync.FileInUse calls it: only probes whether another process holds the file.
   In use = another process holds an fcntl/lockf lock (Mono's FileStream.Lock) or a flock lock on it; Mono's FileShare modes are per-process and not visible here. */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_SHARING_VIOLATION 32

/* Never creates the file; leaves errno 32 when the file is in use, else 0. Returns INVALID_HANDLE_VALUE: Mono cannot close an fd as a handle. */
intptr_t CreateFile(const char *name, unsigned access, unsigned share, void *security, unsigned mode, unsigned flags, void *template)
{
    int inUse = 0;
    int fd = open(name, O_RDONLY | O_CLOEXEC);
    if (fd >= 0)
    {
        struct flock lock = { .l_type = F_WRLCK, .l_whence = SEEK_SET, .l_start = 0, .l_len = 0 };
        if (fcntl(fd, F_GETLK, &lock) == 0 && lock.l_type != F_UNLCK)
            inUse = 1;
        else if (flock(fd, LOCK_EX | LOCK_NB) != 0)
            inUse = errno == EWOULDBLOCK;
        close(fd);
    }
    errno = inUse ? ERROR_SHARING_VIOLATION : 0;
    return -1;
}
