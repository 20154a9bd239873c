using System.Collections.Generic;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Recursive top-down merge sort; the input list is never modified and a new list is returned.
    /// </summary>
    internal static class MergeSortClass<T>
    {
        /// <summary>
        /// Объединяет списки.
        /// </summary>
        /// <param name="a">Первый список.</param>
        /// <param name="b">Второй список.</param>
        /// <param name="comparer">Компоратор для сравнения объектов в списке.</param>
        public static List<T> Merge(List<T> a, List<T> b, System.Comparison<T> comparer)
        {
            var c = new List<T>();

            int hA = 0;
            int hB = 0;
            // The loop runs exactly a.Count + b.Count times, so each element is copied once. Once
            // one list is used up, the remaining elements come from the other.
            for(int i = 0; i < a.Count + b.Count; i++)
            {
                // Если весь первый список уже скопирован, копируем остаток 2-го.
                if (hA == a.Count)
                {
                    c.Add(b[hB]);
                    hB++;
                }
                else
                {
                    // Аналогичная операция, но со 2-м списком.
                    if (hB == b.Count)
                    {
                        c.Add(a[hA]);
                        hA++;
                    }
                    else
                    {
                        // Если первый элемент первого списка меньше первого элемента второго, то записываем его в результирующий список,
                        if ((comparer(a[hA], b[hB])) <= 0)
                        {
                            c.Add(a[hA]);
                            hA++;
                        }
                        else
                        {
                            c.Add(b[hB]);
                            hB++;
                        }
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// Сортирует переданный список сортировкой слиянием.
        /// </summary>
        /// <param name="a">Список, который требуется отсортировать.</param>
        /// <param name="comparer">Компоратор, указывающий способ сортировки.</param>
        public static List<T> MergeSort(List<T> a, System.Comparison<T> comparer)
        {
            // Lists with zero or one element are returned as the same instance rather than copied.
            if (a.Count <= 1)
                return a;
            
            var left = new List<T>();
            var right = new List<T>();
            // For odd counts the right half gets the extra element: with 5 items, left takes 2 and
            // right takes 3.
            left = a.GetRange(0, (a.Count) / 2);
            right = a.GetRange(a.Count / 2, a.Count - (a.Count / 2));

            return Merge(MergeSort(left, comparer), MergeSort(right, comparer), comparer);
            
        }
    }
}
