using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LockGuard
{
    /// <summary>
    /// Wraps the native protection library and adds small string helpers. The static flags make
    /// each check run at most once per process.
    /// </summary>
    internal class NativeGuard
    {
        /// <summary>
        /// This entry point takes the same arguments as VerifyModule. CheckNativeModule calls it
        /// only when VerifyModule throws DllNotFoundException.
        /// </summary>
        [DllImport("MyRegValidate_nat.dll", EntryPoint = "h")]
        public static extern bool VerifyNativeModule(string path, int baseAddress);

        [DllImport("MyRegValidate_nat.dll", EntryPoint = "ABgF")]
        public static extern bool VerifyModule(string path, int baseAddress);

        [DllImport("MyRegValidate_nat.dll", EntryPoint = "ACZO1")]
        public static extern void ProtectAssembly(string path);

        private static bool lockMessageShown = false;
        private static bool assemblyProtected = false;
        private static bool nativeModuleChecked = false;

        /// <summary>
        /// The flag is set before the native call, so a call that throws is not retried in this
        /// process.
        /// </summary>
        internal static void EnsureAssemblyProtected()
        {
            if (!assemblyProtected)
            {
                assemblyProtected = true;
                ProtectAssembly(typeof(NativeGuard).Assembly.Location);
            }
        }

        internal static void SetLockState(bool locked)
        {
        }

        /// <summary>
        /// The input must be valid Base64 of UTF-16LE bytes, or Convert.FromBase64String throws
        /// FormatException.
        /// </summary>
        internal static string DecodeBase64Unicode(string encoded)
        {
            byte[] bytes = Convert.FromBase64String(encoded);
            string text = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            return text;
        }

        /// <summary>
        /// Shows the dialog at most once per process. Any exception the dialog throws is swallowed.
        /// </summary>
        internal static void ShowLockMessage()
        {
            if (!lockMessageShown)
            {
                lockMessageShown = true;
                try
                {
                    MessageBox.Show("", "Lock System");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs once per process. It finds the loaded module whose file path equals this assembly's
        /// location and passes that module's base address to the native check. If no module path
        /// matches, no native call is made.
        /// </summary>
        internal static void CheckNativeModule()
        {
            if (!nativeModuleChecked) 
            {
                nativeModuleChecked = true;
                String location = typeof(NativeGuard).Assembly.Location.ToString();
                    int baseAddress = 0;
                    Process process = Process.GetCurrentProcess();
                    for (int index = 0; index < process.Modules.Count; index++)
                    {
                        try
                        {
                            if (process.Modules[index].FileName.ToString() == location.ToString())
                            {
                                // ToInt32 throws OverflowException when the address does not fit
                                // in 32 bits.
                                baseAddress = process.Modules[index].BaseAddress.ToInt32();
                                bool result; 

                                try
                                {
                                    result = VerifyModule(location, baseAddress);
                                }
                                catch (System.DllNotFoundException)
                                {
                                    try
                                    {
                                        result = VerifyNativeModule(location, baseAddress);
                                    }
                                    catch (System.DllNotFoundException)
                                    {
                                        try
                                        {
                                            // Reached only when neither entry point can be loaded.
                                            // Exit is requested, and pending messages are pumped
                                            // so the request is processed.
                                            MessageBox.Show("Can't find native library!  Please install the  native library to your local directory or to your system(32) directory.", "\'MyRegValidate_nat.dll\' not found!");

                                            Application.Exit();
                                            Application.DoEvents();
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Only the first matching module is checked.
                                break;
                            }
                        }
                        catch (System.DllNotFoundException) {}
                    }
            }
        }

        /// <summary>
        /// Each character becomes 255 minus its low byte. For example, 'A' (65) becomes char 190.
        /// Applying it twice restores the text only when every character is below 256.
        /// </summary>
        internal static string InvertChars(string text)
        {
            string inverted = "";
            for (int position = 0; position < text.Length; position++)
            {
                inverted += (char)(255 - (byte)text[position]);
            }
            return inverted;
        }
    }
}
