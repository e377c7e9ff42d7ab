/*
 * Holds one markdown document's URL, download state, raw and split text, UBB sections, font size
 * and the queued completion callbacks.
 */
using System;
using System.Collections.Generic;

namespace PrivoVel.MarkdownKit
{
    public class MarkdownData
    {
        public int BaseSize;
        public List<string> MarkdownTextList;
        public Action<bool, List<string>> OnComplete;
        public List<string> RichTextList;
        public MarkdownTextState State;
        public string Text;
        public string Url;
    }
}
