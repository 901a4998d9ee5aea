using System;
using System.IO;
using LockGuard;
using Microsoft.Win32;
using Xunit;

namespace xyz.RegValidate.Tests
{
    /// <summary>
    /// Everything that touches the registry store or WMI_DATA, in one class so that xunit runs
    /// these one at a time. Each test starts with no store; whatever the user had is put back.
    /// </summary>
    public class MachineStoreTests : IDisposable
    {
        private static readonly string StorePath = NativeGuard.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAA==")
            + "\\" + NativeGuard.DecodeBase64Unicode("UwBvAG4AZwBFAGEAcwB5AEMAbwBwAHkA");
        private static readonly string CountValue = NativeGuard.DecodeBase64Unicode("aABhAHYAZQBDAG8AdQBuAHQA");

        private readonly object savedValue;
        private readonly string savedWmiData = Environment.GetEnvironmentVariable("WMI_DATA");
        private readonly string wmiData = Path.GetTempFileName();

        public MachineStoreTests()
        {
            using (RegistryKey store = Registry.CurrentUser.OpenSubKey(StorePath))
            {
                savedValue = store == null ? null : store.GetValue(CountValue);
            }
            Registry.CurrentUser.DeleteSubKeyTree(StorePath, false);

            string proc = NativeGuard.DecodeBase64Unicode("VwBpAG4AMwAyAF8AUAByAG8AYwBlAHMAcwBvAHIA");
            string procId = NativeGuard.DecodeBase64Unicode("UAByAG8AYwBlAHMAcwBvAHIASQBkAA==");
            string disk = NativeGuard.DecodeBase64Unicode("dwBpAG4AMwAyAF8AbABvAGcAaQBjAGEAbABkAGkAcwBrAA==");
            string deviceId = NativeGuard.DecodeBase64Unicode("RABlAHYAaQBjAGUASQBEAA==");
            string serial = NativeGuard.DecodeBase64Unicode("VgBvAGwAdQBtAGUAUwBlAHIAaQBhAGwATgB1AG0AYgBlAHIA");
            string systemDrive = NativeGuard.DecodeBase64Unicode("QwA6AA==");
            File.WriteAllLines(wmiData, new string[] {
                disk + ";" + deviceId + "=A:;" + serial + "=AAAA1111",
                proc + ";" + procId + "=FIRSTCPU",
                proc + ";" + procId + "=SECONDCPU",
                disk + ";" + deviceId + "=" + systemDrive + ";" + serial + "=C0FFEE42",
                disk + ";" + deviceId + "=E:;" + serial + "=EEEE2222"
            });
            Environment.SetEnvironmentVariable("WMI_DATA", wmiData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_DATA", savedWmiData);
            File.Delete(wmiData);
            Registry.CurrentUser.DeleteSubKeyTree(StorePath, false);
            if (savedValue != null)
            {
                new Regedit().WriteReg(savedValue.ToString());
            }
        }

        [Fact]
        public void ComputerId_IsFirstProcessorThenSystemDriveSerial()
        {
            Assert.Equal("FIRSTCPUC0FFEE42", new EncryptionCode().GetComputerID());
        }

        [Fact]
        public void ReadReg_WithNoStore_CreatesItHoldingTwenty()
        {
            Regedit reg = new Regedit();
            string first = reg.ReadReg();
            Assert.Equal("20", reg.DencryptionInfo(first));
            using (RegistryKey store = Registry.CurrentUser.OpenSubKey(StorePath))
            {
                Assert.Equal(first, store.GetValue(CountValue));
            }
        }

        [Fact]
        public void SaveReg_ThenReadReg_ReturnsWhatWasSaved()
        {
            Regedit reg = new Regedit();
            reg.SaveReg("SAVED-VALUE");
            Assert.Equal("SAVED-VALUE", reg.ReadReg());
        }

        [Fact]
        public void ChangeCount_TakesTheStoredCountOneDownEachCall()
        {
            Regedit reg = new Regedit();
            reg.ChangeCount();
            Assert.Equal("19", reg.DencryptionInfo(reg.ReadReg()));
            reg.ChangeCount();
            Assert.Equal("18", reg.DencryptionInfo(reg.ReadReg()));
        }

        [Fact]
        public void IsReg_IsFalseForTheTrialCountAndForAnotherMachinesCode()
        {
            RegValidate validate = new RegValidate();
            Assert.False(validate.IsReg());

            new Regedit().SaveReg(new GetRegCode().GetCode("9PPDDPDY-DCD24FB0-D6963F7D-28E17F72"));
            Assert.False(validate.IsReg());
        }
    }
}
