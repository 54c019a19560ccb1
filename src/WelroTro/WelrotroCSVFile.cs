/*
 * Resolves a data file to an updated copy under Application.persistentDataPath, whose version and
 * subfolder come from WelrotroVersionDataList, or else to a TextAsset under Resources/Text_Data;
 * it also writes and deletes such copies. LocalFilePath builds the local path from PathURL,
 * LoadFile tries that path first and then the resource, and the version list file itself is always
 * read from the root folder.
 */
using System.IO;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Data files: the updated copy under persistentDataPath named in welrotroVersion.csv
    /// ([localPath/][language/]{version}_{name}), else the built-in "Text_Data/{name}" resource.
    /// </summary>
    public class WelrotroCSVFile
    {
        private const string VERSION_FILE = "welrotroVersion.csv";

        private static WelrotroCSVFile _instance;

        public static WelrotroCSVFile GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroCSVFile();
            }
            return _instance;
        }

        /// <summary>
        /// The file's text, or an empty string when neither copy exists.
        /// </summary>
        public string LoadFile(string name)
        {
            string path = LocalFilePath(name);
            if (path != null && File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            // Resources.Load takes no file extension, so "welrotroConfig.csv" loads
            // Text_Data/welrotroConfig.
            TextAsset text = Resources.Load<TextAsset>("Text_Data/" + Path.GetFileNameWithoutExtension(name));
            if (text == null)
            {
                return string.Empty;
            }
            return text.text;
        }

        public void CreateFile(string name, string text, string path)
        {
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, name), text);
        }

        /// <summary>
        /// Deletes an updated copy, named {version}_{name}.
        /// </summary>
        public void DeleteOldFile(string versionName)
        {
            // The version prefix is stripped up to the first '_', so "2.0.1_items.csv" looks up
            // "items.csv"; with no '_', IndexOf gives -1 and the whole name is used.
            WelrotroVersionData data = WelrotroVersionDataList.GetInstance().GetOldFileVersionData(versionName.Substring(versionName.IndexOf('_') + 1));
            File.Delete(PathURL(data.GetAddPath()) + versionName);
        }

        public string PathURL(string addPath)
        {
            return Application.persistentDataPath + "/" + addPath;
        }

        private string LocalFilePath(string name)
        {
            // The version list has no entry of its own, so it is read from the root of
            // persistentDataPath.
            if (name == VERSION_FILE)
            {
                return PathURL(null) + name;
            }
            WelrotroVersionData data = WelrotroVersionDataList.GetInstance().GetOldFileVersionData(name);
            // A missing entry or version "1.0.0" gives null, which sends LoadFile to the built-in
            // resource.
            if (data == null || data.version.Equals("1.0.0"))
            {
                return null;
            }
            return PathURL(data.GetAddPath()) + data.version + "_" + name;
        }
    }
}
