/*
 * Bundles several files into one binary stream, each optionally gzip-compressed and
 * TripleDES-encrypted and carrying string properties, and restores them by loading the stream or
 * writing the files into a folder. SecurePackage runs Save, Load and Expand over a
 * SecurePackageFileCollection. Each SecurePackageFile turns Data into StoredData in PrepareForSave
 * and back in LoadFromSaved, with StorageFlags bits 1 encrypted, 2 has properties and 4 compressed
 * recording how it was stored. A null password or key means no encryption on save and deferred
 * decryption on load.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.IO.Compression;
using System.Collections.Generic;

namespace Elrora.Shared
{
    public class SecurePackage
    {
        private SecurePackageFileCollection _files =
            new SecurePackageFileCollection();

        public SecurePackage()
        {
        }

        public SecurePackageFileCollection Files
        {
            get { return _files; }
        }

        /// <summary>
        /// Writes magic bytes, the file count and an 8-byte offset, then one header per file, then
        /// each file's stored data followed by its length-prefixed properties blob, all in
        /// collection order. A null key leaves every file unencrypted.
        /// </summary>
        public void Save(Stream stm, byte[] key)
        {
            stm.Write(new byte[] { (byte)'X', (byte)'S', (byte)'P', (byte)1 }, 0, 4);	// Magic Number.

            // Accumulates the size of what precedes the data region; each header's fixed fields
            // count as 40 here, with path bytes and their 4-byte length added in the path loop.
            long offset = 0;
            // Preparation runs first because the headers written below need each file's stored
            // length and its encryption and compression state.
            foreach (SecurePackageFile f in _files)
            {
                f.PrepareForSave(this, key);

                offset += 40;
            }


            // Finds the longest directory prefix shared by all non-null paths, compared
            // case-insensitively. For C:\a\b\x.txt and C:\a\c\y.txt it starts at C:\a\b, fails on
            // the second path and climbs to C:\a; it becomes null once GetDirectoryName returns
            // null or the same value at a root.
            string stripPath = null;
            foreach (SecurePackageFile f in _files)
            {
                if (f.Path != null)
                {
                    if (stripPath == null)
                    {
                        stripPath = Path.GetDirectoryName(f.Path);
                    }
                    else
                    {
                        while (!f.Path.StartsWith(stripPath, true, null))
                        {
                            string newStripPath = Path.GetDirectoryName(stripPath);
                            if (newStripPath == stripPath || newStripPath == null)
                            {
                                stripPath = null;
                                break;
                            }
                            else
                            {
                                stripPath = newStripPath;
                            }
                        }
                    }
                }
            }


            foreach (SecurePackageFile f in _files)
            {
                // Removes the shared prefix and its separator, so C:\a\b\x.txt becomes b\x.txt;
                // this changes Path on the file objects themselves. A lone name like x.txt gives
                // an empty prefix and is left alone.
                if (stripPath != null && stripPath.Length > 0)
                {
                    f.Path = f.Path.Substring(stripPath.Length + 1);
                }

                // Paths are stored as UTF-16 bytes after a 4-byte byte count, so x.txt takes 4 +
                // 10 bytes.
                byte[] b = Encoding.Unicode.GetBytes(f.Path);

                offset += b.Length + 4;
            }

            stm.Write(BitConverter.GetBytes(_files.Count), 0, 4);

            offset += 4;		// File Count.
            
            offset += 8;		// Header..
            // Written as the start of the data region, as counted above.
            stm.Write(BitConverter.GetBytes(offset), 0, 8);

            foreach (SecurePackageFile f in _files)
            {
                // Bit 1 encrypted, 2 properties present, 4 compressed; the value is also kept on
                // the file so its state matches what was written.
                long flags = 0;
                if (f.IsEncrypted) flags |= 1;
                if (f.Properties.Count > 0) flags |= 2;
                if (f.IsCompressed) flags |= 4;

                f.StorageFlags = flags;
                stm.Write(BitConverter.GetBytes(flags), 0, 8);

                byte[] b = Encoding.Unicode.GetBytes(f.Path);
                stm.Write(BitConverter.GetBytes(b.Length), 0, 4);
                stm.Write(b, 0, b.Length);

                // Each header records the running offset of its data and its stored length. The
                // offset then steps past this file's data and, when present, its 4-byte properties
                // length and blob, in the same order the final loop writes them.
                stm.Write(BitConverter.GetBytes(offset), 0, 8);
                long nextOffset = Convert.ToInt64(f.StoredData == null ? 0 : f.StoredData.Length);
                stm.Write(BitConverter.GetBytes(nextOffset), 0, 8);
                offset += nextOffset;

                stm.Write(BitConverter.GetBytes(f.Created.ToFileTimeUtc()), 0, 8);
                stm.Write(BitConverter.GetBytes(f.Modified.ToFileTimeUtc()), 0, 8);

                // Passing false rebuilds the properties cache, so the length counted here is the
                // length of the bytes written later from that cache.
                byte[] props = f.SavePropertiesAsBinary(false);
                if (props != null)
                {
                    offset += props.Length + 4;
                }
            }


            foreach (SecurePackageFile f in _files)
            {
                if (f.StoredData != null)
                {
                    stm.Write(f.StoredData, 0, f.StoredData.Length);
                }

                // Passing true reuses the bytes built in the header loop.
                byte[] props = f.SavePropertiesAsBinary(true);
                if (props != null)
                {
                    stm.Write(BitConverter.GetBytes(props.Length), 0, 4);
                    stm.Write(props, 0, props.Length);
                }
            }
        }

        public void Save(string path)
        {
            Save(path, null as byte[]);
        }

        public void Save(Stream stm)
        {
            Save(stm, null as byte[]);
        }

        public void Save(string path, byte[] key)
        {
            using (FileStream stm = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Save(stm, key);
            }
        }

        public void Save(Stream stm, string password)
        {
            Save(stm, GenerateKey(password));
        }
        public void Save(string path, string password)
        {
            Save(path, GenerateKey(password));
        }

        /// <summary>
        /// Reads the layout Save writes and replaces the current file list. All headers come first,
        /// then data and properties in the same entry order; any short read throws
        /// InvalidDataException.
        /// </summary>
        public void Load(Stream stm, byte[] key)
        {
            byte[] buffer = new byte[8];
            if (stm.Read(buffer, 0, 4) != 4) throw new InvalidDataException();
            if (buffer[0] != 'X' || buffer[1] != 'S' || buffer[2] != 'P' || buffer[3] != 1) throw new InvalidDataException();

            if (stm.Read(buffer, 0, 4) != 4) throw new InvalidDataException();
            int count = BitConverter.ToInt32(buffer, 0);

            if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();
            long start = BitConverter.ToInt64(buffer, 0);

            // Reused buffer for path bytes that grows to a multiple of 256 when a path is longer;
            // 600 bytes gives 768.
            byte[] text = new byte[512];

            _files.Clear();
            while (count > 0)
            {
                if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();

                SecurePackageFile f = new SecurePackageFile();
                
                // Flags must be set before LoadFromSaved, which reads them to decide on decryption
                // and decompression.
                f.StorageFlags = BitConverter.ToInt64(buffer, 0);

                if (stm.Read(buffer, 0, 4) != 4) throw new InvalidDataException();
                int txtlen = BitConverter.ToInt32(buffer, 0);
                if (txtlen > text.Length)
                {
                    text = new byte[(txtlen + 255) & ~0xFF];
                }

                if (stm.Read(text, 0, txtlen)!= txtlen) throw new InvalidDataException();
                
                f.Path = Encoding.Unicode.GetString(text, 0, txtlen);
                
                if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();

                if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();
                long size = BitConverter.ToInt64(buffer, 0);
                f.StoredLength = size;

                if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();
                f.Created = DateTime.FromFileTimeUtc(BitConverter.ToInt64(buffer, 0));

                if (stm.Read(buffer, 0, 8) != 8) throw new InvalidDataException();
                f.Modified = DateTime.FromFileTimeUtc(BitConverter.ToInt64(buffer, 0));

                count--;
                _files.Add(f);
            }

            foreach (SecurePackageFile f in _files)
            {
                // A zero stored length skips LoadFromSaved, leaving Data null.
                if (f.StoredLength > 0)
                {
                    byte[] data = new byte[f.StoredLength];
                    if (stm.Read(data, 0, data.Length) != data.Length) throw new InvalidDataException();

                    // Without a key, an encrypted file keeps its stored bytes and stays marked
                    // encrypted until Decrypt is called.
                    f.LoadFromSaved(data, key);
                }

                // Properties follow the data as a 4-byte length and a blob read by
                // LoadPropertiesFromBinary.
                if (0 != (f.StorageFlags & 2))	// Has Properties
                {
                    if (stm.Read(buffer, 0, 4) != 4) throw new InvalidDataException();

                    byte[] data = new byte[BitConverter.ToInt32(buffer, 0)];
                    if (stm.Read(data, 0, data.Length) != data.Length) throw new InvalidDataException();

                    f.LoadPropertiesFromBinary(data);
                }
            }
        }

        public void Load(string path)
        {
            Load(path, null as byte[]);
        }

        public void Load(Stream stm)
        {
            Load(stm, null as byte[]);
        }

        public void Load(string path, byte[] key)
        {
            using (FileStream stm = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(stm, key);
            }
        }

        public void Load(Stream stm, string password)
        {
            Load(stm, GenerateKey(password));
        }
        public void Load(string path, string password)
        {
            Load(path, GenerateKey(password));
        }

        /// <summary>
        /// 24 bytes is the three-key TripleDES key size used by PrepareForSave and LoadFromSaved; a
        /// null password gives a null key, which disables encryption.
        /// </summary>
        private static byte[] GenerateKey(string password)
        {
            if (password == null) return null;

            PasswordDeriveBytes p = new PasswordDeriveBytes(password, null);
            byte[] keybytes = p.GetBytes(24);

            return keybytes;
        }

        /// <summary>
        /// Writes each file under folder, creating subfolders as needed. Encrypted files are first
        /// decrypted with key, and any file that stays encrypted throws InvalidOperationException.
        /// </summary>
        public void Expand(string folder, byte[] key)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // The trailing separator keeps the containment test below from accepting a sibling
            // such as out2 for folder out.
            string baseFolder = Path.GetFullPath(folder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            foreach (SecurePackageFile f in _files)
            {
                if (f.IsEncrypted && !f.Decrypt(key))
                {
                    throw new InvalidOperationException("Still Encrypted.");
                }

                string path = f.Path;
                // A rooted path loses its root, so C:\a\b.txt goes to a\b.txt. Colons in relative
                // paths become underscores so they cannot name a drive.
                if (Path.IsPathRooted(path))
                {
                    path = path.Substring(Path.GetPathRoot(path).Length);
                }
                else
                {
                    path = path.Replace(':', '_');
                }

                // Resolving .. segments before the prefix test means an entry such as ..\x.txt,
                // which would land outside folder, throws InvalidDataException.
                path = Path.GetFullPath(Path.Combine(folder, path));
                if (!path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException();
                }

                string pathFolder = Path.GetDirectoryName(path);
                if (!Directory.Exists(pathFolder)) Directory.CreateDirectory(pathFolder);

                using (FileStream stm = File.Create(path))
                {
                    // An entry with no data is written as an empty file.
                    if (f.Data != null)
                    {
                        stm.Write(f.Data, 0, f.Data.Length);
                    }
                }
            }
        }

        public void Expand(string folder)
        {
            Expand(folder, null as byte[]);
        }
        public void Expand(string folder, string password)
        {
            Expand(folder, GenerateKey(password));
        }
    }

    /// <summary>
    /// One package entry. Its content comes from Data, or from SourcePath, which is read at save
    /// time when Data is null.
    /// </summary>
    public class SecurePackageFile
    {
        private string _path;
        private string _sourcePath;
        private System.DateTime _modified;
        private System.DateTime _created;
        private Dictionary<String, String> _properties =
            new Dictionary<string, string>();

        private byte[] _data;
        private byte[] _storedData;
        private bool _isEncrypted;
        private bool _isCompressed;
        /// <summary>
        /// When true, Path falls back to the whole source path; when false, to its file name only.
        /// </summary>
        private bool _includeFullSourcePath = true;

        /// <summary>
        /// Set from the header on load and from StoredData on save.
        /// </summary>
        private long _storedLength;
        private long _storageFlags;
        /// <summary>
        /// Last blob built by SavePropertiesAsBinary, reused when it is called with cacheOk true.
        /// </summary>
        private byte[] _cachedProperties;

        public SecurePackageFile()
        {
            System.DateTime now = DateTime.UtcNow;
            _created = now;
            _modified = now;
        }

        public string Path
        {
            // An explicit path wins; otherwise the source path is used, in full or as its file
            // name per IncludeFullSourcePath.
            get
            {
                if (_path == null)
                {
                    if (!_includeFullSourcePath)
                    {
                        return System.IO.Path.GetFileName(_sourcePath);
                    }
                    return _sourcePath;
                }
                return _path;
            }
            set { _path = value; }
        }

        public string SourcePath
        {
            get { return _sourcePath; }
            set { _sourcePath = value; }
        }

        public bool IncludeFullSourcePath
        {
            get { return _includeFullSourcePath; }
            set { _includeFullSourcePath = value; }
        }

        public System.DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        public System.DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }

        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public byte[] StoredData
        {
            get { return _storedData; }
        }

        public bool IsEncrypted
        {
            get { return _isEncrypted; }
        }
        public bool IsCompressed
        {
            get { return _isCompressed; }
        }

        public long StoredLength
        {
            get { return _storedLength; }
            set { _storedLength = value; }
        }

        public Dictionary<String, String> Properties
        {
            get { return _properties; }
        }

        internal long StorageFlags
        {
            get { return _storageFlags; }
            set { _storageFlags = value; }
        }

        /// <summary>
        /// Reruns the stored bytes through LoadFromSaved with key, which relies on StorageFlags
        /// still having bit 1 set. A null key, or any exception from decryption or decompression,
        /// returns false.
        /// </summary>
        public bool Decrypt(byte[] key)
        {
            if (key == null) return false;
            try
            {
                LoadFromSaved(_storedData, key);
            }
            catch
            {
                return false;
            }
            _isEncrypted = false;
            return true;
        }

        /// <summary>
        /// Turns Data into StoredData and sets the compressed and encrypted state. Data is read
        /// from SourcePath only when not already set, and the timestamps then come from that file;
        /// otherwise the existing timestamps are converted to UTC.
        /// </summary>
        internal void PrepareForSave(SecurePackage package, byte[] key)
        {
            _storageFlags = 0;
            if (_sourcePath != null)
            {
                if (_data == null)
                {
                    using (FileStream stm = File.OpenRead(_sourcePath))
                    {
                        _data = new byte[stm.Length];
                        stm.Read(_data, 0, System.Convert.ToInt32(stm.Length));
                    }
                    _created = File.GetCreationTimeUtc(_sourcePath);
                    _modified = File.GetLastWriteTimeUtc(_sourcePath);
                }
            }
            else
            {
                _created = _created.ToUniversalTime();
                _modified = _modified.ToUniversalTime();
            }

            // An entry with neither path is named from its list position, so index 2 gives
            // FILE2.dat.
            if (_path == null && _sourcePath == null)
            {
                _path = string.Format("FILE{0}.dat", package.Files.IndexOf(this));
            }

            byte[] zipped = null;
            if (_data != null)
            {
                // Compress
                using (MemoryStream dest = new MemoryStream())
                {
                    using (GZipStream zip = new GZipStream(dest, CompressionMode.Compress, true))
                    {
                        zip.Write(_data, 0, _data.Length);
                        zip.Flush();
                    }

                    zipped = dest.ToArray();
                }
                // Compression is kept only if it does not grow the data; otherwise the raw bytes
                // are stored.
                if (zipped.Length > _data.Length)
                {
                    zipped = _data;
                }
                else
                {
                    _isCompressed = true;
                }

                // Encrypt
                if (key != null)
                {
                    // TripleDES takes a 16- or 24-byte key. The IV is eight zero bytes, stored
                    // ahead of the CBC ciphertext with its PKCS7 padding; 100 input bytes become
                    // 104 ciphertext bytes plus 8 IV bytes, 112 in all.
                    using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
                    {
                        tdes.IV = new byte[8];
                        tdes.Key = key;

                        byte[] enc = tdes.CreateEncryptor().TransformFinalBlock(zipped, 0, zipped.Length);
                        byte[] encPkg = new byte[tdes.IV.Length + enc.Length];

                        Buffer.BlockCopy(tdes.IV, 0, encPkg, 0, tdes.IV.Length);
                        Buffer.BlockCopy(enc, 0, encPkg, tdes.IV.Length, enc.Length);

                        _isEncrypted = true;
                        zipped = encPkg;
                    }
                }
            }

            _storedData = zipped;

            if (zipped != null)
            {
                _storedLength = zipped.Length;
            }
            else
            {
                _storedLength = 0;
            }
        }

        /// <summary>
        /// Reverses PrepareForSave from StorageFlags: it decrypts if bit 1 is set, then
        /// decompresses if bit 4 is set, and otherwise uses the bytes as they are.
        /// </summary>
        internal void LoadFromSaved(byte[] data, byte[] key)
        {
            if (0 != (_storageFlags & 1))		// Encrypted...
            {
                if (key != null)				// Have Key
                {
                    using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
                    {
                        // GenerateIV only sizes the IV array; the real IV is the first 8 stored
                        // bytes, and decryption covers the bytes after it.
                        tdes.GenerateIV();
                        tdes.Key = key;
                        byte[] biv = new byte[tdes.IV.Length];

                        Buffer.BlockCopy(data, 0, biv, 0, biv.Length);

                        tdes.IV = biv;
                        data = tdes.CreateDecryptor().TransformFinalBlock(data, tdes.IV.Length, data.Length - tdes.IV.Length);
                    }
                }
                else							// Delay Key
                {
                    _storedData = data;
                    _isEncrypted = true;
                    return;
                }
            }

            if (0 != (_storageFlags & 4))		// Compressed..
            {
                byte[] buffer = new byte[4096];
                using (MemoryStream stm = new MemoryStream())
                {
                    using (MemoryStream srd = new MemoryStream(data))
                    {
                        using (GZipStream z = new GZipStream(srd, CompressionMode.Decompress))
                        {
                            int read;
                            // Decompresses in 4096-byte chunks until Read returns 0.
                            do
                            {
                                read = z.Read(buffer, 0, buffer.Length);
                                stm.Write(buffer, 0, read);
                            } while (read > 0);
                        }
                    }
                    _data = stm.ToArray();
                }
            }
            else
            {
                _data = data;
            }
        }

        /// <summary>
        /// Serializes properties as a 4-byte count followed by key and value strings from
        /// WriteString. An empty dictionary returns null, which leaves the properties flag clear in
        /// Save. With cacheOk true, an earlier blob is returned even if the properties changed
        /// since it was built.
        /// </summary>
        public byte[] SavePropertiesAsBinary(bool cacheOk)
        {
            if (_properties.Count == 0)
            {
                return null;
            }

            if (_cachedProperties == null || !cacheOk)
            {
                using (MemoryStream stm = new MemoryStream())
                {
                    stm.Write(BitConverter.GetBytes(_properties.Count), 0, 4);

                    foreach (KeyValuePair<String, String> kvp in _properties)
                    {
                        WriteString(stm, kvp.Key);
                        WriteString(stm, kvp.Value);
                    }
                    stm.Flush();
                    _cachedProperties = stm.ToArray();
                }
            }

            return _cachedProperties;
        }

        /// <summary>
        /// Length-prefixed UTF-8: a 4-byte byte count, then the bytes; null is written as -1 with
        /// no bytes.
        /// </summary>
        private void WriteString(Stream stm, string value)
        {
            if (value == null)
            {
                stm.Write(BitConverter.GetBytes(-1), 0, 4);
                return;
            }
            else
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(value);
                stm.Write(BitConverter.GetBytes(data.Length), 0, 4);
                stm.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Expects the layout SavePropertiesAsBinary writes and replaces all current properties;
        /// Dictionary.Add throws on a duplicate or null key.
        /// </summary>
        public void LoadPropertiesFromBinary(byte[] data)
        {
            int num = BitConverter.ToInt32(data, 0);
            _properties.Clear();

            using (MemoryStream stm = new MemoryStream(data, 4, data.Length - 4, false))
            {
                while (num > 0)
                {
                    _properties.Add(ReadString(stm), ReadString(stm));
                    num--;
                }
            }
        }

        private string ReadString(Stream stm)
        {
            byte[] buffer = new byte[4];
            if (stm.Read(buffer, 0, 4) != 4) throw new InvalidDataException();
            int len = System.BitConverter.ToInt32(buffer, 0);
            // -1 is the null marker written by WriteString.
            if (len == -1)
            {
                return null;
            }
            else
            {
                byte[] data = new byte[len];
                if (stm.Read(data, 0, data.Length) != data.Length) throw new InvalidDataException();

                return System.Text.Encoding.UTF8.GetString(data);
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }

    /// <summary>
    /// A list of entries with case-insensitive lookup by Path.
    /// </summary>
    public class SecurePackageFileCollection : List<SecurePackageFile>
    {
        public SecurePackageFileCollection()
        {
        }

        /// <summary>
        /// Returns null rather than throwing when no entry matches.
        /// </summary>
        public SecurePackageFile this[string path]
        {
            get
            {
                int num = IndexOf(path);
                if (num == -1) return null;
                return this[num];
            }
        }

        /// <summary>
        /// Returns the index of the first entry whose Path matches case-insensitively, or -1.
        /// Because Save can shorten paths, lookups after saving must use the shortened form.
        /// </summary>
        public int IndexOf(string path)
        {
            int i = 0;
            foreach (SecurePackageFile f in this)
            {
                if (string.Compare(f.Path, path, true) == 0)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Creates an entry that reads its contents and timestamps from path when the package is
        /// saved.
        /// </summary>
        public SecurePackageFile Add(string path)
        {
            SecurePackageFile f = new SecurePackageFile();
            f.SourcePath = path;

            base.Add(f);
            return f;
        }
    }
}
