/*
 * Send states of an SMS message: None, Sending, Sended or Error.
 */
namespace ZalbeNex.GSM
{
    public enum SmsStatus
    {
        None,
        Sending,
        Sended,
        Error
    }
}
