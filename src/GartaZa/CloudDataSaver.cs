/*
 * Uploads the player's save JSON and its version through NetApi. It logs the attempt and, when not
 * quitting, also logs the result.
 */
using PrivoVel.Common.Helper;
using PrivoVel.NetKit;
using UnityEngine;

namespace GartaZa
{
    public class CloudDataSaver
    {
        public static void UpdateData(string json, long version, bool onQuit)
        {
            Log.Info("CloudDataSaver", $"最新数据版本: {version}, onQuit: {onQuit}" + " ,数据: " + json, true); 
            // The log above runs even for null JSON, but nothing is uploaded then.
            if (json == null) return;
            
            // On quit the upload is sent without a result callback, so no success or failure is
            // logged.
            if (onQuit)
            {
                NetApi.UploadPlayerDataUpdate(version, json);
            }
            else
            {
                NetApi.UploadPlayerDataUpdate(version, json, result =>
                {
                    if (result)
                    {
                        Log.Info("CloudDataSaver", $"最新数据版本: {version} ,更新成功", true);
                    }
                    else
                    {
                        Log.Warning("CloudDataSaver", $"最新数据版本: {version} ,更新失败", true);
                    }
                });
            }
        }
    }
}
