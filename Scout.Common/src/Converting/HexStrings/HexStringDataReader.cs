using System;

namespace Scout.Common.Converting.HexStrings
{
    /// <summary>
    /// Reads fixed-width hex fields in sequence from a string. Every read advances the position by
    /// the characters consumed.
    /// </summary>
    public class HexStringDataReader
    {
        private readonly string _str;

        private Int32 _position;

        public HexStringDataReader(string str)
        {
            _str = str;
        }

        /// <summary>
        /// Считывает 4 байта и выдает результат в виде значения Int32.
        /// </summary>
        /// <param name="hexDigits">Записанная длина.</param>
        /// <returns></returns>
        public Int32 ReadInt32(int hexDigits)
        {
            // Up to eight digits fit. "FFFFFFFF" gives -1, and more than eight digits overflow.
            return Convert.ToInt32(ReadString(hexDigits), 16);
        }
       
        /// <summary>
        /// Считывает 4 байта и выдает результат в виде значения Int32.
        /// </summary>
        /// <returns></returns>
        public Int32 ReadInt32()
        {
            return Convert.ToInt32(ReadString(8), 16);
        }

        /// <summary>
        /// Считывает 4 байта и выдает результат в виде значения UInt32.
        /// </summary>
        /// <returns></returns>
        public UInt32 ReadUInt32()
        {
            return Convert.ToUInt32(ReadString(8), 16);
        }

        /// <summary>
        /// Считывает 1 байт и выдает результат в виде значения Byte.
        /// </summary>
        /// <returns></returns>
        public Byte ReadByte()
        {
            return Convert.ToByte(ReadString(2), 16);
        }

        /// <summary>
        /// Считывает 1 байт и выдает результат в виде значения SByte.
        /// </summary>
        /// <returns></returns>
        public SByte ReadSByte()
        {
            // "FF" gives -1.
            return Convert.ToSByte(ReadString(2), 16);
        }

        /// <summary>
        /// Считывает 2 байта и выдает результат в виде значения Int16.
        /// </summary>
        /// <returns></returns>
        public Int16 ReadInt16()
        {
            return Convert.ToInt16(ReadString(4), 16);
        }

        /// <summary>
        /// Считывает 2 байта и выдает результат в виде значения UInt16.
        /// </summary>
        /// <returns></returns>
        public UInt16 ReadUInt16()
        {
            return Convert.ToUInt16(ReadString(4), 16);
        }

        /// <summary>
        /// Считывает 1 байт и выдает результат в виде значения Boolean.
        /// </summary>
        /// <returns></returns>
        public Boolean ReadBoolean()
        {
            // Consumes one character, not two. Any character other than '0' counts as true,
            // including non-hex ones.
            return ReadString(1) != "0";
        }

        /// <summary>
        /// Выдает определенную часть строки.
        /// <param name="size">Размер необходимой строки</param>
        /// </summary>
        /// <returns></returns>
        public string ReadString(Int32 size)
        {
            // Both checks run before the position moves, so a failed read leaves the reader where
            // it was.
            if (size <= 0)
                throw new ArgumentException("size должно быть > 0.");

            if (_position + size > _str.Length)
                throw new ArgumentException("Недостаточно символов в строке.");

            string res = _str.Substring(_position, size);
            _position += size;
            return res;
        }

        /// <summary>
        /// Выдает необходимую строку до конца.
        /// </summary>
        /// <returns></returns>
        public string ReadToEnd()
        {
            // When nothing remains the requested size is zero, and ReadString rejects that, so
            // this throws at the end.
            return ReadString(_str.Length - _position);
        }



        /// <summary>
        /// Перемещает позицию обработки на определенное место.
        /// </summary>
        /// <param name="position">Позиция</param>
        public void MoveTo(Int32 position)
        {
            // A position equal to the length is accepted and makes IsEnd true.
            if (position > _str.Length)
                throw new ArgumentException(string.Format("position должна быть в диапазоне [0; {0}].", _str.Length));

            _position = position;
        }

        /// <summary>
        /// Is Reader at end of string?
        /// </summary>
        /// <returns></returns>
        public bool IsEnd { get { return _position >= _str.Length; } }
    }
}
