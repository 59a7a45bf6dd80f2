using System;


namespace LorvoZo
{
  /* -------------------------------------------------------------------------------------------------------------------- */


  // Делегат применяет действие для каждого переданного значения.
  public delegate void XHMultiargDelegate<in T>(T[] values);


  // Делегат получает объект для проверки предиката.
  public delegate bool XHConditionDelegate<in T>(T value);


  // Делегат возвращает, нужно ли продолжать пробегание переданного коллекции объекта Object.
	public delegate bool XHContinueEnumerationCallback<in T>(T element);


  // Делегат для проверки на равентсво. Интерпретируйте округлённые равные элементы расценивающимися равными по усмотрению.
  public delegate bool XHEqualsCallback<in T>([XHOptional] T v1, [XHOptional] T v2);


  // Делегат выполняет действие с элементом.
  public delegate void XHEnumerationCallback<in T>(T element);
  /// <summary>
  /// Generic counterparts of the object-based enumeration callbacks, with the same index and number
  /// split.
  /// </summary>
  public delegate void XHEnumerationWithIndexCallback<in T>(T element, Int32 idx);
  public delegate void XHEnumerationWithNoCallback<in T>(T element, Int32 no);


  // Делегат выполняет действие с элементом и определяет, нужно ли продолжать пробегание.
  public delegate bool XHContinueEnumerationWithIndexCallback<in T>(T element, Int32 idx);
  /// <summary>
  /// Returning false ends the enumeration early.
  /// </summary>
  public delegate bool XHContinueEnumerationWithNoCallback<in T>(T element, Int32 no);


  // Делегат получает объект из словаря, сопоставленный ключу, в котором является соответственно значением по умолчанию типа.
  public delegate void XHGetDictionaryItemVerificator<TKey, TValue>(TKey key, [XHOptional] TValue value);
}
