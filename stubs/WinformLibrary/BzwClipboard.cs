// Stand-in for the Winform helper library's Clipboard (a Windows desktop library the scripts call): keeps the copied text and logs it.
namespace Bzw.Winform.Library
{
    /// <summary>
    /// 剪贴板：复制昵称、公告等文字。Text holds what was copied last (format "Text" or
    /// "UnicodeText"; both are plain strings here); the copy is logged.
    /// </summary>
    public static class Clipboard
    {
        public static string Text { get; private set; }
        public static string Format { get; private set; }

        public static void SetText(string text, string format)
        {
            Text = text ?? string.Empty;
            Format = format;
            UnityEngine.Debug.Log("复制到剪贴板：" + Text);
        }
    }
}
