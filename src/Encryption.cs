using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// The entries of the Encryption menu. A listed, unlocked file's content is encrypted with
    /// the key of the stored list, so a password change does not strand it, and the row is marked
    /// in ContentEncrypted.
    /// </summary>
    public static class Encryption
    {
        public static void FormsSelectEncrypt()
        {
            foreach (DataRow row in SelectedRows())
            {
                if (IsUnlockedFile(row) && !(bool)row["ContentEncrypted"])
                {
                    EncryptFile(row);
                }
            }
        }

        public static void FormsSelectDecrypt()
        {
            foreach (DataRow row in SelectedRows())
            {
                if (IsUnlockedFile(row) && (bool)row["ContentEncrypted"])
                {
                    string path = row["ID"].ToString();
                    string content = A.Crypto.Decrypt(File.ReadAllText(path), MyDocs.ListKey);
                    File.WriteAllBytes(path, Convert.FromBase64String(content));
                    row["ContentEncrypted"] = false;
                }
            }
        }

        /// <summary>
        /// Selects every locked row of the grid.
        /// </summary>
        public static void FormsSelectProtected()
        {
            foreach (DataGridViewRow row in frmMain.Instance.dgFiles.Rows)
            {
                row.Selected = (bool)((DataRowView)row.DataBoundItem)["IsLocked"];
            }
        }

        /// <summary>
        /// Encrypts the listed files among those picked in a file dialog.
        /// </summary>
        public static void FormsEncryptFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                foreach (string file in dialog.FileNames)
                {
                    foreach (DataRow row in MyDocs.LockTable.Select("ID = '" + MyDocs.Sanitize(file) + "' AND ContentEncrypted = False AND IsLocked = False AND IsFolder = False"))
                    {
                        EncryptFile(row);
                    }
                }
            }
        }

        public static void FormsOpenLLK()
        {
            frmMain.Instance.tsmiShow_Click(null, null);
        }

        private static List<DataRow> SelectedRows()
        {
            // Copied first: changing a row can rebind the grid and change its selection.
            List<DataRow> rows = new List<DataRow>();
            foreach (DataGridViewRow row in frmMain.Instance.dgFiles.SelectedRows)
            {
                rows.Add(((DataRowView)row.DataBoundItem).Row);
            }
            return rows;
        }

        private static void EncryptFile(DataRow row)
        {
            string path = row["ID"].ToString();
            string content = Convert.ToBase64String(File.ReadAllBytes(path));
            File.WriteAllText(path, A.Crypto.Encrypt(content, MyDocs.ListKey));
            row["ContentEncrypted"] = true;
        }

        private static bool IsUnlockedFile(DataRow row)
        {
            return !(bool)row["IsLocked"] && !(bool)row["IsFolder"];
        }
    }
}
