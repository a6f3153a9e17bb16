using System;
using MeltaRio;
using Xunit;
using Xunit.Abstractions;

namespace MeltaRio.Tests
{
    public class ServiceJobTests
    {
        readonly ITestOutputHelper o_;
        public ServiceJobTests(ITestOutputHelper o) { o_ = o; }
        [Fact]
        public void Probe()
        {
            try { var s = new Settings(); Global.Settings = s; o_.WriteLine("ok new " + (s.User == null)); }
            catch (Exception e) { o_.WriteLine(e.ToString()); }
            try { var m = typeof(Settings).GetMethod("Initialize", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance); m.Invoke(Global.Settings, null); o_.WriteLine("ok init " + Global.Settings.Timeout); }
            catch (Exception e) { o_.WriteLine(e.ToString()); }
            try { var s = Settings.LoadJson("/nonexistent"); o_.WriteLine("ok load " + s.Timeout + " " + s.User?.AdminUrl); }
            catch (Exception e) { o_.WriteLine(e.ToString()); }
        }
    }
}
