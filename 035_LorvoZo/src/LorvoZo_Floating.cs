using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace LorvoZo
{
/*===========================================================================*/
public static partial class XHDecimal
{
/// <summary>
/// Tamaño máximo del rendimiento del método <see cref="Decimal.ToString(String)"/>
/// con la cadena de formato <c>null</c> o <c>"G"</c> y el objeto <see cref="NumberFormatInfo.InvariantInfo"/>
/// </summary>
/// <remarks>30</remarks>
public const int StdMaxWidth = 30;

/// <summary>
/// Tamaño máximo del rendimiento del método <see cref="Decimal.ToString(String)"/>
/// con la cadena de formato <c>null</c> o <c>"G"</c> y el objeto <see cref="NumberFormatInfo.InvariantInfo"/>
/// menos la posición del signo (para <see cref="Decimal"/> éste siempre es <c>Pre</c>)
/// </summary>
/// <remarks>29</remarks>
public const int StdMaxWidthWithoutSign = 29;

/// <summary>
/// Devuelve la cadena resultado de invocar el método
/// <i>ToString</i> del objeto <paramref name="value"/>
/// con la cadena de formato <c>"G"</c> y el objeto <see cref="NumberFormatInfo.InvariantInfo"/>
/// </summary>
/// <remarks>De esta forma se garantiza el uso del punto para el separador decimal</remarks>
public static string ToNormalString(decimal value) { return value.ToString("G", NumberFormatInfo.InvariantInfo); }
}
/*===========================================================================*/
public static partial class XHDouble
{
/// <summary>
/// Devuelve la cadena resultado de invocar el método
/// <i>ToString</i> del objeto <paramref name="value"/>
/// con la cadena de formato <c>"E"</c> y el objeto <see cref="NumberFormatInfo.InvariantInfo"/>
/// </summary>
/// <remarks>De esta forma se garantiza el uso del punto para el separador decimal</remarks>
public static string ToNormalString(double value) { return value.ToString("E", NumberFormatInfo.InvariantInfo); }

/// <summary>
/// Calcula si el número de <paramref name="value"/>
/// es un número finito o no
/// </summary>
/// <remarks>
/// Devuelve <c>IsNaN</c> negado y <c>IsInfinity</c> negado
/// </remarks>
public static bool IsFiniteNumber(double value) { return !Double.IsNaN(value) && !Double.IsInfinity(value); }
}
/*===========================================================================*/
}
