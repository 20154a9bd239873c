/*
 * Checks three helpers from ZalbeNex.Common: Singleton gives one shared instance, CloneList copies
 * each item through its Clone, and Log hands formatted text to its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Common;
using Xunit;

namespace ZalbeNexUI.Tests
{
    public class CommonTests
    {
        private class Item : ICloneable
        {
            public List<int> Values = new List<int>();

            public object Clone()
            {
                // Clone builds a new list rather than sharing the old one, so the test's change to
                // the copy cannot reach the original.
                return new Item { Values = new List<int>(Values) };
            }
        }

        [Fact]
        public void SingletonGivesOneInstance()
        {
            Assert.Same(Singleton<Log>.Instance, Singleton<Log>.Instance);
        }

        [Fact]
        public void CloneListGivesIndependentCopies()
        {
            var original = new[] { new Item { Values = { 1 } } };
            var copy = Cloneable<Item>.CloneList(original).ToList();
            copy[0].Values.Add(2);
            Assert.NotSame(original[0], copy[0]);
            Assert.Equal(new[] { 1 }, original[0].Values);
        }

        [Fact]
        public void LogWritesThroughItsCallback()
        {
            var written = new List<string>();
            new Log("Verified", written.Add).Write("Base licence");
            // The written line is the Write argument, then a colon and a space, then the
            // constructor's first argument.
            Assert.Equal(new[] { "Base licence: Verified" }, written);
        }
    }
}
