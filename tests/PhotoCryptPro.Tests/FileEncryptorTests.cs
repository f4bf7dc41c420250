/*
 * Tests FileEncryptor's file and byte APIs. They cover round trips with the same password, the
 * FILE.pfe name in the chosen target folder, different output for repeated encryption, reading the
 * older format without salt and IV, and deleting the source. Every test instance gets its own
 * temporary folder.
 */
using System;
using System.IO;
using Xunit;

public class FileEncryptorTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose afterwards, which deletes this
    /// folder recursively.
    /// </summary>
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    readonly byte[] original = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 };
    // original, encrypted with "geheim" in the format without salt and IV, as the program wrote it before
    readonly byte[] unsalted = Convert.FromBase64String("9yHHmJ05K0cBmne6/P9KRrsubpKZH8xvaADCwOdP6W0=");

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    string Original()
    {
        // The original lives in the subfolder "in", so output written to the parent folder or to
        // "out" never lands beside it.
        string file = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "in")).FullName, "photo.jpg");
        File.WriteAllBytes(file, original);
        return file;
    }

    [Fact]
    public void EncryptIntoOtherFolderThenDecryptGivesBytesBack()
    {
        string file = Original();
        string target = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;

        Assert.True(FileEncryptor.EncryptFile(file, target, "geheim", false));
        string encrypted = Path.Combine(target, "photo.jpg.pfe");
        Assert.NotEqual(original, File.ReadAllBytes(encrypted));
        // The target folder argument alone decides where photo.jpg.pfe goes; nothing is written
        // next to the source.
        Assert.False(File.Exists(file + ".pfe"));
        Assert.True(FileEncryptor.EncryptFile(file, folder, "geheim", false));
        // Encrypting the same file with the same password twice must give different bytes.
        Assert.NotEqual(File.ReadAllBytes(encrypted), File.ReadAllBytes(Path.Combine(folder, "photo.jpg.pfe")));

        // With the original deleted, the next step shows that DecryptFile recreates photo.jpg,
        // without the .pfe ending, in the given folder.
        File.Delete(file);
        Assert.True(FileEncryptor.DecryptFile(encrypted, Path.GetDirectoryName(file), "geheim", false));
        Assert.Equal(original, File.ReadAllBytes(file));
    }

    [Fact]
    public void UnsaltedFileFailsWithWrongPasswordAndDecryptsWithItsOwn()
    {
        string file = Original();
        File.WriteAllBytes(Path.Combine(folder, "photo.jpg.pfe"), unsalted);

        // A wrong password must return false and leave the existing photo.jpg unchanged.
        Assert.False(FileEncryptor.DecryptFile(Path.Combine(folder, "photo.jpg.pfe"), Path.GetDirectoryName(file), "falsch", false));
        Assert.Equal(original, File.ReadAllBytes(file));
        File.Delete(file);
        // With the original gone, a failed decryption must leave no output at all: only the .pfe
        // file may remain anywhere under the folder.
        Assert.False(FileEncryptor.DecryptFile(Path.Combine(folder, "photo.jpg.pfe"), Path.GetDirectoryName(file), "falsch", false));
        Assert.Equal(new[] { Path.Combine(folder, "photo.jpg.pfe") }, Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
        Assert.True(FileEncryptor.DecryptFile(Path.Combine(folder, "photo.jpg.pfe"), Path.GetDirectoryName(file), "geheim", false));
        Assert.Equal(original, File.ReadAllBytes(file));
    }

    [Fact]
    public void DeleteOriginalRemovesReadOnlyFile()
    {
        string file = Original();
        File.SetAttributes(file, FileAttributes.ReadOnly);

        // True as the last argument removes the source after encrypting, even when the read-only
        // attribute is set.
        Assert.True(FileEncryptor.EncryptFile(file, folder, "geheim", true));
        Assert.False(File.Exists(file));
        Assert.True(File.Exists(Path.Combine(folder, "photo.jpg.pfe")));
    }

    [Fact]
    public void EncryptBytesThenDecryptBytesGivesBytesBack()
    {
        byte[] encrypted = FileEncryptor.EncryptBytes(original, "geheim");
        Assert.NotEqual(original, encrypted);
        Assert.Equal(original, FileEncryptor.DecryptBytes(encrypted, "geheim"));
        // The byte API also gives different output on each call, and DecryptBytes also reads the
        // older format.
        Assert.NotEqual(encrypted, FileEncryptor.EncryptBytes(original, "geheim"));
        Assert.Equal(original, FileEncryptor.DecryptBytes(unsalted, "geheim"));
    }
}
