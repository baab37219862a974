/*
 * Declares kernel32 entry points and matching structures for system directory, CPU, memory and
 * time queries. It also exposes the machine's total physical memory through one lazily created
 * shared instance. The first read of HarcCheck_Instance runs the constructor, which queries memory
 * once and caches the byte count; MemSize reports that count in megabytes.
 */
using System.Text;
using System.Runtime.InteropServices;
using UnityEngine;

public class HardCheck
{

    //CPU结构体信息
    public struct CPU_INFO
    {
        public uint dwOemId; //CPU的平台ID
        public uint dwPageSize; //页面大小和加锁粒度
        public uint lpMinimumApplicationAddress; //指向应用程序和DLL的最低内存地址的指针
        public uint lpMaximumApplicationAddress; //指向应用程序和DLL的最高内存地址的指针
        public uint dwActiveProcessorMask; //处理器掩码
        public uint dwNumberOfProcessors; //CPU个数
        public uint dwProcessorType; //CPU类型
        public uint dwAllocationGranularITy; //为virtualAlloc内部保留的块大小
        public uint dwProcessorLevel; //CPU系列信息，依赖于系列。
        public uint dwProcessorRevision; //CPU修订信息,依赖于系列
    }

    //内存结构体信息
    public struct MEMORY_INFO
    {
        public uint dwLength; //MEMORYSTATUS结构体大小
        public uint dwMemoryLoad; //占有物理内存的百分比0
        public uint dwTotalPhys; //物理内存的总大小
        public uint dwAvailPhys; //可用的物理内存值
        public uint dwTotalPageFile; //交换文件总大小
        public uint dwAvailPageFile; //可用的交换文件
        public uint dwTotalVirtual; //总共的虚拟内存值
        public uint dwAvailVirtual; //可用的虚拟内存值
    }

    //系统时间
    public struct SYSTEMTIME_INFO
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// The caller supplies a StringBuilder with enough capacity and passes that capacity as count;
    /// the directory path is written into it.
    /// </summary>
    [DllImport("kernel32 ")]
    public static extern void GetWindowsDirectory(StringBuilder WinDir, int count);

    [DllImport("kernel32 ")]
    public static extern void GetSystemDirectory(StringBuilder SysDir, int count);

    [DllImport("kernel32 ")]
    public static extern void GetSystemInfo(ref CPU_INFO cpuinfo);
    [DllImport("kernel32 ")]
    public static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);
    /// <summary>
    /// Private overload taking the native-width structure; the constructor calls this one rather
    /// than the public uint version.
    /// </summary>
    [DllImport("kernel32 ")]
    private static extern void GlobalMemoryStatus(ref MEMORY_STATUS_NATIVE meminfo);

    //与本机布局一致的内存结构体（SIZE_T字段随指针宽度变化）
    private struct MEMORY_STATUS_NATIVE
    {
        public uint dwLength;
        public uint dwMemoryLoad;
        public System.UIntPtr dwTotalPhys;
        public System.UIntPtr dwAvailPhys;
        public System.UIntPtr dwTotalPageFile;
        public System.UIntPtr dwAvailPageFile;
        public System.UIntPtr dwTotalVirtual;
        public System.UIntPtr dwAvailVirtual;
    }
    [DllImport("kernel32 ")]
    public static extern void GetSystemTime(ref SYSTEMTIME_INFO stinfo);

    private ulong memsize;//物理内存大小（byte）
    private static HardCheck _hardcheck;
    public HardCheck()
    {
        MEMORY_STATUS_NATIVE minfo = new MEMORY_STATUS_NATIVE();
        GlobalMemoryStatus(ref minfo);
        // ToUInt64 widens the pointer-sized field so it fits memsize in both 32- and 64-bit
        // processes.
        memsize = minfo.dwTotalPhys.ToUInt64();
        // Logged in whole megabytes through integer division; for example, 8589934592 bytes logs
        // as 8192M.
        Common.Log("物理内存：" + memsize / 1024 / 1024 + "M");
    }
    public static HardCheck HarcCheck_Instance
    {
        get
        {
            // Created on first access and reused afterwards, so physical memory is measured only
            // once per process.
            if (_hardcheck == null)
            {
                _hardcheck = new HardCheck();
            }
            return _hardcheck;
        }
    }
    public double MemSize
    {
        get
        {
            // Dividing as double keeps fractions; for example, 1074266112 bytes gives 1024.5.
            return ((double)memsize / 1024 / 1024);
        }
    }
}
