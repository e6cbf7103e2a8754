/*
 * Manages license signing keys: it works out which key a license file refers to, falls back to a
 * pick dialog when needed, then signs, decrypts or checks licenses with that key. Keys are stored
 * as .lsk files in the configured key folder, and the static constructor copies that folder into
 * Configuration.KeyFolder before any member runs. SelectKeysInternal is the shared lookup path: it
 * tries the stored key name first, then PickKeys, and writes the chosen key's location back into
 * LicenseFile.KeyName. BackupKeys and RestoreKeys share one container format: a tag byte, an
 * optional IV, a length, then a payload of count, name and exported-key records, which may be
 * Triple DES encrypted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ZaltaVex.Licensing.Management.v5;
using Elrora.Shared;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    /// <summary>
    /// Exposes only static members; the private constructor keeps it from being instantiated.
    /// </summary>
    public sealed class KeyManager
    {
        /// <summary>
        /// A random identifier in "N" format (32 hex digits, no dashes), created once when the type
        /// is first used.
        /// </summary>
        static string _sessionId;

        private KeyManager() { }
        /// <summary>
        /// Runs once, before the first static member is used, so Configuration.KeyFolder reflects
        /// the setting as it was read at that moment.
        /// </summary>
        static KeyManager()
        {
            _sessionId = Guid.NewGuid().ToString("N");
            Configuration.KeyFolder = Settings.LicensingEldeVan.KeyFolder;
        }

        /// <summary>
        /// Looks up a key from the license's owning file without forcing a new pick. The cancel
        /// flag is discarded, so a cancelled dialog and a missing key both return false. As a side
        /// effect, the lookup may rewrite LicenseFile.KeyName.
        /// </summary>
        public static bool SignLicense(ZaltaVex.Licensing.v5.SecureLicense license, bool pickIfNeeded)
        {
            bool cancel;
            LicenseKey key = SelectKeysInternal(license.LicenseFile, pickIfNeeded, false, out cancel);
            if (key == null)
                return false;
            else
                return SignLicense(license, key);
        }

        /// <summary>
        /// Lookup order: the file's KeyName, or else the first license's KeyName, is passed to
        /// FindKeys unless forceNewKeys is set. On a miss, the pick dialog appears only if
        /// pickIfNeeded or forceNewKeys is true. Cancel sets cancel and returns null with KeyName
        /// left untouched. When nothing matches and no dialog is allowed, the result is null.
        /// </summary>
        private static LicenseKey SelectKeysInternal(LicenseFile licenseFile, bool pickIfNeeded, bool forceNewKeys, out bool cancel)
        {
            cancel = false;
            LicenseKey key = null;

            string keyName = licenseFile.KeyName;
            // A null or empty file-level name falls back to the first contained license's name. If
            // there are no licenses, keyName stays empty and the name lookup is skipped.
            if (keyName == null || keyName.Length == 0)
                if (licenseFile.Licenses.Count > 0)
                    keyName = licenseFile.Licenses[0].KeyName;

            if (!forceNewKeys && keyName != null && keyName.Length > 0)
            {
                key = FindKeys(keyName);
                // A hit returns immediately, so KeyName is not rewritten for keys found by name.
                if (key != null)
                    return key;
            }

            if (pickIfNeeded || forceNewKeys)
            {
                DialogResult result;
                key = PickKeys(out result);
                // Only Cancel is reported to the caller; Retry or Abort also produce a null key
                // but leave cancel false.
                if (result == DialogResult.Cancel)
                {
                    cancel = true;
                    return null;
                }
            }

            // Stores the short file name when the key's location starts with the key folder path
            // (compared case-insensitively), and the full path otherwise. Example: with folder
            // C:\Keys and location C:\Keys\Main.lsk, the first seven characters match and KeyName
            // becomes Main.
            if (key != null && key.Location != null)
            {
                if (string.Compare(Settings.LicensingEldeVan.KeyFolder, 0, key.Location, 0, Settings.LicensingEldeVan.KeyFolder.Length, true) == 0)
                {
                    string name = Path.GetFileNameWithoutExtension(key.Location);
                    if (licenseFile.KeyName != name)
                        licenseFile.KeyName = name;
                }
                else if (licenseFile.KeyName != key.Location)
                {
                    licenseFile.KeyName = key.Location;
                }
            }
            return key;
        }

        /// <summary>
        /// Signs the license in place and turns failures into false. A SecureLicenseException with
        /// ErrorId E_CannotResignWithTrial shows its message, NoLicenseException is silent, and any
        /// other exception is shown through ShowException. A SecureLicenseException with any other
        /// id is rethrown by the bare throw with its stack intact, and the later catch (Exception)
        /// does not see it because sibling catch clauses never handle each other's exceptions.
        /// </summary>
        public static bool SignLicense(SecureLicense license, LicenseKey key)
        {
            try
            {
                key.SignLicense(license);
                return true;
            }
            catch (SecureLicenseException ex)
            {
                if (ex.ErrorId == "E_CannotResignWithTrial")
                {
                    MessageBoxEx.Show(null, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    throw;
                }
            }
            catch (NoLicenseException)
            {
                return false;
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowException(e);
                return false;
            }
        }

        /// <summary>
        /// A file with no licenses counts as signed without looking up a key, so no dialog appears.
        /// Otherwise every license is signed with the one resolved key.
        /// </summary>
        public static bool SignLicenseFile(LicenseFile licenseFile, bool pickIfNeeded)
        {
            if (licenseFile.Licenses.Count == 0)
                return true;

            LicenseKey key = SelectKeys(licenseFile, pickIfNeeded);
            if (key == null)
                return false;
            
            return SignLicenseFileWithKeys(licenseFile, key);
        }

        /// <summary>
        /// Stops at the first license that fails. Earlier licenses stay signed, and later ones are
        /// not touched by this loop.
        /// </summary>
        private static bool SignLicenseFileWithKeys(LicenseFile licenseFile, LicenseKey key)
        {
            foreach (SecureLicense license in licenseFile.Licenses)
            {
                if (!KeyManager.SignLicense(license, key))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Always shows the pick dialog, because forceNewKeys skips the name lookup. When a key is
        /// chosen, the file's key name is rewritten and every license is re-signed. The re-sign
        /// result is ignored, so a non-null return does not mean all licenses were signed.
        /// </summary>
        public static LicenseKey PickNewKeys(LicenseFile licenseFile)
        {
            bool cancel = false;
            LicenseKey key = SelectKeysInternal(licenseFile, true, true, out cancel);
            if (key != null)
                SignLicenseFileWithKeys(licenseFile, key);
            return key;
        }

        public static LicenseKey PickKeys()
        {
            DialogResult result;
            return PickKeys(out result);
        }

        /// <summary>
        /// Maps the dialog result to a key: Ignore returns LicenseKey.UnsignedKeys, OK returns the
        /// form's selection, and any other result returns null. The selection is read inside the
        /// using block, before the form is disposed.
        /// </summary>
        private static LicenseKey PickKeys(out DialogResult result)
        {
            using (PickKeysForm form = new PickKeysForm())
            {
                // result is assigned before the switch so callers see the raw dialog outcome even
                // when the key is null.
                result = form.ShowDialog();
                switch (result)
                {
                    case DialogResult.Ignore:
                        return LicenseKey.UnsignedKeys;
                    case DialogResult.OK:
                        return form.LicenseKey;
                    case DialogResult.Cancel:
                    case DialogResult.Retry:
                    case DialogResult.Abort:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// A null name or one starting with NONE: returns null, and so does any exception from the
        /// LicenseKey constructor. Callers therefore treat an unreadable key the same as no key.
        /// </summary>
        public static LicenseKey FindKeys(string name)
        {
            try
            {
                if (name == null || name.StartsWith("NONE:"))
                    return null;

                return new LicenseKey(name);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Loads each .lsk file in the key folder. Files that fail to load are skipped, so the
        /// array can be shorter than the file count. A missing folder gives an empty array rather
        /// than an exception.
        /// </summary>
        public static LicenseKey[] GetKnownKeys()
        {
            if (!Directory.Exists(Settings.LicensingEldeVan.KeyFolder))
                return new LicenseKey[0];

            List<LicenseKey> keys = new List<LicenseKey>();
            foreach (string s in Directory.GetFiles(Settings.LicensingEldeVan.KeyFolder, "*.lsk"))
            {
                try
                {
                    keys.Add(new LicenseKey(s));
                }
                catch { }
            }

            return keys.ToArray();
        }

        /// <summary>
        /// Checks only that the file is present. The name gets .lsk appended, so pass it without an
        /// extension.
        /// </summary>
        public static bool KeysExist(string name)
        {
            if (!Directory.Exists(Settings.LicensingEldeVan.KeyFolder))
                return false;

            return File.Exists(Path.Combine(Settings.LicensingEldeVan.KeyFolder, name + ".lsk"));
        }

        /// <summary>
        /// Returns the form's key only when the dialog ends with OK; any other result gives null.
        /// </summary>
        public static LicenseKey CreateNewKeys(string suggestedName)
        {
            using (ZaltaVex.Licensing.EldeVan.v5.NewKeysForm form = new ZaltaVex.Licensing.EldeVan.v5.NewKeysForm())
            {
                form.SuggestedName = suggestedName;
                if (form.ShowDialog() == DialogResult.OK)
                    return form.LicenseKey;
            }
            return null;
        }

        /// <summary>
        /// Generates a key of keySize bits and saves it at path. If promptForBackup is set and the
        /// user answers Yes, it calls BackupKeys with a null path and password, so the user is
        /// asked for both. The backup outcome does not affect the return value.
        /// </summary>
        public static LicenseKey CreateNewKeysAt(string path, int keySize, bool promptForBackup)
        {
            LicenseKey keys = LicenseKey.CreateKey(keySize, null);
            keys.Save(path, true);
            if (promptForBackup && MessageBoxEx.Show("BackupKeys", "License keys are a critical part of securing your software. Keys are required to sign licenses, create serial numbers and other license codes.\r\n\r\nIf the keys are lost they cannot be recreated. You should backup keys immediately to external media or other secure location should you ever need to restore the keys at a later time.\r\n\r\nDo you want to backup the keys now?", "Backup Keys", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                BackupKeys(new LicenseKey[] { keys }, null, null);
            return keys;
        }

        /// <summary>
        /// Loads the key first, so an unreadable source fails before anything is written. The copy
        /// takes the source file name with a .lsk extension inside the key folder; for example,
        /// D:\x\Main.key becomes Main.lsk there. An existing target is replaced only after a Yes
        /// answer; No or Cancel returns false.
        /// </summary>
        public static bool ImportKeys(string path)
        {
            if (path == null || !File.Exists(path))
                return false;

            try
            {
                LicenseKey keys = new LicenseKey(path);
                string newPath = Path.Combine(Settings.LicensingEldeVan.KeyFolder, Path.GetFileNameWithoutExtension(path) + ".lsk");
                if (File.Exists(newPath))
                {
                    if (MessageBoxEx.Show("Keys with that name already exist. Would you like to overwrite the existing keys?", null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return false;
                }

                keys.Save(newPath, true);
                return true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowException(ex);
                return false;
            }
        }

        public static string MakeZaltaVexKeys(ZaltaVex.Licensing.Management.v5.LicenseKey key, bool vb)
        {
            return key.MakeZaltaVexKeys(vb);
        }

        #region Interfaces

        /// <summary>
        /// Public entry to the lookup path without forcing a new pick. It throws on a null file and
        /// discards the cancel flag, so a cancelled dialog and a missing key both return null.
        /// </summary>
        public static LicenseKey SelectKeys(LicenseFile licenseFile, bool promptIfNeeded)
        {
            if (licenseFile == null)
                throw new ArgumentNullException("licenseFile");

            bool cancel = false;
            return SelectKeysInternal(licenseFile, promptIfNeeded, false, out cancel);
        }

        /// <summary>
        /// Prompting is on by default.
        /// </summary>
        public static LicenseKey SelectKeys(LicenseFile licenseFile)
        {
            return SelectKeys(licenseFile,true);
        }

        public static Elrora.Shared.TriBool CheckSignature(ZaltaVex.Licensing.v5.SecureLicense license)
        {
            ZaltaVex.Licensing.v5.VerifySignatureResult result;
            return CheckSignature(license, out result);
        }

        /// <summary>
        /// Has three outcomes. Null means there is no license, no signature, or no key found
        /// without prompting. True is returned only when ValidateSignature returns Ok. False covers
        /// any other result or any exception. result keeps its default value unless validation
        /// actually ran.
        /// </summary>
        public static Elrora.Shared.TriBool CheckSignature(ZaltaVex.Licensing.v5.SecureLicense license, out ZaltaVex.Licensing.v5.VerifySignatureResult result)
        {
            result = default(ZaltaVex.Licensing.v5.VerifySignatureResult);
            if (license == null || license.Signature == null)
                return Elrora.Shared.TriBoolValue.Null;

            try
            {
                // With pickIfNeeded false, checking never opens the pick dialog; an unresolved key
                // name gives Null.
                LicenseKey key = SelectKeys(license.LicenseFile, false);
                if (key == null)
                    return Elrora.Shared.TriBoolValue.Null;

                result = key.ValidateSignature(license);
                
                return result == ZaltaVex.Licensing.v5.VerifySignatureResult.Ok ? Elrora.Shared.TriBoolValue.True : Elrora.Shared.TriBoolValue.False;
            }
            catch
            {
                return Elrora.Shared.TriBoolValue.False;
            }
        }

        /// <summary>
        /// A null path or password means the user is asked for it. Cancelling the save dialog
        /// returns false before anything is written, but cancelling or leaving the password blank
        /// just produces an unencrypted backup. Write errors are shown and reported as false; a
        /// null keys array throws.
        /// </summary>
        public static bool BackupKeys(LicenseKey[] keys, string path, string password)
        {
            if (keys == null)
                throw new ArgumentNullException("keys");

            if (path == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Title = "Backup License Keys";
                    dialog.FileName = "ZaltaVex Keys Backup.clsk";
                    dialog.Filter = "License Key Backup Files (*.clsk)|*.clsk|All Files (*.*)|*.*";
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return false;

                    path = dialog.FileName;
                }
            }

            if (password == null)
            {
                MessageBoxEx dialog = new MessageBoxEx(null, "Please enter a password to protect the backup. If left blank the keys will be stored in an unencrypted format.", "Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 0);
                Label label = new Label();
                label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                label.Text = "Password:";
                dialog.AddCustomControl(label);
                TextBox textBox = new TextBox();
                textBox.UseSystemPasswordChar = true;
                textBox.Width = 200;
                dialog.AddCustomControl(textBox);
                label = new Label();
                label.Text = "Please make note of the password for future reference.";
                label.Width = 400;
                dialog.AddCustomControl(label);
                // Blank input becomes null, which selects the plain 'P' format below.
                if (dialog.ShowDialog() == DialogResult.OK)
                    password = textBox.Text.Length > 0 ? textBox.Text : null;
            }

            try
            {
                // Payload layout: an Int32 count, then for each key an Int32 byte length and the
                // UTF-16 name, then an Int32 length and the exported key bytes. BitConverter
                // writes lengths in platform byte order. Example: one key named Main takes 4 + 4 +
                // 8 + 4 bytes plus the export length.
                using (MemoryStream mem = new MemoryStream())
                {
                    mem.Write(BitConverter.GetBytes(keys.Length), 0, 4);
                    foreach (LicenseKey key in keys)
                    {
                        byte[] exported = key.Export(true);
                        // Only the file name without its extension is stored, so a restore puts
                        // the key back into the key folder under that name.
                        string name = Path.GetFileNameWithoutExtension(key.Location);
                        byte[] bytes = Encoding.Unicode.GetBytes(name);
                        mem.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                        mem.Write(bytes, 0, bytes.Length);
                        mem.Write(BitConverter.GetBytes(exported.Length), 0, 4);
                        mem.Write(exported, 0, exported.Length);
                    }

                    mem.Flush();

                    using (FileStream stream = File.Open(path, FileMode.Create))
                    {
                        byte[] data = mem.ToArray();
                        // Encrypted file: 'C', the 8-byte Triple DES IV, an Int32 ciphertext
                        // length, then the ciphertext. Plain file: 'P', an Int32 length, then the
                        // payload.
                        if (password != null)
                        {
                            using (System.Security.Cryptography.TripleDESCryptoServiceProvider des = new System.Security.Cryptography.TripleDESCryptoServiceProvider())
                            {
                                System.Security.Cryptography.PasswordDeriveBytes pass = new System.Security.Cryptography.PasswordDeriveBytes(password, new byte[16]);

                                // The IV is generated first because it is both passed to
                                // CryptDeriveKey and written to the file ahead of the ciphertext.
                                des.GenerateIV();
                                stream.WriteByte((byte)'C');
                                stream.Write(des.IV, 0, des.IV.Length);

                                des.Key = pass.CryptDeriveKey("TripleDES", "SHA1", 0, des.IV);
                                data = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                                des.Clear();
                            }
                        }
                        else
                        {
                            stream.WriteByte((byte)'P');
                        }

                        stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
                        stream.Write(data, 0, data.Length);
                        stream.Flush();
                        stream.Close();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads a backup written by BackupKeys and parses every record into memory before any file
        /// is saved, then saves each key as its name plus .lsk in the key folder. A structural
        /// mismatch shows the corrupt-file message and returns; any other exception is shown.
        /// Nothing is returned, so callers cannot tell success from cancellation.
        /// </summary>
        public static void RestoreKeys(string path, string password,bool overwriteWithoutPrompting)
        {
            if (path == null)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = "Restore License Keys";
                    dialog.FileName = "ZaltaVex Keys Backup.clsk";
                    dialog.Filter = "License Key Backup Files (*.clsk)|*.clsk|All Files (*.*)|*.*";
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;

                    path = dialog.FileName;
                }
            }

            try
            {
                byte[] data = null;
                byte[] len4 = new byte[4];

                using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    // The first byte selects the format. Any other value, including -1 from an
                    // empty file, is rejected.
                    switch (stream.ReadByte())
                    {
                        case 'C':
                            // When no password is supplied, the IV and ciphertext are read first,
                            // then the user is prompted until decryption succeeds or the prompt is
                            // cancelled.
                            if (password == null)
                            {
                                byte[] iv = new byte[8];
                                stream.Read(iv, 0, iv.Length);
                                stream.Read(len4, 0, 4);
                                byte[] bytes = new byte[BitConverter.ToInt32(len4, 0)];
                                // A short read of the ciphertext means the file is truncated; this
                                // is caught before any password prompt.
                                int read = stream.Read(bytes, 0, bytes.Length);
                                if (read != bytes.Length)
                                {
                                    ShowInvalidBackup();
                                    return;
                                }

                                // A wrong password normally fails the padding check with a
                                // CryptographicException. That exception is swallowed so the
                                // prompt repeats; cancelling the prompt returns without restoring
                                // anything.
                                while (true)
                                {
                                    MessageBoxEx dialog = new MessageBoxEx(null, "The keys were backed up with a password. Please enter a password to access the backed up keys.", "Enter Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 0);
                                    Label label = new Label();
                                    label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                                    label.Text = "Password:";
                                    dialog.AddCustomControl(label);
                                    TextBox textBox = new TextBox();
                                    textBox.UseSystemPasswordChar = true;
                                    textBox.Width = 200;
                                    dialog.AddCustomControl(textBox);
                                    if (dialog.ShowDialog() == DialogResult.OK)
                                        password = textBox.Text.Length > 0 ? textBox.Text : null;
                                    else
                                        return;

                                    try
                                    {
                                        using (System.Security.Cryptography.TripleDESCryptoServiceProvider des = new System.Security.Cryptography.TripleDESCryptoServiceProvider())
                                        {
                                            System.Security.Cryptography.PasswordDeriveBytes pass = new System.Security.Cryptography.PasswordDeriveBytes(password, new byte[16]);
                                            des.Key = pass.CryptDeriveKey("TripleDES", "SHA1", 0, des.IV);
                                            des.IV = iv;
                                            data = des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length);
                                            des.Clear();
                                        }
                                        break;
                                    }
                                    catch (System.Security.Cryptography.CryptographicException) { }
                                }
                            }
                            break;
                        // Plain payload: an Int32 length, then that many bytes.
                        case 'P':
                            stream.Read(len4, 0, 4);
                            data = new byte[BitConverter.ToInt32(len4, 0)];
                            stream.Read(data, 0, data.Length);
                            break;
                        default:
                            ShowInvalidBackup();
                            return;
                    }
                }

                // Every length-prefixed read is checked, so a truncated payload stops before any
                // key is saved.
                using (MemoryStream mem = new MemoryStream(data))
                {
                    if (mem.Read(len4, 0, 4) != 4)
                    {
                        ShowInvalidBackup();
                        return;
                    }

                    int count = BitConverter.ToInt32(len4, 0);
                    LicenseKey[] keys = new LicenseKey[count];
                    string[] names = new string[count];

                    for (int i = 0; i < count; i++)
                    {
                        if (mem.Read(len4, 0, 4) != 4)
                        {
                            ShowInvalidBackup();
                            return;
                        }
                        string name;
                        byte[] bytes = new byte[BitConverter.ToInt32(len4, 0)];
                        if (mem.Read(bytes, 0, bytes.Length) != bytes.Length)
                        {
                            ShowInvalidBackup();
                            return;
                        }
                        name = Encoding.Unicode.GetString(bytes);

                        if (mem.Read(len4, 0, 4) != 4)
                        {
                            ShowInvalidBackup();
                            return;
                        }
                        bytes = new byte[BitConverter.ToInt32(len4, 0)];
                        if (mem.Read(bytes, 0, bytes.Length) != bytes.Length)
                        {
                            ShowInvalidBackup();
                            return;
                        }
                        using (MemoryStream mem2 = new MemoryStream(bytes))
                        {
                            // The key is rebuilt from its exported bytes; its name is stored
                            // separately in names.
                            keys[i] = new LicenseKey(mem2);
                            names[i] = name;
                        }
                    }
                    // Second pass: each key whose target file already exists triggers a prompt,
                    // unless overwriteWithoutPrompting is set, either on entry or by Yes (All).
                    for (int i = 0; i < count; i++)
                    {
						string nameAndPath = Path.Combine(Settings.LicensingEldeVan.KeyFolder, names[i] + ".lsk");
						bool save = true;
						bool decided = false;

						// Loops until the conflict is settled. Yes reaches the default branch and
						// sets decided. Yes (All) sets the flag for this and all later keys. No
						// clears save. Cancel returns, and keys already saved stay written. Rename
						// points the path at the new name and loops again, so the new name is also
						// checked for a conflict.
						while (!decided && !overwriteWithoutPrompting && File.Exists(nameAndPath) && save)
						{
							MessageBoxEx prompt = new MessageBoxEx(null, string.Format("The keys '{0}' already exist. Do you want to overwrite the existing keys?", names[i]), "Overwrite?");
							prompt.SetIcon(MessageBoxIcon.Warning);
							prompt.AddButton("&Yes", DialogResult.Yes, false, false);
							prompt.AddButton("&Yes (All)", DialogResult.OK, false, false);
							prompt.AddButton("&Rename...", DialogResult.Retry, true, false);
							prompt.AddButton("&No", DialogResult.No, false, false);
							prompt.AddButton("&Cancel", DialogResult.Cancel, false, true);

							switch (prompt.ShowDialogEx(null))
							{
								case DialogResult.OK:
									overwriteWithoutPrompting = true;
									break;
								case DialogResult.Cancel:
									return;
								case DialogResult.Retry:
									{
										// Cancelling the rename dialog falls through to the break
										// below, so the overwrite prompt shows again for the same
										// name.
										MessageBoxEx dialog = new MessageBoxEx(null, "New name name:", "New Name");
										dialog.SetButtons(MessageBoxButtons.OKCancel);
										TextBox textBox = new TextBox();
										textBox.Width = 300;
										textBox.Text = names[i];
										dialog.AddCustomControl(textBox);
										if (dialog.ShowDialog() == DialogResult.OK)
										{
											// An empty name is refused and the overwrite prompt is
											// shown again.
											if (textBox.Text.Length == 0)
											{
												MessageBoxEx.Show("Invalid name names.", "Invalid", MessageBoxButtons.OK, MessageBoxIcon.Error);
												continue;
											}

											nameAndPath = Path.Combine(Settings.LicensingEldeVan.KeyFolder, textBox.Text + ".lsk");
											names[i] = textBox.Text;
											continue;
										}
									}
									break;
								case DialogResult.No:
									save = false;
									break;
								default:
									decided = true;
									break;
							}
						}
						// Saving overwrites the target; a key skipped with No leaves the existing
						// file as it was.
						if (save)
							keys[i].Save(nameAndPath, true);
					}
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowException(ex);
            }
        }

        /// <summary>
        /// The shared message used for every structural failure while reading a backup.
        /// </summary>
        private static void ShowInvalidBackup()
        {
            MessageBoxEx.Show("The backup file is corrupt or invalid.", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// An already decrypted license returns true without any key lookup. Otherwise the key is
        /// found with prompting allowed, and success is judged by IsStillEncrypted after the call,
        /// since DecryptLicense returns nothing.
        /// </summary>
        public static bool DecryptLicense(ZaltaVex.Licensing.v5.SecureLicense license)
        {
            if (!license.IsStillEncrypted)
                return true;

            LicenseKey key = SelectKeys(license.LicenseFile, true);
            if (key == null)
                return false;

            key.DecryptLicense(license);
            return !license.IsStillEncrypted;
        }
        #endregion

    }
}
