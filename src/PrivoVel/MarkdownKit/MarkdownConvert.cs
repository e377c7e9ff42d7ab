/*
 * Converts a small Markdown subset by ordered regex passes, either into Unity rich-text tags or
 * into UBB tags sized from a base font size. Each pass runs on the previous pass's output, so
 * order matters; for example, double-star bold must be replaced before the single-star italic
 * pass, or the italic pattern would consume its stars.
 */
using System.Text.RegularExpressions;

namespace PrivoVel.MarkdownKit
{
    public static class MarkdownConvert
    {
        public static string ToRichText(string markdown)
        {
            // Without Multiline, $ matches only at the end of the string or before a final
            // newline, so only the last line loses its trailing spaces and tabs.
            markdown = Regex.Replace(markdown, @"[ \t]+$", "");

            // 处理标题
            markdown = Regex.Replace(markdown, @"^(#{1,6})\s*(.+)$",
                match =>
                {
                    var level = match.Groups[1].Value.Length;
                    var content = match.Groups[2].Value.Trim();
                    // Example: level 1 gives 40 + 5 × 5 = 65 and level 6 gives 40; levels 1 and 2
                    // are also underlined.
                    var size = 40 + (6 - level) * 5;
                    // The trailing newline added here can create blank lines, which the final pass
                    // collapses.
                    var header = $"<b><size={size}>{content}</size></b>\n";
                    if (level <= 2) header = $"<u>{header}</u>";
                    return header;
                },
                RegexOptions.Multiline);

            // 处理粗体
            markdown = Regex.Replace(markdown, @"\*\*(.+?)\*\*", "<b>$1</b>");

            // 处理斜体
            markdown = Regex.Replace(markdown, @"\*(?!\s)(.+?)\*", "<i>$1</i>");

            // 处理下划线
            markdown = Regex.Replace(markdown, @"__(.+?)__", "<u>$1</u>");

            // 处理删除线
            markdown = Regex.Replace(markdown, @"~~(.+?)~~", "<s>$1</s>");

            // 处理超链接
            markdown = Regex.Replace(markdown, @"\[(.+?)\]\((.+?)\)", "<a href='$2'>$1</a>");

            // 处理列表
            markdown = Regex.Replace(markdown, @"^\s*[-*]\s+(.+)$", match =>
            {
                var content = match.Groups[1].Value.Trim();
                return $"• {content}";
            }, RegexOptions.Multiline);

            // 处理原子列表
            markdown = Regex.Replace(markdown, @"^\s*\d+\.\s+(.+)$", match =>
            {
                // The number is dropped and the item is bolded; for example, "2. Setup" becomes
                // "<b>Setup</b>".
                var content = match.Groups[1].Value.Trim();
                return $"<b>{content}</b>";
            }, RegexOptions.Multiline);
            // Any run of two or more line breaks becomes one "\n", so blank lines disappear; for
            // example, "a\n\nb" becomes "a\nb".
            markdown = Regex.Replace(markdown, @"(\r?\n){2,}", "\n");
            return markdown;
        }


        /// <summary>
        /// Uses the same passes as ToRichText, but with UBB tags and heading sizes derived from
        /// textBaseSize.
        /// </summary>
        public static string ToUBB(string markdown, int textBaseSize)
        {
            markdown = Regex.Replace(markdown, @"[ \t]+$", "");

            // 处理标题
            markdown = Regex.Replace(markdown, @"^(#{1,6})\s*(.+)$",
                match =>
                {
                    var level = match.Groups[1].Value.Length;
                    var content = match.Groups[2].Value.Trim();
                    // Example: with textBaseSize 40, level 1 gives 40 + 5 × 3 = 55 and level 6
                    // gives 40.
                    var size = textBaseSize + (6 - level) * 3;
                    var header = $"[b][size={size}]{content}[/size][/b]\n";
                    if (level <= 2) header = $"[u]{header}[/u]";
                    return header;
                },
                RegexOptions.Multiline);

            // 处理粗体
            markdown = Regex.Replace(markdown, @"\*\*(.+?)\*\*", "[b]$1[/b]");

            // 处理斜体
            markdown = Regex.Replace(markdown, @"\*(?!\s)(.+?)\*", "[i]$1[/i]");

            // 处理下划线
            markdown = Regex.Replace(markdown, @"__(.+?)__", "[u]$1[/u]");

            // 处理删除线
            markdown = Regex.Replace(markdown, @"~~(.+?)~~", "[s]$1[/s]");

            // 处理超链接
            markdown = Regex.Replace(markdown, @"\[(.+?)\]\((.+?)\)", @"[url=$2]$1[/url]");

            // 处理列表
            markdown = Regex.Replace(markdown, @"^\s*[-*]\s+(.+)$", match =>
            {
                var content = match.Groups[1].Value.Trim();
                return $"• {content}";
            }, RegexOptions.Multiline);

            // 处理原子列表
            markdown = Regex.Replace(markdown, @"^\s*\d+\.\s+(.+)$", match =>
            {
                var content = match.Groups[1].Value.Trim();
                return $"[b]{content}[/b]";
            }, RegexOptions.Multiline);

            markdown = Regex.Replace(markdown, @"(\r?\n){2,}", "\n");
            return markdown;
        }
    }
}
