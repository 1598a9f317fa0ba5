/* Stand-in for the three functions of Windows' kernel32 that AppScope calls. Mono loads it in
   kernel32.dll's place through the dllmap in MyLocator2.exe.config. */
#include <stdlib.h>
#include <string.h>

/* The Windows LCID of each language code that a LANG value such as de_DE.UTF-8 starts with. */
static const struct { const char *code; unsigned short lcid; } languages[] = {
    { "zh_TW", 0x0404 }, { "zh_HK", 0x0404 }, { "zh", 0x0804 }, { "cs", 0x0405 }, { "da", 0x0406 },
    { "de", 0x0407 }, { "el", 0x0408 }, { "en", 0x0409 }, { "es", 0x0C0A }, { "fi", 0x040B },
    { "fr", 0x040C }, { "hu", 0x040E }, { "it", 0x0410 }, { "ja", 0x0411 }, { "ko", 0x0412 },
    { "nl", 0x0413 }, { "nb", 0x0414 }, { "no", 0x0414 }, { "pl", 0x0415 }, { "pt_BR", 0x0416 },
    { "pt", 0x0816 }, { "ro", 0x0418 }, { "ru", 0x0419 }, { "hr", 0x041A }, { "sr", 0x081A },
    { "sv", 0x041D }, { "tr", 0x041F }, { "sl", 0x0424 }, { "lt", 0x0427 }
};

/* The LCID of the user's language, from LC_ALL, LC_MESSAGES or LANG; English when none fits. */
unsigned short GetUserDefaultUILanguage(void)
{
    const char *names[] = { "LC_ALL", "LC_MESSAGES", "LANG" };
    for (size_t n = 0; n < sizeof names / sizeof names[0]; ++n) {
        const char *value = getenv(names[n]);
        if (value == NULL || *value == '\0')
            continue;
        for (size_t i = 0; i < sizeof languages / sizeof languages[0]; ++i)
            if (strncmp(value, languages[i].code, strlen(languages[i].code)) == 0)
                return languages[i].lcid;
        break;
    }
    return 0x0409;
}

/* The thread's locale plays no part here: the program takes its texts from its own table. */
int SetThreadLocale(unsigned int locale)
{
    (void)locale;
    return 1;
}

/* No resource library is ever loaded, so there is nothing to free. */
int FreeLibrary(void *module)
{
    (void)module;
    return 1;
}
