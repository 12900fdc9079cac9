using System;
using MD_TSE_GUI.VM.Host.Clock;
using Xunit;

namespace TSEGUI.Tests
{
    public class ClockAndListTests
    {
        [Fact]
        public void ClockVM_ShowsTheTimeItWasSetTo()
        {
            ClockVM clock = new ClockVM();
            DateTime time = new DateTime(2024, 5, 1, 8, 30, 0);
            clock.Set(time);
            Assert.Equal(time, clock.DateTime);
        }
    }
}
