using System;
using System.Data;
using System.IO;

namespace QuickFileLocker
{
    public delegate void RowAdderCallback(DataRow dr);

    /// <summary>
    /// The list of files the program knows about, and where its data is kept.
    /// </summary>
    public static class MyDocs
    {
        public static DataTable LockTable = new DataTable("Mytable");
        public static bool lock_isnewfile = false;
        // The key the stored list is encrypted with.
        public const string ListKey = "ENCRYPTION_KEY_PLACEHOLDER";

        static MyDocs()
        {
            Init();
        }

        public static string appdir
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuickFileLocker");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Adds the columns of the list to the current table.
        /// </summary>
        public static void Init()
        {
            foreach (string name in new string[] { "ID", "o_ID", "FilePath", "FilenameSafe" })
            {
                LockTable.Columns.Add(name, typeof(string)).DefaultValue = "";
            }
            foreach (string name in new string[] { "IsFolder", "IsLocked", "IsActive", "Lock_Contents", "LockedFromExt",
                "SelectedVisibleCheck", "SelectedActiveCheck", "ReadOnlyAtt", "Hiden", "IndexedAtt", "ArchiveAtt",
                "Lock", "Include", "Encrypted", "ContentEncrypted" })
            {
                LockTable.Columns.Add(name, typeof(bool)).DefaultValue = false;
            }
            LockTable.Columns.Add("Path", typeof(string), "ID");
            LockTable.Columns.Add("ParentDir", typeof(string), "o_ID");
            LockTable.Columns.Add("Directory", typeof(bool), "IsFolder");
            LockTable.Columns.Add("Name", typeof(string), "ID");
        }

        /// <summary>
        /// Doubles single quotes so the text can stand inside a quoted filter literal.
        /// </summary>
        public static string Sanitize(string text)
        {
            return text.Replace("'", "''");
        }
    }
}
