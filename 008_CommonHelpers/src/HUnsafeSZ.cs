using System;
using System.Runtime.CompilerServices;

using CommonHelpers;

namespace CommonHelpers
{
    /// <summary>
    /// Класс предоставляет методы для работы с Unsafe SZ строками (строками с признаком конца в неуправляемой памяти),
    /// передавая вызовы в <see cref="HSZ"/>.
    /// </summary>
    public static unsafe class HUnsafeSZ
    {

        /// <summary>
        /// Осуществляет верификацию емкости буфера для последующего создания в нем SZ-строки.
        /// </summary>
        public static void VerifyCapacity(int capacity)
        {
            // Every member of this class only forwards to HSZ, so capacity limits and failure
            // behaviour are those of HSZ.VerifyCapacity.
            HSZ.VerifyCapacity(capacity);
        }

        /// <summary>
        /// Создает .Net-строку <see cref="string"/> из содержимого неуправляемого буфера,
        /// содержащего Unsafe SZ строку.
        /// </summary>
        /// <param name="psz">указывает неуправляемый адрес SZ-буфера</param>
        /// <returns>созданная .Net-копия строки</returns>
        public static string ToString([HOptional, HIn]char* psz)
        {
            // The pointer is passed as IntPtr so the HSZ overload taking a platform pointer is
            // chosen; a null pointer is allowed here, as the HOptional mark on the parameter says.
            return HSZ.ToString((IntPtr)psz);
        }

        /// <summary>
        /// Подсчитывает количество символов в строке, не включая нулевой символ, заканчивающий строку.
        /// </summary>
        public static int Length([HIn]char* psz)
        {
            // Unlike ToString, the parameter carries no HOptional mark, so callers should pass a
            // non-null pointer.
            return HSZ.Length((IntPtr)psz);
        }

        /// <summary>
        /// Проверяет, является ли данная строка пустой.
        /// </summary>
        /// <param name="psz">указывает на буфер, проверяемый на пустоту</param>
        public static bool IsEmpty([HIn]char* psz)
        {
            return HSZ.IsEmpty((IntPtr)psz);
        }

        /// <summary>
        /// Проверяет, является ли данная строка нулевой (<see langword="null"/>) либо пустой.
        /// </summary>
        /// <param name="psz">адрес строки, проверяемой на пустоту или нулевой указатель на нее</param>
        public static bool IsNullOrEmpty([HIn]char* psz)
        {
            // Use this overload rather than IsEmpty when the pointer itself may be null.
            return HSZ.IsNullOrEmpty((IntPtr)psz);
        }

        /// <summary>
        /// Осуществляет копирование исходной SZ-строки <paramref name="pszSource"/> в получатель <paramref name="pszDestination"/>.
        /// </summary>
        /// <param name="pszSource">указывает строку-источник</param> 
        /// <param name="pszDestination">указывает получатель, в который происходит запись строки-источника <paramref name="pszSource"/></param>
        public static char* Copy([HIn]char* pszSource, [HOut]char* pszDestination)
        {

            // The returned pointer is whatever HSZ.Copy returns, cast back to char*; this overload
            // receives no destination capacity, so the caller must size the destination for the
            // whole source plus its terminator.
            return (char*)HSZ.Copy((IntPtr)pszSource, (IntPtr)pszDestination);
        }

        /// <summary>
        /// Метод отличается от <see cref="Copy(char*,char*)"/> тем, что учитывает емкость выходного буфера <paramref name="destBuffCapacity"/>.
        /// </summary>
        public static char* Copy([HIn]char* pszSource, [HOut]char* pszDestinationBuffer, int destBuffCapacity)
        {
            // Prefer this overload when the destination size is known; the capacity is handed to
            // HSZ so it can take the buffer bound into account.
            return (char*)HSZ.Copy((IntPtr)pszSource, (IntPtr)pszDestinationBuffer, destBuffCapacity);
        }

        /// <summary>
        /// Выделяет буфер емкостью <paramref name="capacity"/> для Unsafe SZ строки.
        /// </summary>
        public static char* Allocate(int capacity)
        {
            // The buffer returned here is the kind that ReAllocate, DuplicateAllocatedBuffer,
            // GetAllocatedCapacity and Free expect; pointers from other allocators should not be
            // passed to them.
            return (char*)HSZ.Allocate(capacity);
        }

        /// <summary>
        /// Перевыделяет буфер новой емкости <paramref name="newCapacity"/><br/>
        /// для хранения Unsafe SZ строки.
        /// </summary>
        /// <param name="pAllocatedBuffer">
        /// исходный указатель на буфер, выделенный вызовом 
        /// <see cref="Allocate(int)"/> , <br/>
        /// <see cref="ReAllocate(char*,int)"/> либо
        /// <see cref="DuplicateAllocatedBuffer(char*)"/>
        /// </param>
        /// <param name="newCapacity">задает новую емкость буфера</param>
        /// <returns>возвращает указатель на буфер с новой емкостью</returns>
        public static char* ReAllocate([HIn]char* pAllocatedBuffer, int newCapacity)
        {
            // The old pointer must not be used after this call; only the returned pointer refers
            // to the buffer with the new capacity.
            return (char*)HSZ.ReAllocate((IntPtr)pAllocatedBuffer, newCapacity);
        }

        /// <summary>
        /// Другой вариант перевыделения памяти через ссылочный параметр:<br/>
        /// указатель <paramref name="pAllocatedBuffer"/> заменяется указателем на новый буфер.
        /// </summary>
        public static char* ReAllocate([HIn]ref char* pAllocatedBuffer, int newCapacity)
        {
            // The chained assignment overwrites the caller's variable and returns the same value,
            // so the old pointer cannot be used by mistake afterwards.
            var result= pAllocatedBuffer = (char*)HSZ.ReAllocate((IntPtr)pAllocatedBuffer, newCapacity);
            return result;
        }

        /// <summary>
        /// Перевыделяет буфер SZ строки по длине содержащейся в нем строки.
        /// </summary>
        public static char* ReAllocateByLength([HIn]char* pszAllocatedSzBuffer)
        {
            // The argument must be a buffer from Allocate and the like, since it is resized by the
            // length of the string it holds; the old pointer must not be used afterwards.
            return (char*)HSZ.ReAllocateByLength((IntPtr)pszAllocatedSzBuffer);
        }

        /// <summary>
        /// Другой вариант перевыделения буфера по длине строки через ссылочный параметр:<br/>
        /// указатель <paramref name="pszAllocatedSzBuffer"/> заменяется указателем на новый буфер.
        /// </summary>
        public static char* ReAllocateByLength([HIn]ref char* pszAllocatedSzBuffer)
        {
            // As in the ref overload of ReAllocate, the caller's variable and the return value
            // both receive the new pointer.
            var result= pszAllocatedSzBuffer= (char*)HSZ.ReAllocateByLength((IntPtr)pszAllocatedSzBuffer);
            return result;
        }


        /// <summary>
        /// Создает копию SZ-строки.
        /// </summary>
        public static char* Duplicate([HIn]char* psz)
        {
            // The copy is a new buffer that the caller owns and must release with Free.
            return (char*)HSZ.Duplicate((IntPtr)psz);
        }

        /// <summary>
        /// Создает SZ-строку из .Net-строки.
        /// </summary>
        public static char* Duplicate(string str)
        {
            // The result is newly allocated unmanaged memory, so each call must be paired with
            // Free.
            return (char*)HSZ.Duplicate(str);
        }

        /// <summary>
        /// Создает SZ-строку из SZ-строки, заданной платформенным указателем.
        /// </summary>
        public static char* Duplicate([HIn]nint ptrSZ)
        {
            // The nint is cast to char* so that the HSZ overload taking a char pointer is chosen
            // rather than the IntPtr or string one.
            return (char*)HSZ.Duplicate((char*)ptrSZ);
        }

        /// <summary>
        /// Создает копию выделенного буфера SZ строки <paramref name="pAllocatedBuffer"/>.
        /// </summary>
        /// <param name="pAllocatedBuffer">указатель на выделенный буфер</param>
        public static char* DuplicateAllocatedBuffer([HIn]char* pAllocatedBuffer)
        {
            // Unlike Duplicate, this copies the allocated buffer itself, so the argument must come
            // from Allocate, ReAllocate or DuplicateAllocatedBuffer.
            return (char*)HSZ.DuplicateAllocatedBuffer((IntPtr)pAllocatedBuffer);
        }

        /// <summary>
        /// Получает емкость выделенного буфера SZ строки.
        /// </summary>
        public static int GetAllocatedCapacity(char* pAllocatedBuffer)
        {
            // Only valid for buffers from this allocator; the capacity is read from the
            // allocation, not from the string length.
            return HSZ.GetAllocatedCapacity((IntPtr)pAllocatedBuffer);

        }


        /// <summary>
        /// Освобождает Unsafe SZ строку, установленную в <paramref name="pAllocatedBuffer"/> 
        /// предварительно выделенную методом <see cref="Allocate(int)"/>.<br/> 
        /// </summary>
        public static bool Free([HOptional]char* pAllocatedBuffer)
        {
            // Marked HOptional, so a null pointer may be passed; the boolean result comes straight
            // from HSZ.Free.
            return HSZ.Free((IntPtr)pAllocatedBuffer);
        }

        /// <summary>
        /// Освобождает Unsafe SZ строку, установленную в <paramref name="ppAllocatedBuffer"/> 
        /// предварительно выделенную методом <see cref="Allocate(int)"/>,<br/> 
        /// атомарно обнуляя указатель.
        /// </summary>
        public static bool Free([HOptional, HIn, HOut]char** ppAllocatedBuffer)
        {
            // The slot is swapped with null before freeing, so two threads racing on the same slot
            // cannot both receive the pointer and free it twice.
            return HUnsafeSZ.Free((char*)HUnsafePtr.InterlockedNullValueExchange((void**)ppAllocatedBuffer));
        }

        /// <summary>
        /// The static constructor touches CommonHelpers_PAccess so that class is initialised before
        /// any member of this one runs.
        /// </summary>
        static HUnsafeSZ()
        {
            CommonHelpers_PAccess.Access();
        }

    }
}


namespace CommonHelpers
{
    /// <summary>
    /// Библиотека включаемая в Sys .
    /// </summary>
    public static class CommonHelpers_SysUtils
    {
        /// <summary>
        /// Библиотека включаемая в Sys .
        /// </summary>
        public static void Access()
        {
        }

        /// <summary>
        /// Access is an empty method; calling it only forces the static constructors of the listed
        /// classes to run first.
        /// </summary>
        static CommonHelpers_SysUtils()
        {
            CommonHelpers_Sys.Access();

            SysUtilsHlp.Access();

        }
    }

} 
