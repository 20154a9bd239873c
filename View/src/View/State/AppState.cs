/*
 * Global busy flag kept as a per-owner reference count: each SetBusy must be matched by a SetFree
 * from the same owner, and Changed is raised, with null sender and arguments, only when the
 * overall flag flips.
 */
using System;
using System.Collections.Generic;

namespace View.State
{
    public class AppState
    {
        private static Dictionary<object, int> _busyPoints = new Dictionary<object, int>();

        public static event EventHandler Changed;

        private static void onChanged()
        {
            if (Changed != null)
            {
                Changed(null, null);
            }
        }

        public static void SetBusy(object stateOwner)
        {
            int busyStates;
            // The flag is sampled before the change so the event fires only on a transition.
            var isBusy = IsBusy;

            if (_busyPoints.TryGetValue(stateOwner, out busyStates))
            {
                _busyPoints[stateOwner] = _busyPoints[stateOwner] + 1;
            }
            else
            {
                _busyPoints.Add(stateOwner, 1);
            }

            if (IsBusy != isBusy)
            {
                onChanged();
            }
        }

        public static void SetFree(object stateOwner)
        {
            int busyStates;
            var isBusy = IsBusy;

            // Freeing an owner that is not busy does nothing.
            if (_busyPoints.TryGetValue(stateOwner, out busyStates))
            {
                // Example: SetBusy(a) twice then SetFree(a) once leaves a at 1, so IsBusy stays
                // true and no event fires.
                if (busyStates > 1)
                {
                    _busyPoints[stateOwner] = _busyPoints[stateOwner] - 1;
                }
                else
                {
                    _busyPoints.Remove(stateOwner);
                }

                if (IsBusy != isBusy)
                {
                    onChanged();
                }
            }
        }

        public static bool IsBusy { get { return _busyPoints.Count > 0; } }
    }
}
