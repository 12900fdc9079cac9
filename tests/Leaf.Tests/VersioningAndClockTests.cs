using System;
using System.Windows.Threading;
using Helper_Versioning.DataTypes;
using PelveNo;
using Xunit;

namespace Leaf.Tests
{
    public class VersioningAndClockTests
    {
        [Fact]
        public void SoftwareVersionNumber_ComparesPartByPart_AndParsesLooseStrings()
        {
            SoftwareVersionNumber v = new SoftwareVersionNumber("1.4.x");
            Assert.Equal("1.4.0", v.ToString());
            Assert.True(v.GreaterThan(1, 3, 9));
            Assert.True(v.SmallerThan(1, 4, 1));
            Assert.True(v.Equals(new SoftwareVersionNumber(1, 4, 0)));
            v.AddMajor();
            Assert.Equal("2.0.0", v.ToString());
        }

        [Fact]
        public void Clock_AddsOneSecondPerTick()
        {
            Clock clock = new Clock();
            DateTime start = new DateTime(2024, 1, 1, 12, 0, 0);
            clock.SetCurrentTime(start);
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherTimer stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(2500) };
            stop.Tick += (s, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            Dispatcher.PushFrame(frame);
            Assert.InRange((clock.Current - start).TotalSeconds, 1, 3);
        }
    }
}
