using System;

namespace xyz.RegValidate
{
    /// <summary>
    /// Provides methods for validating software registration.
    /// This class orchestrates the registration process.
    /// </summary>
    public class RegValidate
    {
        public RegValidate() { }

        /// <summary>
        /// Checks if the software is registered.
        /// </summary>
        /// <returns>True if registered, false otherwise.</returns>
        public bool IsReg()
        {
            EncryptionCode ec = new EncryptionCode();
            string einfo = ec.GetFinallyCode(ec.GetMd5Code(ec.GetComputerID()));
            ec = null;

            Regedit reg = new Regedit();
            string regedit_info = reg.ReadReg();

            GetRegCode grc = new GetRegCode();
            string string_real = grc.GetCode(einfo);

            if (regedit_info.Equals(string_real))
            {
                return true;
            }
            return false;
        }
    }
}
