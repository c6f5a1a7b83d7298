/*
 * Checks that Versioning.Version parses three dot-separated digit groups, prints and packs them,
 * compares versions, and throws ArgumentException for any other format.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class VersionTests
    {
        [Fact]
        public void ParsesThreePartsAndPacksThemInOrder()
        {
            var version = Versioning.Version.GetVersionFromString("1.5.7");

            Assert.Equal("1.5.7", version.ToString());
            Assert.Equal("1.05.007", version.ToPaddedString());
            // The packed form is major*100000 + minor*1000 + patch: 1*100000 + 5*1000 + 7 =
            // 105007, the same digits as 1.05.007.
            Assert.Equal(105007, version.VersionAsNumber);
            Assert.True(version.IsLowerThan(Versioning.Version.GetVersionFromString("1.6.0")));
            Assert.False(version.IsLowerThan(Versioning.Version.GetVersionFromString("1.5.7")));
        }

        [Theory]
        [InlineData("1.5")]
        [InlineData(" 1.5.7")]
        [InlineData("1.5.7-beta")]
        public void RefusesAnythingButThreeDigitGroups(string text)
        {
            Assert.Throws<ArgumentException>(() => Versioning.Version.GetVersionFromString(text));
        }
    }
}
