using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GSM;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// The SMS relay: while it is enabled, sends the position of each vehicle it relays, every
    /// translation's interval, to the settings' phone (RemotePhone) through the SMS server that the
    /// settings name (ServerAddress, ServerPort). Its banner (NotifyForm) shows on the owner window
    /// for a while after it is enabled. Messages are sent off the UI thread; the events come on it.
    /// </summary>
    public class SmsTranslator : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly Form _ownerForm;
        private readonly SynchronizationContext _context;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 1000 };
        private readonly List<SmsTranslation> _translations = new List<SmsTranslation>();
        private readonly HashSet<SmsTranslation> _sending = new HashSet<SmsTranslation>();
        private bool _enabled;

        public SmsTranslator(SmsTranslatorSettings settings, Form ownerForm)
        {
            Settings = settings;
            _ownerForm = ownerForm;
            _context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            _timer.Tick += (sender, e) => Process();
        }

        public event Action<SmsTranslation> TranslationAdded;

        public event Action<SmsTranslation> TranslationRemoved;

        /// <summary>
        /// A message's status changed: it is being sent, it was sent, or it failed.
        /// </summary>
        public event Action<SmsMessage> MessageStatusChanged;

        public SmsTranslatorSettings Settings { get; private set; }

        public SmsTranslatorNotifyForm NotifyForm { get; private set; }

        /// <summary>
        /// When the relay was enabled last.
        /// </summary>
        public DateTime StatDateTime { get; private set; }

        public IList<SmsTranslation> Translations
        {
            get { return _translations.AsReadOnly(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _timer.Enabled = value;
                if (!value)
                    return;
                StatDateTime = DateTime.Now;
                if (NotifyForm == null)
                {
                    NotifyForm = new SmsTranslatorNotifyForm(_ownerForm, this);
                    NotifyForm.FormClosed += (sender, e) => NotifyForm = null;
                }
                NotifyForm.EnableControlTimer();
            }
        }

        public bool ContainTranslation(Terminal terminal)
        {
            return terminal != null && _translations.Any(t => t.Serial == terminal.SerialNo);
        }

        /// <summary>
        /// Relays the vehicle's position every interval minutes, from now on.
        /// </summary>
        public SmsTranslation AddSmsTranslation(Vehicle vehicle, int interval)
        {
            var translation = new SmsTranslation { Serial = vehicle.Terminal.SerialNo, Vehicle = vehicle, SmsSendInterval = interval };
            _translations.Add(translation);
            Raise(TranslationAdded, translation);
            return translation;
        }

        public void RemoveTranslation(Terminal terminal)
        {
            foreach (var translation in _translations.Where(t => t.Serial == terminal.SerialNo).ToList())
            {
                _translations.Remove(translation);
                Raise(TranslationRemoved, translation);
            }
        }

        /// <summary>
        /// Keeps the translations in the file (in the settings' folder).
        /// </summary>
        public void Save(string fileName)
        {
            using (var stream = File.Create(GetPath(fileName)))
                new XmlSerializer(typeof(List<SmsTranslation>)).Serialize(stream, _translations);
        }

        /// <summary>
        /// The translations of the file, of the vehicles that have a terminal.
        /// </summary>
        public void Load(string fileName, VehicleCollection vehicles)
        {
            var path = GetPath(fileName);
            if (!File.Exists(path))
                return;
            try
            {
                List<SmsTranslation> translations;
                using (var stream = File.OpenRead(path))
                    translations = (List<SmsTranslation>)new XmlSerializer(typeof(List<SmsTranslation>)).Deserialize(stream);
                foreach (var translation in translations)
                {
                    translation.Vehicle = vehicles.FirstOrDefault(v => v.Terminal != null && v.Terminal.SerialNo == translation.Serial);
                    if (translation.Vehicle != null)
                        _translations.Add(translation);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot read the SMS translations from {0}", path);
            }
        }

        /// <summary>
        /// Sends the messages that are due: a translation's first one at once, the next ones after
        /// its interval.
        /// </summary>
        public void Process()
        {
            if (!Enabled)
                return;
            foreach (var translation in _translations.Where(t => t.SmsSendCount == 0 || DateTime.Now >= t.DateTime.AddMinutes(t.SmsSendInterval)).ToList())
            {
                lock (_sending)
                {
                    if (!_sending.Add(translation))
                        continue;
                }
                var message = CreateMessage(translation);
                Raise(MessageStatusChanged, message);
                ThreadPool.QueueUserWorkItem(state => Send(message));
            }
        }

        /// <summary>
        /// Sends a message of no translation (an alarm's notification) to the phone.
        /// </summary>
        public void Send(string phone, string text)
        {
            var message = new SmsMessage { Phone = phone, Text = text, Status = SmsStatus.Sending };
            Raise(MessageStatusChanged, message);
            ThreadPool.QueueUserWorkItem(state => Send(message));
        }

        /// <summary>
        /// The vehicle's last position as the settings' format (SmsFormat) writes it: {0} the vehicle,
        /// {1} the time, {2} the place, {3} and {4} the latitude and longitude, {5} the speed.
        /// </summary>
        private SmsMessage CreateMessage(SmsTranslation translation)
        {
            var point = translation.Vehicle.Terminal.LastPoint;
            translation.Place = IoC.Container.IsRegistered<IGisManager>()
                ? IoC.Container.Resolve<IGisManager>().GetPointAddress(point.Lat, point.Lon, true)
                : string.Empty;
            var format = string.IsNullOrEmpty(Settings.SmsFormat) ? "{0} {1:dd.MM.yyyy HH:mm} {2} ({3:0.00000}, {4:0.00000}) {5:0} км/ч" : Settings.SmsFormat;
            return new SmsMessage
                {
                    Translation = translation,
                    Phone = Settings.RemotePhone,
                    Text = string.Format(CultureInfo.InvariantCulture, format, translation.Vehicle.GosNumber, point.DateTime, translation.Place, point.Lat, point.Lon, point.Speed),
                    Status = SmsStatus.Sending
                };
        }

        /// <summary>
        /// Sends the message through the SMS server, one line a request: with RemoteSecurity first
        /// "AUTH user password", then "SEND phone encoding hex", the text in UCS2 (Unicode) or in the
        /// settings' code page; the server answers each with "OK ..." or "ERR reason".
        /// </summary>
        private void Send(SmsMessage message)
        {
            try
            {
                using (var client = new TcpClient(Settings.ServerAddress, Settings.ServerPort))
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var security = Settings.SecuritySettings;
                    if (Settings.RemoteSecurity && security != null)
                        Request(reader, writer, string.Format("AUTH {0} {1}", security.UserName, security.Password));
                    var encoding = Settings.Unicode ? Encoding.BigEndianUnicode : Settings.SmsConvertOptions.GetSmsEncodingForConversion();
                    var bytes = encoding.GetBytes(message.Text);
                    Request(reader, writer, string.Format("SEND {0} {1} {2}", message.Phone, Settings.Unicode ? "UCS2" : encoding.CodePage.ToString(CultureInfo.InvariantCulture),
                                                          BitConverter.ToString(bytes).Replace("-", string.Empty)));
                }
                message.Status = SmsStatus.Sended;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot send the SMS to {0}", message.Phone);
                message.Status = SmsStatus.Error;
                message.Error = ex.Message;
            }
            _context.Post(state =>
                {
                    var translation = message.Translation;
                    if (translation != null)
                    {
                        if (message.Status == SmsStatus.Sended)
                            translation.SmsSendCount++;
                        translation.DateTime = DateTime.Now;
                        lock (_sending)
                            _sending.Remove(translation);
                    }
                    Raise(MessageStatusChanged, message);
                }, null);
        }

        private static void Request(TextReader reader, TextWriter writer, string request)
        {
            writer.WriteLine(request);
            var answer = reader.ReadLine();
            if (answer == null || !answer.StartsWith("OK"))
                throw new IOException(answer ?? "The SMS server closed the connection");
        }

        private static string GetPath(string fileName)
        {
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(Path.GetDirectoryName(Config.FileName), fileName);
        }

        private static void Raise<T>(Action<T> handler, T argument)
        {
            if (handler != null)
                handler(argument);
        }

        public void Dispose()
        {
            _timer.Dispose();
            if (NotifyForm != null)
                NotifyForm.Close();
        }
    }
}
