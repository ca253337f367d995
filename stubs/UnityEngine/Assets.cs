// Stand-in for the Unity engine's art, animation and sound (UnityEngine, .Audio, .Playables,
// .Timeline): blank placeholders that keep what the scripts set; sound prints a line.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        /// <summary>A blank material (a stand-in convenience; Unity's needs a shader).</summary>
        public Material() { name = "Material"; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public void SetColor(string propertyName, Color value) { color = value; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { name = "Texture2D"; }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>Writes through to its particle system, as Unity's module does.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value.color; } }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool Play() { return clip != null; }
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        public float time;
        public float pitch = 1f;

        public void Play() { Console.WriteLine("[Audio] " + name + " plays"); }
    }

    /// <summary>The sign-in and leaderboard service the scripts reach through Social.</summary>
    public static class Social
    {
        private static SocialPlatforms.LocalUser user;
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<long>> boards;

        public static SocialPlatforms.ILocalUser localUser { get { return user ?? (user = new SocialPlatforms.LocalUser()); } }

        /// <summary>Keeps the score for its board.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (boards == null) boards = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<long>>();
            if (!boards.ContainsKey(board)) boards[board] = new System.Collections.Generic.List<long>();
            boards[board].Add(score);
            Console.WriteLine("[Leaderboard] ReportScore " + score + " to " + board);
            callback?.Invoke(true);
        }

        /// <summary>Prints each board's kept scores, best first.</summary>
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Leaderboard] ShowLeaderboardUI");
            if (boards == null) return;
            foreach (var board in boards)
            {
                var scores = new System.Collections.Generic.List<long>(board.Value);
                scores.Sort((a, b) => b.CompareTo(a));
                Console.WriteLine("[Leaderboard] " + board.Key + ": " + string.Join(", ", scores));
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    /// <summary>Authenticate answers signed in.</summary>
    internal class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[Social] Authenticate: signed in");
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value)
        {
            Console.WriteLine("[AudioMixer] " + name + " = " + value);
            return true;
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableAsset : ScriptableObject { }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;

        public void Play() { }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset { }
}
