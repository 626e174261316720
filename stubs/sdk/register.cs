// Stand-in SDK: registers the firmware and loader files under stubs/sdk in the registry, where the
// program looks for the installed SDK. Run from the project root: csharp stubs/sdk/register.cs
using Microsoft.Win32;

string sdk = System.IO.Path.GetFullPath("stubs/sdk");
string root = (Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\") + @"RENVABEX Electronics\";
foreach (string version in new[] { "4.3", "4.2" })
{
    RegistryKey key = Registry.LocalMachine.CreateSubKey(root + "NETMF v" + version + " SDK");
    key.SetValue("Path", version == "4.3" ? sdk : "");
    foreach (string board in System.IO.Directory.GetDirectories(sdk))
    {
        RegistryKey versions = key.CreateSubKey(@"Versions\" + System.IO.Path.GetFileName(board));
        versions.SetValue("Firmware", version == "4.3" ? "4.3.8.1" : "4.2.11.1");
        versions.SetValue("Loader", version == "4.3" ? "4.3.8.1" : "4.2.11.1");
        versions.Close();
    }
    key.Close();
}
Console.WriteLine("SDK registered: " + sdk);
