/*
 * Exercises DataManager's per-game saves in a fresh ProfileScene: saving, loading, deleting, and
 * the pruning that a load sets off. SaveAged backdates a save's when field so that saves can be
 * ordered by age. Kept reads ES2's tags in the harald.games.save file to see which of them
 * survived.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Saves
{
    public class GameSaveTests
    {
        /// <summary>
        /// The game ID also fills chainedHashString, so a load can be matched to its save. when is
        /// in UTC ticks, the given number of hours ago.
        /// </summary>
        private static void SaveAged(DataManager data, string gameId, double hours)
        {
            GameSave save = new GameSave();
            save.chainedHashString = gameId;
            save.when = DateTime.UtcNow.AddHours(-hours).Ticks;
            data.SaveGame(gameId, "p1", save, true);
        }

        /// <summary>
        /// Saves are tagged as game and player joined by a dash, here g&lt;id&gt;-p1. Returns the
        /// requested IDs that still have a tag, in the order given.
        /// </summary>
        private static string[] Kept(params int[] ids)
        {
            string[] tags = ES2.GetTags(Application.persistentDataPath + "/harald.games.save?");
            return ids.Where(i => tags.Contains("g" + i + "-p1")).Select(i => "g" + i).ToArray();
        }

        private static int[] Ids(int from, int count)
        {
            return Enumerable.Range(from, count).ToArray();
        }

        [Fact]
        public void AGameIsSavedLoadedWithItsTimestampRefreshedAndDeleted()
        {
            DataManager data = ProfileScene.Open();
            Version version = ScriptableObject.CreateInstance<Version>();
            version.major = 1;
            version.minor = 2;
            version.patch = 3;
            version.haraldDTO = 4;
            byte[] commands = { 0, 7, 255, 128 };
            // This overload takes the version fields and the serialized commands, which must come
            // back byte for byte.
            data.SaveGame("g1", "p1", "hash-1", version, commands);
            SaveAged(data, "g2", 3);

            GameSave loaded = data.LoadGame("g1", "p1");
            Assert.Equal("hash-1", loaded.chainedHashString);
            Assert.Equal(commands, loaded.backendSerializedData);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { loaded.major, loaded.minor, loaded.patch, loaded.haraldDTO });
            long before = DateTime.UtcNow.Ticks;
            // Loading refreshes when to the current time, so it is at least the ticks taken just
            // before the load.
            Assert.True(data.LoadGame("g2", "p1").when >= before);
            // The same game ID under another player has no save, so the load gives null.
            Assert.Null(data.LoadGame("g1", "p2"));

            data.DeleteGame("g1", "p1");
            Assert.Null(data.LoadGame("g1", "p1"));
            Assert.Equal("g2", data.LoadGame("g2", "p1").chainedHashString);
        }

        [Fact]
        public void MoreThan20SavesArePrunedTo10KeepingThoseYoungerThan6Hours()
        {
            DataManager data = ProfileScene.Open();
            // Twenty saves, aged 100 hours for g0 down to 81 hours for g19.
            for (int i = 0; i < 20; i++)
            {
                SaveAged(data, "g" + i, 100 - i);
            }
            // With exactly 20 saves, the load prunes nothing.
            data.LoadGame("g0", "p1");
            Assert.Equal(20, Kept(Ids(0, 20)).Length);

            SaveAged(data, "g20", 1);
            SaveAged(data, "g21", 50);
            // The 12 removed, g2 to g13, were 98 to 87 hours old, older than every save that
            // stays. g21 at 50 hours survives.
            data.LoadGame("g1", "p1");
            // g0 and g1 were refreshed by loading; the 12 least recently used go, leaving 10.
            Assert.Equal(new[] { 0, 1 }.Concat(Ids(14, 8)).Select(i => "g" + i), Kept(Ids(0, 22)));

            for (int i = 30; i < 45; i++)
            {
                SaveAged(data, "g" + i, 5);
            }
            SaveAged(data, "g45", 7);
            // The 8 removed are g14 to g19, g21 and g45. The 18 left are still above 10 but are
            // not cut, since all are younger than 6 hours.
            data.LoadGame("g30", "p1");
            // 26 saves: the 8 older than 6 hours go, the 18 younger stay.
            Assert.Equal(new[] { 0, 1, 20 }.Concat(Ids(30, 15)).Select(i => "g" + i), Kept(Ids(0, 46)));
        }
    }
}
