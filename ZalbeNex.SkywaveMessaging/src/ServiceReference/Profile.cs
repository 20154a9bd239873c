using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZalbeNex.SkywaveMessaging.Core;

namespace ZalbeNex.SkywaveMessaging.ServiceReference
{
    /// <summary>
    /// A set of message patterns; the service's default profile is the one the dispatchers send from.
    /// </summary>
    [DataContract]
    public class Profile
    {
        public Profile()
        {
            SkywavePatterns = new List<SkywavePattern>();
        }

        /// <summary>
        /// 0 until the service has stored the profile.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<SkywavePattern> SkywavePatterns { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Set by the client from the service's default profile id.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// A copy with copies of the patterns.
        /// </summary>
        public Profile Clone()
        {
            var profile = new Profile();
            CopyTo(profile);
            profile.SkywavePatterns = SkywavePatterns != null ? SkywavePatterns.Select(item => item.Clone()).ToList() : null;
            return profile;
        }

        public void CopyTo(Profile profile)
        {
            profile.Id = Id;
            profile.Name = Name;
            profile.Description = Description;
            profile.SkywavePatterns = SkywavePatterns;
            profile.Timestamp = Timestamp;
            profile.IsDefault = IsDefault;
        }

        /// <summary>
        /// A profile with a name and a pattern list, which its editor can show.
        /// </summary>
        public bool IsDataOk()
        {
            return !string.IsNullOrWhiteSpace(Name) && SkywavePatterns != null;
        }
    }

    /// <summary>
    /// A message pattern: who may send it, its category with its text (or, for a parametric transparent
    /// message, its nested patterns) and the settings of the message sent from it.
    /// </summary>
    [DataContract]
    public class SkywavePattern
    {
        public SkywavePattern()
        {
            NestedPatterns = new List<NestedPattern>();
            Priority = Priority.Normal;
        }

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The lowest access that may send it (UserAccess.HasAccess).
        /// </summary>
        [DataMember]
        public UserAccess MessageAccess { get; set; }

        [DataMember]
        public MessageCategory MessageCategory { get; set; }

        [DataMember]
        public string MessageText { get; set; }

        [DataMember]
        public List<NestedPattern> NestedPatterns { get; set; }

        /// <summary>
        /// 0..3.
        /// </summary>
        [DataMember]
        public int AlertCode { get; set; }

        /// <summary>
        /// 0..15.
        /// </summary>
        [DataMember]
        public int InfoType { get; set; }

        [DataMember]
        public Priority Priority { get; set; }

        /// <summary>
        /// Seconds, at most 4 hours.
        /// </summary>
        [DataMember]
        public double? Expires { get; set; }

        [DataMember]
        public bool? NotificationRequested { get; set; }

        [DataMember]
        public Region Region { get; set; }

        [DataMember]
        public bool? TerminalAckRequest { get; set; }

        [DataMember]
        public UserAccess TerminalAckRequestAccess { get; set; }

        [DataMember]
        public Transport Transport { get; set; }

        /// <summary>
        /// A copy with copies of the nested patterns.
        /// </summary>
        public SkywavePattern Clone()
        {
            var pattern = new SkywavePattern();
            CopyTo(pattern);
            pattern.NestedPatterns = NestedPatterns != null ? NestedPatterns.Select(item => item.Clone()).ToList() : null;
            return pattern;
        }

        public void CopyTo(SkywavePattern pattern)
        {
            pattern.Id = Id;
            pattern.Name = Name;
            pattern.Description = Description;
            pattern.MessageAccess = MessageAccess;
            pattern.MessageCategory = MessageCategory;
            pattern.MessageText = MessageText;
            pattern.NestedPatterns = NestedPatterns;
            pattern.AlertCode = AlertCode;
            pattern.InfoType = InfoType;
            pattern.Priority = Priority;
            pattern.Expires = Expires;
            pattern.NotificationRequested = NotificationRequested;
            pattern.Region = Region;
            pattern.TerminalAckRequest = TerminalAckRequest;
            pattern.TerminalAckRequestAccess = TerminalAckRequestAccess;
            pattern.Transport = Transport;
        }

        /// <summary>
        /// A pattern whose values its editor (SkywavePatternViewModel) accepts: a name, an access, a known
        /// category with its text or nested patterns, alert code 0..3, info type 0..15, an expiry of at most
        /// 4 hours and known priority, region, transport and acknowledge access.
        /// </summary>
        public bool IsDataOk()
        {
            bool content = MessageCategory == MessageCategory.TransparentParam
                               ? NestedPatterns != null
                               : MessageCategory == MessageCategory.ToneOnly || !string.IsNullOrWhiteSpace(MessageText);
            return !string.IsNullOrWhiteSpace(Name) && MessageAccess != UserAccess.None &&
                   Checker.EnumCorrect(MessageAccess) == null && Checker.EnumCorrect(MessageCategory) == null && content &&
                   AlertCode >= 0 && AlertCode <= 3 && InfoType >= 0 && InfoType <= 15 &&
                   Expires.HasValue && Expires >= 0 && Expires <= 14400 &&
                   Checker.EnumCorrect(Priority) == null && Checker.EnumCorrect(Region) == null &&
                   Checker.EnumCorrect(Transport) == null && Checker.EnumCorrect(TerminalAckRequestAccess) == null;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A part of a parametric transparent message: its name, its text (hex digits) and its tag.
    /// </summary>
    [DataContract]
    public class NestedPattern
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string PatternText { get; set; }

        [DataMember]
        public string TagName { get; set; }

        public NestedPattern Clone()
        {
            var pattern = new NestedPattern();
            CopyTo(pattern);
            return pattern;
        }

        public void CopyTo(NestedPattern pattern)
        {
            pattern.Name = Name;
            pattern.PatternText = PatternText;
            pattern.TagName = TagName;
        }
    }
}
