/*
 * Enums choosing lnk-to-txt or txt-to-lnk conversion, and single-file or folder scope.
 */
using CommonHelpers;

namespace LnkConverter
{
  internal enum ConvertDirection
  {
    LnkToTxt = 0,
    TxtToLnk,
  }

  internal enum ConversionMode
  {
    SingleFile = 0,
    EntireFolder,
  }
}
