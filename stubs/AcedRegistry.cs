// Stand-in for the third-party AcedRegistry helper that GAlarmReload uses to write the next
// alarm's time for the S2U2 lock screen: a DateTime is stored as its Ticks (a FILETIME once the
// caller has taken 1600 years off) in 8 bytes of REG_BINARY, through Microsoft.Win32.Registry.
using System;
using Microsoft.Win32;

namespace GAlarmReload
{
    public class AcedRegistry : IDisposable
    {
        private RegistryKey key;

        public AcedRegistry(AcedRootKey root, string subKey, bool writable)
        {
            RegistryKey rootKey = root == AcedRootKey.LocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
            key = writable ? rootKey.CreateSubKey(subKey) : rootKey.OpenSubKey(subKey, false);
        }

        public void Put(string name, DateTime value)
        {
            key.SetValue(name, BitConverter.GetBytes(value.Ticks), RegistryValueKind.Binary);
        }

        public void Dispose()
        {
            key.Close();
        }
    }
}
