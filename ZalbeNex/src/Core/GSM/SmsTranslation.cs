using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GSM;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// A vehicle whose position the SMS relay sends every SmsSendInterval minutes: what it sent last
    /// and how many messages, kept by its terminal's serial number.
    /// </summary>
    public class SmsTranslation
    {
        public string Serial { get; set; }

        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        /// <summary>
        /// When the last message was sent.
        /// </summary>
        public DateTime DateTime { get; set; }

        public int SmsSendCount { get; set; }

        public string Place { get; set; }

        public int SmsSendInterval { get; set; }
    }

    /// <summary>
    /// One message of the relay, to the phone, and how its sending went.
    /// </summary>
    public class SmsMessage
    {
        public SmsTranslation Translation { get; set; }

        public string Phone { get; set; }

        public string Text { get; set; }

        public SmsStatus Status { get; set; }

        /// <summary>
        /// Why the server refused the message, or could not be reached.
        /// </summary>
        public string Error { get; set; }
    }
}
