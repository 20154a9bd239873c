/*
 * Sorts XPTable cells by number: it parses each cell's text as a double instead of comparing
 * strings, so "9" sorts before "10".
 */
using System;
using XPTable.Sorting;

namespace ZalbeNex.Core.CurrentData
{
   public class TextComparer : ComparerBase
   {
      public override int Compare(object a, object b)
      {
         var text1 = (a as XPTable.Models.Cell).Text;
         var text2 = (b as XPTable.Models.Cell).Text;

         var result = CompareCellText(text1, text2);
         return result;
      }

      private static int CompareCellText(string text1, string text2)
      {
         var number1 = Convert.ToDouble(text1); 
         var number2 = Convert.ToDouble(text2);

         var result = number1.CompareTo(number2);
         return result;
      }
   }
}
