using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MyFlat.DB
{
	public static class GetRomanNumbers_Query
	{
		/// <summary>
		/// Пустой результат по-умолчанию.
		/// </summary>
		/// <value>пустой результат по-умолчанию</value>
		public static List<RomanNumber_Item> EmptyResult => new();

		/// <summary>
		/// Получение списка римских чисел.
		/// </summary>
		/// <returns>(задача получения списка римских чисел)</returns>
		public static Task<List<RomanNumber_Item>> PERFORM_A(int count = -1)
		{
			// The first count items of the 12 are returned; a negative count (the default -1)
			// gives all of them.
			return Task.FromResult(new List<RomanNumber_Item>(new[] {
					new RomanNumber_Item { Number = 1, Inscription = "I" },
					new RomanNumber_Item { Number = 2, Inscription = "II" },
					new RomanNumber_Item { Number = 3, Inscription = "III" },
					new RomanNumber_Item { Number = 4, Inscription = "IV" },
					new RomanNumber_Item { Number = 5, Inscription = "V" },
					new RomanNumber_Item { Number = 6, Inscription = "VI" },
					new RomanNumber_Item { Number = 7, Inscription = "VII" },
					new RomanNumber_Item { Number = 8, Inscription = "VIII" },
					new RomanNumber_Item { Number = 9, Inscription = "IX" },
					new RomanNumber_Item { Number = 10, Inscription = "X" },
					new RomanNumber_Item { Number = 11, Inscription = "XI" },
					new RomanNumber_Item { Number = 12, Inscription = "XII" },
				}.Take(count < 0 ? int.MaxValue : count))
			{ //>_
				// Capacity is the most items there can be (12); setting it lower than Count would throw
				// ArgumentOutOfRangeException.
				Capacity = 12
			}); //<_
		}
	}

	/// <summary>
	/// Результирующая запись (римское число).
	/// </summary>
	public class RomanNumber_Item
		: ResultSetItemBase
	{
		/// <summary>
		/// Число.
		/// </summary>
		#pragma warning disable 649  //ибо не присваивается кодом
		public int Number;
		/// <summary>
		/// Римская надпись.
		/// </summary>
		public string Inscription;

		/// <summary>
		/// Создание полной копии.
		/// </summary>
		/// <returns>(полная копия)</returns>
		public RomanNumber_Item RomanNumber_Duplicate() { return this.MemberwiseClone() as RomanNumber_Item; }

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public RomanNumber_Item() { }
	}
}
