/*
 * 替身：在 Linux 上代替 Windows 的 Kernel32.dll（QueryPerformanceCounter、QueryPerformanceFrequency）
 * 与 CA 厂商的 DelCertificates.dll（deleteReg）。各程序集旁的 .dll.config 用 dllmap 把它们指到本库。
 */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

/* 高精度计数：单调时钟的纳秒数 */
int QueryPerformanceCounter(long long *count)
{
    struct timespec ts;
    if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
    {
        return 0;
    }
    *count = (long long)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

/* 计数频率：每秒 10^9 次 */
int QueryPerformanceFrequency(long long *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}

/*
 * 清除证书：DelCertificates.dll 删除为当前用户导入的证书（Windows 上 CurrentUser 的 My 库）。
 * Mono 上这个库是用户配置目录（$XDG_CONFIG_HOME，否则 ~/.config）下的 .mono/certs/My，每个证书一个文件。
 * 删除其中全部证书：成功（或本来没有这个库）返回 1，否则返回 0
 */
int deleteReg(void)
{
    char dir[4096];
    char file[4096];
    const char *config = getenv("XDG_CONFIG_HOME");
    const char *home = getenv("HOME");
    DIR *store;
    struct dirent *entry;
    int result = 1;

    if (config != NULL && config[0] != '\0')
    {
        snprintf(dir, sizeof(dir), "%s/.mono/certs/My", config);
    }
    else if (home != NULL)
    {
        snprintf(dir, sizeof(dir), "%s/.config/.mono/certs/My", home);
    }
    else
    {
        return 0;
    }
    store = opendir(dir);
    if (store == NULL)
    {
        return errno == ENOENT ? 1 : 0;
    }
    while ((entry = readdir(store)) != NULL)
    {
        if (strcmp(entry->d_name, ".") == 0 || strcmp(entry->d_name, "..") == 0)
        {
            continue;
        }
        snprintf(file, sizeof(file), "%s/%s", dir, entry->d_name);
        if (unlink(file) != 0)
        {
            result = 0;
        }
    }
    closedir(store);
    return result;
}
