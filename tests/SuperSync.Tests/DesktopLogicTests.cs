/*
 * Checks two helpers without any window: the Security round trip and its key rules, and the
 * progress reports and timestamp handling of FileCopy on a file larger than two megabytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SuperSync.Tests
{
    public class DesktopLogicTests
    {
        [Fact]
        public void EncryptedTextHoldsNoCommaDecryptsBackAndNeedsTheVendorKey()
        {
            string cipher = Security.Encrypt("friend@mail.com", "a key");
            Assert.DoesNotContain(",", cipher);
            Assert.Equal("friend@mail.com", Security.Decrypt(cipher, "a key"));
            // Decrypting with a different key throws rather than returning other text.
            Assert.ThrowsAny<Exception>(() => Security.Decrypt(cipher, "another key"));
            // Encrypting with Security.EncryptionKey itself is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Security.Encrypt("friend@mail.com", Security.EncryptionKey));
        }

        [Fact]
        public void LargeFileCopyReportsUpTo100PercentAndKeepsTheWriteTime()
        {
            string source = Path.GetTempFileName(), target = Path.GetTempFileName();
            // 2,500,000 bytes cycling through 0 to 255, so a dropped or shifted block changes the
            // compared bytes.
            byte[] content = Enumerable.Range(0, 2500000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(source, content);
            // The write time is set two days back, so a copy stamped with the current time would
            // fail the last assertion.
            File.SetLastWriteTime(source, DateTime.Now.AddDays(-2));
            List<int> percents = new List<int>();
            FileCopy.CopyTo(new FileInfo(source), new FileInfo(target), percents.Add);
            Assert.Equal(content, File.ReadAllBytes(target));
            // Progress starts at 0 and ends at 100, with exactly two values in between.
            Assert.Equal(new[] { 0, 41, 83, 100 }, percents);
            Assert.Equal(File.GetLastWriteTimeUtc(source), File.GetLastWriteTimeUtc(target));
        }
    }
}
