/*
 * Tests the SQLite alarm-message store against a file in a fresh temp folder for each test. xUnit
 * builds a new instance for every test and calls Dispose after it, which removes the folder along
 * with its database. One helper builds every message, fixing all fields except vehicle number,
 * time and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database;
using Xunit;

namespace Database.Tests
{
    public class AlarmMessagesStorageTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Alarms." + Guid.NewGuid().ToString("N"));

        private static AlarmMessage Message(string gosNo, DateTime dateTime, string text)
        {
            return new AlarmMessage { VehicleGosNo = gosNo, VehicleId = 7, DateTime = dateTime, EventType = VehicleEventType.Entered, MessageText = text,
                                      PlaceAddress = "Depot", Priority = 2, ShowDialog = true, Point = new RoutePoint { Lat = 55.5, Lon = 37.25, DateTime = dateTime } };
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void MessagesAreSavedAndReadBack()
        {
            // The file and its folder are created with the store.
            var storage = new SQLiteAlarmMessagesStorage(Path.Combine(_folder, "alarms.db3"));
            var now = DateTime.Now;
            storage.InsertMessages(new List<AlarmMessage> { Message("A123BC", now.AddMinutes(-2), "entered"), Message("B456CD", now.AddMinutes(-1), "other") });
            storage.InsertMessage(Message("A123BC", now, "left"));

            var messages = storage.SelectMessages("A123BC");
            Assert.Equal(new[] { "entered", "left" }, messages.Select(m => m.MessageText).OrderBy(t => t));
            var read = messages.Single(m => m.MessageText == "left");
            // DateTime.Now is compared tick for tick, so the store must keep the full time, not
            // just whole seconds. The point's latitude and longitude must also come back.
            Assert.Equal(new object[] { 7, now, VehicleEventType.Entered, "Depot", 2, true, 55.5, 37.25 },
                         new object[] { read.VehicleId, read.DateTime, read.EventType, read.PlaceAddress, read.Priority, read.ShowDialog, read.Point.Lat, read.Point.Lon });

            // The three times are now, now minus one minute and now minus two minutes, so newest
            // first gives left, other, entered. SelectLastMessage returns that newest message.
            Assert.Equal(new[] { "left", "other", "entered" }, storage.SelectAllMessages().Select(m => m.MessageText));
            Assert.Equal("left", storage.SelectLastMessage().MessageText);
        }

        [Fact]
        public void MessagesOlderThanFifteenDaysAreDeleted()
        {
            var storage = new SQLiteAlarmMessagesStorage(Path.Combine(_folder, "alarms.db3"));
            // One message is twenty days old and one is a day old. Only the recent one is expected
            // to remain.
            storage.InsertMessages(new List<AlarmMessage> { Message("A123BC", DateTime.Now.AddDays(-20), "old"), Message("A123BC", DateTime.Now.AddDays(-1), "recent") });

            storage.DeleteOldMessages();

            Assert.Equal("recent", storage.SelectAllMessages().Single().MessageText);
        }
    }
}
