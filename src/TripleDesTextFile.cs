using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Principal;
using System.IO;
using System.Management;
using System.Windows.Forms;

#pragma warning disable 1591

#region "String Cryptography"
/// <summary>
/// Stores one ASCII string in a file with Triple DES, using a fixed key and IV. A zero byte marks
/// the end of the text.
/// </summary>
internal sealed class TripleDesTextFile
{
    // Initialisierungsvektor und Schlüssel
    // Der Schlüssel muss 24 Byte haben,der Vekor 8 Byte
    private static byte[] _Key = Encoding.ASCII.GetBytes("u67pofhtrjnhy6hf9i2abd9c");
    /// <summary>
    /// Reading and writing share both arrays, so changing either makes existing files unreadable.
    /// </summary>
    private static byte[] _Vector = Encoding.ASCII.GetBytes("87dfj8a8");

    /// <summary>
    /// Metode oentschlüsseln
    /// Parameter: _FileName -> Pfad und definitiven Dateiname
    /// Rückgabewert ein decryptierter String
    /// </summary>
    public static string ReadEncryptedText(string _FileName)
    {
        try
        {
            // eingelesene Datei einen FileStream
            FileInfo _myFileInfo = new FileInfo(_FileName);
            if (!_myFileInfo.Exists)
                return string.Empty;

            FileStream _myRead = new FileStream(_FileName, FileMode.Open, FileAccess.Read);

            // Decryption
            TripleDES _myTripleDES = new TripleDESCryptoServiceProvider();
            CryptoStream _myDecryptStream = new CryptoStream(_myRead, _myTripleDES.CreateDecryptor(_Key, _Vector), CryptoStreamMode.Read);

            // Entschlüsselte Daten in einer StringBuilder-Array einlesen
            StringBuilder _mydata = new StringBuilder();

            // The ciphertext is at least as long as the plaintext, so the zero byte written by
            // WriteEncryptedText is reached before this bound.
            for (int i = 0; i < _myRead.Length; i++)
            {
                int c = _myDecryptStream.ReadByte();

                if (c == 0)
                    break;

                // Each byte becomes one char, matching the ASCII encoding used when writing.
                _mydata.Append(Convert.ToChar(c));
            }

            // Streams schließen
            _myDecryptStream.Close();
            _myRead.Close();

            // Daten in String schreiben und zurückgeben
            return _mydata.ToString();
        }
        catch (Exception _Except)
        {
            // The error is logged to a file on the desktop, and the caller gets an empty string,
            // the same as for a missing file.
            LogWriter.write(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\ProEncryptExceptions.txt", _Except.Message, _Except.StackTrace);
        }
        return string.Empty;
    }

    /// <summary>
    /// Methode zur Encryption einer Datei
    /// Parameter: _FileName -> Dateiname zum
    ///            _Data     -> Daten, die verschlüsselt in die Datei eingeschreiben werden soll                     
    /// </summary>
    public static void WriteEncryptedText(string _FileName, string _Data)
    {
        //Erstellung der FileStreams
        FileStream _myWrite = new FileStream(_FileName, FileMode.OpenOrCreate, FileAccess.Write);

        //Encryption vollziehen
        TripleDES _myTripleDES = new TripleDESCryptoServiceProvider();

        CryptoStream _myEncryptStream = new CryptoStream(_myWrite, _myTripleDES.CreateEncryptor(_Key, _Vector), CryptoStreamMode.Write);

        //daten in den _myEncrypStream schreiben
        byte[] _industry = Encoding.ASCII.GetBytes(_Data);
        // ASCII encoding writes non-ASCII characters as '?', so they do not survive a round trip.
        _myEncryptStream.Write(_industry, 0, _industry.Length);
        // The terminator lets reading stop before the padding. Text that contains a zero char is
        // cut off there when read.
        _myEncryptStream.WriteByte(0);

        //Streams schließen
        _myEncryptStream.Close();

        _myWrite.Close();
    }
}
#endregion "String Cryptography"
