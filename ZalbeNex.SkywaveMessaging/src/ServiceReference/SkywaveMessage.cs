using System.Runtime.Serialization;

namespace ZalbeNex.SkywaveMessaging.ServiceReference
{
    /// <summary>
    /// A message to a terminal, made from a pattern (SkywaveMessageViewModel.GetMessage).
    /// </summary>
    [DataContract]
    public class SkywaveMessage
    {
        [DataMember]
        public MessageCategory MessageCategory { get; set; }

        /// <summary>
        /// The pattern's text, or for a parametric transparent message its parts' hex digits with their check byte.
        /// </summary>
        [DataMember]
        public string MessageContent { get; set; }

        [DataMember]
        public int AlertCode { get; set; }

        [DataMember]
        public int InfoType { get; set; }

        [DataMember]
        public Priority Priority { get; set; }

        [DataMember]
        public double? Expires { get; set; }

        [DataMember]
        public bool? NotificationRequested { get; set; }

        [DataMember]
        public bool DeferyRequested { get; set; }

        /// <summary>
        /// Seconds, at most 5 days.
        /// </summary>
        [DataMember]
        public int? DeferyTime { get; set; }

        [DataMember]
        public Transport Transport { get; set; }

        /// <summary>
        /// Null for a message sent once.
        /// </summary>
        [DataMember]
        public int? Repeats { get; set; }

        [DataMember]
        public int? RepeatInterval { get; set; }

        [DataMember]
        public int? WakeupInterval { get; set; }

        [DataMember]
        public Region Region { get; set; }

        [DataMember]
        public bool TerminalAckRequest { get; set; }
    }

    /// <summary>
    /// A terminal as the service keeps it.
    /// </summary>
    [DataContract]
    public class Terminal
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }
    }

    /// <summary>
    /// The state of a terminal's message, as the service tells it.
    /// </summary>
    [DataContract]
    public class MessageStatus
    {
    }

    public enum MessageCategory
    {
        ToneOnly,
        Numeric,
        Alphanumeric,
        TransparentFixed,
        TransparentParam
    }

    public enum Priority
    {
        Low,
        Normal
    }

    public enum Region
    {
        None,
        Aoregl,
        Aorwgl,
        Aorwsc,
        Iorgl,
        Paccgl,
        Porgl
    }

    public enum Transport
    {
        None,
        ConecteGprs,
        VersaGprs,
        VersaSat,
        VersaAny
    }

    /// <summary>
    /// The kind of a value that a user enters (PanelVisibilityConverter shows the panel of its kind).
    /// </summary>
    public enum UserValueType
    {
        Bool,
        Int,
        Double,
        TimeSpan
    }

    public static class UserAccessExtensions
    {
        /// <summary>
        /// Whether a user with this access may use what needs the given one: Admin above Manager above
        /// Dispatcher, as CanAccessTerminalAckRequest compares them; None has no access, and nobody may use
        /// what needs None.
        /// </summary>
        public static bool HasAccess(this UserAccess userAccess, UserAccess neededAccess)
        {
            return userAccess != UserAccess.None && neededAccess != UserAccess.None && neededAccess >= userAccess;
        }
    }
}
