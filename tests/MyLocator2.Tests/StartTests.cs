using System;
using System.Reflection;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public class StartTests
    {
        [Fact]
        public void InfoTabShowsTheProgramVersion()
        {
            Version version = typeof(InfoForm).Assembly.GetName().Version;
            Assert.Equal(version, InfoForm.InfoFormInstance().AppVersion);
        }
    }
}
