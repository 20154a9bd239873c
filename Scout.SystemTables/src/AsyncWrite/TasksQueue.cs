/*
 * Writes batches of business objects to system tables on one background thread.
 * AddNewBusinessObjectsInfo packs a list with its firm guid and user hash into a
 * BusinessObjectInfo and puts it on a concurrent queue. The worker polls every 10 ms, takes one
 * batch per pass, hands it to DbSyncHelper, and logs the element count and the elapsed time. Stop
 * clears _canApplyTasks and the worker exits on its next pass, even if batches are still queued;
 * they stay queued until Start runs a new worker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using NLog;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Synchronization;

namespace Scout.SystemTables.AsyncWrite
{
	public class TasksQueue
	{
		public void Start()
		{
			// Under _sync, Start sets the flag and launches a worker only if none is running. A
			// worker that has not yet seen Stop simply keeps going.
			lock (_sync)
			{
				_canApplyTasks = true;

				if (_working)
				{
					return;
				}

				_working = true;
				_workerThread = new Thread(Work);
				_workerThread.Start();
			}
		}

		private void Work()
		{
			while (true)
			{
				Thread.Sleep(10);

				lock (_sync)
				{
					if (!_canApplyTasks)
					{
						_working = false;
						break;
					}
				}

				if (!_businessObjectsInfoQueue.IsEmpty)
				{
					BusinessObjectInfo info;
					if (_businessObjectsInfoQueue.TryDequeue(out info))
					{
						var sw = Stopwatch.StartNew();
						// Runs on this thread, so each batch is written before the next is taken,
						// in enqueue order. A batch that fails is logged and dropped.
						try
						{
							DbSyncHelper.WriteObjectToSystemTable(info.BusinessObjects, info.FirmGuid, info.UserHash, false);
						}
						catch (Exception ex)
						{
							_logger.Error(ex, "Can not write business objects FirmGuid:{0}", info.FirmGuid);
							continue;
						}
						sw.Stop();
						_logger.Info(
							$@"Count business objects: {info.BusinessObjects.Count()}   ElapsedTime: {sw.Elapsed}  FirmGuid:{info.FirmGuid}  UserHash: {info.UserHash}"
							);
					}
					else
					{
						_logger.Error("Can not dequeue");
					}
				}
			}
		}

		public void AddNewBusinessObjectsInfo(List<BusinessObject> businessObjects, Guid firmGuid, long userHash)
		{
			_businessObjectsInfoQueue.Enqueue(new BusinessObjectInfo(businessObjects, firmGuid, userHash));
			_logger.Info("Count Queue:" + _businessObjectsInfoQueue.Count());
		}

		public void Stop()
		{
			_canApplyTasks = false;
		}

		private readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private ConcurrentQueue<BusinessObjectInfo> _businessObjectsInfoQueue
			= new ConcurrentQueue<BusinessObjectInfo>();

		private readonly object _sync = new object();

		private Thread _workerThread;
		private bool _working;
		private bool _canApplyTasks;
	}
}
