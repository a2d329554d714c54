/*
 * 替身：在 Linux 上代替 Windows 的 Kernel32.dll（QueryPerformanceCounter、QueryPerformanceFrequency）
 * 与 CA 厂商的 DelCertificates.dll（deleteReg）。各程序集旁的 .dll.config 用 dllmap 把它们指到本库。
 */
#include <time.h>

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

/* 清除 IE 证书缓存：Linux 上没有 IE 的证书缓存，没有要清除的，成功返回 */
int deleteReg(void)
{
    return 1;
}
