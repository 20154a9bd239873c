/*
 * Edits a SkywavePattern through bindable properties. The constructor copies the model into
 * validated properties, views read and write those properties, and ToModel writes the current
 * values back into the same model instance. Each enumerated field pairs a raw value property, a
 * fixed list of DisplayItem choices and a Selected… property that maps between the two, so list
 * selections pass through the raw setter and its Check. ErrorText reports the first remaining
 * problem and is re-announced after every other property change. StringExpires is both the edited
 * text and the source of Expires, and it drops one set after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.Core;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
    public class SkywavePatternViewModel : CheckingViewModel
    {
        /// <summary>
        /// Thrown by AddNestedPattern and EditNestedPattern when a nested pattern name would
        /// collide with an existing one.
        /// </summary>
        private const string DuplicateNameError = "Элемент с таким именем уже есть. Измените имя и попробуйте снова.";
        /// <summary>
        /// The first placeholder takes the field label and the second takes that field's own error
        /// message.
        /// </summary>
        private const string FieldErrorFormat = "Ошибка в поле {0}: {1}";
        /// <summary>
        /// Upper limit for the parsed expiry, in seconds: 14400 = 4 × 3600, so StringExpires
        /// accepts 14400 and rejects 14401.
        /// </summary>
        private const int MaxExpiresSeconds = 14400;

        /// <summary>
        /// The single model instance that FromModel reads at construction and ToModel overwrites;
        /// it is never replaced.
        /// </summary>
        private readonly SkywavePattern _model;

        private string _name;
        private string _description;
        private UserAccess _messageAccess;

        private MessageCategory _messageCategory;
        /// <summary>
        /// These choice lists are built once per instance and returned by reference. The Selected…
        /// getters search them by Value, so a raw value missing from its list yields a null
        /// selection.
        /// </summary>
        private readonly List<DisplayItem<MessageCategory>> _messageCategories = new List<DisplayItem<MessageCategory>>
        {
            new DisplayItem<MessageCategory>("Tone Only", MessageCategory.ToneOnly),
            new DisplayItem<MessageCategory>("Numeric", MessageCategory.Numeric),
            new DisplayItem<MessageCategory>("Alphanumeric", MessageCategory.Alphanumeric),
            new DisplayItem<MessageCategory>("Transparent (фикс.)", MessageCategory.TransparentFixed),
            new DisplayItem<MessageCategory>("Transparent (парам.)", MessageCategory.TransparentParam)
        };

        private string _messageText;
        private readonly ObservableCollection<NestedPattern> _nestedPatterns = new ObservableCollection<NestedPattern>();

        private int _alertCode;
        /// <summary>
        /// Holds values 0 through 3, matching the range that AlertCode's setter accepts.
        /// </summary>
        private readonly List<DisplayItem<int>> _alertCodes =
            Enumerable.Range(0, 4).Select(i => new DisplayItem<int>(i.ToString(), i)).ToList();

        private int _infoType;
        /// <summary>
        /// Holds values 0 through 15, matching the range that InfoType's setter accepts.
        /// </summary>
        private readonly List<DisplayItem<int>> _infoTypes =
            Enumerable.Range(0, 16).Select(i => new DisplayItem<int>(i.ToString(), i)).ToList();

        /// <summary>
        /// Starts at Normal, so a pattern that FromModel does not load still shows a listed
        /// priority.
        /// </summary>
        private Priority _priority = Priority.Normal;
        /// <summary>
        /// Only Low and Normal are offered. Priority's setter checks EnumCorrect alone, so any
        /// other value it receives leaves SelectedPriority null.
        /// </summary>
        private readonly List<DisplayItem<Priority>> _priorities = new List<DisplayItem<Priority>>
        {
            new DisplayItem<Priority>("Low", Priority.Low),
            new DisplayItem<Priority>("Normal", Priority.Normal)
        };

        /// <summary>
        /// Starts as an empty string rather than null, so ErrorText reports the Expires field until
        /// StringExpires applies a value. After that, null means the text is valid.
        /// </summary>
        private string _expiresErrorText = "";
        /// <summary>
        /// Holds the raw expiry text as typed. Expires parses it on every read instead of caching
        /// the seconds.
        /// </summary>
        private string _stringExpires;
        /// <summary>
        /// Counts calls to the StringExpires setter. The call that brings the count to 1 is ignored
        /// (see StringExpires).
        /// </summary>
        private int _countSetsExpires;

        /// <summary>
        /// Null means the question has not been answered yet, and ErrorText reports that. The same
        /// holds for _terminalAckRequest.
        /// </summary>
        private bool? _notificationRequested;

        private Region _region;
        /// <summary>
        /// The None entry marks an unset region. It is also the value SelectedRegion falls back to;
        /// Transport.None plays the same role for transports.
        /// </summary>
        private readonly List<DisplayItem<Region>> _regions = new List<DisplayItem<Region>>
        {
            new DisplayItem<Region>("(не задан)", Region.None),
            new DisplayItem<Region>("Aoregl", Region.Aoregl),
            new DisplayItem<Region>("Aorwgl", Region.Aorwgl),
            new DisplayItem<Region>("Aorwsc", Region.Aorwsc),
            new DisplayItem<Region>("Iorgl", Region.Iorgl),
            new DisplayItem<Region>("Paccgl", Region.Paccgl),
            new DisplayItem<Region>("Porgl", Region.Porgl)
        };

        private Transport _transport;
        private readonly List<DisplayItem<Transport>> _transports = new List<DisplayItem<Transport>>
        {
            new DisplayItem<Transport>("(не задан)", Transport.None),
            new DisplayItem<Transport>("ConecteGPRS", Transport.ConecteGprs),
            new DisplayItem<Transport>("GPRS", Transport.VersaGprs),
            new DisplayItem<Transport>("SAT", Transport.VersaSat),
            new DisplayItem<Transport>("ANY", Transport.VersaAny)
        };

        private bool? _terminalAckRequest;
        private UserAccess _terminalAckRequestAccess;

        /// <summary>
        /// Includes None so that SelectedTerminalAckRequestAccess can show an empty choice.
        /// SelectedMessageAccess also uses this list, but MessageAccess's setter rejects None.
        /// </summary>
        private readonly List<DisplayItem<UserAccess>> _userAccesses = new List<DisplayItem<UserAccess>>
        {
            new DisplayItem<UserAccess>("Никто", UserAccess.None),
            new DisplayItem<UserAccess>("Администратор", UserAccess.Admin),
            new DisplayItem<UserAccess>("Руководитель", UserAccess.Manager),
            new DisplayItem<UserAccess>("Диспетчер", UserAccess.Dispatcher)
        };

        /// <summary>
        /// The same entries without None, exposed for views that must not offer an empty access
        /// level.
        /// </summary>
        private readonly List<DisplayItem<UserAccess>> _userAccessesWithoutNone = new List<DisplayItem<UserAccess>>
        {
            new DisplayItem<UserAccess>("Администратор", UserAccess.Admin),
            new DisplayItem<UserAccess>("Руководитель", UserAccess.Manager),
            new DisplayItem<UserAccess>("Диспетчер", UserAccess.Dispatcher)
        };

        /// <summary>
        /// Loads the model first and subscribes the handler only afterwards, so the property
        /// changes raised inside FromModel do not re-announce ErrorText.
        /// </summary>
        public SkywavePatternViewModel(SkywavePattern model)
        {
            _model = model;
            FromModel();
            // Any property change except ErrorText raises ErrorText, so bound error displays
            // refresh after each edit. Excluding ErrorText keeps the handler from triggering
            // itself endlessly.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != "ErrorText")
                {
                    OnPropertyChanged("ErrorText");
                }
            };
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // Unlike the other checked setters, Name is stored and announced before Check
                // runs, so the new value stays even if Check throws.
                _name = value;
                OnPropertyChanged("Name");
                Check(NotEmpty(value));
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public UserAccess MessageAccess
        {
            get { return _messageAccess; }
            set
            {
                // Both checks run before the value is stored. None is rejected here even though
                // SelectedMessageAccess falls back to None for an unknown item.
                Check(EnumCorrect(value));
                Check(NotEquals(UserAccess.None, value));
                _messageAccess = value;
                OnPropertyChanged("MessageAccess");
            }
        }

        public DisplayItem<UserAccess> SelectedMessageAccess
        {
            get { return UserAccesses.FirstOrDefault(item => item.Value == MessageAccess); }
            set
            {
                // Resolves the item back to its list entry by Value. An item not in UserAccesses
                // falls back to None, which then meets MessageAccess's NotEquals check.
                MessageAccess = (UserAccesses.FirstOrDefault(item => item.Value == value.Value)
                                 ?? new DisplayItem<UserAccess>("", UserAccess.None)).Value;
            }
        }

        public MessageCategory MessageCategory
        {
            get { return _messageCategory; }
            set
            {
                Check(EnumCorrect(value));
                _messageCategory = value;
                OnPropertyChanged("MessageCategory");
            }
        }

        public List<DisplayItem<MessageCategory>> MessageCategories
        {
            get { return _messageCategories; }
        }

        public DisplayItem<MessageCategory> SelectedMessageCategory
        {
            get { return MessageCategories.FirstOrDefault(item => item.Value == MessageCategory); }
            set
            {
                // An unknown item falls back to ToneOnly, the category that needs neither message
                // text nor nested patterns.
                MessageCategory = (MessageCategories.FirstOrDefault(item => item.Value == value.Value)
                                   ?? new DisplayItem<MessageCategory>("", MessageCategory.ToneOnly)).Value;
            }
        }

        public string MessageText
        {
            get { return _messageText; }
            set
            {
                // The check runs before the store, so a value that fails NotEmpty is not kept if
                // Check throws.
                Check(NotEmpty(value));
                _messageText = value;
                OnPropertyChanged("MessageText");
            }
        }

        public ObservableCollection<NestedPattern> NestedPatterns
        {
            get { return _nestedPatterns; }
        }

        /// <summary>
        /// Rejects a pattern whose Name equals an existing one before adding it, so names stay
        /// unique within the collection.
        /// </summary>
        public void AddNestedPattern(NestedPattern nestedPattern)
        {
            if (NestedPatterns.Any(item => item.Name == nestedPattern.Name))
            {
                throw new UserInputException(DuplicateNameError);
            }
            NestedPatterns.Add(nestedPattern);
            // Raised explicitly so that the constructor's handler re-announces ErrorText, which
            // depends on the nested patterns.
            OnPropertyChanged("NestedPatterns");
        }

        public void DeleteNestedPattern(NestedPattern nestedPattern)
        {
            // Removing an item that is not in the collection leaves the collection unchanged, but
            // the notification is raised anyway.
            NestedPatterns.Remove(nestedPattern);
            OnPropertyChanged("NestedPatterns");
        }

        /// <summary>
        /// Edits in place. The collection itself is not modified; the existing object receives
        /// CopyTo from the new one, so it keeps its position in the list.
        /// </summary>
        public void EditNestedPattern(NestedPattern oldNestedPattern, NestedPattern newNestedPattern)
        {
            // The duplicate test skips items carrying the old name. For example, with patterns A
            // and B, renaming A to A passes, while renaming A to B throws.
            if (NestedPatterns.Any(item => item.Name == newNestedPattern.Name && item.Name != oldNestedPattern.Name))
            {
                throw new UserInputException(DuplicateNameError);
            }
            newNestedPattern.CopyTo(oldNestedPattern);
            OnPropertyChanged("NestedPatterns");
        }

        public int AlertCode
        {
            get { return _alertCode; }
            set
            {
                // The allowed array is rebuilt on each set, and it matches the 0–3 entries of
                // AlertCodes.
                Check(AllowedValue(value, Enumerable.Range(0, 4).ToArray()));
                _alertCode = value;
                OnPropertyChanged("AlertCode");
            }
        }

        public List<DisplayItem<int>> AlertCodes
        {
            get { return _alertCodes; }
        }

        public DisplayItem<int> SelectedAlertCode
        {
            get { return AlertCodes.FirstOrDefault(item => item.Value == AlertCode); }
            set
            {
                // An item not found in AlertCodes falls back to 0.
                AlertCode = (AlertCodes.FirstOrDefault(item => item.Value == value.Value)
                             ?? new DisplayItem<int>("", 0)).Value;
            }
        }

        public int InfoType
        {
            get { return _infoType; }
            set
            {
                // Accepts 0 through 15, the same range as InfoTypes.
                Check(AllowedValue(value, Enumerable.Range(0, 16).ToArray()));
                _infoType = value;
                OnPropertyChanged("InfoType");
            }
        }

        public List<DisplayItem<int>> InfoTypes
        {
            get { return _infoTypes; }
        }

        public DisplayItem<int> SelectedInfoType
        {
            get { return InfoTypes.FirstOrDefault(item => item.Value == InfoType); }
            set
            {
                InfoType = (InfoTypes.FirstOrDefault(item => item.Value == value.Value)
                            ?? new DisplayItem<int>("", 0)).Value;
            }
        }

        public Priority Priority
        {
            get { return _priority; }
            set
            {
                Check(EnumCorrect(value));
                _priority = value;
                OnPropertyChanged("Priority");
            }
        }

        public List<DisplayItem<Priority>> Priorities
        {
            get { return _priorities; }
        }

        public DisplayItem<Priority> SelectedPriority
        {
            get { return Priorities.FirstOrDefault(item => item.Value == Priority); }
            set
            {
                // An item not found in Priorities falls back to Normal.
                Priority = (Priorities.FirstOrDefault(item => item.Value == value.Value)
                            ?? new DisplayItem<Priority>("", Priority.Normal)).Value;
            }
        }

        /// <summary>
        /// A seconds view of StringExpires. Reading parses the current text and returns null
        /// whenever ParseTimespan finds no value. Writing formats the seconds as text and goes
        /// through the StringExpires setter, with its counter and validation.
        /// </summary>
        public int? Expires
        {
            get { return UserValueParser.ParseTimespan(_stringExpires); }
            set { StringExpires = UserValueParser.FormatTimespan(value); }
        }

        /// <summary>
        /// Decrements the set counter so that the Expires assignment in FromModel raises it to 0
        /// instead of 1 and is applied. The next set after that reaches 1 and is the one dropped.
        /// </summary>
        private void SetExpiresFromModel()
        {
            _countSetsExpires--;
        }

        public string StringExpires
        {
            get { return _stringExpires; }
            set
            {
                // Without a model load, the first set moves the counter from 0 to 1 and returns
                // without storing. After FromModel, the load moves it from -1 to 0 and the next
                // set moves it from 0 to 1. So in both paths exactly one set after construction is
                // discarded, and every later set is applied.
                _countSetsExpires++;
                if (_countSetsExpires == 1)
                {
                    return;
                }
                _stringExpires = value;
                // The text is stored before validation, so invalid input stays visible and Expires
                // reflects it.
                int? seconds = UserValueParser.ParseTimespan(value);
                // The error field carries the outcome: null means valid, so ErrorText can report a
                // problem later without parsing again.
                _expiresErrorText = seconds.HasValue
                    ? null
                    : "В поле должен быть интервал времени дд:чч:мм:сс, часы - не более 23, минуты и секунды - не более 59.";
                // The range test runs only for text that parsed. For example, 14401 seconds parses
                // and then fails against MaxExpiresSeconds.
                if (_expiresErrorText == null && seconds > MaxExpiresSeconds)
                {
                    _expiresErrorText = "Значение не может превышать 4 часа.";
                }
                // Announced before throwing, so the bound text updates, and ErrorText with it
                // through the constructor's handler, even when the setter then raises
                // UserInputException.
                OnPropertyChanged("StringExpires");
                if (_expiresErrorText != null)
                {
                    throw new UserInputException(_expiresErrorText);
                }
            }
        }

        public bool? NotificationRequested
        {
            get { return _notificationRequested; }
            set
            {
                _notificationRequested = value;
                OnPropertyChanged("NotificationRequested");
            }
        }

        public Region Region
        {
            get { return _region; }
            set
            {
                Check(EnumCorrect(value));
                _region = value;
                OnPropertyChanged("Region");
            }
        }

        public List<DisplayItem<Region>> Regions
        {
            get { return _regions; }
        }

        public DisplayItem<Region> SelectedRegion
        {
            get { return Regions.FirstOrDefault(item => item.Value == Region); }
            set
            {
                // An unknown item falls back to Region.None, the first entry of Regions.
                Region = (Regions.FirstOrDefault(item => item.Value == value.Value)
                          ?? new DisplayItem<Region>("", Region.None)).Value;
            }
        }

        public Transport Transport
        {
            get { return _transport; }
            set
            {
                Check(EnumCorrect(value));
                _transport = value;
                OnPropertyChanged("Transport");
            }
        }

        public List<DisplayItem<Transport>> Transports
        {
            get { return _transports; }
        }

        public DisplayItem<Transport> SelectedTransport
        {
            get { return Transports.FirstOrDefault(item => item.Value == Transport); }
            set
            {
                // An unknown item falls back to Transport.None, the first entry of Transports.
                Transport = (Transports.FirstOrDefault(item => item.Value == value.Value)
                             ?? new DisplayItem<Transport>("", Transport.None)).Value;
            }
        }

        public bool? TerminalAckRequest
        {
            get { return _terminalAckRequest; }
            set
            {
                _terminalAckRequest = value;
                OnPropertyChanged("TerminalAckRequest");
            }
        }

        public UserAccess TerminalAckRequestAccess
        {
            get { return _terminalAckRequestAccess; }
            set
            {
                // Unlike MessageAccess, this setter accepts None.
                Check(EnumCorrect(value));
                _terminalAckRequestAccess = value;
                OnPropertyChanged("TerminalAckRequestAccess");
            }
        }

        public DisplayItem<UserAccess> SelectedTerminalAckRequestAccess
        {
            get { return UserAccesses.FirstOrDefault(item => item.Value == TerminalAckRequestAccess); }
            set
            {
                TerminalAckRequestAccess = (UserAccesses.FirstOrDefault(item => item.Value == value.Value)
                                            ?? new DisplayItem<UserAccess>("", UserAccess.None)).Value;
            }
        }

        public List<DisplayItem<UserAccess>> UserAccesses
        {
            get { return _userAccesses; }
        }

        public List<DisplayItem<UserAccess>> UserAccessesWithoutNone
        {
            get { return _userAccessesWithoutNone; }
        }

        /// <summary>
        /// Returns the first problem found, checked in this order: Name, MessageAccess,
        /// category-specific content, Expires, NotificationRequested, then TerminalAckRequest. Null
        /// means no problem was found.
        /// </summary>
        public string ErrorText
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return "Поле Name должно быть заполнено";
                }
                if (MessageAccess == UserAccess.None)
                {
                    return "Поле MessageAccess должно быть заполнено";
                }

                MessageCategory category = MessageCategory;
                // ToneOnly needs neither text nor nested patterns, so it goes straight to the
                // Expires check.
                if (category != MessageCategory.ToneOnly)
                {
                    if (category == MessageCategory.TransparentParam)
                    {
                        // Checker.NotEmpty returns either an error message for the collection or
                        // null.
                        string error = Checker.NotEmpty(NestedPatterns);
                        if (error != null)
                        {
                            return string.Format(FieldErrorFormat, "Вложенные шаблоны", error);
                        }
                        // Concatenates every PatternText in collection order, and only the total
                        // length is checked. For example, "AB" and "C" give "ABC" of length 3,
                        // which fails, while "AB" and "CD" pass.
                        var builder = new StringBuilder();
                        foreach (NestedPattern pattern in NestedPatterns)
                        {
                            builder.Append(pattern.PatternText);
                        }
                        string allText = builder.ToString();
                        if (allText.Length % 2 != 0)
                        {
                            return "Суммарная дли всех сообщений должна быть четной.";
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(MessageText))
                    {
                        // Every category other than ToneOnly and TransparentParam requires
                        // non-blank MessageText.
                        return "Поле MessageText должно быть заполнено";
                    }
                }

                // Reuses the message that StringExpires stored. That includes the initial empty
                // string, which is non-null and therefore reported.
                if (_expiresErrorText != null)
                {
                    return string.Format(FieldErrorFormat, "Expires", _expiresErrorText);
                }
                if (!NotificationRequested.HasValue)
                {
                    return "Поле NotificationRequested должно быть заполнено";
                }
                if (!TerminalAckRequest.HasValue)
                {
                    return "Поле TerminalAckRequest должно быть заполнено";
                }
                return null;
            }
        }

        private void FromModel()
        {
            // When the model reports that its data is not OK, nothing is copied and the fields
            // keep their defaults. The Expires counter then stays at 0.
            if (!_model.IsDataOk())
            {
                return;
            }
            // Values go through the public setters, so each one passes the same Check calls as a
            // user edit.
            Name = _model.Name;
            Description = _model.Description;
            MessageAccess = _model.MessageAccess;
            AlertCode = _model.AlertCode;
            InfoType = _model.InfoType;
            MessageCategory = _model.MessageCategory;
            // MessageCategory is assigned first because it decides whether the nested patterns or
            // the message text are loaded; the other one stays empty.
            if (MessageCategory == MessageCategory.TransparentParam)
            {
                // Appends directly to the backing collection, bypassing AddNestedPattern's
                // duplicate-name check and its notification.
                _nestedPatterns.AddRange(_model.NestedPatterns);
            }
            else if (MessageCategory != MessageCategory.ToneOnly)
            {
                MessageText = _model.MessageText;
            }
            NotificationRequested = _model.NotificationRequested;
            // Must come before the Expires assignment; otherwise that assignment would be the
            // dropped first set.
            SetExpiresFromModel();
            // The model stores seconds as a double, and the cast truncates them, so 90.9 becomes
            // 90.
            Expires = _model.Expires.HasValue ? (int?)(int)_model.Expires.Value : null;
            Priority = _model.Priority;
            Region = _model.Region;
            TerminalAckRequest = _model.TerminalAckRequest;
            TerminalAckRequestAccess = _model.TerminalAckRequestAccess;
            Transport = _model.Transport;
        }

        public void ToModel()
        {
            _model.Name = Name;
            _model.Description = Description;
            _model.MessageAccess = MessageAccess;
            _model.MessageCategory = MessageCategory;
            // Only the content for the current category is kept. The other field is reset to an
            // empty list or an empty string, so the model carries no leftovers from a previous
            // category.
            if (MessageCategory == MessageCategory.TransparentParam)
            {
                // ToList copies the collection into a new list, so later edits to NestedPatterns
                // do not change the model's list. The pattern objects themselves are shared.
                _model.NestedPatterns = NestedPatterns.ToList();
                _model.MessageText = "";
            }
            else if (MessageCategory != MessageCategory.ToneOnly)
            {
                _model.NestedPatterns = new List<NestedPattern>();
                _model.MessageText = MessageText;
            }
            else
            {
                _model.NestedPatterns = new List<NestedPattern>();
                _model.MessageText = "";
            }
            _model.AlertCode = AlertCode;
            _model.InfoType = InfoType;
            _model.NotificationRequested = NotificationRequested;
            // Parses StringExpires once more. The result is null when the text gives no value;
            // otherwise it is widened to double for the model.
            int? expires = Expires;
            _model.Expires = expires.HasValue ? (double?)expires.Value : null;
            _model.Priority = Priority;
            _model.Region = Region;
            _model.TerminalAckRequest = TerminalAckRequest;
            _model.TerminalAckRequestAccess = TerminalAckRequestAccess;
            _model.Transport = Transport;
        }
    }
}
