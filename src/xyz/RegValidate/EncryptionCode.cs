using System.Management;
using System.Web.Security;
using LockGuard;

namespace xyz.RegValidate
{
    /// <summary>
    /// Provides methods for generating a machine-specific encryption code.
    /// </summary>
    public class EncryptionCode
    {
        public EncryptionCode() { }
        /// <summary>
        /// Builds a machine identifier from hardware information.
        /// </summary>
        /// <returns>A string representing the computer's ID.</returns>
        public string GetComputerID()
        {
            string procId = "";
            ManagementClass procClass =

                new ManagementClass(NativeGuard.DecodeBase64Unicode("VwBpAG4AMwAyAF8AUAByAG8AYwBlAHMAcwBvAHIA"));
            ManagementObjectCollection procCollection = procClass.GetInstances();
            foreach (ManagementObject mo in procCollection)
            {
                procId = mo.Properties[NativeGuard.DecodeBase64Unicode("UAByAG8AYwBlAHMAcwBvAHIASQBkAA==")].Value.ToString();
                break;
            }
            string hardDisk = "";
            ManagementClass hardDiskClass = new ManagementClass(NativeGuard.DecodeBase64Unicode("dwBpAG4AMwAyAF8AbABvAGcAaQBjAGEAbABkAGkAcwBrAA=="));
            ManagementObjectCollection hardDiskCollection = hardDiskClass.GetInstances();
            foreach (ManagementObject hardDiskObject in hardDiskCollection)
            {
                if (hardDiskObject[NativeGuard.DecodeBase64Unicode("RABlAHYAaQBjAGUASQBEAA==")].ToString() == NativeGuard.DecodeBase64Unicode("QwA6AA=="))
                {
                    hardDisk = hardDiskObject[NativeGuard.DecodeBase64Unicode("VgBvAGwAdQBtAGUAUwBlAHIAaQBhAGwATgB1AG0AYgBlAHIA")].ToString();
                    break;
                }
            }
            return procId + hardDisk;
        }

        /// <summary>
        /// Generates an MD5 hash code.
        /// </summary>
        /// <param name="computerID">The input string to be hashed.</param>
        /// <returns>MD5 hash of computerID.</returns>
        public string GetMd5Code(string computerID)
        {
            // HashPasswordForStoringInConfigFile returns the digest as uppercase hexadecimal, so
            // the result is 32 characters from 0-9 and A-F.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(computerID, NativeGuard.DecodeBase64Unicode("TQBEADUA"));
        }

        /// <summary>
        /// Processes the MD5 hash to create the final encryption code.
        /// </summary>
        /// <param name="md5Code">The MD5 hash code.</param>
        /// <returns>The final processed encryption code.</returns>
        public string GetFinallyCode(string md5Code)
        {
            // Only positions 1 to 10 are rewritten, so the input needs at least 11 characters.
            // Because the digest is uppercase, only the digit rules can match. The inner loop
            // reapplies the table to the same position c.Length times, so values chain until they
            // reach a character outside the table. For example, '1' goes to '3', then 'b', then
            // 'D', and stays 'D'.
            char[] c = md5Code.ToCharArray();
            for (int j = 10; j > 0; j--)
            {
                for (int i = 0; i < c.Length; i++)
                {
                    if (c[j] == 'a') { c[j] = 'b'; } else if (c[j] == 'b') { c[j] = 'D'; }
                    else if (c[j] == 'c') { c[j] = 'e'; } else if (c[j] == 'd') { c[j] = 'U'; }
                    else if (c[j] == 'e') { c[j] = '1'; } else if (c[j] == 'f') { c[j] = 'L'; }
                    else if (c[j] == 'g') { c[j] = '9'; } else if (c[j] == 'x') { c[j] = 'h'; }
                    else if (c[j] == 'y') { c[j] = 'Y'; } else if (c[j] == 'z') { c[j] = 'a'; }
                    else if (c[j] == '1') { c[j] = '3'; } else if (c[j] == '2') { c[j] = '0'; }
                    else if (c[j] == '3') { c[j] = 'b'; } else if (c[j] == '4') { c[j] = 's'; }
                    else if (c[j] == '5') { c[j] = '1'; } else if (c[j] == '6') { c[j] = '1'; }
                    else if (c[j] == '7') { c[j] = 'x'; } else if (c[j] == '8') { c[j] = 'y'; }
                    else if (c[j] == '9') { c[j] = 'z'; } else if (c[j] == '0') { c[j] = 'P'; }
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < c.Length; i++)
            {
                // A 32-character digest becomes four groups of 8 joined by dashes, 35 characters
                // in all.
                if (i != 0 && i % 8 == 0) // Add a dash every 8 characters, except at the beginning
                {
                    sb.Append('-');
                }
                sb.Append(c[i]);
            }
            return sb.ToString();
        }
    }
}
