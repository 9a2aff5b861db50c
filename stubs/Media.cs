// Stand-in for Unity's Animator, AudioClip, AudioSource, Sprite, TextAsset, Resources,
// Application and Debug. No sound is made and nothing is drawn: audio and the screen are devices.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>A store of named flags.</summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
        private int frequency;

        public int samples { get; private set; }

        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    /// <summary>A played source stops by itself once its clip's length has passed, unless it loops.</summary>
    public class AudioSource : Component
    {
        private bool playing;
        private bool paused;
        private float played;

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public int timeSamples;

        public bool isPlaying => playing;

        public void Play()
        {
            if (!paused)
            {
                played = 0;
            }
            paused = false;
            playing = true;
        }

        public void Pause()
        {
            paused = playing || paused;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            played = 0;
        }

        /// <summary>
        /// Play time runs at one second per second whatever pitch is, and timeSamples never moves,
        /// unlike Unity, where pitch changes the playback speed and timeSamples follows the play
        /// position.
        /// </summary>
        internal void Advance(float seconds)
        {
            if (!playing || loop || clip == null)
            {
                return;
            }
            played += seconds;
            if (played >= clip.length)
            {
                Stop();
            }
        }
    }

    public sealed class TextAsset : Object
    {
        private readonly string text;

        internal TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.* beside the build output; a missing file gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            // Only a TextAsset can be loaded here, and any other type gives null, unlike Unity,
            // which also loads sprites, clips and other assets.
            if (systemTypeInstance != typeof(TextAsset) || !Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
            {
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
            }
            return null;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The browser is a host: the address is printed.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        internal static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
