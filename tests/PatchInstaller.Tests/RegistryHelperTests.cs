/*
 * Each test instance creates its own key under HKEY_LOCAL_MACHINE\SOFTWARE, holding a string and
 * an integer value. xUnit builds a new instance for every test and calls Dispose afterwards, so
 * each test starts with a fresh key and the key is removed afterwards. The tests then check which
 * RegistryHelper calls succeed and which return false or null.
 */
using System;
using Microsoft.Win32;
using PatchInstaller.Utilities;
using Xunit;

namespace PatchInstaller.Tests
{
    /// <summary>
    /// Reads, through RegistryHelper, a key that each test writes under HKEY_LOCAL_MACHINE\SOFTWARE.
    /// </summary>
    public class RegistryHelperTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so keys from separate instances
        /// never share a name.
        /// </summary>
        private readonly string key = @"SOFTWARE\PatchInstallerTests_" + Guid.NewGuid().ToString("N");

        public RegistryHelperTests()
        {
            using (RegistryKey created = Registry.LocalMachine.CreateSubKey(this.key))
            {
                created.SetValue("Text", "patched");
                // Passing an int stores a DWORD, which reads back as a boxed int, so the test
                // compares it with 42.
                created.SetValue("Number", 42);
            }
        }

        public void Dispose()
        {
            // Passing false means no exception is thrown if the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(this.key, false);
        }

        [Fact]
        public void OpenKey_ReadsValuesUnderLocalMachine()
        {
            RegistryHelper helper = new RegistryHelper();
            Assert.True(helper.OpenKey("HKEY_LOCAL_MACHINE", this.key));
            Assert.Equal("patched", helper.GetValue("Text"));
            Assert.Equal(42, helper.GetValue("Number"));
            Assert.Null(helper.GetValue("Missing"));
            Assert.True(helper.Close());
        }

        [Fact]
        public void ErrorPaths_GiveFalseOrNull()
        {
            RegistryHelper helper = new RegistryHelper();
            Assert.Null(helper.GetValue("Text"));
            // Close with no key open returns false.
            Assert.False(helper.Close());

            // Another root is refused and leaves the key that was open readable.
            Assert.True(helper.OpenKey("HKEY_LOCAL_MACHINE", this.key));
            Assert.False(helper.OpenKey("HKEY_CURRENT_USER", this.key));
            Assert.Equal("patched", helper.GetValue("Text"));
            Assert.True(helper.Close());
            // The second Close returns false because the first one already released the key.
            Assert.False(helper.Close());

            // A subkey that doesn't exist fails to open, and GetValue afterwards returns null.
            Assert.False(helper.OpenKey("HKEY_LOCAL_MACHINE", this.key + @"\Missing"));
            Assert.Null(helper.GetValue("Text"));
        }
    }
}
