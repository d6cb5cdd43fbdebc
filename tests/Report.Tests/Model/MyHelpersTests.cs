/*
 * Checks two MyHelpers routines: setFormatClaveSae, which right-aligns a key with leading spaces
 * to a given width, and DiffInDays, which counts whole calendar days between two dates.
 */
using System;
using Model.Helpers;
using Xunit;

namespace Report.Tests.Model
{
    public class MyHelpersTests
    {
        [Fact]
        public void SetFormatClaveSae_PadsTheKeyOnTheLeftToTheLength()
        {
            Assert.Equal("                  123", MyHelpers.setFormatClaveSae("123", 21));
            // A key already longer than the width comes back whole, not cut.
            Assert.Equal("ABCDEF", MyHelpers.setFormatClaveSae("ABCDEF", 4));
        }

        [Fact]
        public void SetFormatClaveSae_ThrowsOnANullKey()
        {
            Assert.Throws<NullReferenceException>(() => MyHelpers.setFormatClaveSae(null, 21));
        }

        [Fact]
        public void DiffInDays_CountsCalendarDays()
        {
            Assert.Equal(30, MyHelpers.DiffInDays(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)));
            // The time of day does not count: late on the 1st to early on the 2nd is one day.
            Assert.Equal(1, MyHelpers.DiffInDays(new DateTime(2026, 3, 1, 23, 0, 0), new DateTime(2026, 3, 2, 1, 0, 0)));
            // An end before the start gives a negative count.
            Assert.Equal(-5, MyHelpers.DiffInDays(new DateTime(2026, 3, 6), new DateTime(2026, 3, 1)));
        }
    }
}
