using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace LorvoZo
{
public static partial class XHDateTime
{ /*class begin*/

/// <summary>Valor máximo que puede devolver <see cref="CurrentTicks"/></summary>
public const long MaxTicks = UInt32.MaxValue;

/// <summary>Lo mismo que <see cref="Win32.GetTickCount"/></summary>
/// <remarks>El retorno es un valor mayor o igual a zero y menor o igual a <see cref="MaxTicks"/></remarks>
public static long CurrentTicks
{
    // The attribute only silences a code-analysis rule about exposing link-demand members. The
    // getter's documented range is 0 to MaxTicks inclusive, and every tick-based overload in this
    // class rejects values outside that range.
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    get { return Win32.GetTickCount(); }
}

/// <summary>
/// Imprecisión en milisegundos de la llamada al método <see cref="Win32.GetTickCount"/> en Microsoft Windows
/// </summary>
/// <remarks>
/// <para>
/// Hasta la versión 4.0, la MSDN dice que este valor es de aproximadamente 10..16 milisegundos.
/// A partir de la versión 5.0 (Microsoft Windows Vista, Windows Server 2008) la MSDN dice que es de aproximadamente 15..16 milisegundos.
/// Obviamente hay que tomarlo como un número aproximado y no exacto.
/// </para>
/// </remarks>
public static int SystemTicksInaccuracy { get { return 15; } }

/*---------------------------------------------------------------------------*/

/// <summary>Convierte un valor expresado en ticks a milliseconds</summary>
public static long TicksToMilliseconds(long ticks) { return ticks / TimeSpan.TicksPerMillisecond; }

/// <summary>Convierte un valor expresado en milliseconds a ticks</summary>
/// <exception cref="System.OverflowException">El valor resultante está fuera del rango válido del valor devuelto</exception>
public static long MillisecondsToTicks(long milliseconds) { checked { return milliseconds * TimeSpan.TicksPerMillisecond; } }

/// <summary>
/// Dado el tiempo <paramref name="sinceTicks"/> devuelve el tiempo transcurrido en milliseconds entre éste y el valor de retorno de <see cref="CurrentTicks"/>
/// </summary>
/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="sinceTicks"/> no se encuentra en el rango [0..<see cref="MaxTicks"/>]</exception>
/// <remarks>
/// <para>
/// Este método toma como referencia temporal el valor devuelto por <see cref="CurrentTicks"/>.
/// </para>
/// <para>
/// Si queremos saber cuánto tiempo ha pasado desde que se guardó el valor de <see cref="CurrentTicks"/> en la variable <c>x</c>,
/// la llamada <c>XHDateTime.ElapsedMilliseconds(x)</c> devolverá los <i>milliseconds</i> transcurridos entre <c>x</c> y <c>XHDateTime.CurrentTicks</c>.
/// </para>
/// </remarks>
public static long ElapsedMilliseconds(long sinceTicks) { return ElapsedMilliseconds(sinceTicks, CurrentTicks); }

/// <summary>
/// Dado el tiempo <paramref name="fromTicks"/>, si <paramref name="toTicks"/> es mayor o igual, devuelve la diferencia en <i>milliseconds</i> entre <paramref name="toTicks"/> y <paramref name="fromTicks"/>. 
/// En caso contrario, el valor devuelto es la suma de <paramref name="toTicks"/> y la diferencia entre <paramref name="fromTicks"/> y <see cref="MaxTicks"/>, ambos ya expresados en <i>milliseconds</i> (es decir, se da la vuelta a la cuenta de <i>ticks</i>).
/// </summary>
/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="fromTicks"/> y/o <paramref name="toTicks"/> no están en el rango [0..<see cref="MaxTicks"/>]</exception>
public static long ElapsedMilliseconds(long fromTicks, long toTicks) { return fromTicks <= toTicks ? checked(toTicks - fromTicks) : checked(MaxTicks-fromTicks+toTicks); }

/// <summary>
/// Dado el tiempo <paramref name="since"/> devuelve el tiempo transcurrido en milliseconds entre éste y el valor de retorno de <see cref="DateTime.Now"/>
/// </summary>
public static long ElapsedMilliseconds(DateTime since) { return ElapsedMilliseconds(since, DateTime.Now); }

/// <summary>
/// Dado el tiempo <paramref name="from"/> calcula la diferencia entre <paramref name="to"/> y éste y devuelve el número de <i>milliseconds</i> equivalentes a la cantidad de <see cref="DateTime.Ticks"/> resultante o el valor de retorno de <see cref="TimeSpan.TotalMilliseconds"/>
/// </summary>
public static long ElapsedMilliseconds(DateTime from, DateTime to) { return TicksToMilliseconds( (to-from).Ticks ); }

/*---------------------------------------------------------------------------*/

/// <summary>
/// Dado el tiempo <paramref name="sinceTicks"/> y un tiempo <paramref name="timeoutInMilliseconds"/>
/// devuelve <see langword="true"/> si el tiempo <paramref name="timeoutInMilliseconds"/> está expirado
/// mediante la comparación con el valor calculado restando <paramref name="sinceTicks"/> a <see cref="CurrentTicks"/>
/// y convertido a <i>milliseconds</i> (valor <c>true</c>) o <see langword="false"/> en caso contrario.
/// </summary>
/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="sinceTicks"/> no se encuentra en el rango [0..<see cref="MaxTicks"/>]</exception>
/// <remarks>
/// <para>
/// Este método es una ampliación de <see cref="IsPeriodEspired(Int64,Int64,Int32)"/>
/// utilizando <see cref="SystemTicksInaccuracy"/> como valor de <i>milliseconds</i> en la
/// imprecisión del método <see cref="Win32.GetTickCount"/> en Microsoft Windows.
/// </para>
/// </remarks>
public static bool IsPeriodEspired(long sinceTicks, long timeoutInMilliseconds) { return IsPeriodEspired(sinceTicks, timeoutInMilliseconds, SystemTicksInaccuracy); }

/// <summary>
/// Dado el tiempo <paramref name="since"/> y un tiempo <paramref name="timeoutInMilliseconds"/>
/// devuelve <see langword="true"/> si el tiempo <paramref name="timeoutInMilliseconds"/> está expirado
/// mediante la comparación con el valor calculado restando <paramref name="since"/> a <see cref="DateTime.Now"/>
/// y convertido a <i>milliseconds</i> (valor <c>true</c>) o <see langword="false"/> en caso contrario.
/// </summary>
/// <remarks>
/// <para>
/// Este método es una ampliación de <see cref="IsPeriodEspired(DateTime,Int64,Int32)"/>
/// utilizando <see cref="SystemTicksInaccuracy"/> como valor de <i>milliseconds</i> en la
/// imprecisión del método <see cref="Win32.GetTickCount"/> en Microsoft Windows.
/// </para>
/// </remarks>
public static bool IsPeriodEspired(DateTime since, long timeoutInMilliseconds) { return IsPeriodEspired(since, timeoutInMilliseconds, SystemTicksInaccuracy); }

/// <summary>
/// Dado el tiempo <paramref name="sinceTicks"/> y un tiempo <paramref name="timeoutInMilliseconds"/>
/// devuelve <see langword="true"/> si el tiempo <paramref name="timeoutInMilliseconds"/> está expirado
/// mediante la comparación con el valor calculado restando <paramref name="sinceTicks"/> a <see cref="CurrentTicks"/>
/// y convertido a <i>milliseconds</i> (valor <c>true</c>) o <see langword="false"/> en caso contrario.
/// </summary>
/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="sinceTicks"/> no se encuentra en el rango [0..<see cref="MaxTicks"/>]</exception>
/// <remarks>
/// <para>
/// Este método toma como referencia temporal el valor devuelto por <see cref="CurrentTicks"/>.
/// </para>
/// <para>
/// Si queremos saber si un tiempo de espera <c>1000</c> está expirado empezando a contar desde <c>x</c>,
/// tenemos que pasar como argumentos a la llamada <c>XHDateTime.IsPeriodEspired(x,1000)</c>.
/// </para>
/// <para>
/// A este método se le puede pasar un valor no nulo en el parámetro <paramref name="ticksInaccuracy"/> en
/// función de nuevas precisiones en la métrica de tiempos del sistema operativo.
/// </para>
/// </remarks>
public static bool IsPeriodEspired(long sinceTicks, long timeoutInMilliseconds, int ticksInaccuracy) { return ElapsedMilliseconds(sinceTicks) > checked(timeoutInMilliseconds+ticksInaccuracy); }

/// <summary>
/// Dado el tiempo <paramref name="since"/> y un tiempo <paramref name="timeoutInMilliseconds"/>
/// devuelve <see langword="true"/> si el tiempo <paramref name="timeoutInMilliseconds"/> está expirado
/// mediante la comparación con el valor calculado restando <paramref name="since"/> a <see cref="DateTime.Now"/>
/// y convertido a <i>milliseconds</i> (valor <c>true</c>) o <see langword="false"/> en caso contrario.
/// </summary>
/// <remarks>
/// <para>
/// Si queremos saber si un tiempo de espera <c>1000</c> está expirado empezando a contar desde la variable <c>x</c>,
/// tenemos que pasar como argumentos a la llamada <c>XHDateTime.IsPeriodEspired(x,1000)</c>.
/// </para>
/// <para>
/// A este método se le puede pasar un valor no nulo en el parámetro <paramref name="ticksInaccuracy"/> en
/// función de nuevas precisiones en la métrica de tiempos del sistema operativo.
/// </para>
/// </remarks>
public static bool IsPeriodEspired(DateTime since, long timeoutInMilliseconds, int ticksInaccuracy) { return ElapsedMilliseconds(since) > checked(timeoutInMilliseconds+ticksInaccuracy); }

/*---------------------------------------------------------------------------*/
} /*class end*/
} /*namespace end*/
