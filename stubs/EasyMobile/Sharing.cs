// Stand-in for EasyMobile's Sharing: the screenshot is a blank picture of the screen's size, and sharing prints
// a [share] line instead of opening the device's share sheet.
using UnityEngine;

namespace EasyMobile
{
    public static class Sharing
    {
        public static Texture2D CaptureScreenshot() => new Texture2D(Screen.width, Screen.height);

        public static void ShareTexture2D(Texture2D _texture, string _filename, string _message, string _subject) =>
            Engine.Print($"[share] {_filename} {_texture.width}x{_texture.height} {_message} {_subject}".TrimEnd());
    }
}
