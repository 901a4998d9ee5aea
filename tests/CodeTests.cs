using System;
using System.Security.Cryptography;
using System.Text;
using LockGuard;
using Xunit;

namespace xyz.RegValidate.Tests
{
    /// <summary>
    /// The machine code, the registration code and the trial count tables: no registry, no WMI.
    /// </summary>
    public class CodeTests
    {
        private static string Hex(byte[] digest)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in digest)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        [Fact]
        public void MachineCode_IsTheUppercaseMd5WithDigitsAtOneToTenChainedAndGrouped()
        {
            EncryptionCode ec = new EncryptionCode();
            string md5 = ec.GetMd5Code("abc");
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", md5);
            Assert.Equal("9PPDDPDY-DCD24FB0-D6963F7D-28E17F72", ec.GetFinallyCode(md5));

            // Position 0 and everything past 10 stay; 1..9 end as D P D s D D h Y D.
            Assert.Equal("0DPDsDDh-YDABCDEF-01234567-89ABCDEF",
                ec.GetFinallyCode("0123456789ABCDEF0123456789ABCDEF"));
        }

        [Fact]
        public void RegCode_IsTheHashedMachineCodeThroughItsTable()
        {
            // A made-up machine code whose hashes hold every digit at positions 1 to 10.
            string machineCode = "9PPDDPDY-DCD24FB0-D6963F7D-00015A71";
            string temp = Hex(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(machineCode.Replace("-", ""))));
            for (int i = 0; i < 10; i++)
            {
                temp = Hex(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(
                    temp + NativeGuard.DecodeBase64Unicode("eAB5AHoAMgA3ADMAOAA1ADEAMwAyADkA"))));
            }
            // Where each digit ends after chaining through GetRegCode's table.
            string digits = "0123456789";
            string ends = "PUkUYUUhYU";
            char[] expected = temp.ToCharArray();
            for (int k = 1; k <= 10; k++)
            {
                int d = digits.IndexOf(expected[k]);
                if (d >= 0)
                {
                    expected[k] = ends[d];
                }
            }

            GetRegCode grc = new GetRegCode();
            Assert.Equal(new string(expected), grc.GetCode(machineCode));
            Assert.Equal(new string(expected), grc.GetCode(machineCode.Replace("-", "")));
        }

        [Fact]
        public void TrialTables_AreExactInversesForCountsZeroToTwenty()
        {
            Regedit reg = new Regedit();
            string[] seen = new string[21];
            for (int count = 0; count <= 20; count++)
            {
                string code = reg.EncryptionInfo(count.ToString());
                Assert.NotEqual(string.Empty, code);
                Assert.DoesNotContain(code, seen);
                seen[count] = code;
                Assert.Equal(count.ToString(), reg.DencryptionInfo(code));
            }
        }

        [Fact]
        public void TrialTables_GiveEmptyForUnknownOrNull()
        {
            Regedit reg = new Regedit();
            Assert.Equal(string.Empty, reg.EncryptionInfo("21"));
            Assert.Equal(string.Empty, reg.EncryptionInfo("-1"));
            Assert.Equal(string.Empty, reg.EncryptionInfo(null));
            Assert.Equal(string.Empty, reg.DencryptionInfo("20"));
            Assert.Equal(string.Empty, reg.DencryptionInfo(null));
        }
    }
}
