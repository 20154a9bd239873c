/*
 * SMTP sending settings and message text. Port defaults to 25, SSL is off and every string starts
 * empty.
 */
namespace ZalbeNex.Data.Vehicles
{
    public class VehicleMailSettings
    {
        public bool SSL;
        public string SmtpHost = "";
        public int Port = 25;
        public string Login = "";
        public string Password = "";
        public string From = "";
        public string FromName = "";
        public string Subject = "";
        public string Body = "";
    }
}
