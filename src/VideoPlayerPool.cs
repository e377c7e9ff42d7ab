/*
 * Keeps a fixed set of VideoPlayer objects under one parent, handing them out from a queue and
 * tracking loaned ones in a set. Init builds the players and must run before GetPlayer.
 * ReturnPlayer resets a loaned player and queues it again, and DisposeAll destroys both groups.
 */
using UnityEngine;
using UnityEngine.Video;
using System.Collections.Generic;

public class VideoPlayerPool
{
    GameObject parent;
    private static VideoPlayerPool _instance;
    public static VideoPlayerPool Instance => _instance ??= new VideoPlayerPool();

    // 可用播放器队列
    private readonly Queue<VideoPlayer> pool = new();
    private int maxCount = 8;
    
    // 正在使用的播放器集合
    private readonly HashSet<VideoPlayer> inUsePlayers = new();

    private VideoPlayerPool() { } // 单例模式

    // 初始化播放器池
    public void Init(GameObject parentObj, int maxPoolCount)
    {
        this.parent = parentObj;
        maxCount = maxPoolCount;
        foreach (var player in pool)
        {
            if (player != null)
            {
                Object.Destroy(player.gameObject);
            }
        }
        pool.Clear();
        inUsePlayers.Clear();

        for (int i = 0; i < maxCount; i++)
        {
            GameObject go = new GameObject($"VideoPlayer_{i}");
            go.transform.SetParent(parent.transform);
            VideoPlayer player = go.AddComponent<VideoPlayer>();
            player.playOnAwake = false;
            player.renderMode = VideoRenderMode.RenderTexture;
            player.name = $"VideoPlayer_{i}";
            pool.Enqueue(player);
        }
    }

    // 获取播放器
    public VideoPlayer GetPlayer()
    {
        // When every player is on loan, GetPlayer returns null, so callers must check the result.
        if (pool.Count == 0)
        {
            maxCount++;
            Debug.Log("RendererList----VideoPlayerPool空了，分配第 "+maxCount+" 个播放器");

            return null;
        }

        VideoPlayer player = pool.Dequeue();
        inUsePlayers.Add(player); // 加入使用集合
        player.gameObject.SetActive(true);
        return player;
    }

    // 归还播放器
    public void ReturnPlayer(VideoPlayer player)
    {
       if (player == null)
           return;

       // Only players found in the loan set are reset and requeued, so returning the same player
       // twice logs a warning instead of queuing it twice.
       if (inUsePlayers.Contains(player)) // 确保归还的播放器是从池中分配的
       {
           player.Stop();
           player.clip = null;

           // 释放并清理RenderTexture绑定
           if (player.targetTexture != null)
           {
               // The player's RenderTexture is released and destroyed here, so callers must not
               // keep using that texture after returning the player.
               player.targetTexture.Release();
               Object.Destroy(player.targetTexture);
               player.targetTexture = null;
           }

           player.gameObject.SetActive(false);

           inUsePlayers.Remove(player); // 从使用集合中移除
           pool.Enqueue(player); // 重新加入池中
       }
       else
       {
           Debug.LogWarning("尝试归还未被分配的播放器");
       }
    }

    // 清理池（在程序退出时调用）
    public void DisposeAll()
    {
        foreach (var player in pool)
        {
            if (player != null)
            {
                Object.Destroy(player.gameObject);
            }
        }

        foreach (var player in inUsePlayers)
        {
            if (player != null)
            {
                Object.Destroy(player.gameObject);
            }
        }

        pool.Clear();
        inUsePlayers.Clear();
    }
}
