// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// A latitude in degrees; a type of its own so that latitude and longitude are not mixed up.
    /// </summary>
    public struct Lat
    {
        private readonly double _degrees;

        public Lat(double degrees)
        {
            _degrees = degrees;
        }

        public static explicit operator double(Lat lat)
        {
            return lat._degrees;
        }

        public static explicit operator Lat(double degrees)
        {
            return new Lat(degrees);
        }

        public override string ToString()
        {
            return _degrees.ToString();
        }
    }
}
