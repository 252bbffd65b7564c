/*
 * Locks and unlocks files and folders listed as rows of the shared MyDocs.LockTable by renaming
 * them on disk with hidden cmd.exe "move" and "attrib" commands, then restoring the name and saved
 * attributes later. LockFilesFolders flattens the selection, expanding folders depth-first through
 * CreateLockedFilesOrFolders so contents come before their folder, and then hands files to
 * LockProcess and folders that lock their contents to UnlockFromWindowsExplorer. UnlockFiles sends
 * each row to UnLockFile or UnlockFolder, and UnlockFolder recurses over rows whose FilePath ends
 * with the folder's ID. All methods share the static ErrorMsg text, the static Process p that
 * holds the last command, frmMain.ActionStopped for early exit, and a named mutex for
 * single-instance checks. Most action methods return true even when an item fails and record
 * failures in ErrorMsg instead, so callers read GetErrorMsg rather than the return value.
 */
using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading;
using System.Collections.Generic;

namespace QuickFileLocker
{
    /// <summary>
    /// Holds per-action helpers as instance methods, but every piece of state they touch is static
    /// and shared across instances.
    /// </summary>
    public class LockHelper
    {
        /// <summary>
        /// Clears the static ErrorMsg, so creating any instance wipes error text gathered by
        /// earlier instances.
        /// </summary>
        public LockHelper()
        {
            ErrorMsg = "";
        }
        /// <summary>
        /// Failure messages are appended here, each ending in "\r\n". An empty string is read by
        /// GetErrorMsg as success.
        /// </summary>
        public static string ErrorMsg = "";
        /// <summary>
        /// Starts as None, meaning no shell-extension action is pending.
        /// </summary>
        public static LockActionShellExt LockActionFromWindowsExplorer = LockActionShellExt.None;
        /// <summary>
        /// Any path ending with this exact text is treated as a locked folder.
        /// GetFolderExtentionInfo builds such names as counter plus suffix, e.g. 7 gives
        /// "7_QClockerId_".
        /// </summary>
        public static string FolderSuffix = "_QClockerId_";
        /// <summary>
        /// Last cmd.exe process started. RenameFile and the folder rename helpers kill it if it is
        /// still running before they start a new one.
        /// </summary>
        public static Process p = null;

        /// <summary>
        /// Actions that can be requested from Windows Explorer. None is the idle value.
        /// </summary>
        public enum LockActionShellExt
        {
            Lock,
            Unlock,
            UnlockOpen,
            OpenFolder,
            UnlockFolder,
            None
        };

        /// <summary>
        /// Set by WaitForMutex and released by ReleaseMutex. It stays null until WaitForMutex runs.
        /// </summary>
        private static Mutex mutex = null;

        /// <summary>
        /// An empty ErrorMsg means success. The localized success text is returned only if
        /// ShowMsgOnActionSuccess is set, otherwise an empty string. Non-empty ErrorMsg is returned
        /// as accumulated.
        /// </summary>
        public static string GetErrorMsg()
        {
            if (ErrorMsg == string.Empty)
            {
                if (QuickFileLocker.Properties.Settings.Default.ShowMsgOnActionSuccess)
                {
                    return Strings.GetString("SuccessOperation");
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return ErrorMsg;
            }
        }

//**************************ACTIONS***************************

        public bool LockFilesFolders(List<DataRow> selrows)
        {
            // Goes through the three-argument overload with shellext false and gui true.
            return LockFilesFolders(selrows, false);
        }
        /// <summary>
        /// Walks a folder tree depth-first. Each subfolder is fully processed before the current
        /// folder's files and then the folder itself are added to LockTable through frmMain. Rows
        /// returned with SelectedVisibleCheck not false are appended to selrows, so deeper items
        /// precede their parents. The method always returns true.
        /// </summary>
        private bool CreateLockedFilesOrFolders(string filepath, bool isfolder, ref List<DataRow> selrows, bool lock_foldercontents, bool shellext)
        {
            //  analyze sub-folders
            string[] dirlist = Directory.GetDirectories(filepath);
            // Recursion comes first, so a subfolder's rows enter selrows before those of its
            // parent.
            for (int i = 0; i < dirlist.Length; i++)
            {
                CreateLockedFilesOrFolders(dirlist[i], true, ref selrows, lock_foldercontents, shellext);
            }
            // Advances the MaxFolderID setting by one through GetMaxFolderID on every folder
            // visited.
            GetFolderExtentionInfo(filepath);
            // Stays empty unless the folder name carries FolderSuffix and a row with that name as
            // ID is found. The value is passed to frmMain as the parent id of the added rows.
            string id = "";
            // Only folders already renamed to "<n>_QClockerId_" take this branch. The lookup uses
            // the folder's leaf name, not its full path.
            if (IsLockedFolder(filepath))
            {
                string foldername = Path.GetFileName(filepath);
                DataRow[] compr = MyDocs.LockTable.Select("ID='" + MyDocs.Sanitize(foldername) + "'");
                if (compr.Length > 0)
                {
                    id = compr[0]["ID"].ToString();

                }
                // Marks as selected every row whose o_ID equals the found id, or whose FilePath
                // equals the locked folder name. If no row matched, id is empty, so rows with an
                // empty o_ID are marked.
                for (int i = 0; i < MyDocs.LockTable.Rows.Count; i++)
                {
                    if (MyDocs.LockTable.Rows[i]["o_ID"].ToString() == id)
                    {
                        //mark al vinculated with locked parent...
                        MyDocs.LockTable.Rows[i]["SelectedVisibleCheck"] = true;
                    }
                    else if (MyDocs.LockTable.Rows[i]["FilePath"].ToString() == foldername)
                    {
                        //mark al vinculated with locked parent...
                        MyDocs.LockTable.Rows[i]["SelectedVisibleCheck"] = true;
                    }

                }
            }
            //  analyze files
            string[] filelist = Directory.GetFiles(filepath, "*", SearchOption.TopDirectoryOnly);
            // Only the folder's own files are listed here, because subfolder files were handled by
            // the recursive calls.
            foreach (string file in filelist)
            {
                // The row returned for the file may be null, and then it is skipped.
                DataRow ret = frmMain.AddFile(file, true, true, id, shellext);
                if (ret != null)
                {
                    // A bool column's ToString is "True" or "False", and DBNull gives "", which
                    // also passes. Only rows explicitly false are left out.
                    if (ret["SelectedVisibleCheck"].ToString() != bool.FalseString)
                    {
                        selrows.Add(ret);
                    }
                }
            }
            // add the folder itself
            {
                // The folder row is added after its files. A null result ends this level early,
                // still returning true.
                DataRow ret = frmMain.AddFolder(filepath, true, true, true, id, lock_foldercontents);
                if (ret == null)
                {
                    return true;
                }
                if (ret["SelectedVisibleCheck"].ToString() != bool.FalseString)
                {
                    selrows.Add(ret);
                }
            }
            return true;
        }
        /// <summary>
        /// Clears SelectedActiveCheck on every row that has it set, committing each row separately.
        /// If frmMain.ActionStopped turns true midway, rows already cleared stay cleared and the
        /// rest are left untouched.
        /// </summary>
        public static bool InitializeAction()
        {
            DataRow[] drs = MyDocs.LockTable.Select("SelectedActiveCheck = 1");
            for (int i = 0; i < drs.Length; i++)
            {
                drs[i].BeginEdit();
                if (frmMain.ActionStopped) return true;
                drs[i]["SelectedActiveCheck"] = false;
                drs[i].EndEdit();
                drs[i].Table.AcceptChanges();
            }
            return true;
        }
        public bool LockFilesFolders(List<DataRow> selrows, bool shellext)
        {
            // Keeps gui true, so the progress window and frmMain's bwLock worker must exist.
            return LockFilesFolders(selrows, shellext, true);
        }
        /// <summary>
        /// Works in two passes. The first builds frows, where each selected folder is preceded by
        /// all its nested files and subfolders. The second locks each row in that order, so
        /// contents are renamed before the folder that holds them. When gui is false, progress is
        /// not reported through the main form in this loop. The method always returns true.
        /// </summary>
        public bool LockFilesFolders(List<DataRow> selrows, bool shellext, bool gui)
        {
            //1 --> Analyze selected items, when folder is selected seeks for subfolders and files
            List<DataRow> frows = new List<DataRow>();
            // A stop request during expansion returns before anything is renamed.
            for (int i = 0; i < selrows.Count; i++)
            {
                if (frmMain.ActionStopped == true) return true;
                // These casts need non-null bool values in the row; a DBNull value throws
                // InvalidCastException.
                bool isfolder = (bool)selrows[i]["IsFolder"];
                bool isfolderlocked = (bool)selrows[i]["IsLocked"];
                bool active = (bool)selrows[i]["IsActive"];
                // ID holds the item's full path on disk.
                string absfilename = selrows[i]["ID"].ToString();
                if (isfolder)
                {
                    //second level of analysis...
                    //get recursive subdirectories and files...
                    bool b_lock_foldercontents = (bool)selrows[i]["Lock_Contents"];
                    // IsActive is passed as the shellext argument to the recursive expansion.
                    CreateLockedFilesOrFolders(absfilename, true, ref frows, b_lock_foldercontents, active);

                    //3rd add the folder itself after its contents
                    frows.Add(selrows[i]);
                }
                else
                {
                    frows.Add(selrows[i]);
                }
            }
            // Sizes the progress display to the flattened count, which includes expanded folder
            // contents, not just the selected rows.
            if (gui) frmProgress.Instance.SetContinuous(frows.Count);
            //make the actions
            for (int i = 0; i < frows.Count; i++)
            {
                // On a stop request, pending row edits are committed before returning so the table
                // stays consistent with whatever was already renamed.
                if (frmMain.ActionStopped == true)
                {
                    MyDocs.LockTable.AcceptChanges();
                    return true;
                }
                string originalfile;
                bool isfolder = (bool)frows[i]["IsFolder"];
                originalfile = frows[i]["ID"].ToString();
                string filename = frows[i]["FilePath"].ToString();
                string parsedinfo = frows[i]["o_ID"].ToString();
                bool active = (bool)frows[i]["IsActive"];
                bool foldercontents = (bool)frows[i]["Lock_Contents"];
                bool b_shellext = (bool)frows[i]["LockedFromExt"];
                // Files are renamed by LockProcess. LockedFromExt is passed into its lock_contents
                // parameter.
                if (!isfolder)
                {
                    //case2 -->locks it
                    LockProcess(frows[i], originalfile, filename, isfolder, b_shellext);
                }
                else if (isfolder == true)
                {
                    //case3 -->analyze extended options
                    if (foldercontents == true)
                    {
                        // With Lock_Contents set, the folder itself is renamed to a
                        // "<n>_QClockerId_" name by UnlockFromWindowsExplorer.
                        UnlockFromWindowsExplorer(frows[i], originalfile, filename);
                    }
                    else
                    {
                        // Without Lock_Contents, nothing on disk changes. Only IsLocked is set,
                        // plus LockedFromExt when the row is active.
                        frows[i].BeginEdit();
                        frows[i]["IsLocked"] = true;
                        if (active)
                        {
                            frows[i]["LockedFromExt"] = true;
                        }
                        frows[i].EndEdit();
                        frows[i].Table.AcceptChanges();
                    }
                }
                // One progress tick per flattened row.
                if (gui) frmMain.Instance.bwLock.ReportProgress(0);
            }
            MyDocs.LockTable.AcceptChanges();
            return true;
        }
        /// <summary>
        /// Always returns true. Failures are appended to ErrorMsg and also report a progress tick
        /// when frmMain.Instance exists. FilePath holds the locked name, so an empty FilePath means
        /// the item is not yet renamed. A row that already has a FilePath is not renamed again;
        /// only its SelectedActiveCheck is cleared.
        /// </summary>
        private bool LockProcess(DataRow drow, string filepath, string filename, bool isfolder, bool lock_contents)
        {
            string errmsg = Strings.GetString("ErrorLocking") + "  " + filepath;
            try
            {
                drow.BeginEdit();
                // In new-file mode nothing is renamed on disk. Only row fields are set. For
                // example, "C:\docs\a.txt" gets FilePath "a.txt" and ID "C:\docs\<guid>.locked".
                // SelectedActiveCheck is left as it was.
                if (MyDocs.lock_isnewfile)
                {
                    drow["FilePath"] = Path.GetFileName(filepath);
                    string newfilename = Path.GetDirectoryName(filepath) +
                            "\\" + Guid.NewGuid() + ".locked";
                    drow["ID"] = newfilename;
                    drow["FilenameSafe"] = Path.GetFileName(newfilename);
                    drow.EndEdit();
                    drow.Table.AcceptChanges();
                    return true;
                }
                string fileid;
                if (filename == string.Empty && !isfolder)
                {
                    //not locked yet...each file gets its own guid name...
                    fileid = "quicklocker" + Guid.NewGuid();
                    // LockFile renames on disk and only then updates FilePath and IsLocked. On
                    // failure the row keeps its old values.
                    if (!LockFile(ref drow, filepath, fileid))
                    {
                        ErrorMsg += errmsg + "\r\n";
                        if (frmMain.Instance != null) frmMain.Instance.bwLock.ReportProgress(0);
                        return true;

                    }
                    else
                    {
                        drow["FilePath"] = fileid;
                    }
                }
                else if (filename == string.Empty)
                {
                    if (isfolder)
                    {
                        fileid = "quicklocker" + Guid.NewGuid();
                        // A folder is renamed here only when its path already ends with
                        // FolderSuffix; any other folder is reported as an error.
                        if (!LockHelper.IsLockedFolder(filepath))
                        {
                            ErrorMsg += errmsg + "\r\n";
                            if (frmMain.Instance != null) frmMain.Instance.bwLock.ReportProgress(0);
                            return true;
                        }
                        if (!LockFile(ref drow, filepath, fileid))
                        {
                            ErrorMsg += errmsg + "\r\n";
                            if (frmMain.Instance != null) frmMain.Instance.bwLock.ReportProgress(0);
                            return true;

                        }
                        else
                        {
                            drow["FilePath"] = fileid;
                            drow["LockedFromExt"] = true;
                        }
                    }
                }
                // Reached only when no branch returned early. This commits the row and clears its
                // action flag.
                drow["SelectedActiveCheck"] = false;
                drow.EndEdit();
                drow.Table.AcceptChanges();
            }
            catch
            {
                // Any exception, including a missing column or a failed cast, becomes one line in
                // ErrorMsg.
                ErrorMsg += errmsg + "\r\n";
            }
            return true;
        }
        /// <summary>
        /// Used on the lock path for folders whose Lock_Contents is set. If FilePath is already
        /// filled, the folder counts as locked: a progress tick is reported and nothing else
        /// happens. Otherwise the folder is renamed to a fresh "&lt;n&gt;_QClockerId_" name in the
        /// same parent, and that leaf name is stored in FilePath with IsLocked set. Always returns
        /// true, and failures go to ErrorMsg.
        /// </summary>
        private bool UnlockFromWindowsExplorer(DataRow drow, string filepath, string filename)
        {
            string errmsg = Strings.GetString("ErrorLockingFolder") + "  " + filepath;
            try
            {
                drow.BeginEdit();

                if (filename != string.Empty)
                {
                    frmMain.Instance.bwLock.ReportProgress(0);
                    return true;
                }
                if (filename == string.Empty)
                {

                    // Consumes one MaxFolderID value. With parent "C:\docs" and counter 7 this
                    // gives "C:\docs\7_QClockerId_", of which only "7_QClockerId_" is kept.
                    string fileid = GetFolderExtentionInfo(filepath);
                    string lockedname = Path.GetFileName(fileid);
                    // Fails when filepath is not an existing directory or already ends with
                    // FolderSuffix, or when the cmd commands fail.
                    if (!LockFolderAllFolderFiles(filepath, lockedname))
                    {
                        ErrorMsg += errmsg + "\r\n";
                        if (frmMain.Instance != null) frmMain.Instance.bwLock.ReportProgress(0);
                        return true;

                    }
                    drow["FilePath"] = lockedname;
                    drow["IsLocked"] = true;
                    drow["SelectedActiveCheck"] = false;
                    drow.EndEdit();
                    drow.Table.AcceptChanges();
                    DataRow[] drs = MyDocs.LockTable.Select("FilePath like '%" + MyDocs.Sanitize(filepath) + "'");
                    foreach (DataRow dr in drs)
                    {
                        string filenamer = dr["FilePath"].ToString();
                        dr.BeginEdit();
                        dr.EndEdit();

                    }
                    MyDocs.LockTable.AcceptChanges();
                    if (frmMain.Instance != null) frmMain.Instance.bwLock.ReportProgress(0);
                }
            }
            catch
            {
                ErrorMsg += errmsg + "\r\n";
            }
            return true;
        }
        /// <summary>
        /// Returns false when the leaf name starts with "quicklocker" in any letter case, i.e. when
        /// it already looks like a locked file name.
        /// </summary>
        private bool GetValidFilename(string filename)
        {

            if (Path.GetFileName(filename).ToLower().StartsWith("quicklocker"))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Case-sensitive suffix test on the raw string, so a trailing separator defeats it:
        /// "C:\x\7_QClockerId_\" returns false.
        /// </summary>
        public static bool IsLockedFolder(string filepath)
        {
            return filepath.EndsWith(FolderSuffix);
        }
        /// <summary>
        /// True only for an existing directory that does not already carry FolderSuffix.
        /// LockFolderAllFolderFiles requires true, and UnlockFolderAllFolderFiles requires false.
        /// </summary>
        private bool ExistsDataRow(string filepath)
        {
            if (filepath.EndsWith(FolderSuffix))
            {
                return false;
            }
            if (!Directory.Exists(filepath))
            {
                return false;
            }
            return true;
        }
        //*************UNLOCK----------------------
        public bool UnlockFiles(List<DataRow> selrows)
        {
            // Keeps gui true, so frmMain.Instance and its bwUnlock worker must exist.
            return UnlockFiles(selrows, true);
        }
        /// <summary>
        /// Unlocks each selected row by one of three cases. An empty FilePath only resets the
        /// flags. A non-empty FilePath restores the item through UnlockFolder or UnLockFile. Rows
        /// locked from Explorer also run Utils.RenameSubFiles on their path after a file restore. A
        /// failing row appends to ErrorMsg and is skipped with its flags unchanged. The method
        /// always returns true.
        /// </summary>
        public bool UnlockFiles(List<DataRow> selrows, bool gui)
        {
            // Gathers rows that had SelectedVisibleCheck set and were processed.
            List<DataRow> drowst = new List<DataRow>();
            for (int i = 0; i < selrows.Count; i++)
            {

                // A stop request commits pending edits and returns. Rows not yet reached stay
                // locked.
                if (frmMain.ActionStopped) { MyDocs.LockTable.AcceptChanges(); return true; }
                // UnlockFolder can remove a selected folder row from LockTable while processing an
                // earlier item. This check skips rows no longer in the table, whose field reads
                // would otherwise fail.
                if (MyDocs.LockTable.Rows.IndexOf(selrows[i]) >= 0)
                {
                    bool active = (bool)selrows[i]["IsActive"];
                    string filename = selrows[i]["FilePath"].ToString(),
                            filepath = selrows[i]["ID"].ToString();
                    string displayfilename = selrows[i]["FilenameSafe"].ToString();
                    string parsedinfo = selrows[i]["o_ID"].ToString();
                    bool lockedfromwindowsexplorer = (bool)selrows[i]["LockedFromExt"];
                    bool storeresults = (bool)selrows[i]["SelectedVisibleCheck"];
                    bool folder_is_also_locked = (bool)selrows[i]["IsFolder"];
                    string errmsg = Strings.GetString("ErrorUnlocking") + "  " + filepath;
                    DataRow drow = selrows[i];
                    //2-->pass through all objects tagged as "needs change" and unlock them
                    //case1 --> no locked name: only reset the flags
                    if (filename == string.Empty)
                    {
                        selrows[i].BeginEdit();
                        selrows[i]["IsLocked"] = false;
                        selrows[i]["LockedFromExt"] = false;
                        selrows[i].EndEdit();
                        selrows[i].Table.AcceptChanges();
                        if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                        if (storeresults) drowst.Add(selrows[i]);
                    }
                    else if (filename != string.Empty && lockedfromwindowsexplorer == false)
                    {
                        // Folder rows restore the folder and then recursively every row whose
                        // FilePath ends with its ID.
                        if (folder_is_also_locked)
                        {
                            //1st: analyze and unlock subdirectories and files in them
                            if (!UnlockFolder(ref drow))
                            {
                                ErrorMsg += errmsg + "\r\n";
                                if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                                continue;
                            }
                        }
                        else
                        {
                            //Unlock the file
                            if (!UnLockFile(ref drow))
                            {
                                ErrorMsg += errmsg + "\r\n";
                                if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                                continue;
                            }
                        }
                        // Flags are cleared only after a successful restore on disk.
                        drow.BeginEdit();
                        drow["LockedFromExt"] = false;
                        drow["IsLocked"] = false;
                        MyDocs.LockTable.AcceptChanges();
                        drow.EndEdit();
                        if (storeresults) drowst.Add(drow);
                        if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                    }
                    else if (filename != string.Empty)
                    {
                        //file have lockedfromwindowsexplorer == true
                        if (lockedfromwindowsexplorer == true)
                        {
                            if (folder_is_also_locked)
                            {
                                //1st: analyze and unlock subdirectories and files in them
                                if (!UnlockFolder(ref drow))
                                {
                                    ErrorMsg += errmsg + "\r\n";
                                    if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                                    continue;
                                }
                            }
                            else
                            {
                                //Unlock the file
                                if (!UnLockFile(ref drow))
                                {
                                    ErrorMsg += errmsg + "\r\n";
                                    if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                                    continue;
                                }
                                //3rd--> Rename its subfiles if they exist...
                                if (!Utils.RenameSubFiles(filepath))
                                {
                                    ErrorMsg += errmsg + "\r\n";
                                    if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                                    continue;
                                }
                            }
                            //4 --> Refresh the datatable

                            drow.BeginEdit();
                            drow["LockedFromExt"] = false;
                            drow["IsLocked"] = false;
                            MyDocs.LockTable.AcceptChanges();
                            drow.EndEdit();
                            if (storeresults) drowst.Add(drow);
                            if (gui) frmMain.Instance.bwUnlock.ReportProgress(0);
                        }
                    }
                    if (filename != string.Empty) drow.EndEdit();
                }

            }
            MyDocs.LockTable.AcceptChanges();
            return true;
        }
        /// <summary>
        /// Renames filepath to lockedfilename within the same directory, then records
        /// lockedfilename in FilePath and sets IsLocked. A failed rename returns false and leaves
        /// the row untouched.
        /// </summary>
        public bool LockFile(ref DataRow dr, string filepath, string lockedfilename)
        {
            if (!RenameFile(filepath, lockedfilename))
            {
                return false;
            }
            //File not locked...lockit...
            dr.BeginEdit();
            dr["FilePath"] = lockedfilename;
            dr["IsLocked"] = true;
            MyDocs.LockTable.AcceptChanges();
            dr.EndEdit();
            return true;
        }
        /// <summary>
        /// Rebuilds the locked path as o_ID directory plus FilePath name, and moves it back to the
        /// leaf name of ID in that directory. For example, o_ID "C:\docs", FilePath
        /// "quicklocker&lt;guid&gt;" and ID "C:\docs\a.txt" move "C:\docs\quicklocker&lt;guid&gt;"
        /// to "a.txt" there. Returns false if either cmd step fails.
        /// </summary>
        public bool UnLockFile(ref DataRow dr)
        {
            string filename = dr["FilePath"].ToString();
            string filepath = dr["o_ID"].ToString();
            if (!RestoreFile(Path.Combine(filepath, filename), dr["ID"].ToString()))
            {
                return false;
            }
            // RestoreFile cleared hidden, system, not-indexed and read-only first, so the
            // attributes saved in the row are re-added here, on the path stored in ID.
            bool a0 = (bool)dr["ReadOnlyAtt"];
            bool a1 = (bool)dr["Hiden"];
            bool a2 = (bool)dr["IndexedAtt"];
            bool a3 = (bool)dr["ArchiveAtt"];
            if (a0)
            {
                FileInfo ia1 = new FileInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.ReadOnly;
            }
            if (a1)
            {
                FileInfo ia1 = new FileInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.Hidden;
            }
            if (a3)
            {
                FileInfo ia1 = new FileInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.Archive;
            }
            if (a2)
            {
                FileInfo ia1 = new FileInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.NotContentIndexed;
            }
            // Clearing FilePath marks the row as no longer renamed, which UnlockFiles reads as its
            // "nothing on disk" case.
            dr.BeginEdit();
            dr["FilePath"] = "";
            dr["IsLocked"] = false;
            MyDocs.LockTable.AcceptChanges();
            dr.EndEdit();
            return true;
        }
        /// <summary>
        /// Renames a locked folder back, reapplies its saved attributes, then unlocks every row
        /// whose FilePath ends with the folder's ID. The results of those nested unlocks are not
        /// checked. The locked path is ID's parent plus FilePath, and the target name is
        /// FilenameSafe. For example, ID "C:\docs\photos", FilePath "7_QClockerId_" and
        /// FilenameSafe "photos" rename "C:\docs\7_QClockerId_" to "photos". A selected folder row
        /// is removed from LockTable at the end.
        /// </summary>
        public bool UnlockFolder(ref DataRow dr)
        {
            //restore modificated values...

            string fileid = dr["ID"].ToString();
            string normalfilename = dr["FilenameSafe"].ToString();
            string filename = dr["FilePath"].ToString();
            string normalfilepath = Path.Combine(Path.GetDirectoryName(fileid), filename);
            string parsedinfo = dr["o_ID"].ToString();

            // Refuses when the locked path is an existing directory without FolderSuffix, which
            // ExistsDataRow reports as true.
            if (!UnlockFolderAllFolderFiles(normalfilepath, normalfilename))

            {
                return false;
            }
            bool a0 = (bool)dr["ReadOnlyAtt"];
            bool a1 = (bool)dr["Hiden"];
            bool a2 = (bool)dr["IndexedAtt"];
            bool a3 = (bool)dr["ArchiveAtt"];
            if (a0)
            {
                DirectoryInfo ia1 = new DirectoryInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.ReadOnly;
            }
            if (a1)
            {
                DirectoryInfo ia1 = new DirectoryInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.Hidden;
            }
            if (a3)
            {
                DirectoryInfo ia1 = new DirectoryInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.Archive;
            }
            if (a2)
            {
                DirectoryInfo ia1 = new DirectoryInfo(dr["ID"].ToString());
                ia1.Attributes |= FileAttributes.NotContentIndexed;
            }
            dr.BeginEdit();
            dr["FilePath"] = "";
            dr["IsLocked"] = false;
            MyDocs.LockTable.AcceptChanges();
            dr.EndEdit();
            //restore inner files and folders...
            DataRow[] drs = MyDocs.LockTable.Select("FilePath LIKE '%" + MyDocs.Sanitize(fileid) + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                bool isdir = (bool)drs[i]["IsFolder"];
                string name = drs[i]["ID"].ToString();
                if (isdir)
                {
                    // Recursing through UnlockFolder unlocks nested folders before their own
                    // contents are searched.
                    UnlockFolder(ref drs[i]);
                }
                else
                {
                    UnLockFile(ref drs[i]);
                }
            }
            bool selected = (bool)dr["SelectedVisibleCheck"];
            //just in case it's marked as selected...remove it
            if (selected)
            {
                // Removing the row is why UnlockFiles checks IndexOf before touching each selected
                // row.
                MyDocs.LockTable.Rows.Remove(dr);
            }
            return true;
        }
        /// <summary>
        /// Renames oldfile to newfile in oldfile's directory through "cmd /C move", then clears
        /// hidden, system, not-indexed and read-only with attrib. If HideLockedFiles is set, it
        /// sets all four again. For example, "C:\docs\a.txt" with "quicklocker&lt;guid&gt;" becomes
        /// "C:\docs\quicklocker&lt;guid&gt;". Each nonzero exit code appends the localized
        /// "FilePath" text, plus captured output where it is redirected, and returns false.
        /// </summary>
        public bool RenameFile(string oldfile, string newfile)
        {
            // Kills any still-running earlier command so that p can be reused. Errors from an
            // already disposed or exited process are ignored.
            if (p != null)
            {
                try
                {
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
                catch
                {
                }
            }
            string originaldir = Path.GetDirectoryName(oldfile);
            // newfile is only a name, so it is joined to oldfile's directory; the move never
            // crosses folders.
            newfile = Path.Combine(Path.GetDirectoryName(oldfile), newfile);
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C move \"" +
                                oldfile + "\" \"" + newfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = originaldir;
            p.Start();
            // Exit code and redirected output are read only after the process ends.
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;

            }
            FileInfo fi1 = new FileInfo(newfile);
            fi1.IsReadOnly = false;
            // This attrib run does not redirect output, so on failure only the label is appended.
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C attrib -h -s -i -r \"" + newfile + "\"";
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = originaldir;
            p.StartInfo.UseShellExecute = false;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                return false;
            }
            // Hidden mode sets hidden, system, not-indexed and read-only, so the locked file stays
            // out of normal listings and searches.
            if (QuickFileLocker.Properties.Settings.Default.HideLockedFiles)
            {
                p = new System.Diagnostics.Process();
                p.StartInfo.Arguments = "/C attrib +h +s +i +r \"" + newfile + "\"";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.WorkingDirectory = originaldir;
                p.Start();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    ErrorMsg += Strings.GetString("FilePath") + "  ";
                    ErrorMsg += p.StandardError.ReadToEnd();
                    ErrorMsg += p.StandardOutput.ReadToEnd();
                    return false;

                }
            }

            return true;
        }
        /// <summary>
        /// Clears the four attributes on the locked file and then moves it, with /Y overwriting, to
        /// newfile's leaf name inside the locked file's own directory. Returns false with details
        /// in ErrorMsg if either command fails.
        /// </summary>
        private bool RestoreFile(string originalfile, string newfile)
        {
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C attrib -h -s -i -r \"" + originalfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;

            }
            // An empty working directory makes cmd start in this process's current directory.
            string restoredir = string.IsNullOrEmpty(originalfile) ? "" : Path.GetDirectoryName(originalfile);
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C move /Y \"" + originalfile + "\" \"" + Path.GetFileName(newfile) + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WorkingDirectory = restoredir;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;

            }
            return true;
        }
        /// <summary>
        /// Consumes one counter value per call. With filepath "C:\docs\photos" and counter 7 it
        /// returns "C:\docs\7_QClockerId_", and the counter becomes 8.
        /// </summary>
        private string GetFolderExtentionInfo(string filepath)
        {
            return Path.Combine(Path.GetDirectoryName(filepath), GetMaxFolderID().ToString() + FolderSuffix);
        }
        /// <summary>
        /// Renames a folder to newfile inside its parent with "move /Y", run from the parent so
        /// only leaf names appear on the command line. It then runs attrib with no switches on the
        /// new name, which only reports attributes; a nonzero exit from either command returns
        /// false.
        /// </summary>
        private bool LockFolderAllFolderFiles(string originalfile, string newfile)
        {
            // Only an existing directory that is not already suffixed may be locked.
            if (!ExistsDataRow(originalfile))
            {
                return false;
            }
            if (p != null)
            {
                try
                {
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
                catch
                {
                }
            }
            string workinfolder = Path.GetDirectoryName(originalfile);

            originalfile = Path.GetFileName(originalfile);
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C move /Y \"" + originalfile + "\" \"" + newfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = workinfolder;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;

            }
            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C attrib \"" + newfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = workinfolder;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;
            }

            return true;
        }
        /// <summary>
        /// The reverse of LockFolderAllFolderFiles. It returns false when originalfile is an
        /// existing directory without FolderSuffix. It runs a switchless attrib on the locked path,
        /// then moves the folder to newfile within the same parent. Either nonzero exit returns
        /// false.
        /// </summary>
        private bool UnlockFolderAllFolderFiles(string originalfile, string newfile)
        {
            if (ExistsDataRow(originalfile))
            {
                return false;
            }
            if (p != null)
            {
                try
                {
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
                catch
                {
                }
            }
            string workinfolder = Path.GetDirectoryName(originalfile);
            string workinfolder2 = Path.Combine(Path.GetDirectoryName(originalfile), newfile);
            string onlyfilename = Path.GetFileName(originalfile);

            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C attrib \"" + originalfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = workinfolder;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;
            }

            p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = "/C move /Y \"" + onlyfilename + "\" \"" + newfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.WorkingDirectory = workinfolder;
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                ErrorMsg += Strings.GetString("FilePath") + "  ";
                ErrorMsg += p.StandardError.ReadToEnd();
                ErrorMsg += p.StandardOutput.ReadToEnd();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rebuilds MyDocs.LockTable from scratch, reading the "lockhistory" file in MyDocs.appdir
        /// when it exists, or calling MyDocs.Init otherwise. Each given path not already present as
        /// an ID is then added through frmMain.AddFile. Any table held before the call is replaced.
        /// </summary>
        public void ExecuteFromWindowsExplorer(string[] filez, LockActionShellExt lock_action)
        {
            MyDocs.LockTable = new DataTable("Mytable");
            if (File.Exists(MyDocs.appdir + @"\lockhistory"))
            {
                // The file text and MyDocs.ListKey go through this call, and its string result is
                // parsed as XML into the new table.
                String st = A.Crypto.Decrypt(File.ReadAllText(MyDocs.appdir + @"\lockhistory"), MyDocs.ListKey);
                MyDocs.LockTable.ReadXml(new StringReader(st));
            }
            else
            {
                MyDocs.Init();
            }
            for (int i = 0; i < filez.Length; i++)
            {
                // Exact match on ID, so a path already tracked is not added a second time.
                DataRow[] drs = MyDocs.LockTable.Select("ID = '" + MyDocs.Sanitize(filez[i]) + "'");
                if (drs.Length == 0)
                {
                    //Not in the datatable...add it...

                    frmMain.AddFile(filez[i]);
                }
            }
        }
        /// <summary>
        /// For rows whose FilePath contains initial_folder_path, an ID that starts
        /// (case-insensitively) with previous_locked_folder_path gets that prefix replaced by
        /// new_locked_folder_path. For example, previous "C:\a", new "C:\7_QClockerId_" and ID
        /// "C:\a\b.txt" give "C:\7_QClockerId_\b.txt". Other rows are left as they are, and the
        /// method always returns true.
        /// </summary>
        public bool ChangeLockedFilepaths(string initial_folder_path, string new_locked_folder_path, string previous_locked_folder_path)
        {
            DataRow[] drs = MyDocs.LockTable.Select("FilePath like '%" + MyDocs.Sanitize(initial_folder_path) + "%'");
            for (int j = 0; j < drs.Length; j++)
            {
                drs[j].BeginEdit();
                string abspath = drs[j]["ID"].ToString();

                // Only a match at position 0 counts, so the old path must be a prefix of the ID
                // and not merely appear inside it.
                int pos = abspath.IndexOf(previous_locked_folder_path, StringComparison.InvariantCultureIgnoreCase);
                if (pos == 0)
                {
                    pos += previous_locked_folder_path.Length;
                    if (abspath.Length >= pos)
                    {
                        // Separators are trimmed from the remainder so that Path.Combine keeps the
                        // new root instead of treating "\b.txt" as rooted.
                        string changedpath = Path.Combine(new_locked_folder_path, abspath.Substring(pos).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                        drs[j]["ID"] = changedpath;
                    }
                }
                MyDocs.LockTable.AcceptChanges();
                drs[j].EndEdit();
            }
            return true;

        }

        /// <summary>
        /// Climbs parent folders through rows whose o_ID names them. With an empty current path it
        /// takes the first row whose o_ID equals folderpath and continues from that row's ID and
        /// its directory, returning folderpath itself when none is found. With a current path it
        /// stops when folderpath is not an existing directory or its parent has no row. Otherwise
        /// it joins that row's ID with the current leaf name and continues with the parent.
        /// </summary>
        public string GetInitialFolderPath(string folderpath, string current_initial_folder_path)
        {
            if (current_initial_folder_path == string.Empty)
            {
                //We must look for locked parents...
                DataRow[] drs = MyDocs.LockTable.Select("o_ID = '" + MyDocs.Sanitize(folderpath) + "'");
                if (drs.Length == 0)
                {
                    return folderpath;
                }
                else
                {
                    string name = drs[0]["ID"].ToString();
                    string origpath = Path.GetDirectoryName(name);
                    // Path.GetDirectoryName returns null for a root path, which ends the climb
                    // with the row's ID.
                    if (origpath == null)
                    {
                        return name;
                    }

                    return GetInitialFolderPath(origpath, name);
                }

            }
            else
            {
                if (!Directory.Exists(folderpath)) return current_initial_folder_path;

                string pdir = Path.GetDirectoryName(folderpath);
                DataRow[] drs = MyDocs.LockTable.Select("o_ID = '" + MyDocs.Sanitize(pdir) + "'");
                if (drs.Length == 0)
                {
                    return current_initial_folder_path;
                }
                string unlocked = drs[0]["ID"].ToString();
                string newpath = Path.Combine(unlocked, Path.GetFileName(current_initial_folder_path));
                return GetInitialFolderPath(pdir, newpath);
            }


        }
        /// <summary>
        /// Case-insensitive test for the "quicklocker" prefix that LockProcess gives locked file
        /// names.
        /// </summary>
        public static bool IsLockedFile(string filepath)
        {
            return Path.GetFileName(filepath).ToLower().StartsWith("quicklocker");
        }

        /// <summary>
        /// True when the named mutex cannot be opened. Every exception from OpenExisting is treated
        /// as "no other instance", including an access failure.
        /// </summary>
        public static bool IsSingleInstance()
        {
            try
            {
                Mutex.OpenExisting("QuickFileLockerSingleInstance");
            }
            catch
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates or opens the named mutex without initial ownership and blocks until this thread
        /// owns it. Only the same thread can release it, through ReleaseMutex.
        /// </summary>
        public static void WaitForMutex()
        {
            mutex = new Mutex(false, "QuickFileLockerSingleInstance");
            mutex.WaitOne();
        }
        /// <summary>
        /// Does nothing when WaitForMutex never ran. Otherwise it must run on the thread that
        /// acquired the mutex.
        /// </summary>
        public static void ReleaseMutex()
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Post-increment returns the current value and then raises the setting by one, e.g. it
        /// returns 7 and leaves 8. Only the in-memory settings value changes here.
        /// </summary>
        public static int GetMaxFolderID()
        {
            return QuickFileLocker.Properties.Settings.Default.MaxFolderID++;
        }

    }
} // end namespace
