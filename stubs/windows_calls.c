/*
 * STAND-IN: takes the place of the Windows console and window calls that Common.GUI.GUIUtil makes
 * (kernel32 AllocConsole, FreeConsole, AttachConsole; user32 GetForegroundWindow,
 * GetWindowThreadProcessId), which this system has no host for. Here the process already has its
 * console, so none is allocated, attached or freed, and the foreground window is this process's.
 * The build compiles this file into libkernel32.so and libuser32.so beside the exe.
 */
#include <unistd.h>

/* Fails, as on Windows for a process that already has a console. */
int AllocConsole(void)
{
	return 0;
}

/* Fails, as on Windows for a process that already has a console. */
int AttachConsole(int processId)
{
	return 0;
}

/* The console stays with the process that was started with it. */
int FreeConsole(void)
{
	return 1;
}

/* This process's own window is the one in front. */
void *GetForegroundWindow(void)
{
	return (void *)(long)getpid();
}

/* Gives this process's id; the process stands in for its one thread. */
unsigned int GetWindowThreadProcessId(void *window, int *processId)
{
	*processId = getpid();
	return (unsigned int)getpid();
}
