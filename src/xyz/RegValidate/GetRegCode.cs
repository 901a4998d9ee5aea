using System;
using System.Web.Security;
using LockGuard;

namespace xyz.RegValidate
{
    /// <summary>
    /// Provides methods for generating a registration code based on an encryption code.
    /// </summary>
    public class GetRegCode
    {
        public GetRegCode() { }
        /// <summary>
        /// Generates a temporary code from the encryption code.
        /// </summary>
        /// <param name="encryptionCode">The encryption code.</param>
        /// <returns>A temporary code.</returns>
        private string GetTempCode(string encryptionCode)
        {
            string code = encryptionCode;
            string[] parts = code.Split('-'); // Splitting the code by '-'
            string joined = String.Empty;
            for (int n = 0; n < parts.Length; n++)
            {
                joined = joined + parts[n]; // Concatenate parts
            }
            // After the first hash there are ten rounds. Each round appends a fixed suffix to the
            // previous uppercase hex digest and hashes again. The result is always 32 uppercase
            // hex characters.
            string temp = FormsAuthentication.HashPasswordForStoringInConfigFile(joined, NativeGuard.DecodeBase64Unicode("UwBIAEEAMQA="));
            for (int i = 0; i < 10; i++)
            {
                temp = temp + NativeGuard.DecodeBase64Unicode("eAB5AHoAMgA3ADMAOAA1ADEAMwAyADkA");
                temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, NativeGuard.DecodeBase64Unicode("TQBEADUA"));
            }
            return temp;
        }

        /// <summary>
        /// Processes the temporary code to create the final registration code.
        /// </summary>
        /// <param name="tempCode">The temporary encrypted code.</param>
        /// <returns>The final processed registration code.</returns>
        private string ProcessCode(string tempCode)
        {
            // This follows the same scheme as GetFinallyCode with a different table. Only
            // positions 1 to 10 change, and values chain through repeated passes. For example, '4'
            // goes to '8', then 'y', then 'Y'. '2' goes to 'k' and stops there.
            char[] c = tempCode.ToCharArray();
            for (int k = 10; k > 0; k--)
            {
                for (int j = 0; j < c.Length; j++)
                {
                    if (c[k] == 'a') { c[k] = 'c'; } else if (c[k] == 'b') { c[k] = 'd'; }
                    else if (c[k] == 'c') { c[k] = 'b'; } else if (c[k] == 'd') { c[k] = 'U'; }
                    else if (c[k] == 'e') { c[k] = '1'; } else if (c[k] == 'f') { c[k] = '9'; }
                    else if (c[k] == 'g') { c[k] = '9'; } else if (c[k] == 'x') { c[k] = 'h'; }
                    else if (c[k] == 'y') { c[k] = 'Y'; } else if (c[k] == 'z') { c[k] = 'a'; }
                    else if (c[k] == '1') { c[k] = '3'; } else if (c[k] == '2') { c[k] = 'k'; }
                    else if (c[k] == '3') { c[k] = 'b'; } else if (c[k] == '4') { c[k] = '8'; }
                    else if (c[k] == '5') { c[k] = '1'; } else if (c[k] == '6') { c[k] = '1'; }
                    else if (c[k] == '7') { c[k] = 'x'; } else if (c[k] == '8') { c[k] = 'y'; }
                    else if (c[k] == '9') { c[k] = 'z'; } else if (c[k] == '0') { c[k] = 'P'; }
                }
            }

            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int k = 0; k < c.Length; k++)
            {
                if (c[k] == 'o') { c[k] = '0'; }
                s.Append(c[k]);
            }

            return s.ToString();
        }

        /// <summary>
        /// Generates the registration code from the encryption code.
        /// </summary>
        /// <param name="computerID">The computer ID.</param>
        /// <returns>The registration code.</returns>
        public string GetCode(string computerID)
        {
            string temp = GetTempCode(computerID);
            return ProcessCode(temp);
        }
    }
}
