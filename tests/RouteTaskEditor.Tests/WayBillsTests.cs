using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moq;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Unity;
using Xunit;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace RouteTaskEditor.Tests
{
    /// <summary>
    /// The waybills (route tasks of the system tables) that ZalbeNex.Wpf.RouteTaskEditor's view models list, from a firm's system-tables file
    /// filled here, which the program's system tables worker names.
    /// </summary>
    public class WayBillsTests : IDisposable
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        private readonly Guid _firm = Guid.NewGuid();

        private readonly Mock<ISystemTablesWorker> _worker = new Mock<ISystemTablesWorker>();

        public WayBillsTests()
        {
            _worker.Setup(worker => worker.DataBaseId).Returns(_firm);
            IoC.Container.RegisterInstance(_worker.Object);
        }

        public void Dispose()
        {
            File.Delete(RepositoryFactory.GetDbNameByFirmGuid(_firm));
        }

        private void Fill(params WayBill[] wayBills)
        {
            using (var factory = new RepositoryFactory(_firm))
            {
                foreach (var wayBill in wayBills)
                {
                    wayBill.Tasks = new List<WayBillTask>();
                    factory.GetWayBillRepository().WriteObject(wayBill, 0);
                }
            }
        }

        private static WayBill WayBill(string name, DateTime start, WayBillStatus status = WayBillStatus.Planned, bool deleted = false)
        {
            return new WayBill { Name = name, StartTime = start, FinishTime = start.AddHours(4), Status = status, IsDeleted = deleted };
        }

        [Fact]
        public void TheWayBillsOfTheDayChosenAreListedAndNoDeletedOne()
        {
            Fill(WayBill("morning", Day.AddHours(8)), WayBill("evening", Day.AddHours(20)), WayBill("cancelled", Day.AddHours(9), deleted: true),
                 WayBill("the night before", Day.AddHours(-2)), WayBill("the next morning", Day.AddDays(1).AddHours(8)));

            var dictionary = new WayBillDictionaryViewModel { BeginDate = Day, EndDate = Day.AddDays(1).AddSeconds(-1) };
            dictionary.UpdateRouteTasksCommand.Execute(null);

            Assert.Equal(new[] { "evening", "morning" }, dictionary.RoutesTasks.Select(wayBill => wayBill.Name).OrderBy(name => name));
        }

        [Fact]
        public void TheChosenWayBillsCheckPointsAreNumberedAcrossItsTasksAndTakeTheirFactPointsTimes()
        {
            var loading = new Task { Description = "loading" };
            var delivery = new Task { Description = "delivery" };
            var gate = new TaskCheckPoint { TaskId = loading.UniqueId, Position = 1 };
            var dock = new TaskCheckPoint { TaskId = loading.UniqueId, Position = 2 };
            var shop = new TaskCheckPoint { TaskId = delivery.UniqueId, Position = 1 };
            var wayBill = WayBill("route 7", Day.AddHours(8));
            wayBill.Tasks = new List<WayBillTask> { new WayBillTask { AssociatedTask = loading, WayBill = wayBill }, new WayBillTask { AssociatedTask = delivery, WayBill = wayBill } };
            using (var factory = new RepositoryFactory(_firm))
            {
                factory.GetTaskRepository().WriteObject(loading, 0);
                factory.GetTaskRepository().WriteObject(delivery, 0);
                foreach (var checkPoint in new[] { gate, dock, shop })
                {
                    factory.GetTaskCheckPointRepository().WriteObject(checkPoint, 0);
                }
                factory.GetWayBillRepository().WriteObject(wayBill, 0);
                factory.GetWayBillFactPointRepository().WriteObject(new WayBillFactPoint
                {
                    WayBill = wayBill, Task = delivery, TaskCheckPoint = shop, ActualTimeIn = Day.AddHours(10.25), ActualTimeOut = Day.AddHours(10.5),
                    ParkingTime = TimeSpan.FromMinutes(15).Ticks, Status = (byte)WayBillFactPointStatus.VisitedLater
                }, 0);
            }

            var dictionary = new WayBillDictionaryViewModel { BeginDate = Day, EndDate = Day.AddDays(1) };
            dictionary.UpdateRouteTasksCommand.Execute(null);
            dictionary.SelectedWayBill = dictionary.RoutesTasks.Single();

            var points = dictionary.SelectedWayBillCheckPoints;
            Assert.Equal(new[] { gate.UniqueId, dock.UniqueId, shop.UniqueId }, points.Select(point => point.UniqueId));
            Assert.Equal(new long[] { 1, 2, 3 }, points.Select(point => point.Position));
            Assert.Equal(Day.AddHours(10.25), points[2].ActualTimeIn);
            Assert.Equal(TimeSpan.FromMinutes(15), points[2].ParkingTime);
            Assert.Equal(WayBillFactPointStatus.VisitedLater, points[2].Status);
            Assert.Equal(WayBillFactPointStatus.NotVisited, points[0].Status);
        }

        [Fact]
        public void TheOnlineWayBillsAreTheActualAndAwaitingOnesWithTheirFactPointsCounted()
        {
            var running = WayBill("running", Day.AddHours(8), WayBillStatus.Actual);
            Fill(running, WayBill("awaiting", Day, WayBillStatus.Awaiting), WayBill("planned", Day, WayBillStatus.Planned),
                 WayBill("closed", Day, WayBillStatus.Closed), WayBill("deleted", Day, WayBillStatus.Actual, true));
            using (var factory = new RepositoryFactory(_firm))
            {
                factory.GetWayBillFactPointRepository().WriteObject(new WayBillFactPoint { WayBill = running, ActualTimeIn = Day.AddHours(9) }, 0);
                factory.GetWayBillFactPointRepository().WriteObject(new WayBillFactPoint { WayBill = running, ActualTimeIn = Day.AddHours(10) }, 0);
            }

            var monitor = new WayBillMonitorViewModel();

            Assert.Equal(new[] { "awaiting", "running" }, monitor.OnlineWayBills.Select(wayBill => wayBill.Name).OrderBy(name => name));
            Assert.Equal(2, monitor.OnlineWayBills.Single(wayBill => wayBill.Name == "running").FactCheckPointCount);
        }

        [Fact]
        public void AWayBillClosedFromTheMonitorGoesClosedToTheWorkerAndLeavesTheList()
        {
            Fill(WayBill("running", Day.AddHours(8), WayBillStatus.Actual));
            var monitor = new WayBillMonitorViewModel();
            monitor.SelectedWayBill = monitor.OnlineWayBills.Single();

            monitor.CloseWayBillCommand.Execute(null);

            _worker.Verify(worker => worker.AddNewBuissnessObjectChanges(It.Is<WayBill>(wayBill => wayBill.Name == "running" && wayBill.Status == WayBillStatus.Closed), true));
            Assert.Empty(monitor.OnlineWayBills);
            Assert.Null(monitor.SelectedWayBill);
        }
    }
}
