using System;
using System.Collections.Generic;
using Microsoft.Win32; // For RegistryKey
using LockGuard;

namespace xyz.RegValidate
{
    /// <summary>
    /// Provides methods for reading and writing registration information to the Windows Registry.
    /// </summary>
    public class Regedit
    {
        public Regedit() { }

        /// <summary>
        /// Writes information to the registry.
        /// </summary>
        /// <param name="info">The information to write.</param>
        public void WriteReg(string info)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAA=="), true);
            RegistryKey rk2 = null;
            if ((rk2 = rk.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"))) == null)
            {
                rk.CreateSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"));
                rk2 = rk.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"), true);
                rk2.SetValue(NativeGuard.DecodeBase64Unicode("aABhAHYAZQBDAG8AdQBuAHQA"), info);
            }
            else
            {
                rk2 = rk.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"), true);
                rk2.SetValue(NativeGuard.DecodeBase64Unicode("aABhAHYAZQBDAG8AdQBuAHQA"), info);
            }
            rk2.Close();
            rk.Close();
        }

        /// <summary>
        /// Reads information from the registry.
        /// </summary>
        /// <returns>The read information.</returns>
        public string ReadReg()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAA=="), true);
            RegistryKey rk2 = null;
            string info = string.Empty;
            if ((rk2 = rk.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"))) == null)
            {
                WriteReg(NativeGuard.DecodeBase64Unicode("QwBMAFoAQwBFAFoATABBAFMAVABFAEIA"));
                info = NativeGuard.DecodeBase64Unicode("QwBMAFoAQwBFAFoATABBAFMAVABFAEIA");
                rk.Close();
            }
            else
            {
                rk2 = rk.OpenSubKey(NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA"));
                info = rk2.GetValue(NativeGuard.DecodeBase64Unicode("aABhAHYAZQBDAG8AdQBuAHQA"), NativeGuard.DecodeBase64Unicode("QwBHAFoAQwBFAFoAWABZAFoAWgBFAEIA")).ToString();
                rk2.Close();
                rk.Close();
            }
            return info;
        }

        /// <summary>
        /// Decrements the usage count in the registry.
        /// </summary>
        public void ChangeCount()
        {
            string readRegString = ReadReg();
            readRegString = DencryptionInfo(readRegString);
            int count = Int32.Parse(readRegString);
            count--;
            string encrypted = EncryptionInfo(count.ToString());
            WriteReg(encrypted);
        }

        /// <summary>
        /// Writes registration information to the registry.
        /// </summary>
        /// <param name="info">The registration information.</param>
        public void SaveReg(string info)
        {
            WriteReg(info);
        }

        /// <summary>
        /// Encodes count information.
        /// </summary>
        /// <param name="info">The count information to encode.</param>
        /// <returns>The encoded information, or an empty string for an unknown count.</returns>
        public string EncryptionInfo(string info)
        {
            string[] arrayEncode = new string[] {
                NativeGuard.DecodeBase64Unicode("QwBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("QwBHAE8ATwBFAFoAWABZAFoAZQBFAEIA"),
                NativeGuard.DecodeBase64Unicode("RABHAFoAQwBZAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("QgBHAFoAQwBUAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("WABHAFoAQwBFAFoAWABZAFoAUwBFAEcA"),
                NativeGuard.DecodeBase64Unicode("WABHAFoAQwBDAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("MgBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("NQBHAFoAVgBDAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("NgBHAFoATgBUAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("SABHAFoAWABPAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("MwBHAFoAQwBFAEwATwBZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("VwBHAFoAQwBFAE0ATgBZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("RwBHAFoAQwBFAFUATgBZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("UgBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("VABHAFoAQwBFAFoAWABYAFgAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("VgBHAFoAQwBaAEUAVABZAFoAWgBFAEIA"),
                NativeGuard.DecodeBase64Unicode("QwBHAFoAQwBFAFoAWABZAFoAWgBOAEIA"),
                NativeGuard.DecodeBase64Unicode("SgBHAFoAQwBFAFoAWABZAFoAWgA5ADgA"),
                NativeGuard.DecodeBase64Unicode("TABHAFoAQwBFAFoAWABZAFoAWgBYAFgA"),
                NativeGuard.DecodeBase64Unicode("QwBMAFoAQwBFAFoATABBAFMAVABFAEIA"),
                NativeGuard.DecodeBase64Unicode("MAAwADAATwBPAE8ATwBPAE8ATwBPAE8A")
            };
            string return_str = string.Empty;
            if (info != null)
            {
                // The table is built once and cached. Keys must stay distinct, because
                // Dictionary.Add throws ArgumentException on a duplicate.
                if (LookupCache.EncodeLookup == null)
                {
                    Dictionary<string, int> lookup = new Dictionary<string, int>(21);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MAA="), 0);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA="), 1);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MgA="), 2);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MwA="), 3);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NAA="), 4);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NQA="), 5);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NgA="), 6);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NwA="), 7);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("OAA="), 8);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("OQA="), 9);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQAwAA=="), 10);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQAxAA=="), 11);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQAyAA=="), 12);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQAzAA=="), 13);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA0AA=="), 14);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA1AA=="), 15);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA2AA=="), 16);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA3AA=="), 17);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA4AA=="), 18);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MQA5AA=="), 19);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MgAwAA=="), 20);
                    LookupCache.EncodeLookup = lookup;
                }
                int index;
                // The switch must stay the exact inverse of DencryptionInfo's table, or counts
                // will not round-trip.
                if (LookupCache.EncodeLookup.TryGetValue(info, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return_str = arrayEncode[20];
                            break;
                        case 1:
                            return_str = arrayEncode[0];
                            break;
                        case 2:
                            return_str = arrayEncode[1];
                            break;
                        case 3:
                            return_str = arrayEncode[2];
                            break;
                        case 4:
                            return_str = arrayEncode[3];
                            break;
                        case 5:
                            return_str = arrayEncode[4];
                            break;
                        case 6:
                            return_str = arrayEncode[5];
                            break;
                        case 7:
                            return_str = arrayEncode[6];
                            break;
                        case 8:
                            return_str = arrayEncode[7];
                            break;
                        case 9:
                            return_str = arrayEncode[8];
                            break;
                        case 10:
                            return_str = arrayEncode[9];
                            break;
                        case 11:
                            return_str = arrayEncode[10];
                            break;
                        case 12:
                            return_str = arrayEncode[11];
                            break;
                        case 13:
                            return_str = arrayEncode[12];
                            break;
                        case 14:
                            return_str = arrayEncode[13];
                            break;
                        case 15:
                            return_str = arrayEncode[14];
                            break;
                        case 16:
                            return_str = arrayEncode[15];
                            break;
                        case 17:
                            return_str = arrayEncode[16];
                            break;
                        case 18:
                            return_str = arrayEncode[17];
                            break;
                        case 19:
                            return_str = arrayEncode[18];
                            break;
                        case 20:
                            return_str = arrayEncode[19];
                            break;
                    }
                }
            }
            return return_str;
        }

        /// <summary>
        /// Decodes count information.
        /// </summary>
        /// <param name="info">The string information to decode.</param>
        /// <returns>The decoded information, or an empty string for an unknown value.</returns>
        public string DencryptionInfo(string info)
        {
            string return_str = string.Empty;
            if (info != null)
            {
                if (LookupCache.DecodeLookup == null)
                {
                    Dictionary<string, int> lookup = new Dictionary<string, int>(21);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MAAwADAATwBPAE8ATwBPAE8ATwBPAE8A"), 0);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("QwBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"), 1);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("QwBHAE8ATwBFAFoAWABZAFoAZQBFAEIA"), 2);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("RABHAFoAQwBZAFoAWABZAFoAWgBFAEIA"), 3);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("QgBHAFoAQwBUAFoAWABZAFoAWgBFAEIA"), 4);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("WABHAFoAQwBFAFoAWABZAFoAUwBFAEcA"), 5);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("WABHAFoAQwBDAFoAWABZAFoAWgBFAEIA"), 6);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MgBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"), 7);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NQBHAFoAVgBDAFoAWABZAFoAWgBFAEIA"), 8);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("NgBHAFoATgBUAFoAWABZAFoAWgBFAEIA"), 9);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("SABHAFoAWABPAFoAWABZAFoAWgBFAEIA"), 10);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("MwBHAFoAQwBFAEwATwBZAFoAWgBFAEIA"), 11);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("VwBHAFoAQwBFAE0ATgBZAFoAWgBFAEIA"), 12);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("RwBHAFoAQwBFAFUATgBZAFoAWgBFAEIA"), 13);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("UgBHAFoAQwBFAFoAWABZAFoAWgBFAEIA"), 14);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("VABHAFoAQwBFAFoAWABYAFgAWgBFAEIA"), 15);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("VgBHAFoAQwBaAEUAVABZAFoAWgBFAEIA"), 16);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("QwBHAFoAQwBFAFoAWABZAFoAWgBOAEIA"), 17);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("SgBHAFoAQwBFAFoAWABZAFoAWgA5ADgA"), 18);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("TABHAFoAQwBFAFoAWABZAFoAWgBYAFgA"), 19);
                    lookup.Add(NativeGuard.DecodeBase64Unicode("QwBMAFoAQwBFAFoATABBAFMAVABFAEIA"), 20);
                    LookupCache.DecodeLookup = lookup;
                }
                int index;
                if (LookupCache.DecodeLookup.TryGetValue(info, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return_str = NativeGuard.DecodeBase64Unicode("MAA=");
                            break;
                        case 1:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA=");
                            break;
                        case 2:
                            return_str = NativeGuard.DecodeBase64Unicode("MgA=");
                            break;
                        case 3:
                            return_str = NativeGuard.DecodeBase64Unicode("MwA=");
                            break;
                        case 4:
                            return_str = NativeGuard.DecodeBase64Unicode("NAA=");
                            break;
                        case 5:
                            return_str = NativeGuard.DecodeBase64Unicode("NQA=");
                            break;
                        case 6:
                            return_str = NativeGuard.DecodeBase64Unicode("NgA=");
                            break;
                        case 7:
                            return_str = NativeGuard.DecodeBase64Unicode("NwA=");
                            break;
                        case 8:
                            return_str = NativeGuard.DecodeBase64Unicode("OAA=");
                            break;
                        case 9:
                            return_str = NativeGuard.DecodeBase64Unicode("OQA=");
                            break;
                        case 10:
                            return_str = NativeGuard.DecodeBase64Unicode("MQAwAA==");
                            break;
                        case 11:
                            return_str = NativeGuard.DecodeBase64Unicode("MQAxAA==");
                            break;
                        case 12:
                            return_str = NativeGuard.DecodeBase64Unicode("MQAyAA==");
                            break;
                        case 13:
                            return_str = NativeGuard.DecodeBase64Unicode("MQAzAA==");
                            break;
                        case 14:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA0AA==");
                            break;
                        case 15:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA1AA==");
                            break;
                        case 16:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA2AA==");
                            break;
                        case 17:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA3AA==");
                            break;
                        case 18:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA4AA==");
                            break;
                        case 19:
                            return_str = NativeGuard.DecodeBase64Unicode("MQA5AA==");
                            break;
                        case 20:
                            return_str = NativeGuard.DecodeBase64Unicode("MgAwAA==");
                            break;
                    }
                }
            }
            return return_str;
        }
    }
}
