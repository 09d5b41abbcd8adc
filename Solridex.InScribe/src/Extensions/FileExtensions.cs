/*
 * Writes a memory stream to disk, encrypted when EncryptionFactory says the destination should be,
 * through a temporary file checked with SHA-1. The save encrypts the data if needed, takes a
 * checksum of the bytes and writes a uniquely named temporary file. For encrypted output it
 * decrypts that file again and compares lengths. It then swaps the file into place with
 * MoveOrReplaceFile, which keeps a backup of any existing file, and reads the result back to
 * compare checksums, restoring the backup if they differ. Finally blocks delete the temporary and
 * backup files.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Solridex.Encryption;

namespace Solridex.InScribe.Extensions
{
    public static class FileExtensions
    {
        public static byte[] GetCheckSum(this byte[] fileBytes)
        {
            // SaveToDiskWithVerificationAsync calls this before writing anything, so empty or
            // all-zero data stops the save before any file is touched.
            if (fileBytes.Length == 0)
                throw new InvalidOperationException("Empty File");
            if (fileBytes.All(i => i == 0))
                throw new InvalidOperationException("Blank File");

            var cryptoProvider = new SHA1CryptoServiceProvider();
            var result = cryptoProvider.ComputeHash(fileBytes);

            if (result.All(i => i == 0))
                throw new InvalidOperationException("Invalid checksum");

            return result;
        }

        public static async Task SaveToDiskWithVerificationAsync(
            this string destinationfileName,
            byte[] salt,
            byte[] password,
            byte[] iv,
            MemoryStream dataStream)
        {
            bool isEncrypted = EncryptionFactory.IsEncrypted(destinationfileName);
            // A new GUID in both names stops two saves to the same destination from sharing a
            // temporary or backup file.
            string guid = Guid.NewGuid().ToString();
            string temporaryFilePath = destinationfileName + "." + guid + ".tmp";
            string backupFilePath = destinationfileName + "." + guid + ".backup";

            // The stream is rewound so the encryptor reads it from the start; ToArray copies the
            // whole buffer whatever the position is.
            dataStream.Position = 0;
            byte[] bytesToSave;
            if (isEncrypted)
            {
                using (var encryptionStream = new MemoryStream())
                {
                    await EncryptionFactory.EncryptAsync(dataStream, encryptionStream, salt, password, iv);
                    bytesToSave = encryptionStream.ToArray();
                }
            }
            else
            {
                bytesToSave = dataStream.ToArray();
            }

            // The checksum describes exactly the bytes about to be written, including the
            // ciphertext when the data is encrypted, so it can be compared with what is read back
            // after the swap.
            byte[] originalChecksum = GetCheckSum(bytesToSave);

            File.WriteAllBytes(temporaryFilePath, bytesToSave);
            try
            {
                // Verify Encryption
                if (isEncrypted)
                {
                    using (var loadStream = new FileStream(temporaryFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        using (var encryptionStream = new MemoryStream())
                        {
                            await EncryptionFactory.DecryptAsync(loadStream, encryptionStream, salt, password, iv);
                            // This only compares lengths of the decrypted output and the original
                            // data; the content is checked later by the checksum of the file on
                            // disk.
                            if (dataStream.Length != encryptionStream.Length)
                                throw new InvalidOperationException("Unable to save, encryption verification resulted in different file size");
                        }
                    }
                }

                // On success the temporary file is gone after this call. The outer finally deletes
                // it on the failure paths where it is still there.
                MoveOrReplaceFile(temporaryFilePath, destinationfileName, backupFilePath);
                try
                {
                    var updatedChecksum = GetCheckSum(File.ReadAllBytes(destinationfileName));
                    if (!updatedChecksum.SequenceEqual(originalChecksum))
                    {
                        throw new InvalidOperationException("Checksums do not match");
                    }
                }
                catch // if there was some problem, delete the file and move the backup file into place
                {
                    // On any failure, including a checksum mismatch, the new destination is
                    // removed. The backup, which exists only when a file was replaced, is moved
                    // back, and the original exception is rethrown.
                    File.Delete(destinationfileName);
                    if (File.Exists(backupFilePath))
                    {
                        File.Move(backupFilePath, destinationfileName);
                    }
                    
                    throw;
                }
                finally
                {
                    // This also runs after the backup has been moved back, when there is nothing
                    // left to delete; File.Delete does not throw for a missing file.
                    File.Delete(backupFilePath);
                }
            }
            finally
            {
                File.Delete(temporaryFilePath);
            }
        }

        /// <summary>
        /// Moves the source file to the target. When the target already exists it uses
        /// File.Replace, so the old content goes to backupFilePath. If this fails, it removes the
        /// source and throws an IOException that wraps the cause, restoring the backup first when a
        /// non-empty one exists.
        /// </summary>
        public static void MoveOrReplaceFile(string sourceFilePath, string targetFilePath, string backupFilePath)
        {
            bool destinationFileExists = File.Exists(targetFilePath);
            try
            {
                if (destinationFileExists)
                {
                    File.Replace(sourceFilePath, targetFilePath, backupFilePath);
                }
                else
                {
                    File.Move(sourceFilePath, targetFilePath);
                }
            }
            catch (Exception ex)
            {
                if (destinationFileExists)
                {
                    FileInfo backupFile = TryGetFileInfo(backupFilePath);
                    // A missing or zero-length backup is treated as unusable, so the target is
                    // left as it is and the error says it may be damaged.
                    if (backupFile != null && backupFile.Length > 0)
                    {
                        File.Delete(sourceFilePath);
                        File.Delete(targetFilePath);
                        File.Move(backupFilePath, targetFilePath);

                        throw new IOException("File replace failed but backup file was restored.", ex);
                    }

                    File.Delete(backupFilePath);
                    File.Delete(sourceFilePath);
                    throw new IOException("File replace failed, destination file may have been corrupted.", ex);
                }
                else
                {
                    if (File.Exists(sourceFilePath))
                    {
                        File.Delete(sourceFilePath);
                        throw new IOException("Failed to move temporary file to destination.", ex);
                    }
                    else
                    {
                        throw new IOException("Failed to move temporary file to destination, but temporary file no longer exists.", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the file cannot be checked, so the catch block
        /// that calls it does not fail a second time.
        /// </summary>
        private static FileInfo TryGetFileInfo(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                    return new FileInfo(filePath);
            }
            catch
            {
            }

            return null;
        }
    }
}
