// Stand-in of XNA's audio for Windows Phone: no sound files; the console, as the speaker, says what plays.
using System;

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        // No audio to pump.
        public static void Update()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Song
    {
        internal Uri Uri;

        /// <summary>
        /// The name is dropped here; XNA keeps it as the Song's Name.
        /// </summary>
        public static Song FromUri(string name, Uri uri)
        {
            return new Song { Uri = uri };
        }
    }

    public static class MediaPlayer
    {
        public static void Play(Song song)
        {
            Console.WriteLine("(playing " + song.Uri.OriginalString + ")");
        }
    }
}
