using System;
using xyz.RegValidate;

namespace Example
{
    /// <summary>
    /// Does what a program using the library does at start: shows this machine's code, whether
    /// the copy is registered, and, while it is not, takes one use off the trial count.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints the machine code, the registration state and the uses left.
        /// </summary>
        public static void Main()
        {
            EncryptionCode ec = new EncryptionCode();
            Console.WriteLine("Machine code: " + ec.GetFinallyCode(ec.GetMd5Code(ec.GetComputerID())));

            bool registered = new RegValidate().IsReg();
            Console.WriteLine("Registered: " + (registered ? "yes" : "no"));
            if (registered)
            {
                return;
            }

            Regedit reg = new Regedit();
            string usesLeft = reg.DencryptionInfo(reg.ReadReg());
            int count;
            if (Int32.TryParse(usesLeft, out count) && count > 0)
            {
                reg.ChangeCount();
                Console.WriteLine("Uses left: " + reg.DencryptionInfo(reg.ReadReg()));
            }
            else
            {
                Console.WriteLine("No uses left.");
            }
        }
    }
}
