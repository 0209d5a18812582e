/*
 * Reads, writes and deletes files below the app's persistent data folder. Every method builds its
 * path through GetPathFromFile, so a file saved with a directory is found again only when the same
 * directory is passed. SaveBytesToFile creates missing folders first, and textures are saved
 * through it as PNG bytes.
 */
using System;
using System.IO;
using UnityEngine;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Files under Application.persistentDataPath; a null or empty directory means that folder
    /// itself, otherwise a sub folder of it (e.g. "pictures").
    /// </summary>
    public static class FileUtils
    {
        private static Logger logger = new Logger(typeof(FileUtils));

        public static string GetPathFromFile(string fileName, string directory)
        {
            // Path.Combine skips the empty part, so "a.png" gives <data>/a.png with a null
            // directory and <data>/pictures/a.png with "pictures".
            return Path.Combine(UnityEngine.Application.persistentDataPath, directory ?? string.Empty, fileName);
        }

        public static void SaveBytesToFile(byte[] bytes, string fileName, string directory)
        {
            string path = GetPathFromFile(fileName, directory);
            // WriteAllBytes fails on a missing folder; CreateDirectory does nothing when it
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
            logger.Debug("saved " + bytes.Length + " bytes to " + path);
        }

        /// <summary>
        /// Answers null when the file does not exist.
        /// </summary>
        public static byte[] LoadBytesFromFile(string fileName)
        {
            // Only the data folder itself is searched, so files saved into a sub folder are not
            // found here.
            string path = GetPathFromFile(fileName, null);
            if (!File.Exists(path))
            {
                return null;
            }
            return File.ReadAllBytes(path);
        }

        public static void DeleteFile(string fileName, string directory)
        {
            string path = GetPathFromFile(fileName, directory);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// True when the file exists and is not empty.
        /// </summary>
        public static bool CheckForExistingFile(string fileName, string directory)
        {
            FileInfo file = new FileInfo(GetPathFromFile(fileName, directory));
            return file.Exists && file.Length > 0;
        }

        public static void SaveTextureToFile(Texture2D texture, string fileName, string directory)
        {
            SaveBytesToFile(texture.EncodeToPNG(), fileName, directory);
        }

        public static void LoadTextureFromFile(string path, Action<Texture2D> onLoaded)
        {
            // path is used as given, not joined to the data folder; LoadImage replaces the 2x2
            // size with the image's size.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));
            onLoaded(texture);
        }
    }
}
