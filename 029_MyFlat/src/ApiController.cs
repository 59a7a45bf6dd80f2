using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

using CommonHelpers;
using static CommonHelpers.HLocal;
using MyFlat.DB;

namespace MyFlat
{
    /// <summary>Контроллер для возврата API-результатов (записи БД) в формате данных JSON. </summary>
    [Route("api")]
    public class ApiController: GeneralApiResponseController
    {   //  This controller's routing (http://<HOST>[:<PORT>]/...):
        //      ASYNC: api/roman_numbers?count=<INT>&withDelay=<BOOL>

        public ApiController() => LocaleHlp.UpdateCulture();

        /// <summary> 
        /// HTTP-GET вида API-метода:
        ///     api/roman_numbers?count=<INT>&withDelay=<BOOL>
        /// Возвращает результат:
        /// Content-Type: application/json; charset=utf-8
        /// Если гость (не зарегистрированный вход), 
        ///   то допускается выборка от 0 до 49 чисел.
        /// Если зарегистрированный пользователь,
        ///   то количество чисел не ограничивается.
        /// </summary>
        [HttpGet("roman_numbers")]
        public Task<object> GetRomanNumbers_A( [FromQuery] int count, [FromQuery] bool withDelay  )  =>
        DoDynamic_A((ApiArgumentsBase) null,    //запрос без аргументов языка
        async () =>
        {   App app = new App(this);
            // A null session marks the caller as a guest; only guests have their count limited
            // below.
            SessionData sd = app.IsUserSessionOpen ? app.SessionData : null;
            // A logged-in user skips the range check entirely, so count is passed to the query
            // unchecked, including negative values or values of 50 and up.
            if (sd != null)
            {   CON.PrintExpressive("{0}: {1}", sd.UserName, sd.UserInitials);
            }
            else  if ( (0 <= count && count <= 49) == false)
            {   CON.PrintError(TEXT("Numbers selection >= 50 (count) {0} is only for logged user.",
                                    "Выборка чисел >= 50 (кол-во) {0} только для вошедшего пользователя."), CON.LongDash);
                // Guests get 401 when count falls outside 0..49, for example 50 or -1; 0 and 49
                // both pass.
                return Unauthorized();
            }
            if (withDelay)
            {   CON.PrintOperation(TEXT("Delay in request: {0} (ms)", "Задержка в запросе: {0} (мс)"), 3000);
                // The fixed 3000 ms wait runs before the query, so every request with withDelay
                // takes at least three seconds.
                await Task.Delay(3000);
            }
            List<RomanNumber_Item> numbers = await DB.GetRomanNumbers_Query.PERFORM_A(count); //***

            CON.PrintSuccess(TEXT("{0} Roman number(s) was(were) selected from DB for response to client.",
                                    "{0} римских числа(ел) было(и) выбрано(ы) из БД для возврата клиенту."), numbers.Count);
            return new GeneralApiResponse<RomanNumber_Item>(numbers);
        });   //--------------- //GetRomanNumbers_A()

    }   //end class
}
