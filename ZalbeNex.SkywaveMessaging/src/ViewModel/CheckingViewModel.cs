/*
 * Base view model that exposes the Checker validation helpers as static members, so derived view
 * models can call them unqualified; each member passes its arguments on unchanged and returns
 * Checker's result.
 */
using System;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.SkywaveMessaging.Core;

namespace ZalbeNex.SkywaveMessaging.ViewModel {
    public class CheckingViewModel : ViewModelBase {
        public static void Check(string errMsg) {
            Checker.Check(errMsg);
        }

        /// <summary>
        /// The params array is passed straight through, so a call with no arguments hands Checker
        /// an empty array.
        /// </summary>
        public static bool CheckAll(params string[] errMsgs) {
            return Checker.CheckAll(errMsgs);
        }

        public static string NotEmpty(Object value) {
            return Checker.NotEmpty(value);
        }

        public static string EnumCorrect(Enum value) {
            return Checker.EnumCorrect(value);
        }

        public static string NotEquals(Enum badValue, Enum value) {
            return Checker.NotEquals(badValue, value);
        }

        public static string AllowedValue(int value, params int[] allowedValues) {
            return Checker.AllowedValue(value, allowedValues);
        }
    }
}
