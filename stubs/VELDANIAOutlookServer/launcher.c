/* Stands in for the Outlook program file that DalveMex's Launcher starts and watches by the name
   VELDANIAOutlookServer: runs "mono <this file's path>.exe args..." as a child under this process's own
   name, so Process.GetProcessesByName finds it under Mono, and ends with it. */
#include <signal.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/prctl.h>
#include <sys/wait.h>

int main(int argc, char **argv)
{
    char sExe[4096];
    ssize_t n = readlink("/proc/self/exe", sExe, sizeof(sExe) - 5);
    if (n < 0) return 127;
    strcpy(sExe + n, ".exe");

    char **args = calloc(argc + 2, sizeof(char *));
    args[0] = "mono";
    args[1] = sExe;
    for (int i = 1; i < argc; i++) args[i + 1] = argv[i];

    pid_t pid = fork();
    if (pid == 0)
    {
        prctl(PR_SET_PDEATHSIG, SIGTERM);
        execvp("mono", args);
        _exit(127);
    }
    int st;
    waitpid(pid, &st, 0);
    return WIFEXITED(st) ? WEXITSTATUS(st) : 1;
}
