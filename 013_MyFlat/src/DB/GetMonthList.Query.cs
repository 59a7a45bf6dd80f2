using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MyFlat.DB
{
	/// <summary>
	/// Month names are fixed in code rather than read from the database. NO runs from 1 to 12, and
	/// NameGen is the genitive form used after a day number.
	/// </summary>
	public static class GetMonthList_Query
	{
		/// <summary>
		/// Пустой результат по-умолчанию.
		/// </summary>
		/// <value>пустой результат по-умолчанию</value>
		public static List<Month_Item> EmptyResult => new();

		/// <summary>
		/// Получение списка месяцев.
		/// </summary>
		/// <returns>(задача получения списка месяцев)</returns>
		public static async Task<List<Month_Item>> PERFORM_A()
		{
			// Task.FromResult is already completed, so the await finishes at once and a fresh list
			// is returned on each call.
			return await Task.FromResult(new List<Month_Item>(new[] {
					new Month_Item { NO = 1, Name = "Январь", NameGen = "Января" },
					new Month_Item { NO = 2, Name = "Февраль", NameGen = "Февраля" },
					new Month_Item { NO = 3, Name = "Март", NameGen = "Марта" },
					new Month_Item { NO = 4, Name = "Апрель", NameGen = "Апреля" },
					new Month_Item { NO = 5, Name = "Май", NameGen = "Мая" },
					new Month_Item { NO = 6, Name = "Июнь", NameGen = "Июня" },
					new Month_Item { NO = 7, Name = "Июль", NameGen = "Июля" },
					new Month_Item { NO = 8, Name = "Август", NameGen = "Августа" },
					new Month_Item { NO = 9, Name = "Сентябрь", NameGen = "Сентября" },
					new Month_Item { NO = 10, Name = "Октябрь", NameGen = "Октября" },
					new Month_Item { NO = 11, Name = "Ноябрь", NameGen = "Ноября" },
					new Month_Item { NO = 12, Name = "Декабрь", NameGen = "Декабря" },
				})
			{ //>_
				// Capacity matches the 12 months; a smaller value would throw
				// ArgumentOutOfRangeException.
				Capacity = 12
			}); //<_
		}
	}

	/// <summary>
	/// Результирующая запись (месяц).
	/// </summary>
	public class Month_Item
		: ResultSetItemBase
	{
		/// <summary>
		/// Порядковый номер месяца.
		/// </summary>
		#pragma warning disable 649  //ибо не присваивается кодом
		public int NO;
		/// <summary>
		/// Полное наименование.
		/// </summary>
		public string Name;
		/// <summary>
		/// Полное наименоваие - родительный падеж.
		/// </summary>
		public string NameGen;

		/// <summary>
		/// Создание полной копии.
		/// </summary>
		/// <returns>(полная копия)</returns>
		public Month_Item Month_Duplicate() { return this.MemberwiseClone() as Month_Item; }

		/// <summary>
		/// Создание пустой записи.
		/// </summary>
		public Month_Item() { }
	}
}
