/*
 * Downloads markdown documents by key, splits them into heading-led sections, converts each
 * section to UBB at a chosen font size, and renders the sections as FairyGUI rich-text fields.
 * LoadText registers a MarkdownData in MarkdownDataMgr and starts Download. GetText and
 * ShowAsRichText then use State to answer at once, queue on OnComplete while a download is
 * running, or retry after a failure. Download invokes and then clears the queued callbacks.
 * Changing the text size regenerates the UBB sections from the stored markdown sections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FairyGUI;
using Newtonsoft.Json;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using UnityEngine;
using UnityEngine.Networking;

namespace PrivoVel.MarkdownKit
{
    public class MarkdownKit : SingletonMonoBehaviour<MarkdownKit>
    {
        /// <summary>
        /// A duplicate key logs a warning and keeps the first entry and download; textSize becomes
        /// the initial BaseSize.
        /// </summary>
        public void LoadText(string key, string url, int textSize = 40)
        {
            var data = new MarkdownData
            {
                Url = url,
                BaseSize = textSize
            };

            if (!MarkdownDataMgr.TryAdd(key, data))
            {
                Log.MarkdownKit.Warning($"{key} 已加载，请勿重复加载！！！");
                return;
            }

            StartCoroutine(Download(data));
        }

        /// <summary>
        /// An unknown key returns without calling onComplete, and in the None state the callback is
        /// dropped.
        /// </summary>
        public void GetText(string key, Action<bool, List<string>> onComplete, int textSize = 40)
        {
            if (!MarkdownDataMgr.TryGetValue(key, out var data))
            {
                Log.MarkdownKit.Warning($"{key} 未初始化，请加载后重试");
                return;
            }

            // Resizing before dispatch makes a Complete document answer with sections converted at
            // the requested size.
            SetMarkdownTextSize(data, textSize);
            switch (data.State)
            {
                case MarkdownTextState.None:
                    break;
                case MarkdownTextState.Complete:
                    onComplete?.Invoke(true, data.RichTextList);
                    break;
                case MarkdownTextState.Downloading:
                    data.OnComplete += onComplete;
                    break;
                // After a failed download the callback is queued and the download restarts with
                // the same URL.
                case MarkdownTextState.Exception:
                    data.OnComplete += onComplete;
                    StartCoroutine(Download(data));
                    break;
            }
        }

        /// <summary>
        /// 使用合集创建一个自定义RichText，但需要保证只要显示出来该RichText就必然有内容（此方案为了能够自定义 RichText，所以加载出md文件的数据后，再创建的 RichText 组件，存在 RichText 组件也存在但数据没有的情况发生）
        /// </summary>
        /// <param name="parent">RichText 的父级</param>
        /// <param name="key">文本key</param>
        /// <param name="color">文本字体颜色</param>
        /// <param name="callback">回调，返回的bool为true时才会显示；最后一个参数为加载的状态：第一次为Downloading，第二次为Complete / Exception</param>
        /// <param name="textSize">文本字体大小</param>
        public void ShowAsRichText(GComponent parent, string key,
            Color color, Action<bool, MarkdownTextState> callback,
            int textSize = -1)
        {
            // callback is first invoked with true and the current state, then again from
            // OnLoadData when a queued download finishes, as described in the summary.
            if (parent == null || parent.isDisposed)
            {
                Log.MarkdownKit.Warning($"parent 是无效的");
                return;
            }

            if (!MarkdownDataMgr.TryGetValue(key, out var data))
            {
                Log.MarkdownKit.Error("未加载 " + key + "的数据");
                callback?.Invoke(false, MarkdownTextState.None);
                return;
            }

            // Show ignores its list argument; it re-applies textSize and adds one field per entry
            // of data.RichTextList.
            void Show(List<string> list)
            {
                if (parent == null || parent.isDisposed)
                {
                    Log.MarkdownKit.Warning($"parent 是无效的");
                    return;
                }

                SetMarkdownTextSize(data, textSize);
                foreach (var s in data.RichTextList)
                {
                    var mdWorkTaskComponent = new GRichTextField();
                    mdWorkTaskComponent.UBBEnabled = true;
                    // Width follows the parent and height starts at 0, growing to fit the text
                    // through Height auto-size; the width relation then ties the field to the
                    // root's width.
                    mdWorkTaskComponent.SetSize(parent.size.x, 0);
                    mdWorkTaskComponent.color = color;
                    // With the default textSize of -1, SetMarkdownTextSize keeps BaseSize
                    // unchanged, so the size set at load time is used.
                    mdWorkTaskComponent.textFormat.size = data.BaseSize;
                    mdWorkTaskComponent.autoSize = AutoSizeType.Height;
                    mdWorkTaskComponent.AddRelation(GRoot.inst, RelationType.Width);
                    mdWorkTaskComponent.text = s;
                    parent.AddChild(mdWorkTaskComponent);
                }
            }

            // Reports the result together with the state at completion time (Complete or
            // Exception), and builds the fields only on success.
            void OnLoadData(bool result, List<string> list)
            {
                callback?.Invoke(result, data.State);
                if (result)
                    Show(list);
            }

            switch (data.State)
            {
                case MarkdownTextState.Downloading:
                    callback?.Invoke(true, data.State);
                    data.OnComplete += OnLoadData;
                    break;
                case MarkdownTextState.Complete:
                    callback?.Invoke(true, data.State);
                    Show(data.RichTextList);
                    break;
                case MarkdownTextState.Exception:
                    callback?.Invoke(true, data.State);
                    data.OnComplete += OnLoadData;
                    StartCoroutine(Download(data));
                    break;
                // Any other state, including None, throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// StartCoroutine runs this body up to the first yield right away, so State is already
        /// Downloading when LoadText returns.
        /// </summary>
        private IEnumerator Download(MarkdownData data)
        {
            data.State = MarkdownTextState.Downloading;
            var webRequest = new UnityWebRequest(data.Url)
            {
                downloadHandler = new DownloadHandlerBuffer()
            };
            webRequest.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            yield return webRequest.SendWebRequest();
            if (webRequest.result != UnityWebRequest.Result.Success)
            {
                data.State = MarkdownTextState.Exception;
                // State is set to Exception before the callbacks run, so waiters see a state that
                // can be retried.
                data.OnComplete?.Invoke(false, null);
                Log.MarkdownKit.Error($"失败 {webRequest.result} {webRequest.error}");
            }
            else
            {
                var json = webRequest.downloadHandler.text;
                data.Text = json;
                // Sections are converted to UBB at the current BaseSize before State becomes
                // Complete, so Complete implies RichTextList is set.
                data.MarkdownTextList = SplitMarkdownByHeaders(json);
                UpdateMarkdownTextList(data);
                data.State = MarkdownTextState.Complete;
                data.OnComplete?.Invoke(true, data.RichTextList);
            }

            // Callbacks are cleared after success or failure, so a retry only notifies callers
            // queued after this attempt.
            data.OnComplete = null;
        }

        /// <summary>
        /// Each line that starts with '#' closes the current section, and text before the first
        /// heading forms its own section. Example: "intro\n# A\nx\n# B" gives "intro", "# A\nx" and
        /// "# B", each line ending with Environment.NewLine. Empty input gives an empty list.
        /// </summary>
        private List<string> SplitMarkdownByHeaders(string markdownText)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            using (var reader = new StringReader(markdownText))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("#") && sb.Length > 0)
                    {
                        list.Add(sb.ToString());
                        sb.Clear();
                    }

                    sb.AppendLine(line);
                }

                if (sb.Length > 0)
                {
                    list.Add(sb.ToString());
                }
            }

            return list;
        }

        /// <summary>
        /// A non-positive size keeps the current BaseSize, and an unchanged size skips
        /// reconversion.
        /// </summary>
        private void SetMarkdownTextSize(MarkdownData data, int textSize)
        {
            if (textSize > 0 && data.BaseSize != textSize)
            {
                data.BaseSize = textSize;
                UpdateMarkdownTextList(data);
            }
        }

        private void UpdateMarkdownTextList(MarkdownData data)
        {
            // Before a download completes there are no sections, so RichTextList stays as it was.
            if (data.MarkdownTextList == null)
                return;
            var list = new List<string>();
            foreach (var s1 in data.MarkdownTextList)
            {
                var s2 = MarkdownConvert.ToUBB(s1, data.BaseSize);
                list.Add(s2);
            }

            data.RichTextList = list;
        }
    }
}
