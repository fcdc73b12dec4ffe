/* Stand-in for the one function of Windows' User32 that Gy_BaseFun declares (Windows can't be had
 * here). The spreadsheet stand-in (stubs/Excel) runs as a process of its own, and the handle of its
 * window is that process's id: GetWindowThreadProcessId gives the process that owns the window and
 * returns the id of the thread that made it (the process's main thread, whose id on Linux is the
 * process id), or 0 with the id set to 0 when no such window (process) exists. The Mono dllmap in
 * DBUtility.exe.config maps User32.dll here. */
#include <errno.h>
#include <signal.h>
#include <stdint.h>
#include <sys/types.h>

int GetWindowThreadProcessId(void *hwnd, int *id)
{
    pid_t pid = (pid_t)(intptr_t)hwnd;
    int alive = pid > 0 && (kill(pid, 0) == 0 || errno == EPERM);
    if (id) *id = alive ? pid : 0;
    return alive ? pid : 0;
}
