using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class Base64
	{
        /// <summary>
        /// Преобразует массив байт в строку 
        /// </summary>
        /// <param name="b">массив байт</param>
        /// <returns>Строку содержащую запись массива байт</returns>
        public static string ToString(byte[] b)
        {
            if (b == null)
                return null;
            // Standard Base64 output is made URL-safe by mapping '+', '/' and '=' to '-', '_' and
            // '~'. ToByteArray reverses exactly this mapping, so both sides must keep the same
            // three pairs.
            StringBuilder sb = new StringBuilder(Convert.ToBase64String(b, Base64FormattingOptions.None));
            sb.Replace('+', '-'); //Хак, чтобы конверсия не индуцировала декодирующего преобразования
            sb.Replace('/', '_');
            sb.Replace('=', '~');
            return sb.ToString();
        }

		/// <summary>
		/// Конвертирует закодированное<see cref="ToString(byte[])" /> строковое представления в массив байт
		/// </summary>
		/// <param name="hexedValue">Строковое представление значения</param>
		/// <returns>Массива байт.</returns>
		public static byte[] ToByteArray(string hexedValue)
		{
			// Null or empty input gives an empty array, not null, unlike ToString, which returns
			// null for null.
			if(string.IsNullOrEmpty(hexedValue))
				return new byte[0];
			
			StringBuilder sb = new StringBuilder(hexedValue);
			sb.Replace('-', '+'); //Хак, чтобы конверсия не индуцировала декодирующего преобразования
			sb.Replace('_', '/');
			sb.Replace('~', '=');
			// Any other invalid character or length makes FromBase64String throw FormatException.
			return Convert.FromBase64String(sb.ToString());
		}
        
        /// <summary>
        /// Вспомогательный метод для преобразования long значений в строку безопасную для передачи по сети.
        /// </summary>
        /// <param name="value">Число</param>
        /// <returns>Строковое представление числа</returns>
		public static string ToString(long value)
		{
			// Bytes are little-endian, lowest first: 1 encodes as 01 00 00 00 00 00 00 00, which
			// is 12 characters ending in "~". This order matches BinaryReader.ReadInt64 in ToLong.
			return Base64.ToString(
				new byte[]
				{
					(byte)((long)value),
					(byte)((long)value >> 8),
					(byte)((long)value >> 16),
					(byte)((long)value >> 24),
					(byte)((long)value >> 32),
					(byte)((long)value >> 40),
					(byte)((long)value >> 48),
					(byte)((long)value >> 56),
				}
			);
		}

        /// <summary>
        /// Вспомогательный метод для преобразования потока байт(<see cref="MemoryStream"/>) в строку 
        /// </summary>
        /// <param name="stream">Поток байт</param>
        /// <returns>Строковое представление инициализировавшего поток объекта</returns>
        public static string ToString(MemoryStream stream)
        {
            if (stream == null)
                return null;
            byte[] encryptedContext = stream.ToArray();
            return Base64.ToString(encryptedContext);
        }

        /// <summary>
        /// Вспомогательный метод для преобразования строки в поток байт(<see cref="MemoryStream"/>)
        /// </summary>
        /// <param name="hexedValue">Строка в которой записан объект</param>
        /// <returns>Поток байт инициализированный строкой</returns>
        public static MemoryStream ToStream(string hexedValue)
        {
            if(string.IsNullOrEmpty(hexedValue))
                return new MemoryStream(0);
            byte[] encryptedContext = ToByteArray(hexedValue);
            return new MemoryStream(encryptedContext);
        }
        
        /// <summary>
        /// Вспомогательный метод для преобразования строки в long
        /// </summary>
        /// <param name="hexedValue">Строка в которой записано число</param>
        /// <returns>Число</returns>
		public static long ToLong(string hexedValue)
		{
			using(MemoryStream stream=Base64.ToStream(hexedValue))
            using (BinaryReader reader=new BinaryReader(stream))
				return reader.ReadInt64();
		}
	}
}
