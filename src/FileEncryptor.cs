using System;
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

    private static byte[] _salt = Encoding.ASCII.GetBytes("o6806642kbM7c5");

    public static byte[] DecryptBytes(byte[] _inputBytes, string _Password)
    {
        var _keyGenerator = new PasswordDeriveBytes(_Password, _salt);
        return Decrypt(_inputBytes, _keyGenerator.GetBytes(32), _keyGenerator.GetBytes(16));
    }

    /// <summary>
    /// Mit Rijndael verschlüsseln wir jetzt die Daten
    /// Parameter: _inputBytes        -> Array mit Bytes der zu verschlüsselnden Daten
    ///            _Password    -> Passwort für die Verschlüsselung)
    /// Der Rückgabewert      -> Array mit Bytes der Verschlüsselung
    /// </summary>
    public static byte[] EncryptBytes(byte[] _inputBytes, string _Password)
    {
        var _keyGenerator = new PasswordDeriveBytes(_Password, _salt);
        return Encrypt(_inputBytes, _keyGenerator.GetBytes(32), _keyGenerator.GetBytes(16));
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

        PasswordDeriveBytes _myKeyGenerator = new PasswordDeriveBytes(Password, _salt);

        _targetdir = Path.Combine(_targetdir, Path.GetFileName(_infileName) + ".pfe");

        FileStream _myInFileStream = new FileStream(_infileName, FileMode.Open, FileAccess.Read);
        FileStream _myOutFileStream = new FileStream(_targetdir, FileMode.OpenOrCreate, FileAccess.Write);

        try
        {
            _myOutFileStream.SetLength(0);

            //_myBuffer (temporary place for the characters to encrypt)
            byte[] _myBuffer = new byte[4097];
            long _myBytesProcessed = 0;
            long _myFileLength = _myInFileStream.Length;
            RijndaelManaged _myRijndael = new RijndaelManaged();

            CryptoStream _myEncryptStream = new CryptoStream(_myOutFileStream,
                                                             _myRijndael.CreateEncryptor(_myKeyGenerator.GetBytes(32), _myKeyGenerator.GetBytes(16)),
                                                             CryptoStreamMode.Write);

            while (_myBytesProcessed < _myFileLength)
            {
                int count = _myInFileStream.Read(_myBuffer, 0, 4096);

                _myEncryptStream.Write(_myBuffer, 0, count);
                _myBytesProcessed = _myBytesProcessed + count;

            }

            _myEncryptStream.FlushFinalBlock();
            _myEncryptStream.Close();

            if (del_orig == true) //Ursprungsdatei löschen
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
        _myOutFileStream.Close();

        if (result == false)
            if (File.Exists(_targetdir))
                File.Delete(_targetdir); //remove unfinished encrypted file.

        return result;
    }

    public static bool DecryptFile(string _infileName, string _targetdir, string _Password, bool del_orig)
    {
        bool result = true;

        PasswordDeriveBytes _myKeyGenerator = new PasswordDeriveBytes(_Password, _salt);
        FileStream _myInFileStream = new FileStream(_infileName, FileMode.Open, FileAccess.Read);

        _targetdir = Path.Combine(_targetdir, Path.GetFileName(_infileName).Replace(".pfe", string.Empty));
        FileStream _myOutFileStream = new FileStream(_targetdir, FileMode.OpenOrCreate, FileAccess.Write);

        try
        {
            _myOutFileStream.SetLength(0);

            //_myBuffer (temporary place for the characters to decrypt)
            byte[] _myBuffer = new byte[4097];
            long _myBytesProcessed = 0;
            long _myFileLength = _myInFileStream.Length;

            RijndaelManaged _myRijndael = new RijndaelManaged();

            CryptoStream _myDecryptStream = new CryptoStream(_myOutFileStream,
                                                             _myRijndael.CreateDecryptor(_myKeyGenerator.GetBytes(32), _myKeyGenerator.GetBytes(16)),
                                                             CryptoStreamMode.Write);

            while (_myBytesProcessed < _myFileLength)
            {
                int count = _myInFileStream.Read(_myBuffer, 0, 4096);

                _myDecryptStream.Write(_myBuffer, 0, count);
                _myBytesProcessed = _myBytesProcessed + count;
            }

            _myDecryptStream.FlushFinalBlock();
            _myDecryptStream.Dispose();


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
            if (File.Exists(_targetdir))
                File.Delete(_targetdir);//remove corrupt file ;-)

        return result;
    }

    #endregion
}
