/*
 * Checks two rules that need no map. The date dialog's picker snaps each change to a multiple of
 * five minutes without changing the hour, and LatLon rejects coordinates out of range, naming the
 * argument that is out.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RadarToolsCorrect.Tests
{
    public class RuleTests
    {
        [Fact]
        public void SelectDateStepsItsPickerByFiveMinutes()
        {
            // The dialog is built with a null argument, so its picker can be tested without a
            // host.
            using (SelectDate form = new SelectDate(null))
            {
                DateTimePicker picker = User.Controls(form).OfType<DateTimePicker>().Single();
                DateTime start = new DateTime(2004, 8, 13, 10, 0, 0);
                picker.Value = start;

                // Each new value counts as a step from the previous one: :00 to :01 moves up to
                // :05, and :05 to :04 moves back down to :00.
                picker.Value = start.AddMinutes(1);
                Assert.Equal(start.AddMinutes(5), picker.Value);
                picker.Value = start.AddMinutes(4);
                Assert.Equal(start, picker.Value);
                // minutes wrapping down from :00 or up from :55 keep the hour
                picker.Value = start.AddMinutes(59);
                Assert.Equal(start.AddMinutes(55), picker.Value);
                picker.Value = start.AddMinutes(56);
                Assert.Equal(start, picker.Value);
            }
        }

        [Fact]
        public void LatLonChecksItsRanges()
        {
            // The constructor takes longitude first and latitude second, and both bounds are
            // allowed: (-180, 90) gives latitude 90 and longitude -180.
            LatLon corner = new LatLon(-180, 90);
            Assert.Equal(90, corner.Latitude);
            Assert.Equal(-180, corner.Longitude);
            // Just past ±90 latitude or ±180 longitude, the constructor throws, and ParamName
            // names whichever argument was out of range.
            Assert.Equal("lat", Assert.Throws<ArgumentOutOfRangeException>(() => new LatLon(0, 90.5)).ParamName);
            Assert.Equal("lat", Assert.Throws<ArgumentOutOfRangeException>(() => new LatLon(0, -90.5)).ParamName);
            Assert.Equal("lon", Assert.Throws<ArgumentOutOfRangeException>(() => new LatLon(180.5, 0)).ParamName);
            Assert.Equal("lon", Assert.Throws<ArgumentOutOfRangeException>(() => new LatLon(-180.5, 0)).ParamName);
        }
    }
}
