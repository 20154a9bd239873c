/*
 * A dialog view model for composing one Skywave message from a stored SkywavePattern, with the
 * user able to edit only some of its fields. The constructor copies the pattern's nested parts,
 * region and acknowledgement flag into editable state. Property setters validate input and keep
 * the repeat interval and wakeup interval mutually exclusive. Every property change also raises a
 * change notification for ErrorText, so IsDataOk is re-evaluated. GetMessage builds the outgoing
 * SkywaveMessage from pattern values plus the user's edits; for transparent-parameter messages the
 * content is the nested hex texts joined and followed by a one-byte checksum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.Core;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
    public class SkywaveMessageViewModel : DialogViewModel
    {

        public SkywaveMessageViewModel( SkywavePattern pattern, UserAccess userAccess )
        {
            // Range(5, 95) yields 5 through 99, so with the 0 already in the list the choices are
            // 0 and 5..99; this must run before the display list is built on the next line.
            _allowedRepeatIntervals.AddRange(Enumerable.ToArray(Enumerable.Range(5, 95)));
            _repeatIntervals = Enumerable.ToList(Enumerable.Select(_allowedRepeatIntervals, i => new DisplayItem<int>(i.ToString(), i)));
            _pattern = pattern;
            _userAccess = userAccess;
            foreach (var nest in _pattern.NestedPatterns)
            {
                NestedMessages.Add(new NestedMessage(nest));
                 
            }
            Region = _pattern.Region;
            TerminalAckRequest = _pattern.TerminalAckRequest;
            // The name check stops the handler from reacting to its own ErrorText notification,
            // which would otherwise recurse without end.
            this.PropertyChanged += (sender, e) => { if (e.PropertyName != "ErrorText") OnPropertyChanged("ErrorText");};
        }

        private readonly SkywavePattern _pattern;
        private readonly UserAccess _userAccess;

        public string Name
        {
            get { return _pattern.Name; }
        }

        public string Description
        {
            get { return _pattern.Description; }
        }

        public MessageCategory MessageCategory { get
        { return _pattern.MessageCategory; } }

        private readonly ObservableCollection<NestedMessage> _nestedMessages = new ObservableCollection<NestedMessage>();

        public ObservableCollection<NestedMessage> NestedMessages { get { return _nestedMessages; } }

        /// <summary>
        /// Inserting and then removing a placeholder leaves the collection's contents unchanged,
        /// but it makes the collection raise add and remove notifications so that bound views
        /// refresh after the text change.
        /// </summary>
        public void EditNestedMessage(NestedMessage nestedMessage, string message)
        {
            nestedMessage.Text = message;
            NestedMessages.Insert(0, new NestedMessage(new NestedPattern()));
            NestedMessages.RemoveAt(0);
            OnPropertyChanged("NestedMessages");
        }

        #region Defery

        private bool? _deferyRequested;



        public bool? DeferyRequested
        {
            get
            {
                return _deferyRequested;
            }
            set
            {
                _deferyRequested = value;
                OnPropertyChanged("DeferyRequested");
            }
        }


        /// <summary>
        /// Reparses the stored string on every read, so an invalid or empty entry reads as null.
        /// The setter goes through StringDeferyTime and can therefore throw the same validation
        /// exception.
        /// </summary>
        public int? DeferyTime { get {
            return UserValueParser.ParseTimespan(_stringDeferyTime);
        } set {
            StringDeferyTime = UserValueParser.FormatTimespan(value);
        } }

        /// <summary>
        /// Null means the defer time is valid; any non-null value, including this initial one,
        /// makes ErrorText report an error when deferral is requested.
        /// </summary>
        private string _deferyTimeErrorText = "";

        private string _stringDeferyTime;

        public string StringDeferyTime
        {
            get
            {
                return _stringDeferyTime;
            }
            set
            {
                // The raw text is stored before validation, so even rejected input is kept and its
                // error remains visible through ErrorText.
                _stringDeferyTime = value;
                var res = UserValueParser.ParseTimespan(value);
                _deferyTimeErrorText = res == null ? "В поле должен быть интервал времени дд:чч:мм:сс, часы - не более 23, минуты и секунды - не более 59." : null;
                if (_deferyTimeErrorText == null)
                {
                   //time не должен превышать 5 суток      432 000 секунд == 5 суток
                    if (res > 432000)
                        _deferyTimeErrorText= "Значение не может превышать 5 суток.";
                    
                }
                // This notification is raised before the throw so that, through the constructor's
                // handler, ErrorText is refreshed for invalid input as well.
                OnPropertyChanged("DeferyTimeStringMinValue");
                if (_deferyTimeErrorText != null)
                    throw new UserInputException( _deferyTimeErrorText);
            }
        }

        #endregion







        /// <summary>
        /// Repeat counts 1 to 9; a count of 1 means a single send, and GetMessage then leaves all
        /// repeat fields unset.
        /// </summary>
        static readonly int[] _allowedRepeats = Enumerable.ToArray(Enumerable.Range(1, 9));
        private static readonly List<DisplayItem<int>> _repeats =
            Enumerable.ToList(Enumerable.Select(_allowedRepeats, i => new DisplayItem<int>(i.ToString(), i)));
        public List<DisplayItem<int>> Repeats { get { return _repeats; } }


        int _repeat = 1;
        public int Repeat { get { return _repeat; } set { _repeat = value; } }
        public DisplayItem<int> SelectedRepeat
        {
            // First throws if Repeat is not one of the listed values.
            get { return Repeats.First(item => item.Value == Repeat); }
            set { Repeat = Repeats.First(item => item.Value == value.Value).Value; OnPropertyChanged("SelectedRepeat"); }
        }


        private readonly List<int> _allowedRepeatIntervals = new List<int> { 0 };
        private readonly List<DisplayItem<int>> _repeatIntervals;

        int _repeatInterval;
        public int RepeatInterval
        {
            get
            {
                return _repeatInterval;
            }
            // A nonzero repeat interval resets the wakeup interval to 0. For example, setting 5
            // selects the wakeup item with value 0, and the WakeupInterval setter stops there
            // because it receives 0.
            set
            {
                _repeatInterval = value;
                if (_repeatInterval != 0)
                    SelectedWakeupInterval = WakeupIntervals.First(item => item.Value == 0);
            }
        }

        public List<DisplayItem<int>> RepeatIntervals { get { return _repeatIntervals; } }
        public DisplayItem<int> SelectedRepeatInterval
        {
            get { return RepeatIntervals.First(item => item.Value == RepeatInterval); }
            set { RepeatInterval = RepeatIntervals.First(item => item.Value == value.Value).Value; OnPropertyChanged("SelectedRepeatInterval"); }
        }



        private static readonly List<DisplayItem<int>> _wakeupIntervals = new List<DisplayItem<int>>
            {
                new DisplayItem<int>("Отправка без синхронизации (0m)", 0),
                new DisplayItem<int>("1 минута (1m)", 1),
                new DisplayItem<int>("2 минуты (2m)", 2),
                new DisplayItem<int>("4 минуты (4m)", 4),
                new DisplayItem<int>("5 минут (5m)", 5),
                new DisplayItem<int>("10 минут (10m)", 10),
                new DisplayItem<int>("15 минут (15m)", 15),
                new DisplayItem<int>("20 минут (20m)", 20),
                new DisplayItem<int>("30 минут (30m)", 30),
                new DisplayItem<int>("1 час (60m)", 60),
                new DisplayItem<int>("2 час (120m)", 120),
                new DisplayItem<int>("4 часа (240m)", 240),
                new DisplayItem<int>("6 часов (360m)", 360),
                new DisplayItem<int>("8 часов (480m)", 480),
                new DisplayItem<int>("12 часов (720m)", 720),
                new DisplayItem<int>("24 часа (1440m)", 1440)
            };
        public List<DisplayItem<int>> WakeupIntervals { get { return _wakeupIntervals; } }

        private int _wakeupInterval;
        public int WakeupInterval
        {
            get { return _wakeupInterval; }
            set
            {
                _wakeupInterval = value;
                // Mirrors the RepeatInterval setter, so at most one of the two intervals is
                // nonzero after either setter runs.
                if (_wakeupInterval != 0) SelectedRepeatInterval = RepeatIntervals.First(item => item.Value == 0);
            }
        }


        public DisplayItem<int> SelectedWakeupInterval
        {
            get { return WakeupIntervals.First(item => item.Value == WakeupInterval); }
            // A value that is not in the list falls back to 1 minute rather than failing.
            set { WakeupInterval = (WakeupIntervals.FirstOrDefault(item => item.Value == value.Value) ?? new DisplayItem<int>("", 1)).Value; OnPropertyChanged("SelectedWakeupInterval"); }
        }



        private Region _region;

        public Region Region
        {
            get { return _region; }
            set
            {
                _region = value;
                OnPropertyChanged("Region");
            }
        }

        readonly List<DisplayItem<Region>> _regions = new List<DisplayItem<Region>>
            {
                new DisplayItem<Region>("(не задан)", Region.None),
                new DisplayItem<Region>("Aoregl", Region.Aoregl),
                new DisplayItem<Region>("Aorwgl", Region.Aorwgl),
                new DisplayItem<Region>("Aorwsc", Region.Aorwsc),
                new DisplayItem<Region>("Iorgl", Region.Iorgl),
                new DisplayItem<Region>("Paccgl", Region.Paccgl),
                new DisplayItem<Region>("Porgl", Region.Porgl),
            };
        public List<DisplayItem<Region>> Regions { get { return _regions; } }

        public DisplayItem<Region> SelectedRegion
        {
            // FirstOrDefault returns null if Region holds a value that is not in the list, for
            // example one taken from the pattern.
            get { return Regions.FirstOrDefault(item => item.Value == Region); }
            // An unknown value maps to Region.None. Only the Region notification is raised, not
            // one for SelectedRegion.
            set { Region = (Regions.FirstOrDefault(item => item.Value == value.Value) ?? new DisplayItem<Region>("", Region.None)).Value; }
        }

        public bool CanAccessRegion
        {
            get { return _userAccess == UserAccess.Admin; }
        }

        private bool? _terminalAckRequest;


        public bool? TerminalAckRequest
        {
            get
            {
                return _terminalAckRequest;
            }
            set
            {
                _terminalAckRequest = value;
                OnPropertyChanged("TerminalAckRequest");
            }
        }

        public bool CanAccessTerminalAckRequest
        {
            // The comparison uses the UserAccess enum's underlying order: the field is editable
            // when the pattern's access level is at or above the current user's.
            get { return _pattern.TerminalAckRequestAccess >= _userAccess; }
        }

        public UserAccess UserAccess
        {
            get { return _userAccess; }
        }

        /// <summary>
        /// The checks run in a fixed order and only the first failure is reported; null means every
        /// check passed. Defer-time errors are checked only when deferral is requested.
        /// </summary>
        public string ErrorText
        {
            get
            {
                if (NestedMessages.Any(item => !item.IsFilled))
                    return "Должны быть заполнены все вложенные сообщения";
                if (DeferyRequested == null)
                    return "Поле DeferyRequested должно быть заполнено.";

                if (DeferyRequested == true)
                {
                    if (_deferyTimeErrorText != null)
                    {
                        return String.Format("Ошибка в поле {0}: {1}", "DeferyTime", _deferyTimeErrorText);
                    }
                    if (DeferyTime == null)
                        return "Поле DeferyTime должно быть заполнено.";
                }
                if (CanAccessTerminalAckRequest && TerminalAckRequest == null)
                    return String.Format("Ошибка в поле {0}: {1}", "TerminalAckRequest", "Поле должно быть заполнено");

                
                return null;
            }
        }

        public override bool IsDataOk { get { return ErrorText == null; } }

        /// <summary>
        /// Callers should check IsDataOk first. The nullable casts below throw
        /// InvalidOperationException when DeferyRequested or TerminalAckRequest is null.
        /// </summary>
        public SkywaveMessage GetMessage()
        {
            var res = new SkywaveMessage();

            //Остальные берем из шаблона
            res.MessageCategory = MessageCategory;
            if (MessageCategory == MessageCategory.TransparentParam)
            {
                // Only transparent-parameter messages take their content from the user-filled
                // nested parts. Every other category sends the pattern's fixed text.
                res.MessageContent = GetFromNested(NestedMessages);
            }
            else
            {
                res.MessageContent = _pattern.MessageText;
            }

            res.AlertCode = _pattern.AlertCode;
            res.InfoType = _pattern.InfoType;
            res.Priority = _pattern.Priority;
            res.Expires = _pattern.Expires;
            res.NotificationRequested = _pattern.NotificationRequested;

            res.DeferyRequested = (bool) DeferyRequested;
            res.DeferyTime = DeferyTime;


            res.Transport = _pattern.Transport;

            //И редактируемые пользователем
            if (Repeat == 1)
            {
                res.Repeats = null;
                res.WakeupInterval = null;
                res.RepeatInterval = null;
            }
            else
            {
                res.Repeats = Repeat;
                res.RepeatInterval = RepeatInterval;
                res.WakeupInterval = WakeupInterval;
            }

            res.Region = Region;

            // ErrorText requires this value only when CanAccessTerminalAckRequest is true;
            // otherwise it still holds whatever the constructor copied from the pattern.
            res.TerminalAckRequest = (bool) TerminalAckRequest;


            return res;
        }

        /// <summary>
        /// Treats the joined nested texts as a hex byte string and appends a checksum byte. For
        /// example, "0102" splits into 0x01 and 0x02, their sum is 3, and ~3 &amp; 0xFF is 0xFC, so
        /// the result is "0102fc". Empty input has sum 0 and yields "ff".
        /// </summary>
        private static string GetFromNested(IEnumerable<NestedMessage> nestedMessages)
        {
            var builder = new StringBuilder();

            foreach (var nestedMessage in nestedMessages)
            {
                builder.Append(nestedMessage.Text);
            }

            var str = builder.ToString();
            // An odd count of hex digits cannot be split into whole bytes, so the input is
            // rejected.
            if (str.Length % 2 != 0)
                throw new UserInputException("Суммарная дли всех сообщений должна быть четной.");

            var bytes = new List<string>();

            for (int i = 0; i < str.Length; i += 2)
            {
                bytes.Add("" + str[i] + str[i + 1]);  //collect bytes
            }

            // Convert.ToInt32 with base 16 throws FormatException for any pair that is not hex.
            // The sum can exceed 255; only its low byte matters below.
            int sum = Enumerable.Sum(Enumerable.Select(bytes, item => Convert.ToInt32(item, 16)));
            int contr = ~sum & 0xFF; //выкидываем старшие биты в результате инвертируем
            // The builder still holds the joined text, so the two-digit lowercase checksum is
            // appended after the data.
            builder.Append(contr.ToString("x2")); //output to canal

            return builder.ToString();
        }
    }
}
