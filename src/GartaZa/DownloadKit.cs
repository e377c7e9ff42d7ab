/*
 * Downloads text or bytes from a URL and optionally writes them to a folder, which defaults to
 * LegendFileKit.GetFilePath() when none is given. The coroutine variants report through callbacks,
 * with null or false on failure, while GetTextFromUrl2 and DownloadResourceSync loop on the
 * calling thread until the request is done. Text saves join folder and fileName directly and
 * append ".txt", so the folder must end with a separator. GetFileFromUrl writes the name as given,
 * with no extension.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace GartaZa
{

    public class DownloadKit
    {
        private static void SaveTextFile(string content, string filePath, string fileName)
        {
            var path = filePath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Creates the folder if missing; WriteAllText overwrites any existing file with the
            // same name.
            File.WriteAllText(path + fileName + ".txt", content);
        }

        public static void SaveFile(string content, string filePath, string fileName)
        {
            SaveTextFile(content, filePath, fileName);
        }

        private static void SaveTextFile(byte[] content, string filePath, string fileName)
        {
            var path = filePath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Writes the downloaded bytes unchanged, still under a ".txt" name.
            File.WriteAllBytes(path + fileName + ".txt", content);
        }

        /// <summary>
        /// Runs only when started as a coroutine. Connection and protocol errors save nothing and
        /// send null to the callback one frame later. Any other result falls through and reads the
        /// response text.
        /// </summary>
        public static IEnumerator GetTextFromUrl(string url, string fileName,
            UnityAction<string> action = null, string savePath = null, bool isSave = true)
        {
            UnityWebRequest webRequest = UnityWebRequest.Get(url);
            yield return webRequest.SendWebRequest();

            if (webRequest.result == UnityWebRequest.Result.ConnectionError ||
                webRequest.result == UnityWebRequest.Result.ProtocolError)
            {
                yield return null;
                action?.Invoke(null);
                yield break;
            }

            string content = webRequest.downloadHandler.text;
            if (isSave)
            {
                if (savePath == null)
                {
                    savePath = LegendFileKit.GetFilePath();
                }

                SaveTextFile(content, savePath, fileName);
            }

            // Waits one frame after saving before the callback runs.
            yield return null;
            action?.Invoke(content);
        }

        public static IEnumerator GetTextFromUrl1(string url, string fileName,
            UnityAction<string> action = null, string savePath = null, bool isSave = true)
        {
            // Busy-waits on the main thread until the download finishes. On error nothing is saved
            // and the callback gets null.
            WWW www = new WWW(url);
            do
            {
            } while (!www.isDone);

            if (!string.IsNullOrEmpty(www.error))
            {
                yield return null;
                action?.Invoke(null);
                yield break;
            }

            if (isSave)
            {
                if (savePath == null)
                {
                    savePath = LegendFileKit.GetFilePath();
                }

                SaveTextFile(www.bytes, savePath, fileName);
            }

            yield return null;
            // The file receives the raw bytes, while the callback gets them decoded as UTF-8.
            action?.Invoke(Encoding.UTF8.GetString(www.bytes));
        }

        /// <summary>
        /// Returns only after the download loop ends and the callback has already been invoked; on
        /// error the callback gets null and nothing is saved.
        /// </summary>
        public static void GetTextFromUrl2(string url, string fileName, UnityAction<string> action = null,
            string savePath = null, bool isSave = true)
        {
            WWW www = new WWW(url);
            do
            {
            } while (!www.isDone);

            if (!string.IsNullOrEmpty(www.error))
            {
                action?.Invoke(null);
                return;
            }

            if (isSave)
            {
                if (savePath == null)
                {
                    savePath = LegendFileKit.GetFilePath();
                }

                SaveTextFile(www.bytes, savePath, fileName);
            }

            action?.Invoke(Encoding.UTF8.GetString(www.bytes));
        }

        public static IEnumerator GetFileFromUrl(string url, string fileName, UnityAction<bool> action)
        {
            UnityWebRequest webRequest = UnityWebRequest.Get(url);
            yield return webRequest.SendWebRequest();

            if (webRequest.result == UnityWebRequest.Result.ConnectionError ||
                webRequest.result == UnityWebRequest.Result.ProtocolError)
            {
                action?.Invoke(false);
                yield break;
            }

            byte[] bytesDate = webRequest.downloadHandler.data;
            string path = LegendFileKit.GetFilePath();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // FileInfo.Create overwrites an existing file at this path. The callback receives true
            // only after the bytes are written and the end of the frame is reached.
            var streamWriter = new FileInfo(path + fileName).Create();
            streamWriter.Write(bytesDate, 0, bytesDate.Length);
            streamWriter.Flush();
            streamWriter.Close();
            streamWriter.Dispose();
            yield return YieldConst.WaitForEndOfFrame;
            action?.Invoke(true);
        }



        /// <summary>
        /// Returns an empty string after logging on a connection or protocol error; otherwise it
        /// returns the body text, saved first when isSave is set. The using block disposes the
        /// request on both paths.
        /// </summary>
        public static string DownloadResourceSync(string url, string savePath, string fileName, bool isSave = true)
        {
            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {
                webRequest.SendWebRequest();

                // 等待下载完成
                do
                {
                } while (!webRequest.isDone);

                if (webRequest.result == UnityWebRequest.Result.ConnectionError ||
                    webRequest.result == UnityWebRequest.Result.ProtocolError)
                {
                    Debug.LogError("Error downloading resource: " + webRequest.error);
                    return "";
                }
                else
                {
                    // 文件写入部分
                    string content = webRequest.downloadHandler.text;
                    if (isSave)
                    {
                        if (savePath == null)
                        {
                            savePath = LegendFileKit.GetFilePath();
                        }

                        SaveTextFile(content, savePath, fileName);
                    }

                    return content;
                }
            }
        }
    }
}
