using System;
using Microsoft.Win32;

namespace PatchInstaller.Utilities
{
    /// <summary>
    /// A class to help with registry operations
    /// </summary>
    public class RegistryHelper
    {
        private RegistryKey CurrentKey { get; set; }

        public RegistryHelper()
        {
            CurrentKey = null;
        }

        /// <summary>
        /// Open the registry key under the given base registry (only HKLM is supported).
        /// </summary>
        /// <param name="registryKey">Registry root. E.g. HKEY_LOCAL_MACHINE</param>
        /// <param name="key">registry key</param>        
        /// <param name="writeAble">whether the key is opened for writing</param>
        /// <returns>True, if operation succeeds otherwise false.</returns>
        public bool OpenKey(string registryKey, string key, bool writeAble = false)
        {
            bool retVal = true;
            try
            {
                // Open the given registry base key and key.
                // Asumption: we need to work with HKLM only.
                switch (registryKey)
                {
                    case "HKEY_LOCAL_MACHINE":
                        // OpenSubKey returns null when the key does not exist, so a missing key
                        // yields false rather than an exception. The key opened before is closed
                        // first, so its handle isn't leaked.
                        Close();
                        CurrentKey = Registry.LocalMachine.OpenSubKey(key, writeAble);
                        if( null == CurrentKey )
                        {
                            retVal = false;
                        }
                        break;

                    // Any root other than HKEY_LOCAL_MACHINE is rejected and leaves CurrentKey
                    // unchanged.
                    default:
                        retVal = false;
                        break;
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Close the current open registry key
        /// </summary>
        /// <returns>true if operation succeeds otherwise false</returns>
        public bool Close()
        {
            bool retVal = true;
            if (null != CurrentKey)
            {
                // Close the current open registry key
                CurrentKey.Close();
                // Clearing the reference makes a second Close return false and makes GetValue
                // return null instead of using a closed key.
                CurrentKey = null;
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Get the value of a registry value based on the current key
        /// </summary>
        /// <param name="name">value name</param>
        /// <returns>value data if s successful, null if it fails</returns>
        public object GetValue(string name)
        {
            // Without a successful OpenKey there is no key to read, so null is returned; a missing
            // value name also yields null.
            if (null != CurrentKey)
            {
                try
                {
                    // Get the value
                    return CurrentKey.GetValue(name);
                }
                catch (Exception)
                {
                    // Nothing to do here as this value may not exist.                    
                }
            }
            return null;
        }
    }
}
