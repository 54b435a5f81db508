// Stand-in for the online SDK's shared account registry: one id per login, for the game server and the web API alike.
using System;
using System.Collections.Generic;

namespace RentaBex.Common.Plugin.Network
{
    internal static class OnlineAccounts
    {
        private static readonly object s_sync = new object();
        private static readonly Dictionary<string, int> s_idByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<int, string> s_nameById = new Dictionary<int, string>();
        private static readonly Dictionary<string, int> s_userByToken = new Dictionary<string, int>();
        private const int FirstId = 1001;
        private static int s_nextId = FirstId;

        /// <summary>The id of this login, allocated on first sight and stable after.</summary>
        public static int IdFor(string name)
        {
            lock (s_sync)
            {
                int id;
                if (!s_idByName.TryGetValue(name, out id))
                {
                    id = s_nextId++;
                    s_idByName[name] = id;
                    s_nameById[id] = name;
                }
                return id;
            }
        }

        public static bool TryGetId(string name, out int id)
        {
            lock (s_sync)
            {
                return s_idByName.TryGetValue(name ?? string.Empty, out id);
            }
        }

        public static bool TryGetName(int id, out string name)
        {
            lock (s_sync)
            {
                return s_nameById.TryGetValue(id, out name);
            }
        }

        public static void BindToken(string accessToken, int userId)
        {
            lock (s_sync)
            {
                s_userByToken[accessToken] = userId;
            }
        }

        public static bool TryGetUserByToken(string accessToken, out int userId)
        {
            lock (s_sync)
            {
                return s_userByToken.TryGetValue(accessToken ?? string.Empty, out userId);
            }
        }

        public static void Reset()
        {
            lock (s_sync)
            {
                s_idByName.Clear();
                s_nameById.Clear();
                s_userByToken.Clear();
                s_nextId = FirstId;
            }
        }
    }
}
