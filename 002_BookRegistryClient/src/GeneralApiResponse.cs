using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using TELRENEX;
using Microsoft.JSInterop;
using Newtonsoft.Json;

namespace BookRegistry.Client
{
  /// <summary>
  /// Represents response from API call: generic list.
  /// </summary>
  /// <typeparam name="TItem"> Item type. </typeparam>
  public class GeneralApiResponse<TItem> : GeneralApiResponse
  {
    /// <summary>
    /// Order is int.MinValue + 4, so the item list sorts ahead of any member declared with the
    /// default order. Members of the base type with a still lower order come before it. The field
    /// is private but gets written by deserialization through this attribute.
    /// </summary>
    [JsonProperty(PropertyName = "response_Items", Order = int.MinValue + 4)]
    private List<TItem> _Items_;
    /// <summary>
    /// ЕСТЬ коллекция элементов. Не используйте свойство <seealso cref="Items"/>, если выставлено в false - даст исключение.
    /// </summary>
    [JsonIgnore]
    public bool HasItems { get { return this._Items_ != null; } }

    /// <summary>
    /// Результат.
    /// </summary>
    [JsonIgnore]
    public List<TItem> Items
    {
      // Both checks throw rather than return null, so a caller can never confuse a failed call
      // with an empty list. A successful response holding an empty list returns it normally.
      get
      {
        // Success is checked first, so a failed response throws the "not accessible" error even
        // when items happen to be present.
        if (!this.Success) throw new InvalidOperationException("\"Items\"-property is not accessible for operation, which has completed with failure (\"GeneralApiResponse<TItem>\").");
        // Reached only on success. CheckItems_Arguments keeps this from happening for constructed
        // instances, but a deserialized instance skips that check.
        return this._Items_ ?? throw new InvalidOperationException("\"ItemsNN\"-property is unavailable, because request has not returned items (\"GeneralApiResponse<TItem>\").");
      }
      // Setting null on a successful instance is not checked here. It makes later reads of Items
      // throw.
      protected set { this._Items_ = value; }
    }
    /// <summary>
    /// Результат. Возвращает null, если не получены данные.
    /// </summary>
    [JsonIgnore]
    public List<TItem> ItemsOrNull { get { return this._Items_; } }




    /// <summary>
    /// Для десериализуемых объектов.
    /// </summary>
    public GeneralApiResponse() { }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="errorMessage"></param>
    internal GeneralApiResponse(string errorMessage) : base(errorMessage) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="status"></param>
    internal GeneralApiResponse([HRequired] Guid status) : base(status) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <param name="status"></param>
    internal GeneralApiResponse([HRelOpt] string errorMessage, [HRelOpt] Guid status) : base(errorMessage, status) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="success"></param>
    internal GeneralApiResponse(bool success) : base(success) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="success"></param>
    /// <param name="message"></param>
    internal GeneralApiResponse(bool success, string message) : base(success, message) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="success"></param>
    /// <param name="status"></param>
    internal GeneralApiResponse(bool success, [HOptional] Guid status) : base(success, status) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="success"></param>
    /// <param name="message"></param>
    /// <param name="status"></param>
    internal GeneralApiResponse(bool success, string message, [HOptional] Guid status) : base(success, message, status) { this.CheckItems_Arguments(); }
    /// <summary>
    /// (механизм) Запись - в соответствии с внутреннем форматом
    /// </summary>
    /// <param name="simpleResponse"> В процессе получения результата, он был записан в формат GeneralApiResponse, в котором будут выполнены проверки и установлены локальные объекты. </param>
    internal GeneralApiResponse(GeneralApiResponse simpleResponse) : base(simpleResponse) { this.CheckItems_Arguments(); }




    /// <summary>
    /// При успешном завершении, результат должен содержать некоторый объект. Удобное методы для проверки, а также всякий случай, если кто-то унаследует и поправит без поправки проверки, см. в коде. Для ссылочных типов просто воспользуйтесь проверкой на null.
    /// </summary>
    [JsonIgnore]
    internal override bool HasExpectedItemsLack { get { return this.Success && !this.HasItems; } }




    /// <summary>
    /// Checks arguments
    /// </summary>
    protected void CheckItems_Arguments()
    {
      // Every internal constructor runs this check, so a successful response built in code without
      // items fails at once. At that point nothing has set the items yet, so any constructor that
      // ends up with Success true throws. Only the parameterless constructor used for
      // deserialization skips the check.
      if (this.Success && !this.HasItems) throw new ArgumentException("Successful result requies not null items (\"GeneralApiResponse<TItem>\").");
    }

  }
}
