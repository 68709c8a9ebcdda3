using System.Collections;
using System.Collections.Generic;
using System.Text;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Common.Localization
{
	/// <summary>
	/// Мультиязычная последовательность строк.
	/// </summary>
	public class MultilingualConcatenatedString : IMultilingualString
	{
		private ArrayList pieces = new ArrayList();
	    /// <summary>
	    /// A result that is exactly this separator, e.g. from empty last and first names, is
	    /// returned as an empty string.
	    /// </summary>
	    private const string lastAndFirstNameSeparator = ", ";

	    /// <summary>
	    /// Составлющие этой строки (могут быть сами по себе многоязычными). Всё в порядке наследования строк.
	    /// </summary>
	    public ArrayList Pieces
	    {
            get { return pieces;}
            set { pieces = value; }
	    }

		/// <summary>
		/// Создаёт составную последовательность символов.
		/// </summary>
		/// <param name="pieces"> Составляющие. Могут быть как простыми строками, так и многоязычными.</param>
		public MultilingualConcatenatedString(params object[] pieces)
		{
			// The pieces of a nested instance are copied in rather than the instance itself. Later
			// changes to that instance are not reflected here.
			if (pieces.Length > 0)
			{
				foreach (var piece in pieces)
				{
					var nested = piece as MultilingualConcatenatedString;
					if (nested != null)
					{
						this.pieces.AddRange(nested.pieces);
					}
					else
					{
						this.pieces.Add(piece);						
					}
				}
			}
		}

		#region Overrides of IMultilingualString

		/// <summary>
		/// Получение текста в заданной культуре.
		/// </summary>
		/// <param name="languageCode"> Код культуры, в которой требуется текст. <see cref="IMultilingualString.TextInDefaultLanguage"/> и <see cref="IMultilingualString.TextInCurrentLanguage"/>
		/// удобны для этого.</param>
		/// <returns> Текст в заданной культуре.</returns>
        public string this[string languageCode]
        {
			get
			{
			    // With no pieces the result is null, not an empty string. IsEmpty is true in that
			    // case.
			    if (Pieces.Count == 0)
			    {
			        return null;
			    }
			    var resultBuilder = new StringBuilder();
			    foreach (var piece in Pieces)
			    {
                    var resourceableString = piece as IMultilingualString;
                    var lst = piece as IList;
			        if (resourceableString != null)
			        {
			            // Nested multilingual pieces, also inside list pieces, are resolved in the
			            // same language. Other pieces use ToString; null pieces are skipped.
			            resultBuilder.Append(resourceableString[languageCode]);
			        }
			        else if (lst != null)
			        {
			            foreach (var item in lst)
			            {
			                var resourceableItem = item as IMultilingualString;
			                resultBuilder.Append(resourceableItem != null ? resourceableItem[languageCode] : item.ToString());
			            }
			        }
			        else if (piece != null)
			        {
			            resultBuilder.Append(piece.ToString());
			        }
			    }
			    string result = resultBuilder.ToString();

			    if (result == lastAndFirstNameSeparator)
			    {
			        result = string.Empty;
			    }

			    return result;
			}
		}

		/// <summary>
		/// Пустое ли значение? (вполнезначимо при проверке значения обязательном именно по факту наличия в нём осмысленной строки (как например для имён файлов (а не имён владельцев фирм:))
		/// Для этого нельзя пользоваться <see cref="IMultilingualString.TextInDefaultLanguage"/>, ибо там всегда обязательно должна быть непустая строка.
		/// </summary>
		/// <returns> Пустое ли значение(в случае, когда составляющих - нет)</returns>
		public bool IsEmpty
		{
			get { return pieces.Count == 0; }
		}

		/// <summary>
		/// Текст в языке по умолчанию.
		/// </summary>
		public string TextInDefaultLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.DefaultLanguage]; }
		}

		/// <summary>
		/// Текст в текущем языке.
		/// </summary>
		public string TextInCurrentLanguage
		{
			get { return this[LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguage]; }
		}

		/// <summary>
		/// Возвращает строку, составленную из текстового представления составляющих.
		/// Используется в том числе в контекстах (шапки экселевских таблиц и т.п.), в которых о мультиязычности строк речи и быть не может.
		/// </summary>
		/// <returns> Строка из составляющих.</returns>
		public override string ToString()
		{
			// This ignores language: multilingual pieces contribute their own ToString.
			if (Pieces.Count == 0)
			{
				return null;
			}

			var resultBuilder = new StringBuilder();
			foreach (var piece in Pieces)
			{
                var lst = piece as IList;

                // IList pieces are flattened one level, item by item. Null pieces are skipped.
                if (lst != null)
                {
                    foreach (var item in lst)
                    {
                        resultBuilder.Append(item.ToString());
                    }
                }
                else if (piece != null)
                {
                    resultBuilder.Append(piece.ToString());
                }
			}
			return resultBuilder.ToString();
		}

		/// <summary>
		/// Возвращает значения данной многоязычной строки.
		/// </summary>
		/// <returns>Значения строки (<see cref="IEnumerable{T}"/>).</returns>
		public IEnumerable<KeyValuePair<string, string>> GetLocalizedStrings()
		{
			// The result is lazy and follows the hierarchy current at enumeration time, one pair
			// per language node.
			foreach (var node in LanguagePreferenceHierarchy.Current.GetAllNodes())
			{
				string code = node.LanguageCode;
				yield return new KeyValuePair<string, string>(code, this[code]);
			}
		}

		/// <summary>
		/// Равно ли объекту <paramref name="compared"/>?
		/// </summary>
		/// <param name="compared"> Терм сравнения.</param>
		/// <returns> Равно ли объекту <paramref name="compared"/>?</returns>
        public bool EqualsTo(IMultilingualString compared)
        {
		    // Only languages that the compared string enumerates are checked, with ordinal string
		    // equality.
		    foreach (var pair in compared.GetLocalizedStrings())
            {
				if (pair.Value != this[pair.Key])
				{
					return false;
				}
			}

			return true;
		}

		#endregion
	}
}
