// Stand-in for the publisher's SDK: Spitfire (SpitfireApi, SpitfireApi.Singleton), its Davinci
// event tracking (DavinciConnector) and MagCenter (MagCenterTool), the terms-of-service and
// data-management screens. Covers the calls AnalyticsManager and GDPR make. Nothing is sent
// anywhere and no screen is shown: events print one line each, the terms screen for a new player
// prints a line and answers "accepted", and registering makes a player with a new id (a Guid).
// The registered player is kept on the device, in a file under Application.persistentDataPath, so
// a returning start finds it. Before a player is registered, User.Player is null and HasPlayer false.
// Written from how the game's scripts call it; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SpitfireApi.Singleton;

// MagCenter.TermsOfService.OnNeedsAccepting: the terms never change in this stand-in, so it is
// never raised.
#pragma warning disable CS0067

namespace SpitfireApi
{
    public enum DavinciEventType { AppStart }

    public class Spitfire
    {
        private static Spitfire instance;

        public static Spitfire Instance
        {
            get { return instance ?? (instance = new Spitfire()); }
        }

        private Spitfire()
        {
            DavinciEvents = new DavinciEvents();
            QueueExecutor = new QueueExecutor();
            User = new User();
        }

        public DavinciEvents DavinciEvents { get; private set; }
        public QueueExecutor QueueExecutor { get; private set; }
        public User User { get; private set; }

        /// <summary>True once User.AutoRegister(true) has registered a player.</summary>
        public bool HasPlayer { get { return User.Player != null; } }
    }

    public class DavinciEvents
    {
        internal DavinciEvents() { }

        public void LogEvent(DavinciEventType type, string a, string b, string c)
        {
            var line = new StringBuilder("[Davinci] LogEvent ").Append(type);
            if (!string.IsNullOrEmpty(a) || !string.IsNullOrEmpty(b) || !string.IsNullOrEmpty(c))
                line.Append(' ').Append(a).Append(", ").Append(b).Append(", ").Append(c);
            Console.WriteLine(line.ToString());
        }

        public void LogCustomEvent(string name, DavinciConnector.TrackVars vars)
        {
            Console.WriteLine("[Davinci] LogCustomEvent " + name + (vars == null ? "" : vars.ToString()));
        }
    }

    public class User
    {
        internal User() { }

        private static string PlayerFile
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "spitfire_player.txt"); }
        }

        /// <summary>The player registered on this device, read from its file; null until AutoRegister(true).</summary>
        public Player Player
        {
            get { return File.Exists(PlayerFile) ? new Player(File.ReadAllText(PlayerFile)) : null; }
        }

        /// <summary>
        /// When accepted and no player is registered yet, registers one with a new id and writes it
        /// to the device; when not accepted, registers nothing.
        /// </summary>
        public void AutoRegister(bool accepted)
        {
            if (accepted && Player == null)
                File.WriteAllText(PlayerFile, Guid.NewGuid().ToString());
            Player player = Player;
            Console.WriteLine("[Spitfire] User.AutoRegister accepted=" + (accepted ? "true" : "false")
                + (player == null ? " -> no player" : " -> userId=" + player.userId));
        }
    }

    public class Player
    {
        internal Player(string userId)
        {
            this.userId = userId;
        }

        public string userId { get; private set; }
    }
}

namespace SpitfireApi.Singleton
{
    /// <summary>Spitfire's work queue; here only a token that MagCenter.Init is given.</summary>
    public class QueueExecutor
    {
        internal QueueExecutor() { }
    }
}

namespace DavinciConnector
{
    /// <summary>The named values of a Davinci custom event, kept in the order added.</summary>
    public class TrackVars
    {
        private readonly List<KeyValuePair<string, string>> vars = new List<KeyValuePair<string, string>>();

        private TrackVars() { }

        public static TrackVars Create() { return new TrackVars(); }

        public void Add(string key, string value)
        {
            vars.Add(new KeyValuePair<string, string>(key, value));
        }

        public void Add(string key, decimal value)
        {
            vars.Add(new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture)));
        }

        public void Add(string key, bool value)
        {
            vars.Add(new KeyValuePair<string, string>(key, value ? "true" : "false"));
        }

        /// <summary>" key=value key=value ..." in the order added.</summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in vars)
                text.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
            return text.ToString();
        }
    }
}

namespace MagCenterTool
{
    public class Language
    {
        private readonly string code;

        internal Language(string code)
        {
            this.code = code;
        }

        public override string ToString() { return code; }
    }

    public static class MagCenter
    {
        public static void Init(QueueExecutor queueExecutor)
        {
            Console.WriteLine("[MagCenter] Init");
        }

        public static class Utils
        {
            /// <summary>The language with this code, e.g. "en_US".</summary>
            public static Language GetLanguage(string code)
            {
                return new Language(code);
            }
        }

        public static class TermsOfService
        {
            /// <summary>Raised when a registered player has to accept changed terms: never, here.</summary>
            public static event Action OnNeedsAccepting;

            /// <summary>Prints the terms line, then calls onDone(true): the player accepts.</summary>
            public static void OpenForNewPlayer(Language language, Action<bool> onDone)
            {
                Console.WriteLine("[MagCenter] TermsOfService.OpenForNewPlayer language=" + LanguageText(language) + " -> accepted");
                if (onDone != null)
                    onDone(true);
            }

            public static void Open(string userId, Language language)
            {
                Console.WriteLine("[MagCenter] TermsOfService.Open userId=" + UserText(userId) + " language=" + LanguageText(language));
            }
        }

        public static class DataManagement
        {
            public static void Open(string userId, Language language)
            {
                Console.WriteLine("[MagCenter] DataManagement.Open userId=" + UserText(userId) + " language=" + LanguageText(language));
            }
        }

        private static string UserText(string userId)
        {
            return string.IsNullOrEmpty(userId) ? "(none)" : userId;
        }

        private static string LanguageText(Language language)
        {
            return language == null ? "(none)" : language.ToString();
        }
    }
}
