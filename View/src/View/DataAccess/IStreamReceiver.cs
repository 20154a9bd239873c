/*
 * Disposable receiver that fetches a stream asynchronously with integer progress. It hands over
 * the Stream on Completed, or an exception and a string on Failed.
 */
using System;
using System.IO;
using MyLib;

namespace View.DataAccess
{
    public interface IStreamReceiver : IDisposable
    {
        void ReceiveAsync();
        event MyEventHandler<int> ReceivingProgressChanged;
        event MyEventHandler<IStreamReceiver, Stream> Completed;
        event MyEventHandler<IStreamReceiver, Exception, string> Failed;
    }
}
