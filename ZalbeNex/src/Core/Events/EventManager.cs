using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.Ccr.Core;
using NLog;
using ZalbeNex.Core.Events.ControlAnalyzer;
using ZalbeNex.Core.GSM;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Mail;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;

namespace ZalbeNex.Core.Events
{
    /// <summary>
    /// Checks the replicated data against the main database's event rules (the zone rules, through
    /// the ZoneControlAnalyzer): the alarms raised are kept in the alarm store and drawn on the map,
    /// and sent to the clients notified of their rules, by mail (the settings' mail server) and by
    /// SMS (the SMS relay's server).
    /// </summary>
    public class EventManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IDatabaseManager _databaseManager;
        private readonly VehicleCollection _vehicles;
        private readonly IAlarmMessagesStorage _storage;
        private readonly SmsTranslator _smsTranslator;
        private readonly MailSettings _mailSettings;
        private readonly IZoneControlAnalyzer _zoneControlAnalyzer = new ZoneControlAnalyzer();
        private readonly Port<NotificationMessage> _notificationMessagePort = new Port<NotificationMessage>();

        public EventManager(IDatabaseManager databaseManager, VehicleCollection vehicles, IAlarmMessagesStorage storage, SmsTranslator smsTranslator, MailSettings mailSettings)
        {
            _databaseManager = databaseManager;
            _vehicles = vehicles;
            _storage = storage;
            _smsTranslator = smsTranslator;
            _mailSettings = mailSettings;
            Alarms = new List<AlarmMessage>();
        }

        /// <summary>
        /// The vehicles' last alarms, one a vehicle.
        /// </summary>
        public List<AlarmMessage> Alarms { get; private set; }

        /// <summary>
        /// The rules' zones, which the rules name by their Guid, taken among the firm's zones.
        /// </summary>
        public void SetZones(IEnumerable<GeoZoneGroup> groups)
        {
            var zones = groups.SelectMany(g => g.GeoZones).ToList();
            foreach (var zone in _databaseManager.GeoZoneEventRules.SelectMany(r => r.EventRuleZones))
                zone.GeoZone = zones.FirstOrDefault(z => z.UniqueId.ToString() == zone.GeoZoneGuid);
        }

        /// <summary>
        /// The alarms that a terminal's replicated data raises; the notifications are sent.
        /// </summary>
        public List<AlarmMessage> Process(ReplicatorDataEvent dataEvent)
        {
            var alarms = _zoneControlAnalyzer.Analyze(dataEvent, _vehicles, _databaseManager.GeoZoneEventRules, _notificationMessagePort);
            if (alarms.Count > 0)
            {
                _storage.InsertMessages(alarms);
                lock (Alarms)
                {
                    Alarms.RemoveAll(a => alarms.Any(n => n.VehicleId == a.VehicleId));
                    Alarms.AddRange(alarms.GroupBy(a => a.VehicleId).Select(g => g.Last()));
                }
            }
            NotificationMessage message;
            while (_notificationMessagePort.Test(out message))
                Notify(message);
            return alarms;
        }

        /// <summary>
        /// Sends the alarm to each client of its rule: by SMS to its phone, by mail to its address.
        /// </summary>
        private void Notify(NotificationMessage message)
        {
            var text = message.Alarm.VehicleGosNo + " " + message.Alarm.DateTime.ToString("dd.MM.yyyy HH:mm:ss") + " " + message.Alarm.MessageText;
            foreach (var client in _databaseManager.NotificationClients.Where(c => c.EventRules.Any(e => e.EventRule != null && e.EventRule.Id == message.Rule.Id)))
            {
                if (!string.IsNullOrEmpty(client.Sms))
                    _smsTranslator.Send(client.Sms, text);
                if (!string.IsNullOrEmpty(client.Mail) && !string.IsNullOrEmpty(_mailSettings.SmtpHost))
                    SendMail(client.Mail, message.Rule.Name, text);
            }
        }

        private void SendMail(string address, string subject, string text)
        {
            Task.Run(() =>
                {
                    try
                    {
                        using (var client = new SmtpClient(_mailSettings.SmtpHost, _mailSettings.Port) { EnableSsl = _mailSettings.SSL })
                        {
                            if (!string.IsNullOrEmpty(_mailSettings.Login))
                                client.Credentials = new NetworkCredential(_mailSettings.Login, _mailSettings.Password);
                            client.Send(new MailMessage(new MailAddress(_mailSettings.From, _mailSettings.FromName), new MailAddress(address)) { Subject = subject, Body = text });
                        }
                        Logger.Info(Resources.EventManager_ClientSendCompleted_MessageSuccessfull + ": " + address);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, string.Format(Resources.EventManager_ClientSendCompleted_emailSendFault, address));
                    }
                });
        }
    }
}
