/*
 * Base for dialog view models, each reporting through IsDataOk.
 */
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
  public abstract class DialogViewModel : ViewModelBase
  {
    public abstract bool IsDataOk { get; }

    protected DialogViewModel()
    {
    }
  }
}
