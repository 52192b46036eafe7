using Microsoft.Win32;

namespace NORDENIX.DAL
{
    /// <summary>
    /// One registry key under a base key whose values are named "0", "1", …; each call opens the
    /// key afresh, so the key may be deleted and written again.
    /// </summary>
    public class RegistryKeyView
    {
        private readonly RegistryKey _baseKey;
        private readonly string _subKey;

        public RegistryKeyView(RegistryKey baseKey, string subKey)
        {
            _baseKey = baseKey;
            _subKey = subKey;
        }

        public int ValueCount()
        {
            using (RegistryKey key = _baseKey.OpenSubKey(_subKey))
                return key == null ? 0 : key.ValueCount;
        }

        public string Read(string name)
        {
            using (RegistryKey key = _baseKey.OpenSubKey(_subKey))
                return key == null ? null : key.GetValue(name) as string;
        }

        public void Write(string name, string value)
        {
            using (RegistryKey key = _baseKey.CreateSubKey(_subKey))
                key.SetValue(name, value);
        }

        public void DeleteSubKeyTree()
        {
            _baseKey.DeleteSubKeyTree(_subKey, false);
        }
    }
}
