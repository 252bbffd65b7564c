using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QuickFileLocker.Properties;

namespace QuickFileLocker
{
    /// <summary>
    /// The entries of the Encryption menu. A file's content is encrypted with the program's
    /// password as key.
    /// </summary>
    public static class Encryption
    {
        public static void FormsSelectEncrypt()
        {
            foreach (DataRow row in SelectedRows())
            {
                if (!(bool)row["Encrypted"])
                {
                    EncryptFile(row);
                }
            }
        }

        public static void FormsSelectDecrypt()
        {
            foreach (DataRow row in SelectedRows())
            {
                if ((bool)row["Encrypted"])
                {
                    string path = row["ID"].ToString();
                    string content = A.Crypto.Decrypt(File.ReadAllText(path), Settings.Default.Password);
                    File.WriteAllBytes(path, Convert.FromBase64String(content));
                    row["Encrypted"] = false;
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
        public static void FormsPart1()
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
                    foreach (DataRow row in MyDocs.LockTable.Select("ID = '" + MyDocs.Sanitize(file) + "' AND Encrypted = False"))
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
            File.WriteAllText(path, A.Crypto.Encrypt(content, Settings.Default.Password));
            row["Encrypted"] = true;
        }
    }
}
