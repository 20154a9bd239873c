/*
 * Rectangle given by SW and NE GLatLng corners. The default constructor makes two 0,0 points. The
 * other constructor stores the passed objects by reference, so later changes to them show through.
 */
namespace ScoutServer.Data.Web.Google
{
    public class GLatLngBounds
    {
        GLatLng _sw = new GLatLng ();
        GLatLng _ne = new GLatLng ();

        public GLatLngBounds()
        {
            _sw = new GLatLng();
            _ne = new GLatLng();
        }

        public GLatLngBounds(GLatLng SW, GLatLng NE)
        {
            _sw = SW;
            _ne = NE;
        }

        public GLatLng SW
        {
            set { _sw = value; }
            get { return _sw; }
        }

        public GLatLng NE
        {
            set { _ne = value; }
            get { return _ne; }
        }
    }
}
