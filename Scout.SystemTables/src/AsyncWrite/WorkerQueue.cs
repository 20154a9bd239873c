/*
 * Runs actions on a fixed number of consumers started in the constructor, each draining one shared
 * BlockingCollection. Enque wraps the work in an unstarted Task and returns it so the caller can
 * wait on or observe it. A consumer runs the task synchronously unless it is already canceled.
 * Dispose calls CompleteAdding, after which consumers finish the remaining items and end.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Scout.SystemTables.AsyncWrite
{
	public class WorkerQueue : IDisposable
	{
		public WorkerQueue(int workerThreads)
		{
			// With zero workerThreads no consumer starts, and queued tasks never run.
			foreach (var item in Enumerable.Range(0, workerThreads))
			{
				Task.Factory.StartNew(Execute);
			}
		}

		public Task Enque(Action action, CancellationToken cancellationToken = default(CancellationToken))
		{
			var task = new Task(action, cancellationToken);
			_blockingCollection.Add(task);
			return task;
		}

		public Task<TResult> Enque<TResult>(Func<TResult> func, CancellationToken cancellationToken = default(CancellationToken))
		{
			var task = new Task<TResult>(func, cancellationToken);
			_blockingCollection.Add(task);
			return task;
		}

		private void Execute()
		{
			foreach (var task in _blockingCollection.GetConsumingEnumerable())
			{
				try
				{
					if (!task.IsCanceled)
					{
						task.RunSynchronously(TaskScheduler.Default);
					}
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		public void Dispose()
		{
			_blockingCollection.CompleteAdding();
		}

		private readonly BlockingCollection<Task> _blockingCollection = new BlockingCollection<Task>();
	}
}
