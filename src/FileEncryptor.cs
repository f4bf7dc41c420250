/*
 * Password-based Rijndael encryption for byte arrays and whole files. New output always begins
 * with a 36-byte header from NewHeader: the four ASCII bytes of _mark, a random 16-byte PBKDF2
 * salt and a random 16-byte IV, followed by ciphertext under a 32-byte key. On decryption,
 * ReadHeader recognises that header; without it, key and IV are derived from the password and the
 * fixed salt, so unmarked data still decrypts. The file methods stream through a 4096-byte buffer
 * and report most failures as false, but exceptions from opening the files propagate to the
 * caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Principal;
using System.IO;
using System.ComponentModel;
using System.Management;
using System.Windows.Forms;

#pragma warning disable 1591

public sealed class FileEncryptor
{
    #region AES

    // Fester Salt der Daten ohne Kennung: sie werden nur noch entschlüsselt
    private static byte[] _salt = Encoding.ASCII.GetBytes("o6806642kbM7c5");

    // Kennung der Daten mit eigenem Salt: Kennung, Salt (16 Bytes), IV (16 Bytes), verschlüsselte Daten
    private const string _mark = "PFE2";
    /// <summary>
    /// Both NewHeader and ReadHeader derive with this count, so changing it makes existing marked
    /// data undecryptable.
    /// </summary>
    private const int _iterations = 100000;

    /// <summary>
    /// Returns the 4 + 16 + 16 = 36 header bytes and hands out the key and IV the caller must
    /// encrypt with; the salt is taken from the generator, so it matches the derived key.
    /// </summary>
    private static byte[] NewHeader(string _Password, out byte[] _Key, out byte[] _IV)
    {
        var _keyGenerator = new Rfc2898DeriveBytes(_Password, 16, _iterations);
        _Key = _keyGenerator.GetBytes(32);
        _IV = new byte[16];
        // A fresh IV on each call means encrypting the same input twice gives different output.
        RandomNumberGenerator.Create().GetBytes(_IV);
        return Encoding.ASCII.GetBytes(_mark).Concat(_keyGenerator.Salt).Concat(_IV).ToArray();
    }

    // Liest Salt und IV hinter der Kennung und gibt die Länge des Kopfes zurück;
    // ohne Kennung kommen Schlüssel und IV wie früher aus Passwort und festem Salt.
    private static int ReadHeader(byte[] _header, int _length, string _Password, out byte[] _Key, out byte[] _IV)
    {
        // Input counts as the new format only with at least 36 bytes and the mark at the start;
        // anything else takes the fallback path below.
        if (_length >= 36 && Encoding.ASCII.GetString(_header, 0, 4) == _mark)
        {
            // Salt sits at offsets 4 to 19 and the IV at 20 to 35, matching the layout written by
            // NewHeader.
            _Key = new Rfc2898DeriveBytes(_Password, _header.Skip(4).Take(16).ToArray(), _iterations).GetBytes(32);
            _IV = _header.Skip(20).Take(16).ToArray();
            return 36;
        }
        // Fallback: the key is the first 32 derived bytes and the IV the next 16 from the same
        // generator, so the order of these two calls matters. Returning 0 tells callers the
        // ciphertext starts at the first byte.
        var _keyGenerator = new PasswordDeriveBytes(_Password, _salt);
        _Key = _keyGenerator.GetBytes(32);
        _IV = _keyGenerator.GetBytes(16);
        return 0;
    }

    public static byte[] DecryptBytes(byte[] _inputBytes, string _Password)
    {
        byte[] _Key, _IV;
        int _start = ReadHeader(_inputBytes, _inputBytes.Length, _Password, out _Key, out _IV);
        return Decrypt(_inputBytes.Skip(_start).ToArray(), _Key, _IV);
    }

    /// <summary>
    /// Mit Rijndael verschlüsseln wir jetzt die Daten
    /// Parameter: _inputBytes        -> Array mit Bytes der zu verschlüsselnden Daten
    ///            _Password    -> Passwort für die Verschlüsselung)
    /// Der Rückgabewert      -> Array mit Bytes der Verschlüsselung
    /// </summary>
    public static byte[] EncryptBytes(byte[] _inputBytes, string _Password)
    {
        byte[] _Key, _IV;
        byte[] _header = NewHeader(_Password, out _Key, out _IV);
        // Header first, then ciphertext; DecryptBytes and DecryptFile expect exactly this order.
        return _header.Concat(Encrypt(_inputBytes, _Key, _IV)).ToArray();
    }

    private static byte[] Encrypt(byte[] _inputBytes, byte[] _Key, byte[] _IV)
    {
        MemoryStream _myOutput = new MemoryStream();

        Rijndael _myRijndael = Rijndael.Create();
        _myRijndael.Key = _Key;
        _myRijndael.IV = _IV;

        CryptoStream _myStream = new CryptoStream(_myOutput, _myRijndael.CreateEncryptor(),
                                                    CryptoStreamMode.Write);
        _myStream.Write(_inputBytes, 0, _inputBytes.Length);
        // Closing the CryptoStream writes the final padded block, and MemoryStream.ToArray still
        // works after the stream is closed.
        _myStream.Close();

        byte[] _myOutPut = _myOutput.ToArray();

        return _myOutPut;
    }

    private static byte[] Decrypt(byte[] _inputBytes, byte[] _Key, byte[] _IV)
    {
        MemoryStream _myOutput = new MemoryStream();

        Rijndael _myRijndael = Rijndael.Create();
        _myRijndael.Key = _Key;
        _myRijndael.IV = _IV;

        CryptoStream _myStream = new CryptoStream(_myOutput, _myRijndael.CreateDecryptor(),
                                                    CryptoStreamMode.Write);
        _myStream.Write(_inputBytes, 0, _inputBytes.Length);
        _myStream.Close();

        byte[] _myOutPut = _myOutput.ToArray();

        return _myOutPut;
    }

    #endregion AES

    #region Rijndael

    //Verwendung von Rijndael zum verschlüsseln von Files und Daten

    public static bool EncryptFile(string _infileName, string _targetdir, string Password, bool del_orig)
    {
        bool result = true;

        byte[] _myKey, _myIV;
        byte[] _myHeader = NewHeader(Password, out _myKey, out _myIV);

        // _targetdir now holds the output file path, e.g. a.txt with target D:\out gives
        // D:\out\a.txt.pfe.
        _targetdir = Path.Combine(_targetdir, Path.GetFileName(_infileName) + ".pfe");

        // Opened outside the try, so a missing or locked input throws to the caller; if the output
        // cannot be opened, this stream is closed before rethrowing.
        FileStream _myInFileStream = new FileStream(_infileName, FileMode.Open, FileAccess.Read);
        FileStream _myOutFileStream;
        try
        {
            _myOutFileStream = new FileStream(_targetdir, FileMode.OpenOrCreate, FileAccess.Write);
        }
        catch
        {
            _myInFileStream.Close();
            throw;
        }

        try
        {
            // OpenOrCreate keeps an existing file's bytes, so truncating first stops old content
            // from trailing the new header and ciphertext.
            _myOutFileStream.SetLength(0);
            _myOutFileStream.Write(_myHeader, 0, _myHeader.Length);

            //_myBuffer (temporary place for the characters to encrypt)
            byte[] _myBuffer = new byte[4097];
            long _myBytesProcessed = 0;
            long _myFileLength = _myInFileStream.Length;
            RijndaelManaged _myRijndael = new RijndaelManaged();

            CryptoStream _myEncryptStream = new CryptoStream(_myOutFileStream,
                                                             _myRijndael.CreateEncryptor(_myKey, _myIV),
                                                             CryptoStreamMode.Write);

            // Reads until the input length measured before the loop has been consumed, taking at
            // most 4096 bytes per pass.
            while (_myBytesProcessed < _myFileLength)
            {
                int count = _myInFileStream.Read(_myBuffer, 0, 4096);

                _myEncryptStream.Write(_myBuffer, 0, count);
                _myBytesProcessed = _myBytesProcessed + count;

            }

            // FlushFinalBlock pads and writes the last block; closing the CryptoStream then also
            // closes the output file stream.
            _myEncryptStream.FlushFinalBlock();
            _myEncryptStream.Close();

            // The input has to be closed before the original file can be deleted.
            _myInFileStream.Close();
            if (del_orig == true) //Ursprungsdatei löschen
            {
                FileInfo _fileInfo = new FileInfo(_infileName);
                // A read-only file cannot be deleted, so the flag is toggled off first.
                if ((_fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) > 0)
                {
                    _fileInfo.Attributes ^= System.IO.FileAttributes.ReadOnly;
                    File.Delete(_infileName);
                }
                else
                {
                    _fileInfo.Delete();
                }
            }

        }
        catch (Exception)
        {
            // Any failure, including one while deleting the original, gives false, and the partly
            // written output is removed below.
            result = false;
        }

        // On success these streams are already closed; closing again has no effect.
        _myInFileStream.Close();
        _myOutFileStream.Close();

        if (result == false)
            if (File.Exists(_targetdir))
                File.Delete(_targetdir); //remove unfinished encrypted file.

        return result;
    }

    /// <summary>
    /// Decrypts into name + .part and replaces the final file only after success, so a failed run
    /// leaves an existing target untouched.
    /// </summary>
    public static bool DecryptFile(string _infileName, string _targetdir, string _Password, bool del_orig)
    {
        bool result = true;

        byte[] _myKey, _myIV;
        FileStream _myInFileStream = new FileStream(_infileName, FileMode.Open, FileAccess.Read);

        // Every ".pfe" in the file name is removed, not only the extension, e.g. a.pfe.txt.pfe
        // becomes a.txt.
        _targetdir = Path.Combine(_targetdir, Path.GetFileName(_infileName).Replace(".pfe", string.Empty));
        // erst nach dem Entschlüsseln ersetzt die Datei eine vorhandene
        string _partFile = _targetdir + ".part";
        FileStream _myOutFileStream;
        try
        {
            _myOutFileStream = new FileStream(_partFile, FileMode.OpenOrCreate, FileAccess.Write);
        }
        catch
        {
            _myInFileStream.Close();
            throw;
        }

        try
        {
            _myOutFileStream.SetLength(0);

            //_myBuffer (temporary place for the characters to decrypt)
            byte[] _myBuffer = new byte[4097];
            // Reads up to 36 bytes and lets ReadHeader decide where the ciphertext starts:
            // position 36 for marked files, or back to 0 for unmarked ones.
            _myInFileStream.Position = ReadHeader(_myBuffer, _myInFileStream.Read(_myBuffer, 0, 36), _Password, out _myKey, out _myIV);
            long _myBytesProcessed = _myInFileStream.Position;
            long _myFileLength = _myInFileStream.Length;

            RijndaelManaged _myRijndael = new RijndaelManaged();

            CryptoStream _myDecryptStream = new CryptoStream(_myOutFileStream,
                                                             _myRijndael.CreateDecryptor(_myKey, _myIV),
                                                             CryptoStreamMode.Write);

            while (_myBytesProcessed < _myFileLength)
            {
                int count = _myInFileStream.Read(_myBuffer, 0, 4096);

                _myDecryptStream.Write(_myBuffer, 0, count);
                _myBytesProcessed = _myBytesProcessed + count;
            }

            // Padding is checked here, so a wrong password usually fails at this point and the
            // .part file is deleted.
            _myDecryptStream.FlushFinalBlock();
            _myDecryptStream.Dispose();

            _myInFileStream.Close();
            if (del_orig == true)
            {
                FileInfo _fileInfo = new FileInfo(_infileName);
                if ((_fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) > 0)
                {
                    _fileInfo.Attributes ^= System.IO.FileAttributes.ReadOnly;
                    File.Delete(_infileName);
                }
                else
                {
                    _fileInfo.Delete();
                }
            }
        }
        catch (Exception)
        {
            result = false;
        }

        _myInFileStream.Close();
        _myInFileStream.Dispose();

        _myOutFileStream.Close();
        _myOutFileStream.Dispose();

        if (result == false)
            if (File.Exists(_partFile))
                File.Delete(_partFile);//remove corrupt file ;-)

        // File.Delete does nothing when the target does not exist, so this either replaces an
        // existing file or just renames the .part file; exceptions here are not caught.
        if (result == true)
        {
            File.Delete(_targetdir);
            File.Move(_partFile, _targetdir);
        }

        return result;
    }

    #endregion
}
