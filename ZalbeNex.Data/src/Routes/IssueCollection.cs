/*
 * Typed list of route issues with lookup by Name, where the string indexer returns null for an
 * unknown name on read but throws on write.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

#endregion

namespace ZalbeNex.Data.Routes
{
   public class IssueCollection : System.Collections.CollectionBase, IEnumerable<Issue>
   {
      public void Add(Issue issue)
      {
         List.Add(issue);
      }

      public Issue this[int index]
      {
         get { return ((Issue)(List[index])); }
         set { List[index] = value; }
      }

      public Issue this[string tableName]
      {
         get { return GetIssueByName(tableName); }
         set
         {
            Issue issue = GetIssueByName(tableName);
            // A found issue is replaced at its position only when value is not null; a null value
            // is ignored.
            if (issue != null)
            {
               if (value != null)
               {
                  List[List.IndexOf(issue)] = value;
               }
            }
            else
            {
               throw new Exception("Выпуск не существует.");
            }
         }
      }

      private Issue GetIssueByName(string tableName)
      {
         Issue retIssue = null;
         for (int i = 0; i < Count; i++)
         {
            // Exact, case-sensitive match; the first issue with this name wins, which matters if
            // two share a name.
            if (this[i].Name == tableName)
            {
               retIssue = this[i];
               break;
            }
         }
         return retIssue;
      }

      public bool Contains(string name)
      {
         bool retVal = false;
         for (int i = 0; i < Count; i++)
         {
            // Same match rule as GetIssueByName, so Contains(name) is true exactly when this[name]
            // is not null.
            if (this[i].Name == name)
            {
               retVal = true;
               break;
            }
         }
         return retVal;
      }

      public void Remove(Issue issue)
      {
         List.Remove(issue);
      }

      #region IEnumerable<Issue> Members

      public IEnumerator<Issue> GetEnumerator()
      {
         foreach (var v in List)
         { yield return (Issue)v; }
      }



      #endregion
   }
}
