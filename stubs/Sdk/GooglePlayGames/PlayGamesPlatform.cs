// Stand-in for Google Play Games saved games: named saved games kept as files in a folder; callbacks are called at once. A commit closes the opened game.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames
{
    public enum SavedGameRequestStatus
    {
        Success,
        BadInputError
    }

    public class SavedGameMetadata
    {
        public SavedGameMetadata(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }

        internal bool Closed { get; set; }
    }

    public class PlayGamesPlatform
    {
        static string _SavedGamesFolder;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static string SavedGamesFolder
        {
            get { return _SavedGamesFolder ?? Path.Combine(Application.persistentDataPath, "SavedGames"); }
            set { _SavedGamesFolder = value; }
        }

        public SavedGameClient SavedGame { get; } = new SavedGameClient();
    }

    public class SavedGameClient
    {
        public void OpenWithAutomaticConflictResolution(string filename, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            Directory.CreateDirectory(PlayGamesPlatform.SavedGamesFolder);
            if (!File.Exists(PathOf(filename)))
            {
                File.WriteAllBytes(PathOf(filename), new byte[0]);
            }
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename));
        }

        public void ReadBinaryData(SavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
        {
            callback(SavedGameRequestStatus.Success, File.ReadAllBytes(PathOf(game.Filename)));
        }

        public void CommitUpdate(SavedGameMetadata game, byte[] data, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            if (game.Closed)
            {
                callback(SavedGameRequestStatus.BadInputError, game);
                return;
            }
            File.WriteAllBytes(PathOf(game.Filename), data);
            game.Closed = true;
            callback(SavedGameRequestStatus.Success, game);
        }

        static string PathOf(string filename)
        {
            return Path.Combine(PlayGamesPlatform.SavedGamesFolder, filename);
        }
    }
}
