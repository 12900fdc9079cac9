/*
 * Checks library types on their own: loose version strings are parsed and compared part by part,
 * release and build metadata are written to a temporary folder and read back, a folder is copied
 * recursively, and a clock is advanced by the dispatcher. Each test that touches the file system
 * works in its own GUID-named temp folder and deletes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using Helper_Versioning.DataTypes;
using Helper_Versioning.DataTypes.Helper;
using Helper_Versioning.DataTypes.SoftwareRelease;
using PelveNo;
using Xunit;

namespace Leaf.Tests
{
    public class VersioningAndClockTests
    {
        [Fact]
        public void SoftwareVersionNumber_ComparesPartByPart_AndParsesLooseStrings()
        {
            // A part that is not a number is read as zero, so "1.4.x" becomes 1.4.0, which lies
            // above 1.3.9 and below 1.4.1.
            SoftwareVersionNumber v = new SoftwareVersionNumber("1.4.x");
            Assert.Equal("1.4.0", v.ToString());
            Assert.True(v.GreaterThan(1, 3, 9));
            Assert.True(v.SmallerThan(1, 4, 1));
            Assert.True(v.Equals(new SoftwareVersionNumber(1, 4, 0)));
            // Raising the major part resets minor and patch to zero, so 1.4.0 becomes 2.0.0.
            v.AddMajor();
            Assert.Equal("2.0.0", v.ToString());
        }

        [Fact]
        public void VersionAndReleaseMetadata_KeepWhatWasSaved()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "leaf_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var release = new Release(dir) { Name = "Setup", ProductVariant = ProductVariant.Premium };
                release.SaveMetadata();
                // The loaded copy is a new object on the same folder, so the variant can only come
                // from the saved metadata.
                var loadedRelease = new Release(dir);
                loadedRelease.LoadFromMetadata();
                Assert.Equal(ProductVariant.Premium, loadedRelease.ProductVariant);

                // The release saved above is nested in the build metadata, so the check also
                // covers the list of releases and their names.
                var version = new BuildServerVersionMetadata { RootPath = dir, VersionIdentifier = "build-42", IsOnline = true, Releases = new List<Release> { release } };
                version.SaveMetadata();
                // The loading constructor takes the metadata file path that the saved object
                // reports.
                var loaded = new BuildServerVersionMetadata(version.GetMetadataFile());
                Assert.Equal("build-42", loaded.VersionIdentifier);
                Assert.True(loaded.IsOnline);
                Assert.Equal("Setup", Assert.Single(loaded.Releases).Name);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void CopyDirectoryRecursive_KeepsTheCaseOfSubfolderNames()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "leaf_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // CreateDirectory returns the deepest folder, so Parent gives the "src" folder
                // that holds SubFolder.
                string source = Directory.CreateDirectory(Path.Combine(root, "src", "SubFolder")).Parent.FullName;
                string target = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
                // Copying "src" into "out" must give out/src/SubFolder, keeping the mixed-case
                // name.
                DirectoryHelper.CopyDirectoryRecursive(source, target, false, null, false);
                Assert.Equal("SubFolder", Path.GetFileName(Assert.Single(Directory.GetDirectories(Path.Combine(target, "src")))));
            }
            finally { Directory.Delete(root, true); }
        }

        [Fact]
        public void Clock_AddsOneSecondPerTick()
        {
            Clock clock = new Clock();
            DateTime start = new DateTime(2024, 1, 1, 12, 0, 0);
            clock.SetCurrentTime(start);
            // PushFrame runs this thread's dispatcher loop until the frame's Continue turns false,
            // so timers on this thread fire in the meantime, and the stop timer ends the frame
            // after 2.5 seconds.
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherTimer stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(2500) };
            stop.Tick += (s, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            Dispatcher.PushFrame(frame);
            // At one second per tick, 2.5 seconds give about two ticks, and the range of 1 to 3
            // leaves room for timer jitter.
            Assert.InRange((clock.Current - start).TotalSeconds, 1, 3);
        }
    }
}
