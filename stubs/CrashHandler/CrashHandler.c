/*
 * Stand-in for ZaldeMex.CrashHandler.exe, the product's watchdog program that ships beside
 * ZaldeMex.DesktopApp.exe (a separate program, not in the repository).
 *
 * The program's callers (CustomApplicationContext.StartCrashHandler / StopCrashHandler) start it from the
 * program's folder when no process of that name is running, and kill it by name. The stand-in stays
 * alive as long as the process that started it and exits when that process is gone; it restarts nothing.
 *
 * Native (built with gcc): Mono lists a running native program under its file name, which the callers'
 * lookup by process name needs (a managed .exe run by Mono is listed as "mono-sgen").
 */
#include <unistd.h>

int main(void)
{
    pid_t parent = getppid();

    /* the parent's end re-parents this process */
    while (getppid() == parent)
        sleep(1);

    return 0;
}
