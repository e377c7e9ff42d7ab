/*
 * Unloads unused assets and forces a garbage collection whenever CleanMemoryMonitor is called
 * after the interval set by StartMemoryMonitor.
 */
using System;
using UnityEngine;

public static class MemoryManager{
    static long timeConfig;
    
    /// <summary>
    /// checkInterval is in minutes, so the default 600 puts the next clean 36000 seconds ahead.
    /// </summary>
    public static void StartMemoryMonitor(int checkInterval = 600){
        timeConfig = checkInterval;
        SetTime();
    }
    
    static void SetTime()
    {
        nextCleanTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds()+timeConfig * 60;
    }

    public static void CleanMemoryMonitor(){
        if (DateTimeOffset.UtcNow.ToUnixTimeSeconds() > nextCleanTime)
        {
            SetTime();
            Resources.UnloadUnusedAssets();
            GC.Collect();
            Debug.Log("[MemoryManager] 内存清理完成");
        }
    }

    private static long nextCleanTime = 600;
}
