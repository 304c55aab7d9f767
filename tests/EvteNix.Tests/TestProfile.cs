using System;
using System.IO;
using Sylelor.ContentSharing.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvteNix.Tests
{
    /// <summary>
    /// The program's state is static, so every test of this process shares one profile: a home of
    /// its own (XDG_CONFIG_HOME is ApplicationData under Mono), a copy of the web service's seed
    /// state, and the settings that the first ZaprSettings.Instance call creates there.
    /// </summary>
    internal static class TestProfile
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "evtenix-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ProfilePath = Path.Combine(Root, "profile.txt");
        public static readonly bool FirstRun;
        public static readonly ZaprSettings Settings;

        static TestProfile()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("ZWS_STATE", Path.Combine(Root, "zws-state.xml"));
            Environment.SetEnvironmentVariable("UPNP_SSDP", "127.0.0.1:1900");
            FirstRun = !File.Exists(ProfilePath);
            Settings = ZaprSettings.Instance(ProfilePath);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
