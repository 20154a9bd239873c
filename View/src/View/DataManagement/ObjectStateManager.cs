/*
 * Tracks highlight state for view objects. Objects registered under a shared name form a group
 * that can be highlighted or reset by that name. Objects highlighted one at a time are kept in a
 * separate list, and SetNormalAllObjects resets both kinds. A group stays in _normalStatedObjects
 * permanently; highlighting only adds a reference to the same list in _highlightedObjects.
 */
using System;
using System.Collections.Generic;
using View.Objects;
using View.DataObjects;
using Log;

namespace View.DataManagement
{
    public class ObjectStateManager:IDisposable
    {
        private Dictionary<string, List<IHighlightable>> _highlightedObjects =
            new Dictionary<string, List<IHighlightable>>();

        private Dictionary<string, List<IHighlightable>> _normalStatedObjects =
            new Dictionary<string, List<IHighlightable>>();

        private List<IHighlightable> _singleHiglightedObjects = new List<IHighlightable>();

        /// <summary>
        /// Null or empty names are ignored, so such objects can only be highlighted singly. Adding
        /// the same object twice under one name puts it in the list twice.
        /// </summary>
        public void AddNameLinking(IHighlightable obj, string sharedName)
        {
            if (sharedName == null || sharedName.Length == 0)
                return;

            List<IHighlightable> sameNamedObjects;

            if (!_normalStatedObjects.TryGetValue(sharedName, out sameNamedObjects))
            {
                sameNamedObjects = new List<IHighlightable>();
                _normalStatedObjects.Add(sharedName, sameNamedObjects);
            }

            sameNamedObjects.Add(obj);
        }

        public void AddSingleHighlighted(IHighlightable obj)
        {
            obj.SetHighlight();
            _singleHiglightedObjects.Add(obj);
        }

        /// <summary>
        /// An unknown name does nothing. Because the group list itself is stored, objects linked to
        /// the name later are also covered when it is reset.
        /// </summary>
        public void SetHighlightByObjectName(string name)
        {
            List<IHighlightable> namedObjects;

            if (_normalStatedObjects.TryGetValue(name, out namedObjects))
            {
                if (!_highlightedObjects.ContainsKey(name))
                    _highlightedObjects.Add(name, namedObjects);

                foreach (var obj in namedObjects)
                    obj.SetHighlight();
            }
        }

        public void SetNormalAllObjects()
        {
            foreach (var highlightBunch in _highlightedObjects.Values)
                foreach (var obj in highlightBunch)
                    obj.SetNormal();

            _highlightedObjects.Clear();

            foreach (var obj in _singleHiglightedObjects)
                obj.SetNormal();

            _singleHiglightedObjects.Clear();
        }

        /// <summary>
        /// Only groups highlighted by name are reset here; objects from AddSingleHighlighted stay
        /// highlighted until SetNormalAllObjects.
        /// </summary>
        public void SetNormalByObjectName(string name)
        {
            List<IHighlightable> namedObjects;

            if (_highlightedObjects.TryGetValue(name, out namedObjects))
            {
                _highlightedObjects.Remove(name);

                foreach (var obj in namedObjects)
                    obj.SetNormal();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _highlightedObjects.Clear();
            _normalStatedObjects.Clear();
            _singleHiglightedObjects.Clear();
        }

        #endregion
    }
}
