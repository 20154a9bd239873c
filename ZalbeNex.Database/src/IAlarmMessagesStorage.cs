/*
 * Declares how alarm messages are stored: single or batch inserts, reads filtered by vehicle or
 * unfiltered, and removal of old entries.
 */
using System.Collections.Generic;
using ZalbeNex.Data;

namespace ZalbeNex.Database
{
    public interface IAlarmMessagesStorage
    {
        void InsertMessage(AlarmMessage message);
        void InsertMessages(List<AlarmMessage> messages);
        AlarmMessage SelectLastMessage();
        List<AlarmMessage> SelectMessages(string vehicleGosNo);
        List<AlarmMessage> SelectAllMessages();
        void DeleteOldMessages();
    }
}
