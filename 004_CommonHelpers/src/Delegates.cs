using System;

namespace CommonHelpers
{
  // Callbacks taken by the collection, string, comparer and program helpers.

  public delegate bool HEqualsCallback([HOptional] object o1, [HOptional] object o2);
  public delegate bool HEqualsCallback<in T>([HOptional] T v1, [HOptional] T v2);

  public delegate bool HConditionDelegate(object obj);
  public delegate bool HConditionDelegate<in T>(T value);

  public delegate void HEnumerationCallback(object element);
  public delegate void HEnumerationCallback<in T>(T element);
  public delegate bool HContinueEnumerationCallback(object element);
  public delegate bool HContinueEnumerationCallback<in T>(T element);

  public delegate void HEnumerationWithIndexCallback<in T>(T element, int idx);
  public delegate bool HContinueEnumerationWithIndexCallback<in T>(T element, int idx);

  public delegate string HToStringCallback(object obj);
  public delegate int HStringComparisonCallback([HOptional] string s1, [HOptional] string s2);

  /// <summary>
  /// Decides whether the exit code is overwritten, given the old and the new value.
  /// </summary>
  public delegate bool HOverwriteExitCodeCallback(int oldValue, int newValue);

  /// <summary>
  /// Verifies an item read from a dictionary; throws when the item is not acceptable.
  /// </summary>
  public delegate void HGetDictionaryItemVerificator<in TKey, in TValue>(TKey key, [HOptional] TValue value);

  public delegate string HNumeralFormatDelegate(int number);

  /// <summary>
  /// Returns true while the waiting is to go on.
  /// </summary>
  public delegate bool HWhileCallback();
}
