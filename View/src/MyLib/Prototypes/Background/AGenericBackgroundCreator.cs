/*
 * Runs a subclass's asyncWorker once on a BackgroundWorker and reports the outcome through events.
 * CreateAsync requires state None, marks the task InProgress and starts the worker. If the
 * worker's run ends with an exception, it goes to OnFailed. Otherwise the state becomes Completed
 * and OnCompleted receives the stored value.
 */
using System;
using System.ComponentModel;

namespace MyLib.Prototypes.Background
{
  public abstract class AGenericBackgroundCreator<ReturnValueT>: IDisposable
  {
    private BackgroundWorker _bgWorker;
    private ReturnValueT     _retValue;
    protected TaskState      _state;
    
    public event CompletedHandler<ReturnValueT> OnCompleted;
    public event FailedHandler                  OnFailed;

    //--- constructor ---
    protected AGenericBackgroundCreator()
    {
    }
    
    //--- private
    private void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // The out parameter writes straight into _retValue, which onCompleted later hands to
      // subscribers.
      asyncWorker(out _retValue);
    }
    
    private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // On failure the state stays InProgress, so the instance cannot be started again.
      if(e.Error != null)
      {
        onFailed(e.Error);
        return;
      }
      
      onCompleted();
    }
    
    private void onCompleted()
    {
      _state = TaskState.Completed;
      if(OnCompleted != null)
      {
        OnCompleted(_retValue);
      }
    }
    
    private void onFailed(Exception e)
    {
      if(OnFailed != null)
      {
        OnFailed(e);
      }
    }

    //--- protected ---
    protected abstract void asyncWorker(out ReturnValueT retValue);

    //--- public ---
    public void CreateAsync()
    {
      if(_state != TaskState.None)
      {
        throw new Exception("Method has been called already!");
      }
      _state = TaskState.InProgress;
      _bgWorker = new BackgroundWorker();
      _bgWorker.DoWork += new DoWorkEventHandler(_bgWorker_DoWork);
      _bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgWorker_RunWorkerCompleted);
      _bgWorker.RunWorkerAsync();
    }
    
    public TaskState State
    {
      get {return _state;}
    }

    // Implementing IDisposable
    public void Dispose()
    {
      if(_bgWorker == null)
      {
        return;
      }
      // With the handlers detached, a run still in progress raises neither event after Dispose.
      _bgWorker.DoWork -= _bgWorker_DoWork;
      _bgWorker.RunWorkerCompleted -= _bgWorker_RunWorkerCompleted;
    }
  }
}
