/* Stand-in for the Windows calls that the programs make and Mono lacks: kernel32's AttachConsole
 * (PerseoCmd) and user32's RegisterWindowMessage and PostMessage (PerseoGui). The build makes
 * libkernel32.so and libuser32.so of this one file beside the programs, where Mono finds them. */

/* The process keeps the console it has. */
int AttachConsole(int process_id)
{
    return 0;
}

/* The same name always gives the same message number, in the range 0xC000-0xFFFF. */
int RegisterWindowMessage(const char *name)
{
    unsigned int hash = 5381;
    while (name != 0 && *name)
        hash = hash * 33 + (unsigned char)*name++;
    return 0xC000 + (int)(hash % 0x4000);
}

/* There are no other windows to tell: the message counts as posted. */
int PostMessage(void *window, int message, void *wparam, void *lparam)
{
    return 1;
}
