// Stand-in for the Winform helper library's Clipboard under its other namespace: forwards to the one clipboard stand-in.
namespace Ralbevan.Winform.Library
{
    /// <summary>
    /// 剪贴板（HallRightNavUI 复制好友昵称）。There is one system clipboard: the copy goes to the
    /// same place as Bzw.Winform.Library.Clipboard's, which keeps the text and logs it.
    /// </summary>
    public static class Clipboard
    {
        public static void SetText(string text, string format)
        {
            Bzw.Winform.Library.Clipboard.SetText(text, format);
        }
    }
}
