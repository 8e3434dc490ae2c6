/*
 * Opens a Facebook, Twitter or VK share page with the text passed through Uri.EscapeDataString
 * into the query, so spaces and symbols survive.
 */
using System;
using UnityEngine;

public static class ShareService
{
    public static void ShareFB(string text)
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?quote=" + Uri.EscapeDataString(text));
    }

    public static void ShareTW(string text)
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text));
    }

    public static void ShareVK(string text)
    {
        Application.OpenURL("https://vk.com/share.php?title=" + Uri.EscapeDataString(text));
    }
}
