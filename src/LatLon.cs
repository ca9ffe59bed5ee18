/*
 * Holds a longitude and latitude pair set only in the constructor, which checks inclusive bounds:
 * latitude 90 passes and 90.1 throws ArgumentOutOfRangeException. Clone rebuilds through the
 * constructor, so values are checked again.
 */
using System;

namespace RadarToolsCorrect
{
    public class LatLon : ICloneable
    {
        private double _lon;
        private double _lat;

        public double Longitude
        {
            get { return _lon; }
            private set { _lon = value; }
        }
        public double Latitude
        {
            get { return _lat; }
            private set { _lat = value; }
        }

        /// <summary>
        /// Longitude comes first. Latitude is checked first, so when both are invalid the exception
        /// names lat.
        /// </summary>
        public LatLon(double lon, double lat)
        {
            if (lat > 90 || lat < -90)
            {
                throw new ArgumentOutOfRangeException("lat", "Invalid value [-90, 90]");
            }
            if (lon > 180 || lon < -180)
            {
                throw new ArgumentOutOfRangeException("lon", "Invalid value => [-180, 180]");
            }
            Latitude = lat;
            Longitude = lon;
        }

        public object Clone() {
            return new LatLon(this.Longitude, this.Latitude);
        }
    }
}
