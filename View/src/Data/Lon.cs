// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// A longitude in degrees; a type of its own so that longitude and latitude are not mixed up.
    /// </summary>
    public struct Lon
    {
        private readonly double _degrees;

        public Lon(double degrees)
        {
            _degrees = degrees;
        }

        public static explicit operator double(Lon lon)
        {
            return lon._degrees;
        }

        public static explicit operator Lon(double degrees)
        {
            return new Lon(degrees);
        }

        public override string ToString()
        {
            return _degrees.ToString();
        }
    }
}
