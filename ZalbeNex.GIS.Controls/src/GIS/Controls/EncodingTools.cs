/*
 * Picks a text encoding for a byte buffer or file, mainly for Russian text. A byte order mark is
 * checked first, with ASCII returned to mean "no mark found". Without a mark, the buffer is
 * decoded with each candidate encoding, and the one whose Cyrillic letter frequencies are closest
 * to the reference table wins. OpenStreamReader chains these steps to open a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace ZalbeNex.GIS.Controls
{
	/// <summary>
	/// Методы для определения кодировки файла
	/// </summary>
	public static class EncodingTools
	{
		/// <summary>
		/// Score of one trial decode, compared across candidates in GetStatisticsEncoding.
		/// </summary>
		class DecodingResult
		{
			public Encoding Encoding;
			/// <summary>
			/// Number of Cyrillic letters from А to я found in the decoded text.
			/// </summary>
			public Int32 DecodedCharsCount;
			/// <summary>
			/// Sum of absolute differences between the observed letter shares and EtalonArray;
			/// lower means closer.
			/// </summary>
			public Double DiffWithEtalon;
		}
		/// <summary>
		/// Candidate order matters, because the first encoding wins when scores tie.
		/// </summary>
		private static readonly Encoding[] Encodings =
		{
			Encoding.GetEncoding(1251),
			Encoding.GetEncoding(866),
			Encoding.GetEncoding(20866),
			Encoding.UTF8,
			Encoding.Unicode
		};
		#region Статистические константы
		/// <summary>
		/// Статистические данные о встречаемости русских букв.
		/// С большой буквы до Я
		/// </summary>
		private static readonly double[] EtalonArray = 
			{
				.084222,
				.017189,
				.045832,
				.020632,
				.030262,
				.079335,
				.010073,
				.017741,
				.066194,
				.011483,
				.036417,
				.050391,
				.029432,
				.065605,
				.113945,
				.025599,
				.045388,
				.053360,
				.056555,
				.028505,
				.002226,
				.008500,
				.004036,
				.013594,
				.009403,
				.002790,
				.000524,
				.018877,
				.019385,
				.003006,
				.006450,
				.023050,
			};
		#endregion
		/// <summary>
		/// Открывает ридер с нужной кодировкой. Считывает первые 4194304 байта
		/// </summary>
		public static StreamReader OpenStreamReader(string filename)
		{
			Encoding encoding;
			FileInfo fileInfo = new FileInfo(filename);
			using (BinaryReader file = new BinaryReader(fileInfo.OpenRead()))
			{
				// Only the first 4194304 bytes are sampled, or fewer if the file is shorter; the
				// file is then opened again from the start.
				var buffer = file.ReadBytes(4194304);
				encoding = GetFileEncoding(buffer);
			}
			return new StreamReader(filename, encoding);
		}
		/// <summary>
		/// определяем кодировку файла по байтам
		/// </summary>
		public static Encoding GetFileEncoding(Byte[] buffer)
		{
			Encoding result = GetBomEncoding(buffer);
			// ASCII is the "no BOM" marker from GetBomEncoding, so it triggers the statistical
			// check.
			if (result != Encoding.ASCII)
				return result;
			return GetStatisticsEncoding(buffer);
		}
		/// <summary>
		/// возвращает возможную кодировку файла по метке порядка байтов (BOM)
		/// если кодировка не определена - выводит ASCII
		/// </summary>
		public static Encoding GetBomEncoding(Byte[] buffer)
		{
			// Marks are compared big-endian, so the first bytes EF BB BF become 0xEFBBBF.
			if (buffer.ToInt32(3) == 0xEF_BB_BF)//EFBBBF for UTF8
				return Encoding.UTF8;
			if (buffer.ToInt32(2) == 0xFF_FE)
				return Encoding.Unicode;
			if (buffer.ToInt32(2) == 0xFE_FF)
				return Encoding.BigEndianUnicode;
			if (buffer.ToInt32(4) == 0x0000_FEFF)
				return Encoding.UTF32;
			if (buffer.ToInt32(3) == 0x2B_2F_76)
				return Encoding.UTF7;
			return Encoding.ASCII;
		}
		/// <summary>
		/// конвертирует первые size байт в Int32
		/// </summary>
		public static Int32 ToInt32(this Byte[] buffer, Int32 size)
		{
			// -1 never equals any mark checked above, so buffers too short simply fall through.
			if (buffer.Length < size)
				return -1;
			// Folds bytes high-first, so for size 2 the bytes FF FE give 0xFF << 8 + 0xFE =
			// 0xFFFE.
			var result = (Int32)buffer[0];
			for (int i = 1; i < size; i++)
				result = (result << 8) + buffer[i];
			return result;
		}
		/// <summary>
		/// попытка декодирования массива байт в строку
		/// </summary>
		private static DecodingResult TryDecode(Byte[] largeBuffer, Encoding encoding)
		{
			var s = encoding.GetString(largeBuffer);
			var decodedCount = 0;
			// Gives 32 slots for А to Я; Ё lies outside this range and is not counted.
			var count = Convert.ToInt32('Я') - Convert.ToInt32('А') + 1;
			var russianCharsStatisticsArray = new Int32[count];
			for (var i = 0; i < s.Length; i++)
			{
				if (s[i] >= 'А' && s[i] <= 'я')
				{
					if (s[i] >= 'а' && s[i] <= 'я')
					{
						// Lowercase letters share the slot of their uppercase letter, so the
						// counts ignore case.
						russianCharsStatisticsArray[Convert.ToInt32(s[i]) - Convert.ToInt32('а')]++;
						decodedCount++;
					}
					if (s[i] >= 'А' && s[i] <= 'Я')
					{
						russianCharsStatisticsArray[Convert.ToInt32(s[i]) - Convert.ToInt32('А')]++;
						decodedCount++;
					}
				}
			}
			var sum = 0.0;
			for (int i = 0; i < russianCharsStatisticsArray.Length; i++)
				sum += Math.Abs(russianCharsStatisticsArray[i] / ((double)decodedCount) - EtalonArray[i]);
			return new DecodingResult
			{
				Encoding = encoding,
				DiffWithEtalon = sum,
				DecodedCharsCount = decodedCount
			};
		}
		/// <summary>
		/// возвращает наиболее возможную кодировку по статистике встречаемости букв
		/// </summary>
		private static Encoding GetStatisticsEncoding(Byte[] largeBuffer)
		{
			var results = new List<DecodingResult>();
			foreach (var encoding in Encodings)
				results.Add(TryDecode(largeBuffer, encoding));
			// For example, counts 1000, 900, 50, 0, 0 average 390, so a result must exceed 39
			// letters to qualify.
			var averageDecodedCount = results.Average(anon => anon.DecodedCharsCount);
			var min = double.MaxValue;
			var minIndex = -1;
			for (int i = 0; i < results.Count; i++)
				if ((results[i].DecodedCharsCount > 0.1 * averageDecodedCount) && (results[i].DiffWithEtalon < min))
				{
					minIndex = i;
					min = results[i].DiffWithEtalon;
				}
			// No candidate qualified, for example text with no Cyrillic letters, so ASCII is
			// returned.
			if (minIndex == -1)
				return Encoding.ASCII;
			return results[minIndex].Encoding;
		}
	}
}
